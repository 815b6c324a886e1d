/*
 * Runs the front-end scenes through the TestSetup helpers: Fresh resets, Boot or BootToTitle
 * starts the game, and Wait, WaitFor, Press and Step advance frames and feed buttons. Results are
 * read from the game's static state and from the event log, whose lines are a frame number and an
 * event such as "scene loaded Title", "sound 16388", "text "..."", "leaderboard board score" or
 * "achievement name". The statics shared between scenes are GameMain's player and stage fields,
 * Common.m_SaveData and the save file at SaveDataSys.path. Tests set that state first and only
 * then load the scene that reads it, so GoTo and the Boot calls come after SinglePlayer or the
 * save-file write.
 */
using System;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestSetup;

/// The front end as the program joins it: boot logos, Common, title, player and stage select,
/// ranking, score entry, the end-of-run screens and the two test scenes, then the localisation
/// they rest on.
public class FrontTests
{
	//---------------------------------------------------------
	// driving the engine
	//---------------------------------------------------------
	static string Log { get { return TestSetup.Log.ToString(); } }

	/// The ranking screen takes input again (its side sprite blinks only then).
	static bool Ready( RankingMain main ) { return main.m_LR.m_SpriteNum != 0; }

	/// <summary>
	/// Matches by substring on each log line, so one line counts once however often the key occurs
	/// in it. The key must be exact enough: " sound " with its spaces counts every sound line,
	/// while "sound 16388" counts one sound.
	/// </summary>
	static int Count( string text ) { return Log.Split( '\n' ).Count( l => l.Contains( text ) ); }

	/// The caption and dialog texts while their panels are up (a panel is off while closed).
	static string Caption()
	{
		Common c = Find<Common>();
		// Gives null while the panel is off, so a test waits for a panel to close by waiting for
		// Caption() == null.
		return c.m_CaptionPanel.gameObject.activeSelf ? c.m_CaptionPanelText.text : null;
	}

	static string Dialog()
	{
		Common c = Find<Common>();
		return c.m_DialogPanel.gameObject.activeSelf ? c.m_DialogPanelText.text : null;
	}

	/// After the boot, moves on to the scene as the game's own flow would.
	static void GoTo( string scene )
	{
		// The boot comes first so that Common and the title flow exist before the scene under test
		// replaces the title.
		BootToTitle();
		SceneManager.LoadScene( scene );
		WaitFor( () => Loaded( scene ) );
	}

	/// <summary>
	/// Sets the state a one-player run would have after the title menu, without going through the
	/// menu. The score is wrapped in ScrambleInt because that is the type the player info stores.
	/// </summary>
	static void SinglePlayer( GameMain.ChrIndex chr, int difficulty, int score )
	{
		GameMain.m_StartPlayerNum = 1;
		GameMain.m_GameDifficulty = difficulty;
		GameMain.InitGame();
		GameMain.GetPlayerInfo( 0 ).m_ChrIndex = chr;
		GameMain.GetPlayerInfo( 0 ).m_Score = new ScrambleInt( score );
	}

	//---------------------------------------------------------
	// J1 boot, J2 Common
	//---------------------------------------------------------
	[Fact]
	public void Boot_LogosRunNineSecondsThenTitleWithTheSavedVolumes()
	{
		TestSetup.Fresh();
		// The save file is written before the boot so that the boot reads SE volume 5 and BGM
		// volume 3.
		File.WriteAllText( SaveDataSys.path, "{\"m_SEVolume\":5,\"m_BGMVolume\":3}" );
		EngineHost.Boot( "MakerLogo" );
		// 700 frames leaves room for the roughly 540 the logos take: three logos of 3 s each is 9
		// s, at 60 frames a second.
		WaitFor( () => Loaded( "Title" ), 700 );
		// Three logos of 0.75 + 1.5 + 0.75 s each.
		Assert.InRange( EngineHost.FrameCount, 540, 560 );
		Assert.Equal( 5, Common.m_SaveData.m_SEVolume );
		// Sound 16388 is the cursor sound and plays at the SE volume; sound 1 plays at the BGM
		// volume. Each saved step is a tenth, so 5 gives 0.5 and 3 gives 0.3, compared to three
		// decimals.
		SoundManager.StartSound( 16388 );
		SoundManager.StartSound( 1 );
		AudioSource[] src = SoundManager.instance.GetComponents<AudioSource>();
		Assert.Equal( 0.5f, src.First( s => s.clip.name == "16388" ).volume, 3 );
		Assert.Equal( 0.3f, src.First( s => s.clip.name == "1" ).volume, 3 );
	}

