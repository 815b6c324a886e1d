using UnityEngine;

/// <summary>
/// The prefabs a stage makes by name (ObjGen).
/// </summary>
public class PrefabCollect : ScriptableObject {
	public GameObject[]	m_Prefabs = new GameObject[0];

	public GameObject GetPrefab(string n) {
		foreach (GameObject go in m_Prefabs) {
			if (go != null && go.name == n) {
				return go;
			}
		}
		return null;
	}
}
