using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game over of every player: the continue offer with a countdown from 9. Yes starts the game
/// again from player select with the scores cleared; No, or the count running out, enters the
/// score, saves, and goes on to the thank you screen.
/// </summary>
public class wgObjGameOver : wgObjBase {
	enum Step {
		Idle,
		Offer,
		Leave,
	}

	public GameObject m_Window;
	public SFCGAsciiRenderer m_CountText;
	public SFCGAsciiRenderer m_SelectText;

	Pad[] m_Pad = { new Pad(), new Pad(), new Pad(), new Pad() };
	int m_Count;
	int m_Timer;
	bool m_isYes;

	public void StartGameOver()
	{
		if( m_Step0 != (int)Step.Idle ){ return; }
		m_Window.SetActive( true );
		m_Count = 9;
		m_Timer = 60;
		m_isYes = true;
		Refresh();
		Step0Set( (int)Step.Offer );
	}

	public override void _Step()
	{
		// The pads are read on every step, so a button held since before the offer is no press.
		int Trg = 0;
		for( int i = 0; i < m_Pad.Length; i++ ){
			m_Pad[ i ].Update( i, false );
			Trg |= m_Pad[ i ].GetTrg();
		}
		if( m_Step0 != (int)Step.Offer ){ return; }

		if( ( Trg & 3 ) != 0 ){
			m_isYes = !m_isYes;
			SoundManager.StartSound( 16388 );
		}
		if( ( Trg & ( 16 | 128 ) ) != 0 ){
			Decide( m_isYes );
			return;
		}
		if( --m_Timer <= 0 ){
			m_Timer = 60;
			if( --m_Count < 0 ){
				Decide( false );
				return;
			}
		}
		Refresh();
	}

	void Refresh()
	{
		m_CountText.m_Text = "CONTINUE " + m_Count;
		m_SelectText.m_Text = m_isYes ? ">YES  NO" : " YES >NO";
	}

	void Decide( bool isYes )
	{
		Step0Set( (int)Step.Leave );
		StartCoroutine( isYes ? ContinueSeq() : EndSeq() );
	}

	IEnumerator ContinueSeq()
	{
		SoundManager.StartSound( 16389 );
		GameMain.m_isContinue = true;
		GameMain.InitContine();
		yield return new WaitForSeconds( 0.5f );
		SceneManager.LoadScene( GameMain.m_StartPlayerNum > 1 ? "PlayerSelectMulti" : "PlayerSelectSingle" );
	}

	IEnumerator EndSeq()
	{
		SoundManager.StartSound( 16464 );
		// As at the end of a cleared game: only a run without a continue enters the ranking.
		Common.ScoreEntryAndSave( !GameMain.m_isContinue, true );
		while( Common.ScoreEntryAndSaveSync() ){ yield return null; }
		SceneManager.LoadScene( "ThankYouForPlaying" );
	}
}
