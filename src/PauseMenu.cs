/*
 * A pause menu built on MenuBase. Submit or cancel starts a coroutine that flashes the chosen row,
 * waits 0.5 s and clears the button captions, then resumes the game, opens options or goes to the
 * title.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseMenu : MenuBase {
	enum PnlIdx{
		Return,
		Option,
		GoTitle,
	}

	private int m_FrameSkipTimer = 0;
	void Update () 
	{
		switch( m_Step ){
		case Step.Operation:
			UpdateCursor();
			// The timer counts Operation frames, so input is ignored for the first five. It is
			// never reset, so after the title dialog is declined, input reacts at once.
			if( m_FrameSkipTimer > 4 ){
				if( m_Input.TrgCancel() ){
					SetActivePanel ((int)PnlIdx.Return);
					SoundManager.StartSound( SoundManager.ESE.Cancel );
					StartCoroutine( "RetrunGame" );
					m_Step = Step.Wait;
				}else if( m_Input.TrgSubmit() ){
					switch( (PnlIdx)m_Cursor ){
					case PnlIdx.Return: 
						StartCoroutine( "RetrunGame" ); 
						m_Step = Step.Wait;
						break;
					case PnlIdx.Option: 
						StartCoroutine( "GoOption" ); 
						m_Step = Step.Wait;
						break;
					case PnlIdx.GoTitle: 
						StartCoroutine( "GoTitle" ); 
						m_Step = Step.Wait;
						break;
					}
					SoundManager.StartSound( SoundManager.ESE.Enter );
				}
			}
			m_FrameSkipTimer++;
			break;
		}
	}
	public IEnumerator RetrunGame()
	{
		m_Panel[(int)PnlIdx.Return].SetSubmit( true );
		yield return new WaitForSeconds(0.5f);
		Common.ClearButtonCaption();
		m_MainMenu.UnLoadScene();
	}
	public IEnumerator GoOption()
	{
		m_Panel[m_Cursor].SetSubmit( true );
		yield return new WaitForSeconds(0.5f);
		Common.ClearButtonCaption();
		m_MainMenu.ChangeMenu( MainMenu.MenuType.Option );
	}
	public IEnumerator GoTitle()
	{
		m_Panel[m_Cursor].SetSubmit( true );
		yield return new WaitForSeconds(0.5f);
		Common.ClearButtonCaption();
		m_Panel[m_Cursor].SetSubmit( false );

		Common.SetDialogText( "DialogToTitle" );
		while( Common.isDialogEnable() ) yield return null;
		if( !Common.GetDialogResult() ){
			m_Step = Step.Operation;
			yield break;
		}

		m_MainMenu.LoadScene( "Title" );
	}
}
