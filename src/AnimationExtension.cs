using System;
using UniRx;
using UnityEngine;

/// <summary>
/// Tells when the Animation on the same object has finished playing.
/// </summary>
public class AnimationExtension : MonoBehaviour
{
	/// <summary>Sends each time a played animation ends.</summary>
	public Subject<Unit> OnFinished = new Subject<Unit>();

	private bool wasPlaying;

	/// <summary>
	/// Sends once, in the first frame on which the animation no longer plays.
	/// </summary>
	public IObservable<Unit> Finished()
	{
		Animation anim = GetComponent<Animation>();
		return Observable.EveryUpdate()
			.Where(_ => anim == null || !anim.isPlaying)
			.Take(1)
			.AsUnitObservable();
	}

	void Update()
	{
		Animation anim = GetComponent<Animation>();
		bool playing = anim != null && anim.isPlaying;
		if (wasPlaying && !playing)
		{
			OnFinished.OnNext(Unit.Default);
		}
		wasPlaying = playing;
	}
}
