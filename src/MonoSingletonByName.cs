using UnityEngine;

/// <summary>
/// The T on the scene object named after T.
/// </summary>
public class MonoSingletonByName<T>
	: MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				GameObject go = GameObject.Find(typeof(T).Name);
				_instance = go == null ? null : go.GetComponent<T>();
			} return _instance;
	} }

	public static T Instance {
		get { return instance; }
	}
}
