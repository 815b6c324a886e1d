/*
 * Per-scene game controller. On enable, one instance stores itself in the static _GameMain field.
 * Most static helpers forward to that instance and return a neutral value when no instance exists.
 * _Init counts the filled player slots, works out the rank, spawns player prefabs and then
 * collects them. Each step, _PriStep advances the system timer, scrolls the camera toward the
 * players' midpoint and sizes the output mesh for the display mode. _Step handles the title-demo
 * exit, the stage timer, forced boss kills, the screen flash, the quake and the stage fade. Player
 * slots and run totals are static, so they outlive the scene; they are reset through the chain
 * InitGame, InitContine, InitStage, InitArea, and every random helper shares one generator that is
 * reseeded with 0 in each area.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityStandardAssets.ImageEffects;

public class GameMain : wgObjBase {
	public enum StageIndex
	{
		Non,
		St1,
		St2,
		St3,
		St4,
		St5,
		St6,
		St7,
		St8,
	}

	/// <summary>
	/// Four rows of six stages each. Every row starts with St1 and ends with St8, and the last two
	/// rows are identical.
	/// </summary>
	public static StageIndex[][] StageList = new StageIndex[][]{
		new StageIndex[]{
			StageIndex.St1, StageIndex.St2, StageIndex.St3, StageIndex.St4, StageIndex.St5, StageIndex.St8, 
		},
		new StageIndex[]{
			StageIndex.St1, StageIndex.St3, StageIndex.St4, StageIndex.St5, StageIndex.St6, StageIndex.St8, 
		},
		new StageIndex[]{
			StageIndex.St1, StageIndex.St4, StageIndex.St5, StageIndex.St6, StageIndex.St7, StageIndex.St8, 
		},
		new StageIndex[]{
			StageIndex.St1, StageIndex.St4, StageIndex.St5, StageIndex.St6, StageIndex.St7, StageIndex.St8, 
		},
	};
	/// <summary>
	/// Eight rows of four bonus values. The first and last rows are flat; the other rows rise from
	/// left to right.
	/// </summary>
	public static int[][] StageBonus = new int[][] {
		new int[] { 30000,30000,30000,30000 }, 
		new int[] { 50000,60000,70000,80000 }, 
		new int[] { 70000,80000,90000,100000 }, 
		new int[] { 80000,100000,100000,120000 }, 
		new int[] { 80000,100000,120000,150000 }, 
		new int[] { 100000,120000,150000,180000 }, 
		new int[] { 120000,150000,180000,200000 }, 
		new int[] { 300000,300000,300000,300000 }, 
	};

	private Common.InputManager m_Input = new Common.InputManager();

	public GameObject m_PlayerPrefabClint;
	public GameObject m_PlayerPrefabAnnie;
	public GameObject m_PlayerPrefabDolis;
	public GameObject m_PlayerPrefabBullet;

	public Camera m_MainCam;
	public wgObjCamera m_SubCam;
	public Camera m_BarCam;
	public wgObjGameOver m_ObjGameOver;
	public MeshRenderer m_ScreenFlash;
	public SFCPixelBloom m_SFCPixelBloom;

	public GameObject _RenderMesh;

	[NonSerialized]
	public bool m_StageClear;
	[NonSerialized]
	public bool m_GutsFlag;
	/// <summary>
	/// Rank from 0 to 7, set in _Init from the start player count or the chosen difficulty, plus
	/// the number of stages already cleared.
	/// </summary>
	[NonSerialized]
	public int m_GameRank;
	/// <summary>
	/// Number of slots whose character is not Non, computed in _Init. It is forced to 1 when no
	/// slot is filled.
	/// </summary>
	[NonSerialized]
	public int m_UserCount;
	[NonSerialized]
	public int m_StageIndex;
	[NonSerialized]
	public int m_AriaIndex;
	[NonSerialized]
	public Vector3 m_BillWind;

    public BarBase m_BarBase;
	public wgObjPlayer[] m_Players;

	public wgObjBG[] _BGArray;

	public ReplayData[] m_ReplayData;

	public GameObject _SoundPrefab;
	public RenderTexture _RenderTexture;
	public RenderTexture _RenderTextureWide;
	public RenderTexture _RenderTextureAC;


	public PrefabCollect m_PrefabCollect;
	public MaterialCollection m_MaterialCollection;
	public SpriteCollection m_SpriteCollection;

	public const float DGatlingPix = 56f;

	[HideInInspector]
	public int m_OldCenterX = 176;
	[HideInInspector]
	public int m_OldCenterY = 96;

	public ChrIndex m_DebugPlayerChr;
	[SerializeField, Range(0, 7)]
	public int m_DebugPlayerCol = 0;

	/// <summary>
	/// Camera scroll offset. _PriStep moves its x one unit per step toward the negated player
	/// midpoint.
	/// </summary>
	public Vector3	m_ScrollPos = new Vector3( 0.0f, 0.0f );

	/// <summary>
	/// Total length and remaining frames of the current flash. Their ratio gives the shader's
	/// colour scale.
	/// </summary>
	private int		m_ScreenFlashFrame;
	private int		m_ScreenFlashCount;
	private Vector3	m_ScreenFlashColor;

	public Mode mode;
	/// <summary>
	/// _PriStep rewrites the render width, render height and displayed width from mode every step,
	/// so these starting values only matter before the first step.
	/// </summary>
	[HideInInspector]
	public static int ScrW = 426;
	[HideInInspector]
	public static int ScrH = 270;
	[HideInInspector]
	public static int DspW = 426;

	/// <summary>
	/// Four player slots that persist across scenes; GetPlayerInfo creates each one on first
	/// access.
	/// </summary>
	private static PlayerInfo[] m_PlayerInfo = new PlayerInfo[4];
	public static bool m_isNoMiss = false;
	/// <summary>
	/// One flag per stage. PlayerInfo.InitGame clears them, and SetStageClear(int) sets them,
	/// counting each stage only once.
	/// </summary>
	public static bool[] isStageClear = new bool[8];
	
	public const int ReplayPlaySec = 30;
	public const int ReplayRecordSec = 40;

	public static int m_StartPlayerNum = 0;
	public static int m_StageClearCount = 0;
	public static int[] m_StageClearOrder = new int[6];
	public static ScrambleInt m_TotalScore = new ScrambleInt(0);
	public static ScrambleInt m_TotalPlayerStock = new ScrambleInt(0);

	/// <summary>
	/// Index into the demo replay. It only advances while isTitleDemo is set.
	/// </summary>
	private int ReplayFrame;

	private bool m_GameTimerEnable;
	/// <summary>
	/// Amount taken off the timer each step, about 1/109. A full timer of 100 runs out after
	/// roughly 10900 steps.
	/// </summary>
	private const float DGameTimeSpd = 0.0091743115f;
	private bool m_PadActive;
	
	private bool m_ForceBossClear;
	
	[HideInInspector]
	public float m_StageFadeSpd = -0.02f;

	/// <summary>
	/// Remaining quake frames. Only _SetQuake raises this value, and UpdateQuake counts it down.
	/// </summary>
	private int m_QuakeTime;
	/// <summary>
	/// Makes sure the demo exit starts GoTitletSeq only once.
	/// </summary>
	private bool m_isCancel;

	/// <summary>
	/// 32 vertical offsets. UpdateQuake reads them backwards, using the low five bits of the
	/// remaining quake time.
	/// </summary>
	private float[] QuakeTbl = {
		1,2,1,0,
		3,2,1,0,
		3,2,1,0,
		4,1,2,0,
		3,2,1,0,
		5,1,3,0,
		3,2,1,0,
		6,3,1,0 
	};


	/// <summary>
	/// Shared generator behind every random helper. It is seeded with 0 on enable and in each
	/// InitArea, so each area replays the same sequence.
	/// </summary>
	private static System.Random	m_Random;

	/// <summary>
	/// Caches a true result from ChkGameOverAll; InitArea resets it.
	/// </summary>
	static bool isGameOver;
	public static bool isInGame;
	public static bool isTitleDemo;
	public static bool isReplayRecMode;
	public static bool m_isContinue;
	public static int m_GameDifficulty;
	public static int m_StageClearBonus;
	public static int m_StageItemBonus;
	public static int m_TotalScoreBackUp;
	
	public static bool m_isEnding;

	/// <summary>
	/// Set from save data in InitGame. isNewEffect only exposes it while an instance exists.
	/// </summary>
	static bool m_isNewEffect;
	
	[HideInInspector]
	public static int SystemTimer;
	
	[HideInInspector]
	public static GameMain _GameMain;
	[HideInInspector]
	public static PrefavCollection_old _AssetCollection;
	[HideInInspector]
	public static Transform _MainBGTransform;

	[HideInInspector]
	public static int m_StartSceneNum;

	[HideInInspector]
	public int m_BossCount;
	[HideInInspector]
	public int m_ClearCount;

	[HideInInspector]
	public int m_SceneNum;

	[HideInInspector]
	public STAGE_CLEAR_TYPE m_StageClearType;
	
	[HideInInspector]
	public int m_StageFadeType;
	[HideInInspector]
	public float m_StageFadeVal;
	
	public void WriteReplayKey( int PlIndex, int Lev, int Trg )
	{
	}

	/// <summary>
	/// Returns the held-key value recorded for a player at the current demo frame, taken from the
	/// replay chosen by Title.m_DemoNum (counted from 1). Any PlIndex other than 0 reads the 2P
	/// track. The end-of-data check uses only the 1P track's length, and past that point both
	/// players read 0.
	/// </summary>
	public int ReadReplayKeyLev( int PlIndex )
	{
		if( ReplayFrame >= m_ReplayData[ Title.m_DemoNum-1 ].m_ReplayKey1P.Length )
		{
			return 0;
		}
		
		if( PlIndex == 0 )
		{
			return m_ReplayData[ Title.m_DemoNum-1 ].m_ReplayKey1P[ ReplayFrame ].lev;
		}
		else
		{
			return m_ReplayData[ Title.m_DemoNum-1 ].m_ReplayKey2P[ ReplayFrame ].lev;
		}
	}
	
	/// <summary>
	/// Same lookup as ReadReplayKeyLev, but returns the recorded trigger value.
	/// </summary>
	public int ReadReplayKeyTrg( int PlIndex )
	{
		if( ReplayFrame >= m_ReplayData[ Title.m_DemoNum-1 ].m_ReplayKey1P.Length )
		{
			return 0;
		}
		
		if( PlIndex == 0 )
		{
			return m_ReplayData[ Title.m_DemoNum-1 ].m_ReplayKey1P[ ReplayFrame ].trg;
		}
		else
		{
			return m_ReplayData[ Title.m_DemoNum-1 ].m_ReplayKey2P[ ReplayFrame ].trg;
		}
	}

	/// <summary>
	/// Registers this instance as _GameMain and caches the first background's transform when one is
	/// assigned. The main camera is turned off when an object named Common exists in the scene.
	/// </summary>
	void OnEnable () {
		_GameMain = this;
		
		_AssetCollection = GetComponent<PrefavCollection_old>();

		if( _BGArray.Length != 0 && _BGArray[ 0 ] )
		{
			_MainBGTransform = _GameMain._BGArray[ 0 ].transform;
		}

		m_Random = new System.Random( 0 );
		
		if( GameObject.Find( "Common" ) )
		{
			m_MainCam.enabled = false;
		}
	}

	public override void _Init()
	{
		// Order matters here. The work array and the user count must exist before players spawn,
		// and the players must be instantiated before InitPlayers crawls the object list to
		// collect them.
		SystemTimer = 0;

		m_StageWork = new int[ 4 ];

		base._Init();
		
		//プレイしているPlayerの人数
		m_UserCount = 0;
		for( int i=0; i<4; i++ )
		{
			if( GetPlayerInfo( i ).m_ChrIndex != ChrIndex.Non )
			{
				m_UserCount++;
			}
		}

		// Starting x for each slot; the row is chosen by user count. With two users, slots 0 and 1
		// start at -40 and 40. The column is the slot number, not the user's position among filled
		// slots.
		int[][] XPosTbl = new int[][]{
			new int[]{ 0,0,0,0, },
			new int[]{ -40,40,0,0, },
			new int[]{ 0,80,-80,0, },
			new int[]{ -40,40,-120,120, },
		};

		// Ordered to match ChrIndex minus one: Clint (1) uses entry 0 and Bullet (4) uses entry 3.
		GameObject[] PlayerPrefabTbl = new GameObject[]{ m_PlayerPrefabClint, m_PlayerPrefabAnnie, m_PlayerPrefabDolis, m_PlayerPrefabBullet };

		// When no slot is filled, slot 0 takes the inspector's debug character and colour, and the
		// user count becomes 1.
		if( m_UserCount == 0 )
		{
			GetPlayerInfo( 0 ).m_ChrIndex = m_DebugPlayerChr;
			GetPlayerInfo( 0 ).m_Color = m_DebugPlayerCol;
			m_UserCount = 1;
		}
		
		// With several start players, the rank comes from their count: 2 players give 0, 3 give 2
		// and 4 give 4. With one player, the rank is the chosen difficulty. Each cleared stage
		// adds 1, capped at 7; for example, 3 players with 4 clears give 2 + 4 = 6.
		if( m_StartPlayerNum > 1 )
		{
			m_GameRank = ( m_StartPlayerNum - 2) * 2;
		}
		else
		{
			m_GameRank = m_GameDifficulty;
		}
		
		m_GameRank += m_StageClearCount;
		if( m_GameRank > 7 )
		{
			m_GameRank = 7;
		}

		// In the ending no players are spawned and the bar UI is hidden.
		if( m_isEnding )
		{
			m_BarBase.gameObject.SetActive(false);
		}
		else
		{
			for( int plNum=0; plNum<4; plNum++ )
			{
				PlayerInfo playerInfo = GetPlayerInfo( plNum );
				if( playerInfo.m_ChrIndex != ChrIndex.Non )
				{
					GameObject obj = (GameObject)Instantiate( PlayerPrefabTbl[ (int)playerInfo.m_ChrIndex - 1 ], Vector3.zero, Quaternion.identity );
					
					wgObjPlayer Player = obj.GetComponent<wgObjPlayerBase>().m_Player;
					Player.m_PlIndex = plNum;
					Player.transform.SetPosX( XPosTbl[ m_UserCount-1 ][ plNum ] );
				}
			}
			
			// All four bars are initialised, including those for empty slots.
			for( int plNum=0; plNum<4; plNum++ )
			{
				m_BarBase.GetBarPlayer( plNum ).InitBar();
			}
			
			InitPlayers();
			
			InitArea();
		}
		
		m_SFCPixelBloom.enabled = isNewEffect;
	}

	/// <summary>
	/// Leaves the title demo. It stops all sound, fades out and waits for the fade to finish. It
	/// then stops the StartSeq coroutine, waits another half second and loads the Title scene.
	/// </summary>
	public IEnumerator GoTitletSeq()
	{
		SoundManager.StopAll( 0.5f );

		Common.SubFadeOut( 0.25f );

		while( !Common.FadeSync() ){ yield return null; }
		
		StopCoroutine( "StartSeq" );

		yield return new WaitForSeconds( 0.5f );

		SceneManager.LoadScene( "Title" );

		yield return null;
	}
	
	public override void _Step()
	{
		if( isTitleDemo )
		{
			// During the title demo, any direction or button press, or more than 1800 frames of
			// playback, starts the return to the title. m_isCancel stops it from starting twice.
			ReplayFrame++;

			if( Common.TrgLeft || Common.TrgRight || Common.TrgUp || Common.TrgDown || Common.TrgCancel || Common.TrgSubmit || ReplayFrame > 30*60 )
			{
				if( !m_isCancel )
				{
					m_isCancel = true;

					StartCoroutine( "GoTitletSeq" );
				}
			}
		}
		UpdateQuake();

		// The timer only runs while it is enabled and the stage is not cleared.
		if( m_GameTimerEnable && !m_StageClear )
		{
			m_GameTimer -= DGameTimeSpd;

			// Below 9, a warning sound plays when SystemTimer masked with 63 is zero, which is
			// once every 64 steps. At 4 or less the mask is 47 (binary 101111), which matches at
			// offsets 0 and 16 of every 64, so the sound plays twice per 64 steps.
			if( m_GameTimer < 9 )
			{
				if( ( SystemTimer & ( ( m_GameTimer <= 4.0f ) ? 47 : 63 ) ) == 0 )
				{
					SoundManager.StartSound( 16442 );
				}
			}

			// When the timer runs out, StageClear is called, which also advances m_SceneNum; the
			// timer is then pinned to 0.
			if( m_GameTimer <= 0 )
			{
				StageClear();

				m_GameTimer = 0;
			}
		}
		
		// While forced clearing is on, every step deals 1000 damage to each boss and each
		// wgObjEnSt6_1D enemy that lacks the Clear attribute. At stage index 5, area 0, the stage
		// is also cleared outright and the clear count is reset. The flag stays on until the
		// m_StageClear check below sees the stage cleared.
		if( m_ForceBossClear )
		{
			if( m_StageIndex == 5 && m_AriaIndex == 0 )
			{
				StageClear();

				m_ClearCount = 0;
			}
			
			wgObjSys.CrawObject( wgObjSys.PROCESS_MOVE.Object, delegate( wgObjBase wgObj, object Data )
			{
				wgObjEnemy Work = wgObj as wgObjEnemy;
				if( Work == null ){ return false; }
				
				if( Work.ChkAtb( wgObjCharacter.AtbBit.Clear ) ){ return false; }
				
				wgObjEnSt6_1D Work1D = wgObj as wgObjEnSt6_1D;
				
				if( Work1D == null && !Work.ChkAtb( wgObjCharacter.AtbBit.Boss ) ){ return false; }
				
				Work.SetDamage(null, 1000, wgObjCharacter.AtbBit.Init, 1 );

				return false;
			}, null );
		}
		
		UpdateScreenFlash();
		m_BarBase.SetTimer( m_GameTimer );

		// Once the stage is cleared, every step kills all remaining enemies and enemy shots and
		// turns forced boss clearing off.
		if( m_StageClear )
		{
			m_ForceBossClear = false;

			AllClearEnemy();
			AllClearEnShot();
		}
		
		// Adds a new stage-fade delegate to the gauge stage each step. It moves m_StageFadeVal by
		// the speed and clamps it at 0 or 1, zeroing the speed to mark the fade as done. It then
		// passes the fade to the bar and redraws it.
		wgObjSys.AddProcess( wgObjSys.PROCESS_STAGE.Guage, delegate()
		{
			if( m_StageFadeSpd > 0.0f )
			{
				m_StageFadeVal += m_StageFadeSpd;
				
				if( m_StageFadeVal >= 1.0f )
				{
					m_StageFadeVal = 1.0f;
					
					m_StageFadeSpd = 0.0f;
				}
			}

			if( m_StageFadeSpd < 0.0f )
			{
				m_StageFadeVal += m_StageFadeSpd;
				
				if( m_StageFadeVal <= 0.0f )
				{
					m_StageFadeVal = 0.0f;
					
					m_StageFadeSpd = 0.0f;
				}
			}

			m_BarBase.SetStageFade( m_StageFadeType, m_StageFadeVal );
			
			m_BarBase.AllReflesh();
			
			return;
		});
	}

	public override void _PriStep()
	{
		base._PriStep();
		
		// Scrolling only runs while the pad is active and some player is not game over. The offset
		// is clamped to half the spare map width on either side; for example, MapW 600 with ScrW
		// 426 gives a range of -87 to 87.
		SystemTimer++;
		
		//カメラスクロール
		if( ChkPadActive() && !ChkGameOverAll() )
		{
			float Val = -GetPlayerCenterX();
			
			if( m_ScrollPos.x > Val )
			{
				m_ScrollPos.x--;

				if( m_ScrollPos.x < -( StageRoot.MapW - ScrW ) * 0.5f )
				{
					m_ScrollPos.x = -( StageRoot.MapW - ScrW ) * 0.5f;
				}
			}
			
			if( m_ScrollPos.x < Val )
			{
				m_ScrollPos.x++;
				
				if( m_ScrollPos.x > ( StageRoot.MapW - ScrW ) * 0.5f)
				{
					m_ScrollPos.x = ( StageRoot.MapW - ScrW ) * 0.5f;
				}
			}
		}
		
		MeshRenderer _Renderer = _RenderMesh.GetComponent<MeshRenderer>();
		
		// Each mode sets the internal render size and the displayed width. The 1_15 modes widen
		// the display by 9/8 using integer maths: 256*9/8 = 288 and 342*9/8 = 384. ACWide1_15 uses
		// 480 directly.
		switch( mode )
		{
		case Mode.Org:
			ScrW = 256;
			ScrH = 216;
			DspW = 256;
			break;
		case Mode.Org1_15:
			ScrW = 256;
			ScrH = 216;
			DspW = 256*9/8;
			break;
		case Mode.Wide:
			ScrW = 342;
			ScrH = 216;
			DspW = 342;
			break;
		case Mode.Wide1_15:
			ScrW = 342;
			ScrH = 216;
			DspW = 342*9/8;
			break;
		case Mode.ACWide:
			ScrW = 426;
			ScrH = 270;
			DspW = 426;
			break;
		case Mode.ACWide1_15:
			ScrW = 426;
			ScrH = 270;
			DspW = 480;
			break;
		}
		
		Camera _Camera;
		
		_Camera = m_MainCam;
		
		// ScrH/2 is integer division: 216 gives 108 and 270 gives 135.
		_Camera.orthographicSize = ScrH/2;
		
		_RenderMesh.transform.localScale = new Vector3( DspW, ScrH, 0f );
		// The render texture is treated as 426x270, and the scale and offset crop a centred ScrW x
		// ScrH window from it. For Org, the width scale is 256/426 ≈ 0.601 and the x offset is
		// 0.5*170/426 ≈ 0.200.
		_Renderer.material.mainTextureScale = new Vector2( (float)ScrW/426.0f, (float)ScrH/270.0f );
		_Renderer.material.mainTextureOffset = new Vector2( 0.5f*(426.0f-ScrW)/426.0f, 0.5f*(270.0f-ScrH)/270.0f );
	}

	/// <summary>
	/// Breaks background cells at a world position through the first background and returns its
	/// result. It returns 0 when there is no instance or no background.
	/// </summary>
	public static int BGBreak( Vector3 WorldPos, wgObjPlayer Player )
	{
		if( !_GameMain ){ return 0; }
		if( _GameMain._BGArray == null ){ return 0; }
		if( _GameMain._BGArray.Length == 0 ){ return 0; }
		
		return( _GameMain._BGArray[ 0 ].BreakCell( WorldPos, Player, true, false ) );
	}
	
	public static void InitRandom()
	{
        m_Random = new System.Random(0);
	}
	
	/// <summary>
	/// Low 16 bits of the next draw, from 0 to 65535.
	/// </summary>
	public static int GetRandom()
	{
		return ((m_Random.Next()) & 0xFFFF);
	}
	
	/// <summary>
	/// Truncates GetRandomF, giving 0 to Val-1 for a positive Val.
	/// </summary>
	public static int GetRandom(int Val)
	{
		return (int)GetRandomF( Val );
	}
	
	/// <summary>
	/// Scales a 16-bit draw by Val/65536, so the result lies in [0, Val). Multiplying by the float
	/// Val makes the division a floating-point one.
	/// </summary>
	public static float GetRandomF( float Val = 1 )
	{
		return ( Val * ( m_Random.Next() & 0xFFFF ) / (0xFFFF+1) );
	}

	/// <summary>
	/// Divides the 16-bit draw by 65535, maps it to -1..1 inclusive and scales it by Val. Every
	/// call consumes one draw, even when Val is 0.
	/// </summary>
	public static float GetRandomFPM( float Val = 1 )
	{
		return ( Val * ( ( ( m_Random.Next() & 0xFFFF ) / (float)0xFFFF ) * 2.0f - 1.0f ) );
	}

    /// <summary>
    /// Rebuilds m_Players, in crawl order, from every wgObjPlayer found in the BackPly process
    /// list.
    /// </summary>
    private void InitPlayers()
    {
        List<wgObjPlayer> _PlList = new List<wgObjPlayer>();

        wgObjSys.CrawObject(wgObjSys.PROCESS_MOVE.BackPly, delegate (wgObjBase wgObj, object Data) {
            // キャラクタ取得
            wgObjPlayer work = wgObj as wgObjPlayer;
            
            if (work == null) { return false; }

            _PlList.Add(work);

            return false;
        }, null);

        m_Players = new wgObjPlayer[_PlList.Count];
        
        for (int i = 0; i < _PlList.Count; ++i)
        {
            m_Players[i] = _PlList[i];
        }
    }

    /// <summary>
    /// Midpoint between the leftmost and rightmost players who are not game over; players at -40
    /// and 120 give 40. When none are left, float.MaxValue and float.MinValue cancel out and the
    /// result is 0.
    /// </summary>
    public float GetPlayerCenterX()
    {
        if (!_GameMain)
        {
            return 0.0f;
        }

        float LxMin = float.MaxValue;
        float LxMax = float.MinValue;

        for (int i = 0; i < m_Players.Length; i++)
        {
            if (!m_Players[i].PlayerInfo().isGameOver)
            {
                if (LxMin > m_Players[i].transform.position.x)
                {
                    LxMin = m_Players[i].transform.position.x;
                }
                if (LxMax < m_Players[i].transform.position.x)
                {
                    LxMax = m_Players[i].transform.position.x;
                }
            }
        }

        return ((LxMin + LxMax) * 0.5f);
    }

    public static BarBase GetBarBase()
	{
		if( !_GameMain ){ return null; }
		
		return( _GameMain.m_BarBase );
	}
	
	public static int GetPlayerNum()
	{
		if( !_GameMain ){ return 0; }
		
		return( _GameMain.m_Players.Length  );
	}

	/// <summary>
	/// Index is not range-checked and must be below GetPlayerNum.
	/// </summary>
	public static wgObjPlayer GetPlayer( int Index )
	{
		if( !_GameMain ){ return null; }
		
		return( _GameMain.m_Players[ Index ] );
	}
	
	public static wgObjPlayer GetRandPlayer()
	{
		if( !_GameMain ){ return null; }
		
		return( _GameMain._GetRandPlayer() );
	}
	
	/// <summary>
	/// Walks all players cyclically from a random offset. Each player who is neither game over nor
	/// dead overwrites Ret, so the last eligible player in that rotated order wins; for three
	/// players with offset 1 the order is 1, 2, 0. If every player is dead, a second pass ignores
	/// Dead but still skips game over. The result is null when every player is game over.
	/// </summary>
	private wgObjPlayer _GetRandPlayer()
	{
		int Ofs = (int)GetRandomF( GetPlayerNum() );
		
		wgObjPlayer Ret = null;

		for( int i = 0; i < GetPlayerNum(); i++ )
		{
			wgObjPlayer Work = GetPlayer( ( i + Ofs ) % GetPlayerNum() );
			if( Work.PlayerInfo().isGameOver ){ continue; }
			if( Work.ChkFlag( wgObjPlayer.Flag.Dead ) ){ continue; }
			
			Ret = Work;
		}
		
		if( Ret == null )
		{
			for( int i = 0; i < GetPlayerNum(); i++ )
			{
				wgObjPlayer Work = GetPlayer( ( i + Ofs ) % GetPlayerNum() );
				if( Work.PlayerInfo().isGameOver ){ continue; }
				
				Ret = Work;
			}
		}
		
		return( Ret );
	}

	/// <summary>
	/// Picks the player whose x is closest to myPos.x, jittered by a fresh offset in [-RandOfs,
	/// RandOfs] for each player. A draw from the shared generator is consumed for each player who
	/// is not game over, even when RandOfs is 0. On a tie the earlier player is kept; the result is
	/// null when all players are game over.
	/// </summary>
	public static wgObjPlayer GetNearPlayerX( Vector3 myPos, float RandOfs = 0 )
	{
		if( !_GameMain ){ return null; }
		
		wgObjPlayer	Ret = null;
		float		Diff = float.MaxValue;

		for( int i = 0; i < GetPlayerNum(); i++ )
		{
			wgObjPlayer Pl = GetPlayer( i );
			if( Pl.PlayerInfo().isGameOver ){ continue; }
			
			float Check = Mathf.Abs( Pl.transform.position.x - ( myPos.x + GetRandomFPM( RandOfs ) ) );
			
			if( Diff > Check )
			{
				Diff = Check;
				Ret = Pl;
			}
		}
		
		return( Ret );
	}
	
	/// <summary>
	/// Same nearest-x search over the cursors of players who are not game over, without jitter.
	/// </summary>
	public static wgObjCursor GetNearCursorX( Transform trns )
	{
		if( !_GameMain ){ return null; }
		
		wgObjCursor	Ret = null;
		float		Diff = float.MaxValue;

		for( int i = 0; i < GetPlayerNum(); i++ )
		{
			wgObjPlayer Pl = GetPlayer( i );
			if( Pl.PlayerInfo().isGameOver ){ continue; }
			
			wgObjCursor Check = Pl.m_ObjCurosr;
			
			float LDiff = Mathf.Abs( Check.transform.position.x - trns.position.x );
			
			if( Diff > LDiff )
			{
				Diff = LDiff;
				Ret = Check;
			}
		}
		
		return( Ret );
	}

	public static void AllPlLookOut()
	{
		if( !_GameMain ){ return; }
		
		_GameMain._AllPlLookOut();
	}
	
	private void _AllPlLookOut()
	{
		for( int i = 0; i < m_Players.Length; i++ )
		{
			m_Players[i].LookOut();
		}
	}

	/// <summary>
	/// Only acts when the clear type is Time. While the timer is above 0, it is reduced by Spd,
	/// clamped at 0 and passed to the bar. If isFlash is set, the bar's timer also flashes with a
	/// value of 8.
	/// </summary>
	public static void DecGameTimer( float Spd = 1.0f, bool isFlash = true )
	{
		if( !_GameMain ){ return; }
		if( _GameMain.m_StageClearType != STAGE_CLEAR_TYPE.Time ){ return; }
		
		_GameMain._DecGameTimer( Spd, isFlash );
	}

	private void _DecGameTimer( float Spd = 1.0f, bool isFlash = true )
	{
		if( m_GameTimer > 0.0f )
		{
			m_GameTimer -= Spd;
			if( m_GameTimer < 0.0f )
			{
				m_GameTimer = 0.0f;
			}
			
			m_BarBase.SetTimer( m_GameTimer );
			
			if( isFlash )
			{
				m_BarBase.FlashTimer( 8 );
			}
		}
		else
		{
			m_GameTimer = 0.0f;
		}
	}
	
	public static float GetGameTimer()
	{
		if( !_GameMain ){ return 0.0f; }
		
		return( _GameMain.m_GameTimer );
	}

	public static void SetGameTimer( float Time )
	{
		if( !_GameMain ){ return; }
		
		_GameMain._SetGameTimer( Time );
	}
	
	private void _SetGameTimer( float Time )
	{
		m_GameTimer = Time;
	}

	public static void EnableGameTimer( bool Val )
	{
		if( !_GameMain ){ return; }
		
		_GameMain.m_GameTimerEnable = Val;
	}

	/// <summary>
	/// Starts at 100 for each instance and is lowered by _Step and by DecGameTimer.
	/// </summary>
	private float m_GameTimer = 100;
	
	public static void EnablePadActive( bool Val )
	{
		if( !_GameMain ){ return; }
		
		_GameMain.m_PadActive = Val;
	}
	
	public static bool ChkPadActive()
	{
		if( !_GameMain ){ return false; }
		
		return _GameMain.m_PadActive;
	}

	/// <summary>
	/// Advances m_SceneNum only when an instance exists, then raises the clear flag that _Step
	/// reacts to.
	/// </summary>
	public static void StageClear()
	{
		if( _GameMain )
		{
			_GameMain.m_SceneNum++;
		}
		
		SetStageClear( true );
	}

	public static STAGE_CLEAR_TYPE GetClearType()
	{
		if( !_GameMain ){ return STAGE_CLEAR_TYPE.Time; }
		
		return( _GameMain.m_StageClearType );
	}
	
	public static void SetClearType( STAGE_CLEAR_TYPE Type )
	{
		if( !_GameMain ){ return; }
		
		_GameMain.m_StageClearType = Type;
	}
	
	/// <summary>
	/// Sets the instance's clear flag. Unlike the int overload, it does not touch the per-stage
	/// table or the clear count.
	/// </summary>
	public static void SetStageClear( bool Val )
	{
		if( !_GameMain ){ return; }
		
		_GameMain.m_StageClear = Val;
	}
	
	public static bool ChkStageClear()
	{
		if( !_GameMain ){ return false; }
		
		return( _GameMain.m_StageClear );
	}

	/// <summary>
	/// A negative Spd runs the fade from 1 down to 0 and also starts Common.FadeIn with zero
	/// duration in black. A positive Spd starts at 0 and rises. A Spd of 0 sets the value to 1 with
	/// no movement, so ChkFadeSync is true at once.
	/// </summary>
	public static void SetFadeInOut( int Type, float Spd )
	{
		if( !_GameMain ){ return; }

		if( Spd < 0 )
		{
			Common.FadeIn( 0.0f, Color.black );
		}
		
		_GameMain.m_StageFadeVal = Spd > 0 ? 0.0f : 1.0f;
		_GameMain.m_StageFadeSpd = Spd;
		_GameMain.m_StageFadeType = Type;
	}

	/// <summary>
	/// True once the running fade has stopped, or when there is no instance.
	/// </summary>
	public static bool ChkFadeSync()
	{
		if( !_GameMain ){ return true; }
		
		return _GameMain.m_StageFadeSpd == 0;
	}
	
	public static wgObjCamera GetSubCamera()
	{
		if( !_GameMain ){ return null; }
		
		return _GameMain.m_SubCam;
	}
	
	public static bool isNewEffect
	{
		get
		{
			if( !_GameMain ){ return false; }
			return m_isNewEffect;
		}
	}

	/// <summary>
	/// These three use _GameMain without a null check, so they need an active instance.
	/// </summary>
	public static void StartGameOver()
	{
		_GameMain.m_ObjGameOver.StartGameOver();
	}

	public static void ForceBossClear()
	{
		_GameMain.m_ForceBossClear = true;
	}

	public static bool GetForceBossClearFlag()
	{
		return _GameMain.m_ForceBossClear;
	}

	/// <summary>
	/// Counts the flash down one frame per step and sets the shader scale to the remaining
	/// fraction, so a 10-frame flash gives 0.9, 0.8 ... 0. A zero-frame flash never enters this
	/// branch, so the division never sees zero.
	/// </summary>
	void UpdateScreenFlash()
	{
		if( m_ScreenFlashCount > 0 )
		{
			m_ScreenFlashCount--;
		
			float Spd = (float)m_ScreenFlashCount / m_ScreenFlashFrame;
			
			m_ScreenFlash.material.SetFloat( "_ColorScale", Spd );
		}
	}

	public static void SetScreenFlash( int Frame, Color col )
	{
		if( !_GameMain ){ return; }
		
		_GameMain._SetScreenFlash( Frame, col );
	}
	
	/// <summary>
	/// Sets the colour and restarts the countdown. The scale of 0 written here is replaced at the
	/// next UpdateScreenFlash.
	/// </summary>
	public void _SetScreenFlash( int Frame, Color col )
	{
		m_ScreenFlash.material.SetColor ( "_Color", col );
		m_ScreenFlash.material.SetFloat( "_ColorScale", 0 );
		
		m_ScreenFlashFrame = Frame;
		m_ScreenFlashCount = Frame;
	}
	
	public static int GetGameRank()
	{
		if( !_GameMain ){ return 0; }
		
		return _GameMain.m_GameRank;
	}
	
	public static int GetUserCount()
	{
		if( !_GameMain ){ return 0; }
		
		return _GameMain.m_UserCount;
	}

	public static void SetQuake( int Frame )
	{
		if( !_GameMain ){ return; }
		
		_GameMain._SetQuake( Frame );
	}
	
	/// <summary>
	/// Keeps the longer of the running and requested quake, so a shorter request never cuts a quake
	/// short.
	/// </summary>
	private void _SetQuake( int Frame )
	{
		if( m_QuakeTime < Frame )
		{
			m_QuakeTime = Frame;
		}
	}
	
	/// <summary>
	/// Each step takes one frame off and reads the table at the new count's low five bits. A
	/// 5-frame quake gives offsets 3, 0, 1, 2, 1 and then 0. The sub camera receives a value every
	/// step, which is 0 when no quake is running.
	/// </summary>
	void UpdateQuake()
	{
		float Y = 0;

		if( m_QuakeTime > 0 )
		{
			m_QuakeTime--;
			
			Y = QuakeTbl[ m_QuakeTime & 31 ];
		}

		m_SubCam.SetQuakePosY( Y );
	}

	/// <summary>
	/// Debug overlay showing labels and values in two columns, drawn only when GameDebug.Debug is
	/// set. The box is 14 pixels high per line, plus one extra line.
	/// </summary>
	public void OnGUI()
	{
		if( !GameDebug.Debug )
		{
			return;
		}
		
		System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
		System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
		int lineNum = 0;
		
		sb1.Append( "Scene:\n" );			sb2.Append( m_SceneNum + "\n" );			lineNum++;
		sb1.Append( "StartPlayerNum:\n" );	sb2.Append( m_StartPlayerNum + "\n" );		lineNum++;
		sb1.Append( "GameDifficulty:\n" );	sb2.Append( m_GameDifficulty + "\n" );		lineNum++;
		sb1.Append( "GameRank:\n" );		sb2.Append( m_GameRank + "\n" );			lineNum++;
		sb1.Append( "PlayUserNum:\n" );		sb2.Append( m_UserCount + "\n" );			lineNum++;
		sb1.Append( "PlayObjNum:\n" );		sb2.Append( GetPlayerNum() + "\n" );		lineNum++;
		sb1.Append( "ItemCount:\n" );		sb2.Append( wgObjEnemy.m_ItemCount + "\n" );lineNum++;
		sb1.Append( "BossCount:\n" );		sb2.Append( m_BossCount + "\n" );			lineNum++;
		sb1.Append( "ClearCount:\n" );		sb2.Append( m_ClearCount + "\n" );			lineNum++;
		sb1.Append( "StageClearCount:\n" );	sb2.Append( m_StageClearCount + "\n" );		lineNum++;
		sb1.Append( "ClearType:\n" );		sb2.Append( ( m_StageClearType == STAGE_CLEAR_TYPE.Time ) ? "Time\n" : "Boss\n" );		lineNum++;

		int LebelPosX = 330;
		int LebelWidth = 160;
		
		int LebelHeight = 14 * ( lineNum + 1 );
		
		GUI.Box(        new Rect( LebelPosX-5, 5, LebelWidth, LebelHeight ), string.Empty );
		GUI.Label(      new Rect( LebelPosX,   5, LebelWidth, LebelHeight ), sb1.ToString() );
		GUI.Label(      new Rect( LebelPosX+120,   5, LebelWidth, LebelHeight ), sb2.ToString() );
	}
	
	/// <summary>
	/// Deals 1000 damage to every enemy in the Object process that lacks the Clear attribute.
	/// </summary>
	public void AllClearEnemy()
	{
		wgObjSys.CrawObject( wgObjSys.PROCESS_MOVE.Object, delegate( wgObjBase wgObj, object Data )
		{
			wgObjEnemy Work = wgObj as wgObjEnemy;
			if( Work == null ){ return false; }
			
			if( Work.ChkAtb( wgObjCharacter.AtbBit.Clear ) ){ return false; }
			
			Work.SetDamage(null, 1000, wgObjCharacter.AtbBit.Init, 1 );

			return false;
		}, null );
	}
		
	/// <summary>
	/// Applies death to every enemy shot that lacks the Shot attribute.
	/// </summary>
	public void AllClearEnShot()
	{
		wgObjSys.CrawObject( wgObjSys.PROCESS_MOVE.EnShot, delegate( wgObjBase wgObj, object Data )
		{
			wgObjEnShot Work = wgObj as wgObjEnShot;
			if( Work == null ){ return false; }
			
			if( Work.ChkAtb( wgObjCharacter.AtbBit.Shot ) ){ return false; }
			
			Work.ApplyDead();

			return false;
		}, null );
	}
	
	/// <summary>
	/// Four scratch values created in _Init. The accessors check neither the index nor the
	/// instance.
	/// </summary>
	private int[] m_StageWork;
	
	public static int GetStageWork( int Index )
	{
		return _GameMain.m_StageWork[ Index ];
	}

	public static void SetStageWork( int Index, int Val )
	{
		_GameMain.m_StageWork[ Index ] = Val;
	}

	public static GameObject GetPrefab( string PrefabName )
	{
		if( !_GameMain ){ return null; }
		if( !_GameMain.m_PrefabCollect ){ return null; }
		
		return( _GameMain.m_PrefabCollect.GetPrefab( PrefabName ) );
	}

	public static Material GetMaterial( int Index )
	{
		if( !_GameMain ){ return null; }
		if( !_GameMain.m_MaterialCollection ){ return null; }
		
		// Index is not range-checked against the material array.
		return( _GameMain.m_MaterialCollection.m_MaterialArray[ Index ] );
	}
	
	public static SFCGSpriteArray GetSprite( int Index )
	{
		if( !_GameMain ){ return null; }
		if( !_GameMain.m_SpriteCollection ){ return null; }
		
		return( _GameMain.m_SpriteCollection.m_SpriteArray[ Index ] );
	}

	/// <summary>
	/// High-score record filled by EntryScore, which copies the clear order and the four slots'
	/// characters and colours into it.
	/// </summary>
	[Serializable]
	public class ScoreEntry
	{
		public bool			m_Registrable;
		public int			m_Score;
		public int			m_ClearCount;
		public int			m_SingleDifficulty;
		public int			m_MultiPlayerNum;
		public int[]		m_ClearOrder = new int[6];
		public ChrIndex[]	m_Character = new ChrIndex[4];
		public int[]		m_CharacterCol = new int[4];
		public int[]		m_Ranks = new int[2];
		public ulong[]		m_RecordDates = new ulong[2];
	}
	
	public enum STAGE_CLEAR_TYPE
	{
		Time,
		Boss,
	}
	
	public enum DISP_PRI
	{
		Score = -40,
		GetItem = -30,
		Bomber = -25,
		
		EnShotCursor = -20,		
		EnShotLand = -10,
		
		Player = 0,
		PlDrone = 2,
		PlMuzzle = 10,
		Strike = 20,
		PlShot = 28,		
		PlCursor = 30,
		
		ScoreChip = 32,
		Item = 34,
		PlShotLand = 36,
		ItemCarrier = 38,
		EnShot = 40,
		
		StrikeDead = 45,
		EnNear = 50,
		Shadow = 55,

		BGAFront = 75,
		BGA = 100,
		BGABack = 125,		
		
		BGBFront = 175,
		BGB = 200,
		BGBBack = 225,		
	}

	/// <summary>
	/// Chosen in the inspector. _PriStep maps each mode to render and display sizes every step.
	/// </summary>
	public enum Mode
	{
		Org,
		Org1_15,
		Wide,
		Wide1_15,
		ACWide,
		ACWide1_15,
	}

	public enum TrophyIndex
	{
		St1Boss,
		St2Boss,
		St3Boss,
		St4Boss,
		St5Boss,
		St6Boss,
		St7Boss,
		St8Boss,
		NoContinueEasy,
		NoContinueAllEasy,
		NoContinueNormal,
		NoContinueAllNormal,
		NoContinueHard,
		NoContinueAllHard,
		ColorCompClint,
		ColorCompAnnie,
		ColorCompDoris,
		ColorCompBullet,
	}

	//-----------------------------------------------
	// ゲーム用に使用するパラメータ
	//-----------------------------------------------

	public enum ChrIndex
	{
		/// <summary>
		/// Non (0) marks an empty slot. Each other value is one more than its index in the player
		/// prefab table.
		/// </summary>
		Non,
		Clint,
		Annie,
		Dolis,
		Bullet,
	}

	/// <summary>
	/// Per-slot state kept in the static m_PlayerInfo array. Score and stock are held as
	/// ScrambleInt.
	/// </summary>
	public class PlayerInfo {
		public ChrIndex m_ChrIndex = ChrIndex.Non;
		public int m_Color;
		public ScrambleInt m_Score = new ScrambleInt(0);
		public int m_ScoreBackUp;
		public ScrambleInt m_Zanki = new ScrambleInt(2);
		public int m_Bomb = 3;
		public float m_GatlingVal;
		public bool isGatlingMode;
		public wgObjPlayer.GunType m_GunType;
		public int m_Bullet;
		public bool isGameOver;

		/// <summary>
		/// Besides the slot's own gatling value, this also resets the shared stage table, the
		/// stage-select angle and the enemy item count, so calling it for each of the four slots
		/// repeats that work.
		/// </summary>
		public void InitGame()
		{
			StageSelect.m_CylinderAgl = 0.0f;
			m_GatlingVal = 0.0f;
			wgObjEnemy.m_ItemCount = 0;

			for( int i=0; i<isStageClear.Length; i++ )
			{
				isStageClear[ i ] = false;
			}
		}
		
		public void InitContine()
		{
			m_Score = new ScrambleInt( 0 );
			m_ScoreBackUp = 0;
			isGameOver = false;
			// Stock is 4 on difficulty 0 and 2 on any other difficulty.
			m_Zanki = new ScrambleInt(GameMain.m_GameDifficulty == 0 ? 4 : 2);
			m_Bomb = 3;
			wgObjEnemy.m_ItemCount = 0;
		}
		
		public void InitStage()
		{
			m_GunType = wgObjPlayer.GunType.Normal;
			m_Bullet = 0;
		}

		public void InitArea()
		{
			// Leaving an area in gatling mode halves the gatling value; the mode always ends here.
			if( isGatlingMode )
			{
				m_GatlingVal *= 0.5f;
			}
			isGatlingMode = false;
		}
		
		public void InitRestart()
		{
		}
		
		/// <summary>
		/// Returns true only when no stock is left, which also marks the player game over.
		/// Otherwise it spends one stock and returns false.
		/// </summary>
		public bool DecZanki()
		{
			if( (int)m_Zanki > 0 )
			{
				m_Zanki--;
				return false;
			}
			else
			{
				isGameOver = true;
				return true;
			}
		}
		
		/// <summary>
		/// Returns true when a bomb was spent and false when none were left.
		/// </summary>
		public bool DecBomber()
		{
			if( m_Bomb > 0 )
			{
				m_Bomb--;
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	//-----------------------------------------------
	// ゲームフラグ初期化
	//-----------------------------------------------
	public static void InitGame()
	{
		// Each reset level calls the next: InitGame runs InitContine, which runs InitStage, which
		// runs InitArea, so a new game resets everything down to area level. The sound bank and
		// effect style are read from save data here.
		isInGame = true;
		
		m_isContinue = false;
		
		m_isEnding = false;
		
		m_StageClearCount = 0;
		
		for( int i = 0; i < 4; i++ )
		{
			GetPlayerInfo( i ).InitGame();
		}

		SoundManager.SetSoundBankNo( Common.m_SaveData.m_OldSound ? 1 : 0 );

		m_isNewEffect = !Common.m_SaveData.m_OldEffect;
		
		InitContine();
	}
	
	//-----------------------------------------------
	// ゲームフラグ初期化(コンティニュー毎)
	//-----------------------------------------------
	public static void InitContine()
	{
		m_TotalScore = new ScrambleInt();
		m_TotalScoreBackUp = 0;
		// Shared stock depends on the start player count: 2 for zero or one player, then 3, 4 and
		// 5 for two to four players.
		m_TotalPlayerStock = new ScrambleInt(2);

		if( m_StartPlayerNum == 2 )
		{
			m_TotalPlayerStock = new ScrambleInt(3);
		}
		if( m_StartPlayerNum == 3 )
		{
			m_TotalPlayerStock = new ScrambleInt(4);
		}
		if( m_StartPlayerNum == 4 )
		{
			m_TotalPlayerStock = new ScrambleInt(5);
		}

		for( int i = 0; i < 4; i++ )
		{
			GetPlayerInfo( i ).InitContine();
		}
		
		InitStage();
	}

	//-----------------------------------------------
	// ゲームフラグ初期化(ステージ毎)
	//-----------------------------------------------
	public static void InitStage()
	{
		isTitleDemo = false;

		m_StageItemBonus = 0;

		m_isNoMiss = true;
		
		for( int i = 0; i < 4; i++ )
		{
			GetPlayerInfo( i ).InitStage();
		}
		
		m_StartSceneNum = 0;
		InitArea();
	}
	
	//-----------------------------------------------
	// ゲームフラグ初期化(エリア毎)
	//-----------------------------------------------
	public static void InitArea()
	{
		// Reseeding here means every area's random sequence starts from the same seed.
		InitRandom();

		isGameOver = false;
		
		for( int i = 0; i < 4; i++ )
		{
			GetPlayerInfo( i ).InitArea();
		}
	}
	
	//-----------------------------------------------
	// プレイヤーの全ゲームオーバー判定を得る
	//-----------------------------------------------
	public static bool ChkGameOverAll()
	{
		// Empty slots are skipped, so with no filled slot the result is true. A true result is
		// cached until InitArea.
		if( isGameOver ){ return true; }
		
		for( int i = 0; i < 4; i++ )
		{
			if( GetPlayerInfo( i ).m_ChrIndex == ChrIndex.Non ){ continue; }
			if( GetPlayerInfo( i ).isGameOver == false ){ return false; }
		}
		
		isGameOver = true;
		
		return true;
	}
	
	//-----------------------------------------------
	// プレイヤー情報取得
	//-----------------------------------------------
	public static PlayerInfo	GetPlayerInfo( int Index )
	{
		// Creates the slot on first use; Index must be 0 to 3.
		if( m_PlayerInfo[ Index ] == null )
		{
			m_PlayerInfo[ Index ] = new PlayerInfo();
		}
		
		return m_PlayerInfo[ Index ];
	}

	//-----------------------------------------------
	// ステージクリアフラグ設定
	//-----------------------------------------------
	public static void SetStageClear( int StageIndex )
	{
		// Counts a stage only once, however often it is reported.
		if( isStageClear[StageIndex] == false )
		{
			isStageClear[ StageIndex ] = true;
		
			m_StageClearCount++;
		}
	}

	//-----------------------------------------------
	// ハイスコアエントリー
	//-----------------------------------------------
	public static int EntryScore()
	{
		// Fills the save-data score slot for this run and returns its index, or -1 when there are
		// no start players. For one player the index is difficulty*4 + character - 1, so
		// difficulty 2 with Annie gives 9; for two to four players it is 16 plus players - 2,
		// giving 16 to 18. Single play records slot 0's score, and multiplayer records the total
		// score.
		int entryMode;
		int playerScore;
		
		if( m_StartPlayerNum == 0 )
		{
			return( -1 );
		}
			
		if( m_StartPlayerNum == 1 )
		{
			entryMode = m_GameDifficulty * 4 + ((int)m_PlayerInfo[0].m_ChrIndex - 1);
			playerScore = (int)m_PlayerInfo[0].m_Score;
		}
		else
		{
			entryMode = 4 * 4 + ( m_StartPlayerNum - 2 );
			playerScore = (int)m_TotalScore;
		}
		
		ScoreEntry EntryData = Common.m_SaveData.m_ScoreEntry[ entryMode ];
		
		EntryData.m_Registrable = true;
		EntryData.m_Score = playerScore;

		EntryData.m_ClearCount = m_StageClearCount;
		for( int i = 0; i < m_StageClearOrder.Length; i++ )
		{
			EntryData.m_ClearOrder[ i ] = m_StageClearOrder[ i ];
		}

		for( int i = 0; i < 4; i++ )
		{
			EntryData.m_Character[ i ] = m_PlayerInfo[ i ].m_ChrIndex;
			EntryData.m_CharacterCol[ i ] = m_PlayerInfo[ i ].m_Color;
		}
		EntryData.m_SingleDifficulty = m_GameDifficulty;
		EntryData.m_MultiPlayerNum = m_StartPlayerNum;

		for( int i = 0; i < 2; i++ )
		{
			EntryData.m_Ranks[ i ] = 0;
			EntryData.m_RecordDates[ i ] = 0;
		}

		return entryMode;
	}
	
	public static void AddBossScore( int Val, bool Chk1Up = true )
	{
		// Always adds to slot 0 and to the total. Extra stock is counted in steps of 100000: with
		// a backup of 95000 and a score of 215000, Over = 2 - 0 = 2. The backup only changes when
		// extra stock is given; single play adds it to slot 0's stock, and multiplayer adds it to
		// the shared stock.
		PlayerInfo _PlayerInfo = m_PlayerInfo[0];
		
		_PlayerInfo.m_Score += Val;
		m_TotalScore += Val;

		if( Chk1Up )
		{
			if( m_StartPlayerNum <= 1 )
			{
				int Over = (int)_PlayerInfo.m_Score/100000 - _PlayerInfo.m_ScoreBackUp/100000;
				if( Over > 0 )
				{
					_PlayerInfo.m_Zanki += Over;
					_PlayerInfo.m_ScoreBackUp = (int)_PlayerInfo.m_Score;
					
					SoundManager.StartSound( 49171 );
				}
			}
			else
			{
				int Over = (int)m_TotalScore/100000 - m_TotalScoreBackUp/100000;
				if( Over > 0 )
				{
					m_TotalPlayerStock += Over;
					m_TotalScoreBackUp = (int)m_TotalScore;
					
					SoundManager.StartSound( 49171 );
				}
			}
		}
	}
}
