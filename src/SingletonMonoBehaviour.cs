using UnityEngine;

/// <summary>
/// A component with one instance reachable from anywhere: instance finds the existing one, or
/// makes a GameObject named after T with it. Keeping it across scenes is up to T.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_Instance;

	public static T instance {
		get {
			if (!s_Instance) {
				s_Instance = FindObjectOfType<T>();
				if (!s_Instance) {
					s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return s_Instance;
		}
	}
}
