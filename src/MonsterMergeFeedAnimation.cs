/*
 * Plays one feed monster's merge tween after a set delay, then plays the collision sound.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 強化合成アニメーションクラス
/// </summary>
public class MonsterMergeFeedAnimation : MonoBehaviour {
	
	public UISprite spriteMonster;
	public UIPlayTween tweenPlay;

	private float anim_wait = 0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	void OnEnable()
	{
		// Reads anim_wait when the object is enabled, so SetFeed must be called before enabling
		// for its delay to apply.
		StartCoroutine(playAnimation(anim_wait));
	}
	
	public void SetFeed(int enemy_no, float wait)
	{
		// Pads single-digit numbers, so 7 gives "enemy07_move_BL_1" and 12 gives
		// "enemy12_move_BL_1".
		spriteMonster.spriteName = "enemy" + (enemy_no < 10 ? "0" + enemy_no :"" + enemy_no) + "_move_BL_1";
		anim_wait = wait;
	}

	private IEnumerator playAnimation(float wait)
	{
		yield return new WaitForSeconds(wait);
		tweenPlay.resetOnPlay = true;
		tweenPlay.Play(true);

		// The sound comes 0.3 seconds after the tween starts.
		yield return new WaitForSeconds(0.3f);

		SoundManager.PlaySE("mergecollision");
		
	}
}
