/*
 * Shows a hit point value as a bar fill ratio and a "current/max" label. now_value holds the last
 * value drawn, so setting Value redraws only on a change, while Initialize and MaxValue reset it
 * to -1 to force a redraw.
 */
using UnityEngine;

public class PVPPartyHitPointGuage : MonoBehaviour
{
	UIProgressBar2 progressBar;
	UILabel labelHitPoint;
	float maxValue;
	float value;

	float now_value;

	// Use this for initialization
	void Awake ()
	{
		progressBar = this.GetComponent<UIProgressBar2> ();
		labelHitPoint = this.transform.FindChild ("Label(HitPoint)").GetComponent<UILabel> ();
	
		now_value = -1;
	}

	void UpdateGueage ()
	{
		if (progressBar != null && now_value != value) {
			progressBar.RealValue = value / maxValue;

			if (labelHitPoint != null) {
				labelHitPoint.text = "" + (int)value + "/" + (int)maxValue;
			}

			now_value = value;
		}
	}

	public void Initialize (int maxValue, int nowValue)
	{
		this.maxValue = maxValue;
		this.value = nowValue;

		this.now_value = -1;

		UpdateGueage ();
	}

	public int Value {
		set {
			this.value = value;
			UpdateGueage ();
		}
	}

	public int MaxValue {
		set {
			this.maxValue = value;
			// A new maximum changes the ratio and the label even when the value is unchanged, so
			// the cache must be cleared.
			this.now_value = -1;
			UpdateGueage ();
		}
	}
}
