using System.IO;
using UnityEngine;

/// <summary>
/// The save file on disk: SaveData.json in Application.persistentDataPath. Reading is done on the
/// spot; a write is queued and done on this object's next frame, with state Working from the
/// request until the write has ended (well or not). The object is made on first use and kept
/// across scenes.
/// </summary>
public class SaveDataSys : SingletonMonoBehaviour<SaveDataSys>
{
	public enum State
	{
		None,
		Working,
	}

	public const string FileName = "SaveData.json";

	string m_Pending;

	public State state { get { return m_Pending != null ? State.Working : State.None; } }

	public static string path { get { return Path.Combine(Application.persistentDataPath, FileName); } }

	/// <summary>
	/// The file's text, or null when there is none or it cannot be read.
	/// </summary>
	public static string Read()
	{
		try {
			return File.Exists(path) ? File.ReadAllText(path) : null;
		} catch (System.Exception ex) {
			Debug.LogError("SaveDataSys: cannot read " + path + ": " + ex.Message);
			return null;
		}
	}

	/// <summary>
	/// Queues text for the file; a later request before the write replaces it.
	/// </summary>
	public void Write(string text)
	{
		m_Pending = text;
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	void Update()
	{
		if (m_Pending == null) return;
		try {
			File.WriteAllText(path, m_Pending);
		} catch (System.Exception ex) {
			Debug.LogError("SaveDataSys: cannot write " + path + ": " + ex.Message);
		}
		m_Pending = null;
	}
}
