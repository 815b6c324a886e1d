// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// coroutines and what they yield (null, WaitForSeconds, WaitUntil, WaitForEndOfFrame, AsyncOperation,
// a nested IEnumerator or Coroutine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal int m_WaitUpdates, m_WaitTick;
		internal float m_WaitUntil;
		internal bool m_Done;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		/// Scaled time.
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// WaitUntil here derives from nothing and the scheduler calls its predicate directly, unlike
	/// Unity, where it is a CustomYieldInstruction and so also an IEnumerator.
	/// </summary>
	public sealed class WaitUntil
	{
		internal readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
	}

	/// <summary>
	/// This AsyncOperation has only isDone, unlike Unity's, which also has progress, priority,
	/// allowSceneActivation and a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	/// Runs the coroutines: resumed once a frame after Update (and after OnGUI for WaitForEndOfFrame),
	/// from the first Update phase that starts after they yielded.
	internal static class Scheduler
	{
		internal static readonly List<Coroutine> s_List = new List<Coroutine>();
		// Update phases run so far, and resume phases run so far.
		internal static int s_Updates;
		static int s_Tick;
		static readonly Dictionary<string, MethodInfo> s_ByName = new Dictionary<string, MethodInfo>();

		/// Runs at once up to the first yield.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if( routine == null ) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
			if( !owner || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy )
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + (owner ? owner.name : "") + "' is inactive");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Name = name, m_Routine = routine };
			s_List.Add(co);
			Step(co);
			return co;
		}

		/// An instance IEnumerator method by name (private too, in base classes too), with 0 or 1 parameter.
		internal static Coroutine StartByName(MonoBehaviour owner, string name, object value, bool hasValue)
		{
			MethodInfo m = Lookup(owner.GetType(), name, hasValue);
			if( m == null )
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started on " + owner.GetType().Name);
				return null;
			}
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if( ps.Length == 1 )
			{
				Type pt = ps[0].ParameterType;
				if( value != null && pt.IsEnum && !pt.IsInstanceOfType(value) ) { value = Enum.ToObject(pt, value); }
				if( value == null && pt.IsValueType ) { value = Activator.CreateInstance(pt); }
				args = new[] { value };
			}
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch( Exception e ) { Engine.Report(e, owner.GetType().Name + "." + name); return null; }
			return Start(owner, routine, name);
		}

		static MethodInfo Lookup(Type type, string name, bool hasValue)
		{
			string key = type.FullName + ":" + name + ":" + hasValue;
			MethodInfo found;
			if( s_ByName.TryGetValue(key, out found) ) { return found; }
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			MethodInfo other = null;
			for( Type t = type; t != null && found == null; t = t.BaseType )
			{
				foreach( MethodInfo m in t.GetMethods(flags) )
				{
					if( m.Name != name || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType) ) { continue; }
					int n = m.GetParameters().Length;
					if( n == (hasValue ? 1 : 0) ) { found = m; break; }
					if( n <= 1 && other == null ) { other = m; }
				}
			}
			found = found ?? other;
			s_ByName[key] = found;
			return found;
		}

		/// Stops the coroutines started on owner by that name (all of them for null).
		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach( Coroutine co in s_List )
			{
				if( co.m_Owner == (object)owner && (name == null || co.m_Name == name) ) { co.m_Done = true; }
			}
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch( Exception e )
			{
				Engine.Report(e, co.m_Owner.GetType().Name + "." + (co.m_Name ?? "coroutine"));
				more = false;
			}
			if( co.m_Done ) { return; }
			if( !more ) { Finish(co); return; }
			object y = co.m_Routine.Current;
			co.m_WaitUpdates = s_Updates;
			co.m_WaitTick = s_Tick;
			if( y is WaitForSeconds ) { co.m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds; }
			if( y is IEnumerator ) { y = Start(co.m_Owner, (IEnumerator)y, null); }
			co.m_Wait = y;
		}

		/// Done: whoever waits on it resumes at once.
		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			foreach( Coroutine waiter in s_List.ToArray() )
			{
				if( waiter.m_Wait == co && Alive(waiter) ) { Step(waiter); }
			}
		}

		static bool Alive(Coroutine co)
		{
			if( co.m_Done ) { return false; }
			MonoBehaviour owner = co.m_Owner;
			if( !owner || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy ) { co.m_Done = true; return false; }
			return true;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if( w is WaitForEndOfFrame ) { return endOfFrame && co.m_WaitTick < s_Tick; }
			if( endOfFrame || co.m_WaitUpdates >= s_Updates ) { return false; }
			if( w is WaitForSeconds ) { return Time.time + 1e-4f >= co.m_WaitUntil; }
			if( w is AsyncOperation ) { return ((AsyncOperation)w).isDone; }
			if( w is Coroutine ) { return ((Coroutine)w).m_Done; }
			if( w is WaitUntil )
			{
				try { return ((WaitUntil)w).m_Predicate(); }
				catch( Exception e ) { Engine.Report(e, co.m_Owner.GetType().Name + "." + (co.m_Name ?? "coroutine")); co.m_Done = true; return false; }
			}
			return true;
		}

		internal static void Resume(bool endOfFrame)
		{
			s_Tick++;
			foreach( Coroutine co in s_List.ToArray() )
			{
				if( Alive(co) && Ready(co, endOfFrame) ) { Step(co); }
			}
		}
	}
}
