/*
 * Runs a state table each step, then eases m_Pos 1% toward m_TgtPos and adds a figure-eight offset
 * of up to 12 units. The target starts at x = -400 and is set to -150. After arriving, the object
 * waits m_Yobi.x steps, then drifts right and speeds up past the map border until it is released.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt7ShipA : wgObjEnemy {
	float	m_Wait;
	Vector3	m_Pos;
	public	wgObjBG	m_BG;
	float	m_Timer=0.25f;

	public wgObjEnSt7ShipA(){
	}
	public override void _Init(){
		base._Init();
		m_StartPos.x = -400;
		m_TgtPos = m_StartPos;
		m_Pos = m_StartPos;
		m_TgtPos.x = -150;
	}
	
	public override void _Step(){
		StepDelegate[] TblJump={
			_StepInit , StepCommon , StepDamage , _StepDead , 
			_StepStart , _StepWait , _StepMove,  
		};			
		Step0TblJumpEnemy(TblJump);

		m_Pos = Vector3.Lerp(m_Pos,m_TgtPos,0.01f);
		m_Timer += 0.001f;
		// Keeps m_Timer in [0,1), one cycle per 1000 steps; the sine runs at twice the cosine
		// frequency.
		m_Timer =m_Timer - (int)m_Timer;
		this.transform.SetPosX(m_Pos.x + Mathf.Sin(Mathf.PI*4*m_Timer)*12);
		this.transform.SetPosY(m_Pos.y + Mathf.Cos(Mathf.PI*2*m_Timer)*12);
	}
	void _StepDead(){
		AnmSetChk();
		// On death the target accelerates right and by m_Acc.y, and the eased position follows it
		// until the animation ends.
		m_Spd.x += 0.010f;
		m_Spd.y += m_Acc.y;
		m_TgtPos.x += m_Spd.x;
		m_TgtPos.y += m_Spd.y;
		if(AnmSync()){
			Release();
		}
	}
	void _StepInit(){
		StepInit();
	}
	void _StepStart(){
		AnmSetChk();
		// Advances only once within 2 units of the target.
		if(Mathf.Abs(m_Pos.x-m_TgtPos.x)<2){
			Step0Inc();
		}
	}
	void _StepWait(){
		m_Wait++;
		if(m_Wait>m_Yobi.x){
			// Sets the speed that _StepMove adds to the target each step.
			m_Spd.x = 0.25f;
			Step0Inc();
		}
	}
	void _StepMove(){
		m_TgtPos.x += m_Spd.x;
		if(ChkMapBorderX(-50)){
			AnmSetChk();
			m_Spd.x += 0.015f;
			if(ChkMapBorderX(180)){
				Release();
			}
		}
	}
}
