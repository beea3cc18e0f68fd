using UnityEngine;

/// <summary>
/// A progress bar whose shown value follows RealValue over a short time instead of jumping,
/// as the party hit point gauges fall.
/// </summary>
public class UIProgressBar2 : UIProgressBar
{
	/// <summary>How much of the bar the shown value covers a second.</summary>
	public float speed = 1f;

	private float realValue = 1f;

	public float RealValue
	{
		get { return realValue; }
		set { realValue = Mathf.Clamp01(value); }
	}

	void Update()
	{
		if (value != realValue)
		{
			float step = speed * Time.deltaTime;
			value = Mathf.Abs(realValue - value) <= step ? realValue : value + Mathf.Sign(realValue - value) * step;
		}
	}
}
