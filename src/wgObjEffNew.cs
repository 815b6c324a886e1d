using UnityEngine;

public class wgObjEffNew : wgObjEffect {
	public void SetPram(wgObjEffect Parent, int Ch, Vector3 StartPos, Vector3 EndPos, int CntSpd, int EndSpd, int PassCnt, int CountFlag) {}
}
