/*
 * Moves an enemy that homes in horizontally on the nearest player and bobs up and down, dropping
 * ObjEnDynamite objects and sometimes switching to an attack animation when it turns. The move and
 * attack steps both steer through _MoveSub, and its true result gates the drops.
 */
using UnityEngine;

/// <summary>
/// キノコン
/// </summary>
public class wgObjEnSt2F : wgObjEnemy
{
	public override void _Init()
	{
		base._Init();

		m_Spd.y		= -0.25f;
		// Starts below the bottom edge and drifts upward until _MoveSub's clip at y < 0 sets the
		// rise speed.
		m_StartPos.y = -16.0f;
	}
	public override void _Step()
	{
		// Handler indexes matter: Step0Inc from _StepMove reaches _StepAtk, and Step0Set(4)
		// returns to _StepMove.
		StepDelegate[] _StepList = {
			StepInit,
			StepStrike,
			StepDamage,
			_StepDead,
			_StepMove,
			_StepAtk,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
			StepCommon,
		};

		Step0TblJumpEnemy(_StepList);
	}
	/// <summary>
	/// 死亡
	/// </summary>
	private void _StepDead()
	{
		switch (m_Step1)
		{
		case 0:
			AnmSetChk(3);
			if (AnmSync())
			{
				// Halving keeps some sideways drift, and the fall starts from rest.
				m_Spd.x *= 0.5f;
				m_Spd.y = 0.0f;
				m_Step1++;
			}
			break;

		case 1:
			AnmSetChk(6);
			// Gravity of 0.0625 per step, so the fall speeds up until y drops below -16.
			m_Spd.y -= 0.0625f;
			transform.AddPosX(m_Spd.x);
			transform.AddPosY(m_Spd.y);
			if (transform.position.y < -16.0f)
			{
				m_Step1++;
			}
			break;
		case 2:
			AnmSetChk(7);
			if( AnmSync() )
			{
				Release();
			}
			break;
		}
	}
	private void _StepMove()
	{
		AnmSetChk();

		bool isMuki = m_MFlagHRev;
		
		// 移動
		bool _ret = _MoveSub();
		// Adding m_Index*16 puts up to four instances on different frames of the 64-frame cycle,
		// and the drop only fires while horizontal speed is at its cap.
		if( _ret && ((GameMain.SystemTimer + (m_Index<<4)) & 63) == 0 && RankRand( 32768,36864,40960,45056,49152,53248,57344,61440 ) && !ChkScrBorderX(-32) )
		{
			GameObject subshot = ObjGen("ObjEnDynamite",transform.position+new Vector3(0,8,1),0);
		}

		if( isMuki != m_MFlagHRev && RankRand( 32768,36864,40960,45056,49152,53248,57344,61440 ) )
		{
			Step0Inc();
		}
	}
	private void _StepAtk()
	{
		AnmSetChk();
		_MoveSub();

		if( AnmSync() )
		{
			Step0Set(4);
		}

	}
	
	
	/// <summary>
	/// Returns true only on steps where horizontal speed hits the ±3 cap; from rest that takes 48
	/// steps of 0.0625.
	/// </summary>
	private bool _MoveSub()
	{
		bool bRetAccEnd = false;

		// ターゲット
		wgObjPlayer nearPl = GameMain.GetNearPlayerX( transform.position,0.0f );
		if (nearPl)
		{
			m_TgtPos.x = nearPl.transform.position.x;
		}
		m_MFlagHRev = (m_TgtPos.x-transform.position.x) < 0.0f;

		if( m_MFlagHRev )
		{
			m_Spd.x -= 0.0625f;
			if( m_Spd.x < -3 )
			{
				m_Spd.x = -3;
				bRetAccEnd =  true;
			}
		}
		else
		{
			m_Spd.x += 0.0625f;
			if( m_Spd.x > 3 )
			{
				m_Spd.x = 3;
				bRetAccEnd =  true;
			}
		}
		
		// クリップ
		if( transform.position.y < 0.0f )
		{
			m_Spd.y = 0.1875f;
		}
		if( transform.position.y > 64.0f )
		{
			m_Spd.y = -0.25f;
		}

		transform.AddPosX(m_Spd.x);
		transform.AddPosY(m_Spd.y);

		if( (GameMain.SystemTimer + m_Index) % 8 == 0 )
		{
			if (transform.position.y < 16.0f)
			{
				float py = transform.position.y;
				
				// Two effects spread wider the higher it flies, e.g. py = 4 gives x = ±20, both
				// pinned to y = -16.
				GameObject objA = GenEffOld(new Vector3(-(16.0f+py),0,-1),50,11,-128,-128);
				objA.transform.SetPosY(-16);
				
				GameObject objB = GenEffOld(new Vector3(16.0f+py,0,-1),50,11,128,-128);
				objB.transform.SetPosY(-16);
			}
		}

		return bRetAccEnd;
	}
}
