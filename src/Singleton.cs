/*
 * Caches a T found in the scene, and searches again whenever that cache compares equal to null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T _instance;

	public static T instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<T>();
			return _instance;
		}
	}
}
