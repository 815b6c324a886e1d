/*
 * Runs the stage-select screen, where four stage panels sit on a rotating cylinder and the player
 * rolls it up or down and confirms the stage at the front. Start builds the four Panel entries
 * from the game's clear flags. Update's step machine then launches coroutines that own the screen
 * until they set m_Step back to Move: OpenSeq, RollSeq and CloseSeq. The static m_CylinderAgl,
 * kept as 0 to 3 by RollSeq, picks the front panel through (8 - angle) & 3. CloseSeq ends in
 * LoadStage, which records the choice in GameMain and loads the stage scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class StageSelect : MonoBehaviour
{
	private Step m_Step = Step.Init;
	/// <summary>
	/// Polled only in the Move step of Update.
	/// </summary>
	private Common.InputManager m_Input = new Common.InputManager();
	private int m_Timer;
	private float m_fTimer;
	private float m_RollSpd;
	public SFCGSpriteRenderer[] m_SpriteDisplay;
	public SFCGSpriteRenderer[] m_SpriteMap;
	public SFCGSpriteRenderer[] m_PlayerFace;
	public SFCGSpriteRenderer m_SpriteCylinder;
	public SFCGSpriteRenderer m_DisplayDummy;
	public SFCGSpriteRenderer m_MapDummy;
	public SFCGSpriteRenderer m_SpriteCursor;
	public SFCGSpriteRenderer m_SpriteCursorUD;
	public SFCGSpriteRenderer m_SpriteGoodLuck;
	public StageSelectNum[] m_ObjNum;
	private bool isCursorEnabled;
	/// <summary>
	/// Set when only one stage can be chosen. Start then runs CloseSeq straight away, the open
	/// animation and input are skipped, and the up/down cursor stays hidden.
	/// </summary>
	private bool isSt1St8;
	/// <summary>
	/// RollGoodLuckSeq loops while this is true, and CloseSeq clears it to end that loop.
	/// </summary>
	private bool isRollGoodLuck;
	
	/// <summary>
	/// Indexed by Panel.m_Index, which runs 0 to 7, so the order must match the stage numbering.
	/// </summary>
	private string[] StageNameTbl = {
		"Stage1_1",
		"Stage2_1",
		"Stage3_1",
		"Stage4_1",
		"Stage5_1",
		"Stage6_1",
		"Stage7_1",
		"Stage8_1",
	};

	private Panel[] m_StagePanel = new Panel[4];

	/// <summary>
	/// Static, so the front panel survives scene reloads. Angle 0 puts panel (8-0)&amp;3 = 0 in
	/// front, angle 1 puts (8-1)&amp;3 = 3 in front, and angle 3 puts 1 in front.
	/// </summary>
	public static float m_CylinderAgl = 0.0f;
	public static Mode m_Mode = Mode.Nop;
	public Mode m_StartMode = Mode.Nop;
	private int m_StageOfs;

	void Awake()
	{
		Common.LoadScene();
		// m_Mode is static, so the inspector value only applies while the static is still Nop.
		if(m_Mode == Mode.Nop) m_Mode = m_StartMode;
	}

	// Use this for initialization
	void Start ()
	{
		RefreshRoll(m_CylinderAgl);

		// With one player the offset is the difficulty capped at 2. Otherwise it is the player
		// count minus 2, so two players give 0.
		if(GameMain.m_StartPlayerNum <= 1) {
			m_StageOfs = Mathf.Min(2, GameMain.m_GameDifficulty);
		}
		else {
			m_StageOfs = GameMain.m_StartPlayerNum - 2;
		}

		for(int i = 0; i < 4; i++) {
			m_StagePanel[i] = new Panel();
		}

		// With the first stage not cleared, all four panels show the same stage. m_StageOfs is
		// passed as the clear count, so it is zeroed first.
		if(GameMain.isStageClear[0] == false) {
			m_StageOfs = 0;
			isSt1St8 = true;
			for(int i = 0; i < 4; i++) {
				m_StagePanel[i].Init(GameMain.StageList[0][0], m_StageOfs, 0);
				m_SpriteMap[i].gameObject.GetComponent<StageSelectMap>().SetGrayOut(false);
			}
		}
		else {
			int ClearNum = 0;
			// Counts clear flags at indices 1 to 6. Exactly four cleared switches to the
			// single-choice layout with StageList[0][5].
			for(int i = 1; i < 7; i++) {
				if(GameMain.isStageClear[i]) ClearNum++;
			}
			if(ClearNum == 4) {
				m_StageOfs = 0;
				isSt1St8 = true;
				for(int i = 0; i < 4; i++) {
					m_StagePanel[i].Init(GameMain.StageList[0][5], m_StageOfs, 0);
					m_SpriteMap[i].gameObject.GetComponent<StageSelectMap>().SetGrayOut(false);
				}
			}
			else {
				for(int i = 0; i < 4; i++) {
					m_StagePanel[i].Init(GameMain.StageList[m_StageOfs][i+1], ClearNum, m_StageOfs, GameMain.isStageClear[i+1+m_StageOfs]);
				}
				for(int i = 0; i < m_SpriteMap.Length; i++) {
					m_SpriteMap[i].m_SpriteNum = 60 + m_StagePanel[i].m_Index;
					m_SpriteMap[i].gameObject.GetComponent<StageSelectMap>().SetGrayOut(GameMain.isStageClear[i+1+m_StageOfs]);
				}
			}
		}
		CopyMapDummy();

		for(int i = 0; i < 4; i++) {
			// Faces of empty player slots are hidden. The sprite is offset from Clint, and the
			// attribute is twice the player's colour.
			if(GameMain.GetPlayerInfo(i).m_ChrIndex == GameMain.ChrIndex.Non) {
				m_PlayerFace[i].enabled = false;
			}
			else {
				m_PlayerFace[i].enabled = true;
				m_PlayerFace[i].m_SpriteNum = 96 + (GameMain.GetPlayerInfo(i).m_ChrIndex-GameMain.ChrIndex.Clint);
				m_PlayerFace[i].m_Atb = GameMain.GetPlayerInfo(i).m_Color * 2;
			}
		}

		// Shows the front panel's digits immediately, with no roulette.
		NumRollStop((8-(int)m_CylinderAgl) & 3);

		if(isSt1St8) {
			// Setting Wait here means the Init case of Update never runs, so OpenSeq is skipped.
			StartCoroutine("CloseSeq");
			m_Step = Step.Wait;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_Timer++;

		// A 60-per-second frame count that wraps at 256. The up/down cursor shows only while bits
		// 1 and 4 of it are both clear.
		m_fTimer += Time.deltaTime * 60;
		if(m_fTimer >= 256) m_fTimer -= 256;
		m_SpriteCursorUD.enabled = (((int)m_fTimer) & 18) == 0 && !isSt1St8;

		if(isCursorEnabled) {
			// Blinks the cursor, which is visible one frame in four.
			m_SpriteCursor.enabled = (m_Timer & 3) == 2;
		}
		else {
			m_SpriteCursor.enabled = false;
		}

		switch(m_Step) {
		case Step.Init:
			StartCoroutine("OpenSeq");
			m_Step = Step.Wait;
			break;

		case Step.Move:
			isCursorEnabled = true;
			Panel _Panel = m_StagePanel[(8-(int)m_CylinderAgl) & 3];
			// Confirming a panel that is already cleared does nothing. Each branch sets Wait,
			// which blocks input until the coroutine sets Move again.
			if(m_Input.TrgSubmit() && !_Panel.m_isClear) {
				SoundManager.StopByCategory(SoundCategory.BGM, 1.0f);
				SoundManager.StartSound(SystemSE.MenuDecision);
				StartCoroutine("CloseSeq");
				m_Step = Step.Wait;
			}
			else if(m_Input.TrgUp()) {
				m_RollSpd = 1.0f;
				SoundManager.StartSound(SystemSE.MenuCursor);
				SoundManager.StartSound(SystemSE.MenuShort);
				StartCoroutine("RollSeq");
				m_Step = Step.Wait;
			}
			else if(m_Input.TrgDown()) {
				m_RollSpd = -1.0f;
				SoundManager.StartSound(SystemSE.MenuCursor);
				SoundManager.StartSound(SystemSE.MenuShort);
				StartCoroutine("RollSeq");
				m_Step = Step.Wait;
			}
			break;
		}
	}

	public IEnumerator OpenSeq()
	{
		SoundManager.StartSound(SystemSE.TitleSelect);
		// The maps and the front display are hidden during the open animation while the dummy
		// stands in for them.
		for(int i = 0; i < m_SpriteMap.Length; i++) m_SpriteMap[i].gameObject.SetActive(false);
		m_SpriteDisplay[(8-(int)m_CylinderAgl) & 3].enabled = false;
		m_DisplayDummy.enabled = true;
		Common.SubFadeIn(0.5f, Color.black);
		while(!Common.FadeSync()) yield return null;

		foreach(StageSelectPanel _Prefab in FindObjectsOfType<StageSelectPanel>()) {
			_Prefab.StartOpen();
		}
		// Waits until every panel reports that its open has finished, then does the same for the
		// displays, so the two animations run one after the other.
		while(true) {
			bool _Res = false;
			foreach(StageSelectPanel _Prefab in FindObjectsOfType<StageSelectPanel>()) {
				if(_Prefab.SyncOpen()) _Res = true;
			}
			yield return null;
			if(_Res == false) break;
		}
		foreach(StageSelectDisplay _Prefab in FindObjectsOfType<StageSelectDisplay>()) {
			_Prefab.StartOpen();
		}
		while(true) {
			bool _Res = false;
			foreach(StageSelectDisplay _Prefab in FindObjectsOfType<StageSelectDisplay>()) {
				if(_Prefab.SyncOpen()) _Res = true;
			}
			yield return null;
			if(_Res == false) break;
		}

		for(int i = 0; i < m_SpriteMap.Length; i++) m_SpriteMap[i].gameObject.SetActive(true);
		m_SpriteDisplay[(8-(int)m_CylinderAgl) & 3].enabled = true;

		Common.SetButtonCaptionOK();
		m_Step = Step.Move;
	}

	public IEnumerator CloseSeq()
	{
		Common.ClearButtonCaption();

		isCursorEnabled = false;

		// In single-choice mode OpenSeq never ran, so the fade-in starts here instead.
		if(isSt1St8) {
			Common.SubFadeIn(0.5f, Color.black);
		}

		StartCoroutine("NumRollStartSeq");

		for(int i = 0; i < m_SpriteMap.Length; i++) m_SpriteMap[i].gameObject.SetActive(false);
		m_DisplayDummy.enabled = true;
		// In single-choice mode the displays were never opened, so they are not closed.
		if(!isSt1St8) {
			foreach(StageSelectDisplay _Prefab in FindObjectsOfType<StageSelectDisplay>()) {
				_Prefab.StartClose();
			}
			while(true) {
				bool _Res = false;
				foreach(StageSelectDisplay _Prefab in FindObjectsOfType<StageSelectDisplay>()) {
					if(_Prefab.SyncClose()) _Res = true;
				}
				yield return null;
				if(_Res == false) break;
			}
		}

		// The good-luck animation runs while the panels slide shut. Clearing isRollGoodLuck below
		// stops it.
		StartCoroutine("RollGoodLuckSeq");

		foreach(StageSelectPanel _Prefab in FindObjectsOfType<StageSelectPanel>()) {
			_Prefab.StartClose();
		}

		isCursorEnabled = false;

		while(true) {
			bool _Res = false;
			foreach(StageSelectPanel _Prefab in FindObjectsOfType<StageSelectPanel>()) {
				if(_Prefab.SyncClose()) _Res = true;
			}
			yield return null;
			if(_Res == false) break;
		}

		SoundManager.StartSound(SystemSE.TitleTouch);
		isRollGoodLuck = false;
		yield return new WaitForSeconds(1.5f);
		// About 1.5 s after the panels close, the digits settle one by one. Another 1.5 s later
		// the screen fades and the stage loads.
		StartCoroutine("NumRollStopSeq");

		yield return new WaitForSeconds(1.5f);
		Common.SubFadeOut(1.0f, Color.black);
		while(!Common.FadeSync()) yield return null;
		LoadStage();

		m_Step = Step.Wait;
	}

	private void RefreshRoll(float Agl)
	{
		// Cylinder frame index is Agl*4 wrapped to 0 to 15. Display i sits a quarter turn further
		// round an 88 by 80 ellipse. At Agl 0, display 0 is at (-88, 0) and display 1 is at (0,
		// 80).
		m_SpriteCylinder.m_SpriteNum = 9 + ((int)Mathf.Round(Agl*4) & 0xf);
		for(int i = 0; i < m_SpriteDisplay.Length; i++) {
			float x = Mathf.Cos((Agl + i) * 0.5f * Mathf.PI) * 88;
			float y = Mathf.Sin((Agl + i) * 0.5f * Mathf.PI) * 80;
			m_SpriteDisplay[i].transform.SetLocalPosX(-x);
			m_SpriteDisplay[i].transform.SetLocalPosY(y);
		}
	}

	public IEnumerator NumRollStartSeq()
	{
		Panel _Panel = m_StagePanel[(8-(int)m_CylinderAgl) & 3];

		// The stage-number digit gets -1 as its stop value. The six bonus digits then start about
		// 3 frames apart at 60 fps.
		m_ObjNum[0].StartRoll(-1);

		for(int i = 0; i < 6; i++) {
			{
				float _Frame = 0;
				while(_Frame < 3) {
					yield return null;
					_Frame += Time.deltaTime*60;
				}
			}
			m_ObjNum[i+1].StartRoll(_Panel.m_BonusKeta[i]);
		}
	}
	public void NumRollStart()
	{
		Panel _Panel = m_StagePanel[(8-(int)m_CylinderAgl) & 3];

		m_ObjNum[0].StartRoll(-1);
		for(int i = 0; i < 6; i++) {
			m_ObjNum[i+1].StartRoll(_Panel.m_BonusKeta[i]);
		}
	}

	public IEnumerator NumRollStopSeq()
	{
		Panel _Panel = m_StagePanel[(8-(int)m_CylinderAgl) & 3];

		// The stage digit stops on the panel index, and each bonus digit stops about 3 frames
		// after the one before.
		m_ObjNum[0].StopRoll(_Panel.m_Index);

		for(int i = 0; i < 6; i++) {
			{
				float _Frame = 0;
				while(_Frame < 3) {
					yield return null;
					_Frame += Time.deltaTime*60;
				}
			}
			m_ObjNum[i+1].StopRoll(_Panel.m_BonusKeta[i]);
		}
	}

	public void NumRollStop(int PanelNum)
	{
		// Same as NumRollStopSeq but with no stagger, and for an explicit panel index.
		Panel _Panel = m_StagePanel[PanelNum];

		m_ObjNum[0].StopRoll(_Panel.m_Index);
		for(int i = 0; i < 6; i++) {
			m_ObjNum[i+1].StopRoll(_Panel.m_BonusKeta[i]);
		}
	}

	public IEnumerator RollSeq()
	{
		m_DisplayDummy.gameObject.SetActive(false);
		isCursorEnabled = false;
		float AglOld = m_CylinderAgl;
		// The target angle is set at once and wrapped to 0 to 3, while the loop animates from the
		// old value. From 3 going up, the target is 0 and the loop runs 3 to 4. From 0 going down,
		// the target is 3 and the loop runs 0 to -1. The final RefreshRoll lands on the same pose,
		// since the sprite index (round(-4) & 15 = 12) and the sin/cos positions repeat every 4.
		if(m_RollSpd > 0) m_CylinderAgl = ((int)m_CylinderAgl + 1) & 3;
		else m_CylinderAgl = ((int)m_CylinderAgl - 1) & 3;

		StartCoroutine("NumRollStartSeq");
		// t advances by deltaTime*3, so a roll lasts about 20 frames at 60 fps.
		for(float t = 0.0f; t < 1.0f; t += Time.deltaTime*60/20) {
			float _Agl = AglOld + t;
			if(m_RollSpd < 0) _Agl = AglOld - t;
			RefreshRoll(_Agl);
			yield return null;
		}
		RefreshRoll(m_CylinderAgl);
		SoundManager.StartSound(SystemSE.MenuShortEnd);
		StartCoroutine("NumRollStopSeq");
		CopyMapDummy();
		m_DisplayDummy.gameObject.SetActive(true);
		m_Step = Step.Move;
	}

	private void CopyMapDummy()
	{
		// Copies the front map's sprite and gray-out state onto the dummy shown in its place.
		m_MapDummy.m_SpriteNum = 60 + m_StagePanel[(8-(int)m_CylinderAgl) & 3].m_Index;
		bool _SetGrayOut = m_SpriteMap[(8-(int)m_CylinderAgl) & 3].gameObject.GetComponent<StageSelectMap>().m_SetGrayOut;
		m_MapDummy.gameObject.GetComponent<StageSelectMap>().SetGrayOut(_SetGrayOut);
	}
	
	public IEnumerator RollGoodLuckSeq()
	{
		float Timer = 0.0f;

		isRollGoodLuck = true;
		while(isRollGoodLuck) {
			m_SpriteGoodLuck.m_SpriteNum = 50;
			Timer += 1.0f / (Time.deltaTime*60);
			while(Timer > 1.0f) {
				Timer -= 1.0f;
				yield return null;
			}

			m_SpriteGoodLuck.m_SpriteNum = 51;
			Timer += 1.0f / (Time.deltaTime*60);
			while(Timer > 1.0f) {
				Timer -= 1.0f;
				yield return null;
			}

			m_SpriteGoodLuck.m_SpriteNum = 52;
			Timer += 1.0f / (Time.deltaTime*60);
			while(Timer > 1.0f) {
				Timer -= 1.0f;
				yield return null;
			}

			m_SpriteGoodLuck.m_SpriteNum = 53;
			Timer += 1.0f / (Time.deltaTime*60);
			while(Timer > 1.0f) {
				Timer -= 1.0f;
				yield return null;
			}

			m_SpriteGoodLuck.m_SpriteNum = 54;
			Timer += 1.0f / (Time.deltaTime*60);
			while(Timer > 1.0f) {
				Timer -= 1.0f;
				yield return null;
			}
		}
	}

	private void LoadStage()
	{
		Panel _Panel = m_StagePanel[(8-(int)m_CylinderAgl) & 3];
		int StageNum = _Panel.m_Index;
		GameMain.m_StageClearBonus = _Panel.m_Bonus;
		// Stores the chosen stage at the current clear-count slot before InitStage runs, and then
		// loads the scene.
		GameMain.m_StageClearOrder[GameMain.m_StageClearCount] = StageNum;
		GameMain.InitStage();
		SceneManager.LoadScene(StageNameTbl[StageNum]);
	}

	public enum Mode
	{
		Nop = 0,
		Stage1 = 1,
		Stage2_5,
		Stage3_6,
		Stage4_7,
		Stage8,
	}

	/// <summary>
	/// One selectable stage: its index, its bonus and its bonus split into digits for the
	/// StageSelectNum rollers.
	/// </summary>
	public class Panel
	{
		public int m_Index;
		public int m_Bonus;
		public bool m_isClear;
		public int[] m_BonusKeta = new int[6];

		public void Init(GameMain.StageIndex StageIndex, int ClearNum, int StageOfs, bool isClear = false)
		{
			// StageIndex is one-based, and m_Index is zero-based.
			m_Index = (int)StageIndex - 1;
			m_Bonus = GameMain.StageBonus[m_Index][ClearNum];
			m_isClear = isClear;
			// A cleared stage shows just a single 0.
			if(isClear) {
				m_BonusKeta[0] = 0;
				m_BonusKeta[1] = -1;
				m_BonusKeta[2] = -1;
				m_BonusKeta[3] = -1;
				m_BonusKeta[4] = -1;
				m_BonusKeta[5] = -1;
			}
			else {
				// Fills digits from least significant first, with -1 once the remaining value
				// reaches 0. For 3500 this gives [0,0,5,3,-1,-1], and a bonus of 0 gives all -1.
				int Bonus = m_Bonus;
				for(int i = 0; i < m_BonusKeta.Length; i++) {
					int t = Bonus % 10;
					m_BonusKeta[i] = (Bonus>0) ? t : -1;
					Bonus /= 10;
				}
			}
		}
	}

	private enum Step
	{
		Init = 0,
		Move = 1,
		Close = 2,
		Wait = 3,
	}
}
