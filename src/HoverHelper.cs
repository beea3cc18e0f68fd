using UnityEngine;
using DG.Tweening;

/// <summary>
/// hover時スライドさせる
/// </summary>
public class HoverHelper : MonoBehaviour {

	/// <summary>
	/// UIPanel
	/// </summary>
	public UIWidget panel;

	Tween tween;

	/// <summary>
	/// hover時
	/// </summary>
	/// <param name="isOver">true over,false out</param>
	public void OnHover(bool isOver)
	{
		// Kills the previous fade so quick hover in and out starts from the current alpha.
		if (tween != null) {
			tween.Kill();
		}
		// Fades to half alpha while hovered and back to full on leaving, over 0.3 seconds.
		tween = DOTween.To (() => panel.alpha, x => panel.alpha = x, isOver ? 0.5f : 1, 0.3f);
	}
}
