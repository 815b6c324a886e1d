using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// The in-game object system as a stage joins it: a generator script spawning prefabs by name,
/// enemies on the step table, damage and death, pauses, the stage process queue, the script
/// commands and the facing, border and rank helpers.
public class ObjectTests
{
	//---------------------------------------------------------
	// a small stage: a disabled GameMain holding the prefabs, and the objects the test makes
	//---------------------------------------------------------
	static PrefabCollect m_Prefabs;

	static void Stage( Action build )
	{
		TestSetup.Fresh();
		EngineHost.RegisterScene( "ObjTest", delegate {
			GameObject root = Scenes.Obj( "GameMain" );
			GameMain gm = Scenes.Add<GameMain>( root );
			gm.enabled = false;
			gm._BGArray = new wgObjBG[0];
			gm.m_Players = new wgObjPlayer[0];
			m_Prefabs = ScriptableObject.CreateInstance<PrefabCollect>();
			Scenes.AddObjectPrefabs( m_Prefabs );
			gm.m_PrefabCollect = m_Prefabs;
			GameMain._GameMain = gm;
			GameMain.InitRandom();
			Scenes.Add<StageRoot>( Scenes.Obj( "StageRoot" ) );
			build();
		} );
		EngineHost.Boot( "ObjTest" );
	}

	static void Frames( int n )
	{
		for( int i = 0; i < n; i++ ) { EngineHost.Frame(); }
	}

	static T Make<T>( string name, float x = 0, float y = 0 ) where T : wgObjEnemy
	{
		GameObject go = Scenes.Obj( name );
		go.transform.position = new Vector3( x, y, 0 );
		T obj = Scenes.Add<T>( go );
		obj.m_HP = 4;
		return obj;
	}

	static int F( float v ) { return BitConverter.ToInt32( BitConverter.GetBytes( v ), 0 ); }

	/// A script in the ObjAnm format: int 1 holds the table's byte offset, the table holds each
	/// animation's byte offset, and strings sit at the end as start/end index pairs.
	static AnmIntArray Script( params int[][] anims )
	{
		List<int> buf = new List<int>{ 0, 8 };
		int code = 2 + anims.Length;
		List<int> body = new List<int>();
		foreach( int[] a in anims ) {
			buf.Add( ( code + body.Count ) * 4 );
			body.AddRange( a );
		}
		buf.AddRange( body );
		AnmIntArray data = ScriptableObject.CreateInstance<AnmIntArray>();
		data.m_IntBuf = buf.ToArray();
		return data;
	}

	//---------------------------------------------------------
	// jobs
	//---------------------------------------------------------

	[Fact]
	public void Generator_SpawnsAPrefabByName_WhichInitsAtItsFirstStepWithTheValuesItWasGiven()
	{
		wgObjGen gen = null;
		Stage( delegate {
			gen = Scenes.Add<wgObjGen>( Scenes.Obj( "Gen" ) );
			// @gensetcmd 0: "ObjEnST7A" at (32, 8), item Bonus1000, score 2, Yobi.x 1.5; then @end.
			int[] a = new int[25];
			int p = 0;
			a[p++] = 2048; a[p++] = 0; a[p++] = 0; a[p++] = 0; a[p++] = 0;
			a[p++] = 32; a[p++] = 8; a[p++] = 0; a[p++] = (int)ItemType.Bonus1000; a[p++] = 2;
			int nameSlot = p++;
			a[p++] = F( 1.5f ); a[p++] = 0; a[p++] = 0; a[p++] = 0;
			int end = p;
			a[p++] = 0;
			int pair = p;
			byte[] name = System.Text.Encoding.ASCII.GetBytes( "ObjEnST7A\0\0\0" );
			// Indexes are absolute: the table takes ints 0..2, so this animation starts at 3.
			a[nameSlot] = 3 + pair;
			a[pair] = 3 + pair + 2; a[pair + 1] = 3 + pair + 5;
			for( int i = 0; i < 3; i++ ) { a[pair + 2 + i] = BitConverter.ToInt32( name, i * 4 ); }
			a[2] = 3 + end;
			gen.m_AnmData = Script( a );
			gen.m_AnmTblNum = 1;
		} );
		Frames( 1 );
		wgObjEnSt7A en = UnityEngine.Object.FindObjectOfType<wgObjEnSt7A>();
		Assert.NotNull( en );
		Assert.False( en.isInit );
		Assert.Equal( ItemType.Bonus1000, en.m_Item );
		Assert.Equal( wgObjEnemy.ScoreType.Score200, en.m_Score );
		Assert.Equal( 1.5f, en.m_Yobi.x );
		Frames( 1 );
		Assert.True( en.isInit );
		Assert.Equal( 4, en.Step0() );
		Assert.Equal( new Vector3( 32, 8, 0 ), en.m_StartPos );
		Assert.Equal( 4f, en.m_HP );
	}

