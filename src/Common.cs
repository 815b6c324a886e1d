/*
 * Holds the program-wide state and services of one persistent Common object: the static save data,
 * per-frame input flags, screen fading, display scaling, localized caption, dialog and button-hint
 * panels, and a coroutine that registers a score online and then saves. Most callers use static
 * methods that forward to the single instance in m_Instance, so the Common scene must already be
 * loaded before those methods are called. Each frame Update does its steps in a fixed order. It
 * re-applies display settings, advances the fade and samples input, then animates the panels, so
 * the dialog reacts to input from the same frame. Panels open and close through enable flags,
 * which the update steps turn into scale animations counted in frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Common : MonoBehaviour {
	//---------------------------------------------------------
	// 定義
	//---------------------------------------------------------
	public enum ButtonSprite {
		Non,
		RL,
		RU,
		RR,
		RD,
		L1,
		R1,
		L2,
		R2,
	}
	//---------------------------------------------------------
	// プレイヤデータ
	//---------------------------------------------------------
	[System.Serializable] public class PlayerData {
		/// <summary>
		/// Defaults for each of the four PlayerData slots in SaveData; m_AllClear and m_AllClearNC
		/// each hold three flags.
		/// </summary>
		public int			m_KeyShot = 0;
		public int			m_KeyJump = 3;
		public int			m_KeyBomb = 1;
		public KeyCode		m_KeyCodeShot = KeyCode.Z;
		public KeyCode		m_KeyCodeJump = KeyCode.X;
		public KeyCode		m_KeyCodeBomb = KeyCode.C;
		public bool[]		m_AllClear = new bool[3];
		public bool[]		m_AllClearNC = new bool[3];
	};
	/// <summary>
	/// Everything kept between runs; the Range attributes only bound editing in the inspector, not
	/// values assigned from code.
	/// </summary>
	[System.Serializable] public class SaveData {
		[Range(100,112)] public int m_DispAspect = 112;
		[Range(80,100)] public int m_DispScale = 100;
		[Range(0,10)] public int m_DispScanLine;
		[Range(0,10)] public int m_SEVolume = 8;
		[Range(0,10)] public int m_BGMVolume = 8;

		public int[] m_ColorMax = new int[]{ 4, 4, 4, 4 };

		/// <summary>
		/// Four player slots and twenty score entries are built up front, so a fresh SaveData has
		/// no null slots to index.
		/// </summary>
		public PlayerData[] m_PlayerData = new PlayerData[]{new PlayerData(),new PlayerData(),new PlayerData(),new PlayerData()};
		public GameMain.ScoreEntry[] m_ScoreEntry = new GameMain.ScoreEntry[20]{
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry(),
													new GameMain.ScoreEntry()
												};
		public LocalizeStrArray.AutoMode m_LocalizeAutoMode;
		public bool m_HardModeDisclosure = false;		//ハードモードは解禁済みか
		public bool m_OldEffectDisclosure = false;		//旧エフェクトは解禁済みか
		public bool m_OldSoundDisclosure = false;		//旧音声は解禁済みか
		public bool m_OldEffect = false;				//旧エフェクトを選んだ
		public bool m_OldSound = false;					//旧音声を選んだ
	};
	/// <summary>
	/// Single shared instance; Refresh reads it every frame, while volumes only follow changes when
	/// SoundRefresh or RefleshLoadData runs.
	/// </summary>
	public static SaveData m_SaveData = new SaveData();
	/// <summary>
	/// Set by ScoreEntryAndSave and cleared when its coroutine ends; callers poll it through
	/// ScoreEntryAndSaveSync.
	/// </summary>
	public static bool isScoreEntryAndSaveSync = false;		//エントリー通信中か
	public static int m_CPULoadTest = 0;					//CPUの負荷テスト
	//---------------------------------------------------------
	// 入力
	//---------------------------------------------------------
	public class InputManager {
		public bool m_Enabled = true;
		public bool TrgSubmit()	{ return m_Enabled ? Common.TrgSubmit : false; }
		public bool TrgCancel()	{ return m_Enabled ? Common.TrgCancel : false; }
		public bool LevStart()	{ return m_Enabled ? Common.LevStart : false; }
		public bool TrgStart()	{ return m_Enabled ? Common.TrgStart : false; }
		public bool TrgDegub()	{ return m_Enabled ? Common.TrgDebug : false; }
		public bool LevLeft()	{ return m_Enabled ? Common.LevLeft  : false; }
		public bool TrgLeft()	{ return m_Enabled ? Common.TrgLeft  : false; }
		public bool RptLeft()	{ return m_Enabled ? Common.RptLeft  : false; }
		public bool LevRight()	{ return m_Enabled ? Common.LevRight : false; }
		public bool TrgRight()	{ return m_Enabled ? Common.TrgRight : false; }
		public bool RptRight()	{ return m_Enabled ? Common.RptRight : false; }
		public bool LevUp()		{ return m_Enabled ? Common.LevUp    : false; }
		public bool TrgUp()		{ return m_Enabled ? Common.TrgUp    : false; }
		public bool RptUp()		{ return m_Enabled ? Common.RptUp    : false; }
		public bool LevDown()	{ return m_Enabled ? Common.LevDown  : false; }
		public bool TrgDown()	{ return m_Enabled ? Common.TrgDown  : false; }
		public bool RptDown()	{ return m_Enabled ? Common.RptDown  : false; }
		public bool LevL1()		{ return m_Enabled ? Common.LevL1    : false; }
		public bool TrgL1()		{ return m_Enabled ? Common.TrgL1    : false; }
		public bool LevR1()		{ return m_Enabled ? Common.LevR1    : false; }
		public bool TrgR1()		{ return m_Enabled ? Common.TrgR1    : false; }
		public bool GetButtonDown( string ButtonName )	{ return m_Enabled ? Input.GetButtonDown( ButtonName )    : false; }
	};
	//---------------------------------------------------------
	[HideInInspector]
	public static bool	TrgSubmit	= false;
	[HideInInspector]
	public static bool	TrgCancel	= false;

	[HideInInspector]
	public static bool	LevStart	= false;
	[HideInInspector]
	public static bool	TrgStart	= false;

	[HideInInspector]
	public static bool	TrgDebug	= false;

	/// <summary>
	/// For each direction, Lev is true while held, Trg only on the frame it becomes held, and Rpt
	/// on that frame and on each auto-repeat tick; the RptTimer fields count held time in 60ths of
	/// a second for UpdatetRepert.
	/// </summary>
	[HideInInspector]
	public static bool	LevLeft		= false;
	[HideInInspector]
	public static bool	TrgLeft		= false;
	[HideInInspector]
	public static bool	RptLeft		= false;
	[HideInInspector]
	public static float	RptTimerLeft= 0.0f;
	[HideInInspector]
	public static bool	LevRight	= false;
	[HideInInspector]
	public static bool	TrgRight	= false;
	[HideInInspector]
	public static bool	RptRight	= false;
	[HideInInspector]
	public static float	RptTimerRight  = 0.0f;
	[HideInInspector]
	public static bool	LevUp		= false;
	[HideInInspector]
	public static bool	TrgUp		= false;
	[HideInInspector]
	public static bool	RptUp		= false;
	[HideInInspector]
	public static float	RptTimerUp = 0.0f;
	[HideInInspector]
	public static bool	LevDown		= false;
	[HideInInspector]
	public static bool	TrgDown		= false;
	[HideInInspector]
	public static bool	RptDown		= false;
	[HideInInspector]
	public static float	RptTimerDown = 0.0f;

	[HideInInspector]
	public static bool	LevL1		= false;
	[HideInInspector]
	public static bool	TrgL1		= false;
	[HideInInspector]
	public static bool	LevR1		= false;
	[HideInInspector]
	public static bool	TrgR1		= false;

	//---------------------------------------------------------
	// ロードシーン
	//---------------------------------------------------------
	public static bool	isLoadScene = false;
	/// <summary>
	/// Loads the Common scene additively only when it is not loaded and no instance exists, so
	/// calls from several scenes still yield one Common; isLoadScene then makes Start keep it
	/// across scene changes.
	/// </summary>
	public static void LoadScene() {
		if( !SceneManager.GetSceneByName( "Common" ).isLoaded && m_Instance == null ) {
			isLoadScene = true;
			SceneManager.LoadScene( "Common", LoadSceneMode.Additive );
		}
	}

	/// <summary>
	/// Re-applies the save-data settings that are not refreshed every frame, which here means only
	/// the sound volumes.
	/// </summary>
	public static void RefleshLoadData(){
		SoundRefresh();
	}

	//---------------------------------------------------------
	// シーケンス制御
	//---------------------------------------------------------
	public Camera				m_MainCamera;
	public RenderTexture[]		m_RenderTexture;
	public LocalizeStrArray		m_LocalizeStr;
	private static Common		m_Instance;
	/// <summary>
	/// Keeps the first Common as m_Instance and destroys the whole GameObject of any later copy, so
	/// the static forwarding methods reach one object.
	/// </summary>
	private void Awake() {
		//他がいたら自爆
		if( m_Instance != null && m_Instance != this ) {
			Destroy( this.gameObject );
		} else {
			m_Instance = this;
		}
		Cursor.visible = false;
	}

	/// <summary>
	/// Only a Common brought in by LoadScene is marked DontDestroyOnLoad; one placed directly in a
	/// scene is destroyed when that scene is unloaded.
	/// </summary>
	private void Start() {
		if( isLoadScene ) {
			DontDestroyOnLoad( this );
		}
		// Only the Steam language "japanese" selects JP text; every other value falls back to US.
		string Language = Steamworks.SteamApps.GetCurrentGameLanguage();
		if( Language == "japanese" ) {
			LocalizeStrArray.m_AutoMode = LocalizeStrArray.AutoMode.JP;
		} else {
			LocalizeStrArray.m_AutoMode = LocalizeStrArray.AutoMode.US;
		}
	}

	private void OnDestroy() {
	}

	//---------------------------------------------------------
	// SE音量反映
	//---------------------------------------------------------
	public static void SoundRefresh() {
		// Maps the 0..10 volume steps to 0..1, e.g. step 8 gives 0.8.
		SoundManager.SetCategoryVolume( SoundCategory.SE, m_SaveData.m_SEVolume * 0.1f );
		SoundManager.SetCategoryVolume( SoundCategory.BGM, m_SaveData.m_BGMVolume * 0.1f );
	}

	//---------------------------------------------------------
	// アスペクト対応
	//---------------------------------------------------------
	public void Refresh(){
		// m_DispAspect 100..112 interpolates the quad width from 426 to 480, and m_DispScale
		// scales both width and the base height of 270 as a percentage; e.g. aspect 112 with scale
		// 100 gives 480 x 270, and scale 80 gives 384 x 216.
		float asp = m_SaveData.m_DispScale * 0.01f * Mathf.Lerp( 426.0f, 480.0f, ( m_SaveData.m_DispAspect * 0.01f - 1.0f ) / ((112.0f-100.0f)*0.01f) );
		float scl = m_SaveData.m_DispScale * 0.01f * 270.0f;

		m_DipsQuad.transform.SetLocalSclX( asp );
		m_DipsQuad.transform.SetLocalSclY( scl );
		// Scan-line strength rises 0.1 per step but stops at 0.75, while RGB shift stays 0 up to
		// step 5 and then grows 0.3 per step; e.g. step 10 gives 0.75 and 1.5.
		m_DipsQuad.material.SetFloat( "_ScanLineScale", Mathf.Min( m_SaveData.m_DispScanLine * 0.1f, 0.75f ) );
		m_DipsQuad.material.SetFloat( "_RGBShift", Mathf.Max( 0.0f, m_SaveData.m_DispScanLine * 0.1f - 0.50f ) * 3.0f );
	}

	//---------------------------------------------------------
	// フェード
	//---------------------------------------------------------
	public Image	m_FadePanel;
	/// <summary>
	/// Quad that shows the rendered screen; Refresh scales it and a sub fade tints its material.
	/// </summary>
	public Renderer	m_DipsQuad;
	private Material	m_SubFadeMat;

	public delegate void FadeSyncFunc();

	/// <summary>
	/// The sign of m_FadeSec gives the direction: negative runs m_FadeVal down toward 0 (fade in),
	/// positive runs it up toward 1 (fade out). The initial -1 with m_FadeVal at 0 makes FadeSync
	/// report done before any fade has started.
	/// </summary>
	private float		m_FadeSec			= -1.0f;
	/// <summary>
	/// True for a sub fade, which tints the display quad's material instead of drawing the
	/// full-screen panel.
	/// </summary>
	private bool		m_FadeMode			= false;

	private Color 		m_FadeColor;
	private float		m_FadeVal;
	private FadeSyncFunc m_FadeFunc;

	/// <summary>
	/// Moves m_FadeVal by elapsed time over m_FadeSec, clamped to 0..1, and runs a callback queued
	/// by FadeSync(Func) once, on the first frame the fade is finished, then drops it.
	/// </summary>
	private void UpdatetFade() {
		m_FadeVal += Time.deltaTime / m_FadeSec;
		m_FadeVal = Mathf.Min( m_FadeVal, 1.0f );
		m_FadeVal = Mathf.Max( m_FadeVal, 0.0f );
		if( m_FadeFunc != null && FadeSync() ) {
			m_FadeFunc.Invoke();
			m_FadeFunc = null;
		}
		ApplyFade();
	}

	private void ApplyFade() {
		// Fetched on first use and kept, so later calls reuse the same material.
		if( m_SubFadeMat == null ) {
			m_SubFadeMat = m_DipsQuad.GetComponent<MeshRenderer>().material;
		}

		// Only one fade target is active at a time; the other is cleared so switching modes leaves
		// no overlay behind.
		if( m_FadeMode ) {
			m_SubFadeMat.SetColor( "_FadeCol", new Color( m_FadeColor.r, m_FadeColor.g, m_FadeColor.b, m_FadeVal ) );
			m_FadePanel.enabled = false;
		}else{
			m_SubFadeMat.SetColor( "_FadeCol", new Color( 0.0f, 0.0f, 0.0f, 0.0f  ) );
			m_FadePanel.enabled = m_FadeVal > 0.0f;
			m_FadePanel.color = new Color( m_FadeColor.r, m_FadeColor.g, m_FadeColor.b, m_FadeVal );
		}
	}

	/// <summary>
	/// Every fade entry point forwards to the single instance; overloads without a colour reuse the
	/// last colour set.
	/// </summary>
	public static void FadeIn( float Sec, Color Col ) {
		m_Instance._FadeIn( Sec, Col );
	}

	public static void FadeIn( float Sec ) {
		m_Instance._FadeIn( Sec, m_Instance.m_FadeColor );
	}

	public static void SubFadeIn( float Sec, Color Col ) {
		m_Instance._FadeIn( Sec, Col, true );
	}

	public static void SubFadeIn( float Sec ) {
		m_Instance._FadeIn( Sec, m_Instance.m_FadeColor, true );
	}

	/// <summary>
	/// Fades from covered to clear over Sec seconds: m_FadeVal starts at 1 and m_FadeSec is negated
	/// so UpdatetFade lowers it. Sec 0 starts at 0 for an immediate result, and the 1/120 s
	/// duration keeps the division in UpdatetFade away from zero.
	/// </summary>
	private void _FadeIn( float Sec, Color Col, bool Sub = false ) {
		m_FadeMode = Sub;

		m_FadeVal = Sec == 0.0f ? 0.0f : 1.0f;
		m_FadeSec =-(Sec == 0.0f ? 1.0f / 120.0f : Sec);
		m_FadeColor = Col;
		ApplyFade();
	}

	public static void FadeOut( float Sec, Color Col ) {
		m_Instance._FadeOut( Sec, Col );
	}

	public static void FadeOut( float Sec ) {
		m_Instance._FadeOut( Sec, m_Instance.m_FadeColor );
	}

	public static void SubFadeOut( float Sec, Color Col ) {
		m_Instance._FadeOut( Sec, Col, true );
	}

	public static void SubFadeOut( float Sec ) {
		m_Instance._FadeOut( Sec, m_Instance.m_FadeColor, true );
	}

	/// <summary>
	/// Mirror of _FadeIn: m_FadeVal climbs from 0 to 1; e.g. Sec 0.5 at 60 fps adds about 0.033 per
	/// frame and ends after 30 frames, while Sec 0 jumps straight to fully covered.
	/// </summary>
	private void _FadeOut( float Sec, Color Col, bool Sub = false ) {
		m_FadeMode = Sub;

		m_FadeVal = Sec == 0.0f ? 1.0f : 0.0f;
		m_FadeSec = Sec == 0.0f ? 1.0f / 120.0f : Sec;
		m_FadeColor = Col;
		ApplyFade();
	}

	public static float GetFadeVal() {
		return m_Instance.m_FadeVal;
	}

	public static bool FadeSync() {
		return m_Instance._FadeSync();
	}
	public static bool FadeSync( FadeSyncFunc Func ) {
		return m_Instance._FadeSync( Func );
	}

	/// <summary>
	/// With a callback it only stores it, replacing any earlier one, and returns false; UpdatetFade
	/// calls it later. Without a callback it reports whether the fade has reached the end matching
	/// the sign of m_FadeSec.
	/// </summary>
	private bool _FadeSync( FadeSyncFunc Func = null) {
		if( Func != null ) {
			//処理を投げて待機
			m_FadeFunc = Func;
			return false;
		} else if( m_FadeSec < 0.0f ) {
			return m_FadeVal <= 0.0f;
		} else {
			return m_FadeVal >= 1.0f;
		}
	}

	//---------------------------------------------------------
	// 更新
	//---------------------------------------------------------
	void OnValidate() {
		// Re-applies display settings whenever Unity validates this component in the editor.
		Refresh();
	}

	/// <summary>
	/// Rpt is true on the trigger frame. While held, Timer counts 60ths of a second; the first
	/// repeat fires once it passes 35 (about 0.58 s), and subtracting 6 spaces later repeats 6
	/// ticks (0.1 s) apart. Release resets the timer.
	/// </summary>
	private void UpdatetRepert( ref bool Lev, ref bool Trg, ref bool Rpt, ref float Timer ) {
		Rpt	= Trg;
		if( Lev ){
			Timer += Time.deltaTime * 60.0f;
			if( Timer > (35f) ) {
				Rpt = true;
				Timer -= 6f;
			}
		}else{
			Timer = 0.0f;
		}
	}

	private void UpdatetInput() {
		TrgSubmit	= ( Input.GetButtonDown( "P1 RL" ) );	//仮対応
		TrgSubmit   |= Input.GetButtonDown( "Submit" );
		TrgSubmit = Input.GetButtonDown( "Submit" );
		TrgCancel	= Input.GetButtonDown( "Cancel" );

		LevStart	= Input.GetButton( "Start" );
		TrgStart	= Input.GetButtonDown( "Start" );

		TrgDebug	= Input.GetButtonDown( "Debug" );


		LevL1		= Input.GetButton( "L1" );
		TrgL1		= Input.GetButtonDown( "L1" );

		LevR1		= Input.GetButton( "R1" );
		TrgR1		= Input.GetButtonDown( "R1" );

		// An axis counts as held past half deflection; the old Lev value is kept in Flg so Trg is
		// true only on the crossing frame, and UpdatetRepert must come after because it reads the
		// new Lev and Trg.
		bool	Flg;

		Flg		= LevUp;
		LevUp	= Input.GetAxis( "Vertical" ) >=  0.5f;
		TrgUp	= LevUp && ! Flg;
		UpdatetRepert( ref LevUp, ref TrgUp, ref RptUp, ref RptTimerUp );
		Flg		= LevDown;
		LevDown	= Input.GetAxis( "Vertical" ) <= -0.5f;
		TrgDown	= LevDown && ! Flg;
		UpdatetRepert( ref LevDown, ref TrgDown, ref RptDown, ref RptTimerDown );

		Flg		= LevLeft;
		LevLeft	= Input.GetAxis( "Horizontal" ) <= -0.5f;
		TrgLeft	= LevLeft && ! Flg;
		UpdatetRepert( ref LevLeft, ref TrgLeft, ref RptLeft, ref RptTimerLeft );
		Flg		= LevRight;
		LevRight= Input.GetAxis( "Horizontal" ) >=  0.5f;
		TrgRight= LevRight && ! Flg;
		UpdatetRepert( ref LevRight, ref TrgRight, ref RptRight, ref RptTimerRight );
	}

	void Update() {
		Refresh();
		UpdatetFade();
		// Input is sampled before UpdateDialog so an open dialog answers to this frame's buttons.
		UpdatetInput();
		UpdateCaption();
		UpdateDialog();
		UpdateButtonCaption();

		// Only the fractional part is kept, so the timer cycles 0..1 every 1.25 s; the sine turns
		// it into a pulse between white and a warm tint on both button labels.
		m_ButtonPanelTimer += Time.deltaTime * 0.8f;
		m_ButtonPanelTimer = m_ButtonPanelTimer - (int)m_ButtonPanelTimer;
		Color	Col = Color.Lerp(new Color( 1.0f, 1.0f, 1.0f ), new Color( 0.9411765f, 0.8784314f, 0.6666667f ), Mathf.Sin( m_ButtonPanelTimer*2.0f*Mathf.PI ) * 0.5f + 0.5f );
		m_ButtonPanelLText.color = Col;
		m_ButtonPanelRText.color = Col;

		// Sprites advance at 10 and 15 per second and wrap by subtracting the array length,
		// keeping the int cast a valid index as long as the arrays are not empty.
		m_NetAnmTimer += Time.deltaTime * 10.0f;
		if( m_NetAnmTimer >= m_NetAnmSprite.Length ) { m_NetAnmTimer -= m_NetAnmSprite.Length ; }
		m_NetAnmImage.sprite = m_NetAnmSprite[ (int)m_NetAnmTimer ];

		m_SaveAnmTimer += Time.deltaTime * 15.0f;
		if( m_SaveAnmTimer >= m_SaveAnmSprite.Length ) { m_SaveAnmTimer -= m_SaveAnmSprite.Length; }
		m_SaveAnmImage.sprite = m_SaveAnmSprite[ (int)m_SaveAnmTimer ];
	}
	//---------------------------------------------------------
	// ローカライズ
	//---------------------------------------------------------
	public static string LocalizeStr( string KeyWord, LocalizeStrArray.ConvMode Mode = LocalizeStrArray.ConvMode.Auto ) {
		// Returns null for an unknown keyword, as GetString does.
		return m_Instance.m_LocalizeStr.GetString( KeyWord, Mode );
	}

	//---------------------------------------------------------
	// 説明キャプション
	//---------------------------------------------------------
	public Image		m_CaptionPanel;
	public Text			m_CaptionPanelText;
	private bool		m_CaptionEnable;
	private float		m_CaptionFade;
	private const float CaptionDefaultY			= -400.0f;

	/// <summary>
	/// Moves the open amount by 1/8 per frame, so a full open or close takes 8 frames at any frame
	/// rate. The Y scale 1-(1-f)^2 eases out, e.g. f 0.5 gives 0.75. The panel is deactivated only
	/// once closing goes below 0.
	/// </summary>
	private void UpdateCaption() {
		if( m_CaptionEnable ) {
			m_CaptionPanel.gameObject.SetActive( true );
			m_CaptionFade += 1.0f / 8.0f;
			if( m_CaptionFade > 1.0f ) { m_CaptionFade = 1.0f; }
		}else{
			m_CaptionFade -= 1.0f / 8.0f;
			if( m_CaptionFade < 0.0f ) { m_CaptionPanel.gameObject.SetActive( false ); m_CaptionFade = 0.0f; }
		}
		m_CaptionPanel.transform.SetLocalSclY( 1.0f - (1.0f-m_CaptionFade)*(1.0f-m_CaptionFade) );
	}

	/// <summary>
	/// Null or empty text closes the caption; otherwise the panel grows with the line count, n
	/// lines giving height 46+28n and text Y -60+16n, e.g. 2 lines give 102 and -28.
	/// </summary>
	private void _SetCaptionText( string Text, float PosY = CaptionDefaultY ) {
		if( string.IsNullOrEmpty( Text ) ) {
			m_CaptionEnable = false;
		} else {
			string[] SplitText = Text.Split( new char[] { '\n' } ); 
			m_CaptionPanelText.transform.SetLocalPosY( -60 + 16 * SplitText.Length ) ;
			m_CaptionPanel.rectTransform.sizeDelta	=  new Vector2(
																m_CaptionPanel.rectTransform.sizeDelta.x,
																46f + 28f *  SplitText.Length
														);
			m_CaptionPanelText.text = Text;
			m_CaptionPanel.rectTransform.SetLocalPosY( PosY );
			m_CaptionEnable = true;
		}
	}

	/// <summary>
	/// The argument is a localization key; an empty key closes the caption and ignores PosY.
	/// </summary>
	public static void SetCaptionText( string KeyWord, float PosY = CaptionDefaultY ) {
		if( string.IsNullOrEmpty( KeyWord ) ) {
			m_Instance._SetCaptionText( null, CaptionDefaultY );
		} else {
			string Text = m_Instance.m_LocalizeStr.GetString( KeyWord, LocalizeStrArray.ConvMode.Auto );
			m_Instance._SetCaptionText( Text, PosY );
		}
	}

	/// <summary>
	/// Shows text as given without a lookup; its default Y of -160 differs from CaptionDefaultY.
	/// </summary>
	public static void SetCaptionTextDirect( string Text, float PosY = -160.0f ) {
		m_Instance._SetCaptionText( Text, PosY );
	}

	//---------------------------------------------------------
	// ダイアログ
	//---------------------------------------------------------
	public Image		m_DialogPanel;
	public Text			m_DialogPanelText;
	private bool		m_DialogEnable;
	private bool		m_DialogResult;
	public Text			m_DialogPanelLText;
	public Text			m_DialogPanelRText;
	private float		m_DialogFade;

	/// <summary>
	/// While open, Submit records true and Cancel false, and either starts the close. If both
	/// arrive on one frame Submit wins, because its branch has already cleared m_DialogEnable.
	/// </summary>
	private void UpdateDialog() {
		//ダイアログ中ならリザルト受付
		if( m_DialogEnable && TrgSubmit ) {
			SoundManager.StartSound( 16389 /*yes*/ );
			m_Instance.m_DialogResult = true;
			m_DialogEnable = false;
		}
		if( m_DialogEnable && TrgCancel ) {
			SoundManager.StartSound( 16464 /*no*/ );
			m_Instance.m_DialogResult = false;
			m_DialogEnable = false;
		}

		if( m_DialogEnable ) {
			m_DialogPanel.gameObject.SetActive( true );
			m_DialogFade += 1.0f / 8.0f;
			if( m_DialogFade > 1.0f ) { m_DialogFade = 1.0f; }
		}else{
			m_DialogFade -= 1.0f / 8.0f;
			if( m_DialogFade < 0.0f ) { m_DialogPanel.gameObject.SetActive( false ); m_DialogFade = 0.0f; }
		}
		m_DialogPanel.transform.SetLocalSclY( 1.0f - (1.0f-m_DialogFade)*(1.0f-m_DialogFade) );
	}

	/// <summary>
	/// Button labels are looked up again on each call so they follow the current language.
	/// </summary>
	private void _SetDialogText( string Text ) {
		if( string.IsNullOrEmpty( Text ) ) {
			m_DialogEnable  = false; 
		} else {
			m_DialogPanelLText.text = m_Instance.m_LocalizeStr.GetString( "ButtonCaptionOK"     , LocalizeStrArray.ConvMode.Auto );
			m_DialogPanelRText.text = m_Instance.m_LocalizeStr.GetString( "ButtonCaptionCancel" , LocalizeStrArray.ConvMode.Auto );
			m_DialogPanelText.text = Text;
			m_DialogEnable  = true;
		}
	}

	public static void SetDialogText(string KeyWord ) {
		if( string.IsNullOrEmpty( KeyWord ) ) {
			m_Instance._SetDialogText( null );
		} else {
			string Text = m_Instance.m_LocalizeStr.GetString( KeyWord, LocalizeStrArray.ConvMode.Auto  );
			m_Instance._SetDialogText( Text );
		}
	}

	/// <summary>
	/// Stays true until the closing animation has fully collapsed, so callers waiting on it also
	/// wait out the animation.
	/// </summary>
	public static bool isDialogEnable() {
		if( m_Instance.m_DialogEnable ) { return true; } 
		if( m_Instance.m_DialogFade > 0.0f ) { return true; } 
		return false;
	}

	/// <summary>
	/// Keeps the last answer until Submit or Cancel on an open dialog overwrites it.
	/// </summary>
	public static bool GetDialogResult() {
		return m_Instance.m_DialogResult;
	}
	//---------------------------------------------------------
	// ボタンキャプション
	//---------------------------------------------------------
	public static Sprite GetButtonSprite( int Index ) {
		return m_Instance.m_ButtonSprite[Index];
	}
	public Sprite[]		m_ButtonSprite;
	public Image		m_ButtonPanel;
	public Image		m_ButtonPanelL;
	public Text			m_ButtonPanelLText;
	public Text			m_ButtonPanelLKeyText;
	public Image		m_ButtonPanelR;
	public Text			m_ButtonPanelRText;
	public Text			m_ButtonPanelRKeyText;
	private bool		m_ButtonPanelEnable;
	private float		m_ButtonPanelFade = 0.0f;
	private float		m_ButtonPanelTimer = 0.0f;

	/// <summary>
	/// Same frame-counted open and close as the caption panel.
	/// </summary>
	private void UpdateButtonCaption() {
		if( m_ButtonPanelEnable ) {
			m_ButtonPanel.gameObject.SetActive( true );
			m_ButtonPanelFade += 1.0f / 8.0f;
			if( m_ButtonPanelFade > 1.0f ) { m_ButtonPanelFade = 1.0f; }
		} else {
			m_ButtonPanelFade -= 1.0f / 8.0f;
			if( m_ButtonPanelFade < 0.0f ) { m_ButtonPanel.gameObject.SetActive( false ); m_ButtonPanelFade = 0.0f; }
		}

		m_ButtonPanel.transform.SetLocalSclY( 1.0f - (1.0f-m_ButtonPanelFade)*(1.0f-m_ButtonPanelFade) );
	}

	/// <summary>
	/// Non hides a side's icon and key label, though its sprite is still read from index 0. Only RD
	/// and RR rewrite the key label, to [Enter] and [Esc]; other values leave the label's earlier
	/// text.
	/// </summary>
	private void _SetButtonCaption(ButtonSprite ButtonL, string TextL, ButtonSprite ButtonR, string TextR) {
		m_ButtonPanelEnable = true;
		m_ButtonPanel.gameObject.SetActive( true ); //よくわかってないけどスクリプトの実行順的にアレなんで強制対応
		m_ButtonPanelL.enabled		= ( ButtonL != ButtonSprite.Non );
		m_ButtonPanelLKeyText.enabled	= ( ButtonL != ButtonSprite.Non );
		if( ButtonL == ButtonSprite.RD ) {
			m_ButtonPanelLKeyText.text = "[Enter]";
		}
		if( ButtonL == ButtonSprite.RR ) {
			m_ButtonPanelLKeyText.text = "[Esc]";
		}
		m_ButtonPanelL.sprite		= m_ButtonSprite[(int)ButtonL];
		m_ButtonPanelLText.text		= TextL;
		m_ButtonPanelR.enabled		= ( ButtonR != ButtonSprite.Non );
		m_ButtonPanelRKeyText.enabled	= ( ButtonR != ButtonSprite.Non );
		if( ButtonR == ButtonSprite.RD ) {
			m_ButtonPanelRKeyText.text = "[Enter]";
		}
		if( ButtonR == ButtonSprite.RR ) {
			m_ButtonPanelRKeyText.text = "[Esc]";
		}
		m_ButtonPanelR.sprite		= m_ButtonSprite[(int)ButtonR];
		m_ButtonPanelRText.text		= TextR;
	}

	/// <summary>
	/// Only starts the close; UpdateButtonCaption deactivates the panel after 8 frames.
	/// </summary>
	public static void ClearButtonCaption() {
		m_Instance.m_ButtonPanelEnable = false;
	}

	public static void SetButtonCaption() {
		SetButtonCaption( "ButtonCaptionBack", "ButtonCaptionOK" );
	}

	public static void SetButtonCaptionOK() {
		SetButtonCaption( ButtonSprite.Non, string.Empty, ButtonSprite.RD, "ButtonCaptionOK" );
	}

	public static void SetButtonCaptionBack() {
		SetButtonCaption( ButtonSprite.Non, string.Empty, ButtonSprite.RR, "ButtonCaptionBack" );
	}

	public static void SetButtonCaption( string TextL, string TextR ) {
		SetButtonCaption( ButtonSprite.RR, TextL, ButtonSprite.RD, TextR );
	}

	/// <summary>
	/// Both texts are localization keys; an empty key gives null text instead of a lookup.
	/// </summary>
	public static void SetButtonCaption( ButtonSprite ButtonL, string TextL, ButtonSprite ButtonR, string TextR ) {
		string	pTextL	= string.IsNullOrEmpty( TextL ) ? null : m_Instance.m_LocalizeStr.GetString( TextL, LocalizeStrArray.ConvMode.Auto );
		string	pTextR	= string.IsNullOrEmpty( TextR ) ? null : m_Instance.m_LocalizeStr.GetString( TextR, LocalizeStrArray.ConvMode.Auto );
		m_Instance._SetButtonCaption( ButtonL, pTextL, ButtonR, pTextR );
	}

	//---------------------------------------------------------
	// 保存アニメ
	//---------------------------------------------------------
	public Image		m_NetAnmImage;
	public Sprite[]		m_NetAnmSprite;
	private float		m_NetAnmTimer  = 0.0f;

	public Image		m_SaveAnmImage;
	public Sprite[]		m_SaveAnmSprite;
	private float		m_SaveAnmTimer = 0.0f;

	/// <summary>
	/// Shows or hides the icon and rewinds the Animation component, which must exist on the same
	/// object because the GetComponent result is used directly.
	/// </summary>
	public static void EnableSaveAnm( bool enable ) {
		m_Instance.m_SaveAnmImage.gameObject.SetActive( enable );
		Animation Anm = m_Instance.m_SaveAnmImage.GetComponent<Animation>();
		Anm.Rewind();
	}

	public static void EnableNetworkAnm( bool enable ) {
		m_Instance.m_NetAnmImage.gameObject.SetActive( enable );
		Animation Anm = m_Instance.m_NetAnmImage.GetComponent<Animation>();
		Anm.Rewind();
	}

	/// <summary>
	/// The busy flag is set before the coroutine starts, so polling ScoreEntryAndSaveSync right
	/// after this call already sees true.
	/// </summary>
	public static void ScoreEntryAndSave( bool ScoreEntry, bool Save ) {
		isScoreEntryAndSaveSync = true;
		m_Instance.StartCoroutine( m_Instance.ScoreEntryAndSaveSeq( ScoreEntry, Save ) );
	}

	public static bool ScoreEntryAndSaveSync() {
		return isScoreEntryAndSaveSync;
	}

	/// <summary>
	/// A negative index from GameMain.EntryScore skips the network step entirely and goes straight
	/// to saving.
	/// </summary>
	private IEnumerator ScoreEntryAndSaveSeq( bool ScoreEntry, bool Save ) {
		if( ScoreEntry ) {
			int Idx = GameMain.EntryScore();
			if( Idx >= 0 ) {
				EnableNetworkAnm( true );
				// If the availability check does not end OK, registration is skipped without
				// showing a dialog.
				NetManager.instance.CheckAvailability( NetSys.Mode.RegisterScore );	//簡易判定
				while( NetManager.instance.state == NetManager.State.Working ) { yield return null; }
				if( NetManager.instance.result == NetSys.Result.OK ) {
					bool	firstTime = true;
					bool	retry = true;
					while( retry ) {
						retry = false;
						NetManager.instance.RegisterScore( Idx );
						while( NetManager.instance.state == NetManager.State.Working ) { yield return null; }
						// On failure it waits 2.5 s the first time and 0.5 s on later tries, then
						// asks the player: Submit retries registration, Cancel gives up.
						if( NetManager.instance.result != NetSys.Result.OK ) {
							yield return new WaitForSeconds( firstTime ? 2.5f : 0.5f );
							firstTime = false;
							SetDialogText( "ScoreRankingFailedRegisterScore" );
							for( ; ; ) {
								yield return null;
								if( TrgSubmit ) {
									//リトライ
									SetDialogText( null );//ダイアログを折りたたむ
									yield return new WaitForSeconds( 0.5f );
									retry = true;
									break; 
								}
								if( TrgCancel ) {
									//もうやだ…
									SetDialogText( null );//ダイアログを折りたたむ
									yield return new WaitForSeconds( 0.5f );
									break;
								}
							}
						}
					}
				}
				EnableNetworkAnm( false );
			}
		}
		// Saving runs whether registration succeeded, failed or was cancelled.
		if( Save ) {
			EnableSaveAnm( true );
			SaveDataManager.Save();
			while( SaveDataManager.state == SaveDataSys.State.Working ) { yield return null; }
			EnableSaveAnm( false );
		}
		// Cleared only after both steps are done.
		isScoreEntryAndSaveSync = false;
		yield return null;
	}

	public void OnGUI() {
	}
}
