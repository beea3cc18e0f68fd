/*
 * Writes floor, level and HP text into three labels and tints level and HP by the share of HP
 * left; the time-zero pair plays the labels' colour tweens, then rewinds them, sets the labels to
 * white and disables the tweens.
 */
using UnityEngine;

using RogueLib;

public class StatusManager : MonoBehaviour {
	public UILabel labelBF;
	public UILabel labelLevel;
	public UILabel labelHP;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetStatus (int bf, int bf_max, int level, int hp, int hp_max, bool is_stair_up = false)
	{
		// The floor label is blanked unless progressNumber is exactly 100; at 100 with the game
		// cleared, the label keeps whatever text it had before.
		if (GameManager.instance.progressNumber != 100 ) {
			labelBF.text = string.Empty;
		} else {
			//ゲームクリアしていない場合
			if (!RogueEngine.Instance.SystemData.isClear) {
				if (is_stair_up) {
					labelBF.text = "F " + bf + "/" + bf_max;
				} else {
					labelBF.text = "BF " + bf + "/" + bf_max;
				}
			}
		}
		labelLevel.text = "LV " + get2Digit (level);
		// Colour thresholds use the maximum: with hp_max 50, HP up to 10 is red, up to 25 yellow,
		// and above that white.
		labelHP.text = "HP " + get2Digit (hp) + "/" + get2Digit (hp_max);
		//危険域であれば警告色へ
		if (hp <= hp_max * 0.2f) {
			//HP危険
			labelLevel.color = new Color (255f, 0f, 0f);
			labelHP.color = new Color (255f, 0f, 0f);
		} else if (hp <= hp_max * 0.5f) {
			//HP注意
			labelLevel.color = new Color (255f, 255f, 0f);
			labelHP.color = new Color (255f, 255f, 0f);
		} else {
			//白く戻す
			labelLevel.color = new Color (255f, 255f, 255f);
			labelHP.color = new Color (255f, 255f, 255f);
		}
	}

	public void SetTimeZeroEffect ()
	{
		labelLevel.gameObject.GetComponent<TweenColor> ().PlayForward ();
		labelHP.gameObject.GetComponent<TweenColor> ().PlayForward ();
	}

	public void UnsetTimeZeroEffect ()
	{
		labelLevel.gameObject.GetComponent<TweenColor> ().ResetToBeginning ();
		labelLevel.color = new Color (255f, 255f, 255f);
		// Disabling the tween stops it from writing its colour over the white on later frames.
		labelLevel.gameObject.GetComponent<TweenColor> ().enabled = false;
		labelHP.gameObject.GetComponent<TweenColor> ().ResetToBeginning ();
		labelHP.color = new Color (255f, 255f, 255f);
		labelHP.gameObject.GetComponent<TweenColor> ().enabled = false;
	}

	private string get2Digit (int number)
	{
		// Pads single digits to two: 7 gives 07, while 12 stays 12.
		if (number < 10) {
			return "0" + number;
		}
		return number + "";
	}
}
