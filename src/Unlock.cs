//
//	ìoèÍå√à’èÍÉXÉNÉäÅ[ÉìâüÇµàˆÇﬂ
//

using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Steamworks;

//
// ìoèÍå√à’èÍÉXÉNÉäÅ[Éì
//
public class UnLock : MonoBehaviour
{
	Common.InputManager m_Input = new Common.InputManager();

	enum Step
	{
		Wait,
		Select,
	}
	Step m_Step;

	/// <summary>
	/// Message keys are built by appending the letter for the new colour count. For example, player
	/// index 1 reaching 3 gives "UnlockColorAnnie" plus "C".
	/// </summary>
	string[] KeyColorPlayer = new string[] { "UnlockColorClint", "UnlockColorAnnie", "UnlockColorDoris", "UnlockColorBullet" };
	string[] KeyColorNum = new string[] { "", "A", "B", "C", "D", "E", "F", "G", "H" };

	string[] TrophyColorCompPlayer = new string[] { "WGR_ColorClint"    , "WGR_ColorAnnie"   , "WGR_ColorDoris"    , "WGR_ColorBullet" };
	/// <summary>
	/// Indexed by GameMain.m_GameDifficulty, so only difficulties 0..2 have entries.
	/// </summary>
	string[] TrophyNoContinue      = new string[] { "WGR_NoContinueEasy", "WGR_NoContinueNormal", "WGR_NoContinueHard" };
	string[] TrophyNoContinueAll   = new string[] { "WGR_NoContinueAllEasy", "WGR_NoContinueAllNormal", "WGR_NoContinueAllHard" };

	void Awake()
	{
		Common.LoadScene();
	}

	void Start()
	{
		StartCoroutine("StartSeq");
	}

	// ÉAÉìÉçÉbÉNåæó
	public IEnumerator UnLockMesseage(string Key)
	{

		SoundManager.StartSound(49171);
        Common.SetButtonCaptionOK();
        Common.SetCaptionText(Key, 0f);

		// The delay keeps each message up for at least a quarter second before submit can dismiss
		// it.
		yield return new WaitForSeconds(0.25f);

		while (!m_Input.TrgSubmit())
		{
			yield return null;
		}
        Common.SetCaptionText(string.Empty, -400f);
        Common.ClearButtonCaption();

		yield return new WaitForSeconds(0.5f);


		yield return null;
	}

	// äJénìÆçÏ
	public IEnumerator StartSeq()
	{
		// Only single-player clears unlock anything; other player counts go straight to score
		// entry.
		if (GameMain.m_StartPlayerNum == 1)
		{
			int _GameDifficulty = GameMain.m_GameDifficulty;
			{
				// m_ChrIndex is 1-based here; subtracting one gives save slot 0..3.
				int _PlIndex = (int)GameMain.GetPlayerInfo(0).m_ChrIndex - 1;
				if (GameMain.m_StartPlayerNum == 0)
				{
					_PlIndex = 0;
				}
				// Each single-player clear raises the colour count by one, up to 8, and shows a
				// message. yield return on StartCoroutine waits for each message to finish, so
				// messages appear one at a time.
				if (Common.m_SaveData.m_ColorMax[_PlIndex] < 8)
				{
					Common.m_SaveData.m_ColorMax[_PlIndex]++;
					yield return StartCoroutine(UnLockMesseage(KeyColorPlayer[_PlIndex] + KeyColorNum[Common.m_SaveData.m_ColorMax[_PlIndex]]));
				}
				// This also fires on later clears when the count already reached 8 earlier.
				if (Common.m_SaveData.m_ColorMax[_PlIndex] == 8)
				{
                 	SteamUserStats.SetAchievement(TrophyColorCompPlayer[_PlIndex] );
					
                }
                Common.m_SaveData.m_PlayerData[_PlIndex].m_AllClear[_GameDifficulty] = true;
				if (!Common.m_SaveData.m_HardModeDisclosure)
				{
					Common.m_SaveData.m_HardModeDisclosure = true;
					yield return StartCoroutine(UnLockMesseage("UnlockHardMode"));
				}
				if (!GameMain.m_isContinue)
				{
                    SteamUserStats.SetAchievement(TrophyNoContinue[_GameDifficulty]);
					Common.m_SaveData.m_PlayerData[_PlIndex].m_AllClearNC[_GameDifficulty] = true;
					{
						bool _flag = true;
						// The all-characters achievement requires the no-continue flag for this
						// difficulty on all four players.
						for (int i = 0; i < 4; i++)
						{
							if (!Common.m_SaveData.m_PlayerData[i].m_AllClearNC[_GameDifficulty])
							{
								_flag = false;
							}
						}
						if (_flag)
						{
							SteamUserStats.SetAchievement (TrophyNoContinueAll[_GameDifficulty]);
						}
					}

					if (!Common.m_SaveData.m_OldSoundDisclosure)
					{
						Common.m_SaveData.m_OldSoundDisclosure = true;
						yield return StartCoroutine(UnLockMesseage("UnlockOldSound"));
					}
				}
			}
		}

		yield return null;
        // Starts score entry and the save, waits while the sync call returns true, then goes back
        // to the title.
        Common.ScoreEntryAndSave(!GameMain.m_isContinue, true);
        while (Common.ScoreEntryAndSaveSync()) { yield return null; }

		UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
		yield return null;
	}
}
