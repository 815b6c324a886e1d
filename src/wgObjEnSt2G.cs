/*
 * Moves a projectile-like enemy that, in its normal mode, travels for m_Yobi.y steps, plays an
 * attack animation, then backs out at double speed and is released. A nonzero m_Yobi.w jumps
 * instead to the boss mode, which flies until it crosses the map border.
 */
using UnityEngine;

/// <summary>
/// マタンゴ
/// </summary>
public class wgObjEnSt2G : wgObjEnemy
{
	private int m_Timer;

	public override void _Init()
	{
		base._Init();
	}

	public override void _Step()
	{
		StepDelegate[] _StepList =
		{
			_StepInit,
			StepStrike,
			StepDamage,
			StepDead,
			_StepMove,
			_StepAttack,
			_StepMove2,
			StepCommon,
			_StepMoveBoss,
		};

		Step0TblJumpEnemy( _StepList );
	}
	private void _StepInit()
	{
		StepInit();
		if( (int)m_Yobi.w == 0 )
		{
			// Angle m_Yobi.x in degrees at speed 2; 0 gives (0, -2), straight down. The position
			// is pre-advanced by m_Yobi.z steps.
			m_Spd.x = -Mathf.Sin(3.1415927f * m_Yobi.x/180.0f)*2;
			m_Spd.y = -Mathf.Cos(3.1415927f * m_Yobi.x/180.0f)*2;
			
			transform.AddPosX(m_Spd.x*m_Yobi.z);
			transform.AddPosY(m_Spd.y*m_Yobi.z);
		}
		else
		{
			m_Spd.x = transform.position.x;
			m_Spd.y = 200.0f;
			// A unit vector toward (x, 200) relative to the origin, so m_Spd.z in _StepMoveBoss
			// sets the actual speed.
			m_Spd = Vector3.Normalize( m_Spd ) * 1.0f;

			Step0Set(8);
		}
	}
	private void _StepMove()
	{
		AnmSetChk();
		transform.AddPosX(m_Spd.x);
		transform.AddPosY(m_Spd.y);
		
		m_Timer++;
		if( m_Timer >= m_Yobi.y )
		{
			Step0Inc();
		}
	}
	private void _StepAttack()
	{
		AnmSetChk();

		if( AnmSync() )
		{
			// Resetting lets _StepMove2 reuse m_Yobi.y as its own duration.
			m_Timer = 0;
			Step0Inc();
		}
	}
	private void _StepMove2()
	{
		AnmSetChk(4);
		
		transform.AddPosX(-m_Spd.x*2);
		transform.AddPosY(-m_Spd.y*2);
		
		m_Timer++;
		if( m_Timer >= m_Yobi.y )
		{
			Release();
		}
	}
	private void _StepMoveBoss()
	{
		// ボス
		AnmSetChk();
	
		transform.AddPosX(m_Spd.x * m_Spd.z);
		transform.AddPosY(m_Spd.y * m_Spd.z);
		
		if( ChkMapBorderX(32) || ChkMapBorderY(16) )
		{
			Release();
		}
	}
}
