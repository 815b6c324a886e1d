using System;
using UnityEngine;

/// <summary>
/// Recorded pad input of the title demo: one entry a step per player, the held bits and the
/// pressed-this-step bits.
/// </summary>
public class ReplayData : ScriptableObject {
	[Serializable]
	public class Key {
		public int lev;
		public int trg;
	}
	public Key[] m_ReplayKey1P = new Key[0];
	public Key[] m_ReplayKey2P = new Key[0];
}
