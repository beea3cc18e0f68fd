/*
 * Solo duel main frame with the same background, hook pattern, BGM and equipment buttons as the
 * dungeon frame, plus a detail button that opens the portal web view.
 */
using UnityEngine;
using System;
using UniRx;
using Newtonsoft.Json.Linq;
using Master;
using RenriRia.CS;


public class SoloDuelMainManager : FrameWindowBase
{
    [SerializeField] public FangButtonManager[] fangButtons;

    public override IObservable<Unit> OnFrameStart(FrameOption opt)
    {
        opt.Background = "solo_duel";
        opt.BackgroundColor = Color.white;

       ScriptMachine.Instance.ExecuteSafe("Hooks.OnSoloDuelMainStart");
        return null;
    }

    public override IObservable<Unit> OnFrameActivate()
    {
        var homeManager = MonoSingleton<HomeManager>.instance;

        homeManager.PlayBgm("soloduel");
        Redraw();

        return null;
    }

    void Redraw()
    {
    }

    public void OnEquipClick()
    {
       SoundManager.PlaySE("button_on");

        WindowManager.PushFrame("Panel(32_PvpEquip)?mode=solo_duel");
    }

    public void OnAssistClick()
    {
       SoundManager.PlaySE("button_on");

        WindowManager.PushFrame("FriendEquip");
    }
    
    public void OnDetailClick()
    {
        SoundManager.PlaySE("button_on");

        // The URL is the configured Url.WebPortal value plus "/about_tower/"; if that setting is
        // missing, the null default concatenates as an empty string and leaves just the path.
        MonoSingleton<HomeManager>.instance.OpenWebView(Configure.Get("Url.WebPortal", null) + "/about_tower/", StringManager.T("System:PORTAL_ABOUT_TOWER"));
    }

}