	[Fact]
	public void Enemy_HitToZeroDiesAndIsReleased_ShotsVanishAtStageClear()
	{
		wgObjEnSt7A en = null;
		wgObjEnShotNormal shot = null;
		Stage( delegate {
			en = Make<wgObjEnSt7A>( "En" );
			en.m_ID = 7;
			shot = Make<wgObjEnShotNormal>( "Shot", 0, 100 );
		} );
		Frames( 1 );
		Assert.Equal( 1, wgObjSys.GetIDCount( 7 ) );
		Assert.Same( en, wgObjSys.GetIDObj( 7 ) );
		GameMain._GameMain.AllClearEnemy();
		GameMain._GameMain.AllClearEnShot();
		Assert.Equal( wgObjEnemy.DStepDead, en.Step0() );
		Assert.True( shot.isRelease );
		Frames( 1 );
		Assert.True( en == null );
		Assert.True( shot == null );
		Assert.Null( wgObjSys.GetIDObj( 7 ) );
	}

	[Fact]
	public void Gatling_PausesTheOthersFortyStepsWhileItKeepsRunning()
	{
		wgObjEnSt7A en = null;
		wgObjGatling gat = null;
		Stage( delegate {
			en = Make<wgObjEnSt7A>( "En" );
			GameObject g = Scenes.Obj( "Gatling" );
			Scenes.Add<MeshRenderer>( g ).material = Scenes.Mat();
			gat = Scenes.Add<wgObjGatling>( g );
		} );
		Frames( 2 );
		en.m_Spd.x = 1;
		gat.StartGatlingMode();
		Frames( 1 );	// the burst sends its first request; the enemy still moves this step
		float x = en.transform.position.x;
		Assert.Equal( 1, gat.Step1() );
		Frames( 38 );
		Assert.Equal( x, en.transform.position.x );
		Assert.True( gat.transform.localScale.x < 1f );
		Frames( 5 );	// the burst has ended and its last request has lapsed
		Assert.Equal( 0, gat.Step1() );
		Assert.True( en.transform.position.x > x );
	}

	//---------------------------------------------------------
	// rules
	//---------------------------------------------------------

	[Fact]
	public void StepTable_HitStopHoldsTheTable_StunRunsTheDamageStepThenReturns()
	{
		wgObjEnSt7A en = null;
		Stage( delegate { en = Make<wgObjEnSt7A>( "En" ); } );
		Frames( 1 );
		en.m_Spd.x = 1;
		en.m_HitStop = 2;
		Frames( 2 );
		Assert.Equal( 0f, en.transform.position.x );
		Frames( 1 );
		Assert.Equal( 1f, en.transform.position.x );

		en.SetDamage( null, 1, wgObjCharacter.AtbBit.Lasso );
		Assert.Equal( wgObjEnemy.DStepDamage, en.Step0() );
		Assert.Equal( 4f, en.m_HP );
		Frames( wgObjCharacter.DShibire - 1 );
		Assert.Equal( wgObjEnemy.DStepDamage, en.Step0() );
		Frames( 1 );
		Assert.Equal( wgObjEnemy.DStepMain, en.Step0() );
	}

	[Fact]
	public void Damage_IgnoredKindsDoNothing_OthersTakeHPAndFlash_ReleaseTwiceIsHarmless()
	{
		wgObjEnSt7A en = null;
		Stage( delegate { en = Make<wgObjEnSt7A>( "En" ); } );
		Frames( 1 );
		en.SetAtb( wgObjCharacter.AtbBit.Shot | wgObjCharacter.AtbBit.Bomb );
		en.SetDamage( null, 1, wgObjCharacter.AtbBit.Shot );
		Assert.Equal( 4f, en.m_HP );
		Assert.Equal( 0, en.m_DmgFlash );
		en.ResetAtb( wgObjCharacter.AtbBit.Shot );
		Assert.False( en.ChkAtb( wgObjCharacter.AtbBit.Shot ) );
		Assert.True( en.ChkAtb( wgObjCharacter.AtbBit.Bomb ) );
		en.SetDamage( null, 1.5f, wgObjCharacter.AtbBit.Shot );
		Assert.Equal( 2.5f, en.m_HP );
		Assert.Equal( wgObjCharacter.DDmgFlash, en.m_DmgFlash );
		Assert.Equal( wgObjEnemy.DStepMain, en.Step0() );
		Frames( 1 );
		Assert.Equal( wgObjCharacter.DDmgFlash - 1, en.m_DmgFlash );

		en.Release();
		en.Release();
		Assert.True( en.isRelease );
		Frames( 1 );
		Assert.True( en == null );
	}

