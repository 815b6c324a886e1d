/*
 * Drives the stage 3 boss as a step-table state machine. It first descends from y 300 in
 * _StepStart, then runs three attack phases; CheckMode moves it to the next phase once HP falls to
 * a threshold that starts at three quarters of the initial HP and halves each time. Phases 1 and 2
 * drift toward random targets through MoveSub and fire rank-scaled volleys with InitShot and
 * DriveShot. Phase 3 spawns converging effects, then drops ObjEnST3DBossShot objects from the top
 * through DriveSyoumei. DriveShot and DriveSyoumei share m_ShotTimer, and m_Spd carries momentum
 * across every mode, including the death sequence.
 */
using UnityEngine;

public class wgObjEnSt3Boss : wgObjEnemy {
	public wgObjEnemy m_ObjBody;                     /* ボディオブジェクト		*/
	int m_Timer;                                /* タイマー				*/
	float m_ModeHP;                             /* ＨＰモード				*/
	Vector3 m_Tgt;                              /* 目標地点				*/
	int m_TgtTimer;
	int m_ShotTimer;                            /* 弾削除カウンタ			*/
	int m_ShotNum;
	wgObjPaletteAnm m_ObjPaletteAnm;
	public override void _Init() {					/* 初期化				*/
		base._Init();
		m_ObjPaletteAnm = gameObject.GetComponent<wgObjPaletteAnm>();
		transform.SetPosX(5.0f);
		transform.SetPosY(300.0f);
		// The first target height, 64, is what _StepStart steers toward from the spawn height of
		// 300, because MoveSub(false) never re-rolls the target.
		m_Tgt.y = 64;
	}
	public override void _Step() {
		// Entry positions are the numbers Step0Inc and Step0Set move between, so Step0Inc in
		// CheckMode leads from _StepMove1 to _StepMove2 and then to _StepMove3.
		StepDelegate[] tbl_step = {
			_StepInit,
			StepStrike,
			StepDamage,
			_StepDead,
			_StepStart,
			_StepMove1,
			_StepMove2,
			_StepMove3,
		};
		Step0TblJumpEnemy(tbl_step);
		// This runs after the step each frame, so the flash palette follows whatever the current
		// step did to the Anm3 attribute.
		m_ObjPaletteAnm.m_Mode
			= (ChkAtb(AtbBit.Anm3))
			? wgObjPaletteAnm.MODE.St3_BossFlash
			: wgObjPaletteAnm.MODE.St3_Boss;
	}
	public override void GoDead() {
		Steamworks.SteamUserStats.SetAchievement("WGR_BOSS3");
		// The stage achievement is set only when GameMain.m_isNoMiss holds; the boss achievement
		// is set on every death.
		if (GameMain.m_isNoMiss) {
			Steamworks.SteamUserStats.SetAchievement("WGR_STAGE3");
		}
		base.GoDead();
	}
	void _StepInit() {
		StepInit();
		// Example: an HP of 400 gives a first phase threshold of 300, and then 150 after CheckMode
		// halves it.
		m_ModeHP 	= m_HP * 3.0f / 4.0f;
	}
	void _StepDead() {
		switch (m_Step1) {
		case 0:
			/* 腕を上げる				*/
			AnmSetChk(13);
			m_ObjBody.AnmSet(3);
			ResetAtb(AtbBit.Anm3);
			// Multiplying by 0.9 each frame lets the leftover momentum die out while the arm
			// animation plays.
			m_Spd.x *= 0.90f;
			m_Spd.y *= 0.90f;
			transform.AddPosX(m_Spd.x);
			transform.AddPosY(m_Spd.y);
			if (AnmSync()) Step1Inc();
			break;
		case 1:
			/* しゅ～と飛んでく			*/
			AnmSetChk(14);
            transform.AddPosY(m_Spd.y);
			// The vertical speed drops by 0.02 per frame, so the body falls faster and faster
			// until it passes y -150.
			m_Spd.y -= 0.02f;
			if (transform.position.y < -150.0f) Step1Inc();
			break;
		case 2:
			/* 爆発							*/
            transform.SetPosY(-150.0f);
			AnmSetChk(15);
			break;
		}
	}
	void _StepStart() {
		AnmSetChk();
		if (AnmSync()) {
			Step0Inc();
		}
		else {
			MoveSub(false);
		}
	}
	void _StepMove1() {
		AnmSetChk();
		switch (m_Step1) {
		case 0:
			InitShot();
			Step1Inc();
			break;
		case 1:
			if (DriveShot()) InitShot();
			break;
		}
		// _StepMove3 has no such call, so the third phase lasts until death.
		if (CheckMode(1)) return;
		MoveSub(true);
	}
	void _StepMove2() {
		switch (m_Step1) {
		case 0:
			AnmSetChk();
			if (AnmSync()) {
				Step1Inc();
				return;
			}
			else {
				MoveSub(true);
			}
			break;
		case 1:
			if (DriveShot()) {
				InitShot();
				if (GameMain.GetRandom(2) == 0) {
					AnmSet(8);
					Step1Inc();
				}
				// Both returns skip CheckMode on that frame, so a phase change waits for a frame
				// that reaches the end of the method.
				return;
			}
			else {
				MoveSub(true);
			}
			break;
		case 2:
			if (AnmSync()) {
				Step1Set(1);
				return;
			}
			else {
				m_Spd.x *= 0.90f;
				m_Spd.y *= 0.90f;
				transform.AddPosX(m_Spd.x);
				transform.AddPosY(m_Spd.y);
			}
			break;
		}
		if (CheckMode(2)) return;
	}
	void _StepMove3() {
		switch (m_Step1) {
		case 0:
			AnmSetChk();
			if (AnmSync()) {
				Step1Inc();
			}
			else {
				MoveSub(true);
			}
			break;
		case 1:
			AnmSetChk(9);
			if (ChkAtb(AtbBit.Anm2)) {
				float len = GameMain.GetRandomF(1.0f) * 2.0f * (float)Mathf.PI;
				Vector3 s_pos = new Vector3 (Mathf.Sin(len), Mathf.Cos(len), 0.0f);
				Vector3 o_pos = transform.position + s_pos * 64.0f;
				s_pos *= -8.0f;
				Vector3 o_bom = new Vector3 (0.0f, 0.0f, 0.9f);
				GameObject oo = ObjGen("ObjEffNew", o_pos, 0);
				wgObjEffNew se = oo.GetComponent<wgObjEffNew>();
				se.SetPram(this, 0, s_pos, o_bom, 56, 0, 0, 0);
			}
			if (AnmSync()) {
				// Resetting the timer here makes DriveSyoumei count its 32-frame period from the
				// start of case 2.
				m_ShotTimer = 0;
				Step1Inc();
			}
			break;
		case 2:
			AnmSetChk(10);
			if (ChkAtb(AtbBit.Anm3)) {
				m_Spd.x *= 0.90f;
				m_Spd.y *= 0.90f;
				transform.AddPosX(m_Spd.x);
				transform.AddPosY(m_Spd.y);
			}
			else {
				MoveSub(true);
			}
			/* 照明砲					*/
			DriveSyoumei();
			break;
		}
	}
	/* 移動					*/
	void MoveSub(bool RandTgt = true) {
		if (RandTgt) {
			m_TgtTimer++;
			// The counter resets after passing 64, so a new target is picked every 65 calls: x
			// within ±48 and y within 64±16.
			if (m_TgtTimer > 64) {
				m_TgtTimer = 0;
				m_Tgt.x = GameMain.GetRandomFPM(48.0f);
				m_Tgt.y = 64.0f + GameMain.GetRandomFPM(16.0f);
			}
		}
		Vector3 t_v3 = m_Tgt - new Vector3(transform.position.x, transform.position.y, 0.0f);
		// Speed changes by 0.0625 per frame toward the target; starting from zero, the steps stop
		// exactly at ±2.0 horizontally and ±1.5 vertically.
		if (t_v3.x > 0.0f && m_Spd.x < 2.0f) m_Spd.x += +0.0625f;
		if (t_v3.x < 0.0f && m_Spd.x > -2.0f) m_Spd.x += -0.0625f;
		if (t_v3.y > 0.0f && m_Spd.y < 1.5f) m_Spd.y += +0.0625f;
		if (t_v3.y < 0.0f && m_Spd.y > -1.5f) m_Spd.y += -0.0625f;
		transform.AddPosX(m_Spd.x);
		transform.AddPosY(m_Spd.y);
	}
	/* 通常射撃					*/
	static int[] ShotNumTbl = new int[] {
		4,4,6,6,
		8,8,10,10,
	};
	void InitShot() {
		m_ShotTimer = 0;
		// The game rank indexes this eight-entry table directly, so it must lie between 0 and 7.
		m_ShotNum = ShotNumTbl[GameMain.GetGameRank()];
	}
	bool DriveShot() {
		m_ShotTimer++;
		/* 射撃					*/
		if ((m_ShotTimer & 15) == 0) {
			if (m_ShotNum != 0) {
				Vector3 o_pos = new Vector3 (
					GameMain.GetRandomFPM(16), GameMain.GetRandomFPM(16), -1.0f);
				GameObject oo = ObjGen("ObjEnST3BossShot", o_pos, 0);
				// Parenting keeps each shot at a local offset of ±16 from the boss, so it moves
				// with the boss.
				oo.transform.parent = transform;
				oo.transform.SetLocalPosX(GameMain.GetRandomFPM(16.0f));
				oo.transform.SetLocalPosY(GameMain.GetRandomFPM(16.0f));
				oo.transform.SetLocalPosZ(-1.0f);
				wgObjEnShotNormal se
					= oo.GetComponent<wgObjEnShotNormal>();
				se.SetParam(0, Vector3.zero, 1);
				m_ShotNum--;
			}
		}
		return (m_ShotTimer > DShibire);
	}
	/* 照明砲					*/
	static int[] SyoumeiGenTbl = new int[] {
		32*1024,36*1024,40*1024,44*1024,
		48*1024,52*1024,56*1024,64*1024-1,
	};
	void DriveSyoumei() {
		m_ShotTimer++;
		/* 射撃					*/
		if ((m_ShotTimer & 31) == 0) {
			// The bigger the rank's table value, the likelier a drop is on each 32nd frame.
			if (GameMain.GetRandom(65535)
				< SyoumeiGenTbl[GameMain.GetGameRank()])
			{
				Vector3 o_pos = new Vector3 (
					GameMain.GetRandomFPM(200.0f), 150.0f, -10.0f);
				GameObject oo = ObjGen("ObjEnST3DBossShot", o_pos, 0);
			}
		}
	}
	/* HPで遷移判定				*/
	bool CheckMode(int BodyAnm) {
		// The phase changes once HP is at or below the threshold.
		if (m_ModeHP < m_HP) return false;
		m_ObjBody.AnmSet(BodyAnm);
		m_ModeHP = m_ModeHP * 0.5f;
		m_TgtTimer = 0;
		m_TgtPos = transform.position;
		// The push is always toward the other side of x 0: m_TgtPos lands 60 units away, and
		// m_Spd.x starts at ±3, beyond the cap that MoveSub keeps.
		m_Spd.x = (transform.position.x > 0.0f) ? -3.0f : 3.0f;
		m_TgtPos.x += m_Spd.x * 20.0f;
		// Zeroing m_ShotNum cancels the rest of any volley in progress.
		m_ShotNum = 0;
		Step0Inc();
		return true;
	}
}
