using UnityEngine;

public class wgObjEffFlash : wgObjEffect {
	public void SetPara(int Frame, float A, float B, float C, Vector3 Col) {}
}
