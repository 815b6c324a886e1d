using UnityEngine;

/// <summary>
/// Enemy shot, kept in its own process so the stage-clear sweep of enemies does not reach it.
/// </summary>
public class wgObjEnShot : wgObjEnemy {
	/// <summary>
	/// Vanishes at once, without score or item.
	/// </summary>
	public void ApplyDead() {
		Release();
	}
}
