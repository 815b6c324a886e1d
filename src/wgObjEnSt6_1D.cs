using UnityEngine;

public class wgObjEnSt6_1D : wgObjEnemy {
}
