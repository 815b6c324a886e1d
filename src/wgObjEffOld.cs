using UnityEngine;

/// <summary>
/// Old-style effect: waits SkipCnt steps hidden, then plays animation Ch for E2 steps (until the
/// animation ends when E2 is 0), moving W,H (1/256 units) a step.
/// </summary>
public class wgObjEffOld : wgObjEffect {
	int	m_Ch;
	int	m_Life;
	int	m_SkipCnt;

	public void SetPram(wgObjEffect Parent, int Ch, int E2, int SkipCnt, int W, int H) {
		m_Ch = Ch;
		m_Life = E2;
		m_SkipCnt = SkipCnt;
		m_Spd = new Vector3(Fix2Float(W), Fix2Float(H), 0);
		if (m_SpriteRenderer) {
			m_SpriteRenderer.enabled = (SkipCnt <= 0);
		}
	}
	public override void _Step() {
		if (m_SkipCnt > 0) {
			if (--m_SkipCnt == 0 && m_SpriteRenderer) {
				m_SpriteRenderer.enabled = true;
			}
			return;
		}
		AnmSetChk(m_Ch);
		base._Step();
		if (m_Life > 0) {
			if (--m_Life == 0) Release();
		}
		else if (AnmSync()) {
			Release();
		}
	}
}
