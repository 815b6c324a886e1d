using System.Reflection;
using UnityEngine;

/// <summary>
/// Saves and loads Common.m_SaveData as JSON through SaveDataSys.
/// </summary>
public static class SaveDataManager
{
	public static SaveDataSys.State state { get { return SaveDataSys.instance.state; } }

	/// <summary>
	/// Writes the whole save data; state is Working until the file is written.
	/// </summary>
	public static void Save()
	{
		SaveDataSys.instance.Write(JsonUtility.ToJson(Common.m_SaveData));
	}

	/// <summary>
	/// Reads the file over the current data. A missing or broken file keeps it as it is, and every
	/// array keeps its length (values past the end of a shorter array keep their defaults).
	/// </summary>
	public static void Load()
	{
		string text = SaveDataSys.Read();
		if (string.IsNullOrEmpty(text)) return;
		Common.SaveData loaded = new Common.SaveData();
		try {
			JsonUtility.FromJsonOverwrite(text, loaded);
		} catch (System.Exception ex) {
			Debug.LogError("SaveDataManager: broken save file, defaults kept: " + ex.Message);
			return;
		}
		Merge(Common.m_SaveData, loaded);
	}

	/// <summary>
	/// src read over dst: arrays element by element up to dst's length, objects field by field,
	/// other values replaced. A null in src keeps dst.
	/// </summary>
	static object Merge(object dst, object src)
	{
		if (src == null) return dst;
		if (dst == null) return src;
		System.Type t = dst.GetType();
		if (t.IsArray) {
			System.Array d = (System.Array)dst;
			System.Array s = (System.Array)src;
			for (int i = 0; i < d.Length && i < s.Length; i++) {
				d.SetValue(Merge(d.GetValue(i), s.GetValue(i)), i);
			}
			return dst;
		}
		if (t.IsClass && t != typeof(string)) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				f.SetValue(dst, Merge(f.GetValue(dst), f.GetValue(src)));
			}
			return dst;
		}
		return src;
	}
}
