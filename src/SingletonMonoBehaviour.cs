/*
 * Gives each MonoBehaviour subclass one static instance, found in the scene on first access. Awake
 * removes any other duplicate component.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T>
	: MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		 get {
			if (instance == null) {
				// The scene lookup runs only while the cached value is null.
				instance = (T) FindObjectOfType(typeof(T));
			} return instance;
	} }

	protected void Awake() {
		CheckInstance();
	}

	protected bool CheckInstance() {
		if (this == Instance) {
			return true;
		}
		// Only this component is destroyed, not its GameObject.
		Destroy(this);
		return false;
	}
}
