using System;
using UnityEngine;
using Xunit;
using static TestSetup;

/// The players and the stage scenes as the program runs them: a stage booted through its
/// builder with its script, pad input, shots, items, lives, game over and continue, the bar,
/// the scroll and the title-demo replay.
public class PlayerTests
{
	//---------------------------------------------------------
	// helpers
	//---------------------------------------------------------
	const string Shot = "Z";

	static wgObjPlayer Pl( int i ) { return GameMain.GetPlayer( i ); }
	static GameMain.PlayerInfo Info( int i ) { return GameMain.GetPlayerInfo( i ); }
	static string Log() { return TestSetup.Log.ToString(); }

	/// An enemy of the stage's prefabs put with its defence rect on the player's cursor.
	static wgObjEnemy EnemyAtCursor( string prefab, int i = 0 )
	{
		Vector3 pos = Pl( i ).m_ObjCurosr.transform.position;
		GameObject go = GameMain._GameMain.ObjGen( prefab, pos, 0 );
		wgObjEnemy en = go.GetComponent<wgObjEnemy>();
		go.transform.position = pos - new Vector3( 0, en.m_DefRectArray[ 0 ].y, 0 );
		return en;
	}

	//---------------------------------------------------------
	// jobs
	//---------------------------------------------------------

	[Fact]
	public void Stage_StartsThreePlayersAtTheirSlotsWithBarsAndTheScriptsEnemies()
	{
		StartStage( "Stage2_1", GameMain.ChrIndex.Clint, GameMain.ChrIndex.Annie, GameMain.ChrIndex.Bullet );

		Assert.Equal( 3, GameMain.GetPlayerNum() );
		Assert.Equal( new float[]{ 0, 80, -80 }, new float[]{ Pl( 0 ).transform.position.x, Pl( 1 ).transform.position.x, Pl( 2 ).transform.position.x } );
		Assert.Equal( StageRoot.Ground, (int)Pl( 1 ).transform.position.y );
		Assert.Equal( 2, GameMain.GetGameRank() );
		Assert.True( GameMain.ChkPadActive() );
		Assert.False( GameMain._GameMain.m_BarBase.GetBarPlayer( 3 ).gameObject.activeSelf );
		Assert.Contains( "text \"00000000\"", Log() );
		Assert.True( wgObjSys.GetIDCount( 100 ) > 0 );
	}

	[Fact]
	public void Shooting_HitsTheEnemyUnderTheCursor_FillsTheGatlingGauge_AndTheCursorMovesWithThePad()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		wgObjEnemy en = EnemyAtCursor( "ObjEnSt6_1D" );
		float hp = en.m_HP;

		Wait( 14, Shot );

		Assert.True( en == null || en.m_HP < hp );
		Assert.True( Info( 0 ).m_GatlingVal > 0 );

