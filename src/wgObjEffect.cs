using UnityEngine;

/// <summary>
/// An object with a sprite. Without a step of its own it moves by m_Spd, which grows by m_Acc.
/// </summary>
public class wgObjEffect : wgObjBase {
	public SFCGSpriteRenderer	m_SpriteRenderer;
	public bool	m_DFlagHRev;						// 表示の水平反転
	public bool DFlagHRev {
		get { return m_DFlagHRev; }
		set { m_DFlagHRev = value; }
	}
	public Vector3	m_Spd;
	public Vector3	m_Acc;
	int	m_BrinkBit;

	public override void _Step() {
		base._Step();
		transform.AddPos(m_Spd.x, m_Spd.y, m_Spd.z);
		m_Spd += m_Acc;
	}
	public override void _PostStep() {
		base._PostStep();
		// Blink: the sprite is hidden on the steps where the timer shares a bit with the blink bits.
		if (m_BrinkBit != 0 && m_SpriteRenderer) {
			m_SpriteRenderer.enabled = (GameMain.SystemTimer & m_BrinkBit) == 0;
		}
	}

	public void ChangeMaterial(int i) {
		m_SpriteRenderer.m_Renderer.material = GameMain.GetMaterial(i);
	}
	public void ChangeSprite(int i) {
		m_SpriteRenderer.m_SpriteArray = GameMain.GetSprite(i);
	}
	/// <summary>
	/// Sets the blink bits; 0 stops blinking and shows the sprite again.
	/// </summary>
	public void SetBrinkPtbBit(int b) {
		m_BrinkBit = b;
		if (b == 0 && m_SpriteRenderer) {
			m_SpriteRenderer.enabled = true;
		}
	}

	/// <summary>
	/// Keeps x inside the screen seen by the sub camera, W short of either edge.
	/// </summary>
	public float ClipScreenX(float x, int w) {
		float cx = ScrPos().x;
		float half = GameMain.ScrW / 2 - w;
		return Mathf.Clamp(x, cx - half, cx + half);
	}
	/// <summary>
	/// The screen's centre: where the sub camera is.
	/// </summary>
	protected static Vector3 ScrPos() {
		wgObjCamera cam = GameMain.GetSubCamera();
		return cam ? cam.transform.position : Vector3.zero;
	}

	/// <summary>
	/// Makes an old-style effect at this position plus Ofs: channel Ch, life E2, speed W,H in
	/// 1/256 units.
	/// </summary>
	public GameObject GenEffOld(Vector3 Ofs, int Ch, int E2, int W, int H) {
		GameObject obj = ObjGen("ObjEffOld", transform.position + Ofs, 0);
		wgObjEffOld eff = obj.GetComponent<wgObjEffOld>();
		eff.DFlagHRev = DFlagHRev;
		eff.SetPram(this, Ch, E2, 0, W, H);
		return obj;
	}
}
