/*
 * Shot from wgObjEnSt3C that sets its target height to the ground and then runs only the shared
 * StepInit and StepCommon steps.
 */
using UnityEngine;

public class wgObjEnSt3CShot : wgObjEnShot {
	public override void _Init() {					/* 初期化				*/
		base._Init();
		m_TgtPos.y = StageRoot.Ground;
		GameMain.AllPlLookOut();
	}
	public override void _Step() {					/* 実行					*/
		StepDelegate[] tbl_step = {
			StepInit,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
		};
		Step0TblJumpEnemy(tbl_step);
	}
}
