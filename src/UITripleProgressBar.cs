using UnityEngine;

/// <summary>
/// A progress bar with a second fill behind the first: value is what is had, value2 what it
/// will be (e.g. the skill experience a merge would add), drawn over the background.
/// </summary>
public class UITripleProgressBar : UIProgressBar
{
	[SerializeField] protected UIWidget mFG2;
	[SerializeField] protected float mValue2 = 0f;

	public float value2
	{
		get { return mValue2; }
		set { mValue2 = Mathf.Clamp01(value); }
	}

	public new float alpha
	{
		get { return base.alpha; }
		set
		{
			base.alpha = value;
			if (mFG2 != null) mFG2.alpha = value;
		}
	}
}
