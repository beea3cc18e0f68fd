/*
 * Turns a gear by a fixed 30-degree step per turn through its TweenRotation, and ignores further
 * calls while a turn plays until EndTween or Reset clears the busy flag.
 */
using UnityEngine;

public class RestTurnGearManager : MonoBehaviour {
	bool is_demo;
	TweenRotation tween;
	//回転角度
	float angle = 30.0f;
	
	// Use this for initialization
	void Start () {
		tween = GetComponent<TweenRotation> ();
		transform.rotation = Quaternion.identity;
	}

	
	public void RotateGear (int turn)
	{
		if (is_demo)
			return;
		
		// Starting from the previous target picks up where the last turn stopped; e.g. to.z 0 with
		// turn 2 gives from 0 and to -60.
		tween.from.z = tween.to.z;
		tween.to.z = tween.from.z - (turn * angle);
		
		if (turn > 0) {
			tween.duration = 0.6f;
			
			TweenAlpha spriteTween = transform.FindChild ("Sprite").gameObject.GetComponent<TweenAlpha> ();
			spriteTween.ResetToBeginning ();
			spriteTween.PlayForward ();
			
			TweenScale scaleTween = GetComponent<TweenScale> ();
			scaleTween.ResetToBeginning ();
			scaleTween.PlayForward ();
		}else {
			tween.duration = 0.2f;
			//元のスケールに
			transform.localScale = Vector3.one;
		}
		
		
		tween.ResetToBeginning ();
		tween.PlayForward ();
		
		// Stays set until EndTween or Reset, so any RotateGear call in between returns at once.
		is_demo = true;
	}
	
	//アニメーション終了
	public void EndTween ()
	{
		is_demo = false;
	}
	
	//リセット
	public void Reset ()
	{
		is_demo = false;
	}
}
