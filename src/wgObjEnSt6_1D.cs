using UnityEngine;

/// <summary>
/// Stage 6 enemy run by its script on the common steps. GameMain's boss-clear sweep kills it like
/// a boss.
/// </summary>
public class wgObjEnSt6_1D : wgObjEnemy {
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
