using UnityEngine;

/// <summary>
/// Straight enemy shot. Type 0 flies to TgtPos at Spd a step; type 1 starts still (held by its
/// parent) and moves by the speeds its script gives it until it reaches the ground. On arrival it
/// attacks until its landing animation ends.
/// </summary>
public class wgObjEnShotNormal : wgObjEnShot {
	int	m_Type;

	public void SetParam(int Spd, Vector3 TgtPos, int Type = 0) {
		m_Type = Type;
		m_TgtPos = TgtPos;
		m_Spd = Vector3.zero;
		if (Type == 0) {
			Vector3 dir = TgtPos - transform.position;
			if (dir.magnitude > 0) {
				m_Spd = dir.normalized * Spd;
			}
		}
	}
	public override void _Step() {
		StepDelegate[] tbl_step = {
			StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			_StepFly,
			_StepLand,
		};
		Step0TblJumpEnemy(tbl_step);
	}
	void _StepFly() {
		AnmSetChk();
		if (m_Type == 0) {
			float spd = m_Spd.magnitude;
			if (spd > 0 && Vector3.Distance(transform.position, m_TgtPos) <= spd) {
				transform.position = m_TgtPos;
				Step0Inc();
				return;
			}
			transform.AddPos(m_Spd.x, m_Spd.y, m_Spd.z);
		}
		else {
			transform.AddPos(m_Spd.x, m_Spd.y, m_Spd.z);
			m_Spd += m_Acc;
			if (transform.position.y < StageRoot.Ground) {
				transform.SetPosY(StageRoot.Ground);
				Step0Inc();
			}
		}
	}
	void _StepLand() {
		AnmSetChk();
		AttackSub();
		if (AnmSync()) {
			Release();
		}
	}
}
