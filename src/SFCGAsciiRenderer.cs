using UnityEngine;
using UnityEngine.UI;

//################################
// SFCの文字列表示
//################################
/// <summary>
/// Draws m_Text in the sprite font through a Text on the same object, with palette row m_Atb
/// (_Atb) on its material. The font holds the printable ASCII characters; any other character
/// is drawn as '?'.
/// </summary>
public class SFCGAsciiRenderer : MonoBehaviour {
	public string		m_Text;					//表示文字列
	public int			m_Atb;					//パレット

	private Text		m_TextUI;
	private string		m_TextOld;
	private int			m_AtbOld;

	void Awake()
	{
		m_TextUI = GetComponent<Text>();
		if( m_TextUI == null ) m_TextUI = gameObject.AddComponent<Text>();
		// The font sheet's material is the one on the renderer when the object has one.
		Renderer rend = GetComponent<Renderer>();
		if( rend ) m_TextUI.material = rend.material;
		m_TextUI.material.SetFloat( "_Atb", m_Atb );
		m_AtbOld = m_Atb;
		RefreshText();
	}
	void OnEnable()
	{
		m_TextUI.enabled = true;
	}
	void OnDisable()
	{
		m_TextUI.enabled = false;
	}

	void LateUpdate()
	{
		if( m_Text != m_TextOld ) RefreshText();
		if( m_Atb != m_AtbOld ){
			m_TextUI.material.SetFloat( "_Atb", m_Atb );
			m_AtbOld = m_Atb;
		}
	}

	void RefreshText()
	{
		m_TextOld = m_Text;
		if( string.IsNullOrEmpty( m_Text ) ){
			m_TextUI.text = "";
			return;
		}
		char[] str = m_Text.ToCharArray();
		for( int i=0; i<str.Length; i++ ){
			if( str[i] < ' ' || '~' < str[i] ) str[i] = '?';
		}
		m_TextUI.text = new string( str );
	}
}
