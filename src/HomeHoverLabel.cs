/*
 * Shows a floating localized tooltip that follows the mouse while a registered home button is
 * hovered. OnEnable, Refresh and Add attach hover-over and hover-out handlers through each
 * button's UIEventTrigger, adding the component when missing. OnHover and OnHoverOut share one
 * tween field, so each new fade kills the previous one. Pressing the mouse hides the tooltip and
 * suppresses hovering until release. Hovering is also hidden every frame while FocusManager
 * reports paused.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;

[System.Serializable]
public class HomeHoverData
{
	public string Name;
	public UIButton Button;
}

public class HomeHoverLabel : MonoBehaviour
{
	public Camera Cam;
	public HomeHoverData[] Buttons;
	public UIPanel Info;
	public UILabel Text;

	/// <summary>
	/// The current fade tween; killing it runs its OnKill, which snaps alpha to the tween's end
	/// state.
	/// </summary>
	private Tween tween;
	/// <summary>
	/// True between mouse-down and mouse-up; while set, OnHover is ignored.
	/// </summary>
	private bool clicked;

	private void OnDisable()
	{
		foreach (var item in Buttons)
		{
			string name = I2.Loc.LocalizationManager.GetTranslation(item.Name);
			var eventTrigger = item.Button.gameObject.GetComponent<UIEventTrigger>();
			EventDelegate.Remove(eventTrigger.onHoverOver, () =>
			{
				OnHover(name);
			});
			EventDelegate.Remove(eventTrigger.onHoverOut, () =>
			{
				OnHoverOut();
			});
		}
	}
	
	private void OnEnable ()
	{
		foreach (var item in Buttons)
		{
			// Each button's translation is read once here and captured by its hover handler.
			string name = I2.Loc.LocalizationManager.GetTranslation(item.Name);
			var eventTrigger = item.Button.gameObject.GetComponent<UIEventTrigger>();
			if (eventTrigger == null)
			{
				eventTrigger = item.Button.gameObject.AddComponent<UIEventTrigger>();
			}
			// EventDelegate.Set replaces any existing delegates on the list, so re-enabling does
			// not stack duplicate handlers.
			EventDelegate.Set(eventTrigger.onHoverOver, () =>
			{
				OnHover(name);
			});
			EventDelegate.Set(eventTrigger.onHoverOut, () =>
			{
				OnHoverOut();
			});
		}
		Text.text = string.Empty;
		Info.gameObject.SetActive(false);
	}

	public void Refresh()
	{
		foreach (var item in Buttons)
		{
			// Re-reads the translation for each button and rebinds hover-over, so the tooltip text
			// reflects the current localization.
			string name = I2.Loc.LocalizationManager.GetTranslation(item.Name);
			var eventTrigger = item.Button.gameObject.GetComponent<UIEventTrigger>();
			EventDelegate.Remove(eventTrigger.onHoverOver, () =>
			{
				OnHover(name);
			});
			EventDelegate.Set(eventTrigger.onHoverOver, () =>
			{
				OnHover(name);
			});
		}
		Text.text = string.Empty;
		Info.gameObject.SetActive(false);
	}

	public void Add(string label, UIButton button)
	{
		// Buttons is a fixed array, so the new entry is added to a copy and the array is replaced
		// at the end.
		var buttons = Buttons.ToList();
		var data = new HomeHoverData() { Name = label, Button = button };
		buttons.Add(data);
		// Always adds a new UIEventTrigger to the button, unlike OnEnable which reuses an existing
		// one.
		var eventTrigger = data.Button.gameObject.AddComponent<UIEventTrigger>();
		string name = I2.Loc.LocalizationManager.GetTranslation(label);
		EventDelegate.Set(eventTrigger.onHoverOver, () =>
		{
			OnHover(name);
		});
		EventDelegate.Set(eventTrigger.onHoverOut, () =>
		{
			OnHoverOut();
		});

		this.Buttons = buttons.ToArray();
	}

	private void OnHover(string name)
	{
		if (clicked)
		{
			return;
		}
		if (this.tween != null)
		{
			// Killing first matters: a running fade-out's OnKill deactivates Info, and this must
			// happen before Info is reactivated below.
			this.tween.Kill(false);
		}
		Text.text = name;
		Info.gameObject.SetActive(true);

		// Fades in over 0.2 s after a 0.1 s delay, so a quick pass over a button barely shows the
		// tooltip.
		this.tween = DOTween.To(() => Info.alpha, x => Info.alpha = x, 1, 0.2f)
			.SetDelay(0.1f)
			.OnKill(() =>
			{
				Info.alpha = 1;
			});
	}

	private void OnHoverOut()
	{
		if (this.tween != null)
		{
			this.tween.Kill(false);
		}
		Text.text = string.Empty;
		this.tween = DOTween.To(() => Info.alpha, x => Info.alpha = x, 0, 0.15f)
			.OnComplete(() =>
			{
				Info.gameObject.SetActive(false);
			})
			.OnKill(() =>
			{
				// The fade-out's kill callback also fires when the tween completes, leaving Info
				// hidden with alpha 0 either way.
				Info.gameObject.SetActive(false);
				Info.alpha = 0;

			});
	}

	private void Update()
	{
		if (SingletonMonoBehaviour<FocusManager>.Instance.IsPaused && !clicked)
		{
			this.OnHoverOut();
			return;
		}

		// Converts the screen mouse position through Cam so the tooltip panel tracks the cursor in
		// world space.
		var mouse = Cam.ScreenToWorldPoint(Input.mousePosition);
		Info.transform.position = mouse;

		// Clamps the tooltip's local y to at least -985 so it cannot follow the cursor past that
		// lower limit.
		var min = -985;
		if (Info.transform.localPosition.y < min)
		{
			Info.transform.localPosition = new Vector3(Info.transform.localPosition.x, min, Info.transform.localPosition.z);
		}

		if (Input.GetMouseButtonDown(0))
		{
			this.clicked = true;
			this.OnHoverOut();
		}
		else if (Input.GetMouseButtonUp(0))
		{
			this.clicked = false;
		}
	}
}
