/*
 * A money bag hops and bursts into wgObjItemBill notes. With m_Money set, it bursts into 20 notes
 * in _Init and releases itself. Otherwise it rises at speed 6, falls, throws six notes on reaching
 * the ground, and is released when its landing animation syncs. Hits score 10 each and make it
 * spill notes and bounce.
 */
using UnityEngine;

public class wgObjItemCollBag : wgObjEnemy {
	enum Step {
		Init,
		Strike,
		Damage,
		Dead,
		Init2,
		Bound,
		Land,
	}

	public bool m_Money;
	[System.NonSerialized]
	public wgObjPlayer m_Player;

	int m_Timer;
	float m_Dmg;
	int m_DmgCount;

	Vector3 m_PosBackup;

	public override void _Init() {
		base._Init();
		transform.SetPosZ(34.25f);
		m_Spd.y = 6;

		if ( m_Money ) {
			for( int i = 0; i < 20; i++ ) {
				Vector3 Spd = new Vector3( GameMain.GetRandomFPM(1.0f), GameMain.GetRandomFPM(1.0f), 0);
				Spd = Vector3.Normalize(Spd) * (3.0f + GameMain.GetRandomF(3.0f));
				GenBill( Spd, Vector3.zero,false );
			}
			Release();
		}
	}
	public override void _Step() {
		StepDelegate[] Tbl = new StepDelegate[] {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			_StepInit2,
			_StepBound,
			_StepLand,
		};

		Step0TblJumpEnemy( Tbl );
	}

	void _StepInit2() {
		AnmSetChk(4);
		_StepSub();
	}
	void _StepBound() {
		AnmSetChk(5);
		_StepSub();
	}
	void _StepSub() {
		// Rising uses 0.15 gravity and falling uses 0.075, and the Shot and Lasso bits are set
		// only while rising.
		if( m_Spd.y > 0 ) {
			SetAtb(AtbBit.Shot);
			SetAtb(AtbBit.Lasso);
			m_Spd.y += -0.15f;
		} else {
			ResetAtb(AtbBit.Shot);
			ResetAtb(AtbBit.Lasso);
			m_Spd.y += -0.075f;
		}

		transform.AddPosY( (float)m_Spd.y );

		if( transform.position.y < StageRoot.Ground+28 ) {
			transform.SetPosY(StageRoot.Ground+28);
			m_Shibire = 0;
			SetAtb( AtbBit.NormalBomb|AtbBit.OptionBomb|AtbBit.Player|AtbBit.Shot);

			for( int i = 0; i < 6; i++ ) {
				// Six notes alternate left and right with a small random tilt, spawn 15 below the
				// bag, and start dead so they blink out.
				Vector3 Spd = new Vector3( (i&1) == 0 ? -1 : 1, GameMain.GetRandomFPM(0.3f), 0);
				Spd = Vector3.Normalize(Spd) * (GameMain.GetRandomF(1) * 2 + 1);
				GenBill( Spd, new Vector3(0,-15,0),true );
			}

			// 6 is Step.Land.
			Step0Set(6);
		}
	}
	void _StepLand() {
		AnmSetChk(6);
		if( AnmSync() ) {
			Release();
		}
	}

	//--------------------------------
	public override void SetDamage(wgObjPlayer Player, float Damage, AtbBit Bit, int Combo = 1) {
		if( Player == null ) {
			return;
		}
		m_DmgFlash = 1;
		m_HitStop = 3;
		Player.AddScore(10);
		SoundManager.StartSound(36874);

		// Every 3 damage spills notes. At 1 damage per hit, the bag spills 5 notes and bounces at
		// hits 3 and 6, then spills 20 and dies at hit 9.
		m_Dmg += Damage;
		if( m_Dmg >= 3.0f ) {
			m_DmgCount++;
			if( m_DmgCount >= 3 ) {
				// 全部
				for( int i = 0; i < 20; i++ ) {
					Vector3 Spd = new Vector3( GameMain.GetRandomFPM(1.0f), GameMain.GetRandomFPM(1.0f), 0);
					Spd = Vector3.Normalize(Spd) * (3.0f + GameMain.GetRandomF(3.0f));
					GenBill( Spd, Vector3.zero,false );
				}

				SetAtb( AtbBit.NormalBomb|AtbBit.OptionBomb|AtbBit.Player|AtbBit.Shot);
				m_Shibire = 0;
				Step0Set((int)Step.Dead);
			} else {
				for( int i = 0; i < 5; i++ ) {
					Vector3 Spd = new Vector3( GameMain.GetRandomFPM(1.0f), GameMain.GetRandomFPM(1.0f), 0);
					Spd = Vector3.Normalize(Spd) * 3.0f;
					GenBill( Spd, Vector3.zero,false );
				}

				// Only 3 is removed, so any excess carries toward the next threshold.
				m_Dmg -= 3;
				m_Spd.y = 6;
				Step0Set((int)Step.Bound);
				AnmSet(5);
			}
		}

	}

	/// <summary>
	/// Spawns a note at the bag's position plus Ofs with Dir as its starting speed; dead starts its
	/// blink countdown at once.
	/// </summary>
	void GenBill( Vector3 Dir, Vector3 Ofs, bool dead=false ) {
		GameObject Ent = ObjGen("ObjItemBill", transform.position + Ofs, 0);
		wgObjItemBill ItemBill = Ent.GetComponent<wgObjItemBill>();
		ItemBill.m_Spd = Dir;
		ItemBill.isDead = dead;
	}

}
