using UnityEngine;

//-------------------------------------------------
//
//-------------------------------------------------
public class	wgObjEnSt7ShipC7Agen : wgObjEnemy {
	
	public wgObjEnSt7ShipC7Agen(){
	}
	public override void _Init(){
		base._Init();
	}
	
	public override void _Step(){
		AnmSetChk(1);
		this.transform.AddPosY(m_Spd.y);
		// Position moves before the speed changes, so acceleration takes effect on the next frame.
		m_Spd.y += m_Acc.y;
		// When the animation ends, spawn the ship under object 900 at z 100, hand over m_Yobi,
		// then remove this one.
		if(AnmSync()){
			GameObject obj = ObjGen("ObjEnST7A",Vector3.zero,0);
			wgObjEnSt7A	stc = obj.GetComponent<wgObjEnSt7A>();
			stc.m_Yobi = m_Yobi;
			obj.transform.parent = wgObjSys.GetIDObj(900).transform;
			obj.transform.SetPosZ(100);
			Release();
		}
	}
}
