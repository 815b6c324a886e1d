// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// scenes built by the host's registered builders, loaded single or additive at the end of the frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		internal readonly string m_Name;
		internal bool m_Loaded = true;
		/// False while its builder runs: its objects get no messages until it returns.
		internal bool m_Activated;

		internal SceneData(string name) { m_Name = name; }
	}

	internal static class SceneSys
	{
		internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		internal static readonly List<SceneData> s_Loaded = new List<SceneData>();
		internal static readonly List<Op> s_Pending = new List<Op>();
		internal static SceneData s_Active, s_Building, s_DontDestroy;

		internal sealed class Op
		{
			internal string m_Name;
			internal LoadSceneMode m_Mode;
			internal SceneData m_Unload;
			internal AsyncOperation m_Async = new AsyncOperation();
		}

		internal static SceneData DontDestroy()
		{
			if( s_DontDestroy == null ) { s_DontDestroy = new SceneData("DontDestroyOnLoad") { m_Activated = true }; }
			return s_DontDestroy;
		}

		/// The scene a new GameObject joins: the one being built, else the active one (an untitled
		/// scene is made if nothing is loaded yet).
		internal static SceneData ForNewObject()
		{
			if( s_Building != null ) { return s_Building; }
			if( s_Active == null )
			{
				s_Active = new SceneData("Untitled") { m_Activated = true };
				s_Loaded.Add(s_Active);
			}
			return s_Active;
		}

		internal static AsyncOperation Queue(string name, LoadSceneMode mode)
		{
			if( !s_Builders.ContainsKey(name ?? "") )
			{
				EngineHost.Log("error Scene '" + name + "' is not registered");
				return new AsyncOperation { isDone = true };
			}
			Op op = new Op { m_Name = name, m_Mode = mode };
			s_Pending.Add(op);
			return op.m_Async;
		}

		internal static AsyncOperation QueueUnload(string name)
		{
			SceneData sd = Find(name);
			if( sd == null )
			{
				EngineHost.Log("error Scene '" + name + "' is not loaded and cannot be unloaded");
				return new AsyncOperation { isDone = true };
			}
			Op op = new Op { m_Name = name, m_Unload = sd };
			s_Pending.Add(op);
			return op.m_Async;
		}

		internal static SceneData Find(string name)
		{
			foreach( SceneData sd in s_Loaded ) { if( sd.m_Name == name ) { return sd; } }
			return null;
		}

		/// The loads and unloads asked for during the frame; those asked for meanwhile wait a frame.
		internal static void ProcessPending()
		{
			Op[] ops = s_Pending.ToArray();
			s_Pending.Clear();
			foreach( Op op in ops )
			{
				if( op.m_Unload != null )
				{
					if( op.m_Unload.m_Loaded ) { Unload(op.m_Unload); EngineHost.Log("scene unloaded " + op.m_Name); }
				}
				else { Load(op.m_Name, op.m_Mode, false); }
				op.m_Async.isDone = true;
			}
		}

		internal static void Load(string name, LoadSceneMode mode, bool checkName)
		{
			Action build;
			if( !s_Builders.TryGetValue(name ?? "", out build) )
			{
				if( checkName ) { EngineHost.Log("error Scene '" + name + "' is not registered"); }
				return;
			}
			if( mode == LoadSceneMode.Single )
			{
				foreach( SceneData old in s_Loaded.ToArray() ) { Unload(old); }
			}
			SceneData sd = new SceneData(name);
			s_Loaded.Add(sd);
			if( mode == LoadSceneMode.Single || s_Active == null ) { s_Active = sd; }
			SceneData outer = s_Building;
			s_Building = sd;
			try { build(); }
			catch( Exception e ) { Engine.Report(e, "build scene " + name); }
			finally { s_Building = outer; }
			sd.m_Activated = true;
			EngineHost.Log("scene loaded " + name);
			// Awake and OnEnable for the scene's scripts, in creation order; Start comes before their first Update.
			foreach( MonoBehaviour mb in Engine.s_Behaviours.ToArray() )
			{
				if( mb.m_GameObject != null && mb.m_GameObject.m_Scene == sd ) { Engine.RefreshComponent(mb); }
			}
		}

		static void Unload(SceneData sd)
		{
			foreach( GameObject go in Engine.s_Objects.ToArray() )
			{
				if( !go.m_Destroyed && go.m_Scene == sd && go.m_Transform.m_Parent == null ) { Engine.DestroyNow(go); }
			}
			sd.m_Loaded = false;
			s_Loaded.Remove(sd);
			if( s_Active == sd ) { s_Active = s_Loaded.Count > 0 ? s_Loaded[s_Loaded.Count - 1] : null; }
		}

		internal static void Reset()
		{
			foreach( SceneData sd in s_Loaded ) { sd.m_Loaded = false; }
			s_Loaded.Clear();
			s_Pending.Clear();
			s_Builders.Clear();
			s_Active = s_Building = s_DontDestroy = null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal SceneData m_Data;

		/// False for a scene that is unknown or not loaded (any more).
		public bool isLoaded { get { return m_Data != null && m_Data.m_Loaded; } }
	}

	public static class SceneManager
	{
		/// Single: at the end of the frame every object not kept by DontDestroyOnLoad goes and the scene is built.
		public static void LoadScene(string sceneName) { SceneSys.Queue(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { SceneSys.Queue(sceneName, mode); }

		/// Done a frame later (the scene is loaded by then).
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return SceneSys.Queue(sceneName, mode); }

		/// Destroys that scene's objects at the end of the frame.
		public static AsyncOperation UnloadSceneAsync(string sceneName) { return SceneSys.QueueUnload(sceneName); }

		public static Scene GetSceneByName(string name) { return new Scene { m_Data = SceneSys.Find(name) }; }
	}
}
