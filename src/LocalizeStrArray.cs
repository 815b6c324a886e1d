/*
 * Stores localized strings as keyed English and Japanese pairs in a Unity asset and looks them up
 * without regard to case. After deserialization a dictionary keyed by lowercased key is rebuilt
 * from the serialized list. GetString then picks the language from the requested mode or from the
 * static automatic setting.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LocalizeStr {
	public string	m_Key;
	public string	m_US;
	public string	m_JP;

	public LocalizeStr( string Key, string US, string JP ) {
		m_Key	= Key;
		m_US	= US;
		m_JP	= JP;
	}
}

[System.Serializable]
public class LocalizeStrArray : ScriptableObject, ISerializationCallbackReceiver{
	public enum AutoMode {
		JP,
		US,
	}

	public enum ConvMode {
		Auto,
		JP,
		US,
	}

	public static LocalizeStrArray.AutoMode	m_AutoMode;

	public LocalizeStr[]            	m_List;
	public Dictionary<string, LocalizeStr> m_Dict = new Dictionary<string, LocalizeStr>();

	public void OnAfterDeserialize() {
		if( this == null ) { return; }

		// Keys are lowercased here, so two entries differing only in case make Dictionary.Add
		// throw.
		m_Dict = new Dictionary<string, LocalizeStr>();
		for( int i = 0; i < m_List.Length; i++ ) {
			m_Dict.Add( m_List[i].m_Key.ToLower(), m_List[i] );
		}
	}

	public void OnBeforeSerialize() {}

	/// <summary>
	/// Keyword must not be null; an unknown key logs an error and returns null, and JP mode reaches
	/// the final return.
	/// </summary>
	public string GetString( string Keyword, LocalizeStrArray.ConvMode Mode = LocalizeStrArray.ConvMode.Auto ) {
		string KeywordLow=Keyword.ToLower();
		if( !m_Dict.ContainsKey( KeywordLow ) ) {
			Debug.LogError( "キーワード["+Keyword+"]がみつかりませんでした" );
			return null;
		}
		if( Mode == LocalizeStrArray.ConvMode.Auto ) {
			if(m_AutoMode == LocalizeStrArray.AutoMode.JP) {
				return m_Dict[KeywordLow].m_JP;
			}else{
				return m_Dict[KeywordLow].m_US;
			}
		} else if( Mode == LocalizeStrArray.ConvMode.US ) {
			return m_Dict[KeywordLow].m_US;
		}
		return m_Dict[KeywordLow].m_JP;
	}
}
