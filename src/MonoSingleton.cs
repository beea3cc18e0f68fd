using UnityEngine;

/// <summary>
/// The one object of type T in the loaded scenes (a subclass of T counts).
/// </summary>
public class MonoSingleton<T>
	: MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = (T) FindObjectOfType(typeof(T));
			} return _instance;
	} }

	public static T Instance {
		get { return instance; }
	}

	public static bool HasInstance {
		get { return instance != null; }
	}
}
