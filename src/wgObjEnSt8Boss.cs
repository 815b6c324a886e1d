/*
 * Runs the enemy through a table where positions 6 and 10 use _StepRun and the others use shared
 * handlers. On death it sets Steam achievements.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt8Boss : wgObjEnemy {
	public wgObjEnSt8Boss(){
	}
	public override void _Init(){
		base._Init();
	}
	
	public override void _Step(){
		StepDelegate[] TblJump={
			StepInit , StepStrike , StepDamage , StepDead , StepCommon , StepCommon , _StepRun , StepCommon , StepCommon , StepCommon , _StepRun , StepCommon , StepCommon, 
		};			
		Step0TblJumpEnemy(TblJump);
	}
	public override void GoDead(){
		// The first achievement is always set; the second only when GameMain.m_isNoMiss holds.
		// Both are set before base.GoDead.
		Steamworks.SteamUserStats.SetAchievement("WGR_BOSS8");
		if(GameMain.m_isNoMiss){
			Steamworks.SteamUserStats.SetAchievement("WGR_STAGE8");
		}
		base.GoDead();
	}
	void _StepWait(){
		AnmSetChk();
	}
	void _StepRun(){
		AnmSetChk();
		XCalcMuki(m_Spd.x);
		// XCalcMuki gets the current x speed first; DFlagHRev toggles whenever
		// ChkScrBorderMukiX(-20f) is true.
		if(ChkScrBorderMukiX(-20f)){
			DFlagHRev	=	!DFlagHRev;
		}
	}
}
