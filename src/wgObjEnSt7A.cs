using UnityEngine;

public class wgObjEnSt7A : wgObjEnemy {
}
