using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Every test starts from a fresh engine and the game's statics as they were before any test ran.
public static class TestSetup
{
	static List<KeyValuePair<FieldInfo, object>> m_Statics;

	public static StringWriter Log;

	public static StringWriter Fresh(string lang = "english", bool offline = false)
	{
		EngineHost.Reset();
		Steamworks.SteamAPI.Reset();
		if( m_Statics == null ){ m_Statics = Snapshot(); }
		foreach( KeyValuePair<FieldInfo, object> f in m_Statics ){ f.Key.SetValue(null, Clone(f.Value)); }
		Log = new StringWriter();
		EngineHost.Output = Log;
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.DataPath);
		Program.Setup(lang, offline, null);
		return Log;
	}

	/// One frame with the named buttons, axes or keys held, as the host's --keys gives them.
	public static void Step(params string[] held) { Program.Frame(held); }

	/// Pressed for one frame, then released for one, the times given.
	public static void Press(string name, int times = 1) { for( int i = 0; i < times; i++ ){ Step(name); Step(); } }

	/// Frames with the named buttons, axes or keys held (none: idle frames).
	public static void Wait(int frames, params string[] held) { for( int i = 0; i < frames; i++ ){ Step(held); } }

	public static void WaitFor(Func<bool> done, int max = 900)
	{
		for( int i = 0; !done(); i++ )
		{
			Assert.True(i < max, "timed out at frame " + EngineHost.FrameCount + "\n" + Log);
			Step();
		}
	}

	/// Boots as the program does, skips the logos with Submit and waits for the title scene.
	public static void BootToTitle()
	{
		EngineHost.Boot("MakerLogo");
		Wait(1);
		for( int i = 0; i < 4; i++ ){ Press("Submit"); }
		WaitFor(() => Loaded("Title"));
	}

	/// Then skips the title intro and waits for the main menu.
	public static Title BootToTitleMenu()
	{
		BootToTitle();
		Wait(2);
		Press("Submit");
		Title title = Find<Title>();
		WaitFor(() => title.m_MainMenu.activeInHierarchy);
		Wait(1);
		return title;
	}

	/// A stage started as player select leaves the game: the players' characters set and the game
	/// started. The stage script fades in and then makes the pad active.
	public static void StartStage(string scene, params GameMain.ChrIndex[] chr)
	{
		Fresh();
		GameMain.m_StartPlayerNum = chr.Length;
		for( int i = 0; i < chr.Length; i++ ){ GameMain.GetPlayerInfo(i).m_ChrIndex = chr[i]; }
		GameMain.InitGame();
		Program.Boot(scene);
		Wait(40);
	}

	public static bool Loaded(string scene) { return UnityEngine.SceneManagement.SceneManager.GetSceneByName(scene).isLoaded; }

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> list = new List<KeyValuePair<FieldInfo, object>>();
		foreach( Type t in typeof(GameMain).Assembly.GetTypes() )
		{
			if( t.IsGenericTypeDefinition ){ continue; }
			foreach( FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) )
			{
				if( f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(CompilerGeneratedAttribute)) ){ continue; }
				list.Add(new KeyValuePair<FieldInfo, object>(f, Clone(f.GetValue(null))));
			}
		}
		return list;
	}

	/// Deep copy of the game's own data; engine objects, strings and delegates are kept as they are.
	static object Clone(object v)
	{
		if( v == null || v is string || v is Delegate || v is UnityEngine.Object || v.GetType().IsPrimitive || v.GetType().IsEnum ){ return v; }
		if( v is Array a )
		{
			Array copy = (Array)a.Clone();
			for( int i = 0; i < a.Length; i++ ){ copy.SetValue(Clone(a.GetValue(i)), i); }
			return copy;
		}
		if( v is IList l )
		{
			IList copy = (IList)Activator.CreateInstance(v.GetType());
			foreach( object e in l ){ copy.Add(Clone(e)); }
			return copy;
		}
		if( v.GetType().Assembly != typeof(GameMain).Assembly ){ return v; }
		object o = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		foreach( FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) )
		{
			f.SetValue(o, Clone(f.GetValue(v)));
		}
		return o;
	}
}