	[Fact]
	public void Boot_SubmitSkipsEachLogo()
	{
		TestSetup.Fresh();
		BootToTitle();
		// Skipping all three logos with Submit reaches the title inside 60 frames, against about
		// 540 when they run out.
		Assert.True( EngineHost.FrameCount < 60, "frame " + EngineHost.FrameCount );
		// The shared layer came with the first scene and stays.
		Assert.NotNull( GameObject.Find( "Common" ) );
		// Its camera keeps the 960x540 area in view (135 units a half height).
		Assert.Equal( 135f, Find<Common>().m_MainCamera.orthographicSize );
	}

	[Fact]
	public void Start_TheReadmeKeyScriptBootsToTheTitleMenuAndQuits()
	{
		TestSetup.Fresh();
		// Entries are frame:button and 400 is the frame limit. Five Submits skip the logos, and
		// the assert below puts the title at frame 21. Down, Down, Up give the three cursor
		// sounds. As in Title_CursorWrapsAndCancelAsksBeforeQuitting, Cancel at 140 opens the quit
		// dialog (its text is logged at 141), the next Cancel closes it, the third opens it again,
		// and Submit at 230 quits.
		Program.Run( "MakerLogo", "5:Submit 10:Submit 15:Submit 20:Submit 30:Submit 100:Down 110:Down 120:Up 140:Cancel 170:Cancel 200:Cancel 230:Submit", 400 );
		string[] lines = Log.Split( '\n' );
		Assert.Contains( "21 scene loaded Title", lines );
		Assert.Equal( 3, Count( "sound 16388" ) );
		Assert.Contains( "141 text \"Quit the game?\"", lines );
		Assert.True( EngineHost.QuitRequested );
		// The quit is the last event logged, so the run stopped after it.
		Assert.Contains( "quit", lines.Last( l => l != "" ) );
	}

	[Fact]
	public void Common_CaptionDialogFadeAndASecondInstance()
	{
		TestSetup.Fresh();
		Common.isLoadScene = true;
		EngineHost.Boot( "Common" );
		Wait( 1 );
		Common c = Find<Common>();
		Common.SetCaptionTextDirect( "a\nb\nc" );
		Wait( 8 );
		// The panel height is 46 plus 28 per line: three lines give 46 + 84 = 130. The eight
		// frames let the opening scale reach 1.
		Assert.Equal( 46f + 28f * 3, c.m_CaptionPanel.rectTransform.sizeDelta.y );
		Assert.Equal( 1f, c.m_CaptionPanel.transform.localScale.y );
		Common.SetCaptionText( "ButtonCaptionOK" );
		Wait( 1 );
		// A single-line caption set by key gives 46 + 28 = 74, and it sits at y = -400.
		Assert.Equal( 46f + 28f, c.m_CaptionPanel.rectTransform.sizeDelta.y );
		Assert.Equal( -400f, c.m_CaptionPanel.rectTransform.localPosition.y );
		// An empty text closes the caption, and nine frames later the panel is off.
		Common.SetCaptionText( "" );
		Wait( 9 );
		Assert.Null( Caption() );

		Common.SetDialogText( "DialogGameQuit" );
		Wait( 2 );
		Step( "Submit", "Cancel" );		// both on one frame: Submit wins
		Assert.True( Common.GetDialogResult() );
		// 16464 is the sound a Cancel plays (see Manual_PagesStopAtBothEndsAndCancelReturns), so
		// its absence shows the Cancel on the same frame was ignored.
		Assert.Equal( 0, Count( "sound 16464" ) );
		WaitFor( () => !Common.isDialogEnable(), 10 );

		Common.SubFadeOut( 0.5f, Color.black );
		// Half a second is 30 frames: 29 frames is one short of the end, and two more frames pass
		// it, so the fade value is 1.
		Wait( 29 );
		Assert.False( Common.FadeSync() );
		Wait( 2 );
		Assert.Equal( 1f, Common.GetFadeVal() );
		Common.FadeIn( 0f );			// zero seconds: at the end at once
		Assert.Equal( 0f, Common.GetFadeVal() );
		Assert.True( Common.FadeSync() );

		// Loading Common again additively still leaves one Common, so a second instance does not
		// stay alongside the first.
		SceneManager.LoadScene( "Common", LoadSceneMode.Additive );
		Wait( 1 );
		Assert.Single( UnityEngine.Object.FindObjectsOfType<Common>() );
	}

