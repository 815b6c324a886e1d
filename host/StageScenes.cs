// The stage scenes (Stage1_1 ... Stage8_1 and Stage4_2): GameMain with everything it wires, the
// four player prefabs, the bar, the cameras, the background, the game-over and pause objects and
// the generator that runs the stage script from Data/<scene>.json. Art is blank.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	public static readonly string[] StageSceneNames = {
		"Stage1_1", "Stage2_1", "Stage3_1", "Stage4_1", "Stage4_2", "Stage5_1", "Stage6_1", "Stage7_1", "Stage8_1",
	};

	public const int StageGround = -96;
	// The ID the stage scripts count (@gensetif) to know that the stage's enemies are all gone.
	public const int StageEnemyID = 100;
	// A boss gets its own, so a boss stage waits on the boss alone; the clear sweeps the rest.
	public const int StageBossID = 101;
	public const int StageMapW = 512;

	static partial void RegisterStages()
	{
		foreach( string name in StageSceneNames )
		{
			string scene = name;
			EngineHost.RegisterScene( scene, () => BuildStage( scene ) );
		}
	}

	/// <summary>An asset of the Data folder, deserialized as the engine does.</summary>
	public static T LoadDataAsset<T>( string file ) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		string path = Path.Combine( AppContext.BaseDirectory, "Data", file );
		JsonUtility.FromJsonOverwrite( File.ReadAllText( path ), asset );
		return asset;
	}

	static void BuildStage( string scene )
	{
		GameObject root = Obj( "StageRoot" );
		StageRoot stageRoot = Add<StageRoot>( root );
		stageRoot.m_Ground = StageGround;
		stageRoot.m_MapW = StageMapW;

		// Cameras: the main camera shows the render mesh, the sub camera films the stage, the bar
		// camera the status bar.
		GameObject mainCamGo = Obj( "MainCamera" );
		Camera mainCam = Add<Camera>( mainCamGo );
		SFCPixelBloom bloom = Add<SFCPixelBloom>( mainCamGo );
		GameObject renderMesh = Obj( "RenderMesh", mainCamGo );
		Add<MeshRenderer>( renderMesh ).material = Mat();
		GameObject subCamGo = Obj( "SubCamera" );
		Add<Camera>( subCamGo );
		wgObjCamera subCam = Add<wgObjCamera>( subCamGo );
		GameObject flashGo = Obj( "ScreenFlash", subCamGo );
		MeshRenderer flash = Add<MeshRenderer>( flashGo );
		flash.material = Mat();
		Camera barCam = Add<Camera>( Obj( "BarCamera" ) );

		// Background with its breakable cell layer along the ground.
		GameObject bgGo = Obj( "BG", root );
		wgObjBG bg = Add<wgObjBG>( bgGo );
		MeshRenderer bgRenderer = Add<MeshRenderer>( bgGo );
		bgRenderer.material = Mat();
		bg.m_SFCBG = Add<SFCGBGRenderer>( bgGo );
		bg.m_SFCBG.m_Renderer = bgRenderer;
		bg.m_SFCBG.m_LUTTex = Tex();
		bg.m_Cols = StageMapW / bg.m_CellW;
		bg.m_Rows = 4;
		bg.m_Cell = new int[ bg.m_Cols * bg.m_Rows ];
		for( int i = 0; i < bg.m_Cols; i++ ){ bg.m_Cell[ i ] = 3; }

		BarBase bar = BuildBar();
		wgObjGameOver gameOver = BuildGameOver();
		Add<wgObjPause>( Obj( "Pause" ) );

		GameObject gmGo = Obj( "GameMain" );
		Add<PrefavCollection_old>( gmGo );
		GameMain gm = Add<GameMain>( gmGo );
		gm.m_PlayerPrefabClint = PlayerPrefab( "PlayerClint", GameMain.ChrIndex.Clint );
		gm.m_PlayerPrefabAnnie = PlayerPrefab( "PlayerAnnie", GameMain.ChrIndex.Annie );
		gm.m_PlayerPrefabDolis = PlayerPrefab( "PlayerDolis", GameMain.ChrIndex.Dolis );
		gm.m_PlayerPrefabBullet = PlayerPrefab( "PlayerBullet", GameMain.ChrIndex.Bullet );
		gm.m_MainCam = mainCam;
		gm.m_SubCam = subCam;
		gm.m_BarCam = barCam;
		gm.m_ObjGameOver = gameOver;
		gm.m_ScreenFlash = flash;
		gm.m_SFCPixelBloom = bloom;
		gm._RenderMesh = renderMesh;
		gm.m_BarBase = bar;
		gm._BGArray = new wgObjBG[]{ bg };
		gm.m_ReplayData = new ReplayData[4];
		for( int i = 0; i < 4; i++ ){ gm.m_ReplayData[ i ] = LoadDataAsset<ReplayData>( "Replay" + ( i + 1 ) + ".json" ); }
		gm._RenderTexture = new RenderTexture( 256, 216, 0 );
		gm._RenderTextureWide = new RenderTexture( 342, 216, 0 );
		gm._RenderTextureAC = new RenderTexture( 426, 270, 0 );
		gm.mode = GameMain.Mode.ACWide;
		gm.m_DebugPlayerChr = GameMain.ChrIndex.Clint;
		gm.m_Players = new wgObjPlayer[0];

		PrefabCollect pc = ScriptableObject.CreateInstance<PrefabCollect>();
		pc.m_Prefabs = new GameObject[]{ PlShotPrefab() };
		AddObjectPrefabs( pc );
		TagStageEnemies( pc );
		gm.m_PrefabCollect = pc;

		GameObject genGo = Obj( "Gen", root );
		wgObjGen gen = Add<wgObjGen>( genGo );
		gen.m_AnmData = LoadDataAsset<AnmIntArray>( scene + ".json" );
		gen.m_AnmTblNum = 1;
	}

	/// <summary>
	/// Enemies that the stage clear sweep removes (no Clear mark, not a shot) and that carry no ID
	/// of their own get the one the stage scripts count.
	/// </summary>
	static void TagStageEnemies( PrefabCollect pc )
	{
		foreach( GameObject go in pc.m_Prefabs )
		{
			wgObjEnemy en = go.GetComponent<wgObjEnemy>();
			if( en == null || en is wgObjEnShot || en.m_ID != 0 || en.ChkAtb( wgObjCharacter.AtbBit.Clear ) ){ continue; }
			en.m_ID = en.ChkAtb( wgObjCharacter.AtbBit.Boss ) ? StageBossID : StageEnemyID;
		}
	}

	static GameObject PlayerPrefab( string name, GameMain.ChrIndex chr )
	{
		GameObject go = EngineHost.CreatePrefab( name );
		wgObjPlayerBase pb = go.AddComponent<wgObjPlayerBase>();

		GameObject plGo = PrefabPart( "Player", go );
		wgObjPlayer pl = chr == GameMain.ChrIndex.Dolis ? plGo.AddComponent<wgObjPlayerDoris>() : plGo.AddComponent<wgObjPlayer>();
		pl.m_SpriteRenderer = SpriteRend( plGo );
		pl.m_ChrIndex = chr;
		pb.m_Player = pl;

		GameObject curGo = PrefabPart( "Cursor", go );
		SFCGSpriteRenderer curSpr = SpriteRend( curGo );
		wgObjCursor cur = curGo.AddComponent<wgObjCursor>();
		cur.m_SpriteRenderer = curSpr;
		cur.m_Player = pl;
		cur.m_CursorIndex = SpriteRend( PrefabPart( "Index", curGo ) );
		cur.m_BulletRangeCursor = SpriteRend( PrefabPart( "Range", curGo ) );
		cur.m_DorisSubCnt = PrefabPart( "DorisSub", curGo );
		cur.m_DorisSub = new SFCGSpriteRenderer[ wgObjPlayerDoris.PowMax ];
		for( int i = 0; i < cur.m_DorisSub.Length; i++ ){ cur.m_DorisSub[ i ] = SpriteRend( PrefabPart( "Sub" + i, cur.m_DorisSubCnt ) ); }
		pl.m_ObjCurosr = cur;

		GameObject gatGo = PrefabPart( "Gatling", go );
		gatGo.AddComponent<MeshRenderer>().material = Mat();
		pl.m_ObjGatling = gatGo.AddComponent<wgObjGatling>();
		return go;
	}

	static GameObject PlShotPrefab()
	{
		GameObject go = EngineHost.CreatePrefab( "ObjPlShot" );
		wgObjPlShot shot = go.AddComponent<wgObjPlShot>();
		shot.m_SpriteRenderer = SpriteRend( go );
		return go;
	}

	static GameObject PrefabPart( string name, GameObject parent )
	{
		GameObject go = EngineHost.CreatePrefab( name );
		go.transform.parent = parent.transform;
		return go;
	}

	static SFCGSpriteRenderer SpriteRend( GameObject go )
	{
		MeshRenderer mr = go.AddComponent<MeshRenderer>();
		mr.material = Mat();
		SFCGSpriteRenderer sr = go.AddComponent<SFCGSpriteRenderer>();
		sr.m_Renderer = mr;
		return sr;
	}

	// The bar: the timer in the middle and one part per player along the top. Each part's world
	// position is its offset from the sub camera, where the items fly.
	static BarBase BuildBar()
	{
		GameObject go = Obj( "Bar" );
		BarBase bar = Add<BarBase>( go );
		bar.m_TimerText = Add<SFCGAsciiRenderer>( Obj( "Timer", go ) );
		GameObject fade = Obj( "Fade", go );
		bar.m_Fade = Add<MeshRenderer>( fade );
		bar.m_Fade.material = Mat();
		for( int i = 0; i < 4; i++ )
		{
			GameObject p = Obj( "BarPlayer" + ( i + 1 ), go );
			p.transform.position = new Vector3( -160 + i * 106, 120, 0 );
			BarPlayer bp = Add<BarPlayer>( p );
			bp.m_PlIndex = i;
			bp.m_ScoreText = Add<SFCGAsciiRenderer>( Obj( "Score", p ) );
			bp.m_StockText = Add<SFCGAsciiRenderer>( Obj( "Stock", p ) );
			bp.m_BombText = Add<SFCGAsciiRenderer>( Obj( "Bomb", p ) );
			bp.m_BulletText = Add<SFCGAsciiRenderer>( Obj( "Bullet", p ) );
			bp.m_FaceSprite = Add<SFCGSpriteRenderer>( Obj( "Face", p ) );
			bp.m_GunSprite = Add<SFCGSpriteRenderer>( Obj( "Gun", p ) );
			bp.m_GatlingGauge = Obj( "Gatling", p ).transform;
			bar.m_BarPlayer[ i ] = bp;
		}
		return bar;
	}

	static wgObjGameOver BuildGameOver()
	{
		GameObject go = Obj( "GameOver" );
		wgObjGameOver over = Add<wgObjGameOver>( go );
		over.m_Window = Obj( "Window", go );
		over.m_CountText = Add<SFCGAsciiRenderer>( Obj( "Count", over.m_Window ) );
		over.m_SelectText = Add<SFCGAsciiRenderer>( Obj( "Select", over.m_Window ) );
		over.m_Window.SetActive( false );
		return over;
	}
}
