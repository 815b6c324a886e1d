// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// the player loop the host drives (EngineHost), message dispatch by reflection, object lifetime,
// the event log, and Time, Debug, Application, Screen and Cursor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// What the host (and the tests) use to run the engine: scenes, frames, input and the event log.
	public static class EngineHost
	{
		static TextWriter s_Output;
		static string s_DataPath;

		/// The frame being run; `Frame()` increments it at its end.
		public static int FrameCount { get; internal set; }

		/// Set by Application.Quit().
		public static bool QuitRequested { get; internal set; }

		/// Where the event log goes (standard output unless set).
		public static TextWriter Output { get { return s_Output ?? Console.Out; } set { s_Output = value; } }

		/// Application.persistentDataPath.
		public static string DataPath
		{
			get { return s_DataPath ?? Path.Combine(Path.GetTempPath(), "unity-standin-data"); }
			set { s_DataPath = value; }
		}

		/// What Input.GetJoystickNames() returns.
		public static string[] JoystickNames = DefaultJoysticks();

		static string[] DefaultJoysticks() { return new[] { "Pad1", "Pad2", "Pad3", "Pad4" }; }

		/// Writes one event line: `<frame> <evt>`.
		public static void Log(string evt)
		{
			Output.WriteLine(FrameCount + " " + (evt ?? "").Replace("\r", "").Replace("\n", "\\n"));
		}

		public static void RegisterScene(string name, Action build) { SceneSys.s_Builders[name] = build; }

		/// A GameObject that belongs to no scene and never gets messages; Instantiate brings copies to life.
		public static GameObject CreatePrefab(string name) { return new GameObject(name, null); }

		/// Frame counter to 0, then the first scene is built and activated at once.
		public static void Boot(string firstScene)
		{
			FrameCount = 0;
			SceneSys.s_Pending.Clear();
			Input.Forget();
			SceneSys.Load(firstScene, LoadSceneMode.Single, true);
		}

		/// One frame: Start, Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, destroys, scene loads.
		public static void Frame()
		{
			Input.BeginFrame();
			for( int pass = 0; pass < 16; pass++ )
			{
				bool any = false;
				foreach( MonoBehaviour mb in Engine.Ordered() )
				{
					if( mb.m_Destroyed || !mb.m_OnEnabled || mb.m_Started ) { continue; }
					mb.m_Started = true;
					any = true;
					Engine.Send(mb, Engine.Start);
				}
				if( !any ) { break; }
			}
			Scheduler.s_Updates++;
			Engine.SendAll(Engine.Update);
			Scheduler.Resume(false);
			Engine.SendAll(Engine.LateUpdate);
			GUI.BeginPass();
			Engine.SendAll(Engine.OnGUI);
			GUI.EndPass();
			Scheduler.Resume(true);
			Engine.RunDestroys();
			SceneSys.ProcessPending();
			Engine.RunDestroys();
			Engine.Compact();
			FrameCount++;
		}

		/// For tests: every object (DontDestroyOnLoad and prefabs too) is gone without messages, and the
		/// scenes, pending loads, coroutines, input, registered scenes, frame counter and quit flag are cleared.
		public static void Reset()
		{
			foreach( GameObject go in Engine.s_Objects )
			{
				go.m_Destroyed = true;
				foreach( Component c in go.m_Components ) { c.m_Destroyed = true; }
			}
			Engine.s_Objects.Clear();
			Engine.s_Behaviours.Clear();
			Engine.s_DestroyQueue.Clear();
			Scheduler.s_List.Clear();
			SceneSys.Reset();
			ClearInput();
			Input.Forget();
			GUI.BeginPass();
			GUI.EndPass();
			JoystickNames = DefaultJoysticks();
			Random.s_Random = new System.Random(0);
			FrameCount = 0;
			QuitRequested = false;
		}

		public static void SetButton(string name, bool held) { if( held ) { Input.s_Buttons.Add(name); } else { Input.s_Buttons.Remove(name); } }
		public static void SetAxis(string name, float value) { Input.s_Axes[name] = value; }
		public static void SetKey(KeyCode key, bool held) { if( held ) { Input.s_Keys.Add(key); } else { Input.s_Keys.Remove(key); } }

		/// Releases every button, key and axis (the next Frame sees them up).
		public static void ClearInput()
		{
			Input.s_Buttons.Clear();
			Input.s_Axes.Clear();
			Input.s_Keys.Clear();
		}
	}

	/// The engine's inner state: every object, every script, message dispatch and lifetime.
	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_DestroyQueue = new List<Object>();

		internal const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, LateUpdate = 4, OnGUI = 5, OnDisable = 6, OnDestroy = 7;
		static readonly string[] s_MessageNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnGUI", "OnDisable", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> s_Messages = new Dictionary<Type, MethodInfo[]>();

		/// The most-derived declaration of each message, private ones and base-class ones included.
		static MethodInfo[] MessagesOf(Type type)
		{
			MethodInfo[] found;
			if( s_Messages.TryGetValue(type, out found) ) { return found; }
			found = new MethodInfo[s_MessageNames.Length];
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for( int i = 0; i < found.Length; i++ )
			{
				for( Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType )
				{
					found[i] = t.GetMethod(s_MessageNames[i], flags, null, Type.EmptyTypes, null);
					if( found[i] != null ) { break; }
				}
			}
			s_Messages[type] = found;
			return found;
		}

		internal static void Send(MonoBehaviour mb, int message)
		{
			MethodInfo m = MessagesOf(mb.GetType())[message];
			if( m == null ) { return; }
			try
			{
				IEnumerator routine = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
				if( routine != null ) { Scheduler.Start(mb, routine, null); }
			}
			catch( Exception e ) { Report(e, mb.GetType().Name + "." + m.Name); }
		}

		/// The type whose Start/Update/LateUpdate/OnGUI run before every other script's.
		const string RunFirst = "Common";

		/// Scripts in creation order, RunFirst's first.
		internal static List<MonoBehaviour> Ordered()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>(s_Behaviours.Count);
			foreach( MonoBehaviour mb in s_Behaviours ) { if( mb.GetType().Name == RunFirst ) { list.Add(mb); } }
			foreach( MonoBehaviour mb in s_Behaviours ) { if( mb.GetType().Name != RunFirst ) { list.Add(mb); } }
			return list;
		}

		/// A per-frame message to every started, enabled script on an active object.
		internal static void SendAll(int message)
		{
			foreach( MonoBehaviour mb in Ordered() )
			{
				if( !mb.m_Destroyed && mb.m_Started && mb.m_OnEnabled ) { Send(mb, message); }
			}
		}

		/// `error <type>: <message> at <Type.Method>`; the frame goes on.
		internal static void Report(Exception e, string where)
		{
			foreach( StackFrame f in new StackTrace(e, false).GetFrames() )
			{
				MethodBase m = f.GetMethod();
				if( m == null || m.DeclaringType == null ) { continue; }
				string asm = m.DeclaringType.Assembly.GetName().Name;
				if( asm.StartsWith("System") || asm == "mscorlib" ) { continue; }
				where = SiteName(m);
				break;
			}
			EngineHost.Log("error " + e.GetType().Name + ": " + e.Message + " at " + where);
		}

		/// Outer.Method for iterators and lambdas too (`<StartSeq>d__5.MoveNext` reads `Title.StartSeq`).
		static string SiteName(MethodBase m)
		{
			Type t = m.DeclaringType;
			string name = m.Name;
			while( t.Name.StartsWith("<") && t.DeclaringType != null )
			{
				string inner = Inside(t.Name);
				if( inner.Length > 0 ) { name = inner; }
				t = t.DeclaringType;
			}
			if( name.StartsWith("<") ) { name = Inside(name); }
			string type = t.Name;
			int tick = type.IndexOf('`');
			return (tick > 0 ? type.Substring(0, tick) : type) + "." + name;
		}

		static string Inside(string s)
		{
			int end = s.IndexOf('>');
			return end > 1 ? s.Substring(1, end - 1) : "";
		}

		/// Brings a component's messages up to date with its object's state: Awake the first time the
		/// object is active in a live scene (even when disabled), OnEnable/OnDisable as it turns on/off,
		/// and its coroutines stop when the object goes inactive.
		internal static void RefreshComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if( mb == null || mb.m_Destroyed || mb.m_GameObject == null ) { return; }
			GameObject go = mb.m_GameObject;
			bool act = go.IsLive && go.activeInHierarchy;
			if( act && !mb.m_Awoken )
			{
				mb.m_Awoken = true;
				Send(mb, Awake);
				if( mb.m_Destroyed ) { return; }
				act = go.IsLive && go.activeInHierarchy;
			}
			bool on = act && mb.enabled;
			if( on && !mb.m_OnEnabled ) { mb.m_OnEnabled = true; Send(mb, OnEnable); }
			else if( !on && mb.m_OnEnabled ) { mb.m_OnEnabled = false; Send(mb, OnDisable); }
			if( !go.activeInHierarchy ) { Scheduler.Stop(mb, null); }
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach( Component c in go.m_Components.ToArray() ) { RefreshComponent(c); }
			foreach( Transform child in go.m_Transform.m_Children.ToArray() ) { RefreshTree(child.m_GameObject); }
		}

		internal static void MoveToScene(GameObject go, SceneData scene)
		{
			SetScene(go, scene);
			RefreshTree(go);
		}

		static void SetScene(GameObject go, SceneData scene)
		{
			go.m_Scene = scene;
			foreach( Transform child in go.m_Transform.m_Children ) { SetScene(child.m_GameObject, scene); }
		}

		internal static void DestroyLater(Object obj)
		{
			if( obj ) { s_DestroyQueue.Add(obj); }
		}

		internal static void RunDestroys()
		{
			while( s_DestroyQueue.Count > 0 )
			{
				Object[] batch = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach( Object o in batch ) { DestroyNow(o); }
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if( !obj ) { return; }
			if( obj is GameObject ) { DestroyObject((GameObject)obj); }
			else if( obj is Transform ) { Debug.LogError("Can't destroy the Transform of " + obj.name); }
			else if( obj is Component )
			{
				Component c = (Component)obj;
				Farewell(c);
				if( c.m_GameObject != null ) { c.m_GameObject.m_Components.Remove(c); }
				c.m_Destroyed = true;
			}
			else { obj.m_Destroyed = true; }
		}

		static void DestroyObject(GameObject go)
		{
			if( go.m_Destroyed ) { return; }
			foreach( Component c in go.m_Components.ToArray() ) { Farewell(c); }
			foreach( Transform child in go.m_Transform.m_Children.ToArray() ) { DestroyObject(child.m_GameObject); }
			foreach( Component c in go.m_Components ) { c.m_Destroyed = true; }
			go.m_Destroyed = true;
			Transform parent = go.m_Transform.m_Parent;
			if( parent != null ) { parent.m_Children.Remove(go.m_Transform); }
		}

		/// OnDisable, the end of its coroutines, and OnDestroy if it ever woke.
		static void Farewell(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if( mb == null || mb.m_Destroyed ) { return; }
			if( mb.m_OnEnabled ) { mb.m_OnEnabled = false; Send(mb, OnDisable); }
			Scheduler.Stop(mb, null);
			if( mb.m_Awoken ) { Send(mb, OnDestroy); }
		}

		internal static void Compact()
		{
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
			Scheduler.s_List.RemoveAll(co => co.m_Done);
		}
	}

	public static class Time
	{
		/// Always 1/60 s: frames run as fast as the machine goes.
		public static float deltaTime { get { return 1f / 60f; } }
		internal static float time { get { return EngineHost.FrameCount / 60f; } }
		public static float unscaledTime { get { return EngineHost.FrameCount / 60f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Log("log " + message); }
		public static void LogError(object message) { EngineHost.Log("error " + message); }
		public static void Break() { }
	}

	public static class Application
	{
		/// Ends the run: the host stops when EngineHost.QuitRequested is set.
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			EngineHost.Log("quit");
		}

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(EngineHost.DataPath);
				return EngineHost.DataPath;
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
