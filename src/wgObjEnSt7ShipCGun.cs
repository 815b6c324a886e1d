/*
 * Runs a gun whose step is set by its ship, and whose frame offset follows the nearest player's
 * horizontal position.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt7ShipCGun : wgObjEnemy {
	public wgObjEnSt7ShipC	m_St7ShipC;
	
	Vector3	m_PlPos;
	float	m_TgtAgl;
	int		m_AnmOfs;
	
	public wgObjEnSt7ShipCGun(){
	}
	public override void _Init(){
		base._Init();
	}
	
	public override void _Step(){
		StepDelegate[] TblJump={
			_StepWait , _StepNerai , _StepShot ,_StepDead ,
		};			
		Step0TblJumpEnemy(TblJump);
	}
	public override void _PostStep() {
		if(m_St7ShipC){
			// Copies the ship's dying flash before the base post-step, so that the gun and the
			// ship match.
			m_DyingFlash = m_St7ShipC.m_DyingFlash;
		}
		base._PostStep();
	}
	void _StepWait(){
		AnmSetChk(m_AnmOfs+4);
	}
	void _StepNerai(){
		wgObjPlayer pl = GameMain.GetNearPlayerX(this.transform.position,0);
		if(pl){
			m_PlPos = pl.transform.position;
			float	Agl = pl.transform.position.x - this.transform.position.x;
			// Eases 5% per step toward the player's x offset, and each 50 units shifts the frame
			// by one, clamped to -2..2. For example, an offset of 120 gives 2, so frame 6 here and
			// 11 when firing.
			m_TgtAgl = Mathf.Lerp(m_TgtAgl,Agl,0.05f);
			m_AnmOfs	= Mathf.RoundToInt(m_TgtAgl/50);
			m_AnmOfs	= Mathf.Max(m_AnmOfs,-2);
			m_AnmOfs	= Mathf.Min(m_AnmOfs,2);
			AnmSetChk(m_AnmOfs+4);
		}
	}
	void _StepShot(){
		AnmSetChk(m_AnmOfs+9);
		if(AnmSync()){
			// After the firing frames end, it returns to step 1 to track again.
			Step0Set(1);
		}
	}
	void _StepDead(){
		AnmSetChk(12);
	}
}
