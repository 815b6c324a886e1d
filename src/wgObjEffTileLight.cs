using UnityEngine;

/// <summary>
/// Light on a floor tile: starts at brightness A, changes by B a step, lasts C steps at scale D.
/// </summary>
public class wgObjEffTileLight : wgObjEffect {
	float	m_Light;
	float	m_LightSpd;
	int	m_Time;

	public void SetPram(float A, float B, float C, float D) {
		m_Light = A;
		m_LightSpd = B;
		m_Time = (int)C;
		transform.localScale = new Vector3(D, D, 1);
		Apply();
	}
	public override void _Step() {
		if (--m_Time <= 0) {
			Release();
			return;
		}
		m_Light = Mathf.Clamp01(m_Light + m_LightSpd);
		Apply();
	}
	void Apply() {
		Renderer rd = GetComponent<Renderer>();
		if (rd) {
			rd.material.color = new Color(1, 1, 1, m_Light);
		}
	}
}
