using UnityEngine;

public class wgObjEffect : wgObjBase {
	public SFCGSpriteRenderer	m_SpriteRenderer;
	public bool	m_DFlagHRev;
	public bool DFlagHRev { get { return m_DFlagHRev; } set { m_DFlagHRev = value; } }
	public Vector3	m_Spd;
	public Vector3	m_Acc;
	public void ChangeMaterial(int i) {}
	public void ChangeSprite(int i) {}
	public void SetBrinkPtbBit(int b) {}
	public float ClipScreenX(float x, int w) { return x; }
	public GameObject GenEffOld(Vector3 Ofs, int Ch, int E2, int W, int H) { return null; }
}
