using System;
using UniRx;

/// <summary>
/// A frame window whose steps run in the Lua script of its LuaBehavihour; without one a step
/// ends at once.
/// </summary>
public class LuaFrameWindow : FrameWindowBase
{
    public override IObservable<Unit> OnFrameStart(FrameOption opt)
    {
        var lua = GetLuaBehaviour();
        if (lua == null)
        {
            return base.OnFrameStart(opt);
        }
        lua.OnEnable();
        return lua.CallMethodThread("OnFrameStart", this, opt).AsUnitObservable();
    }

    public override IObservable<Unit> OnFrameActivate()
    {
        return Call("OnFrameActivate");
    }

    public override IObservable<Unit> OnFrameDeactivate()
    {
        return Call("OnFrameDeactivate");
    }

    public override IObservable<Unit> OnFrameFinish()
    {
        return Call("OnFrameFinish");
    }

    /// <summary>
    /// The behaviour that runs this window's script.
    /// </summary>
    public LuaBehavihour GetLuaBehaviour()
    {
        return GetComponent<LuaBehavihour>();
    }

    private IObservable<Unit> Call(string method)
    {
        var lua = GetLuaBehaviour();
        if (lua == null)
        {
            return Observable.ReturnUnit();
        }
        return lua.CallMethodThread(method, this).AsUnitObservable();
    }
}
