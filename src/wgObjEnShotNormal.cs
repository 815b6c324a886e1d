using UnityEngine;

public class wgObjEnShotNormal : wgObjEnShot {
	public void SetParam(int Spd, Vector3 TgtPos, int Type = 0) {}
}
