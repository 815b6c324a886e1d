/*
 * Moves an enemy that descends from y = 158 to its start height, then chases a target that is
 * re-picked every 64 frames near the nearest player.
 */
using UnityEngine;

/// <summary>
/// ガロア上
/// </summary>
public class wgObjEnSt2H : wgObjEnemy
{
	private int m_Timer;

	public override void _Init()
	{
		base._Init();
		
		transform.SetPosY( 158 );
	}

	public override void _Step()
	{
		StepDelegate[] _StepList =
		{
			StepInit,
			StepStrike,
			StepDamage,
			StepCommonXY,
			_StepStart,
			_StepMove,
		};

		Step0TblJumpEnemy( _StepList );
	}
	private void _StepStart()
	{
		AnmSetChk();
		transform.AddPosY(-1);
		if (transform.position.y < m_StartPos.y )
		{
			// Holds the y target at the start height until _StepMove first picks a new target.
			m_TgtPos.y = m_StartPos.y;
			Step0Inc();
		}
		
		
	}
	private void _StepMove()
	{
		AnmSetChk();
		
		if( (GameMain.SystemTimer & 63) == 0 )
		{
			Vector3 nearPos = GetNearPlPos();
			// The clamp keeps the target x within ±64 plus the random offset, however far away the
			// player is.
			nearPos.x = Mathf.Min( nearPos.x,64);
			nearPos.x = Mathf.Max( nearPos.x,-64);

			m_TgtPos.x = GameMain.GetRandomFPM(64) + nearPos.x;
			m_TgtPos.y = GameMain.GetRandomFPM(16) + m_StartPos.y;
		}
		
		// There is no braking, so it overshoots each target and swings around it, capped at 2.5
		// horizontally and 2 vertically.
		if( m_TgtPos.x < transform.position.x )
		{
			m_Spd.x -= 0.0625f;
			if( m_Spd.x < -2.5f )
			{
				m_Spd.x = -2.5f;
			}
		}
		else
		{
			m_Spd.x += 0.0625f;
			if( m_Spd.x > 2.5f )
			{
				m_Spd.x = 2.5f;
			}
		}
		if( m_TgtPos.y < transform.position.y )
		{
			m_Spd.y -= 0.0625f;
			if( m_Spd.y < -2 )
			{
				m_Spd.y = -2;
			}
		}
		else
		{
			m_Spd.y += 0.0625f;
			if( m_Spd.y > 2 )
			{
				m_Spd.y = 2;
			}
		}
		
		transform.AddPosX(m_Spd.x);
		transform.AddPosY(m_Spd.y);
	}
}
