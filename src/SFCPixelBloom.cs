using UnityEngine;

/// <summary>
/// The bloom image effect on the game camera, switched on with the new effects (GameMain sets
/// its enabled state).
/// </summary>
public class SFCPixelBloom : MonoBehaviour {
}
