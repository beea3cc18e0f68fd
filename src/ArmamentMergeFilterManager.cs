/*
 * Lets the user toggle bits of an ArmamentMergeFilterKey flag set, which the opening screen reads
 * back from FilterKey. The starting value arrives as the integer URL parameter "val". Each
 * button's string id must name an enum member.
 */
using UnityEngine;
using System;
using UniRx;

public class ArmamentMergeFilterManager : FrameWindowBase
{
	public ArmamentMergeFilterKey FilterKey;
	public UIButton[] FilterButtons;

	override public IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		// int.Parse throws if "val" is not numeric. A missing value means no bits are set.
		this.FilterKey = (ArmamentMergeFilterKey) int.Parse(opt.urlParam.Get("val", "0"));

		Redraw();
		return Observable.Return(Unit.Default);
	}

	public void Redraw()
	{
		foreach (UIButton btn in FilterButtons) {
			string filterStr = btn.GetStringId();
			ArmamentMergeFilterKey key = (ArmamentMergeFilterKey) Enum.Parse(typeof(ArmamentMergeFilterKey), filterStr);
			UILabel label = btn.gameObject.FindByName<UILabel>("Label");

			// A button counts as on when any bit of its key is set in FilterKey.
			if ((FilterKey & key) != 0) {
				label.alpha = 1.0f;
				btn.normalSprite = btn.hoverSprite = "button_round_gray_on";
			} else {
				label.alpha = 0.6f;
				btn.normalSprite = btn.hoverSprite = "button_round_gray";
			}
		}
	}

	public void OnFilterButtonClick() {
		SoundManager.PlaySE("button_on");
		string filterKeyStr = UIButton.current.GetStringId();
		ArmamentMergeFilterKey key = (ArmamentMergeFilterKey) Enum.Parse(typeof(ArmamentMergeFilterKey), filterKeyStr);
		// XOR flips just this button's bit, and the other bits stay as they are.
		this.FilterKey ^= key;
		Redraw();
	}

	public void OnCloseClick()
	{
		SoundManager.PlaySE("button_on");
		WindowManager.CloseModalFrame();
	}
}
