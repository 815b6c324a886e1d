// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// the Transform hierarchy (translation, scale and Z rotation composed through the parents) and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);
		[SerializeField] Vector3 m_LocalEulerAngles;

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		/// Degrees; only z turns the children (x and y are kept as data).
		public Vector3 localEulerAngles { get { return m_LocalEulerAngles; } set { m_LocalEulerAngles = value; } }

		/// World space.
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		/// Setting it keeps the world position (and world scale and Z angle); null makes a root.
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }


		/// A direct child by name, or null.
		public Transform Find(string name)
		{
			// Only direct children are compared, by exact name. Unity's Transform.Find also takes
			// a path such as "a/b" and walks down through it, which this stub does not.
			foreach( Transform t in m_Children ) { if( t.name == name ) { return t; } }
			return null;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal Transform Root()
		{
			Transform t = this;
			while( t.m_Parent != null ) { t = t.m_Parent; }
			return t;
		}

		internal Vector3 TransformPoint(Vector3 v)
		{
			Vector3 p = m_LocalPosition + Turn(new Vector3(v.x * m_LocalScale.x, v.y * m_LocalScale.y, v.z * m_LocalScale.z), m_LocalEulerAngles.z);
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 q = Turn((m_Parent == null ? w : m_Parent.InverseTransformPoint(w)) - m_LocalPosition, -m_LocalEulerAngles.z);
			return new Vector3(Div(q.x, m_LocalScale.x), Div(q.y, m_LocalScale.y), Div(q.z, m_LocalScale.z));
		}

		internal Vector3 LossyScale()
		{
			Vector3 s = m_LocalScale;
			// World scale here is the per-axis product of the local scales. Unity's lossyScale
			// also takes the parents' rotations into account, so with turned parents and uneven
			// scales the two differ.
			for( Transform t = m_Parent; t != null; t = t.m_Parent ) { s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z); }
			return s;
		}

		internal float WorldAngle() { return m_LocalEulerAngles.z + (m_Parent == null ? 0f : m_Parent.WorldAngle()); }

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		static Vector3 Turn(Vector3 v, float degrees)
		{
			if( degrees == 0f ) { return v; }
			double r = degrees * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		internal void SetParent(Transform p, bool worldPositionStays)
		{
			if( p == m_Parent ) { return; }
			for( Transform t = p; t != null; t = t.m_Parent )
			{
				if( t == this ) { Debug.LogError("Transform " + name + " cannot be parented under its own child"); return; }
			}
			Vector3 wp = position, ws = LossyScale();
			float wa = WorldAngle();
			if( m_Parent != null ) { m_Parent.m_Children.Remove(this); }
			m_Parent = p;
			if( p != null ) { p.m_Children.Add(this); }
			if( worldPositionStays )
			{
				Vector3 ps = p == null ? new Vector3(1f, 1f, 1f) : p.LossyScale();
				m_LocalScale = new Vector3(ps.x == 0f ? ws.x : ws.x / ps.x, ps.y == 0f ? ws.y : ws.y / ps.y, ps.z == 0f ? ws.z : ws.z / ps.z);
				m_LocalEulerAngles.z = wa - (p == null ? 0f : p.WorldAngle());
				position = wp;
			}
			Engine.MoveToScene(m_GameObject, p == null ? m_GameObject.m_Scene : p.m_GameObject.m_Scene);
		}

		/// UI components need a RectTransform: the plain Transform is swapped for one, keeping its place.
		internal static void MakeRect(GameObject go)
		{
			Transform old = go.m_Transform;
			if( old is RectTransform ) { return; }
			RectTransform rt = new RectTransform();
			rt.m_GameObject = go;
			rt.m_LocalPosition = old.m_LocalPosition;
			rt.m_LocalScale = old.m_LocalScale;
			rt.m_LocalEulerAngles = old.m_LocalEulerAngles;
			rt.m_Parent = old.m_Parent;
			if( old.m_Parent != null ) { old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt; }
			foreach( Transform child in old.m_Children ) { child.m_Parent = rt; rt.m_Children.Add(child); }
			old.m_Children.Clear();
			go.m_Components[0] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);

		internal RectTransform() { }

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
	}
}
