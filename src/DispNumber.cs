using UnityEngine;

//----------------------------
// 数字の表示(ダメージ、ゴールド、フロア)
//----------------------------
public class DispNumber : MonoBehaviour {

	/// <summary>数字を出すラベル。無ければ自分か子のラベル</summary>
	public UILabel label;

	/// <summary>点滅の周期(秒)</summary>
	public float flashInterval = 0.1f;

	private bool enableFlash;
	private float flashTime;

	/// <summary>点滅させるか(属性で増えたダメージ、オーバーキル)</summary>
	public bool EnableFlash {
		get { return enableFlash; }
		set {
			enableFlash = value;
			// Resetting flashTime restarts the cycle. Turning flashing off leaves the label fully
			// visible, not stuck hidden.
			flashTime = 0f;
			if (!enableFlash && Label != null) {
				Label.alpha = 1f;
			}
		}
	}

	private UILabel Label {
		get {
			// The label is found on first use and then kept.
			if (label == null) {
				label = GetComponentInChildren<UILabel>();
			}
			return label;
		}
	}

	public void SetNumber(int number) {
		Label.text = number.ToString();
	}

	/// <summary>文字の上下のグラデーション色</summary>
	public void SetColor(Color top, Color bottom) {
		Label.gradientTop = top;
		Label.gradientBottom = bottom;
	}

	void Update () {
		if (!enableFlash || Label == null) {
			return;
		}
		// 周期ごとに表示と非表示を入れ替える
		flashTime += Time.deltaTime;
		if (flashTime >= flashInterval) {
			// Subtracting keeps the leftover time so the period does not drift. With interval 0.1
			// and a 0.25 s frame, it toggles once and keeps 0.15, so the next frame toggles again.
			flashTime -= flashInterval;
			Label.alpha = Label.alpha > 0f ? 0f : 1f;
		}
	}
}
