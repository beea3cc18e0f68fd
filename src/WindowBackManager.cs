/*
 * Switches the window background to "home" or clears it; IsDemo always returns false.
 */
using UnityEngine;

public class WindowBackManager : MonoBehaviour {
	
	public GameObject objHomeBG;
	
	//　フェードイン開始
	public void StartFadeIn() {
		WindowManager.ChangeBackground("home");
	}
	
	//　フェードアウト開始
	public void StartFadeOut() {
		WindowManager.ChangeBackground(null);
	}
	
	public bool IsDemo() {
		return false;
	}
}
