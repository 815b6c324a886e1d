using UnityEngine;

/// <summary>
/// Stage 7 enemy made by wgObjEnSt7ShipC7Agen under object 900, run by its script on the common
/// steps with the m_Yobi it is handed.
/// </summary>
public class wgObjEnSt7A : wgObjEnemy {
	public override void _Step() {
		StepDelegate[] tbl_step = {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			StepCommonXY,
			StepCommonXY,
			StepCommonXY,
			StepCommonXY,
		};
		Step0TblJumpEnemy(tbl_step);
	}
}
