using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class AnmIntArray : ScriptableObject
{
	public int[] m_IntBuf;
}


#if UNITY_EDITOR
public class CreateScriptable
{
	[MenuItem("Assets/Create/AnmIntArray")]
	public static void CreateAsset()
	{
		ScriptableObjectUtility.CreateAsset<AnmIntArray>();
	}
}
#endif
