using UnityEngine;

//################################
// SFCのスプライトシート
//################################
/// <summary>
/// One sheet of sprite cells. A renderer's m_SpriteNum indexes m_Sprite.
/// </summary>
public class SFCGSpriteArray : ScriptableObject {
	public Sprite[]	m_Sprite;			//セル
}
