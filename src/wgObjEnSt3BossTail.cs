/*
 * Tail segment that trails m_ObjPrev, so a chain of segments each following the one before forms a
 * lagging tail. After stepping, it copies the boss's flash and m_Shibire state so it flashes with
 * the boss.
 */
using UnityEngine;

public class wgObjEnSt3BossTail : wgObjEnemy {
	public GameObject m_ObjPrev;
	public wgObjEnSt3Boss m_ObjBoss;
	public int m_TailAnm;
	public override void _Init() {					/* 初期化				*/
		base._Init();
		transform.position = m_ObjPrev.transform.position;
	}
	public override void _Step() {
		StepDelegate[] tbl_step = {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			_StepMove,
			};
		Step0TblJumpEnemy(tbl_step);
	}
	void _StepMove() {
		AnmSetChk(m_TailAnm);
		float xpos = m_ObjPrev.transform.position.x - transform.position.x;
		float ypos = m_ObjPrev.transform.position.y - transform.position.y;
		// Each frame closes half of the remaining gap. Example: a segment 10 units behind moves 5,
		// then 2.5, and so on.
		transform.AddPosX(xpos * 0.5f);
		transform.AddPosY(ypos * 0.5f);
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
