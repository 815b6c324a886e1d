/*
 * Runs the multiplayer character select screen. It fades in and hands input to one
 * PlSelPlayerMulti per active player. Once every active slot has submitted, it writes their
 * characters and colours into GameMain's player info and loads stage select; cancel returns to the
 * title. The StartSeq coroutine moves the step from StartSync to Select when the fade ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerSelectMulti : MonoBehaviour {
	enum Step {
		StartInit,
		StartSync,
		Select,
		Finish,
	}

	public MeshRenderer m_Logo;

	Vector3 m_LogoStartPos;
	public PlSelPlayerMulti[] m_Player = new PlSelPlayerMulti[4];
	public Renderer[] m_PlayerNum = new Renderer[4];
	Step m_Step;
	float m_Timer;
	float m_FadeVal;
	/// <summary>
	/// Shared with PlSelPlayerMulti: each slot's index into ChrIndexTbl, and each slot's colour per
	/// character. Being static, the choices last across visits to this scene.
	/// </summary>
	public static int[] m_ChrIndex = new int[4]{ 0,1,2,3 };
	public static int[][] m_ColIndex = new int[4][]{ new int[4],new int[4],new int[4],new int[4] };
	public static GameMain.ChrIndex[] ChrIndexTbl = new GameMain.ChrIndex[4]{ GameMain.ChrIndex.Clint,GameMain.ChrIndex.Annie,GameMain.ChrIndex.Bullet,GameMain.ChrIndex.Dolis };

	Common.InputManager m_Input = new Common.InputManager();
	int m_CursorIndex = 1;
	string[] MultiControllerCaption = new string[] { string.Empty,string.Empty,"Multi2PController","Multi3PController","Multi4PController" };

	void Awake() {
		Common.LoadScene();
	}

	void Start() {
		// This screen always runs with at least two players.
		if (GameMain.m_StartPlayerNum < 2) {
			GameMain.m_StartPlayerNum = 2;
		}

		m_LogoStartPos = m_Logo.transform.position;
		// Slots at or beyond the player count are disabled and their numbers dimmed.
		for (int i=0;i<4;i++) {
			if (i < GameMain.m_StartPlayerNum) {
				m_PlayerNum[i].material.SetColor("_TintColor",new Color(1.0f,1.0f,1.0f,1.0f));
			} else {
				m_Player[i].Disable();
				m_PlayerNum[i].material.SetColor("_TintColor",new Color(0.3f,0.3f,0.3f,1.0f));
			}
		}
	}
	
	public IEnumerator StartSeq() {
		SoundManager.StartSound(2);
		Common.SubFadeIn(0.5f,Color.black);
		while (!Common.FadeSync()) {
			yield return null;
		}
		Common.SetButtonCaption();

		// Active slots leave Init and accept input only after the fade-in.
		for (int i=0;i<GameMain.m_StartPlayerNum;i++) {
			m_Player[i].SetStepWait();
		}
		m_Step++;
	}

	public IEnumerator SubmitSeq() {
		SoundManager.StartSound(0x4005,0.0f,1.0f);
		yield return new WaitForSeconds(1.0f);
		Common.ClearButtonCaption();

		SoundManager.StopByCategory(SoundCategory.BGM,1.0f);
		Common.SubFadeOut(1.0f,Color.black);
		while (!Common.FadeSync()) {
			yield return null;
		}

		// All four are cleared first so slots beyond the player count don't keep characters from
		// an earlier game.
		GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Non;
		
		for (int i=0;i<GameMain.m_StartPlayerNum;i++) {
			GameMain.GetPlayerInfo(i).m_ChrIndex = ChrIndexTbl[m_Player[i].GetChrIndex()];
			GameMain.GetPlayerInfo(i).m_Color = m_Player[i].GetColor();
		}
		SceneManager.LoadScene("StageSelect");
	}

	public IEnumerator CancelSeq() {
		Common.ClearButtonCaption();
		SoundManager.StartSound(0x4050,0.0f,1.0f);
		SoundManager.StopByCategory(SoundCategory.BGM,0.5f);
		Common.SubFadeOut(0.5f,Color.black);
		while (!Common.FadeSync()) {
			yield return null;
		}
		SceneManager.LoadScene("Title");
	}

	void Update() {
		switch (m_Step) {
		case Step.StartInit:
			// Started by name, so the method must keep this name.
			StartCoroutine("StartSeq");
			m_Step++;
			break;
		case Step.StartSync:
			// m_FadeVal is refreshed only here; during Select the logo uses the last value from
			// this step.
			m_FadeVal = Common.GetFadeVal();
			break;
		case Step.Select:
			string[] cont = Input.GetJoystickNames();
			int contcnt = 0;
			// Counts joysticks up to the first empty name; with fewer than the player count, the
			// caption for that count is shown.
			for (int i=0;i<cont.Length;i++) {
				if (string.IsNullOrEmpty(cont[i])) {
					break;
				}
				contcnt++;
			}
			if (contcnt < GameMain.m_StartPlayerNum) {
				Common.SetCaptionText(MultiControllerCaption[GameMain.m_StartPlayerNum],-280.0f);
			} else {
				Common.SetCaptionText(null,-400.0f);
			}

			// Cancel ends every active slot and moves to Finish, so this selection code never runs
			// again.
			if (m_Input.TrgCancel()) {
				for (int i=0;i<GameMain.m_StartPlayerNum;i++) {
					m_Player[i].SetStepCancel();
				}
				Common.SetCaptionText(null,-400.0f);
				m_Step++;
				StartCoroutine("CancelSeq");
				return;
			}
			bool ok = true;
			for (int i=0;i<GameMain.m_StartPlayerNum;i++) {
				if (!m_Player[i].isSubmit()) {
					ok = false;
				}
			}
			if (ok) {
				Common.SetCaptionText(null,-400.0f);
				m_Step++;
				StartCoroutine("SubmitSeq");
				return;
			}
			break;
		}
		Vector3 v = m_LogoStartPos;
		// Logo rises by the square of the fade value times 32, rounded, e.g. 0.5 gives 8.
		v.y += Mathf.RoundToInt(Mathf.Pow(m_FadeVal,2.0f) * 32.0f);
		m_Logo.transform.position = v;
		
		m_Timer += Time.deltaTime * 60f;
		if (m_Timer > 256f) {
			m_Timer -= 256f;
		}
		m_Logo.material.SetFloat("_Atb",(((int)m_Timer & 5) == 0) ? 1 : 0);
	}

}
