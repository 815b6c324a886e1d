/*
 * On init, sets the target's y to StageRoot.Ground and calls GameMain.AllPlLookOut. The shot then
 * moves by m_Spd.y until above y = 300, moves again until below ground, snaps to it, and keeps
 * calling AttackSub.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt8BossShot : wgObjEnShot {
	public wgObjEnSt8BossShot(){
	}
	public override void _Init(){
		base._Init();
		m_TgtPos.y = StageRoot.Ground;
		GameMain.AllPlLookOut();
	}
	
	public override void _Step(){
		StepDelegate[] TblJump={
			StepInit , StepCommon , StepCommon , StepCommon , 
			_StepUp , _StepDown , _StepWait , };			
		Step0TblJumpEnemy(TblJump);
	}
	void _StepUp(){
		AnmSetChk();
		this.transform.AddPosY(m_Spd.y);
		if(this.transform.position.y>300){
			Step0Inc();
		}
	}
	void _StepDown(){
		AnmSetChk();
		this.transform.AddPosY(m_Spd.y);
		if(this.transform.position.y<StageRoot.Ground){
			// Snapping keeps the waiting shot exactly on the ground line.
			this.transform.SetPosY(StageRoot.Ground);
			Step0Inc();
		}
	}
	void _StepWait(){
		AnmSetChk();
		AttackSub();
	}
}
