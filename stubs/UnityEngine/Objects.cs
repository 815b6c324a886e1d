// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// Object (fake null, Destroy, Instantiate, Find), GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value ?? ""; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		/// A destroyed object reads as null.
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if( an || bn ) { return an && bn; }
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if( other != null && !(other is Object) ) { return false; }
			return this == (Object)other;
		}

		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// Destroyed at the end of the frame.
		public static void Destroy(Object obj) { Engine.DestroyLater(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		/// Keeps the root GameObject of obj (a GameObject or a component) across single-mode loads.
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if( go == null && obj is Component ) { go = ((Component)obj).gameObject; }
			if( go == null ) { return; }
			// Unity keeps nothing and logs a warning when obj is neither a root object nor a
			// component on one; this stub moves the whole hierarchy by its root instead.
			Engine.MoveToScene(go.transform.Root().gameObject, SceneSys.DontDestroy());
		}

		/// The game instantiates GameObject prefabs only.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation argument is not passed on here, unlike Unity, which applies it to the
			// clone.
			return (T)(Object)Cloner.Instantiate(original as GameObject, position);
		}

		/// Active objects of loaded scenes only.
		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach( GameObject go in Engine.s_Objects )
			{
				if( go.m_Destroyed || !go.IsLoaded || !go.activeInHierarchy ) { continue; }
				if( go is T ) { found.Add((T)(Object)go); }
				foreach( Component c in go.m_Components )
				{
					T t = c as T;
					if( t != null ) { found.Add(t); }
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal SceneData m_Scene;

		public GameObject(string name) : this(name, SceneSys.ForNewObject()) { }

		internal GameObject(string name, SceneData scene)
		{
			this.name = name;
			m_Scene = scene;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.s_Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for( Transform t = m_Transform; t != null; t = t.m_Parent ) { if( !t.m_GameObject.m_ActiveSelf ) { return false; } }
				return true;
			}
		}

		/// In a loaded scene (and its builder has finished): it gets messages.
		internal bool IsLive { get { return m_Scene != null && m_Scene.m_Activated && m_Scene.m_Loaded; } }
		internal bool IsLoaded { get { return m_Scene != null && m_Scene.m_Loaded; } }

		public void SetActive(bool value)
		{
			if( m_ActiveSelf == value ) { return; }
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if( type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type) ) { Transform.MakeRect(this); }
			if( typeof(Transform).IsAssignableFrom(type) ) { return m_Transform; }
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.RefreshComponent(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if( c is MonoBehaviour ) { Engine.s_Behaviours.Add((MonoBehaviour)c); }
		}

		public T GetComponent<T>()
		{
			foreach( Component c in m_Components ) { if( c is T ) { return (T)(object)c; } }
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach( Component c in m_Components ) { if( c is T ) { found.Add((T)(object)c); } }
			return found.ToArray();
		}

		/// This object first, then its descendants depth-first; active objects only by default.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			if( includeInactive || activeInHierarchy ) { Collect(this, found, includeInactive); }
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
		{
			foreach( Component c in go.m_Components ) { if( c is T ) { found.Add((T)(object)c); } }
			foreach( Transform child in go.m_Transform.m_Children )
			{
				if( includeInactive || child.m_GameObject.m_ActiveSelf ) { Collect(child.m_GameObject, found, includeInactive); }
			}
		}

		/// An active object of a loaded scene by name.
		public static GameObject Find(string name)
		{
			foreach( GameObject go in Engine.s_Objects )
			{
				if( !go.m_Destroyed && go.IsLoaded && go.name == name && go.activeInHierarchy ) { return go; }
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }

		internal override string GetName() { return m_GameObject == null ? base.GetName() : m_GameObject.name; }
		internal override void SetName(string value) { if( m_GameObject == null ) { base.SetName(value); } else { m_GameObject.name = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if( m_Enabled == value ) { return; }
				m_Enabled = value;
				Engine.RefreshComponent(this);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.IsLive && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		// Engine bookkeeping: Awake done, Start done, OnEnable called (and OnDisable not yet).
		internal bool m_Awoken, m_Started, m_OnEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Scheduler.StartByName(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Scheduler.StartByName(this, methodName, value, true); }

		/// Stops the coroutines started on this behaviour by that name; an unknown name does nothing.
		public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only constructs the instance, whereas Unity also calls its Awake and OnEnable.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
