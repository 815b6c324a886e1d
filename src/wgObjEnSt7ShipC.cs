/*
 * Eases the drawn position 1% per step toward m_TgtPos plus a figure-eight wobble, and controls
 * every gun in m_ObjGun by setting their step. After the start animation it heads for (100, 40)
 * and sets the guns to step 1. It then swings the target between x = -200 and 100, setting the
 * guns to step 2 at each turn. Its palette mode follows the Anm3 attribute, which dying sets.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt7ShipC : wgObjEnemy {
	public wgObjEnSt7ShipCGun[]	m_ObjGun;

	float	m_Wait;
	Vector3	m_Pos;
	float	m_Timer=0.25f;

	public wgObjEnSt7ShipC(){
	}
	public override void _Init(){
		base._Init();
		m_StartPos.x = -300;
		m_StartPos.y = 300;
		m_TgtPos = m_StartPos;
		m_Pos = m_StartPos;
	}
	
	public override void _Step(){
		StepDelegate[] TblJump={
			_StepInit , StepCommon , StepDamage , _StepDead , 
			_StepWait , _StepSt73 , _StepStart , _StepMove , 
		};			
		Step0TblJumpEnemy(TblJump);

		m_Pos = Vector3.Lerp(m_Pos,m_TgtPos,0.01f);
		m_Timer += 0.001f;
		m_Timer =m_Timer - (int)m_Timer;
		this.transform.SetPosX(m_Pos.x + Mathf.Sin(Mathf.PI*4*m_Timer)*12);
		this.transform.SetPosY(m_Pos.y + Mathf.Cos(Mathf.PI*2*m_Timer)*12);
		// GetComponent is called each step; without a wgObjPaletteAnm the next line throws.
		wgObjPaletteAnm pana = this.gameObject.GetComponent<wgObjPaletteAnm>();
		pana.m_Mode = ChkAtb(wgObjCharacter.AtbBit.Anm3) ? wgObjPaletteAnm.MODE.St7_3BossOn : wgObjPaletteAnm.MODE.St7_3BossOff;
	}
	void _StepInit(){
		StepInit();
	}
	void _StepDead(){
		AnmSetChk();
		// Because Anm3 is set once, the guns get step 3 only one time; the target drops 1.5 per
		// step while Anm2 is on, else 0.5.
		if(!ChkAtb(wgObjCharacter.AtbBit.Anm3)){
			SetAtb(wgObjCharacter.AtbBit.Anm3);
			_SetGunStep(3);
		}
		if(ChkAtb(wgObjCharacter.AtbBit.Anm2)){
			m_TgtPos.y -= 1.5f;
		}else{
			m_TgtPos.y -= 0.5f;
		}
	}
	void _StepWait(){
		AnmSetChk();
	}
	void _StepSt73(){
		AnmSetChk();
		// Moves the target 0.12 per step straight toward (100, 40).
		Vector3 vec = new Vector3(100-m_TgtPos.x,40-m_TgtPos.y,0);
		vec = vec.normalized * 0.12f;
		m_TgtPos.x+=vec.x;
		m_TgtPos.y+=vec.y;
	}
	void _StepStart(){
		AnmSetChk();
		if(AnmSync()){
			_SetGunStep(1);
			Step0Inc();
		}
		// These are rewritten every step until the animation syncs, leaving speed -1 for
		// _StepMove.
		m_Spd.x = -1;
		m_TgtPos.x = 100;
		m_TgtPos.y = 40;
	}
	void _StepMove(){		
		// Example: from 100 at speed -1 the target passes below -200 after 301 steps, then turns
		// with speed 0.8.
		if(m_Spd.x<0){
			m_TgtPos.x += m_Spd.x;
			if(m_TgtPos.x<-200f){
				AnmSetChk(7);
				_SetGunStep(2);	// stop
				m_Spd.x = 0.8f;
			}
		}else{
			m_TgtPos.x += m_Spd.x;
			if(m_TgtPos.x>100){
				AnmSetChk(8);
				_SetGunStep(2);	// stop
				m_Spd.x = -0.8f;
			}
		}
	}
	/// <summary>
	/// In the gun's table, step 1 tracks the player, step 2 plays the firing frames and step 3 the
	/// dead frame.
	/// </summary>
	void _SetGunStep(int Step){
		for(int i=0; i<m_ObjGun.Length; i++){
			m_ObjGun[i].Step0Set(Step);
		}
	}
}
