/*
 * An option menu built on MenuBase. Start loads the saved volume, old-sound and language settings
 * into the panels, and each Operation frame copies the panel values straight back into
 * Common.m_SaveData and LocalizeStrArray, so edits apply while the menu is open. Submit on a
 * sub-menu row starts a coroutine by name that flashes the row for 0.5 s and then switches menus.
 * Cancel returns to the pause menu or unloads the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionMenu : MenuBase {
	public enum PnlIdx{
		Display,
		Input,
		Keyboard,
		BGM,
		SE,
		OldSound,
		Manual,
		Localize,
	}

	LocalizeStrArray.AutoMode m_AutoModeBackup;

	void Start()
	{
		base.Start();
		m_Panel[(int)PnlIdx.BGM].SetValue( Common.m_SaveData.m_BGMVolume );
		m_Panel[(int)PnlIdx.SE].SetValue( Common.m_SaveData.m_SEVolume );
		m_Panel[(int)PnlIdx.OldSound].SetValue( Common.m_SaveData.m_OldSound ? 1 : 0 );
		// In pause mode the old-sound row is always grayed out, and its caption keyword depends on
		// m_OldSoundDisclosure. Outside pause, the row is grayed only while that flag is false.
		if( MainMenu.m_Mode == MainMenu.Mode.Pause ){
			m_Panel[(int)PnlIdx.OldSound].SetGrayOut(true);
			if( !Common.m_SaveData.m_OldSoundDisclosure ){
				m_Panel[(int)PnlIdx.OldSound].m_CaptionKeyword = "OptionCaptionOldSoundLock";
			}else{
				m_Panel[(int)PnlIdx.OldSound].m_CaptionKeyword = "OptionCaptionOldSoundPause";
			}
		}else{
			if( !Common.m_SaveData.m_OldSoundDisclosure ){
				m_Panel[(int)PnlIdx.OldSound].SetGrayOut(true);
				m_Panel[(int)PnlIdx.OldSound].m_CaptionKeyword = "OptionCaptionOldSoundLock";
			}
		}
		m_Panel[(int)PnlIdx.Localize].SetValue( (int)LocalizeStrArray.m_AutoMode );
		m_AutoModeBackup = LocalizeStrArray.m_AutoMode;
	}

	public void OnGUI()
	{
	}

	void Update () 
	{
		switch( m_Step ){
		case Step.Operation:
			UpdateCursor();
			Common.m_SaveData.m_BGMVolume = m_Panel[(int)PnlIdx.BGM].GetValue();
			Common.m_SaveData.m_SEVolume = m_Panel[(int)PnlIdx.SE].GetValue();
			Common.m_SaveData.m_OldSound = m_Panel[(int)PnlIdx.OldSound].GetValue() != 0;
			// Any nonzero panel value maps to mode 1, and mode 0 also selects the first caption
			// column in KeyAssign.KeyCode2Caption. Button captions are rebuilt only on the frame
			// the mode changes.
			LocalizeStrArray.m_AutoMode = (LocalizeStrArray.AutoMode)(m_Panel[(int)PnlIdx.Localize].GetValue() == 0 ? 0 : 1 );
			if( m_AutoModeBackup != LocalizeStrArray.m_AutoMode ){
				Common.SetButtonCaption();
			}
			m_AutoModeBackup = LocalizeStrArray.m_AutoMode;

			if( m_Input.TrgCancel() ){
				SoundManager.StartSound( SoundManager.ESE.Cancel );
				if( MainMenu.m_Mode == MainMenu.Mode.Pause ){
					m_MainMenu.ChangeMenu( MainMenu.MenuType.Pause );
				}else{
					m_MainMenu.UnLoadScene();
				}
			}else if( m_Input.TrgSubmit() ){
				// Only these four rows react to submit; value rows change with left/right.
				// Step.Wait keeps this switch from running again while the coroutine waits.
				switch( (PnlIdx)m_Cursor ){
				case PnlIdx.Display: 
					SoundManager.StartSound( SoundManager.ESE.Enter );
					StartCoroutine( "GoDisplay" ); 
					m_Step = Step.Wait;
					break;
				case PnlIdx.Input: 
					SoundManager.StartSound( SoundManager.ESE.Enter );
					StartCoroutine( "GoInput" ); 
					m_Step = Step.Wait;
					break;
				case PnlIdx.Keyboard: 
					SoundManager.StartSound( SoundManager.ESE.Enter );
					StartCoroutine( "GoKeyboard" ); 
					m_Step = Step.Wait;
					break;
				case PnlIdx.Manual: 
					SoundManager.StartSound( SoundManager.ESE.Enter );
					StartCoroutine( "GoManual" ); 
					m_Step = Step.Wait;
					break;
				default:
					break;
				}
			}
			break;
		}
	}
	public IEnumerator GoDisplay()
	{
		m_Panel[m_Cursor].SetSubmit( true );
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu( MainMenu.MenuType.Display );
	}
	public IEnumerator GoInput()
	{
		m_Panel[m_Cursor].SetSubmit( true );
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu( MainMenu.MenuType.Input );
	}
	public IEnumerator GoKeyboard()
	{
		m_Panel[m_Cursor].SetSubmit( true );
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu( MainMenu.MenuType.Keyboard );
	}
	public IEnumerator GoManual()
	{
		m_Panel[m_Cursor].SetSubmit( true );
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu( MainMenu.MenuType.Manual );
	}
}
