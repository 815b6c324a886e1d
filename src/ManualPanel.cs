/*
 * Fades one manual page in or out by driving a private material copy and a horizontal slide
 * together. StartFade turns a frame count into a per-frame speed, positive to show and negative to
 * hide. Update advances the fade, clamps it to 0 or 1 and then zeroes the speed, which FadeSync
 * reports as finished.
 */
using UnityEngine;
using UnityEngine.UI;
//--------------------------------------------
public class ManualPanel : MonoBehaviour {

	private Material m_MaterialInstance;
	private Image m_Image;

	private Vector3			m_StartPos = new Vector3(0,0,0);
	private float			m_Fade = 0f;
	private float			m_FadeSpd = 0f;
	private float			m_FadeOfsScale = 0f;

	//---------------------------------------------
	// 開始
	void Start () {

		m_Image = GetComponentsInChildren<Image>()[0];

		m_Image.enabled = false;

		// The material is copied so that changing _FadeVal affects only this panel; OnDestroy
		// destroys the copy.
		m_MaterialInstance = new Material(m_Image.material);
		m_Image.material = m_MaterialInstance;

		m_MaterialInstance.SetFloat("_FadeVal",0.5f);
	}
	//---------------------------------------------
	void OnDestroy()
	{
		if (m_MaterialInstance)
		{
			DestroyImmediate(m_MaterialInstance);
		}
	}
	//---------------------------------------------
	void Update(){

		if( 0f < m_FadeSpd ){

			// The fade is scaled to 60 steps per second; a Frame of 30 gives a speed of 1/30,
			// which reaches 1 after 30 frames at 60 fps.
			m_Fade += m_FadeSpd * Time.deltaTime*60f;
			if( 1f <= m_Fade ){

				m_Fade = 1f;
				m_FadeSpd = 0f;
			}
		}else{
			
			m_Fade += m_FadeSpd * Time.deltaTime*60f;
			if( m_Fade <= 0f ){

				m_Fade = 0f;
				m_FadeSpd = 0f;
			}
		}

		RefresFade();

		m_Image.enabled = ( 0f < m_Fade );
	}
	//---------------------------------------------
	void RefresFade(){

		if( 0f < m_FadeSpd ){

			// x = 256*(1-fade)^2*scale, so a fade of 0.5 with a scale of 1 puts the panel at 64.
			transform.SetLocalPosX( 256 * (1f-m_Fade) * (1f-m_Fade) * m_FadeOfsScale );

		}else{

			transform.SetLocalPosX( 256 * (1f-m_Fade) * (1f-m_Fade) * m_FadeOfsScale );
		}

		if (m_MaterialInstance)
		{
			m_MaterialInstance.SetFloat("_FadeVal",1f-m_Fade);
			m_MaterialInstance.SetFloat("_FadeRev",( 0f < m_FadeSpd ) ? 0f : 1f);
		}
	}
	//---------------------------------------------
	public void StartFade( int Frame, float OfsScale = 0f ){

		m_FadeOfsScale = OfsScale;
		m_FadeSpd = 1f / Frame;

		RefresFade();
	}
	public bool FadeSync(){

		// A speed of zero also reports true before any fade has been started.
		return ( m_FadeSpd == 0f );
	}
}
