/*
 * Frame that displays a newly issued moving code; MovingMainDialogManager fills both labels after
 * pushing it.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using RenriRia.CS;
using System;
using UniRx;

public class MovingPublishDialogManager : FrameWindowBase
{
	public UILabel MovingCodeLabel;
	public UILabel ExpireLabel;

	public override IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		opt.Background = "home";
		opt.BackgroundColor = Color.gray;
		opt.HeaderTitle = StringManager.T("System:MOVING_CODE_EXECUTE");
		opt.HeaderDesc = string.Empty;
		return null;
	}
}
