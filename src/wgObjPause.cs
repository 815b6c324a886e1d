/*
 * Pauses the game into an additively loaded MainMenu scene. It triggers only when Start is newly
 * pressed, mutes all sound and plays a cursor sound. While paused, each step clears the Main pause
 * mask. Sound resumes only after the load has finished and MainMenu is no longer loaded.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class wgObjPause : wgObjBase
{

	bool isPause;
	
    AsyncOperation AO;
    public wgObjPause()
    {
    }
    public override void _Step()
    {
		if (isPause)
		{
			wgObjSys.Pause(wgObjSys.PAUSE_MASK.Main,false);
			if (!AO.isDone) {return;}
            if (SceneManager.GetSceneByName("MainMenu").isLoaded) { return; }
            SoundManager.PauseAll(false, uint.MaxValue);
			

			isPause = false;
		}
		else
		{
            //スタート&ポーズでメニューへ


			if (GameMain.ChkPadActive() && !(GameMain.isTitleDemo))
			{
				bool levStart = m_Input.LevStart() && (!m_OldLevStart);
				m_OldLevStart = m_Input.LevStart();
				if (levStart)
            	{	MainMenu.m_Mode = MainMenu.Mode.Pause;
                    SoundManager.PauseAll(true,uint.MaxValue);
                    SoundManager.StartSound(SoundManager.e.CURSOR_OK);
                    AO = SceneManager.LoadSceneAsync("MainMenu", LoadSceneMode.Additive);
                    isPause = true;
            	}
			}
			if (GameMain._GameMain)
			{
				var bb = GameMain._GameMain.m_BarCam.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
			}
		}
    }
    Common.InputManager m_Input = new Common.InputManager();
	/// <summary>
	/// Starts true so that a Start button already held at spawn does not open the menu.
	/// </summary>
	bool m_OldLevStart = true;
}
