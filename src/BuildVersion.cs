using UnityEngine;
using System;

#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class BuildVersion : ScriptableObject
{
    public int    m_Version;
    public int    m_Year;
    public int    m_Month;
    public int    m_Day;
    public DateTime m_DateTime;
}

#if UNITY_EDITOR
public class BVC_Maker
{
    [MenuItem("Assets/Create/BuildVersion")]
    public static void CreateAsset()
    {
        ScriptableObjectUtility.CreateAsset<BuildVersion>();
    }
}
#endif
