/*
 * Enemy that fires a pair of ObjEnST3CShot shots, one 8 units left drifting left and one 8 units
 * right drifting right, each time its move step sees the Anm3 attribute. It leaves the move step
 * once its HP falls to half of its value at init.
 */
using UnityEngine;

public class wgObjEnSt3C : wgObjEnemy {
	float m_HP2;
	public override void _Init() {					/* 初期化				*/
		base._Init();
	}
	public override void _Step() {					/* 実行					*/
		StepDelegate[] tbl_step = {
			_StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			_StepMove,
			StepCommon,
		};
		Step0TblJumpEnemy(tbl_step);
	}
	void _StepInit() {
		StepInit();
		m_HP2 = m_HP * 0.5f;
	}
	void _StepMove() {
		StepCommon();
		if (ChkAtb(AtbBit.Anm3)) {
			// Clearing the attribute at once means each raise of Anm3 fires only one pair.
			ResetAtb(AtbBit.Anm3);
			GameObject oo0 = ObjGen(
				"ObjEnST3CShot", transform.position + new Vector3(-8,32,-1), 0);
			oo0.GetComponent<wgObjEnShot>().m_Spd.x = -0.1f;
			GameObject oo1 = ObjGen(
				"ObjEnST3CShot", transform.position + new Vector3(8,32,-1), 0);
			oo1.GetComponent<wgObjEnShot>().m_Spd.x = +0.1f;
		}
		if (m_HP2 >= m_HP) {
			Step0Inc();
		}
	}
}
