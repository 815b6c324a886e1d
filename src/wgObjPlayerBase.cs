using UnityEngine;

/// <summary>
/// Root component of a player prefab; GameMain reaches the player through it.
/// </summary>
public class wgObjPlayerBase : MonoBehaviour {
	public wgObjPlayer m_Player;
}
