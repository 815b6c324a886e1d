using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player character. It walks on the ground line with the pad, aims with its cursor, shoots
/// at the cursor while the shot button is held, throws the lasso and the dynamite, picks up
/// items by touch, and loses a life when an enemy attack reaches it.
/// </summary>
public class wgObjPlayer : wgObjCharacter {
	public enum GunType {
		Normal,
		SGun,
		MGun,
		GGun,
		LGun,
		PGun,
		VGun,
	}

	public enum Flag {
		Dead		= 1,
		MoveCursor	= 2,
	}

	// Step numbers the cursor reads: 5 shooting (Bullet's lock-on), 6 lasso, 11 dynamite.
	protected enum Step {
		Init,
		Normal,
		Miss,
		Restart,
		GameOver,
		Shot,
		Lasso,
		Bomb = 11,
	}

	// Pad bits: 1 left, 2 right, 4 up, 8 down, 16 shot, 32 lasso (the jump button), 64 bomb.
	public const int PadShot = 16;
	public const int PadLasso = 32;
	public const int PadBomb = 64;

	[NonSerialized]
	public int m_PlIndex;
	public GameMain.ChrIndex m_ChrIndex;
	public wgObjCursor m_ObjCurosr;
	public wgObjGatling m_ObjGatling;
	[NonSerialized]
	public bool isDynamiteCursor;

	public string m_ShotPrefab = "ObjPlShot";
	public string m_YakyouPrefab = "ObjEffYakyou";
	public float m_WalkSpd = 1.5f;
	public int m_BodyW = 16;
	// 48 high: the enemies aim their shots 40 above a player's feet.
	public int m_BodyH = 48;
	List<wgObjEnemy> m_Touching = new List<wgObjEnemy>();

	// Per gun: steps between shots, damage, and the size of the hit at the cursor.
	protected static int[] _ShotRateTbl = { 6, 8, 3, 10, 4, 6, 2 };
	protected static float[] _ShotDmgTbl = { 1.0f, 1.0f, 0.75f, 3.0f, 1.5f, 2.0f, 1.0f };
	protected static int[] _ShotSizeTbl = { 16, 40, 16, 32, 24, 48, 20 };

	protected Pad m_Pad = new Pad();
	protected int m_Flag;
	protected int m_ShotTimer;
	protected int m_Timer;
	protected int m_Muteki;
	protected Vector3 m_BombPos;

	public GameMain.PlayerInfo PlayerInfo()
	{
		return GameMain.GetPlayerInfo( m_PlIndex );
	}

	public bool ChkFlag( Flag f )
	{
		return ( m_Flag & (int)f ) != 0;
	}

	protected void SetFlag( Flag f, bool Val )
	{
		if( Val ){
			m_Flag |= (int)f;
		}else{
			m_Flag &= ~(int)f;
		}
	}

	/// <summary>
	/// Held pad bits. Nothing reads as held while the stage keeps the pad inactive.
	/// </summary>
	public bool PadLev( int Bit )
	{
		if( !GameMain.ChkPadActive() ){ return false; }
		return ( m_Pad.GetLev() & Bit ) != 0;
	}

	public bool PadTrg( int Bit )
	{
		if( !GameMain.ChkPadActive() ){ return false; }
		return ( m_Pad.GetTrg() & Bit ) != 0;
	}

	public GunType GetGun()
	{
		return PlayerInfo().m_GunType;
	}

	/// <summary>
	/// True while the player is under control (standing or shooting), or out of the game, so a
	/// stage script waiting on every player does not wait on one that has gone.
	/// </summary>
	public bool SyncNormal()
	{
		return m_Step0 == (int)Step.Normal || m_Step0 == (int)Step.Shot || m_Step0 == (int)Step.GameOver;
	}

	/// <summary>
	/// A shot is falling from above: the bar face looks out for a second.
	/// </summary>
	public void LookOut()
	{
		GetBar().SetFace( BarPlayer.Face.LookOut, 60 );
	}

	public void SetWindowSmile()
	{
		GetBar().SetFace( BarPlayer.Face.Smile, 60 );
	}

