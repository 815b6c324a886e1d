/*
 * Moves this object and the linked ScrollDummy through phases picked by Step0(): in phase 0 the
 * dummy drifts right, in phase 1 this object eases in from x = -400, in phase 2 a downward speed
 * builds up, and in phase 3 that speed is fixed.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt7NapGake : wgObjEnemy {
	public	GameObject	ScrollDummy;
	float	m_ScrollDummyPosX;
	float	m_ScrollDummyPosY;

	float	m_PosX;
	float	m_PosY;

	public wgObjEnSt7NapGake(){
	}
	public override void _Init(){
		base._Init();
		m_PosX = -400;
	}
	
	public override void _Step(){
		if(Step0()==0){
			m_ScrollDummyPosX += 0.2f;
		}
		if(Step0()==1){
			_CalcX();
		}
		if(Step0()==2){
			_CalcY();
		}
		if(Step0()==3){
			m_Spd.y = -0.15f;
		}
		// Y scrolls in every phase at the current speed. The dummy moves 1.5 times as fast, and
		// this object wraps up by 256 once it is below -256.
		m_PosY += m_Spd.y;
		m_ScrollDummyPosY += m_Spd.y * 1.5f;
		if(m_PosY<-256f){
			m_PosY+=256f;
		}
		this.transform.SetPosX(m_PosX);
		this.transform.SetPosY(m_PosY);
		ScrollDummy.transform.SetPosX(Mathf.Round(m_ScrollDummyPosX));
		ScrollDummy.transform.SetPosY(Mathf.Round(m_ScrollDummyPosY));
	}

	void _CalcX(){
		// Speed is a thousandth of the distance left to 0, capped at 0.1. From -400 it is capped
		// at 0.1; at -50 it is 0.05.
		float	spd = -m_PosX/1000;
		if(spd>0.1f){
			spd = 0.1f;
		}
		m_PosX += spd;
		if(m_PosX>0){
			m_PosX	= 0;
		}else{
			// While still approaching, the dummy moves twice this step.
			m_ScrollDummyPosX += spd * 2;
		}
	}
	void _CalcY(){
		// Downward speed grows by 0.0002 per step, clamped at -0.15; from 0 that takes 750 steps.
		m_Spd.y -= 0.0002f;
		if(m_Spd.y<-0.15f){
			m_Spd.y = -0.15f;
		}
	}
}
