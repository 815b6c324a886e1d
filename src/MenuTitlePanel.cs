/*
 * Each frame, finds the first child Text and, if m_Keyword is set, shows its localized string.
 */
using UnityEngine;
using UnityEngine.UI;

//################################
//Menuのタイトルパネル
//################################
public class MenuTitlePanel : MonoBehaviour {
	public string m_Keyword;						//常時表示するキーワード


	void Start () 
	{

	}

	void Update()
	{
	    Text txt = GetComponentsInChildren<Text>()[0];
		if( !string.IsNullOrEmpty( m_Keyword ) ) txt.text = Common.LocalizeStr( m_Keyword );
	}
}
