/*
 * Ground enemy whose pass-through _StepInit leads to _StepRun1 and then to two shared StepCommon
 * steps. It then slides down to m_TgtPos.y, moves until it passes m_Yobi.x, and is released once
 * ChkCenterMukiX(100) holds. _StepJDead falls faster each frame until reaching m_TgtPos.y, then
 * hands over to _StepDead, which releases the object when its animation ends.
 */
using UnityEngine;

public class wgObjEnSt4A : wgObjEnemy {
	float m_Timer;
	public override void _Init() {					/* 初期化				*/
		base._Init();
	}
	public override void _Step() {					/* 実行					*/
		StepDelegate[] tbl_step = {
			StepInit,
			StepStrike,
			_StepDead,
			_StepJDead,
			_StepInit,
			_StepRun1,
			StepCommon,
			StepCommon,
			_StepSuberi,
			_StepTgtPos,
			_StepShot,
		};
		Step0TblJumpEnemy(tbl_step);
	}
	void _StepDead() {
		AnmSetChk();
		if (AnmSync()) {
			Release();
		}
	}
	/* 時限装てん時					*/
	void _StepJDead() {
		if (transform.position.y <= m_TgtPos.y) {
			Step0Set(2);
		}
		else {
			AnmSetChk();
			m_Spd.y += -0.02f;
			transform.AddPosY(m_Spd.y);
		}
	}
	void _StepInit() {
		Step0Inc();
	}
	/* 走る							*/
	void _StepRun1() {
		AnmSetChk();
		CommonMove();
		if (ChkCenterMukiX(-70.0f)) Step0Inc();
	}
	/* すべり						*/
	void _StepSuberi() {
		AnmSetChk();
		XCalcMuki(m_Spd.x);
		transform.AddPosY(m_Spd.y);
		if (transform.position.y < m_TgtPos.y) Step0Inc();
	}
	/* 落下目標座標への移動			*/
	void _StepTgtPos() {
		AnmSetChk();
		XCalcMuki(m_Spd.x);
		if (m_Spd.x > 0.0f) {
			// The crossing test is mirrored by m_DFlagHRev, and nothing advances while m_Spd.x is
			// zero or negative.
			if (m_DFlagHRev) {
				if (transform.position.x < m_Yobi.x) Step0Inc();
			}
			else {
				if (transform.position.x > m_Yobi.x) Step0Inc();
			}
		}
	}
	/* 移動							*/
	void _StepShot() {
		AnmSetChk();
		XCalcMuki(m_Spd.x);
		if (ChkCenterMukiX(100.0f)) Release();
	}
}
