/*
 * Plays, every step, the animation numbered by m_AnmType, which runs from 1 to 4.
 */
using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt7ShipEff : wgObjEffect {
	
	public	AnmType	m_AnmType;
	public wgObjEnSt7ShipEff(){
	}
	public override void _Init(){
		base._Init();
	}
	
	public override void _Step(){
		AnmSetChk((int)m_AnmType);
	}
	
	public enum AnmType : int{
		Yoko=1,
		Naname=2,
		Maru=3,
		Hata=4,
	}
}
