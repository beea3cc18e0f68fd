/*
 * Sizes and fills an HP bar. SetHeight should come before SetMaxHP, because SetMaxHP reads both
 * heights when it sizes the frame and bar. SetMaxHP makes the frame width grow with max HP, and
 * SetNowHP scales the bar horizontally. SetNowHPbyDamage does the same, but also leaves the damage
 * bar at the old length and shrinks it half a second later.
 */
using UnityEngine;

public class HPGaugeController : MonoBehaviour
{
	private const float gauge_max_hp = 100.0f;

	public UISprite spriteFrame;
	public UISprite spriteBar;
	public UISprite spriteBarDamage;

	private int _max_hp;
	private float width;
	private int now_hp;

	private float gauge_max_width = 300f;

	private int gauge_height = 16;
	private int frame_height = 20;

	public void SetHeight (int bar_h, int frame_h) {
		gauge_height = bar_h;
		frame_height = frame_h;
	}


	public void SetMaxHP(int max_hp, float max_width = 300.0f)
	{
		gauge_max_width = max_width;

		_max_hp = max_hp;

		// Width grows linearly up to 100 max HP, then caps. For example, max_hp 50 with max_width
		// 300 gives 0.5, so the frame is 150 and the bar is 146; max_hp 250 caps at 1, giving 300.
		width = _max_hp / gauge_max_hp;
		if(width > 1.0f)
		{
			width = 1.0f;
		}
		var w = Mathf.FloorToInt (gauge_max_width * width);

		spriteFrame.SetDimensions (w, frame_height);
		// The bar is 4 pixels narrower than its frame.
		spriteBar.SetDimensions (w - 4, gauge_height);
		if(spriteBarDamage != null)
			spriteBarDamage.SetDimensions (w - 4, gauge_height);
	}
	public void SetNowHP(int hp)
	{
		if (hp < 0)
		{
			hp = 0;
		}
		float width = (float)hp / (float)_max_hp;

		// Any hp at or above the maximum draws a full bar. Because hp has already been clamped to
		// zero or more, this also covers a maximum of zero.
		if(hp >= _max_hp)
		{
			width = 1;
		}
		spriteBar.transform.localScale = new Vector3(width, 1, 1);
	}

	public void SetColor(Color col)
	{
		spriteBar.color = col;
	}

	public void SetNowHPbyDamage(int hp)
	{
		// HP が同じならなにもしない
		if (now_hp == hp) {
			return;
		}

		// ダメージゲージを最初のゲージの大きさに合わせて変更
		Vector3 originScale = spriteBar.transform.localScale;

		if (hp < 0) {
			hp = 0;
		}

		float width = (float)hp / (float)_max_hp;

		if (hp >= _max_hp) {
			width = 1;
		}
		spriteBar.transform.localScale = new Vector3 (width, 1, 1);

		if(spriteBarDamage != null)
		{
			spriteBarDamage.transform.localScale = originScale;
			// The damage bar waits 0.5 seconds and then, in animationDamageBar, tweens over 0.3
			// seconds down to the new bar scale.
			Invoke("animationDamageBar", 0.5f);
		}

		now_hp = hp;

	}

	private void animationDamageBar(){
		TweenScale.Begin(spriteBarDamage.gameObject, 0.3f, spriteBar.transform.localScale);
	}
}
