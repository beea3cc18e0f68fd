/*
 * Pops its window frame when the attached animation reports finished. Activation itself completes
 * at once.
 */
using UnityEngine;
using System;
using UniRx;

public class FullscreenEffectManager : FrameWindowBase {
	public override IObservable<Unit> OnFrameActivate ()
	{
		this.GetComponent<AnimationExtension>()
            .Finished()
            .Subscribe(_ => WindowManager.PopFrame(null));
		return Observable.ReturnUnit();
	}
}
