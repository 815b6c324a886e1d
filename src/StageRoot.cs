using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of a stage scene: the ground line and map width of the stage, and the backgrounds that
/// shots can break.
/// </summary>
public class StageRoot : MonoBehaviour {
	public static int	Ground = -16;
	public static int	MapW = 512;
	public static StageRoot	_StageRoot;

	public int	m_Ground = -16;
	public int	m_MapW = 512;
	[System.NonSerialized]
	public List<wgObjBG>	m_DamageMap = new List<wgObjBG>();

	void Awake() {
		_StageRoot = this;
		Ground = m_Ground;
		MapW = m_MapW;
	}
	public void AddDamageMap(wgObjBG bg) {
		if (!m_DamageMap.Contains(bg)) {
			m_DamageMap.Add(bg);
		}
	}
	public void RemoveDamageMap(wgObjBG bg) {
		m_DamageMap.Remove(bg);
	}
}
