/*
 * Scrolls a message across a banner that slides to a lower Y to show and back up to hide. Awake
 * hides it at once.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// お知らせを管理
/// </summary>
public class InformationManager : MonoBehaviour {

	public UILabel messageLabel;
	public GameObject messageBar;

	/// <summary>
	/// Local Y positions: opening moves the bar down 40 units.
	/// </summary>
	float BannerCloseY = -90;
	float BannerOpenY = -130;

	public float Speed = 60;

	public void Awake()
	{
		Disappear(true);
	}

	/// <summary>
	/// label/text設定
	/// </summary>
	/// <param name="text">指定テキスト</param>
	public void SetLabelText(string text)
	{
		messageLabel.text = text;
		// Null or empty text still clears the label, then slides the banner away over 0.5 seconds.
		if (string.IsNullOrEmpty (text)) {
			Disappear ();
			return;
		}
		// 横幅から時間を計算
		var twp = messageLabel.gameObject.GetComponent<TweenPosition> ();
		twp.from.x = 1000;
		// The text starts 1000 to the right and ends 1000 past its own width. A 400-wide label
		// travels 2400 units, which at Speed 60 takes 40 seconds.
		twp.to.x = -(messageLabel.width + 1000);
		twp.enabled = true;
		twp.ResetToBeginning ();
		float distance = Mathf.Abs (twp.to.x - twp.from.x);
		twp.duration = distance / Speed;
		Appear ();
	}

	/// <summary>
	/// バナーを消す
	/// </summary>
	/// <param name="skip">trueなら即時に消す</param>
	private void Disappear(bool skip = false)
	{
		messageBar.transform.DOLocalMoveY(BannerCloseY, skip ? 0 : 0.5f);
	}

	/// <summary>
	/// バナーを表示
	/// </summary>
	private void Appear()
	{
		messageBar.transform.DOLocalMoveY(BannerOpenY, 0.5f);
	}
}
