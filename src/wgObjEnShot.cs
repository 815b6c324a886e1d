using UnityEngine;

public class wgObjEnShot : wgObjEnemy {
	public void ApplyDead() {}
}
