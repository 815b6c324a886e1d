using UnityEngine;

public class PrefabCollect : ScriptableObject {
	public GameObject[]	m_Prefabs;
	public GameObject GetPrefab(string n) { return null; }
}
