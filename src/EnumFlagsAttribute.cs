using System;

using UnityEngine;

/// <summary>
/// Editor-only marker: at most one per field or enum, drawn in the Inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = false)]
public sealed class EnumFlagsAttribute : PropertyAttribute
{
    /// Use it to show enum as Flags in the Inspector
}
