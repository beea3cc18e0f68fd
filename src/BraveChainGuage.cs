/*
 * Draws the brave chain gauge: a frame sized to MaxGuage, one ball lit for each filled step, and
 * an attack-bonus label. Every property setter and Show only set the changed flag, so LateUpdate
 * redraws at most once per frame, after all of that frame's changes. Each redraw compares Guage
 * with the value drawn last time (prevGuage) to decide whether the container slides in or out and
 * which gauge animation plays.
 */
using UnityEngine;

public class BraveChainGuage : MonoSingleton<BraveChainGuage>
{
	public GameObject Container;

	public UILabel LabelAttack;

	public UIWidget BraveFrame;

	public GameObject[] Balls;

	private bool braveEnabled;

	private int maxGuage;

	private int guage;

	/// <summary>
	/// Starting at -1 means the first redraw counts as a change for any gauge value, including 0.
	/// </summary>
	private int prevGuage = -1;

	private float attackBonus;

	private bool shown;

	private bool changed;

	/// <summary>
	/// Holds the frame of the last Guage assignment, updated even when the same value is assigned
	/// again.
	/// </summary>
	[HideInInspector]
	public int LastChangedAt { get; set; }

	[HideInInspector]
	public bool BraveEnabled
	{
		get
		{
			return braveEnabled;
		}
		set
		{
			changed = true;
			braveEnabled = value;
		}
	}

	[HideInInspector]
	public int MaxGuage
	{
		get
		{
			return maxGuage;
		}
		set
		{
			changed = true;
			maxGuage = value;
		}
	}

	[HideInInspector]
	public int Guage
	{
		get
		{
			return guage;
		}
		set
		{
			changed = true;
			LastChangedAt = Time.frameCount;
			guage = value;
		}
	}

	[HideInInspector]
	public float AttackBonus
	{
		get
		{
			return attackBonus;
		}
		set
		{
			changed = true;
			attackBonus = value;
		}
	}

	public void Show()
	{
		changed = true;
		shown = true;
	}

	private void LateUpdate()
	{
		if (changed)
		{
			updateBraveGuage();
			changed = false;
		}
	}

	public void updateBraveGuage()
	{
		// The bonus is a fraction shown as a percentage: 0.25 gives "+25".
		LabelAttack.text = "+" + Mathf.Round(AttackBonus * 100f);
		// The frame grows 20 units per slot from a base of 140, so MaxGuage 3 gives a height of
		// 200.
		BraveFrame.height = 140 + maxGuage * 20;
		for (int i = 0; i < Balls.Length; i++)
		{
			// A ball at or beyond MaxGuage hides its parent slot, and a ball below Guage is lit.
			if (i >= maxGuage)
			{
				Balls[i].transform.parent.gameObject.SetActive(value: false);
			}
			else
			{
				Balls[i].transform.parent.gameObject.SetActive(value: true);
			}
			Balls[i].SetActive(i < Guage);
			GameObject gameObject = Balls[i].transform.FindChild("Sprite(BackLight)").gameObject;
			gameObject.GetComponent<TweenAlpha>().PlayForward();
		}
		// After Show or a gauge change the container slides in, unless the gauge changed to 0
		// without Show, in which case it slides out.
		if (shown || prevGuage != Guage)
		{
			if (!shown && Guage == 0)
			{
				Container.GetComponent<TweenPosition>().PlayReverse();
			}
			else
			{
				Container.GetComponent<TweenPosition>().PlayForward();
			}
			shown = false;
		}
		// Reaching the max, leaving the max, and rising each play their own animation; a drop that
		// does not start from the max plays none.
		if (prevGuage != Guage)
		{
			Animation component = GetComponent<Animation>();
			if (Guage == MaxGuage)
			{
				component.Play("Animation(BraveChainGaugeMax)");
			}
			else if (prevGuage == MaxGuage)
			{
				component.Play("Animation(BraveChainGaugeMaxEnd)");
			}
			else if (Guage > prevGuage)
			{
				component.Play("Animation(BraveChainGaugeChange)");
			}
		}
		prevGuage = Guage;
	}
}