	//---------------------------------------------------------
	// J3 title menu, J4 new game
	//---------------------------------------------------------
	[Fact]
	public void Title_CursorWrapsAndCancelAsksBeforeQuitting()
	{
		TestSetup.Fresh();
		Title title = BootToTitleMenu();
		// Each label of the title menu is logged as it is shown, the Quit item among them.
		Assert.Contains( "text \"Quit\"", Log );
		// m_Atb 1 marks the selected item. Up from item 0 wraps to item 3 of the four, and Down
		// from item 3 wraps back to 0.
		Press( "Up" );
		Assert.Equal( 1, title.m_MainPanel[3].m_Atb );
		Press( "Down" );
		Assert.Equal( 1, title.m_MainPanel[0].m_Atb );

		Press( "Cancel" );
		Assert.Equal( "Quit the game?", Dialog() );
		// Waits ten frames while the dialog opens before it takes input. The first Cancel then
		// closes it without quitting, and the cursor is still on item 0, so Down reaches item 1.
		Wait( 10 );
		Press( "Cancel" );
		WaitFor( () => !Common.isDialogEnable() );
		Wait( 2 );
		Press( "Down" );
		Assert.Equal( 1, title.m_MainPanel[1].m_Atb );
		Assert.False( EngineHost.QuitRequested );

		Press( "Cancel" );
		Wait( 10 );
		Press( "Submit" );
		WaitFor( () => EngineHost.QuitRequested, 120 );
		Assert.Contains( " quit", Log );
	}

	[Theory]
	[InlineData( false, 2, 0 )]	// Hard is locked: the second Down wraps back to Easy
	[InlineData( true, 2, 2 )]
	public void Title_SingleStartsTheChosenDifficulty( bool hard, int downs, int difficulty )
	{
		TestSetup.Fresh();
		Common.m_SaveData.m_HardModeDisclosure = hard;
		Title title = BootToTitleMenu();
		Press( "Submit" );
		WaitFor( () => title.m_SingleMenu.activeInHierarchy );
		Wait( 1 );
		// m_Atb 5 marks the Hard item as locked; unlocked and unselected it is 0.
		Assert.Equal( hard ? 0 : 5, title.m_SinglePanel[2].m_Atb );
		for( int i = 0; i < downs; i++ ) { Press( "Down" ); }
		Press( "Submit" );
		WaitFor( () => Loaded( "PlayerSelectSingle" ) );

		Assert.Equal( 1, GameMain.m_StartPlayerNum );
		Assert.Equal( difficulty, GameMain.m_GameDifficulty );
		Assert.True( GameMain.isInGame );
		Assert.False( GameMain.m_isContinue );
		// Easy starts with four stock and Hard with two.
		Assert.Equal( difficulty == 0 ? 4 : 2, (int)GameMain.GetPlayerInfo( 0 ).m_Zanki );
	}

	[Fact]
	public void Title_MultiStartsTheChosenNumberOfPlayers()
	{
		TestSetup.Fresh();
		Title title = BootToTitleMenu();
		Press( "Down" );
		Press( "Submit" );
		WaitFor( () => title.m_MultiMenu.activeInHierarchy );
		Wait( 1 );
		// The multi menu starts on its first item, and two Downs pick four players.
		Press( "Down", 2 );
		Press( "Submit" );
		WaitFor( () => Loaded( "PlayerSelectMulti" ) );

		Assert.Equal( 4, GameMain.m_StartPlayerNum );
		Assert.Equal( 0, GameMain.m_GameDifficulty );
		// Four players share a stock of 5.
		Assert.Equal( 5, (int)GameMain.m_TotalPlayerStock );
	}

	[Fact]
	public void Title_IdleStartsTheCutInDemoAndSubmitReturns()
	{
		TestSetup.Fresh();
		BootToTitleMenu();
		// Left idle on the title menu, the game starts demo number 1 within 600 frames.
		WaitFor( () => Loaded( "CutInOpDemo" ), 600 );
		Assert.Equal( 1, Title.m_DemoNum );
		Wait( 1 );
		// Demo 1 pairs Clint and Annie.
		Assert.Equal( GameMain.ChrIndex.Annie, GameMain.GetPlayerInfo( 1 ).m_ChrIndex );
		Wait( 5 );
		Press( "Submit" );
		WaitFor( () => Loaded( "Title" ), 120 );
	}

