/*
 * Tests that run the game's objects inside a live stage started through TestSetup. Each test
 * starts a stage with chosen characters, spawns prefabs through GameMain's ObjGen or waits for the
 * stage script to spawn them, and steps frames. It then checks the enemies' fields, current step,
 * hit points and release. Every test starts a stage before anything else, because ObjGen belongs
 * to that running stage's GameMain.
 */
using UnityEngine;
using Xunit;
using static TestSetup;

/// The in-game object system as a stage joins it: the stage script's generator spawning prefabs
/// by name, enemies made through the stage's ObjGen on their step table, damage, stun and death,
/// and the enemy shots.
public class ObjectTests
{
	/// <summary>
	/// Spawns the prefab at (x, y, 0) with the running stage's ObjGen and returns its T component,
	/// which is null if the prefab has none.
	/// </summary>
	static T Make<T>( string prefab, float x, float y ) where T : wgObjEnemy
	{
		return GameMain._GameMain.ObjGen( prefab, new Vector3( x, y, 0 ), 0 ).GetComponent<T>();
	}

	//---------------------------------------------------------
	// jobs
	//---------------------------------------------------------

	[Fact]
	public void Generator_TheStageScriptSpawnsItsEnemiesByNameWithTheItemAndScoreItGives()
	{
		StartStage( "Stage3_1", GameMain.ChrIndex.Clint );
		WaitFor( () => Find<wgObjEnSt3C>() != null );
		wgObjEnSt3C en = Find<wgObjEnSt3C>();
		// One frame after the enemy appears, so it has run before its init flag and spawn values
		// are read.
		Step();

		Assert.True( en.isInit );
		Assert.Equal( ItemType.Bonus1000, en.m_Item );
		Assert.Equal( wgObjEnemy.ScoreType.Score500, en.m_Score );
		Assert.Equal( -150f, en.m_StartPos.x );
		Assert.Equal( -64f, en.m_StartPos.y );
	}

	[Fact]
	public void Enemy_KilledByAPlayerScoresAndDropsItsItem_TheStageClearSweepsEnemiesAndShots()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		wgObjEnemy en = Make<wgObjEnemy>( "ObjEnST7A", 0, 100 );
		wgObjEnemy other = Make<wgObjEnemy>( "ObjEnST7A", 50, 100 );
		wgObjEnemy shot = Make<wgObjEnemy>( "ObjEnShotNormal", 100, 100 );
		en.m_Item = ItemType.Bomb;
		en.m_Score = wgObjEnemy.ScoreType.Score500;
		Step();

		// 100 shot damage from player 0 kills the enemy, so its Score500 type adds 500 and its
		// item drops.
		en.SetDamage( GameMain.GetPlayer( 0 ), 100, wgObjCharacter.AtbBit.Shot );
		Assert.Equal( 500, (int)GameMain.GetPlayerInfo( 0 ).m_Score );
		Assert.Equal( ItemType.Bomb, Find<wgObjItem>().m_ItemType );

		GameMain._GameMain.AllClearEnemy();
		GameMain._GameMain.AllClearEnShot();
		// AllClearEnemy sends a live enemy to its dead step, while AllClearEnShot releases the
		// shot at once.
		Assert.Equal( wgObjEnemy.DStepDead, other.Step0() );
		Assert.True( shot.isRelease );
		Step();
		// Unity's overloaded == makes destroyed objects equal null, so all three are gone after
		// one frame.
		Assert.True( en == null && other == null && shot == null );
	}

	//---------------------------------------------------------
	// rules
	//---------------------------------------------------------

	[Fact]
	public void Enemy_StartsWhereItWasMade_SoTheSaucerComesDownFromItsOwnHeightToIt()
	{
		StartStage( "Stage2_1", GameMain.ChrIndex.Clint );
		wgObjEnemy en = Make<wgObjEnemy>( "ObjEnSt2H", 0, 40 );
		Step();
		Assert.Equal( 158f, en.transform.position.y );

		// The saucer is made at height 40 but starts at 158, so by step 5 it should be back near
		// 40.
		WaitFor( () => en.Step0() == 5, 200 );
		Assert.InRange( en.transform.position.y, 30f, 50f );
	}

	[Fact]
	public void StepTable_HitStopHoldsIt_IgnoredKindsDoNothing_AStunRunsTheDamageStep_ButOnlyWhereTheTableHasOne()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		wgObjEnemy en = Make<wgObjEnemy>( "ObjEnST7A", 0, 100 );
		wgObjEnemy runner = Make<wgObjEnemy>( "ObjEnSt4A", 0, StageRoot.Ground );
		Step();
		// The Stage 4 runner's slot 2 is its death: a stun leaves it running.
		runner.SetDamage( null, 1, wgObjCharacter.AtbBit.Lasso );
		Step();
		Assert.NotEqual( 2, runner.Step0() );
		Assert.False( runner.isRelease );

		float x = en.transform.position.x;
		// A hit stop of 2 holds the enemy still for two frames, and it moves again on the third.
		en.m_HitStop = 2;
		Wait( 2 );
		Assert.Equal( x, en.transform.position.x );
		Step();
		Assert.NotEqual( x, en.transform.position.x );

		// The enemy now ignores shots, so only the bomb's 1.5 damage should reach its hit points.
		en.SetAtb( wgObjCharacter.AtbBit.Shot );
		en.SetDamage( null, 1, wgObjCharacter.AtbBit.Shot );
		en.SetDamage( null, 1.5f, wgObjCharacter.AtbBit.Bomb );
		Assert.Equal( 2.5f, en.m_HP );
		Assert.Equal( wgObjCharacter.DDmgFlash, en.m_DmgFlash );

		en.SetDamage( null, 1, wgObjCharacter.AtbBit.Lasso );
		Assert.Equal( wgObjEnemy.DStepDamage, en.Step0() );
		Assert.Equal( 2.5f, en.m_HP );
		// The stun leaves hit points alone and keeps the damage step until DShibire frames have
		// passed.
		Wait( wgObjCharacter.DShibire - 1 );
		Assert.Equal( wgObjEnemy.DStepDamage, en.Step0() );
		Step();
		Assert.Equal( wgObjEnemy.DStepMain, en.Step0() );
	}

	[Fact]
	public void EnemyShot_ShotDownHurtsNobody()
	{
		StartStage( "Stage1_1", GameMain.ChrIndex.Clint );
		wgObjPlayer pl = GameMain.GetPlayer( 0 );
		// The shot is made 24 above the player's position, on the body, before the player shoots
		// it down.
		Vector3 body = pl.transform.position + new Vector3( 0, 24, 0 );
		wgObjEnemy shot = Make<wgObjEnemy>( "ObjEnSt8BossShot", body.x, body.y );
		Step();
		shot.SetDamage( pl, 1, wgObjCharacter.AtbBit.Shot );
		Wait( 2 );
		Assert.False( pl.ChkFlag( wgObjPlayer.Flag.Dead ) );
	}
}
