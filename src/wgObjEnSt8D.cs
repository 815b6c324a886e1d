/*
 * Runs a looping enemy attack. Step0TblJumpEnemy dispatches by step index: step 5 waits for Anm3
 * and aims at the nearest player, step 6 flashes until Anm3 clears and resets m_Timer, and step 7
 * fires shots, then returns to step 5.
 */
using UnityEngine;

public class wgObjEnSt8D : wgObjEnemy {
	private	int			m_Timer;

	// Use this for initialization
	public wgObjEnSt8D(){
	}
	public override void _Init(){
		base._Init();
	}

	// Update is called once per frame
	public override void _Step () {
		StepDelegate[] tbl = new StepDelegate[]{
								StepInit,	//  0:初期化
								StepStrike,	//  1:通常状態
								StepDamage,	//  2:被ダメージ
								_StepDead,	//  3:死亡
								StepCommon,	//  4:共通処理
								_StepMove,	//  5:移動
								_StepFlash,	//  6:光らせ
								_StepAttack,//  7:攻撃
								StepCommon	//  8:共通処理
							};
		Step0TblJumpEnemy( tbl );
	}

	void	_StepDead(){					//	3:死亡
		StepDead();
		m_DmgFlash = 0;
		m_DyingFlash = 0;
	}

	void	_StepMove(){					// 5:
		AnmSetChk();
		wgObjPaletteAnm pal = this.gameObject.GetComponent<wgObjPaletteAnm>();
		pal.m_Mode = wgObjPaletteAnm.MODE.St8_3;

		if( ChkAtb( AtbBit.Anm3 )){
			m_TgtPos = GetNearPlPos();
			Step0Inc();
		}
	}
	void	_StepFlash(){					// 6:
		wgObjPaletteAnm pal = this.gameObject.GetComponent<wgObjPaletteAnm>();
		pal.m_Mode = wgObjPaletteAnm.MODE.St8_3Flash;
		if( !ChkAtb( AtbBit.Anm3 )){
			m_Timer = 0;
			Step0Inc();
		}
	}

	static Vector2[]	PosOfs = new Vector2[]{
						new Vector2( 0.0f,12),
						new Vector2(10,	6.0f),
						new Vector2(10,-6.0f),
						new Vector2( 0.0f,-12),
						new Vector2(-10,-6.0f),
						new Vector2(-10, 6.0f),
						};
	void	_StepAttack(){					// 7:
		m_Timer ++;
		// Shots fire only on every fourth frame.
		if( (m_Timer & 3) != 0 ){
			return;
		}
		int t = m_Timer >> 2;
		// t counts shots, so after the shot at t=36 (frame 144) the next fire frame restarts the
		// move step.
		if( t > 36 ){
			AnmSet( 5 );
			Step0Set( 5 );
			return;
		}
		Vector3	pos = m_TgtPos;
		pos.y += 40;
		// The aim point circles 48 units around a spot 40 above the target, one lap per 12 shots,
		// and the x direction is mirrored when the target's x is negative.
		pos.x += Mathf.Sin( 2*Mathf.PI * (t%12) / 12 ) * 48 * ((m_TgtPos.x < 0) ? (-1f): (1f));
		pos.y += Mathf.Cos( 2*Mathf.PI * (t%12) / 12 ) * 48;
		// The muzzle offset advances every two shots through six offsets; for example, t=5 gives
		// index 2.
		GenNormalShot(PosOfs[ (t>>1) % PosOfs.Length ], pos, 2 );
	}

	public void	GenNormalShot( Vector3 Pos, Vector3 TgtPos, int Spd ){
		// The offset is mirrored for a flipped enemy before being made world-relative.
		Pos.x *=(DFlagHRev)?(-1):(1);
		Pos	+= this.transform.position;
		GameObject	obj = ObjGen("ObjEnShotNormal", Pos, 0 );
		wgObjEnShotNormal scr = obj.GetComponent<wgObjEnShotNormal>();
		scr.DFlagHRev = DFlagHRev;
		scr.SetParam( Spd, TgtPos, 0 );
	}
}
