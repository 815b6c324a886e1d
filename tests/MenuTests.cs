/*
 * Drives the MainMenu scene from the title and from a stage's pause, and checks the save data and
 * the event log as the TestSetup helpers advance frames and feed buttons. A menu is taken as ready
 * when the private m_Step of MenuBase, read by reflection, reaches Operation, so every test waits
 * on Ready before it presses. OpenOptions goes through the boot and the title menu, and Open moves
 * down from the top panel by the index of a PnlIdx entry, so it expects the cursor to start on
 * panel 0. Changes go into Common.m_SaveData at once; Cancel on the options writes them to the
 * save file.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestSetup;

/// The MainMenu scene as the program joins it: the options over the title (volumes, display,
/// pad and keyboard assignment, manual, language) and the pause menu over a stage, then the
/// rules the panels rest on.
public class MenuTests
{
	static string Log { get { return TestSetup.Log.ToString(); } }

	static MenuBase.Step StepOf( MenuBase menu )
	{
		// GetField returns null if the field is renamed or moved, and this line then throws
		// instead of returning a step.
		return (MenuBase.Step)typeof( MenuBase ).GetField( "m_Step", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic ).GetValue( menu );
	}

	/// Waits until the menu has faded in and takes input.
	static T Ready<T>() where T : MenuBase
	{
		// Find is called again on each frame, so the check also covers the menu object appearing
		// late.
		WaitFor( () => Find<T>() != null && StepOf( Find<T>() ) == MenuBase.Step.Operation );
		return Find<T>();
	}

	/// Boots as the program does, opens Options from the title menu (main item 3).
	static OptionMenu OpenOptions()
	{
		BootToTitleMenu();
		// Up from item 0 wraps to item 3 of the four title items, which opens the options.
		Press( "Up" );
		Press( "Submit" );
		WaitFor( () => Loaded( "MainMenu" ) );
		return Ready<OptionMenu>();
	}

	/// Submit on an option panel, then waits for the menu it opens.
	static T Open<T>( OptionMenu.PnlIdx idx, OptionMenu option ) where T : MenuBase
	{
		// The number of Downs is the panel's enum value, which matches its row only when the
		// cursor starts on the first panel. The options object turning off marks the hand-over to
		// the submenu.
		Press( "Down", (int)idx );
		Press( "Submit" );
		WaitFor( () => !option.gameObject.activeInHierarchy );
		return Ready<T>();
	}

	//---------------------------------------------------------
	// J9 options
	//---------------------------------------------------------
	[Fact]
	public void Options_VolumeAppliesLiveThenCancelSavesAndTitleResumes()
	{
		TestSetup.Fresh();
		OptionMenu option = OpenOptions();
		Assert.Contains( "text \"OPTIONS\"", Log );
		SoundManager.StartSound( 2 );
		AudioSource bgm = SoundManager.instance.GetComponents<AudioSource>().First( s => s.loop && s.isPlaying );

		// Three Downs reach the music volume, whose help text is logged.
		Press( "Down", 3 );
		Assert.Contains( "text \"Set the music volume.\"", Log );
		Press( "Right" );
		Assert.Equal( 9, Common.m_SaveData.m_BGMVolume );
		// One Right step gives 9, and the playing music follows at once at 9/10 = 0.9.
		Assert.Equal( 0.9f, bgm.volume, 3 );

		Press( "Cancel" );
		WaitFor( () => !Loaded( "MainMenu" ) );
		Wait( 2 );
		// Once back on the title, its labels are redrawn, so the last log line is the Quit label.
		Assert.EndsWith( "text \"Quit\"", Log.Trim() );
		// Replacing the save data and loading it back shows that 9 came from the file that Cancel
		// wrote.
		Common.m_SaveData = new Common.SaveData();
		SaveDataManager.Load();
		Assert.Equal( 9, Common.m_SaveData.m_BGMVolume );
	}

	[Fact]
	public void Options_DisplayEditsTheScreenAndCancelReturns()
	{
		TestSetup.Fresh();
		OptionMenu option = OpenOptions();
		DisplayMenu display = Open<DisplayMenu>( OptionMenu.PnlIdx.Display, option );
		Press( "Left" );
		Press( "Down" );
		Press( "Left" );
		Press( "Down" );
		Press( "Right", 2 );
		Assert.Equal( 111, Common.m_SaveData.m_DispAspect );
		Assert.Equal( 99, Common.m_SaveData.m_DispScale );
		Assert.Equal( 2, Common.m_SaveData.m_DispScanLine );
		Transform quad = GameObject.Find( "DispQuad" ).transform;
		// Traced: 54 × 11 / 12 = 49.5, 426 + 49.5 = 475.5, and at scale 99, 0.99 × 475.5 =
		// 470.745, compared to two decimals.
		Assert.Equal( 0.99f * ( 426f + 54f * 11f / 12f ), quad.localScale.x, 2 );

		Press( "Cancel" );
		// Cancel brings back the same OptionMenu instance rather than a new one, and the display
		// menu is turned off.
		Assert.Same( option, Ready<OptionMenu>() );
		Assert.False( display.gameObject.activeSelf );
	}

	//---------------------------------------------------------
	// J10 pad and keyboard assignment
	//---------------------------------------------------------
	[Fact]
	public void Input_PadButtonsAreAssignedPerPlayer()
	{
		TestSetup.Fresh();
		OptionMenu option = OpenOptions();
		Open<InputMenu>( OptionMenu.PnlIdx.Input, option );
		Press( "P1 RR" );
		Assert.Equal( 2, Common.m_SaveData.m_PlayerData[0].m_KeyShot );
		// Four Downs from player 1's shot reach player 2's jump.
		Press( "Down", 4 );	// player 2, jump
		Press( "P1 R2" );
		Assert.Equal( 7, Common.m_SaveData.m_PlayerData[1].m_KeyJump );
		// Player 1's jump keeps its 3, so assignments are kept per player.
		Assert.Equal( 3, Common.m_SaveData.m_PlayerData[0].m_KeyJump );
		Press( "Cancel" );
		Ready<OptionMenu>();
	}

	[Fact]
	public void Keyboard_TakesTableKeysOnlyAndShowsTheCaption()
	{
		TestSetup.Fresh();
		OptionMenu option = OpenOptions();
		Open<KeyboardMenu>( OptionMenu.PnlIdx.Keyboard, option );
		Assert.Contains( "text \"[  Z  ]\"", Log );
		Press( "K" );
		Assert.Equal( KeyCode.K, Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot );
		Assert.Contains( "text \"[  K  ]\"", Log );
		Press( "F1" );	// not in KeyAssign's table
		// Neither F1 nor Return changes the shot key.
		Press( "Return" );
		Assert.Equal( KeyCode.K, Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot );
		Press( "Down" );
		Press( "Quote" );
		Assert.Equal( KeyCode.Quote, Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump );
		Assert.Contains( "text \"[  '  ]\"", Log );
	}

	//---------------------------------------------------------
	// J11 manual
	//---------------------------------------------------------
	[Fact]
	public void Manual_PagesStopAtBothEndsAndCancelReturns()
	{
		TestSetup.Fresh();
		OptionMenu option = OpenOptions();
		Press( "Down", (int)OptionMenu.PnlIdx.Manual );
		Press( "Submit" );
		ManualMenu manual = null;
		WaitFor( () => ( manual = Find<ManualMenu>() ) != null );
		// Forty frames let each page slide settle before the arrows are checked. Only the right
		// arrow shows on the first page.
		Wait( 40 );
		Assert.True( manual.m_CurR.enabled );
		Assert.False( manual.m_CurL.enabled );
		Press( "Left" );	// already the first page
		Wait( 40 );
		Assert.False( manual.m_CurL.enabled );

		// Two Rights reach the third and last page, which sits at x = 0; there the right arrow is
		// off and the left one is on.
		for( int i = 0; i < 3; i++ ) { Press( "Right" ); Wait( 40 ); }	// the third press is past the end
		Assert.True( manual.m_CurL.enabled );
		Assert.False( manual.m_CurR.enabled );
		Assert.Equal( 0f, manual.m_ManualPanelEn[2].transform.localPosition.x, 3 );
		Press( "Left" );
		Wait( 40 );
		Assert.True( manual.m_CurR.enabled );

		Press( "Cancel" );
		// The cancel sound is the last event logged before the return.
		Assert.EndsWith( "sound 16464", Log.Trim() );
		Assert.Same( option, Ready<OptionMenu>() );
	}

	//---------------------------------------------------------
	// J12 pause
	//---------------------------------------------------------
	static PauseMenu Pause()
	{
		BootToTitle();
		GameMain.m_StartPlayerNum = 1;
		GameMain.InitGame();
		GameMain.GetPlayerInfo( 0 ).m_ChrIndex = GameMain.ChrIndex.Clint;
		SceneManager.LoadScene( "Stage1_1" );
		WaitFor( () => Loaded( "Stage1_1" ) );
		// Start is pressed only once the stage takes pad input, otherwise the pause would not
		// open.
		WaitFor( () => GameMain.ChkPadActive() );
		Wait( 2 );
		Press( "Start" );
		WaitFor( () => Loaded( "MainMenu" ) );
		return Ready<PauseMenu>();
	}

	[Fact]
	public void Pause_ReturnResumesAndGoTitleAsksFirst()
	{
		TestSetup.Fresh();
		Pause();
		Assert.Equal( MainMenu.Mode.Pause, MainMenu.m_Mode );
		Wait( 5 );
		Press( "Submit" );
		WaitFor( () => !Loaded( "MainMenu" ) );
		Assert.True( Loaded( "Stage1_1" ) );

		Wait( 2 );
		Press( "Start" );
		WaitFor( () => Loaded( "MainMenu" ) );
		Ready<PauseMenu>();
		Wait( 5 );
		Press( "Up" );	// wraps to GoTitle
		Press( "Submit" );
		WaitFor( () => Common.isDialogEnable() );
		Wait( 2 );
		Assert.StartsWith( "Return to the title screen?", GameObject.Find( "DialogText" ).GetComponent<UnityEngine.UI.Text>().text );
		// Cancel closes the dialog and leaves the cursor on GoTitle, so the next Submit asks
		// again.
		Press( "Cancel" );
		Ready<PauseMenu>();
		Press( "Submit" );
		WaitFor( () => Common.isDialogEnable() );
		Wait( 2 );
		Press( "Submit" );
		WaitFor( () => Loaded( "Title" ) );
		Assert.False( Loaded( "MainMenu" ) );
		// Going to the title unloads both the pause menu and the stage.
		Assert.False( Loaded( "Stage1_1" ) );
	}

	[Fact]
	public void Pause_OptionsGreyOldSoundAndCancelComesBack()
	{
		TestSetup.Fresh();
		Common.m_SaveData.m_OldSoundDisclosure = true;
		PauseMenu pause = Pause();
		Wait( 5 );
		Press( "Down" );
		Press( "Submit" );
		Ready<OptionMenu>();
		Press( "Down", (int)OptionMenu.PnlIdx.OldSound );
		// During a game the old-sound panel shows this help text, and Right leaves the setting off
		// even though the option is unlocked.
		Assert.Contains( "text \"This option cannot be changed during a game.\"", Log );
		Press( "Right" );
		Assert.False( Common.m_SaveData.m_OldSound );
		Press( "Cancel" );
		Assert.Same( pause, Ready<PauseMenu>() );
	}

	//---------------------------------------------------------
	// rules
	//---------------------------------------------------------
	[Fact]
	public void Panels_VolumeStopsAtItsBoundsAndOnOffSoundsOnlyOnChange()
	{
		TestSetup.Fresh();
		Common.m_SaveData.m_SEVolume = 10;
		Common.m_SaveData.m_BGMVolume = 1;
		Common.m_SaveData.m_OldSoundDisclosure = true;
		OpenOptions();
		Press( "Down", 3 );
		Press( "Left" );
		// The baseline is taken after the Left that moved music from 1 to 0. The next Left, at 0,
		// and the Right on effects, at 10, change nothing and play no sound, so only the Down adds
		// one.
		int sounds = Log.Split( '\n' ).Count( l => l.EndsWith( "sound 16388" ) );
		Press( "Left" );
		Assert.Equal( 0, Common.m_SaveData.m_BGMVolume );
		Press( "Down" );
		Press( "Right" );
		Assert.Equal( 10, Common.m_SaveData.m_SEVolume );
		Assert.Equal( sounds + 1, Log.Split( '\n' ).Count( l => l.EndsWith( "sound 16388" ) ) );	// only the Down

		Press( "Down" );
		Press( "Right" );
		Assert.True( Common.m_SaveData.m_OldSound );
		Press( "Right" );
		// Down and the Right that turns the old sound on add two more. The second Right, already
		// on, adds none, which makes 3 in all.
		Assert.Equal( sounds + 3, Log.Split( '\n' ).Count( l => l.EndsWith( "sound 16388" ) ) );
	}

	[Fact]
	public void Panels_LockedOldSoundIgnoresInput()
	{
		TestSetup.Fresh();
		OpenOptions();
		Press( "Down", (int)OptionMenu.PnlIdx.OldSound );
		Assert.Contains( "text \"Clear the game without a continue to unlock this option.\"", Log );
		// While locked, the panel shows how to unlock it and Right changes nothing.
		Press( "Right" );
		Assert.False( Common.m_SaveData.m_OldSound );
	}

	[Fact]
	public void Panels_LanguageSwitchRedrawsEveryLabel()
	{
		TestSetup.Fresh();
		OpenOptions();
		// Up from the top panel wraps to the last one, the language panel. Left then sets
		// Japanese, and two frames later every label is logged again in Japanese.
		Press( "Up" );	// wraps to Localize
		Press( "Left" );
		Assert.Equal( LocalizeStrArray.AutoMode.JP, LocalizeStrArray.m_AutoMode );
		Wait( 2 );
		Assert.Contains( "text \"BGM音量\"", Log );
		Assert.Contains( "text \"日本語\"", Log );
		Assert.Contains( "text \"戻る\"", Log );
		Assert.Contains( "text \"言語を選びます。\"", Log );
	}
}
