/*
 * Slides an action-button panel between a closed and an open x position and fades its button set
 * in or out, storing the open state as the "actionbutton_stat" flag in RenriRia.CS.PlayerPrefs.
 * Start replays the opening if that flag is set. OnOpen and OnClose run the same tween forward or
 * backward, hide or show the open button, and write the flag. SetFairyButtonMode moves the panel
 * straight to the matching position without tweening. Every x position is chosen by
 * fairy_button_mode.
 */
using UnityEngine;

public class ActionButtonManager : MonoBehaviour
{
	public int fairy_button_mode;

	private GameObject buttonOpen;

	private GameObject buttonSet;

	/// <summary>
	/// Both arrays have two entries and are indexed by fairy_button_mode, so any mode other than 0
	/// or 1 throws IndexOutOfRangeException; close_pos_x is the tween start and open_pos_x the
	/// tween end.
	/// </summary>
	private float[] close_pos_x = new float[2]
	{
		80f,
		80f
	};

	private float[] open_pos_x = new float[2]
	{
		80f,
		80f
	};

	private void Start()
	{
		buttonSet = base.transform.FindChild("Container(buttons)").gameObject;
		// The mode is read from Unity's PlayerPrefs, while the open flag below comes from
		// RenriRia.CS.PlayerPrefs.
		fairy_button_mode = PlayerPrefs.GetInt("game_play_config_fairybutton");
		buttonOpen = base.transform.FindChild("SpriteButton(00_Open)").gameObject;
		// When the saved flag is 0, nothing is tweened and the panel keeps its scene position.
		if (RenriRia.CS.PlayerPrefs.GetInt("actionbutton_stat", 0) > 0)
		{
			buttonOpen.SetActive(value: false);
			GetComponent<TweenPosition>().from = new Vector3(close_pos_x[fairy_button_mode], 180f, 0f);
			GetComponent<TweenPosition>().to = new Vector3(open_pos_x[fairy_button_mode], 180f, 0f);
			GetComponent<TweenPosition>().PlayForward();
			buttonSet.GetComponent<TweenAlpha>().PlayForward();
		}
	}

	public void OnOpen()
	{
		SoundManager.PlaySE("button_on");
		buttonOpen.SetActive(value: false);
		// from and to are set again on each call, so a mode changed through SetFairyButtonMode
		// applies to the next tween.
		GetComponent<TweenPosition>().from = new Vector3(close_pos_x[fairy_button_mode], 180f, 0f);
		GetComponent<TweenPosition>().to = new Vector3(open_pos_x[fairy_button_mode], 180f, 0f);
		GetComponent<TweenPosition>().PlayForward();
		buttonSet.GetComponent<TweenAlpha>().PlayForward();
		RenriRia.CS.PlayerPrefs.SetInt("actionbutton_stat", 1);
		RenriRia.CS.PlayerPrefs.Flush();
	}

	public void OnClose()
	{
		SoundManager.PlaySE("button_on");
		buttonOpen.SetActive(value: true);
		GetComponent<TweenPosition>().from = new Vector3(close_pos_x[fairy_button_mode], 180f, 0f);
		GetComponent<TweenPosition>().to = new Vector3(open_pos_x[fairy_button_mode], 180f, 0f);
		// The reverse run uses the same from and to, so the panel moves from open_pos_x back to
		// close_pos_x.
		GetComponent<TweenPosition>().PlayReverse();
		buttonSet.GetComponent<TweenAlpha>().PlayReverse();
		RenriRia.CS.PlayerPrefs.SetInt("actionbutton_stat", 0);
		RenriRia.CS.PlayerPrefs.Flush();
	}

	public void SetFairyButtonMode(int mode)
	{
		fairy_button_mode = mode;
		if (RenriRia.CS.PlayerPrefs.GetInt("actionbutton_stat", 0) > 0)
		{
			// Reads the same saved flag as Start, so the snapped position matches the last OnOpen
			// or OnClose.
			base.transform.localPosition = new Vector3(open_pos_x[fairy_button_mode], 180f, 0f);
		}
		else
		{
			base.transform.localPosition = new Vector3(close_pos_x[fairy_button_mode], 180f, 0f);
		}
	}
}