		float y = Pl( 0 ).m_ObjCurosr.transform.position.y;
		Wait( 5, Shot, "Up" );
		Assert.Equal( y + 20, Pl( 0 ).m_ObjCurosr.transform.position.y, 3 );
		// Standing still while shooting.
		Assert.Equal( 0, Pl( 0 ).transform.position.x );
	}

	[Fact]
	public void Items_TouchingAGunPickupGivesTheGun_WhoseBulletsRunOutBackToNormal()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Annie );
		GameObject go = GameMain._GameMain.ObjGen( "ObjItem", Pl( 0 ).transform.position + new Vector3( 0, 16, 0 ), 0 );
		go.GetComponent<wgObjItem>().m_ItemType = ItemType.PowMGun;

		Wait( 30 );
		Assert.Equal( wgObjPlayer.GunType.MGun, Pl( 0 ).GetGun() );
		Assert.Equal( 50, Info( 0 ).m_Bullet );
		Assert.Equal( 1, GameMain.m_StageItemBonus );
		Assert.Contains( "text \"MGun 50\"", Log() );

		// MGun fires every 3 steps: 50 shots take 150.
		Wait( 140, Shot );
		Assert.Equal( wgObjPlayer.GunType.MGun, Pl( 0 ).GetGun() );
		Wait( 20, Shot );
		Assert.Equal( wgObjPlayer.GunType.Normal, Pl( 0 ).GetGun() );
		Assert.Equal( 0, Info( 0 ).m_Bullet );

		// Dolis takes no gun; outside a time stage the pickup gives nothing and is released.
		StartStage( "Stage8_1", GameMain.ChrIndex.Dolis );
		go = GameMain._GameMain.ObjGen( "ObjItem", Pl( 0 ).transform.position + new Vector3( 0, 16, 0 ), 0 );
		go.GetComponent<wgObjItem>().m_ItemType = ItemType.PowMGun;
		Wait( 30 );
		Assert.True( go == null );
		Assert.Equal( 0, (int)Info( 0 ).m_Score );
	}

	[Fact]
	public void Items_ABonusIsCountedAndReleased_AndABagTouchedOnItsWayDownScoresOnce()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		Vector3 body = Pl( 0 ).transform.position + new Vector3( 0, 16, 0 );
		wgObjItem item = GameMain._GameMain.ObjGen( "ObjItem", body, 0 ).GetComponent<wgObjItem>();
		item.m_ItemType = ItemType.Bonus500;
		GameObject bag = GameMain._GameMain.ObjGen( "ObjItemCollBag", body + new Vector3( 0, 60, 0 ), 0 );

		Wait( 150 );
		Assert.Equal( 510, (int)Info( 0 ).m_Score );
		Assert.True( item == null );
		Assert.True( bag == null );
	}

	[Fact]
	public void StageClear_WhenTheTimeRunsOut_MarksTheStage_AddsTheClearBonus_AndGoesToStageSelect()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		GameMain.m_StageClearBonus = 30000;
		GameMain.SetGameTimer( 0.01f );

		Wait( 600 );

		Assert.True( GameMain.isStageClear[ 0 ] );
		Assert.Equal( 1, GameMain.m_StageClearCount );
		Assert.Equal( 30000, (int)Info( 0 ).m_Score );
		Assert.Contains( "scene loaded StageSelect", Log() );
	}

	[Fact]
	public void StageClear_OnTimeOut_ReleasesEnemiesThroughTheirOwnDeadSteps()
	{
		// Stage 2's flier ends in its death animation, Stage 4's runner falls first and then dies
		// in step 2, and Stage 5's carrier waves stop at the end of the wave.
		foreach( string stage in new[]{ "Stage2_1", "Stage4_1", "Stage5_1" } )
		{
			StartStage( stage, GameMain.ChrIndex.Clint );
			Wait( 300 );
			Assert.True( wgObjSys.GetIDCount( 100 ) > 0 );
			GameMain.SetGameTimer( 0.01f );
			WaitFor( () => Loaded( stage == "Stage4_1" ? "Stage4_2" : "StageSelect" ) );
		}
	}

	[Fact]
	public void BossStage_ClearsWhenTheBossIsShotDown_AndStage8GoesOnToTheUnlocksAndTheTitle()
	{
		StartStage( "Stage8_1", GameMain.ChrIndex.Clint );
		// The boss comes after the first enemy and runs along the ground, turning at the screen
		// edges and dropping shots; the cursor goes down onto it and follows it as the player
		// shoots it down.
		Wait( 120 );
		wgObjEnemy boss = Find<wgObjEnSt8Boss>();
		Wait( 15, Shot, "Down" );
		float x = boss.transform.position.x;
		Wait( 60 );
		Assert.NotEqual( x, boss.transform.position.x );
		Assert.NotNull( Find<wgObjEnSt8BossShot>() );
		for( int i = 0; i < 1200 && boss.m_HP > 0; i++ ){ Wait( 1, Shot, Pl( 0 ).m_ObjCurosr.transform.position.x < boss.transform.position.x ? "Right" : "Left" ); }

		Assert.Contains( "achievement WGR_BOSS8", Log() );
		Assert.True( (int)Info( 0 ).m_Score >= 10000 );
		Assert.DoesNotContain( "scene loaded Unlock", Log() );
		Wait( 300 );
		Assert.True( GameMain.isStageClear[ 7 ] );
		Assert.Contains( "scene loaded Unlock", Log() );

		// Each unlock message is confirmed; then the score is entered and the run ends at the title.
		for( int i = 0; i < 12 && !Loaded( "Title" ); i++ ){ Wait( 30 ); Press( "Submit" ); }
		Assert.Contains( "scene loaded Title", Log() );
		Assert.Equal( (int)Info( 0 ).m_Score, Common.m_SaveData.m_ScoreEntry[ 0 * 4 + 0 ].m_Score );
	}

	[Fact]
	public void ScriptedEnemies_LeaveTheirWaitingStepsAndFire()
	{
		// Stage 3: the walker's shot pairs and the UFO's falling shot after its warp.
		StartStage( "Stage3_1", GameMain.ChrIndex.Clint );
		bool pair = false, drop = false;
		for( int i = 0; i < 400; i++ )
		{
			Wait( 1 );
			pair |= UnityEngine.Object.FindObjectsOfType<wgObjEnSt3CShot>().Length == 2;
			drop |= Find<wgObjEnSt3DShot>() != null;
		}
		Assert.True( pair && drop );

		// Stage 8: the muzzle flashes and fires its spiral.
		StartStage( "Stage8_1", GameMain.ChrIndex.Clint );
		int most = 0;
		for( int i = 0; i < 300; i++ ){ Wait( 1 ); most = Math.Max( most, UnityEngine.Object.FindObjectsOfType<wgObjEnShotNormal>().Length ); }
		Assert.True( most >= 12 );

		// Stage 2: the mushroom flies in from the right for its 60 steps.
		StartStage( "Stage2_1", GameMain.ChrIndex.Clint );
		WaitFor( () => Find<wgObjEnSt2G>() != null );
		wgObjEnSt2G st2g = Find<wgObjEnSt2G>();
		Wait( 50 );
		Assert.True( st2g && st2g.transform.position.x < 180 - 80 );

		// Stage 4: both boss legs stomp, each at one of its places.
		StartStage( "Stage4_2", GameMain.ChrIndex.Clint );
		WaitFor( () => Find<wgObjEnSt4BossAshi>() != null && Find<wgObjEnSt4BossAshi>().Step0() == 8 );
		Wait( 1 );
		foreach( wgObjEnSt4BossAshi leg in UnityEngine.Object.FindObjectsOfType<wgObjEnSt4BossAshi>() )
		{
			Assert.Contains( Math.Abs( leg.transform.position.x ), new float[]{ 70, 110, 150, 190 } );
		}

		// Stage 7: the cliff slides in, the ship's effects animate, and a turn of the ship drops a
		// spawner that leaves an enemy on the scroll layer.
		StartStage( "Stage7_1", GameMain.ChrIndex.Clint );
		WaitFor( () => Find<wgObjEnSt7ShipEff>() != null );
		wgObjEnSt7ShipEff eff = Find<wgObjEnSt7ShipEff>();
		Wait( 2 );
		int sprite = eff.m_SpriteRenderer.m_SpriteNum;
		Wait( 8 );
		Assert.Equal( sprite ^ 1, eff.m_SpriteRenderer.m_SpriteNum );
		WaitFor( () => Find<wgObjEnSt7ShipC7Agen>() != null );
		WaitFor( () => Find<wgObjEnSt7A>() != null, 90 );
		Assert.Equal( wgObjSys.GetIDObj( 900 ).transform, Find<wgObjEnSt7A>().transform.parent );
		Assert.True( Find<wgObjEnSt7NapGake>().transform.position.x > -400 + 30 );
	}

	/// The title starts demo num on its stage with its two players.
	static void StartDemo( int num, string scene, GameMain.ChrIndex chr0, GameMain.ChrIndex chr1 )
	{
		Fresh();
		Info( 0 ).m_ChrIndex = chr0;
		Info( 1 ).m_ChrIndex = chr1;
		GameMain.InitGame();
		GameMain.isTitleDemo = true;
		Title.m_DemoNum = num;
		Program.Boot( scene );
	}

	[Fact]
	public void TitleDemo_PlaysTheRecordedInput_AndAnyKeyGoesBackToTitle()
	{
		StartDemo( 1, "Stage2_1", GameMain.ChrIndex.Clint, GameMain.ChrIndex.Annie );

		Wait( 75 );
		// Replay 1: player 1 walks right on steps 40..69, player 2 left.
		Assert.True( Pl( 0 ).transform.position.x > -40 + 20 );
		Assert.True( Pl( 1 ).transform.position.x < 40 - 20 );

		Wait( 1, "Left" );
		Wait( 120 );
		Assert.Contains( "scene loaded Title", Log() );

		// Demo 4 (Stage 5) runs out its 30 seconds and goes back to the title, the stage not cleared.
		StartDemo( 4, "Stage5_1", GameMain.ChrIndex.Dolis, GameMain.ChrIndex.Bullet );
		Wait( 1850 );
		Assert.Contains( "scene loaded Title", Log() );
		Assert.DoesNotContain( "StageSelect", Log() );
	}

	[Fact]
	public void Dolis_ChargesPowerWhileShooting_WithSubCursorsThatFireToo_AndLosesItOnRelease()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Dolis );
		wgObjPlayerDoris dolis = (wgObjPlayerDoris)Pl( 0 );

		Wait( 125, Shot );
		Assert.Equal( 2, dolis.m_Pow );
		Assert.Equal( 2, dolis.m_CurPos.Length );
		Assert.Contains( "sound 16481", Log() );
		// An enemy beside the cursor, out of the main shot's reach, is hit by a sub-cursor's shot.
		wgObjEnemy en = EnemyAtCursor( "ObjEnSt6_1D" );
		en.transform.position += (Vector3)dolis.GetCurPos( 0 );
		float hp = en.m_HP;
		Wait( 8, Shot );
		Assert.True( en.m_HP < hp );

		Wait( 2 );
		Assert.Equal( 0, dolis.m_Pow );
	}

	[Fact]
	public void Pause_StartOpensTheMenuAndHoldsTheStage()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		Wait( 1, "Start" );
		Wait( 10 );
		Assert.Contains( "scene loaded MainMenu", Log() );

		Wait( 30, "Right" );
		Assert.Equal( 0, Pl( 0 ).transform.position.x );
	}

	//---------------------------------------------------------
	// rules
	//---------------------------------------------------------

	[Fact]
	public void Hits_CostALife_GiveInvincibilityAfterTheRestart_AndTheLastOneStartsTheContinueOffer()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		wgObjPlayer pl = Pl( 0 );
		Info( 0 ).m_Zanki = new ScrambleInt( 1 );

		pl.SetDamage( null, 1, wgObjCharacter.AtbBit.Init );
		Assert.True( pl.ChkFlag( wgObjPlayer.Flag.Dead ) );
		Assert.False( GameMain.m_isNoMiss );
		Wait( 95 );
		Assert.False( pl.ChkFlag( wgObjPlayer.Flag.Dead ) );
		Assert.Equal( 0, (int)Info( 0 ).m_Zanki );
		Assert.False( Info( 0 ).isGameOver );

		// Invincible for a while after coming back.
		pl.SetDamage( null, 1, wgObjCharacter.AtbBit.Init );
		Assert.False( pl.ChkFlag( wgObjPlayer.Flag.Dead ) );
		Wait( 120 );

		pl.SetDamage( null, 1, wgObjCharacter.AtbBit.Init );
		Wait( 70 );
		Assert.True( Info( 0 ).isGameOver );
		Assert.Contains( "text \"CONTINUE 9\"", Log() );
	}

	[Fact]
	public void AimedShots_OfTheStage4Runners_CostALife()
	{
		StartStage( "Stage4_1", GameMain.ChrIndex.Clint );
		WaitFor( () => Pl( 0 ).ChkFlag( wgObjPlayer.Flag.Dead ), 400 );
	}

	[Fact]
	public void GameOver_OfTwoPlayers_ComesOnlyWhenTheSharedStockIsGoneForBoth()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint, GameMain.ChrIndex.Dolis );
		GameMain.m_TotalPlayerStock = new ScrambleInt( 1 );

		Pl( 0 ).SetDamage( null, 1, wgObjCharacter.AtbBit.Init );
		Pl( 1 ).SetDamage( null, 1, wgObjCharacter.AtbBit.Init );
		Wait( 70 );
		Assert.Equal( 0, (int)GameMain.m_TotalPlayerStock );
		Assert.True( Info( 0 ).isGameOver ^ Info( 1 ).isGameOver );
		Assert.False( GameMain.ChkGameOverAll() );

		// Past the restart and its invincibility.
		Wait( 220 );
		wgObjPlayer alive = Info( 0 ).isGameOver ? Pl( 1 ) : Pl( 0 );
		alive.SetDamage( null, 1, wgObjCharacter.AtbBit.Init );
		Wait( 70 );
		Assert.True( GameMain.ChkGameOverAll() );
		Assert.Contains( "text \"CONTINUE 9\"", Log() );
	}

	/// A single player with a score loses the last life: the continue offer comes up.
	/// The shot button is held through the death.
	static void ContinueOffer( GameMain.ChrIndex chr, int score )
	{
		StartStage( "Stage1_1", chr );
		Pl( 0 ).AddScore( score );
		Info( 0 ).m_Zanki = new ScrambleInt( 0 );
		Pl( 0 ).SetDamage( null, 1, wgObjCharacter.AtbBit.Init );
		Wait( 70, Shot );
	}

	[Fact]
	public void Continue_Yes_ClearsTheScoresAndGoesBackToPlayerSelect()
	{
		ContinueOffer( GameMain.ChrIndex.Bullet, 1234 );
		// Held on, it answers nothing; a new press answers YES.
		Wait( 30, Shot );
		Assert.False( GameMain.m_isContinue );

		Step();
		Wait( 1, Shot );
		Wait( 40 );

		Assert.True( GameMain.m_isContinue );
		Assert.Equal( 0, (int)Info( 0 ).m_Score );
		Assert.Contains( "scene loaded PlayerSelectSingle", Log() );
	}

	[Fact]
	public void Continue_No_EntersTheScoreAndGoesToThankYouThenTitle()
	{
		ContinueOffer( GameMain.ChrIndex.Clint, 4321 );

		Wait( 1, "Right" );
		Wait( 1 );
		Assert.Contains( "text \" YES >NO\"", Log() );
		Wait( 1, Shot );
		Wait( 600 );

		Assert.False( GameMain.m_isContinue );
		Assert.Equal( 4321, Common.m_SaveData.m_ScoreEntry[ 0 * 4 + 0 ].m_Score );
		Assert.Contains( "scene loaded ThankYouForPlaying", Log() );
		Assert.Contains( "scene loaded Title", Log() );
	}

	[Fact]
	public void Score_GivesAnExtraLifePerHundredThousand_ToTheOwnStockAloneAndTheSharedStockInMulti()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		int stock = (int)Info( 0 ).m_Zanki;
		Pl( 0 ).AddScore( 95000 );
		Assert.Equal( stock, (int)Info( 0 ).m_Zanki );
		Pl( 0 ).AddScore( 115000 );
		Assert.Equal( stock + 2, (int)Info( 0 ).m_Zanki );
		Assert.Contains( "sound 49171", Log() );

		StartStage( "Stage1_1", GameMain.ChrIndex.Clint, GameMain.ChrIndex.Annie );
		Pl( 1 ).AddScore( 60000 );
		Pl( 0 ).AddScore( 60000 );
		Assert.Equal( 4, (int)GameMain.m_TotalPlayerStock );
		Assert.Equal( 120000, (int)GameMain.m_TotalScore );
	}

	[Fact]
	public void Bomb_UsesOneAndHitsTheEnemies_ButNotWithoutBombsLeft()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		wgObjEnemy en = EnemyAtCursor( "ObjEnSt6_1D" );
		en.m_HP = 100;

		Wait( 1, "C" );
		Wait( 25 );
		Assert.Equal( 2, Info( 0 ).m_Bomb );
		Assert.Equal( 90, en.m_HP );

		Info( 0 ).m_Bomb = 0;
		Wait( 1, "C" );
		Wait( 25 );
		Assert.Equal( 90, en.m_HP );
	}

	[Fact]
	public void Lasso_StunsWhatItCatches_AndImmuneEnemiesAreLeftAlone()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Annie );
		wgObjEnemy en = EnemyAtCursor( "ObjEnSt6_1D" );
		wgObjEnemy immune = EnemyAtCursor( "ObjEnSt6_1D" );
		immune.SetAtb( wgObjCharacter.AtbBit.Lasso );

		Wait( 1, "X" );
		Wait( 10 );

		Assert.True( en.m_Shibire > 0 );
		Assert.Equal( 0, immune.m_Shibire );
	}

	[Fact]
	public void Gatling_StartsWhenTheGaugeIsFull_AndEndsWhenItDrains()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		GameObject en = GameMain._GameMain.ObjGen( "ObjEnST7A", new Vector3( 0, 100, 0 ), 0 );
		Wait( 2 );
		Pl( 0 ).AddGatling( GameMain.DGatlingPix );
		Assert.True( Info( 0 ).isGatlingMode );

		// 40 steps of the burst, which hold every other object, then 0.1 a step for 560 steps.
		Step();
		float x = en.transform.position.x;
		Wait( 38 );
		Assert.Equal( x, en.transform.position.x );
		Wait( 5 );
		Assert.NotEqual( x, en.transform.position.x );
		Wait( 656 );
		Assert.False( Info( 0 ).isGatlingMode );
		Assert.Equal( 0, Info( 0 ).m_GatlingVal );
	}

	[Fact]
	public void Scroll_FollowsThePlayer_AndIsClampedToTheMap()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		Wait( 200, "Right" );

		float limit = ( StageRoot.MapW - GameMain.ScrW ) * 0.5f;
		Assert.Equal( -limit, GameMain._GameMain.m_ScrollPos.x );
		Assert.Equal( limit, GameMain.GetSubCamera().transform.position.x );
		Assert.True( Pl( 0 ).transform.position.x <= limit + GameMain.ScrW / 2 );
	}

	[Fact]
	public void Background_BreaksACellOnlyWhileItIsADamageMap()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		Vector3 pos = new Vector3( 8, StageRoot.Ground + 8, 0 );
		Assert.Equal( 0, GameMain.BGBreak( pos, Pl( 0 ) ) );

		StageRoot._StageRoot.AddDamageMap( GameMain._GameMain._BGArray[ 0 ] );
		Assert.Equal( 0, GameMain.BGBreak( pos, Pl( 0 ) ) );
		Assert.Equal( 0, GameMain.BGBreak( pos, Pl( 0 ) ) );
		Assert.Equal( 1, GameMain.BGBreak( pos, Pl( 0 ) ) );
		Assert.Equal( 0, GameMain.BGBreak( pos, Pl( 0 ) ) );
		Assert.Equal( 100, (int)Info( 0 ).m_Score );
	}

	[Fact]
	public void StageScript_ItsSpawnValuesReachTheCode_BossVariantFliesOff_MoneyBagBursts_ConvPowDropsAGun()
	{
		// Stage 2's script spawns the mushroom with Yobi.w 1 (its boss variant) and a ConvPow drop,
		// and with it the money bag.
		StartStage( "Stage2_1", GameMain.ChrIndex.Clint );
		wgObjEnSt2G boss = null;
		WaitFor( () => ( boss = Find<wgObjEnSt2G>() ) != null && boss.m_Yobi.w != 0 );
		Wait( 2 );
		Assert.Equal( 8, boss.Step0() );
		Assert.Equal( 20, UnityEngine.Object.FindObjectsOfType<wgObjItemBill>().Length );
		float y = boss.transform.position.y;
		Wait( 30 );
		Assert.True( boss.transform.position.y > y + 20 );
		// Bills drifting onto the player, touched before they can be taken, are taken later.
		Wait( 70 );
		Assert.True( (int)Info( 0 ).m_Score >= 3000 );

		boss.SetDamage( Pl( 0 ), 10, wgObjCharacter.AtbBit.Init );
		Wait( 2 );
		Assert.Contains( Find<wgObjItem>().m_ItemType, new[]{ ItemType.PowSGun, ItemType.PowMGun, ItemType.PowGGun, ItemType.PowLGun } );
	}
}
