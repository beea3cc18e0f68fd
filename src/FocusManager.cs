/*
 * Keeps one persistent IsPaused flag that is true while the application lacks focus or is paused,
 * whichever event came last.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;


//--------------------------------------------------------------------
// SIM_FOCUS_ERROR のエラーが出ていたため作成
//--------------------------------------------------------------------- 
public class FocusManager : SingletonMonoBehaviour<FocusManager> {
	bool isPaused;

	public bool IsPaused {
		get{
			return isPaused;
		}
	}
	
	void Awake()
	{
		base.Awake ();
		// Kept across scene loads so the flag stays available.
		DontDestroyOnLoad (this);
	}
	// アプリケーションにフォーカスを当てた、もしくは外れた時に呼ばれます
	void OnApplicationFocus(bool hasFocus)
	{
		// フォーカスが無ければ停止状態にする
		isPaused = !hasFocus;
	}

	// 一時停止された場合に呼ばれます
	void OnApplicationPause(bool pauseStatus)
	{
		// 一時停止中フラグ
		isPaused = pauseStatus;
	}

}
