/*
 * Runs the ranking screen as a step machine. Update reads input only in Operation, while the
 * start, board change, tab change and cancel coroutines set Wait first and set Operation again
 * when done. A board change wraps the static mode, cross-fades the background between two
 * textures, slides the titles and waits for the board's network load and fade. The mode is static,
 * so the last board viewed is shown again on the next visit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class RankingMain : MonoBehaviour {

	enum Step	{
		Start = 0,
		FadeWait,
		Operation,
		Wait,
	};
	/// <summary>
	/// Starts at Start, so the first Update launches StartSeq.
	/// </summary>
	Step m_Step;

	Common.InputManager m_Input = new Common.InputManager();

	static RankingBoard.Mode	m_Mode;

	public RankingBoard[]	m_RankingBoard;
	public Texture2D[]		m_BGTexture;

	public RankingTitle[] m_Title;

	public MeshRenderer			m_BGQuad;
	public SFCGSpriteRenderer	m_LR;	// 背景左右端

	float m_Timer;
	float m_Fade;

	public static bool	m_NetworkSkip;	// オフラインやネットワーク外しているときはランキング見ない

	void Awake()
	{
		Common.LoadScene();
	}

	void Start()
	{
		// There is one board per mode name, so the array needs at least that many entries. All
		// start hidden until ChangeBoardSeq fades one in.
		for( int a=0; a<System.Enum.GetNames(typeof(RankingBoard.Mode)).Length; a++ )
			m_RankingBoard[a].gameObject.SetActive( false );

		m_NetworkSkip = false;

		// 背景テクスチャをセットしてる
		m_BGQuad.material.SetTexture( "_MainTex", m_BGTexture[(int)m_Mode] );
		m_BGQuad.material.SetTexture( "_SubTex", m_BGTexture[(int)m_Mode] );
	}
	void Update()
	{
		// Counts 60 fps frames and wraps at 256. In Operation, bit 8 of this count flips the edge
		// sprite between 14 and 15 every 8 frames.
		m_Timer += Time.deltaTime * 60.0f;
		if( m_Timer > 256.0f )	m_Timer -= 256.0f;

		switch( m_Step ){
			case Step.Start:
				// StartSeq ends in ChangeBoard(0), which sets the step back to Operation once the
				// first board is shown.
				StartCoroutine( "StartSeq" );
				m_LR.m_SpriteNum = 0;
				m_Step = Step.Wait;
				break;
			case Step.FadeWait:
				m_LR.m_SpriteNum = 0;
				if( m_RankingBoard[(int)m_Mode].FadeSync() )	{
					m_Step = Step.Operation;
				}
				break;

			case Step.Operation:
				Common.SetButtonCaptionBack();
				m_LR.m_SpriteNum = ((int)m_Timer & 8) == 0 ? 14 : 15;
				// Only one input is handled per frame, checked in this order.
				if( m_Input.RptUp() )	{
					m_RankingBoard[(int)m_Mode].ChangeCursor( -1 );
				}
				else if( m_Input.RptDown() )	{
					m_RankingBoard[(int)m_Mode].ChangeCursor( 1 );
				}
				else if( m_Input.TrgLeft() )	{
					ChangeTab(-1);
				}
				else if( m_Input.TrgRight() )	{
					ChangeTab(1);
				}
				else if( Input.GetButtonDown("P1 L1") || Input.GetKeyDown(KeyCode.PageUp) ){
					SoundManager.StartSound( snd_list.hsPush );
					ChangeBoard(-1);
				}
				else if( Input.GetButtonDown("P1 R1") || Input.GetKeyDown(KeyCode.PageDown) ){
					SoundManager.StartSound( snd_list.hsPush );
					ChangeBoard(+1);
				}
				else if( m_Input.TrgCancel() )	{
					StartCoroutine( "CancelSeq" );
					m_Step = Step.Wait;
				}
				break;

			case Step.Wait:
				Common.ClearButtonCaption();
				m_LR.m_SpriteNum = 0;
				break;
		}
	}

	public IEnumerator StartSeq()
	{
		Common.SubFadeIn( 0.5f, Color.black );
		while( !Common.FadeSync() )	yield return null;

		Common.SetButtonCaptionBack();

		ChangeBoard(0);
	}

	public IEnumerator CancelSeq()
	{
		Common.ClearButtonCaption();
		Common.SetCaptionText(string.Empty, -400.0f);

		SoundManager.StartSound(snd_list.rankcls);

		// The save starts before the fade-out so both run together. The scene changes only once
		// the fade is done and the save state is no longer Working.
		Common.EnableSaveAnm(true);
		SaveDataManager.Save();

		Common.SubFadeOut( 0.5f, Color.black );
		while( !Common.FadeSync() )
			yield return null;

		while( SaveDataManager.state == SaveDataSys.State.Working )
			yield return null;

		Common.EnableSaveAnm(false);

		SceneManager.LoadScene( "Title" );
	}

	void ChangeBoard( int Spd )
	{
		// Wait stops Update from taking input until ChangeBoardSeq sets Operation again.
		m_Step = Step.Wait;
		StartCoroutine( "ChangeBoardSeq", Spd );
	}

	public void FadeDeive()	{
		// Adds 1/30 per 60 fps frame, so the blend from _MainTex to _SubTex takes about 30 frames,
		// or half a second.
		m_Fade += ((Time.deltaTime * 60.0f) / 30.0f);
		if( m_Fade > 1.0f )	m_Fade = 1.0f;
		m_BGQuad.material.SetFloat( "_FadeVal", m_Fade );
	}

	public IEnumerator ChangeBoardSeq( int Spd )
	{
		int OldMode = (int)m_Mode;

		m_Mode += Spd;
		// Wraps around: from index 0 with Spd -1 the mode becomes the last one, and past the end
		// it becomes SingleEasy. With Spd 0 the old and new modes match.
		if( (int)m_Mode < 0 )	m_Mode = (RankingBoard.Mode)(System.Enum.GetNames(typeof(RankingBoard.Mode)).Length - 1);
		if( (int)m_Mode >= System.Enum.GetNames(typeof(RankingBoard.Mode)).Length )	m_Mode = RankingBoard.Mode.SingleEasy;

		m_Fade = 0.0f;
		m_BGQuad.material.SetTexture( "_MainTex", m_BGTexture[OldMode] );
		m_BGQuad.material.SetTexture( "_SubTex", m_BGTexture[(int)m_Mode] );
		// Every title fades back, then the selected one gets the reverse speed, replacing its
		// first call.
		for( int a=0; a<m_Title.Length; a++ )	m_Title[a].Fade( 1.0f/30.0f );
		m_Title[(int)m_Mode].Fade( -1.0f/30.0f );

		m_RankingBoard[(int)m_Mode].LoadDataFromNetwork();
		// The loop runs while the sync call returns true, and the background blend keeps moving
		// during the load.
		while( m_RankingBoard[(int)m_Mode].LoadDataFromNetworkSync() )	{
			FadeDeive();
			yield return null;
		}

		// The old board leaves opposite to Spd, and the new one enters on the sign of Spd.
		m_RankingBoard[OldMode].FadeOut( Spd*-1.0f );
		m_RankingBoard[(int)m_Mode].FadeIn( Mathf.Sign(Spd) );
		while( !m_RankingBoard[(int)m_Mode].FadeSync() )	{
			FadeDeive();
			yield return null;
		}

		// The board fade may finish before the background blend, so this waits for the blend to
		// reach 1.
		while( m_Fade < 1.0f )	{
			FadeDeive();
			yield return null;
		}

		m_Step = Step.Operation;

		yield return null;
	}

	void ChangeTab( int Spd )
	{
		// Wait blocks input until ChangeTabSeq sets Operation again.
		m_Step = Step.Wait;
		StartCoroutine( "ChangeTabSeq", Spd );
	}

	public IEnumerator ChangeTabSeq( int Spd )
	{
		// タブ変更
		m_RankingBoard[(int)m_Mode].ChangeTab( Spd );
		m_RankingBoard[(int)m_Mode].LoadDataFromNetwork();
		while( m_RankingBoard[(int)m_Mode].LoadDataFromNetworkSync() )	{
			yield return null;
		}

		// A tab change redraws the same board without any fade.
		m_RankingBoard[(int)m_Mode].RefreshBord();

		m_Step = Step.Operation;
		yield return null;
	}
}
