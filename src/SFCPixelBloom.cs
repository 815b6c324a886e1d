using UnityEngine;

public class SFCPixelBloom : MonoBehaviour {
}
