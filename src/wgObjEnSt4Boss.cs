/*
 * Stage 4 boss. After a three-part intro that waits on its own animation and the palette
 * animation, it loops through _StepMove. There it stomps through _StepAwa, or, once it has guarded
 * at least twice, takes a 50% chance of the attack step instead. Each drop of HP below m_HP_Guard
 * sends it into a guard step; that threshold starts 64 below the starting HP and falls by 48 each
 * time. Every branch returns through Step0Set(7), and _YYure supplies the shared bob.
 */
using UnityEngine;

public class wgObjEnSt4Boss : wgObjEnemy {
	public wgObjBase m_ObjAshiL;
	public wgObjBase m_ObjAshiR;
	public wgObjBase m_ObjHead;
	public wgObjBase m_ObjHandL;
	public wgObjBase m_ObjHandR;
	wgObjPaletteAnm m_ObjPaletteAnm;
	int m_Timer;
	float m_HP_Mode;
	float m_HP_Guard;
	int m_GuardCount;
	public override void _Init() {					/* 初期化				*/
		base._Init();
	}
	public override void _Step() {					/* 実行					*/
		StepDelegate[] tbl_step = {
			_StepInit,
			StepStrike,
			StepDamage,
			StepCommon,
			_StepStart1,
			_StepStart2,
			_StepStart3,
			_StepMove,
			_StepAwa,
			_StepShot,
			_StepGuard,
		};
		Step0TblJumpEnemy(tbl_step);
	}
	public override void GoDead() {
		Steamworks.SteamUserStats.SetAchievement("WGR_BOSS4");
		if (GameMain.m_isNoMiss) {
			Steamworks.SteamUserStats.SetAchievement("WGR_STAGE4");
		}
		base.GoDead();
	}
	void _StepInit() {
		StepInit();
		m_HP_Mode	= m_HP / 2.0f;
		m_HP_Guard	= m_HP - 64.0f;
	}
	void _StepStart1() {
		StepCommon();
		if (AnmSync()) {
			// The palette component is fetched here, not in _Init, and _StepStart2 depends on it
			// having been set.
			m_ObjPaletteAnm = gameObject.GetComponent<wgObjPaletteAnm>();
			m_ObjPaletteAnm.Step1Set(1);
			Step0Inc();
		}
	}
	void _StepStart2() {
		StepCommon();
		if (m_ObjPaletteAnm.Step1() == 2) Step0Inc();
	}
	void _StepStart3() {
		StepCommon();
		if (AnmSync()) Step0Inc();
	}
	void _StepMove() {
		StepCommon();
		/* HP_Guard更新時はガード行動				*/
		if (m_HP_Guard > m_HP) {
			m_GuardCount++;
			// The threshold drops only 48 per check, so one large hit can set off guards on
			// several returns to _StepMove.
			m_HP_Guard -= 48.0f;
			Step0Set(10);
		}
		else {
			/* 通常脚踏み						*/
			if (AnmSync()) {
				if (m_GuardCount >= 2 && GameMain.GetRandom(2) == 0) {
					Step0Set(9);
				}
				else {
					Step0Set(8);
				}
			}
			_YYure();
		}
	}
	/* 脚踏みあわせ						*/
	void _StepAwa() {
		StepCommon();
		if (AnmSync()) Step0Set(7);
		_YYure();
	}
	/* 攻撃行動							*/
	void _StepShot() {
		if (Step1() == 0) {
			/* ふわふわしながら腕が下がってくる		*/
			if (_YYure()) Step1Inc();
		}
		else {
			/* 上向いて弾発射、20F後に腕下げ		*/
			StepCommon();
			// m_Acc.z serves as the head's vertical speed; the step ends once that speed is
			// negative and the head offset is back at 0.
			m_ObjHead.m_PosBackUp.y += m_Acc.z;
			if (m_Acc.z < 0 && m_ObjHead.m_PosBackUp.y <= 0.0f) {
				m_ObjHead.m_PosBackUp.y = 0.0f;
				Step0Set(7);
			}
		}
	}
	/* ガード行動						*/
	void _StepGuard() {
		StepCommon();
		if (AnmSync()) Step0Set(7);
		_YYure();
		// Calling _YYure twice makes the bob run at double speed while guarding.
		_YYure();
	}
	/* 待機モーション部					*/
	bool _YYure() {
		m_Timer++;
		// Wraps the timer to 0..63; at 48 the sine is near its minimum, so the body sits near its
		// highest point, about m_StartPos.y + 5.
		m_Timer &= 63;
		float per = (float)m_Timer / 63.0f;
		transform.SetPosY(m_StartPos.y - Mathf.Sin(2.0f * (float)Mathf.PI * per) * 5.0f);
		return (m_Timer == 48);
	}
}
