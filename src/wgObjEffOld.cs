using UnityEngine;

public class wgObjEffOld : wgObjEffect {
	public void SetPram(wgObjEffect Parent, int Ch, int E2, int SkipCnt, int W, int H) {}
}