	[Fact]
	public void AddProcess_RunsOnceAfterTheObjectsMoved()
	{
		wgObjEnSt7A en = null;
		Stage( delegate { en = Make<wgObjEnSt7A>( "En" ); } );
		Frames( 1 );
		en.m_Spd.x = 2;
		List<float> seen = new List<float>();
		wgObjSys.AddProcess( wgObjSys.PROCESS_STAGE.Guage, delegate { seen.Add( en.transform.position.x ); } );
		Frames( 2 );
		Assert.Equal( new List<float>{ 2f }, seen );
	}

	[Fact]
	public void Script_SetsAttributesRectsAndStepsAndWaitsItsFrames()
	{
		wgObjEnSt7A en = null;
		Stage( delegate {
			en = Make<wgObjEnSt7A>( "En" );
			// anim 4: SetAtb Anm3, def rect, @wait 3, Step0Set 5, @end; anim 5: release.
			en.m_AnmData = Script(
				new int[]{ 0 }, new int[]{ 0 }, new int[]{ 0 }, new int[]{ 0 },
				new int[]{ 768, 1, (int)wgObjCharacter.AtbBit.Anm3, 800, 1, 0, 8, 16, 24, 15, 3, 17, 0, 5, 0 },
				new int[]{ 17, 4, 0, 0 } );
			en.m_AnmTblNum = 1;
		} );
		Frames( 2 );
		Assert.True( en.ChkAtb( wgObjCharacter.AtbBit.Anm3 ) );
		Assert.Equal( new Rect( 0, 8, 16, 24 ), en.m_DefRectArray[0] );
		Frames( 2 );
		Assert.Equal( 4, en.Step0() );
		Assert.False( en.AnmSync() );
		Frames( 1 );
		Assert.Equal( 5, en.Step0() );
		Frames( 1 );
		Assert.True( en == null );
	}

	[Fact]
	public void Borders_FollowFacingScreenAndMap()
	{
		wgObjEnSt7A en = null;
		Stage( delegate { en = Make<wgObjEnSt7A>( "En", 200, 0 ); } );
		// Screen 426 wide around x 0, map 512 wide.
		Assert.True( en.ChkScrBorderX( -32 ) );
		Assert.False( en.ChkScrBorderX( 0 ) );
		Assert.False( en.ChkMapBorderX( 0 ) );
		Assert.True( en.ChkMapBorderX( -60 ) );
		Assert.True( en.ChkCenterMukiX( 100 ) );
		Assert.True( en.ChkMapBorderMukiX( -60 ) );
		en.Muki2Center();
		Assert.True( en.m_DFlagHRev );
		Assert.False( en.ChkCenterMukiX( 100 ) );
		Assert.False( en.ChkScrBorderMukiX( -32 ) );
		en.XCalcMuki( 2 );
		Assert.Equal( 198f, en.transform.position.x );
		en.PosX2Border( 16 );
		Assert.Equal( 240f, en.transform.position.x );
	}

	[Fact]
	public void RankRand_DrawsExactlyOnceAgainstTheRanksThreshold()
	{
		wgObjEnSt7A en = null;
		Stage( delegate { en = Make<wgObjEnSt7A>( "En" ); } );
		GameMain.InitRandom();
		int first = GameMain.GetRandom();
		int second = GameMain.GetRandom();
		GameMain.InitRandom();
		// Rank 0 reads the first entry.
		Assert.Equal( first < 40000, en.RankRand( 40000, 0, 0, 0, 0, 0, 0, 0 ) );
		Assert.Equal( second, GameMain.GetRandom() );
		Assert.True( en.RankRand( 65536, 0, 0, 0, 0, 0, 0, 0 ) );
		Assert.False( en.RankRand( 0, 65536, 65536, 65536, 65536, 65536, 65536, 65536 ) );
	}
}
