/*
 * Unity asset that holds an array of materials, editable in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialCollection : ScriptableObject
{
    public Material[] m_MaterialArray;
}
