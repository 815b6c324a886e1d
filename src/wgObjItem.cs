/*
 * A collectible item that pops up, bobs in place, and flies to a player's bar when hit. _Init
 * fixes the item type, and _Step runs the current step from a table ordered like Step. SetDamage
 * records the player and jumps to the Dead step, which carries the item over 16 frames, applies
 * its score, gun or bomb effect, and then releases it.
 */
using System;
using UnityEngine;

public class wgObjItem : wgObjEnemy {
	enum Step {
		Init,
		Strike,
		Damage,
		Dead,
		Init2,
		Up,
		Wait,
	}

	[System.NonSerialized]
	public ItemType m_ItemType;
	[System.NonSerialized]
	public wgObjPlayer m_Player;

	int m_Timer;
	Vector3 m_PosBackup;

	/// <summary>
	/// GetScore indexes this by item type value minus one, so a value of 1 scores 500 and a value
	/// of 4 scores 5000.
	/// </summary>
	static int[] _ScoreTbl = new int[] {500, 1000, 1500, 5000};

	/// <summary>
	/// Bob offsets indexed by m_Timer&amp;15: the item rises by 1, returns, dips to -1 and returns,
	/// repeating every 16 frames.
	/// </summary>
	static float[] _YOfsTbl = new float[] {
		0,0,1,1, 1,1,1,0, 0,0,-1,-1, -1,-1,-1,0
	};

	ItemType[] ConvPowTbl = new ItemType[] {
		ItemType.PowSGun,
		ItemType.PowMGun,
		ItemType.PowGGun,
		ItemType.PowLGun,
	};

	/// <summary>
	/// Fixed power items index this by item type value minus 10; PowHatena picks from it at random.
	/// </summary>
	wgObjPlayer.GunType[] _GunTbl = new wgObjPlayer.GunType[]
	{
		wgObjPlayer.GunType.SGun,
		wgObjPlayer.GunType.MGun,
		wgObjPlayer.GunType.GGun,
		wgObjPlayer.GunType.LGun,
	};

	public override void _Init() {
		base._Init();
		transform.SetPosZ(34);

		// A ConvPow item is resolved here into one of the four fixed gun power types, so the Dead
		// switch needs no ConvPow case.
		if( m_ItemType == ItemType.ConvPow ) {
			m_ItemType = ConvPowTbl[GameMain.GetRandom(ConvPowTbl.Length)];
		}
	}
	public override void _PriStep() {
		base._PriStep();

		// On three frames in four the attribute is 0, and every fourth frame alternates it:
		// SystemTimer 0 gives -1, 4 gives -2 and 8 gives -1.
		if ((GameMain.SystemTimer & 3) != 0) {
			m_SpriteRenderer.m_Atb = 0;
		} else {
			m_SpriteRenderer.m_Atb = (GameMain.SystemTimer & 4) == 0 ? -1 : -2;
		}
	}

	public override void _Step() {
		StepDelegate[] Tbl = new StepDelegate[] {
			StepInit,
			StepStrike,
			StepDamage,
			_StepDead,
			_StepInit2,
			_StepUp,
			_StepWait,
		};

		Step0TblJumpEnemy( Tbl );
	}

	//--------------------------------

	void _StepInit2() {
		AnmSetChk( (int)m_ItemType );
		m_Spd.y = 3.0117648f;
		Step0Inc();
	}
	void _StepUp() {
		// The speed starts at 3.0117648 and loses 0.15686275 per frame, so it passes -2.7607844
		// after 37 frames and the item then starts to bob.
		m_Spd.y -= 0.15686275f;
		transform.AddPosY( m_Spd.y );

		if( m_Spd.y <= -2.7607844f ) {
			ResetAtb(AtbBit.Shot);
			m_PosBackup = transform.localPosition;
			m_Timer = 0;
			Step0Inc();
		}
	}
	void _StepWait() {
		m_Timer++;
		transform.SetLocalPosY(m_PosBackup.y + _YOfsTbl[m_Timer&15]);
	}

	void GetScore(ItemType _ItemType) {
		AnmSet( (int)_ItemType-1+20 );
		m_Player.AddScore( _ScoreTbl[(int)_ItemType-1] );
		m_Player.SetWindowSmile();
	}

	//--------------------------------
	void _StepDead() {
		switch( m_Step1 ) {
			case 0:
				AnmSet( (int)m_ItemType );
				transform.SetPosZ( -30 );
				BarPlayer Bar = GameMain.GetBarBase().GetBarPlayer(m_Player.m_PlIndex);
				m_PosBackup = Bar.transform.position;
				transform.parent = GameMain.GetSubCamera().transform;
				m_Timer = 16;
				// This per-frame speed covers the distance to the bar in exactly m_Timer (16)
				// frames, and zeroing z limits the motion to x and y.
				m_Spd = (m_PosBackup - transform.localPosition) * (((float)1.0) / m_Timer);
				m_Spd.z = 0;
				GameMain.m_StageItemBonus++;
				Step1Inc();
				break;
			case 1:
				transform.AddPos(m_Spd.x, m_Spd.y, 0);
				m_Timer--;
				if( m_Timer <= 0 ) {
					transform.localPosition = m_PosBackup;

					switch( m_ItemType ) {
						// Score items skip Release, and step 2 keeps drifting the score sprite by
						// the last y speed.
						case ItemType.Bonus500:
						case ItemType.Bonus1000:
						case ItemType.Bonus1500:
						case ItemType.Bonus5000:
							GetScore(m_ItemType);
							Step1Inc();
						return;
						case ItemType.PowSGun:
						case ItemType.PowMGun:
						case ItemType.PowGGun:
						case ItemType.PowLGun:
							// Dolis gets no gun from a power item: only a 1000 bonus on time-clear
							// stages, and otherwise nothing before release.
							if( m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis ) {
								if( GameMain.GetClearType() == GameMain.STAGE_CLEAR_TYPE.Time ) {
									GetScore(ItemType.Bonus1000);
									Step1Inc();
									return;
								}
							} else {
								SoundManager.StartSound(28688);
								m_Player.SetGun( _GunTbl[(int)m_ItemType-10], 50 );
							}
							break;
						case ItemType.PowHatena:
							if( m_Player.m_ChrIndex == GameMain.ChrIndex.Dolis ) {
								if( GameMain.GetClearType() == GameMain.STAGE_CLEAR_TYPE.Time ) {
									GetScore(ItemType.Bonus1000);
									Step1Inc();
								}
							} else {
								SoundManager.StartSound(28688);
								if( GameMain.GetRandom(4) > 0 ) {
									m_Player.SetGun( _GunTbl[GameMain.GetRandom(_GunTbl.Length)], 50 );
								} else {
									SoundManager.StartSound(28689);
									m_Player.SetGun( wgObjPlayer.GunType.PGun, 50 );
								}
							}
							break;
						case ItemType.Bomb:
							SoundManager.StartSound(47122);
							m_Player.AddBomb();
						break;
					}
					Release();
				}
				break;
			case 2:
				transform.AddLocalPosY(m_Spd.y);
				break;
		}
	}

	//--------------------------------
	public override void SetDamage(wgObjPlayer Player, float Damage, AtbBit Bit, int Combo = 1) {
		if( Player == null ) {
			return;
		}
		m_Player = Player;
		SetAtb( AtbBit.NormalBomb|AtbBit.OptionBomb|AtbBit.Player|AtbBit.Shot);
		m_Shibire = 0;
		Step0Set((int)Step.Dead);
	}
}
