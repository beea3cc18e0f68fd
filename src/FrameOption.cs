/*
 * Describes how a frame window is opened and gives such windows a lifecycle. FrameOption holds the
 * settings for one frame, and FrameWindowBase offers start, activate, deactivate and finish hooks
 * that return observables a caller can wait on. DummyFrame overrides only the activate hook.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UniRx;

public class FrameOption
{
	public string Name;
	public Color BackgroundColor = Color.white;
	public TransitionStyle Style;
	public bool DontDestroy;
	public Dictionary<string,string> urlParam = new Dictionary<string,string>();
	public object Param;
    public string Background;
    public Vector3 BasePosition;
    public FrameType FrameType;
    public string HeaderTitle;
	public string HeaderDesc;

	public FrameOption Clone ()
	{
		// Shallow copy: urlParam and Param are copied by reference, so the clone shares the same
		// dictionary and object, and a URL parameter added through either is seen by both.
		return new FrameOption { 
			Name = Name, 
			Style = Style, 
			DontDestroy = DontDestroy,
			urlParam = urlParam, 
			Param = Param, 
			Background = Background,
            BackgroundColor = BackgroundColor,
            BasePosition = BasePosition,
            FrameType = this.FrameType,
            HeaderTitle = HeaderTitle,
            HeaderDesc = HeaderDesc
		};
	}
}

public class FrameWindowBase : MonoBehaviour, WindowManager.IFrameWindow
{
	public virtual IObservable<Unit> OnFrameStart (FrameOption opt)
	{
		// Emits one Unit and completes, so a subclass overrides only the hooks it needs.
		return Observable.Return (Unit.Default);
	}

	public virtual IObservable<Unit> OnFrameActivate ()
	{
		return Observable.Return (Unit.Default);
	}

	public virtual IObservable<Unit> OnFrameDeactivate ()
	{
		return Observable.Return (Unit.Default);
	}

	public virtual IObservable<Unit> OnFrameFinish ()
	{
		return Observable.Return (Unit.Default);
	}

	public void CloseFromDialogManager ()
	{
		WindowManager.CloseModalFrame ();
	}
}

public class DummyFrame : FrameWindowBase
{
	public string URL;

	public override IObservable<Unit> OnFrameActivate ()
	{
		// Without a HomeManager instance, activation does nothing extra but still completes.
		if (HomeManager.instance != null) {
			HomeManager.instance.CloseDialog ();
			HomeManager.instance.PlayBgm ("bgm_home");
		}
		return Observable.Return (Unit.Default);
	}
}
