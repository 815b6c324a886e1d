using UnityEngine;

/// <summary>
/// The bloom image effect on the game camera, switched on with the new effects. The stand-in
/// engine draws nothing, so only its enabled state matters.
/// </summary>
public class SFCPixelBloom : MonoBehaviour {
}
