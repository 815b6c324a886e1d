using UnityEngine;

public class PrefavCollection_old : MonoBehaviour {
}
