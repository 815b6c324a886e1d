/*
 * Builds each front-end scene in code and registers each builder with EngineHost under a scene
 * name. The Front* helpers each create one child object holding a renderer or UI component and
 * return that component. The scene builders then store those components in the fields of the
 * scene's main script. Common reads the localisation table from disk through LoadLocalizeTable,
 * while Ranking and CutInOpDemo use their own per-part helpers. No builder keeps static state, so
 * each call makes a fresh set of objects.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The front-end scenes: boot logos, the shared Common layer, title, player selects, stage select,
// ranking, the attract cut-in, the end-of-run screens and the two developer test scenes. Each
// builder makes what the scene file would hold: the objects, their components and the inspector
// values the scripts read. Art references get blank placeholders.
public static partial class Scenes
{
	/// <summary>The localisation table asset, next to the program as Data/LocalizeStrArray.json.</summary>
	public const string LocalizeTableFile = "LocalizeStrArray.json";

	/// <summary>
	/// The first argument of each call is the key EngineHost stores the builder under, so it must
	/// match the name used when the scene is loaded.
	/// </summary>
	static partial void RegisterFront()
	{
		EngineHost.RegisterScene( "MakerLogo", BuildMakerLogo );
		EngineHost.RegisterScene( "Common", BuildCommon );
		EngineHost.RegisterScene( "Title", BuildTitle );
		EngineHost.RegisterScene( "PlayerSelectSingle", BuildPlayerSelectSingle );
		EngineHost.RegisterScene( "PlayerSelectMulti", BuildPlayerSelectMulti );
		EngineHost.RegisterScene( "StageSelect", BuildStageSelect );
		EngineHost.RegisterScene( "Ranking", BuildRanking );
		EngineHost.RegisterScene( "CutInOpDemo", BuildCutInOpDemo );
		EngineHost.RegisterScene( "Unlock", BuildUnlock );
		EngineHost.RegisterScene( "ThankYouForPlaying", BuildThankYouForPlaying );
		// The two test scenes need no helper: each is one object named after its script, with that
		// script added.
		EngineHost.RegisterScene( "SoundManagerInitializeTest_Menu", () => Add<SoundManagerInitializeTest_Menu>( Obj( "SoundManagerInitializeTest_Menu" ) ) );
		EngineHost.RegisterScene( "TrophyTest_Menu", () => Add<TrophyTest_Menu>( Obj( "TrophyTest_Menu" ) ) );
	}

	//---------------------------------------------------------
	// placeholders shared by the front scenes
	//---------------------------------------------------------
	static SFCGSpriteRenderer FrontSfcg( string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f )
	{
		// Positions are local to the parent, so the offsets the builders pass are relative to
		// their group object. z defaults to 0, and callers raise or lower it to stack sprites that
		// share a place.
		GameObject go = Obj( name, parent );
		go.transform.localPosition = new Vector3( x, y, z );
		MeshRenderer mr = Add<MeshRenderer>( go );
		mr.material = Mat();
		SFCGSpriteRenderer spr = Add<SFCGSpriteRenderer>( go );
		// The sprite component is given the MeshRenderer made just above. Callers reach that
		// renderer through m_Renderer, as BuildPlayerSelectMulti does for the player numbers.
		spr.m_Renderer = mr;
		return spr;
	}

	static SFCGAsciiRenderer FrontAscii( string name, GameObject parent )
	{
		// Unlike FrontSfcg, this takes no position and does not link the MeshRenderer to the ascii
		// component. Callers that need a place set localPosition afterwards, as BuildRanking does
		// for the tabs.
		GameObject go = Obj( name, parent );
		Add<MeshRenderer>( go ).material = Mat();
		return Add<SFCGAsciiRenderer>( go );
	}

	static MeshRenderer FrontMesh( string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f )
	{
		// A bare mesh with a placeholder material, for scripts that hold a MeshRenderer itself
		// (logos, card art, backgrounds) rather than a sprite component.
		GameObject go = Obj( name, parent );
		go.transform.localPosition = new Vector3( x, y, z );
		MeshRenderer mr = Add<MeshRenderer>( go );
		mr.material = Mat();
		return mr;
	}

	static Image FrontImage( string name, GameObject parent )
	{
		// Every caller parents these under a Canvas object, either directly or through another
		// image, as Unity UI needs for them to show.
		Image img = Add<Image>( Obj( name, parent ) );
		img.sprite = Spr();
		return img;
	}

	static Text FrontText( string name, GameObject parent )
	{
		// No font or string is set here.
		return Add<Text>( Obj( name, parent ) );
	}

	//---------------------------------------------------------
	// MakerLogo (the first scene)
	//---------------------------------------------------------
	static void BuildMakerLogo()
	{
		// The MakerLogo script sits on the root while the images sit under the Canvas child. The
		// fade panel is created last, so as the last sibling it draws over the logos.
		GameObject root = Obj( "MakerLogo" );
		GameObject canvas = Obj( "Canvas", root );
		Add<Canvas>( canvas );
		MakerLogo logo = Add<MakerLogo>( root );
		logo.m_BackGround = FrontImage( "BackGround", canvas );
		logo.m_MelnotixInc = FrontImage( "Logo1", canvas );
		logo.m_MelnotixLanlevex = FrontImage( "Logo2", canvas );
		logo.m_BelberaProject = FrontImage( "Logo3", canvas );
		logo.m_FadePanel = FrontImage( "FadePanel", canvas );
	}

	//---------------------------------------------------------
	// Common (additive, kept across scenes)
	//---------------------------------------------------------
	/// <summary>
	/// Reads the table the way the engine reads a serialized asset: the fields are overwritten
	/// from the stored data, then the class gets its after-deserialize callback.
	/// </summary>
	public static LocalizeStrArray LoadLocalizeTable()
	{
		// A fresh instance is needed because FromJsonOverwrite only fills an object that already
		// exists. The path is resolved against the program's base directory, so a missing file
		// makes File.ReadAllText throw.
		LocalizeStrArray table = ScriptableObject.CreateInstance<LocalizeStrArray>();
		string path = Path.Combine( AppContext.BaseDirectory, "Data", LocalizeTableFile );
		JsonUtility.FromJsonOverwrite( File.ReadAllText( path ), table );
		// The callback must run after the overwrite, so that it sees the fields already filled
		// from the JSON.
		table.OnAfterDeserialize();
		return table;
	}

	static void BuildCommon()
	{
		// GameMain looks the layer up by this name.
		GameObject root = Obj( "Common" );
		// Each widget below is created and then stored in a field of Common, and the field names
		// are what Common's code reads.
		Common common = Add<Common>( root );
		common.m_MainCamera = Add<Camera>( Obj( "MainCamera", root ) );
		// The game is shown through this camera: it keeps the 960x540 area in view.
		Add<MainCamera>( common.m_MainCamera.gameObject );
		// The table is loaded while the scene is built, so a missing Data file or malformed JSON
		// stops the Common layer from being made.
		common.m_LocalizeStr = LoadLocalizeTable();
		// A mesh quad at the root's origin with a placeholder material.
		common.m_DipsQuad = FrontMesh( "DispQuad", root );

		GameObject canvas = Obj( "Canvas", root );
		Add<Canvas>( canvas );
		common.m_FadePanel = FrontImage( "FadePanel", canvas );
		// The fade panel keeps its object active and only disables its Image. The caption, dialog,
		// button and animation panels below are instead deactivated as whole objects.
		common.m_FadePanel.enabled = false;

		common.m_CaptionPanel = FrontImage( "CaptionPanel", canvas );
		common.m_CaptionPanelText = FrontText( "CaptionText", common.m_CaptionPanel.gameObject );
		// It is deactivated after its text child is attached, so the child is hidden with it.
		common.m_CaptionPanel.gameObject.SetActive( false );

		common.m_DialogPanel = FrontImage( "DialogPanel", canvas );
		common.m_DialogPanelText = FrontText( "DialogText", common.m_DialogPanel.gameObject );
		// The object names say OK and Cancel while the fields say L and R: the left text goes on
		// the OK object and the right text on the Cancel object.
		common.m_DialogPanelLText = FrontText( "DialogOK", common.m_DialogPanel.gameObject );
		common.m_DialogPanelRText = FrontText( "DialogCancel", common.m_DialogPanel.gameObject );
		common.m_DialogPanel.gameObject.SetActive( false );

		// One sprite per Common.ButtonSprite value, in that order.
		common.m_ButtonSprite = Sprs( Enum.GetNames( typeof( Common.ButtonSprite ) ).Length );
		common.m_ButtonPanel = FrontImage( "ButtonPanel", canvas );
		common.m_ButtonPanelL = FrontImage( "ButtonL", common.m_ButtonPanel.gameObject );
		common.m_ButtonPanelLText = FrontText( "Text", common.m_ButtonPanelL.gameObject );
		// Both button halves get children with the same two names, Text and KeyText. They are told
		// apart only by their parent, ButtonL or ButtonR.
		common.m_ButtonPanelLKeyText = FrontText( "KeyText", common.m_ButtonPanelL.gameObject );
		common.m_ButtonPanelR = FrontImage( "ButtonR", common.m_ButtonPanel.gameObject );
		common.m_ButtonPanelRText = FrontText( "Text", common.m_ButtonPanelR.gameObject );
		common.m_ButtonPanelRKeyText = FrontText( "KeyText", common.m_ButtonPanelR.gameObject );
		common.m_ButtonPanel.gameObject.SetActive( false );

		common.m_NetAnmImage = FrontImage( "NetAnm", canvas );
		Add<Animation>( common.m_NetAnmImage.gameObject );
		// Each spinner gets eight placeholder frames and an Animation component, with no clip
		// assigned here.
		common.m_NetAnmSprite = Sprs( 8 );
		common.m_NetAnmImage.gameObject.SetActive( false );
		common.m_SaveAnmImage = FrontImage( "SaveAnm", canvas );
		Add<Animation>( common.m_SaveAnmImage.gameObject );
		common.m_SaveAnmSprite = Sprs( 8 );
		common.m_SaveAnmImage.gameObject.SetActive( false );
	}

	//---------------------------------------------------------
	// Title
	//---------------------------------------------------------
	static void BuildTitle()
	{
		GameObject root = Obj( "Title" );
		Title title = Add<Title>( root );

		GameObject logo = Obj( "Logo", root );
		// The whole logo group is raised 48. The rows inside are placed relative to it, so Wild
		// ends at 48 + 40 = 88 in the root's space.
		logo.transform.localPosition = new Vector3( 0f, 48f, 0f );
		title.m_SpriteWild = FrontSfcg( "Wild", logo, 0f, 40f );
		title.m_SpriteGuns = FrontSfcg( "Guns", logo, 0f, 0f );
		title.m_SpriteReloaded = FrontSfcg( "Reloaded", logo, 0f, -36f );
		// ReloadedBase shares Reloaded's place and differs only in z (1 against 0), and Pink sits
		// at z 2, so these sprites overlap as layers.
		title.m_SpriteReloadedBase = FrontSfcg( "ReloadedBase", logo, 0f, -36f, 1f );
		title.m_SpritePink = FrontSfcg( "Pink", logo, 0f, 0f, 2f );
		GameObject border = Obj( "Border", logo );
		// The border uses Unity's SpriteRenderer rather than the SFCG sprite, and gets no sprite
		// here.
		title.m_SpriteBorder = Add<SpriteRenderer>( border );
		// The Reloaded row slides in from the right and comes to rest at 0.
		title.m_ReloadedCurve = new AnimationCurve( new Keyframe( 0f, 4f ), new Keyframe( 1f, 0f ) );
		title.m_SpriteCopyRight = FrontSfcg( "CopyRight", root, 0f, -120f );

		// The three menus hang under AllMenu, so switching that one object shows or hides all of
		// them together.
		title.m_AllMenu = Obj( "AllMenu", root );
		title.m_MainMenu = Obj( "MainMenu", title.m_AllMenu );
		title.m_SingleMenu = Obj( "SingleMenu", title.m_AllMenu );
		title.m_MultiMenu = Obj( "MultiMenu", title.m_AllMenu );
		// Each panel array takes its length from its name list, and each row sits 16 below the
		// last. Row 0 is at -40, row 1 at -56 and row 3 at -88.
		string[] mainNames = { "Single", "Multi", "Ranking", "Option" };
		title.m_MainPanel = new SFCGSpriteRenderer[mainNames.Length];
		for( int i = 0; i < mainNames.Length; i++ ) {
			title.m_MainPanel[i] = FrontSfcg( mainNames[i], title.m_MainMenu, 0f, -40f - 16f * i );
		}
		// The cursor starts on the first row (-40) at x -64, to the left of the panels. Each
		// sub-menu has its own cursor.
		title.m_MainCursorSpr = FrontSfcg( "Cursor", title.m_MainMenu, -64f, -40f );
		string[] singleNames = { "Easy", "Normal", "Hard" };
		title.m_SinglePanel = new SFCGSpriteRenderer[singleNames.Length];
		for( int i = 0; i < singleNames.Length; i++ ) {
			title.m_SinglePanel[i] = FrontSfcg( singleNames[i], title.m_SingleMenu, 0f, -40f - 16f * i );
		}
		title.m_SingleCursorSpr = FrontSfcg( "Cursor", title.m_SingleMenu, -64f, -40f );
		string[] multiNames = { "2P", "3P", "4P" };
		title.m_MultiPanel = new SFCGSpriteRenderer[multiNames.Length];
		for( int i = 0; i < multiNames.Length; i++ ) {
			title.m_MultiPanel[i] = FrontSfcg( multiNames[i], title.m_MultiMenu, 0f, -40f - 16f * i );
		}
		title.m_MultiCursorSpr = FrontSfcg( "Cursor", title.m_MultiMenu, -64f, -40f );

		// The debug canvas; Title.Start hides it.
		GameObject canvas = Obj( "Canvas", root );
		title.m_Canvas = Add<Canvas>( canvas );
		// Both debug objects are plain children of the canvas, with no components added.
		title.m_DebugPanel = Obj( "DebugPanel", canvas );
		title.m_DebugText = Obj( "DebugText", canvas );
	}

	//---------------------------------------------------------
	// PlayerSelectSingle
	//---------------------------------------------------------
	static void BuildPlayerSelectSingle()
	{
		GameObject root = Obj( "PlayerSelectSingle" );
		PlayerSelectSingle sel = Add<PlayerSelectSingle>( root );
		// The logo sits 104 above the centre, over the row of cards.
		sel.m_Logo = FrontMesh( "Logo", root, 0f, 104f );

		// Card order is the screen's cursor order.
		GameMain.ChrIndex[] chr = { GameMain.ChrIndex.Bullet, GameMain.ChrIndex.Clint, GameMain.ChrIndex.Annie, GameMain.ChrIndex.Dolis };
		sel.m_Player = new PlSelPlayerSingle[chr.Length];
		for( int i = 0; i < chr.Length; i++ ) {
			// Each card object is named after its ChrIndex value through ToString.
			GameObject card = Obj( chr[i].ToString(), root );
			// Cards are 100 apart, starting at -150: Bullet at -150, Clint at -50, Annie at 50 and
			// Dolis at 150.
			card.transform.localPosition = new Vector3( -150f + 100f * i, 0f, 0f );
			PlSelPlayerSingle pl = Add<PlSelPlayerSingle>( card );
			pl.m_ChrIndex = chr[i];
			// Main and Shadow are 8 apart in x and 10 apart in z, so the shadow is shifted
			// sideways and sits at its own depth.
			pl.m_Main = FrontMesh( "Main", card, -4f, 0f, 0f );
			pl.m_Shadow = FrontMesh( "Shadow", card, 4f, 0f, 10f );
			pl.m_ChrName = FrontSfcg( "Name", card, 0f, -72f );
			// The two cursors flank the name at -40 and 40 on its row (-72).
			pl.m_CursorL = FrontSfcg( "CursorL", card, -40f, -72f );
			pl.m_CursorR = FrontSfcg( "CursorR", card, 40f, -72f );
			sel.m_Player[i] = pl;
		}

		// One colour picker below the cards serves the whole screen, unlike the multi screen,
		// where each slot has its own.
		sel.m_Color = Obj( "Color", root );
		sel.m_Color.transform.localPosition = new Vector3( 0f, -96f, 0f );
		sel.m_ColorCol = FrontSfcg( "Col", sel.m_Color, -8f, 0f );
		sel.m_ColorNum = FrontSfcg( "Num", sel.m_Color, 8f, 0f );
	}

	//---------------------------------------------------------
	// PlayerSelectMulti
	//---------------------------------------------------------
	static void BuildPlayerSelectMulti()
	{
		GameObject root = Obj( "PlayerSelectMulti" );
		PlayerSelectMulti sel = Add<PlayerSelectMulti>( root );
		sel.m_Logo = FrontMesh( "Logo", root, 0f, 104f );
		// There are four player slots, spaced with the same -150 + 100 * p as the single screen.
		sel.m_Player = new PlSelPlayerMulti[4];
		sel.m_PlayerNum = new Renderer[4];
		for( int p = 0; p < 4; p++ ) {
			GameObject panel = Obj( "Player" + ( p + 1 ), root );
			panel.transform.localPosition = new Vector3( -150f + 100f * p, 0f, 0f );
			PlSelPlayerMulti pl = Add<PlSelPlayerMulti>( panel );
			// m_Index counts from 0, while the object names count from Player1.
			pl.m_Index = p;
			// The player number stays outside the main object, so an unjoined slot still shows
			// its dimmed number.
			pl.m_PlayerNum = FrontSfcg( "PlayerNum", panel, 0f, 72f );
			// The screen's array holds the same Renderer the slot holds, reached through the
			// m_Renderer that FrontSfcg set.
			sel.m_PlayerNum[p] = pl.m_PlayerNum.m_Renderer;

			pl.m_MainObject = Obj( "Main", panel );
			// One fighter each, in PlayerSelectMulti.ChrIndexTbl order.
			pl.m_Main = new MeshRenderer[4];
			pl.m_Shadow = new MeshRenderer[4];
			pl.m_ChrName = new SFCGSpriteRenderer[4];
			// The loop indexes ChrIndexTbl from 0 to 3, so that table needs at least four entries
			// or an IndexOutOfRangeException is thrown.
			for( int c = 0; c < 4; c++ ) {
				string chr = PlayerSelectMulti.ChrIndexTbl[c].ToString();
				// All four fighters of a slot share one place; they are separate objects under
				// Main.
				pl.m_Main[c] = FrontMesh( chr, pl.m_MainObject, -4f, 0f, 0f );
				pl.m_Shadow[c] = FrontMesh( chr + "Shadow", pl.m_MainObject, 4f, 0f, 10f );
				pl.m_ChrName[c] = FrontSfcg( chr + "Name", pl.m_MainObject, 0f, -72f );
			}
			// The slot's cursors sit at y 0 beside the fighter, not on the name row as on the
			// single screen.
			pl.m_PlayerCurL = FrontSfcg( "CursorL", pl.m_MainObject, -40f, 0f );
			pl.m_PlayerCurR = FrontSfcg( "CursorR", pl.m_MainObject, 40f, 0f );
			pl.m_ColorCol = FrontSfcg( "ColorCol", pl.m_MainObject, -8f, -96f );
			pl.m_ColorNum = FrontSfcg( "ColorNum", pl.m_MainObject, 8f, -96f );
			sel.m_Player[p] = pl;
		}
	}

	//---------------------------------------------------------
	// StageSelect
	//---------------------------------------------------------
	static void BuildStageSelect()
	{
		GameObject root = Obj( "StageSelect" );
		StageSelect sel = Add<StageSelect>( root );

		// The four frames slide out from the centre one after another.
		string[] frameNames = { "CylinderPanel", "BonusPanel", "FacePanel", "TitlePanel" };
		Vector3[] framePos = { new Vector3( -96f, 8f, 10f ), new Vector3( 104f, 40f, 10f ), new Vector3( 104f, -48f, 10f ), new Vector3( 0f, 104f, 10f ) };
		GameObject[] frame = new GameObject[frameNames.Length];
		for( int i = 0; i < frame.Length; i++ ) {
			frame[i] = Obj( frameNames[i], root );
			// Frames are placed by world position, unlike the local offsets used elsewhere in this
			// file.
			frame[i].transform.position = framePos[i];
			Add<MeshRenderer>( frame[i] ).material = Mat();
			// The delay grows by 4 for each frame: 0, 4, 8 and 12 for the Cylinder, Bonus, Face
			// and Title panels.
			Add<StageSelectPanel>( frame[i] ).m_DelayFrame = 4 * i;
		}

		// The drum: the cylinder, four displays round it, each with its map, and the dummy
		// display with the dummy map at the front.
		GameObject drum = frame[0];
		sel.m_SpriteCylinder = FrontSfcg( "Cylinder", drum );
		sel.m_SpriteDisplay = new SFCGSpriteRenderer[4];
		sel.m_SpriteMap = new SFCGSpriteRenderer[4];
		for( int i = 0; i < 4; i++ ) {
			sel.m_SpriteDisplay[i] = FrontSfcg( "Display" + i, drum );
			// Each display gets its index 0..3. The dummy display below is given none, so its
			// m_Index keeps its default.
			Add<StageSelectDisplay>( sel.m_SpriteDisplay[i].gameObject ).m_Index = i;
			// Each map is a child of its display at z -1.
			sel.m_SpriteMap[i] = FrontSfcg( "Map", sel.m_SpriteDisplay[i].gameObject, 0f, 0f, -1f );
			Add<StageSelectMap>( sel.m_SpriteMap[i].gameObject );
		}
		sel.m_DisplayDummy = FrontSfcg( "DisplayDummy", drum, -88f, 0f );
		Add<StageSelectDisplay>( sel.m_DisplayDummy.gameObject );
		sel.m_MapDummy = FrontSfcg( "MapDummy", sel.m_DisplayDummy.gameObject, 0f, 0f, -1f );
		Add<StageSelectMap>( sel.m_MapDummy.gameObject );
		// Both cursors use the dummy's x of -88 at z -2, with the up/down cursor 48 higher.
		sel.m_SpriteCursor = FrontSfcg( "Cursor", drum, -88f, 0f, -2f );
		sel.m_SpriteCursorUD = FrontSfcg( "CursorUD", drum, -88f, 48f, -2f );

		// The reel: the stage digit (4-digit style sprites) and six bonus digits (7-segment
		// style), least significant first.
		GameObject bonus = frame[1];
		sel.m_ObjNum = new StageSelectNum[7];
		for( int i = 0; i < sel.m_ObjNum.Length; i++ ) {
			// Digit 0 goes at -56. The bonus digits start at 48 and move left by 12, so digit 1 is
			// at 48, digit 2 at 36 and digit 6 at -12.
			float x = i == 0 ? -56f : 48f - 12f * ( i - 1 );
			StageSelectNum num = Add<StageSelectNum>( FrontSfcg( "Num" + i, bonus, x, 0f ).gameObject );
			// Mode 1 is set only for the stage digit; the six bonus digits get mode 0.
			num.m_Mode = i == 0 ? 1 : 0;
			sel.m_ObjNum[i] = num;
		}
		sel.m_SpriteGoodLuck = FrontSfcg( "GoodLuck", bonus, 0f, -24f );

		sel.m_PlayerFace = new SFCGSpriteRenderer[4];
		for( int i = 0; i < 4; i++ ) {
			// The faces sit on the Face panel at x -36, -12, 12 and 36.
			sel.m_PlayerFace[i] = FrontSfcg( "Face" + ( i + 1 ), frame[2], -36f + 24f * i, 0f );
		}
	}

	//---------------------------------------------------------
	// Ranking
	//---------------------------------------------------------
	static RankingPanel FrontRankingPanel( string name, GameObject parent, float y )
	{
		// Rank, name, score and the player icons go under Main, while NoData sits on the panel
		// itself. Hiding Main therefore leaves NoData able to show.
		GameObject go = Obj( name, parent );
		go.transform.localPosition = new Vector3( 0f, y, 0f );
		RankingPanel panel = Add<RankingPanel>( go );
		panel.m_Main = Obj( "Main", go );
		panel.m_RankingAscii = FrontAscii( "Rank", panel.m_Main );
		panel.m_NameAscii = FrontAscii( "Name", panel.m_Main );
		panel.m_ScoreAscii = FrontAscii( "Score", panel.m_Main );
		panel.m_NoData = FrontAscii( "NoData", go );
		panel.m_PlayerSprite = new SFCGSpriteRenderer[4];
		for( int i = 0; i < 4; i++ ) {
			// Player icons start at x 120 and step 16: 120, 136, 152, 168.
			panel.m_PlayerSprite[i] = FrontSfcg( "Player" + ( i + 1 ), panel.m_Main, 120f + 16f * i, 0f );
		}
		return panel;
	}

	static void BuildRanking()
	{
		GameObject root = Obj( "Ranking" );
		RankingMain main = Add<RankingMain>( root );
		// The background is at z 100, LR at 90 and each board title at 10, keeping the three
		// layers at separate depths.
		main.m_BGQuad = FrontMesh( "BG", root, 0f, 0f, 100f );
		main.m_LR = FrontSfcg( "LR", root, 0f, 0f, 90f );

		// The board count follows RankingBoard.Mode's name count, and each index is cast back to a
		// Mode. The enum's values must run 0..n-1 for the casts and names to line up.
		int boards = Enum.GetNames( typeof( RankingBoard.Mode ) ).Length;
		// The tab objects' names are the labels the board prints.
		string[] tabNames = { "ALL", "CLINT", "ANNIE", "DORIS", "BULLET" };
		main.m_RankingBoard = new RankingBoard[boards];
		main.m_BGTexture = new Texture2D[boards];
		main.m_Title = new RankingTitle[boards];
		for( int b = 0; b < boards; b++ ) {
			RankingBoard.Mode mode = (RankingBoard.Mode)b;
			main.m_BGTexture[b] = Tex();
			main.m_Title[b] = Add<RankingTitle>( FrontMesh( "Title" + mode, root, 0f, 0f, 10f ).gameObject );

			GameObject go = Obj( mode.ToString(), root );
			RankingBoard board = Add<RankingBoard>( go );
			board.m_Mode = mode;
			// Only the single-player boards have character tabs.
			board.m_TabAscii = new SFCGAsciiRenderer[b < 3 ? tabNames.Length : 0];
			for( int t = 0; t < board.m_TabAscii.Length; t++ ) {
				board.m_TabAscii[t] = FrontAscii( tabNames[t], go );
				// Tabs spread from -160 in steps of 80 (-160, -80, 0, 80, 160), all at y 80.
				board.m_TabAscii[t].transform.localPosition = new Vector3( -160f + 80f * t, 80f, 0f );
			}
			// Five ranked rows run down from y 56 in steps of 24 (56, 32, 8, -16, -40), then the
			// local row sits alone at -80.
			board.m_Panel = new RankingPanel[5];
			for( int i = 0; i < board.m_Panel.Length; i++ ) {
				board.m_Panel[i] = FrontRankingPanel( "Panel" + i, go, 56f - 24f * i );
			}
			board.m_LocalPanel = FrontRankingPanel( "LocalPanel", go, -80f );
			main.m_RankingBoard[b] = board;
		}
	}

	//---------------------------------------------------------
	// CutInOpDemo (the attract cut-in)
	//---------------------------------------------------------
	static CutInOpChara FrontCutInChara( string name, GameObject parent )
	{
		// Each cut-in character is a MeshRenderer with CutInOpChara on the same object, at the
		// root's origin.
		GameObject go = Obj( name, parent );
		Add<MeshRenderer>( go ).material = Mat();
		return Add<CutInOpChara>( go );
	}

	static void BuildCutInOpDemo()
	{
		GameObject root = Obj( "CutInOpDemo" );
		CutInDemo demo = Add<CutInDemo>( root );
		demo.m_Clint = FrontCutInChara( "Clint", root );
		demo.m_Annie = FrontCutInChara( "Annie", root );
		demo.m_Doris = FrontCutInChara( "Doris", root );
		demo.m_Bullet = FrontCutInChara( "Bullet", root );
		demo.m_Kid = FrontCutInChara( "Kid", root );
		demo.m_MatOpText = Mat();
		demo.m_MatEdText = Mat();
		demo.m_TextU = FrontMesh( "TextU", root, 0f, 48f, -1f );
		// TextU and TextD share one material instance, which replaces the one FrontMesh gave each
		// of them.
		demo.m_TextU.material = demo.m_MatOpText;
		demo.m_TextD = FrontMesh( "TextD", root, 0f, -48f, -1f );
		demo.m_TextD.material = demo.m_MatOpText;
		// The fade mesh is at z -2, one step below both text meshes in z.
		demo.m_Fade = FrontMesh( "Fade", root, 0f, 0f, -2f );
	}

	//---------------------------------------------------------
	// Unlock and ThankYouForPlaying (the end-of-run screens)
	//---------------------------------------------------------
	static void BuildUnlock()
	{
		// Everything it shows goes through the Common layer.
		Add<UnLock>( Obj( "UnLock" ) );
	}

	static void BuildThankYouForPlaying()
	{
		GameObject root = Obj( "ThankYouForPlaying" );
		GameObject canvas = Obj( "Canvas", root );
		Add<Canvas>( canvas );
		// The background image is the only reference this script is given.
		Add<ThankYouForPlaying>( root ).m_BackGround = FrontImage( "BackGround", canvas );
	}
}
