/*
 * A loose banknote drifts down under random force and shared wind, lands on the ground, and scores
 * 1000 points when hit. Once isDead is set, either on landing or by its spawner, m_DeadTimer
 * counts down with blinking until the note releases itself, whatever step it is in.
 */
using UnityEngine;

public class wgObjItemBill : wgObjEnemy {
	enum Step {
		Init,
		Strike,
		Damage,
		Dead,
		Init2,
		Move,
		Land,
		Get,
	}

	public bool isDead;

	int m_DeadTimer;
	int m_Timer = 0;
	float m_GroundOfs;
	MeshRenderer m_MeshRenderer;

	[System.NonSerialized]
	public wgObjPlayer m_Player;

	Vector3 m_PosBackup;

	public override void _Init() {
		base._Init();
		// This is the blink countdown length, and its low two bits also pick the resting height in
		// _StepMove.
		m_DeadTimer = 100 + GameMain.GetRandom(50);

		m_MeshRenderer = GetComponent<MeshRenderer>();
	}
	public override void _Step() {
		StepDelegate[] Tbl = new StepDelegate[] {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			_StepInit,
			_StepMove,
			_StepLand,
			_StepGet,
		};

		Step0TblJumpEnemy( Tbl );

		if (isDead) {
			m_DeadTimer--;
			// 3回に1回非表示
			m_MeshRenderer.enabled = !(m_DeadTimer % 3 == 0);
			if (m_DeadTimer < 0) {
				Release();
			}
		}
	}

	void _StepInit() {
		transform.SetPosZ(33.75f);
		AnmSetChk( 4 + GameMain.GetRandom(3) );
		DFlagHRev = ( GameMain.GetRandom(2)!=0 ) ? true : false;
		m_Spd.z = 0;
		Step0Inc();
	}
	void _StepMove() {
		m_Timer++;
		// The random push is weighted three to one toward horizontal before normalizing.
		// Acceleration and speed each decay by 0.95 per frame, with 0.02 gravity.
		Vector3 F = new Vector3( GameMain.GetRandomFPM(1.0f), GameMain.GetRandomFPM(1.0f), 0);
		F.x *= 3;
		F = Vector3.Normalize(F) * GameMain.GetRandomF(0.03f);
		m_Acc += F + GameMain._GameMain.m_BillWind;
		m_Acc *= 0.95f;
		m_Spd.y += -0.02f;
		m_Spd += m_Acc;
		m_Spd *= 0.95f;
		transform.position += m_Spd;

		// The offset is 4 to 7 units above ground; for example, m_DeadTimer 101 gives 5, so landed
		// notes rest at varied heights.
		m_GroundOfs = 4 + (m_DeadTimer&3);

		if( transform.position.y < StageRoot.Ground + m_GroundOfs ) {
			SetAtb(AtbBit.Shot);
			isDead = true;
			m_Spd.y = 0;
			Step0Inc();
		}
	}
	void _StepLand() {
		m_Spd *= 0.9f;
		transform.position += m_Spd;
		transform.SetPosY(StageRoot.Ground + m_GroundOfs);
		AnmSetChk(7);
	}

	void _StepGet() {
		switch( m_Step1 ) {
		case 0:
			DFlagHRev = false;
			transform.SetPosZ(-30);
			BarPlayer Bar = GameMain.GetBarBase().GetBarPlayer(m_Player.m_PlIndex);
			m_PosBackup = Bar.transform.position;
			transform.parent = GameMain.GetSubCamera().transform;
			m_Timer = 24;
			// This speed covers the distance to the bar in 24 frames.
			m_Spd = (m_PosBackup - transform.localPosition) * (((float)1.0) / m_Timer);
			m_Spd.z = 0;
			Step1Inc();
				break;
			case 1:
			transform.AddPos(m_Spd.x, m_Spd.y, 0);
			m_Timer--;
			if( m_Timer <= 0 ) {
				transform.localPosition = m_PosBackup;
				AnmSet(8);
				m_Player.AddScore(1000);
				m_Player.SetWindowSmile();
				Step1Inc();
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
		// m_Timer counts _StepMove frames, so a note cannot be collected during its first 32
		// frames of flight.
		if( m_Timer < 32 ) {
			return;
		}
		m_Player = Player;

		SetAtb( AtbBit.NormalBomb|AtbBit.OptionBomb|AtbBit.Player|AtbBit.Shot);
		m_Shibire = 0;
		Step0Set((int)Step.Get);
	}
}
