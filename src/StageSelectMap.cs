/*
 * Drives the look of one stage map: a tint that flickers every fourth frame and, when a noise
 * sprite is set, a texture offset that jumps randomly each frame. SetGrayOut switches the shader's
 * damage and noise values to mark a cleared stage.
 */
using UnityEngine;

public class StageSelectMap : MonoBehaviour
{
	private Renderer m_Renderer;
	private int m_Timer;
	public float m_Black = 1.0f;
	public SFCGSpriteRenderer m_Noize;
	public bool m_SetGrayOut;

	// Use this for initialization
	void Start ()
	{
		m_Renderer = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_Timer++;
		if((m_Timer&3) == 0) {
			// Every fourth frame the map gets a cyan-leaning tint, scaled like the plain grey by
			// m_Black.
			m_Renderer.material.SetColor("_TintColor", new Color(0.9f*m_Black, 1.3f*m_Black, 1.3f*m_Black));
		}
		else {
			m_Renderer.material.SetColor("_TintColor", new Color(m_Black, m_Black, m_Black));
		}

		if(m_Noize != null) {
			// Each offset is a random multiple of 1/8 from 0 to 7/8.
			Vector2 _Offset = new Vector2((int)(Random.value*8)/8.0f, (int)(Random.value*8)/8.0f);
			m_Noize.m_Renderer.material.SetTextureOffset("_MainTex", _Offset);
		}
	}

	public void SetGrayOut(bool sw)
	{
		m_SetGrayOut = sw;
		// The renderer is fetched here because StageSelect.Start can call this before this
		// component's Start has run.
		m_Renderer = GetComponent<Renderer>();
		if(sw) {
			if(m_Noize != null) m_Noize.m_Renderer.material.SetFloat("_Fade", 0.75f);
			if(m_Noize != null) m_Noize.m_Renderer.material.SetFloat("_Scale", 0.1f);

			if(m_Renderer != null) m_Renderer.material.SetFloat("_Dmg", 1.0f);
		}
		else {
			if(m_Noize != null) m_Noize.m_Renderer.material.SetFloat("_Fade", 0.0f);
			if(m_Noize != null) m_Noize.m_Renderer.material.SetFloat("_Scale", 0);

			if(m_Renderer != null) m_Renderer.material.SetFloat("_Dmg", 0.0f);
		}
	}
}
