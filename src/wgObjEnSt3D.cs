/*
 * Hovering enemy that loops three steps. _StepStop bobs in place, then aims at a random point on
 * the other side of x 0. _StepWarp moves toward that point, and _StepAttack moves vertically;
 * Step0Set(5) then returns to _StepStop.
 */
using UnityEngine;
public class wgObjEnSt3D : wgObjEnemy {
	float m_Timer;
	public override void _Init() {					/* 初期化				*/
		base._Init();
	}
	public override void _Step() {					/* 実行					*/
		StepDelegate[] tbl_step = {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			StepCommon,
			_StepStop,
			_StepWarp,
			_StepAttack,
			};
		Step0TblJumpEnemy(tbl_step);
	}
	/* UFO移動停止中				*/
	void _StepStop() {
		AnmSetChk();
		MoveSub();
		if (AnmSync()) {
			// At negative x the target is 64 plus a random amount on the positive side, and the
			// reverse at positive x.
			m_TgtPos.x = (64 + GameMain.GetRandom(92))
				* ((transform.position.x < 0.0f) ? 1.0f : -1.0f);
			m_TgtPos.y = 32 + GameMain.GetRandom(48);
			// Dividing by 16 means 16 frames of warp cover exactly the distance to the target.
			m_Spd = (m_TgtPos - transform.position) / 16.0f;
			m_Spd.z = 0.0f;
			Step0Inc();
		}
	}
	//しゅんおしてます
	void _StepWarp() {
		AnmSetChk();
		transform.position += m_Spd;
		if (AnmSync()) {
			m_StartPos.y = transform.position.y;
			m_Timer = 0.0f;
			Step0Inc();
		}
	}
	//あたーっく
	void _StepAttack() {
		AnmSetChk();
		XCalcMuki(m_Spd.x);
		transform.AddPosY(m_Spd.y);
		if (AnmSync()) {
			m_StartPos.y = transform.position.y;
			m_Timer = 0.0f;
			Step0Set(5);
		}
	}
	/* 浮遊移動						*/
	void MoveSub() {
		m_Timer += 1.0f / 60.0f;
		// Keeps m_Timer in [0,1), giving one bob every 60 frames, 4 units above and below
		// m_StartPos.y.
		m_Timer -= (int)m_Timer;
		transform.SetPosY(m_StartPos.y
			+ Mathf.Sin(m_Timer * 2.0f * (float)Mathf.PI) * 4.0f);
	}
}