	[Fact]
	public void Title_DebugUnlocksSetTheFlagsAndSave()
	{
		TestSetup.Fresh();
		Title title = BootToTitleMenu();
		// The three asserts that follow run right after StartCoroutine. This relies on a coroutine
		// running up to its first yield at once, so the flags are set before that yield.
		title.StartCoroutine( title.DebugAllUnlockSeq() );
		// A colour maximum of 8 for each of the four fighters.
		Assert.Equal( new[] { 8, 8, 8, 8 }, Common.m_SaveData.m_ColorMax );
		Assert.True( Common.m_SaveData.m_HardModeDisclosure );
		Assert.True( Common.m_SaveData.m_OldSoundDisclosure );
		Assert.Contains( "sound 49171", Log );
		// The save runs on its own; the state returning to None marks its end, after which the
		// file holds the new flag.
		WaitFor( () => SaveDataManager.state == SaveDataSys.State.None );
		Assert.Contains( "\"m_HardModeDisclosure\":true", File.ReadAllText( SaveDataSys.path ) );
		// Input is back once the save has ended.
		Wait( 2 );
		Press( "Down" );
		Assert.Equal( 1, title.m_MainPanel[1].m_Atb );

	}

	//---------------------------------------------------------
	// J6, J7 player select
	//---------------------------------------------------------
	[Fact]
	public void PlayerSelectSingle_PicksFighterAndColour()
	{
		TestSetup.Fresh();
		SinglePlayer( GameMain.ChrIndex.Non, 1, 0 );
		GoTo( "PlayerSelectSingle" );
		PlayerSelectSingle sel = Find<PlayerSelectSingle>();
		Wait( 2 );
		WaitFor( () => sel.m_Color.activeSelf );
		Wait( 1 );
		Press( "Left" );
		// Taken after the first Left, which moves the cursor, so the second Left must add no
		// cursor sound.
		int cursorSounds = Count( "sound 16388" );
		Press( "Left" );		// already on the first card
		Assert.Equal( cursorSounds, Count( "sound 16388" ) );
		Press( "Up" );			// colour 0 wraps to the last of 4
		Press( "Submit" );
		WaitFor( () => Loaded( "StageSelect" ) );

		// Two Lefts ended on the first card, which is Bullet. Colour 3 is the last of four,
		// reached by wrapping from 0. Player 2 stays Non in a one-player run.
		Assert.Equal( GameMain.ChrIndex.Bullet, GameMain.GetPlayerInfo( 0 ).m_ChrIndex );
		Assert.Equal( 3, GameMain.GetPlayerInfo( 0 ).m_Color );
		Assert.Equal( GameMain.ChrIndex.Non, GameMain.GetPlayerInfo( 1 ).m_ChrIndex );
	}

	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void PlayerSelectSingle_CancelGoesBackUnlessContinuing( bool continuing )
	{
		TestSetup.Fresh();
		SinglePlayer( GameMain.ChrIndex.Non, 0, 0 );
		GameMain.m_isContinue = continuing;
		GoTo( "PlayerSelectSingle" );
		PlayerSelectSingle sel = Find<PlayerSelectSingle>();
		Wait( 2 );
		WaitFor( () => sel.m_Color.activeSelf );
		Wait( 1 );
		// Looping sources are the music.
		Assert.Contains( SoundManager.instance.GetComponents<AudioSource>(), s => s.isPlaying && s.loop );
		Press( "Cancel" );
		// The fade takes half a second, which is 30 frames, so after 40 frames the music has
		// stopped unless Cancel was refused because the run is continuing. Twenty frames later
		// only the non-continuing run is back on the title.
		Wait( 40 );
		// Going back fades the music out in half a second.
		Assert.Equal( continuing, SoundManager.instance.GetComponents<AudioSource>().Any( s => s.isPlaying && s.loop ) );
		Wait( 20 );
		Assert.Equal( !continuing, Loaded( "Title" ) );
	}

