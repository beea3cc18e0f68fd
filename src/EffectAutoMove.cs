using UnityEngine;

/// <summary>
/// 自動移動の道しるべ。遅れて順にアニメーションする。
/// </summary>
public class EffectAutoMove : MonoBehaviour {
	private float playTime;
	private bool isWaiting;

	public void Play(float delay) {
		// This uses scaled Time.time. Calling Play again before the start replaces the earlier
		// time.
		playTime = Time.time + delay;
		isWaiting = true;
	}

	void Update() {
		if (isWaiting && playTime <= Time.time) {
			isWaiting = false;
			Animation anim = GetComponent<Animation>();
			if (anim != null) {
				anim.Play();
			}
		}
	}
}
