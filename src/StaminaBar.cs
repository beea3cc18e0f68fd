/*
 * Displays stamina as a progress bar and a current/max label, sliding the bar toward a new value
 * over tweenTime seconds. int.MinValue marks Max and Value as not yet set, and the bar is drawn
 * once both are known. The first Value snaps into place, and later changes start the tween that
 * Update runs.
 */
using UnityEngine;
using RenriRia.CS;

public class StaminaBar :MonoBehaviour
{
	int maxValue = int.MinValue;
	int nowValue = int.MinValue;

	float tweenTimer = 0.0f;
	float guageValue = 0.0f;

	public GameObject labelValue;
	public GameObject guageBar;
	public float tweenTime;
	public UILabel StaminaRest;
	public UIProgressBar UIProgressBar;

	private void updateText(int val)
	{
		string text;
		if (val > maxValue) {
			// Values above the maximum show the surplus in an NGUI colour tag, e.g. 130 of 100
			// reads "100[FF88FF]+30[FFFFFF]/100".
			text = "" + maxValue + "[FF88FF]+" + (val - maxValue) + "[FFFFFF]/" + maxValue;
		}
		else {
			text = "" + val + "/" + maxValue;
		}
		labelValue.GetComponent<UILabel>().text = text;
	}

	void Update()
	{
        if (tweenTimer != 0.0f)
		{
			tweenTimer -= Time.deltaTime;
			if (tweenTimer <= 0.0f) {
				tweenTimer = 0.0f;
				guageValue = nowValue;
				// The gauge is capped at the maximum, so a surplus fills the bar while the label
				// still shows it.
				guageValue = Mathf.Min(maxValue, guageValue);

				this.UIProgressBar.value =  guageValue / maxValue;

				this.updateText(nowValue);
			}
			else {
				// Each frame moves the gauge from where it is toward nowValue by 1 - tweenTimer /
				// tweenTime, e.g. gauge 10, target 20 and ratio 0.8 give 12.
				guageValue = Mathf.Lerp(nowValue, guageValue, tweenTimer / tweenTime);
				guageValue = Mathf.Min(maxValue, guageValue);

				this.UIProgressBar.value =  guageValue / maxValue;

				this.updateText(Mathf.RoundToInt(guageValue));
			}
		}
	}
    /// <summary>
    /// スタミナ最大値
    /// </summary>
	public int Max
	{
		set
		{
			if (maxValue != value) {
				maxValue = value;
                if (nowValue != int.MinValue)
				{
					// A Max change during a tween snaps the gauge, and the running tween then
					// continues toward nowValue.
					guageValue = nowValue;
					guageValue = Mathf.Min(maxValue, guageValue);

					this.UIProgressBar.value =  guageValue / maxValue;

					this.updateText(nowValue);
				}
			}
		}
	}

    /// <summary>
    /// スタミナ値
    /// </summary>
    public int Value
    {
        set
        {
            if (nowValue != value)
            {
                if (nowValue == int.MinValue)
                {
                    nowValue = value;
                    if (maxValue != int.MinValue)
                    {
                        guageValue = nowValue;
                        guageValue = Mathf.Min(maxValue, guageValue);

                        this.UIProgressBar.value = guageValue / maxValue;

                        this.updateText(nowValue);
                    }
                }
                else
                {
                    nowValue = value;
                    if (maxValue != int.MinValue)
                    {
                        tweenTimer = tweenTime;
                    }
                }
            }
            
        }
    }
}