	[Fact]
	public void PlayerSelectMulti_EveryJoinedPlayerConfirms()
	{
		TestSetup.Fresh();
		GameMain.m_StartPlayerNum = 2;
		GameMain.InitGame();
		EngineHost.JoystickNames = new[] { "Pad 1" };
		GoTo( "PlayerSelectMulti" );
		PlayerSelectMulti sel = Find<PlayerSelectMulti>();
		// With two players and one pad, the caption asks for a second controller and the third
		// player's slot stays off.
		WaitFor( () => Caption() == "Connect 2 controllers to play with 2 players." );
		Assert.False( sel.m_Player[2].m_MainObject.activeSelf );

		EngineHost.JoystickNames = new[] { "Pad 1", "Pad 2" };
		// Once the second pad is connected, P2 moves right onto Bullet; player 1 stays on the
		// first card, Clint.
		Press( "P2_Horizontal+" );
		Step( "Submit" );			// player 1 confirms by holding Submit
		Wait( 30 );
		Assert.True( sel.m_Player[0].isSubmit() );
		// Player 1 alone confirming is not enough; the stage select loads only after P2 confirms
		// too.
		Assert.False( Loaded( "StageSelect" ) );
		Press( "P2 RL" );
		WaitFor( () => Loaded( "StageSelect" ) );

		Assert.Equal( GameMain.ChrIndex.Clint, GameMain.GetPlayerInfo( 0 ).m_ChrIndex );
		Assert.Equal( GameMain.ChrIndex.Bullet, GameMain.GetPlayerInfo( 1 ).m_ChrIndex );
		Assert.Equal( GameMain.ChrIndex.Non, GameMain.GetPlayerInfo( 2 ).m_ChrIndex );
	}

	//---------------------------------------------------------
	// J8 stage select
	//---------------------------------------------------------
	[Theory]
	[InlineData( false, "Stage1_1", 0, 30000 )]
	[InlineData( true, "Stage8_1", 7, 300000 )]
	public void StageSelect_ForcesTheFirstAndTheLastStage( bool fourCleared, string scene, int stage, int bonus )
	{
		TestSetup.Fresh();
		SinglePlayer( GameMain.ChrIndex.Clint, 1, 0 );
		if( fourCleared ) {
			// Five stage indexes are marked cleared, with the count to match. With none cleared
			// the select goes straight to index 0 (Stage1_1, bonus 30000); in this case it goes to
			// index 7 (Stage8_1, bonus 300000).
			foreach( int i in new[] { 0, 2, 3, 4, 5 } ) { GameMain.isStageClear[i] = true; }
			GameMain.m_StageClearCount = 5;
		}
		GoTo( "StageSelect" );
		WaitFor( () => Log.Contains( scene ), 600 );

		Assert.Equal( bonus, GameMain.m_StageClearBonus );
		// The chosen stage index is recorded at the slot of the current clear count.
		Assert.Equal( stage, GameMain.m_StageClearOrder[GameMain.m_StageClearCount] );
	}

	[Fact]
	public void StageSelect_DrumPicksAnUnclearedStage()
	{
		TestSetup.Fresh();
		SinglePlayer( GameMain.ChrIndex.Annie, 1, 0 );
		GameMain.isStageClear[0] = true;
		GameMain.isStageClear[5] = true;		// St6, panel 3 of the Normal route
		GameMain.m_StageClearCount = 1;
		GoTo( "StageSelect" );
		StageSelect sel = Find<StageSelect>();
		Wait( 2 );
		WaitFor( () => sel.m_SpriteMap[0].gameObject.activeSelf, 300 );
		Wait( 1 );
		// Angle 0: St3 in front, bonus 80000 after one clear.
		Assert.Equal( 37 + 8, sel.m_ObjNum[5].GetComponent<SFCGSpriteRenderer>().m_SpriteNum );
		Assert.Equal( 36, sel.m_ObjNum[6].GetComponent<SFCGSpriteRenderer>().m_SpriteNum );

		Press( "Up" );				// St6 comes to the front: cleared, Submit is ignored
		Wait( 60 );
		// Counts every sound line, so the Submit on a cleared stage is shown to play no sound at
		// all.
		int sounds = Count( " sound " );
		Press( "Submit" );
		Wait( 10 );
		Assert.Equal( sounds, Count( " sound " ) );

		Press( "Up" );				// St5
		Wait( 60 );
		// Two Ups from angle 0 leave the drum at angle 2.
		Assert.Equal( 2f, StageSelect.m_CylinderAgl );
		Press( "Submit" );
		WaitFor( () => Log.Contains( "Stage5_1" ), 600 );
		// Stage 5 has index 4 and goes into slot 1 of the order, since one stage was cleared
		// before it. Its bonus is 100000.
		Assert.Equal( 100000, GameMain.m_StageClearBonus );
		Assert.Equal( 4, GameMain.m_StageClearOrder[1] );
	}

