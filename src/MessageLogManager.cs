/*
 * Shows the game's message log as a three-line short view that can expand into a scrolling view of
 * up to 100 lines. Start subscribes to the log buffer's message event, fills both labels and hides
 * the window; the next message then calls Show, which fades the frame in and collapses to the
 * short view. Toggle switches views through one DOTween sequence: fade the current view out,
 * resize the frame, swap the button sprite, then fade the other view in. The extend and hide flags
 * are shared by these steps and decide what each update does.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class MessageLogManager : MonoBehaviour
{
	public UISprite FrameSprite;

	public UIButton CloseButton;

	public UISprite CloseButtonSprite;

	public UILabel ShortLogLabel;

	public UIScrollView Scrollview;

	public UIScrollBar Scrollbar;

	public UILabel LongLogLabel;

	private bool extend;

	private Tween tweenExtend;

	private bool hide;

	public void Start()
	{
		MonoSingleton<GameManager>.Instance.logBuffer.OnMessageAdded += HandleMessageAdded;
		// Hide runs after the first fill, so the window stays hidden until a message arrives and
		// OnMessageUpdate sees hide set.
		OnMessageUpdate();
		Hide();
	}

	private void HandleMessageAdded(object sender, EventArgs arg)
	{
		OnMessageUpdate();
	}

	private void OnDestroy()
	{
		// Unsubscribes only while a GameManager instance still exists.
		if (MonoSingleton<GameManager>.HasInstance)
		{
			MonoSingleton<GameManager>.Instance.logBuffer.OnMessageAdded -= HandleMessageAdded;
		}
	}

	public void Hide()
	{
		hide = true;
		// The frame's alpha is zeroed rather than the frame being deactivated, so Show can tween
		// it back up from 0.
		FrameSprite.alpha = 0f;
		ShortLogLabel.gameObject.SetActive(false);
		Scrollview.gameObject.SetActive(false);
		Scrollbar.gameObject.SetActive(false);
		LongLogLabel.gameObject.SetActive(false);
		CloseButton.gameObject.SetActive(false);
	}

	public void Show()
	{
		hide = false;
		DOTween.To(() => FrameSprite.alpha, delegate(float x)
		{
			FrameSprite.alpha = x;
		}, 1f, 0.3f);
		CloseButton.gameObject.SetActive(true);
		// Toggle(true) forces the collapsed short view whatever extend was before.
		Toggle(true);
	}

	private void OnMessageUpdate()
	{
		// The short view takes the last 3 lines and the long view up to 100; the boolean argument
		// differs between them and is passed to the buffer as is.
		ShortLogLabel.text = ProcessText(MonoSingleton<GameManager>.Instance.logBuffer.getViewLog(3, true));
		LongLogLabel.text = ProcessText(MonoSingleton<GameManager>.Instance.logBuffer.getViewLog(100, false));
		BoxCollider component = LongLogLabel.GetComponent<BoxCollider>();
		// Resizes the label's collider to the label's current height and centres it at (width/2,
		// -height/2), so it spans from the label's origin rightward and downward; a height of 400
		// gives size y 400 and centre y -200.
		component.size = new Vector3(component.size.x, LongLogLabel.height, 0f);
		component.center = new Vector3(component.size.x / 2f, (float)LongLogLabel.height / -2f, 0f);
		// When expanded, the scroll view is kept inside its bounds and the vertical scrollbar is
		// set to 1 after the new text is in.
		if (extend)
		{
			Scrollview.RestrictWithinBounds(true);
			Scrollview.UpdateScrollbars(true);
			Scrollview.verticalScrollBar.value = 1f;
		}
		// A message arriving while hidden reopens the window in its short view.
		if (hide)
		{
			Show();
		}
	}

	private string ProcessText(string val)
	{
		return val;
	}

	/// <summary>
	/// init collapses instead of flipping; skip makes every tween take zero time, so the new layout
	/// appears at once.
	/// </summary>
	public void Toggle(bool init = false, bool skip = false)
	{
		// Killing the running sequence stops a half-finished toggle from fighting the new one.
		if (tweenExtend != null)
		{
			tweenExtend.Kill();
		}
		extend = (init ? false : (!extend));
		Sequence sequence = DOTween.Sequence();
		UIPanel panel = Scrollview.GetComponent<UIPanel>();
		if (extend)
		{
			sequence.Append(DOTween.To(() => ShortLogLabel.alpha, delegate(float x)
			{
				ShortLogLabel.alpha = x;
			}, 0f, skip ? 0f : 0.3f));
			sequence.AppendCallback(delegate
			{
				ShortLogLabel.gameObject.SetActive(false);
			});
		}
		else
		{
			sequence.Append(DOTween.To(() => panel.alpha, delegate(float x)
			{
				panel.alpha = x;
			}, 0f, skip ? 0f : 0.3f));
			sequence.Join(DOTween.To(() => Scrollbar.alpha, delegate(float x)
			{
				Scrollbar.alpha = x;
			}, 0f, skip ? 0f : 0.3f));
			sequence.AppendCallback(delegate
			{
				panel.gameObject.SetActive(false);
			});
			sequence.AppendCallback(delegate
			{
				Scrollbar.gameObject.SetActive(false);
			});
		}
		// Frame height goes to 580 when expanded and 150 when collapsed, after the old view has
		// faded out.
		sequence.Append(DOTween.To(() => FrameSprite.height, delegate(int x)
		{
			FrameSprite.height = x;
		}, extend ? 580 : 150, skip ? 0f : 0.3f));
		sequence.AppendCallback(delegate
		{
			// The sprite name is read from extend when the callback runs, which is after the flip
			// above.
			CloseButtonSprite.spriteName = (extend ? "log_btn_up" : "log_btn_down");
		});
		if (!extend)
		{
			sequence.AppendCallback(delegate
			{
				ShortLogLabel.gameObject.SetActive(true);
			});
			sequence.Append(DOTween.To(() => ShortLogLabel.alpha, delegate(float x)
			{
				ShortLogLabel.alpha = x;
			}, 1f, skip ? 0f : 0.3f));
		}
		else
		{
			sequence.AppendCallback(delegate
			{
				LongLogLabel.gameObject.SetActive(true);
			});
			sequence.AppendCallback(delegate
			{
				panel.gameObject.SetActive(true);
			});
			sequence.AppendCallback(delegate
			{
				Scrollbar.gameObject.SetActive(true);
			});
			// Scrollbars are recalculated only once the panel and scrollbar are active, then set
			// to 1 before the fade-in.
			sequence.AppendCallback(delegate
			{
				Scrollview.UpdateScrollbars(true);
				Scrollview.verticalScrollBar.value = 1f;
			});
			sequence.Append(DOTween.To(() => panel.alpha, delegate(float x)
			{
				panel.alpha = x;
			}, 1f, skip ? 0f : 0.3f));
			sequence.Join(DOTween.To(() => Scrollbar.alpha, delegate(float x)
			{
				Scrollbar.alpha = x;
			}, 1f, skip ? 0f : 0.3f));
		}
		tweenExtend = sequence;
	}
}
