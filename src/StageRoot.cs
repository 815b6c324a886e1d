using UnityEngine;

public class StageRoot : MonoBehaviour {
	public static int	Ground;
	public static int	MapW;
	public static StageRoot	_StageRoot;
	public void AddDamageMap(wgObjBG bg) {}
	public void RemoveDamageMap(wgObjBG bg) {}
}
