/*
 * Runs the title screen as a state machine in Update. It steps through an intro logo animation,
 * then the main, single-player and multiplayer menus, and hands timed work to coroutines. Update
 * and the coroutines share m_Step. A coroutine either advances it by one, or runs while Update
 * sits in Step.Wait and later sets the next Init step, so menu input is ignored while it runs.
 * Menu choices lead to a fade and game start, the ranking scene, an additively loaded options
 * scene, an idle attract demo, or a quit confirmation. Cursor positions and the demo counter are
 * static, so they persist when the Title scene is loaded again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using Steamworks;

//
// ÉÅÉCÉìâÊñ ÉNÉâÉX
//
public class Title : MonoBehaviour
{

	//
	// ì‡ïîî\é¶íËêî
	//

	private const float DemoStartTime = 8f;

    public SFCGSpriteRenderer m_SpriteWild;
    public SFCGSpriteRenderer m_SpriteGuns;
    public SFCGSpriteRenderer m_SpriteReloaded;
    public SFCGSpriteRenderer m_SpriteReloadedBase;
    public SFCGSpriteRenderer m_SpritePink;
    public SpriteRenderer m_SpriteBorder;
    public GameObject m_AllMenu;

	//
	// ÉÅÉCÉìÉÅÉjÉÖÅ[âÊñ 
	//

    public SFCGSpriteRenderer[] m_MainPanel = new SFCGSpriteRenderer[4];
	/// <summary>
	/// Static, so the last main-menu choice is kept across reloads of this scene. It indexes
	/// m_MainPanel and picks the submit action: 0 single, 1 multi, 2 ranking, 3 options.
	/// </summary>
	static int m_MainCursor;

    public GameObject m_MainMenu;
    public SFCGSpriteRenderer m_MainCursorSpr;

	//
	// ÉVÉìÉOÉãÉÅÉjÉÖÅ[âÊñ 
	//

    public SFCGSpriteRenderer[] m_SinglePanel = new SFCGSpriteRenderer[3];
	/// <summary>
	/// Indexes m_SinglePanel and becomes GameMain.m_GameDifficulty on game start. Index 2 can only
	/// be reached once hard mode is disclosed.
	/// </summary>
	static int m_SingleCursor;

    public GameObject m_SingleMenu;
    public SFCGSpriteRenderer m_SingleCursorSpr;

	//
	// É}ÉãÉ`ÉÅÉjÉÖÅ[âÊé 
	//

    public SFCGSpriteRenderer[] m_MultiPanel = new SFCGSpriteRenderer[3];
	/// <summary>
	/// Indexes m_MultiPanel. On game start the player count is 2 plus this value, so 0..2 gives
	/// 2..4 players.
	/// </summary>
	static int m_MultiCursor;

    public GameObject m_MultiMenu;
    public SFCGSpriteRenderer m_MultiCursorSpr;
    public SFCGSpriteRenderer m_SpriteCopyRight;

    /// <summary>
    /// Sampled with one minus the fade value while the two "Reloaded" layers slide in. The result
    /// times 100 becomes their local X offset.
    /// </summary>
    public AnimationCurve m_ReloadedCurve;

	public Canvas m_Canvas;
	public GameObject m_DebugPanel;

	public GameObject m_DebugText;
    public BuildVersion m_BuildVersion;
	public EventSystem m_EventSystem;

	//
	// è„ãLçÇÇ¢äKëwÇ≈ê›íËÇ∑ÇÈÇ±Ç∆
	//

	// MainCursor
    float m_Flash;

	/// <summary>
	/// Raises every m_ColorMax entry to 8, the same cap Unlock.StartSeq stops at, then saves.
	/// </summary>
	public void DebugFlagColorOn()
	{
		Common.m_SaveData.m_ColorMax[0] = 8;
		Common.m_SaveData.m_ColorMax[1] = 8;
		Common.m_SaveData.m_ColorMax[2] = 8;
		Common.m_SaveData.m_ColorMax[3] = 8;

		// StartCoroutine with a string finds the method by name at run time. Renaming FlagSaveSeq,
		// or any coroutine started this way here, breaks the call without a compile error.
		StartCoroutine ("FlagSaveSeq");
	}
		
	public void DebugFlagHardOn()
	{
		Common.m_SaveData.m_HardModeDisclosure = true;

		StartCoroutine ("FlagSaveSeq");
	}

	public void DebugFlagSoundOn()
	{
		Common.m_SaveData.m_OldSoundDisclosure = true;

		StartCoroutine ("FlagSaveSeq");
	}
	// end - debug

	public void DebugClearAllAchievement()
	{
		// Passing true resets achievements as well as stats.
		SteamUserStats.ResetAllStats (true);
	}

	/// <summary>
	/// Input stays disabled until SaveDataManager leaves the Working state, so no menu key can act
	/// during the save. The save animation is shown and hidden around the polling loop.
	/// </summary>
	IEnumerator FlagSaveSeq()
	{
		
		m_Input.m_Enabled = false;
		SoundManager.StartSound(49171);

        Common.EnableSaveAnm(true);
        SaveDataManager.Save();

        while (SaveDataManager.state == SaveDataSys.State.Working)
        {
            yield return null;
        }

        Common.EnableSaveAnm(false);

		m_Input.m_Enabled = true;
	}

	/// <summary>
	/// Seconds of idle time on the main menu. Cursor, cancel and submit input reset it, and the
	/// attract demo starts once it passes DemoStartTime (8 s).
	/// </summary>
	float m_WasitTimer = 0f;

	/// <summary>
	/// Static demo counter that StartDemoSeq cycles through 1..4.
	/// </summary>
	static public int m_DemoNum;

	Common.InputManager m_Input = new Common.InputManager();
	/// <summary>
	/// True while the quit confirmation dialog is up. During that time MainMenu only polls the
	/// dialog and reads no input.
	/// </summary>
	bool m_isDialogOpen = false;

	/// <summary>
	/// Member order matters. Update, StartSeq and WaitSeq advance with m_Step++, so each Init
	/// member must sit just before its menu or sync member, and StartSync must sit just before
	/// WaitInit.
	/// </summary>
	enum Step
	{
		StartInit,
		StartSync,
        WaitInit,
        WaitSync,
		MainInit,
		MainMenu,
		SingleInit,
		SingleMenu,
		MultiInit,
		MultiMenu,
		FinishInit,
		FinishSync,
		Wait,
	}
	Step m_Step;
	float m_Timer;

	/// <summary>
	/// These equal 17/60, 5/60 and 4/60 of a second.
	/// </summary>
	const float FlashSec = 0.28333333f;
	const float WaitSec = 0.08333333f;
	const float PaletSec = 0.06666667f;
	const float MenuWaitSec = 0.5f;

	void Awake()
	{
		Common.LoadScene();
	}

	void Start()
	{
        m_SpriteCopyRight.m_SpriteNum = 22;
		m_Canvas.gameObject.SetActive (false);
	}

    // start
    public IEnumerator StartSeq()
    {
        // Only the first logo sprite starts visible. Each later group is enabled and then revealed
        // by a white fade-in, and the coroutine waits on Common.FadeSync each time.
        m_SpriteWild.enabled = true;
        m_SpriteGuns.enabled = false;
        m_SpriteReloaded.enabled = false;
        m_SpriteReloadedBase.enabled = false;
        m_SpritePink.enabled = false;
        m_SpriteBorder.enabled = false;
        m_AllMenu.SetActive(false);
        Common.SubFadeIn(FlashSec, Color.white);
        while (!Common.FadeSync())
        {
            yield return null;
        }
        yield return new WaitForSeconds(WaitSec);

        m_SpriteGuns.enabled = true;
        Common.SubFadeIn(FlashSec, Color.white);
        while (!Common.FadeSync())
        {
            yield return null;
        }
        yield return new WaitForSeconds(WaitSec);

        m_SpriteReloaded.enabled = true;
        m_SpriteReloadedBase.enabled = true;
        Common.SubFadeIn(FlashSec, Color.white);
        while (!Common.FadeSync())
        {
            // The base layer uses half the fade value, so the two layers sit at different points
            // on the curve. For example, with a fade value of 0.4 the sprite samples 0.6 and the
            // base samples 0.8.
            float _X = m_ReloadedCurve.Evaluate((1f-Common.GetFadeVal())) * 100f;
            float _X2 = m_ReloadedCurve.Evaluate((1f-Common.GetFadeVal() * 0.5f)) * 100f;
            m_SpriteReloaded.transform.SetLocalPosX(_X);
            m_SpriteReloadedBase.transform.SetLocalPosX(_X2);
            yield return null;
        }

        // Both layers snap to X 0 after the fade, since the last loop frame may have left them off
        // their rest position.
        m_SpriteReloaded.transform.SetLocalPosX(0.0f);
        m_SpriteReloadedBase.transform.SetLocalPosX(0.0f);

        m_SpritePink.enabled = true;
        m_SpriteBorder.enabled = true;
        Common.SubFadeIn(0.3f, Color.white);
        while (!Common.FadeSync())
        {
            yield return null;
        }
        yield return new WaitForSeconds(WaitSec);

        // Main
		for (int i = 1; i < 8; i++)
		{
            yield return new WaitForSeconds(PaletSec);
			m_SpriteGuns.m_Atb = i;
		}

        m_SpriteGuns.m_Atb = 0;
        // Moves StartSync on to WaitInit. If submit skipped the intro, Update has already advanced
        // and stopped this coroutine before it gets here.
        m_Step++;

        yield break;
    }

    // title wait
    public IEnumerator WaitSeq()
    {

        // Forces every title sprite into its final state, because a skipped intro can stop with
        // sprites still hidden or offset. The zero-length fade-in clears any fade left in
        // progress.
        m_SpriteWild.enabled = true;
        m_SpriteGuns.enabled = true;
        m_SpriteReloaded.enabled = true;
        m_SpriteReloadedBase.enabled = true;
        m_SpritePink.enabled = true;
        m_SpriteBorder.enabled = true;

        // Main
        m_SpriteGuns.m_Atb = 0;
        m_SpriteReloaded.transform.SetLocalPosX(0.0f);
        m_SpriteReloadedBase.transform.SetLocalPosX(0.0f);
        Common.SubFadeIn(0f, Color.white);

        // Waits half a second before showing captions, then m_Step++ moves WaitSync on to
        // MainInit.
        yield return new WaitForSeconds(MenuWaitSec);
        Common.SetButtonCaption("ButtonCaptionQuit", "ButtonCaptionOK");
        m_Step++;
	
        yield break;
    }


	void Update()
	{
		// m_Timer keeps only its fractional part, so it wraps every 100 frames; it counts frames,
		// not time. m_Flash swings between 0.5 and 1.0: at 0.25 the sine is 1, giving 1.0, and at
		// 0.75 it gives 0.5.
		m_Timer += 0.01f;
		m_Timer = m_Timer - (int)m_Timer;
		m_Flash = Mathf.Sin(m_Timer * 2f * Mathf.PI) * 0.25f + 0.75f;

		switch (m_Step)
		{
		case Step.StartInit:
			StartCoroutine("StartSeq");
			m_Step++;
			break;
		case Step.StartSync:
			// Submit skips the intro by stopping StartSeq and advancing; WaitSeq then restores the
			// sprites.
			if (m_Input.TrgSubmit())
			{
				StopCoroutine("StartSeq");

				m_Step++;
			}
			break;
        case Step.WaitInit:
            StartCoroutine("WaitSeq");
            m_Step++;
            break;
        case Step.WaitSync:
            // Nothing to do here; WaitSeq advances the step itself.
            break;
		case Step.MainInit:
			m_WasitTimer = 0f;
			m_AllMenu.SetActive(true);
			m_MainMenu.SetActive(true);
			m_SingleMenu.SetActive(false);
			m_MultiMenu.SetActive(false);
            Common.SetButtonCaption("ButtonCaptionQuit", "ButtonCaptionOK");
			m_Step++;
			// goto case runs the menu on the same frame as its init, so the highlight appears
			// without a one-frame gap.
			goto case Step.MainMenu;
		case Step.MainMenu:
			// While the dialog is open no input is read. When it closes, a confirmed result starts
			// the quit fade; otherwise the captions come back and the menu resumes.
			if (m_isDialogOpen)
			{
				if (Common.isDialogEnable())
				{
					break;
				}
				m_WasitTimer = 0f;
				m_isDialogOpen = false;
				if (Common.GetDialogResult())
				{
					StartCoroutine ("StartQuitSeq");
					m_Step = Step.Wait;
					break;
				}
				Common.SetButtonCaption ("ButtonCaptionQuit", "ButtonCaptionOK");
			}
			// Clears every panel, then highlights the selected one with the current flash value.
			// The cursor sprite follows that panel's Y.
			for (int i = 0; i < m_MainPanel.Length; i++)
			{
				m_MainPanel[i].m_Atb = 0;
				m_MainPanel[i].m_Dmg = 0f;
			}
			m_MainPanel[m_MainCursor].m_Atb = 1;
			m_MainPanel[m_MainCursor].m_Dmg = m_Flash;
            m_MainCursorSpr.transform.SetPosY(m_MainPanel[m_MainCursor].transform.position.y);

			// Idle time only counts while input is enabled, so saving and the options scene cannot
			// trigger the demo.
			if (m_Input.m_Enabled)
			{
				m_WasitTimer += Time.deltaTime;
				if (m_WasitTimer > DemoStartTime)
				{
					StartCoroutine("StartDemoSeq");
					m_Step = Step.Wait;
				}
			}
			if (m_Input.TrgUp())
			{
				m_WasitTimer = 0f;
				SoundManager.StartSound(16388);
				// Wraps around: pressing up at 0 goes to the last panel, which is 3 with four
				// panels.
				if (--m_MainCursor < 0)
				{
					m_MainCursor = m_MainPanel.Length - 1;
				}
			}
			if (m_Input.TrgDown())
			{
				m_WasitTimer = 0f;

                SoundManager.StartSound(16388);

                if (++m_MainCursor >= m_MainPanel.Length)
				{
					m_MainCursor = 0;
				}
			}
			if (m_Input.TrgCancel())
			{
				m_WasitTimer = 0f;
				m_isDialogOpen = true;
				SoundManager.StartSound(16464);
				Common.ClearButtonCaption();
				Common.SetDialogText("DialogGameQuit");
				break;
			}
			if (m_Input.TrgSubmit())

			{
				m_WasitTimer = 0f;
				SoundManager.StartSound(16389);
                // Step.Wait is set before the coroutine starts, so Update ignores input until the
                // coroutine sets the next step or loads a scene.
                m_Step = Step.Wait;
                switch(m_MainCursor)
                {
                    case 0 :
                        StartCoroutine("DecideSingleSeq");
                        break;

                    case 1:
                        StartCoroutine("DecideMultiSeq");
                        break;

                    case 2:
                        StartCoroutine("DecideRankingSeq");
                        break;

                    case 3:
                        StartCoroutine("DecideOptionSeq");
                        break;
                }
                
				break;
			}
			break;
		case Step.SingleInit:
			m_AllMenu.SetActive(true);
			m_MainMenu.SetActive(false);
			m_SingleMenu.SetActive(true);
			m_MultiMenu.SetActive(false);
			m_Step++;
			goto case Step.SingleMenu;
		case Step.SingleMenu:
			for (int i = 0; i < m_SinglePanel.Length; i++)
			{
				m_SinglePanel[i].m_Atb = 0;
				m_SinglePanel[i].m_Dmg = 0f;
			}
			// Until hard mode is disclosed, panel 2 gets attribute 5 and the cursor range leaves
			// it out.
			if (!Common.m_SaveData.m_HardModeDisclosure)
			{
				m_SinglePanel[2].m_Atb = 5;
			}
			m_SinglePanel[m_SingleCursor].m_Atb = 1;
			m_SinglePanel[m_SingleCursor].m_Dmg = m_Flash;
            m_SingleCursorSpr.transform.SetPosY(m_SinglePanel[m_SingleCursor].transform.position.y);
			if (m_Input.TrgUp())
			{
				m_WasitTimer = 0f;
				SoundManager.StartSound(16388);
				if (--m_SingleCursor < 0)
				{
					// Wraps to the last available entry. With three panels, pressing up at 0 gives
					// 1 without hard mode and 2 with it.
					m_SingleCursor = m_SinglePanel.Length + (Common.m_SaveData.m_HardModeDisclosure ? -1 : -2);
				}
			}
			if (m_Input.TrgDown())
			{
				m_WasitTimer = 0f;

                SoundManager.StartSound(16388);

                // The limit is 3 with hard mode or 2 without it, so without hard mode pressing
                // down at 1 returns the cursor to 0.
                if (++m_SingleCursor >= m_SinglePanel.Length + (Common.m_SaveData.m_HardModeDisclosure ? 0 : -1))
				{
					m_SingleCursor = 0;
				}
			}
			if (m_Input.TrgSubmit())
			{
				SoundManager.StartSound(16389);
                StartCoroutine("DecideGameStartSeq");
                m_Step = Step.Wait;
				break;
			}
			if (m_Input.TrgCancel())
			{
				SoundManager.StartSound(16464);
				// MainInit redraws the main menu and resets the idle timer; m_SingleCursor keeps
				// its value.
				m_Step = Step.MainInit;
				break;
			}
			break;
		case Step.MultiInit:
			m_AllMenu.SetActive(true);
			m_MainMenu.SetActive(false);
			m_SingleMenu.SetActive(false);
			m_MultiMenu.SetActive(true);
			m_Step++;
			goto case Step.MultiMenu;
		case Step.MultiMenu:
			for (int i = 0; i < m_MultiPanel.Length; i++)
			{
				m_MultiPanel[i].m_Atb = 0;
				m_MultiPanel[i].m_Dmg = 0f;
			}
			m_MultiPanel[m_MultiCursor].m_Atb = 1;
			m_MultiPanel[m_MultiCursor].m_Dmg = m_Flash;
            m_MultiCursorSpr.transform.SetPosY(m_MultiPanel[m_MultiCursor].transform.position.y);
			if (m_Input.TrgUp())
			{
				SoundManager.StartSound(16388);
				if (--m_MultiCursor < 0)
				{
					m_MultiCursor = m_MultiPanel.Length - 1;
				}
			}
			if (m_Input.TrgDown())
			{
				SoundManager.StartSound(16388);
				if (++m_MultiCursor >= m_MultiPanel.Length)
				{
					m_MultiCursor = 0;
				}
			}
			if (m_Input.TrgSubmit())
			{
				SoundManager.StartSound(16389);
                StartCoroutine("DecideGameStartSeq");
                m_Step = Step.Wait;
                break;
			}
			if (m_Input.TrgCancel())
			{
				SoundManager.StartSound(16464);
				m_Step = Step.MainInit;
				break;
			}
			break;
		}
	}

    /// <summary>
    /// Blinks the chosen panel, fades to black, sets GameMain's player count and difficulty, then
    /// loads a player-select scene. The timer gains 60 units per second, and bit 4 of its integer
    /// part switches the attribute between 1 and 2 every 4 units. The first phase runs from 1 to
    /// 32, about half a second. Both the single and multi panels are written; m_MainCursor decides
    /// which result is used.
    /// </summary>
    public IEnumerator DecideGameStartSeq()
    {
        float _Timer = 1f;

        while (_Timer < 32f)
        {
            m_SinglePanel[m_SingleCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;
            m_MultiPanel[m_MultiCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;

            yield return null;
            _Timer += Time.deltaTime * 60f;
        }

        Common.ClearButtonCaption();
        Common.SubFadeOut(1f, Color.black);

        // The timer continues from about 32 rather than restarting. The 320 limit caps this loop
        // at roughly 4.8 s, but it ends as soon as the fade reports done.
        while (_Timer < 32f * 10f)
        {
            m_SinglePanel[m_SingleCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;
            m_MultiPanel[m_MultiCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;
            yield return null;
            if (Common.FadeSync())
            {
                break;
            }
            _Timer += Time.deltaTime * 60f;
        }

        // m_MainCursor 0 means single player. For multiplayer, a multi cursor of 1, for example,
        // gives 3 players with difficulty 0.
        if (m_MainCursor == 0)
        {
            GameMain.m_StartPlayerNum = 1;
            GameMain.m_GameDifficulty = m_SingleCursor;
            GameMain.InitGame();

            UnityEngine.SceneManagement.SceneManager.LoadScene("PlayerSelectSingle");
        }
        else
        {
            GameMain.m_StartPlayerNum = 2 + m_MultiCursor;
            GameMain.m_GameDifficulty = 0;
            GameMain.InitGame();

            UnityEngine.SceneManagement.SceneManager.LoadScene("PlayerSelectMulti");
        }
    }

    //Single Decide
    public IEnumerator DecideSingleSeq()
    {
        float _Timer = 1f;

        Common.ClearButtonCaption();

        while (_Timer < 32f)
        {
            m_MainPanel[m_MainCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;

            yield return null;
            _Timer += Time.deltaTime * 60f;
        }
        Common.SetButtonCaption();
        m_Step = Step.SingleInit;
        yield return null;
    }

    public IEnumerator DecideMultiSeq()
    {
        float _Timer = 1f;

        Common.ClearButtonCaption();

        while (_Timer < 32f)
        {
            m_MainPanel[m_MainCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;

            yield return null;
            _Timer += Time.deltaTime * 60f;
        }
        Common.SetButtonCaption();
        m_Step = Step.MultiInit;
        yield return null;
    }

    // ranking menu
    public IEnumerator DecideRankingSeq()
    {
        float _Timer = 1f;
        while (_Timer < 32f)
        {
            m_MainPanel[m_MainCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;

            yield return null;
            _Timer += Time.deltaTime * 60f;
        }
        Common.ClearButtonCaption();
        Common.SubFadeOut(1f, Color.black);
        // Unlike DecideGameStartSeq, the timer restarts at 1 before the fade loop.
        _Timer = 1f;

        while (_Timer < 32f*10f)
        {
            m_MainPanel[m_MainCursor].m_Atb = ((int)_Timer & 4) == 0 ? 1 : 2;
            yield return null;
            if (Common.FadeSync())
            {
                break;
            }
            _Timer += Time.deltaTime * 60f;
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("Ranking");
        yield return null;
    }

    // option menu
    public IEnumerator DecideOptionSeq()
    {
        // Returns at once if the options scene is already loaded.
        if (UnityEngine.SceneManagement.SceneManager.GetSceneByName("MainMenu").isLoaded)
        {
            yield break;
        }

        Common.ClearButtonCaption();
        m_Input.m_Enabled = false;
        MainMenu.m_Mode = MainMenu.Mode.Title;
        // The scene is loaded additively so the title stays in place. Input stays disabled until
        // the load finishes and the scene unloads again; then the main menu is rebuilt.
        AsyncOperation _AO = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainMenu", UnityEngine.SceneManagement.LoadSceneMode.Additive);

        while (!_AO.isDone)
        {
            yield return null;
            
        }

        while(UnityEngine.SceneManagement.SceneManager.GetSceneByName("MainMenu").isLoaded)
        {
            yield return null;
        }

        Common.SetButtonCaption("ButtonCaptionQuit", "ButtonCaptionOK");

        m_Step = Step.MainInit;
        m_Input.m_Enabled = true;

        yield break;
    }
    
    public IEnumerator StartDemoSeq()
    {
		Common.ClearButtonCaption();
        Common.SubFadeOut(1f, Color.black);
        while(true)
        {
            yield return null;
            if (Common.FadeSync())
            {
                break;
            }
        }

        // The counter starts at 0, so the first demo is 1; after 4 it goes to 5 and resets to 1,
        // giving 1, 2, 3, 4, 1 and so on.
        m_DemoNum++;
        if (m_DemoNum > 4)
		{
            m_DemoNum = 1;
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("CutInOpDemo");

        yield break;
    }

	/// <summary>
	/// Sets all three debug unlocks together and saves once, the same way FlagSaveSeq does.
	/// </summary>
	public IEnumerator DebugAllUnlockSeq()
	{
		// All Puihler unlcok
		m_Input.m_Enabled = false;
		SoundManager.StartSound(49171);

		Common.m_SaveData.m_ColorMax[0] = 8;
		Common.m_SaveData.m_ColorMax[1] = 8;
		Common.m_SaveData.m_ColorMax[2] = 8;
		Common.m_SaveData.m_ColorMax[3] = 8;
		Common.m_SaveData.m_HardModeDisclosure = true;
		Common.m_SaveData.m_OldSoundDisclosure = true;
		
        Common.EnableSaveAnm(true);

		SaveDataManager.Save();
		while (SaveDataManager.state == SaveDataSys.State.Working)
		{
			yield return null;
		}

        Common.EnableSaveAnm(false);

		m_Input.m_Enabled = true;

		yield break;
	}

	IEnumerator StartQuitSeq()
	{
		// The black fade finishes before Application.Quit is called.
		Common.SubFadeOut(1f, Color.black);
		while (true)
		{
			yield return null;
			if (Common.FadeSync())
			{
				break;
			}
		}
		Application.Quit();
		yield return null;
	}
}
