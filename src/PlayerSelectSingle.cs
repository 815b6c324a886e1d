/*
 * Runs the single-player character select screen. The cursor moves across four PlSelPlayerSingle
 * characters, up and down cycle the cursor character's colour, and a colour panel follows it.
 * Submit stores that character and colour for player one and loads stage select. Cancel returns to
 * the title except when continuing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerSelectSingle : MonoBehaviour {
	enum Step {
		StartInit,
		StartSync,
		Select,
		Finish,
	}

	public MeshRenderer m_Logo;

	/// <summary>
	/// Maps cursor position to character; the order differs from PlayerSelectMulti's table.
	/// </summary>
	GameMain.ChrIndex[] _ChrIndexTbl = new GameMain.ChrIndex[4]{ GameMain.ChrIndex.Bullet,GameMain.ChrIndex.Clint,GameMain.ChrIndex.Annie,GameMain.ChrIndex.Dolis };
	Vector3 m_LogoStartPos;
	public PlSelPlayerSingle[] m_Player = new PlSelPlayerSingle[4];
	public GameObject m_Color;
	public SFCGSpriteRenderer m_ColorCol;
	public SFCGSpriteRenderer m_ColorNum;
	Step m_Step;
	float m_Timer;
	float m_FadeVal;

	/// <summary>
	/// Static, so the cursor starts on the last chosen character the next time the screen opens.
	/// </summary>
	static int m_CursorIndex = 1;
	public static int[] m_PlayerColor = new int[4];

	Common.InputManager m_Input = new Common.InputManager();

	void Awake() {
		Common.LoadScene();
	}

	void Start() {
		m_LogoStartPos = m_Logo.transform.position;
		// The cursor's character starts fully selected instead of easing in.
		m_Player[m_CursorIndex].Init(true);
	}
	
	public IEnumerator StartSeq() {
		SoundManager.StartSound(2);
		// The colour panel stays hidden during the fade-in and is hidden again on leaving.
		m_Color.SetActive(false);
		Common.SubFadeIn(0.5f);
		while (!Common.FadeSync()) {
			yield return null;
		}
		if (GameMain.m_isContinue) {
			Common.SetButtonCaptionOK();
		} else {
			Common.SetButtonCaption();
		}
		m_Color.SetActive(true);
		m_Step++;
	}

	public IEnumerator SubmitSeq() {
		SoundManager.StartSound(0x4005,0.0f,1.0f);
		m_Color.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		Common.ClearButtonCaption();

		// BGM fades out only if stage 0 is not cleared, or exactly four of stages 1 to 6 are;
		// otherwise it is left playing.
		bool _BgmFadeOut = false;
		if (!GameMain.isStageClear[0]) {
			_BgmFadeOut = true;
		} else {
			int clearcnt = 0;
			for (int i=1;i<7;i++) {
				if (GameMain.isStageClear[i]) {
					clearcnt++;
				}
			}
			if (clearcnt == 4) {
				_BgmFadeOut = true;
			}
		}
		if (_BgmFadeOut) {
			SoundManager.StopByCategory(SoundCategory.BGM,1.0f);
		}
		Common.SubFadeOut(1.0f,Color.black);
		while (!Common.FadeSync()) {
			yield return null;
		}

		GameMain.GetPlayerInfo(0).m_ChrIndex = _ChrIndexTbl[m_CursorIndex];
		GameMain.GetPlayerInfo(0).m_Color = m_Player[m_CursorIndex].GetColor();
		GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Non;
		
		SceneManager.LoadScene("StageSelect");
	}
	
	public IEnumerator CancelSeq() {
		Common.ClearButtonCaption();
		m_Color.SetActive(false);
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
			StartCoroutine("StartSeq");
			m_Step++;
			break;
		case Step.StartSync:
			m_FadeVal = Common.GetFadeVal();
			break;
		case Step.Select:
			m_FadeVal = Common.GetFadeVal();
			if (m_Input.TrgLeft()) {
				if (m_CursorIndex > 0) {
					SoundManager.StartSound(0x4004,0.0f,1.0f);
					m_CursorIndex--;
				}
			}
			if (m_Input.TrgRight()) {
				// The cursor stops at 0 and at the last character; it does not wrap.
				if (m_CursorIndex < m_Player.Length-1) {
					SoundManager.StartSound(0x4004,0.0f,1.0f);
					m_CursorIndex++;
				}
			}
	
			if (m_Input.TrgUp()) {
				m_Player[m_CursorIndex].ColorAdd(-1);
			}
			if (m_Input.TrgDown()) {
				m_Player[m_CursorIndex].ColorAdd(1);
			}

			// All are deselected each frame and then the cursor's one selected, so exactly one is
			// selected.
			for (int i=0;i<m_Player.Length;i++) {
				m_Player[i].Select(false);
			}
			m_Player[m_CursorIndex].Select(true);
			
			if (m_Input.TrgSubmit()) {
				m_Player[m_CursorIndex].Submit();
				
				m_Step++;
				StartCoroutine("SubmitSeq");
				return;
			} else if (m_Input.TrgCancel()) {
				// While continuing, cancel is ignored.
				if (!GameMain.m_isContinue) {
					m_Step++;
					StartCoroutine("CancelSeq");
					return;
				}
			}
			break;
		}
		
		// Runs in every step, so the characters follow both the fade-in and the fade-out.
		for (int i=0;i<m_Player.Length;i++) {
			m_Player[i].ApplyFade(m_FadeVal);
		}
		
		Vector3 v = m_LogoStartPos;
		v.y += Mathf.RoundToInt(Mathf.Pow(m_FadeVal,2.0f) * 32.0f);
		m_Logo.transform.position = v;
		
		m_Timer += Time.deltaTime * 60f;
		if (m_Timer > 256f) {
			m_Timer -= 256f;
		}
		m_Logo.material.SetFloat("_Atb",(((int)m_Timer & 5) == 0) ? 1 : 0);

		// The colour panel tracks the selected character's name horizontally; the number sprite is
		// 16 plus its colour.
		m_Color.transform.SetPosX(m_Player[m_CursorIndex].m_ChrName.transform.position.x);
		m_ColorCol.m_SpriteNum = (((int)m_Timer & 8) == 0) ? 13 : 14;
		m_ColorNum.m_SpriteNum = 16 + m_Player[m_CursorIndex].GetColor();
	}
}
