using UnityEngine;

public class wgObjEffTileLight : wgObjEffect {
	public void SetPram(float A, float B, float C, float D) {}
}
