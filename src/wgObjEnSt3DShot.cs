/*
 * Shot spawned by the stage 3 boss's DriveSyoumei. In its move step it drops a fixed 16 units per
 * frame; once below StageRoot.Ground it is clamped to ground height and moved to the next step.
 */
using UnityEngine;

public class wgObjEnSt3DShot : wgObjEnShot {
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
			_StepMove,
			StepCommon,
		};
		Step0TblJumpEnemy(tbl_step);
	}
	void _StepMove() {
		/* 通常アニメ					*/
		AnmSetChk();
		/* 移動							*/
		transform.AddPosY(-16.0f);
		/* 画面外判定					*/
		if (transform.position.y < StageRoot.Ground) {
			transform.SetPosY(StageRoot.Ground);
			Step0Inc();
		}
	}
}
