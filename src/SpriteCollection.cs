/*
 * Serializable asset holding an array of SFCGSpriteArray entries.
 */
using UnityEngine;

[System.Serializable]
public class SpriteCollection : ScriptableObject {
	public SFCGSpriteArray[] m_SpriteArray;
}
