using UnityEngine;

/// <summary>
/// A singleton that makes its own object, named after T, when first asked and none is loaded.
/// </summary>
public class MonoAutoSingleton<T>
	: MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = (T) FindObjectOfType(typeof(T));
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			} return _instance;
	} }

	public static T Instance {
		get { return instance; }
	}
}
