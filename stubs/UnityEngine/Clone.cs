// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// what the engine serializes (public and [SerializeField] fields of serializable types) and
// Instantiate, which deep-copies a GameObject tree through those fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serial
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		/// The serialized fields of a type, base classes' first.
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] found;
			if( s_Fields.TryGetValue(type, out found) ) { return found; }
			List<FieldInfo> list = new List<FieldInfo>();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for( Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType )
			{
				List<FieldInfo> level = new List<FieldInfo>();
				foreach( FieldInfo f in t.GetFields(flags) )
				{
					if( f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) ) { continue; }
					if( !f.IsPublic && !f.IsDefined(typeof(SerializeField), false) ) { continue; }
					if( IsSerializable(f.FieldType) ) { level.Add(f); }
				}
				list.InsertRange(0, level);
			}
			found = list.ToArray();
			s_Fields[type] = found;
			return found;
		}

		static Type ListItem(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		/// Element type of an array or List<T>, else null.
		internal static Type ItemType(Type t) { return t.IsArray ? t.GetElementType() : ListItem(t); }

		internal static bool IsSerializable(Type t)
		{
			if( t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ) { return true; }
			Type item = ItemType(t);
			if( item != null ) { return (!t.IsArray || t.GetArrayRank() == 1) && ItemType(item) == null && IsSerializable(item); }
			if( t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) ) { return false; }
			string ns = t.Namespace ?? "";
			if( ns == "System" || ns.StartsWith("System.") ) { return false; }
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// A reference to an engine object (or an array/list of them): kept as a reference, never written as JSON.
		internal static bool IsObjectRef(Type t)
		{
			Type item = ItemType(t);
			return typeof(Object).IsAssignableFrom(item ?? t);
		}

		internal static object New(Type t)
		{
			if( t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null )
			{
				return Activator.CreateInstance(t, true);
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}
	}

	internal static class Cloner
	{
		/// The GameObject is copied with its children into the scene new objects join, then wakes.
		internal static GameObject Instantiate(GameObject src, Vector3 position)
		{
			if( !src ) { throw new ArgumentException("The Object you want to instantiate is null."); }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			SceneData scene = SceneSys.ForNewObject();
			GameObject root = CopyTree(src, null, map);
			foreach( KeyValuePair<object, object> pair in map )
			{
				if( pair.Key is Component ) { CopyFields(pair.Key, pair.Value, map, 0); }
			}
			root.name = src.name + "(Clone)";
			root.m_Transform.localPosition = position;
			root.m_Transform.localEulerAngles = Vector3.zero;
			Engine.MoveToScene(root, scene);
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, null);
			go.m_ActiveSelf = src.m_ActiveSelf;
			if( src.m_Transform is RectTransform ) { Transform.MakeRect(go); }
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			if( parent != null ) { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
			for( int i = 1; i < src.m_Components.Count; i++ )
			{
				Component c = (Component)Activator.CreateInstance(src.m_Components[i].GetType(), true);
				go.Attach(c);
				map[src.m_Components[i]] = c;
			}
			foreach( Transform child in src.m_Transform.m_Children ) { CopyTree(child.m_GameObject, go.m_Transform, map); }
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach( FieldInfo f in Serial.Fields(src.GetType()) ) { f.SetValue(dst, Copy(f.GetValue(src), map, depth)); }
		}

		/// References to objects inside the copied tree point at the copies; other engine objects
		/// (assets, objects outside) are shared; arrays, lists and [Serializable] objects are copied deep.
		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if( v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum ) { return v; }
			if( v is Object )
			{
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			if( depth > 10 ) { return null; }
			Type t = v.GetType();
			if( t.IsArray )
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for( int i = 0; i < a.Length; i++ ) { b.SetValue(Copy(a.GetValue(i), map, depth + 1), i); }
				return b;
			}
			if( v is IList )
			{
				IList b = (IList)Activator.CreateInstance(t);
				foreach( object item in (IList)v ) { b.Add(Copy(item, map, depth + 1)); }
				return b;
			}
			object copy = t.IsValueType ? v : Serial.New(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
