using UnityEngine;

/// <summary>
/// A singleton kept across scene changes. A scene that brings its own copy again loses that copy
/// to the one kept.
/// </summary>
public class MonoImortalSingleton<T>
	: MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = (T) FindObjectOfType(typeof(T));
				if (_instance != null) {
					DontDestroyOnLoad(_instance.gameObject);
				}
			} return _instance;
	} }

	public static T Instance {
		get { return instance; }
	}

	protected void Awake() {
		if (instance != this) {
			Destroy(gameObject);
		}
	}
}
