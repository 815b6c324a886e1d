/*
 * Plays a startup splash in which three logo images fade in from white, hold, and fade out, the
 * last one to black, before the scene switches to "Title". Update drives a Step state machine, and
 * m_Timer holds the seconds spent in the current step; every transition resets it to 0. The first
 * frame starts sound, save-data loading and networking, and the exit step keeps polling them
 * before it leaves. A submit press jumps ahead through SkipStep.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MakerLogo : MonoBehaviour {
	public Image m_BackGround;
	public Image m_MelnotixInc;
	public Image m_MelnotixLanlevex;
	public Image m_BelberaProject;
	public Image m_FadePanel;

	enum Step
	{
		Init,	// 0
		BackOut,// 1
		IncIn,	// 2
		IncWait,// 3
		IncOut,	// 4
		NaIn,	// 5
		NaWait,	// 6
		NaOut,	// 7
		BelberaIn,// 8
		BelberaWait,// 9
		BelberaOut,// 10
		Exit,	// 11
	};
	Step	m_Step;
	float	m_Timer;

	const float DFadeInTime = 0.75f;
	const float DFadeWaitTime = 1.5f;
	const float DFadeOutTime = 0.75f;

	private Common.InputManager m_Input = new Common.InputManager();

	void Awake()
	{
		Common.LoadScene();
	}

	void Start () {
		m_BackGround.gameObject.SetActive( true );
		m_MelnotixInc.gameObject.SetActive( true );
		m_MelnotixLanlevex.gameObject.SetActive( true );
		m_BelberaProject.gameObject.SetActive( true );
		m_FadePanel.gameObject.SetActive( true );
	}

	/// <summary>
	/// Turns off all four images and enables only img, so one logo or the background draws at a
	/// time under the fade panel.
	/// </summary>
	void EnableImamge( Image img )
	{
		m_BackGround.enabled = false;
		m_MelnotixInc.enabled = false;
		m_MelnotixLanlevex.enabled = false;
		m_BelberaProject.enabled = false;
		img.enabled = true;
	}
	/// <summary>
	/// Fade is clamped to 0..1 before it becomes the panel alpha, so a timer that overshoots its
	/// step length still gives full or zero coverage.
	/// </summary>
	void SetWhiteFade( float Fade )
	{
		Fade = Mathf.Min( 1.0f, Fade );
		Fade = Mathf.Max( 0.0f, Fade );
		Color col = new Color( 1, 1, 1, Fade );
		m_FadePanel.color = col;
	}
	void SetBlackFade( float Fade )
	{
		Fade = Mathf.Min( 1.0f, Fade );
		Fade = Mathf.Max( 0.0f, Fade );
		Color col = new Color( 0, 0, 0, Fade );
		m_FadePanel.color = col;
	}
	/// <summary>
	/// On a submit press, moves to step with a fresh timer. It runs after each step's timer check,
	/// so a press in the same frame overrides the timed transition.
	/// </summary>
	bool SkipStep( Step step )
	{
		if( m_Input.TrgSubmit() ){
			m_Step = step;
			m_Timer = 0;
			return true;
		}
		return false;
	}
	void Update () {
		m_Timer += Time.deltaTime;
		switch( m_Step ){
		// The goto runs the first IncIn frame right away with the timer at 0, so the panel starts
		// fully white over the first logo.
		case Step.Init:
			SoundManager.Initialize();
			SaveDataManager.Load();
			NetManager.Initialize();
			m_FadePanel.enabled = true;
			EnableImamge( m_BackGround );
			SetWhiteFade( 0 );
			m_Timer = 0;
			m_Step = Step.IncIn;
			goto case Step.IncIn;
		case Step.BackOut:
			EnableImamge( m_BackGround );
			SetWhiteFade( ( m_Timer ) / DFadeOutTime );
			if( m_Timer > DFadeOutTime ){ m_Timer = 0; m_Step = Step.IncIn; goto case Step.IncIn; }
			break;
		case Step.IncIn:
			EnableImamge( m_MelnotixInc );
			// The white alpha falls from 1 to 0 over 0.75 s; at m_Timer 0.375 it is 0.5.
			SetWhiteFade( 1 - ( m_Timer ) / DFadeOutTime );
			if( m_Timer > DFadeOutTime ){ m_Timer = 0; m_Step = Step.IncWait; }
			if( SkipStep( Step.IncWait ) ) break;
			break;
		case Step.IncWait:
			EnableImamge( m_MelnotixInc );
			SetWhiteFade( 0 );
			if( m_Timer > DFadeWaitTime ){ m_Timer = 0; m_Step = Step.IncOut; }
			// A skip during the first logo's hold or fade-out lands on the second logo's hold,
			// past its fade-in. The second logo skips the same way to the third, and the third
			// logo's steps skip to Exit.
			if( SkipStep( Step.NaWait ) ) break;
			break;
		case Step.IncOut:
			EnableImamge( m_MelnotixInc );
			SetWhiteFade( ( m_Timer ) / DFadeOutTime );
			if( m_Timer > DFadeOutTime ){ m_Timer = 0; m_Step = Step.NaIn; }
			if( SkipStep( Step.NaWait ) ) break;
			break;
		case Step.NaIn:
			EnableImamge( m_MelnotixLanlevex );
			SetWhiteFade( 1 - ( m_Timer ) / DFadeOutTime );
			if( m_Timer > DFadeOutTime ){ m_Timer = 0; m_Step = Step.NaWait; }
			if( SkipStep( Step.NaWait ) ) break;
			break;
		case Step.NaWait:
			EnableImamge( m_MelnotixLanlevex );
			SetWhiteFade( 0 );
			if( m_Timer > DFadeWaitTime ){ m_Timer = 0; m_Step = Step.NaOut; }
			if( SkipStep( Step.BelberaWait ) ) break;
			break;
		case Step.NaOut:
			EnableImamge( m_MelnotixLanlevex );
			SetWhiteFade( ( m_Timer ) / DFadeOutTime );
			if( m_Timer > DFadeOutTime ){ m_Timer = 0; m_Step = Step.BelberaIn; }
			if( SkipStep( Step.BelberaWait ) ) break;
			break;
		case Step.BelberaIn:
			EnableImamge( m_BelberaProject );
			SetWhiteFade( 1 - ( m_Timer ) / DFadeOutTime );
			if( m_Timer > DFadeOutTime ){ m_Timer = 0; m_Step = Step.BelberaWait; }
			if( SkipStep( Step.BelberaWait ) ) break;
			break;
		case Step.BelberaWait:
			EnableImamge( m_BelberaProject );
			SetWhiteFade( 0 );
			if( m_Timer > DFadeWaitTime ){ m_Timer = 0; m_Step = Step.BelberaOut; }
			if( SkipStep( Step.Exit ) ) break;
			break;
		case Step.BelberaOut:
			EnableImamge( m_BelberaProject );
			SetBlackFade( ( m_Timer ) / DFadeOutTime );		// ブラックアウトにする！
			if( m_Timer > DFadeOutTime ){ m_Timer = 0; m_Step = Step.Exit; }
			if( SkipStep( Step.Exit ) ) break;
			break;
		case Step.Exit:
			SetBlackFade( 1 );
			// Nothing happens until sound reports initialized. After that, each frame breaks while
			// save data or the network is still working, with the network animation shown during
			// the network wait, and "Title" loads once both are done.
			if( SoundManager.IsInitialized() ){
				if( SaveDataManager.state == SaveDataSys.State.Working ) break;
				Common.EnableNetworkAnm(true);
				if( NetManager.instance.state == NetManager.State.Working ) break;
				Common.EnableNetworkAnm(false);
				Common.RefleshLoadData();
				SceneManager.LoadScene("Title");
			}
			break;
		}
	}
}