	//---------------------------------------------------------
	// J13 ranking
	//---------------------------------------------------------
	/// Puts a score on the boards of a score entry through the game's own upload, as the named user.
	static void Upload( string user, int entry, GameMain.ChrIndex chr, int score )
	{
		// The persona name set here is the name the entry is posted under. It is put back
		// afterwards so that later uploads and the local player use the default name.
		SteamFriends.PersonaName = user;
		GameMain.ScoreEntry e = Common.m_SaveData.m_ScoreEntry[entry];
		e.m_Registrable = true;
		e.m_Score = score;
		e.m_Character[0] = chr;
		NetManager.instance.RegisterScore( entry );
		// Waits for the upload to finish before the next one starts.
		WaitFor( () => NetManager.instance.state == NetManager.State.None );
		SteamFriends.PersonaName = SteamFriends.DefaultPersonaName;
	}

	[Fact]
	public void Ranking_ShowsBoardsByTabWithPagingThenSavesOnCancel()
	{
		TestSetup.Fresh();
		BootToTitle();
		// Seven users post 1000 to 7000 on entry 0 with Clint, and "Me" posts 500 on entry 3 with
		// Bullet.
		for( int i = 1; i <= 7; i++ ) { Upload( "P" + i, 0, GameMain.ChrIndex.Clint, 1000 * i ); }
		Upload( "Me", 3, GameMain.ChrIndex.Bullet, 500 );
		SceneManager.LoadScene( "Ranking" );
		WaitFor( () => Loaded( "Ranking" ) );
		RankingMain main = Find<RankingMain>();
		RankingBoard easy = main.m_RankingBoard[0];
		WaitFor( () => Ready( main ) );
		// Best first: P7 with 7000 leads the All tab.
		Assert.Equal( "7000", easy.m_Panel[0].m_ScoreAscii.m_Text );
		Wait( 2 );
		Assert.Equal( "P7", easy.m_Panel[0].m_NameAscii.m_Text );
		Assert.Equal( "[ALL]", easy.m_TabAscii[0].m_Text );

		// Eight scores make two pages of five rows: the second page holds ranks 6 to 8, so its
		// fourth row is off.
		Press( "Down" );			// ranks 6 to 8 ("Me" is on the All board too)
		Assert.Equal( "6", easy.m_Panel[0].m_RankingAscii.m_Text );
		Assert.False( easy.m_Panel[3].gameObject.activeSelf );
		Press( "Down" );			// no further page
		Assert.Equal( "6", easy.m_Panel[0].m_RankingAscii.m_Text );

		Press( "Left" );			// wraps to the Bullet tab: board 4 holds only "Me"
		WaitFor( () => easy.m_TabAscii[4].m_Text == "[BULLET]" && easy.m_Panel[0].m_NameAscii.m_Text == "Me" );
		Assert.False( easy.m_Panel[1].gameObject.activeSelf );

		Step( "P1 R1" );			// next board: SingleNormal, empty
		Step();
		RankingBoard normal = main.m_RankingBoard[1];
		WaitFor( () => Ready( main ) );
		Assert.False( normal.m_Panel[0].gameObject.activeSelf );
		// "::::" is what an empty local score shows.
		Assert.Equal( "::::", normal.m_LocalPanel.m_ScoreAscii.m_Text );

		Wait( 2 );
		Press( "Cancel" );
		WaitFor( () => Loaded( "Title" ), 120 );
		// Cancel saves before going back, so the save file exists.
		Assert.True( File.Exists( SaveDataSys.path ) );
	}

