/*
 * Plays the TweenPosition tweens on five objects together, staggering them by direction. Going
 * forward, the main panel moves at once and the doors and buttons follow 0.3 s later. In reverse,
 * the doors and buttons move first and the main panel waits 0.3 s.
 */
using UnityEngine;

public class PanelAnimeManager : MonoBehaviour {

	public GameObject MainPanel;
	public GameObject LeftDoor;
	public GameObject RightDoor;
	public GameObject LeftButton;
	public GameObject RightButton;

	// Use this for initialization
	void Start () {
		    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
	 * 再生
	 * @param forward フォワードならtrue / 逆再生ならfalse
	 */ 
	public void PlayTween(bool forward){
		// Each object must carry a TweenPosition component, or GetComponent returns null and the
		// assignment throws. The delays are set before the Play calls below so each tween uses the
		// delay for this direction.
		if (forward) {
			//ディレイを0に設定
			MainPanel.GetComponent<TweenPosition> ().delay = 0f;
			LeftDoor.GetComponent<TweenPosition> ().delay = 0.3f;
			RightDoor.GetComponent<TweenPosition> ().delay = 0.3f;
			LeftButton.GetComponent<TweenPosition> ().delay = 0.3f;
			RightButton.GetComponent<TweenPosition> ().delay = 0.3f;
		} else {
			//ディレイを0に設定
			MainPanel.GetComponent<TweenPosition> ().delay = 0.3f;
			LeftDoor.GetComponent<TweenPosition> ().delay = 0f;
			RightDoor.GetComponent<TweenPosition> ().delay = 0f;
			LeftButton.GetComponent<TweenPosition> ().delay = 0f;
			RightButton.GetComponent<TweenPosition> ().delay = 0f;
		}
		// Play(true) runs each tween toward its end, and Play(false) runs it back toward its
		// start.
		MainPanel.GetComponent<TweenPosition> ().Play (forward);
		LeftDoor.GetComponent<TweenPosition> ().Play (forward);
		RightDoor.GetComponent<TweenPosition> ().Play (forward);
		LeftButton.GetComponent<TweenPosition> ().Play (forward);
		RightButton.GetComponent<TweenPosition> ().Play (forward);
	}

}
