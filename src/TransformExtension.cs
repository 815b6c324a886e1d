/*
 * Sets or adds to one part of a transform's position, local position, local scale or local Euler
 * angles. Each property returns a Vector3 copy, so every method reads it, changes one part and
 * writes the whole vector back; the other parts keep their values.
 */
using UnityEngine;

/// <summary>
/// Set or add one part of a transform's position, local position, local scale or local Euler
/// angles, leaving the other parts alone.
/// </summary>
public static class TransformExtension {
	/// <summary>
	/// Position (3,5,0) with SetPosX(7) becomes (7,5,0).
	/// </summary>
	public static void SetPosX(this Transform t, float v) { Vector3 p = t.position; p.x = v; t.position = p; }
	public static void SetPosY(this Transform t, float v) { Vector3 p = t.position; p.y = v; t.position = p; }
	public static void SetPosZ(this Transform t, float v) { Vector3 p = t.position; p.z = v; t.position = p; }
	/// <summary>
	/// Adds to the current value: x 3 with AddPosX(2) becomes 5.
	/// </summary>
	public static void AddPosX(this Transform t, float v) { Vector3 p = t.position; p.x += v; t.position = p; }
	public static void AddPosY(this Transform t, float v) { Vector3 p = t.position; p.y += v; t.position = p; }
	public static void AddPosZ(this Transform t, float v) { Vector3 p = t.position; p.z += v; t.position = p; }
	/// <summary>
	/// Moves by all three parts in one write.
	/// </summary>
	public static void AddPos(this Transform t, float x, float y, float z) { t.position += new Vector3(x, y, z); }
	/// <summary>
	/// Works in the parent's space, not world space.
	/// </summary>
	public static void SetLocalPosX(this Transform t, float v) { Vector3 p = t.localPosition; p.x = v; t.localPosition = p; }
	public static void SetLocalPosY(this Transform t, float v) { Vector3 p = t.localPosition; p.y = v; t.localPosition = p; }
	public static void SetLocalPosZ(this Transform t, float v) { Vector3 p = t.localPosition; p.z = v; t.localPosition = p; }
	public static void AddLocalPosY(this Transform t, float v) { Vector3 p = t.localPosition; p.y += v; t.localPosition = p; }
	/// <summary>
	/// Scale (2,2,1) with SetLocalSclX(-2) becomes (-2,2,1).
	/// </summary>
	public static void SetLocalSclX(this Transform t, float v) { Vector3 s = t.localScale; s.x = v; t.localScale = s; }
	public static void SetLocalSclY(this Transform t, float v) { Vector3 s = t.localScale; s.y = v; t.localScale = s; }
	public static void SetLocalSclZ(this Transform t, float v) { Vector3 s = t.localScale; s.z = v; t.localScale = s; }
	/// <summary>
	/// The other two angles are written back as Unity reads them, which can differ in number from
	/// what was set but gives the same rotation.
	/// </summary>
	public static void SetLocalEulerAglX(this Transform t, float v) { Vector3 a = t.localEulerAngles; a.x = v; t.localEulerAngles = a; }
	public static void SetLocalEulerAglY(this Transform t, float v) { Vector3 a = t.localEulerAngles; a.y = v; t.localEulerAngles = a; }
	public static void SetLocalEulerAglZ(this Transform t, float v) { Vector3 a = t.localEulerAngles; a.z = v; t.localEulerAngles = a; }
	/// <summary>
	/// Z at 355 with AddLocalEulerAglZ(10) becomes 365, the same rotation as 5.
	/// </summary>
	public static void AddLocalEulerAglX(this Transform t, float v) { Vector3 a = t.localEulerAngles; a.x += v; t.localEulerAngles = a; }
	public static void AddLocalEulerAglY(this Transform t, float v) { Vector3 a = t.localEulerAngles; a.y += v; t.localEulerAngles = a; }
	public static void AddLocalEulerAglZ(this Transform t, float v) { Vector3 a = t.localEulerAngles; a.z += v; t.localEulerAngles = a; }
}
