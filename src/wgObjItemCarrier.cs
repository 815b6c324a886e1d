/*
 * An item carrier enters from its start side at x ±288, flies inward at 2 units per frame, loops
 * once near the center, then flies out and is released at the map border. _MoveSub turns m_AglZ
 * into a heading: 0 points inward, 90 points along +y, and 180 reverses.
 */
using UnityEngine;

public class wgObjItemCarrier : wgObjEnemy {

	float m_AglZ;
	float m_AglSpd;

	public override void _Init() {
		base._Init();
	}
	public override void _Step() {

		StepDelegate[] Tbl = new StepDelegate[] {
			_StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			_StepMove1,
			_StepMove2,
			_StepMove3,
			_StepMove4,
			_StepMove5,
		};

		Step0TblJumpEnemy( Tbl );
	}
	void _StepInit() {
		StepInit();

		if ( m_StartPos.x > 0) {
			transform.SetPosX(288);
		} else {
			transform.SetPosX(-288);
		}

		m_AglZ = 0;
	}

	void _MoveSub(float AglSpd) {
		m_AglZ += AglSpd;
		// The x sign is mirrored for a right-side start, so angle 0 always heads toward the
		// center.
		transform.AddPosX( Mathf.Cos((Mathf.PI * 2) * m_AglZ / 360) * (m_StartPos.x > 0.0f ? -2.0f : 2.0f) );
		transform.AddPosY( Mathf.Sin((Mathf.PI * 2) * m_AglZ / 360) * 2.0f );
	}
	void _StepMove1() {
		AnmSetChk();
		_MoveSub( 0.0f );
		if (Mathf.Abs(transform.position.x) < 80.0f) {
			Step0Inc();
		}
	}

	void _StepMove2() {
		_MoveSub( 2.0f );
		if (m_AglZ >= 180) {
			Step0Inc();
		}
	}

	void _StepMove3() {
		_MoveSub( 4.0f );
		// Each loop leg takes 90 frames: 0 to 180 at 2 per frame, 180 to 540 at 4, and 540 to 720
		// at 2.
		if (m_AglZ >= 180+360) {
			Step0Inc();
		}
	}

	void _StepMove4() {
		_MoveSub( 2.0f );
		if( m_AglZ >= 360*2 ) {
			m_AglZ = 0;
			Step0Inc();
		}
	}

	void _StepMove5() {
		_MoveSub( 0.0f );
		if (ChkMapBorderX(32)) {
			Release();
		}
	}
}