	[Fact]
	public void Ranking_OfflineShowsTheFailureAndSkipsTheNetworkAfter()
	{
		// Offline, reading the online ranking fails and the failure is shown as a caption.
		// m_NetworkSkip is then set so that later boards do not try the network again.
		TestSetup.Fresh( offline: true );
		GoTo( "Ranking" );
		WaitFor( () => Caption() == "The online ranking could not be read.", 300 );
		Assert.True( RankingMain.m_NetworkSkip );
		RankingMain main = Find<RankingMain>();
		WaitFor( () => Ready( main ) );
		Wait( 2 );
		// The next board loads without the network (and without an entry to read).
		Step( "P1 R1" );
		Step();
		WaitFor( () => Ready( main ) );
		Assert.Equal( "::::", main.m_RankingBoard[1].m_LocalPanel.m_RankingAscii.m_Text );
		// The skipped network read logs no error line.
		Assert.DoesNotContain( " error ", Log );
	}

	//---------------------------------------------------------
	// J14 score entry and save, J15 end-of-run screens
	//---------------------------------------------------------
	[Theory]
	[InlineData( 1, 1, "SingleNormal_All", "SingleNormal_Annie", 5 )]
	[InlineData( 3, 0, "Multi3P", null, 17 )]
	public void ScoreEntry_GoesToTheBoardsOfItsModeAndIsSaved( int players, int difficulty, string board1, string board2, int entry )
	{
		TestSetup.Fresh();
		BootToTitle();
		SinglePlayer( GameMain.ChrIndex.Annie, difficulty, 12340 );
		// Set after SinglePlayer, which fixes the count at one for InitGame, so the score entry
		// sees the player count of the case.
		GameMain.m_StartPlayerNum = players;
		GameMain.m_TotalScore = new ScrambleInt( 12340 );
		Common.ScoreEntryAndSave( true, true );
		WaitFor( () => !Common.ScoreEntryAndSaveSync() );

		Assert.Contains( "leaderboard " + board1 + " 12340", Log );
		if( board2 != null ) { Assert.Contains( "leaderboard " + board2 + " 12340", Log ); }
		// Only this score is on the board, so it ranks first.
		Assert.Equal( 1, Common.m_SaveData.m_ScoreEntry[entry].m_Ranks[0] );
		Assert.Contains( "\"m_Score\":12340", File.ReadAllText( SaveDataSys.path ) );
	}

	[Fact]
	public void ScoreEntry_FailedUploadAsksToRetryAndSavesEitherWay()
	{
		TestSetup.Fresh( offline: true );		// logged on, the upload fails
		BootToTitle();
		SinglePlayer( GameMain.ChrIndex.Clint, 0, 700 );
		Common.ScoreEntryAndSave( true, true );
		string retry = "Your score could not be sent to the online ranking.\nSend it again?";
		WaitFor( () => Dialog() == retry, 300 );
		Press( "Submit" );				// tries again and fails again
		// Submit retries: the dialog closes and then comes back when the second try fails.
		WaitFor( () => Dialog() == null );
		WaitFor( () => Dialog() == retry, 120 );
		Press( "Cancel" );				// gives up
		WaitFor( () => !Common.ScoreEntryAndSaveSync() );
		Assert.DoesNotContain( "leaderboard ", Log );
		// The score is saved locally even though it never reached a leaderboard.
		Assert.Contains( "\"m_Score\":700", File.ReadAllText( SaveDataSys.path ) );
		// Nothing to enter or save finishes at once.
		Common.ScoreEntryAndSave( false, false );
		Assert.False( Common.ScoreEntryAndSaveSync() );
	}

	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void Unlock_ShowsTheUnlocksThenEntersTheScoreAndGoesToTitle( bool continued )
	{
		TestSetup.Fresh();
		SinglePlayer( GameMain.ChrIndex.Annie, 0, 4200 );
		GameMain.m_isContinue = continued;
		GoTo( "Unlock" );
		// A continued run shows only the first two unlocks; a run without a continue also unlocks
		// the OLD SOUND option.
		string[] messages = continued
			? new[] { "A new color for Annie is unlocked!", "HARD difficulty is now unlocked!" }
			: new[] { "A new color for Annie is unlocked!", "HARD difficulty is now unlocked!", "The OLD SOUND option is now unlocked!" };
		foreach( string m in messages ) {
			// Each message is waited for by its opening words, then 20 frames pass before Submit
			// moves on to the next one.
			WaitFor( () => Caption() != null && Caption().StartsWith( m ) );
			Wait( 20 );
			Press( "Submit" );
		}
		WaitFor( () => Loaded( "Title" ), 300 );

		// Annie's colour maximum and her Easy all-clear flag are set by the unlock scene.
		Assert.Equal( 5, Common.m_SaveData.m_ColorMax[1] );
		Assert.True( Common.m_SaveData.m_PlayerData[1].m_AllClear[0] );
		Assert.True( Common.m_SaveData.m_HardModeDisclosure );
		Assert.Equal( !continued, Common.m_SaveData.m_OldSoundDisclosure );
		Assert.Equal( !continued, Log.Contains( "achievement WGR_NoContinueEasy" ) );
		// The achievement and the Easy leaderboard post come only with a run that had no continue.
		Assert.Equal( !continued, Log.Contains( "leaderboard SingleEasy_Annie 4200" ) );
		// The unlock sound plays once for each message shown.
		Assert.Equal( messages.Length, Count( "sound 49171" ) );
		Assert.Contains( "\"m_HardModeDisclosure\":true", File.ReadAllText( SaveDataSys.path ) );
	}

