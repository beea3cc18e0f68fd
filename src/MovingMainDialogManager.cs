/*
 * Builds the frame for account moving codes. OnPublishClick asks the server for a new code; on
 * "success" it pushes the MovingPublish frame and fills in the code and its expiry date, and any
 * other result shows the server's message in an error dialog. The other buttons open the portal
 * help page or push the MovingConfirm frame. Closing the frame re-enables the home back button one
 * frame later.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;
using RenriRia.CS;
using System;
using UniRx;

public class MovingMainDialogManager : FrameWindowBase
{
	public override IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		opt.Background = "home";
		opt.BackgroundColor = Color.gray;
		opt.HeaderTitle = StringManager.T("System:USER_MOVING_CODE");
		// Returning null means no observable is handed back from setup.
		return null;
	}

	public void OnInfoClick()
	{
		HomeManager.instance.OpenWebView((Configure.Get("Url.WebPortal", null) + "/moving_code"), StringManager.T("System:MOVING_CODE"), null);
	}

	public void OnPublishClick()
	{
		MonoAutoSingleton<WebApiManager>.Instance.Request(
			"user_moving/create",
			null,
			(JToken res) =>
			{
				switch ((string)res["result"])
				{
					case "success":
						WindowManager.PushFrame("MovingPublish")
							.Subscribe(
								frame =>
								{
									Debug.Log("success");
									var movingPublish = frame.GetComponent<MovingPublishDialogManager>();
									movingPublish.MovingCodeLabel.text = (string)res["moving_code"];
									var expired_at = System.DateTime.Parse((string)res["expired_at"]);
									// The expiry date is parsed from the response and rendered
									// with a format string taken from localized text.
									movingPublish.ExpireLabel.text = expired_at.ToString(StringManager.T("System:MOVING_CODE_EXPIRE_DATE"));
								},
								e =>
								{
									Debug.Log(e);
								});
						break;
					case "no_registered":
					// "no_registered" shares the default branch, so every non-success result shows
					// the message field.
					default:
						CommonDialog.Instance.Open(StringManager.T("System:ERROR"), (string)res["message"], null, "DEFAULT_CLOSE");
						break;
				}

			},
			null);
	}

	public void OnUseClick()
	{
		WindowManager.PushFrame("MovingConfirm");
	}

	public override IObservable<Unit> OnFrameFinish()
	{
		var hm = HomeManager.instance;
		if (hm != null)
		{
			// タイミングズレを発生させないために１フレーム待ってから行う
			Observable.Return(Unit.Default).DelayFrame(1).Subscribe(_f => {
				hm.SetBackButton(true);
			});
		}
		return null;
	}
}
