// The start: plays the engine's part. Registers every scene's builder, boots the first scene,
// feeds the --keys input frame by frame and prints the event log until the game quits or N frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "MakerLogo", keys = "", lang = "english", data = null;
		int frames = 600;
		bool offline = false;
		for( int i = 0; i < args.Length; i++ )
		{
			switch( args[i] )
			{
			case "--scene": scene = args[++i]; break;
			case "--keys": keys = args[++i]; break;
			case "--frames": frames = int.Parse(args[++i]); break;
			case "--lang": lang = args[++i]; break;
			case "--offline": offline = true; break;
			case "--data": data = args[++i]; break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Setup(lang, offline, data);
		Run(scene, keys, frames);
		return 0;
	}

	/// Sets the Steam language, the offline switch and the data folder, and registers every scene.
	public static void Setup(string lang, bool offline, string data)
	{
		Steamworks.SteamApps.Language = lang;
		Steamworks.SteamAPI.Offline = offline;
		Steamworks.SteamAPI.Log = EngineHost.Log;
		if( data != null ){ EngineHost.DataPath = data; }
		Scenes.RegisterAll();
	}

	/// Boots the scene and runs until the game quits or the frame count is reached.
	public static void Run(string scene, string keys, int frames)
	{
		Dictionary<int, List<string>> held = ParseKeys(keys);
		Boot(scene);
		while( !EngineHost.QuitRequested && EngineHost.FrameCount < frames )
		{
			List<string> names;
			held.TryGetValue(EngineHost.FrameCount, out names);
			Frame(names == null ? new string[0] : names.ToArray());
		}
	}

	public static void Boot(string scene)
	{
		if( scene == "MakerLogo" ){ EngineHost.Boot(scene); return; }
		// Started elsewhere than the first scene: the Common scene that every screen uses is
		// loaded first, as the earlier screens would have left it.
		Common.isLoadScene = true;
		EngineHost.Boot("Common");
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
	}

	/// Runs one frame with these buttons, axes or keys held.
	public static void Frame(params string[] held)
	{
		EngineHost.ClearInput();
		foreach( string name in held ){ Press(name); }
		EngineHost.Frame();
	}

	/// "FRAME:NAME" is held for one frame, "FRAME:NAME*K" for K frames.
	static Dictionary<int, List<string>> ParseKeys(string keys)
	{
		Dictionary<int, List<string>> held = new Dictionary<int, List<string>>();
		foreach( string token in keys.Split(' ', StringSplitOptions.RemoveEmptyEntries) )
		{
			string[] part = token.Split(':');
			string[] nameCount = part[1].Split('*');
			int start = int.Parse(part[0]);
			int count = nameCount.Length > 1 ? int.Parse(nameCount[1]) : 1;
			for( int f = start; f < start + count; f++ )
			{
				if( !held.ContainsKey(f) ){ held[f] = new List<string>(); }
				held[f].Add(nameCount[0]);
			}
		}
		return held;
	}

	static void Press(string name)
	{
		KeyCode key;
		switch( name )
		{
		case "Up": EngineHost.SetAxis("Vertical", 1f); break;
		case "Down": EngineHost.SetAxis("Vertical", -1f); break;
		case "Left": EngineHost.SetAxis("Horizontal", -1f); break;
		case "Right": EngineHost.SetAxis("Horizontal", 1f); break;
		default:
			// "P2_Horizontal+" holds a named axis at +1, "...-" at -1.
			if( name.EndsWith("+") || name.EndsWith("-") ){ EngineHost.SetAxis(name.Substring(0, name.Length - 1).Replace('_', ' '), name.EndsWith("+") ? 1f : -1f); }
			else if( Enum.TryParse(name, out key) ){ EngineHost.SetKey(key, true); }
			else { EngineHost.SetButton(name.Replace('_', ' '), true); }
			break;
		}
	}
}