	[Fact]
	public void ThankYouForPlaying_ReturnsToTitleAfterSevenSeconds()
	{
		TestSetup.Fresh();
		GoTo( "ThankYouForPlaying" );
		int start = EngineHost.FrameCount;
		WaitFor( () => Loaded( "Title" ), 600 );
		// Seven seconds is about 420 frames at 60 a second; the range allows 10 below and 20
		// above.
		Assert.InRange( EngineHost.FrameCount - start, 410, 440 );
	}

	//---------------------------------------------------------
	// J24 test scenes
	//---------------------------------------------------------
	[Fact]
	public void SoundInitTest_InitialisesAndSwitchesBanks()
	{
		TestSetup.Fresh();
		EngineHost.Boot( "SoundManagerInitializeTest_Menu" );
		Wait( 2 );
		// The test menu logs its Japanese prompt before initialising.
		Assert.Contains( "text \"初期化してください！\"", Log );
		Press( "P1 RD" );			// bank 1: the old sounds
		// RD picks bank 1 and RR initialises. The menu then logs its done message, and sound clips
		// come from the "old/" folder.
		Press( "P1 RR" );
		Wait( 5 );
		Assert.Contains( "text \"初期化しました！\"", Log );
		Assert.Contains( SoundManager.instance.GetComponents<AudioSource>(), s => s.clip.name == "old/16389" );
	}

	[Theory]
	[InlineData( false, "OK" )]
	[InlineData( true, "NotLoggedOn" )]
	public void TrophyTest_UnlocksTheFirstTrophy( bool offline, string result )
	{
		TestSetup.Fresh( offline: offline );
		EngineHost.Boot( "TrophyTest_Menu" );
		Wait( 2 );
		Press( "P1 RR" );
		Wait( 2 );
		// The achievement is logged both online and offline; only the logged result differs.
		Assert.Contains( "achievement WGR_BOSS1", Log );
		Assert.Contains( "text \"_netSys.result = " + result + "\"", Log );
	}

	//---------------------------------------------------------
	// the rules beneath: localisation
	//---------------------------------------------------------
	[Fact]
	public void Localize_FollowsTheSteamLanguageAndHidesUnknownKeys()
	{
		TestSetup.Fresh( lang: "japanese" );
		Title title = BootToTitleMenu();
		Assert.Contains( "text \"終了\"", Log );
		// ConvMode.US gives the English text whatever the Steam language. The key is given in
		// capitals, so this lookup does not depend on letter case.
		Assert.Equal( "Quit", Common.LocalizeStr( "BUTTONCAPTIONQUIT", LocalizeStrArray.ConvMode.US ) );
		Common.SetCaptionText( "UnlockHardMode" );
		Wait( 1 );
		Assert.Equal( "難易度「HARD」が選べるようになりました！", Caption() );
		// An unknown key closes the caption, gives null from LocalizeStr and puts the key's name
		// in the log.
		Common.SetCaptionText( "NoSuchKey" );
		Wait( 9 );
		Assert.Null( Caption() );
		Assert.Null( Common.LocalizeStr( "NoSuchKey" ) );
		Assert.Contains( "NoSuchKey", Log );
		// Every key the code builds from parts is in the table.
		foreach( string c in new[] { "Clint", "Annie", "Doris", "Bullet" } ) {
			foreach( string n in new[] { "E", "F", "G", "H" } ) {
				Assert.NotNull( Common.LocalizeStr( "UnlockColor" + c + n ) );
			}
		}
	}
}
