using UnityEngine;

/// <summary>
/// New-style effect: after PassCnt hidden steps it plays animation Ch, moving at StartPos a step
/// with EndPos added to the speed each step. It lives CntSpd steps (until its animation ends when
/// 0), then shrinks away over EndSpd steps.
/// </summary>
public class wgObjEffNew : wgObjEffect {
	int	m_Ch;
	int	m_Life;
	int	m_EndCnt;
	int	m_EndSpd;
	int	m_PassCnt;
	Vector3	m_Scale;

	public void SetPram(wgObjEffect Parent, int Ch, Vector3 StartPos, Vector3 EndPos, int CntSpd, int EndSpd, int PassCnt, int CountFlag) {
		m_Ch = Ch;
		m_Spd = StartPos;
		m_Acc = EndPos;
		m_Life = CntSpd;
		m_EndSpd = EndSpd;
		m_EndCnt = EndSpd;
		m_PassCnt = PassCnt;
		m_Scale = transform.localScale;
		if (m_SpriteRenderer) {
			m_SpriteRenderer.enabled = (PassCnt <= 0);
		}
	}
	public override void _Step() {
		if (m_PassCnt > 0) {
			if (--m_PassCnt == 0 && m_SpriteRenderer) {
				m_SpriteRenderer.enabled = true;
			}
			return;
		}
		AnmSetChk(m_Ch);
		base._Step();
		if (m_Life > 0) {
			if (--m_Life > 0) return;
		}
		else if (m_Life == 0 && !AnmSync()) {
			return;
		}
		// -1 marks the end phase.
		m_Life = -1;
		if (m_EndCnt <= 0) {
			Release();
			return;
		}
		m_EndCnt--;
		transform.localScale = m_Scale * ((float)m_EndCnt / m_EndSpd);
	}
}
