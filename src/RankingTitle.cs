/*
 * Moves and tints one ranking title each frame toward its selected or unselected look, at the
 * speed Fade sets.
 */
using UnityEngine;

public class RankingTitle : MonoBehaviour {

	float m_FadeSpd;
	float m_FadeVal = 1.0f;

	void Start () {
		
	}
	
	void Update () {

		m_FadeVal += m_FadeSpd;
		if( m_FadeVal > 1.0f )	m_FadeVal = 1.0f;
		if( m_FadeVal < 0.0f )	m_FadeVal = 0.0f;

		// At value 1 the title sits 32 up, at z 10, half bright. At 0 it sits at 0, at z 0, full
		// bright.
		transform.SetLocalPosY( Mathf.Round(m_FadeVal * m_FadeVal * 32.0f) );
		transform.SetLocalPosZ( m_FadeSpd < 0.0f ? 0 : 10 );

		float RGB = 1.0f - (m_FadeVal * 0.5f);
		GetComponent<MeshRenderer>().material.SetColor( "_TintColor", new Color(RGB,RGB,RGB,1.0f) );
	}

	public void Fade( float Spd )
	{
		m_FadeSpd = (Time.deltaTime * 60.0f) * Spd;
	}
}
