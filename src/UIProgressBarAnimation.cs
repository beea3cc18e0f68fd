using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays queued fills of the progress bar on the same object one after another: each fill runs
/// the value from "from" to "to" out of "threshold" and writes the numbers to the labels; an
/// entry with obj_anim shows that object (e.g. a level-up label) instead.
/// </summary>
public class UIProgressBarAnimation : MonoBehaviour
{
	public class barAnimation
	{
		public int from;
		public int to;
		public int threshold;
		public int level;
		public GameObject obj_anim;
	}

	/// <summary>Seconds one fill takes.</summary>
	public float duration = 0.5f;

	private List<barAnimation> animations = new List<barAnimation>();
	private UILabel labelLevel;
	private UILabel labelValue;

	public void SetLabelLevel(UILabel label)
	{
		labelLevel = label;
	}

	public void SetLabelValue(UILabel label)
	{
		labelValue = label;
	}

	public void AddAnimation(barAnimation anim)
	{
		animations.Add(anim);
	}

	public void StartAnimation(float delay)
	{
		StartCoroutine(play(delay));
	}

	private IEnumerator play(float delay)
	{
		yield return new WaitForSeconds(delay);
		UIProgressBar bar = GetComponent<UIProgressBar>();
		while (animations.Count > 0)
		{
			barAnimation anim = animations[0];
			animations.RemoveAt(0);
			if (anim.obj_anim != null)
			{
				TweenScale.Begin(anim.obj_anim, duration, Vector3.one);
				yield return new WaitForSeconds(duration);
				continue;
			}
			if (labelLevel != null)
			{
				labelLevel.text = "" + anim.level;
			}
			float time = 0f;
			while (true)
			{
				time += Time.deltaTime;
				float rate = Mathf.Clamp01(time / duration);
				int now = (int)Mathf.Lerp(anim.from, anim.to, rate);
				if (bar != null && anim.threshold > 0)
				{
					bar.value = (float)now / anim.threshold;
				}
				if (labelValue != null)
				{
					labelValue.text = "" + now + "/" + anim.threshold;
				}
				if (rate >= 1f) break;
				yield return null;
			}
		}
	}
}
