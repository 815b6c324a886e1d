/*
 * Leg of the stage 4 boss. Each stomp step places the leg once, while Step1 is 0, at a random x:
 * 30-unit steps from 100 for the first stomp, 40-unit steps from 70 for the second. The x is
 * positive when DFlagHRev is set and negative otherwise. After each step the leg copies the boss's
 * flash and m_Shibire state so it flashes with the boss.
 */
using UnityEngine;

public class wgObjEnSt4BossAshi : wgObjEnemy {
	public wgObjEnSt4Boss m_ObjBoss;
	public override void _Init() {					/* 初期化				*/
		base._Init();
	}
	public override void _Step() {					/* 実行					*/
		StepDelegate[] tbl_step = {
			StepInit,
			StepStrike,
			StepDamage,
			_StepDead,
			StepCommon,
			StepCommon,
			StepCommon,
			_StepFumitsuke1,
			_StepFumitsuke2,
		};
		Step0TblJumpEnemy(tbl_step);
	}
	void _StepDead() {
		StepCommon();
	}
	void _StepFumitsuke1() {
		if (Step1() == 0) {
			AnmSet(7);
			transform.SetPosX((30*GameMain.GetRandom(4)+100) * ((DFlagHRev) ? 1 : -1));
			Step1Inc();
		}
		StepCommon();
	}
	void _StepFumitsuke2() {
		if (Step1() == 0) {
			AnmSet(8);
			transform.SetPosX((40*GameMain.GetRandom(4)+70) * ((DFlagHRev) ? 1 : -1));
			Step1Inc();
		}
		StepCommon();
	}
	/* 表示前処理					*/
	public override void _PostStep() {
		if (m_ObjBoss) {
			m_DmgFlash   = m_ObjBoss.m_DmgFlash;
			m_DmgPosWld  = m_ObjBoss.m_DmgPosWld;
			m_DyingFlash = m_ObjBoss.m_DyingFlash;
			m_Shibire    = m_ObjBoss.m_Shibire;
			m_ShibireFlash = m_ObjBoss.m_ShibireFlash;
		}
		base._PostStep();
	}
}
