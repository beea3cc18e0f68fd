/*
 * Saves the scroll bar value to PlayerPrefs when disabled and restores it on enable; an unsaved
 * key restores 0.
 */
using UnityEngine;

public class NormalDungeonScrollManager : MonoBehaviour {
	private UIScrollBar bar;
	
	void Awake () {
		bar = GetComponent<UIScrollBar> ();
	}
	
	void Update () {
	
	}

	void OnEnable () {
		bar.value = PlayerPrefs.GetFloat ("normal_dungeon_scroll_value");
	}

	void OnDisable () {
		PlayerPrefs.SetFloat ("normal_dungeon_scroll_value", bar.value);						  
	}
}
