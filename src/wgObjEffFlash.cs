using UnityEngine;

/// <summary>
/// Flash burst: over Frame steps its scale goes from A to B and its colour Col fades from alpha C
/// to 0, then it is released.
/// </summary>
public class wgObjEffFlash : wgObjEffect {
	int	m_Frame;
	int	m_Count;
	float	m_SclStart;
	float	m_SclEnd;
	float	m_Alpha;
	Vector3	m_Col;

	public void SetPara(int Frame, float A, float B, float C, Vector3 Col) {
		m_Frame = Mathf.Max(1, Frame);
		m_Count = 0;
		m_SclStart = A;
		m_SclEnd = B;
		m_Alpha = C;
		m_Col = Col;
		Apply();
	}
	public override void _Step() {
		m_Count++;
		if (m_Count >= m_Frame) {
			Release();
			return;
		}
		Apply();
	}
	void Apply() {
		float t = (float)m_Count / m_Frame;
		float scl = Mathf.Lerp(m_SclStart, m_SclEnd, t);
		transform.localScale = new Vector3(scl, scl, 1);
		Renderer rd = GetComponent<Renderer>();
		if (rd) {
			rd.material.color = new Color(m_Col.x, m_Col.y, m_Col.z, m_Alpha * (1 - t));
		}
	}
}