	/// <summary>
	/// Adds to this player's score and the shared total. An extra life comes for every 100000
	/// boundary crossed, as GameMain.AddBossScore does: one player adds to its own stock, two or
	/// more to the shared stock.
	/// </summary>
	public void AddScore( int Val )
	{
		GameMain.PlayerInfo _PlayerInfo = PlayerInfo();

		_PlayerInfo.m_Score += Val;
		GameMain.m_TotalScore += Val;

		if( GameMain.m_StartPlayerNum <= 1 )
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
			int Over = (int)GameMain.m_TotalScore/100000 - GameMain.m_TotalScoreBackUp/100000;
			if( Over > 0 )
			{
				GameMain.m_TotalPlayerStock += Over;
				GameMain.m_TotalScoreBackUp = (int)GameMain.m_TotalScore;
				SoundManager.StartSound( 49171 );
			}
		}
	}

	public void SetGun( GunType Gun, int Bullet )
	{
		PlayerInfo().m_GunType = Gun;
		PlayerInfo().m_Bullet = Bullet;
	}

	public void AddBomb()
	{
		PlayerInfo().m_Bomb++;
	}

	protected BarPlayer GetBar()
	{
		return GameMain.GetBarBase().GetBarPlayer( m_PlIndex );
	}

	//--------------------------------
	public override void _Init()
	{
		base._Init();
		m_ChrIndex = PlayerInfo().m_ChrIndex;
		transform.SetPosY( StageRoot.Ground );
		SetDefRect( 0, m_BodyH/2, m_BodyW, m_BodyH );
		// The cursor starts above the player.
		m_ObjCurosr.transform.position = transform.position + new Vector3( 0, 96, 0 );
		Step0Set( (int)Step.Normal );
	}

	public override void _PriStep()
	{
		base._PriStep();
		// The title demo plays recorded input instead of the pads.
		m_Pad.Update( m_PlIndex, GameMain.isTitleDemo );
	}

	public override void _Step()
	{
		if( m_Muteki > 0 ){ m_Muteki--; }

		switch( (Step)m_Step0 ){
		case Step.Normal:	StepNormal();	break;
		case Step.Shot:		StepShot();		break;
		case Step.Lasso:	StepLasso();	break;
		case Step.Bomb:		StepBomb();		break;
		case Step.Miss:		StepMiss();		break;
		case Step.Restart:	StepRestart();	break;
		case Step.GameOver:	break;
		}

		UpdateGatling();

		// Blinks while invincible; hidden once out of the game.
		m_SpriteRenderer.enabled = m_Step0 != (int)Step.GameOver && ( m_Muteki & 2 ) == 0;
	}

	void StepNormal()
	{
		SetFlag( Flag.MoveCursor, true );
		Walk();
		TouchItems();
		if( StartAttack() ){ return; }
		if( PadLev( PadShot ) ){
			Step0Set( (int)Step.Shot );
		}
	}

	protected virtual void StepShot()
	{
		// Standing still while shooting; only the cursor moves.
		TouchItems();
		if( StartAttack() ){ return; }
		if( !PadLev( PadShot ) ){
			m_ShotTimer = 0;
			Step0Set( (int)Step.Normal );
			return;
		}
		if( m_ShotTimer > 0 ){
			m_ShotTimer--;
		}
		if( m_ShotTimer > 0 ){ return; }
		Fire();
	}

	bool StartAttack()
	{
		if( PadTrg( PadBomb ) && PlayerInfo().DecBomber() ){
			m_BombPos = m_ObjCurosr.transform.position;
			isDynamiteCursor = true;
			m_Timer = 20;
			Step0Set( (int)Step.Bomb );
			return true;
		}
		if( PadTrg( PadLasso ) ){
			m_Timer = 24;
			Step0Set( (int)Step.Lasso );
			return true;
		}
		return false;
	}

	void Walk()
	{
		float Dir = 0;
		if( PadLev( 1 ) ){ Dir -= 1; }
		if( PadLev( 2 ) ){ Dir += 1; }
		if( Dir == 0 ){ return; }
		DFlagHRev = Dir < 0;
		float x = transform.position.x + Dir * m_WalkSpd;
		x = ClipScreenX( x, m_BodyW/2 );
		float Edge = StageRoot.MapW * 0.5f - m_BodyW/2;
		x = Mathf.Clamp( x, -Edge, Edge );
		transform.SetPosX( x );
	}

	/// <summary>
	/// One shot at the cursor. Guns other than Normal use a bullet a shot and fall back to Normal
	/// when they run out; gatling mode fires the VGun without using bullets.
	/// </summary>
	protected virtual void Fire()
	{
		GameMain.PlayerInfo Info = PlayerInfo();
		GunType Gun = Info.isGatlingMode ? GunType.VGun : Info.m_GunType;

		m_ShotTimer = _ShotRateTbl[ (int)Gun ];

		Vector3 Pos = m_ObjCurosr.transform.position;
		int Size = _ShotSizeTbl[ (int)Gun ];
		GameObject go = ObjGen( m_ShotPrefab, Pos, (int)GameMain.DISP_PRI.PlShot );
		go.GetComponent<wgObjPlShot>().SetShot( this, _ShotDmgTbl[ (int)Gun ], Size, Size );

		// The spent casing flies out behind.
		GameObject yk = ObjGen( m_YakyouPrefab, transform.position + new Vector3( 0, 16, 0 ), 0 );
		yk.GetComponent<wgObjEffYakyou>().SetTarget( transform.position + new Vector3( DFlagHRev ? 24 : -24, 0, 0 ), Gun );

		if( !Info.isGatlingMode && Info.m_GunType != GunType.Normal ){
			Info.m_Bullet--;
			if( Info.m_Bullet <= 0 ){
				SetGun( GunType.Normal, 0 );
			}
		}
	}

	/// <summary>
	/// Hits on enemies fill the gatling gauge; a full gauge starts gatling mode, which drains it.
	/// </summary>
	public void AddGatling( float Val )
	{
		GameMain.PlayerInfo Info = PlayerInfo();
		if( Info.isGatlingMode ){ return; }
		Info.m_GatlingVal += Val;
		if( Info.m_GatlingVal >= GameMain.DGatlingPix ){
			Info.m_GatlingVal = GameMain.DGatlingPix;
			Info.isGatlingMode = true;
			m_ObjGatling.transform.position = transform.position;
			m_ObjGatling.StartGatlingMode();
		}
	}

	void UpdateGatling()
	{
		GameMain.PlayerInfo Info = PlayerInfo();
		if( !Info.isGatlingMode ){ return; }
		// A full gauge lasts 56 / 0.1 = 560 steps.
		Info.m_GatlingVal -= 0.1f;
		if( Info.m_GatlingVal <= 0 ){
			Info.m_GatlingVal = 0;
			Info.isGatlingMode = false;
		}
	}

	void StepLasso()
	{
		SetFlag( Flag.MoveCursor, false );
		// The rope reaches the cursor on the 8th step and catches what it touches there.
		if( m_Timer == 16 ){
			Vector3 Pos = m_ObjCurosr.transform.position;
			HitEnemies( wgObjSys.PROCESS_MOVE.Object, Pos, 32, 32, 0, AtbBit.Lasso );
		}
		if( --m_Timer <= 0 ){
			Step0Set( (int)Step.Normal );
		}
	}

	void StepBomb()
	{
		SetFlag( Flag.MoveCursor, false );
		if( --m_Timer > 0 ){ return; }
		// The dynamite goes off: every enemy that does not ignore bombs takes 10 and every enemy
		// shot is removed.
		isDynamiteCursor = false;
		GameMain.SetQuake( 16 );
		GameMain.SetScreenFlash( 8, Color.white );
		HitEnemies( wgObjSys.PROCESS_MOVE.Object, m_BombPos, GameMain.ScrW * 2, GameMain.ScrH * 2, 10, AtbBit.NormalBomb );
		wgObjSys.CrawObject( wgObjSys.PROCESS_MOVE.EnShot, delegate( wgObjBase wgObj, object Data )
		{
			wgObjEnShot Work = wgObj as wgObjEnShot;
			if( Work == null ){ return false; }
			if( Work.ChkAtb( AtbBit.NormalBomb ) ){ return false; }
			Work.ApplyDead();
			return false;
		}, null );
		m_Muteki = 30;
		Step0Set( (int)Step.Normal );
	}

	/// <summary>
	/// Walking into an item collects it: the Player kind of attack.
	/// </summary>
	void TouchItems()
	{
		Vector3 Pos = transform.position + new Vector3( 0, m_BodyH/2, 0 );
		List<wgObjEnemy> Touching = new List<wgObjEnemy>();
		HitEnemies( wgObjSys.PROCESS_MOVE.Object, Pos, m_BodyW, m_BodyH, 0, AtbBit.Player, Touching );
		m_Touching = Touching;
	}

	/// <summary>
	/// Calls SetDamage with this player on every enemy of the process whose defence rect meets the
	/// W x H rect centred on Pos and that does not ignore the attack kind.
	/// </summary>
	public int HitEnemies( wgObjSys.PROCESS_MOVE Process, Vector3 Pos, float W, float H, float Damage, AtbBit Bit, List<wgObjEnemy> Touching = null )
	{
		int Count = 0;
		wgObjSys.CrawObject( Process, delegate( wgObjBase wgObj, object Data )
		{
			wgObjEnemy Work = wgObj as wgObjEnemy;
			if( Work == null ){ return false; }
			if( !Work.isInit ){ return false; }
			if( Work.ChkAtb( Bit ) ){ return false; }
			// Bomb marks what no bomb hurts.
			if( Bit == AtbBit.NormalBomb && Work.ChkAtb( AtbBit.Bomb ) ){ return false; }
			if( !wgObjPlShot.ChkDefRect( Work, Pos, W, H ) ){ return false; }
			// A touch (Touching given) that struck, holding the object in hit stop, counts once for as
			// long as it lasts; one that did nothing is tried again next step.
			if( Touching != null && m_Touching.Contains( Work ) ){
				Touching.Add( Work );
				return false;
			}
			Work.SetDamage( this, Damage, Bit, 1 );
			if( Touching != null && Work.m_HitStop > 0 ){ Touching.Add( Work ); }
			Count++;
			return false;
		}, null );
		return Count;
	}

	//--------------------------------
	/// <summary>
	/// An enemy attack reached the player. It is ignored while the player is invincible, already
	/// down or out of the game.
	/// </summary>
	public override void SetDamage( wgObjPlayer Player, float Damage, AtbBit Bit, int Combo = 1 )
	{
		if( m_Muteki > 0 ){ return; }
		if( ChkFlag( Flag.Dead ) ){ return; }
		if( m_Step0 == (int)Step.Init || m_Step0 == (int)Step.GameOver ){ return; }
		if( ChkAtb( Bit ) ){ return; }

		SetFlag( Flag.Dead, true );
		SetFlag( Flag.MoveCursor, false );
		isDynamiteCursor = false;
		GameMain.m_isNoMiss = false;
		PlayerInfo().isGatlingMode = false;
		SetGun( GunType.Normal, 0 );
		GetBar().SetFace( BarPlayer.Face.Damage, 60 );
		m_Timer = 60;
		Step0Set( (int)Step.Miss );
	}

	void StepMiss()
	{
		if( --m_Timer > 0 ){ return; }

		bool isOver;
		if( GameMain.m_StartPlayerNum <= 1 ){
			isOver = PlayerInfo().DecZanki();
		}else{
			// Two or more players share the stock.
			isOver = (int)GameMain.m_TotalPlayerStock <= 0;
			if( isOver ){
				PlayerInfo().isGameOver = true;
			}else{
				GameMain.m_TotalPlayerStock--;
			}
		}

		if( isOver ){
			Step0Set( (int)Step.GameOver );
			if( GameMain.ChkGameOverAll() ){
				GameMain.StartGameOver();
			}
			return;
		}
		m_Timer = 30;
		Step0Set( (int)Step.Restart );
	}

	void StepRestart()
	{
		if( --m_Timer > 0 ){ return; }
		SetFlag( Flag.Dead, false );
		m_Muteki = 120;
		Step0Set( (int)Step.Normal );
	}
}
