/*
 * Forwards each frame lifecycle step of the gacha main window to a LuaBehavihour component on the
 * same object. It calls the Lua method of the same name and exposes its completion as an
 * IObservable<Unit>. OnFrameStart first fills the frame options and enables the component, and
 * OpenGachaDetailPage opens the probability page for a clicked item.
 */
using System;
using UnityEngine;
using yukar;
using System.Collections.Generic;
using RenriRia.CS;
using UniRx;

public class GachaMainManager : FrameWindowBase
{
    public GameObject scrollView;
    /// <summary>
    /// The options are filled only when given; the component's OnEnable is called explicitly before
    /// the Lua OnFrameStart runs.
    /// </summary>
    public override IObservable<Unit> OnFrameStart(FrameOption opt)
    {
		if (opt!=null) {
			opt.Background = "home";
			opt.HeaderTitle = StringManager.T("System:GACHA_MAIN_TOP");
			opt.HeaderDesc = StringManager.T("System:GACHA_MAIN_INFO");
		}
        var component = GetComponent<LuaBehavihour> ();
        component.OnEnable ();
        return component.CallMethodThread ("OnFrameStart", this, opt).AsUnitObservable();
    }

    public override IObservable<Unit> OnFrameActivate()
    {
        return GetComponent<LuaBehavihour> ().CallMethodThread ("OnFrameActivate", this).AsUnitObservable();
    }

    public override IObservable<Unit> OnFrameDeactivate()
    {
        return GetComponent<LuaBehavihour> ().CallMethodThread ("OnFrameDeactivate", this).AsUnitObservable();
    }

    public override IObservable<Unit> OnFrameFinish(){
        return GetComponent<LuaBehavihour> ().CallMethodThread ("OnFrameFinish", this).AsUnitObservable();
    }

    /// <summary>
    /// Reads the lot kind from the clicked button's parent name, taking the third ':'-separated
    /// part; e.g. "Item:1002:TICKET1002" gives "TICKET1002". Names with fewer than three parts do
    /// nothing.
    /// </summary>
    public void OpenGachaDetailPage(){
        var name = UIButton.current.transform.parent.gameObject.name;
        var split = name.Split(':');
        Debug.Log ("name:"+name);
        if (split.Length >= 3) {
            Debug.Log ("id:"+split [2]);
            SoundManager.PlaySE ("button_on");
            var url = WebApiManager.BuildBackendUrl ("/info/lot_probability", new Dictionary<string,string>{ { "kind", split [2] } } );
            HomeManager.instance.OpenWebView(url, StringManager.T("System:PORTAL_INFORMATION"), StringManager.T("Fairy:OPEN_GACHA_PROBABILITIES"));
        }
    }
}
