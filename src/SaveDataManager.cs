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
	/// Reads the file over the current data. A missing or broken file keeps it as it is.
	/// </summary>
	public static void Load()
	{
		string text = SaveDataSys.Read();
		if (string.IsNullOrEmpty(text)) return;
		try {
			JsonUtility.FromJsonOverwrite(text, Common.m_SaveData);
		} catch (System.Exception ex) {
			Debug.LogError("SaveDataManager: broken save file, defaults kept: " + ex.Message);
		}
	}
}
