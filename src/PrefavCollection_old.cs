using UnityEngine;

/// <summary>
/// The old asset holder on the GameMain object; GameMain only keeps a reference to it.
/// </summary>
public class PrefavCollection_old : MonoBehaviour {
}
