/*
 * Solo duel dungeon frame. On start it sets the solo_duel background and runs the Lua start hook,
 * and on each activation it plays the solo duel BGM. Its two buttons push the equipment panel in
 * solo_duel mode or the friend equipment frame.
 */
using UnityEngine;
using System;
using UniRx;
using Newtonsoft.Json.Linq;
using Master;
using RenriRia.CS;


public class SoloDuelDungeonManager : FrameWindowBase
{
    [SerializeField] public FangButtonManager[] fangButtons;

    public override IObservable<Unit> OnFrameStart(FrameOption opt)
    {
        opt.Background = "solo_duel";
        opt.BackgroundColor = Color.white;

        ScriptMachine.Instance.ExecuteSafe("Hooks.OnSoloDuelDungeonStart");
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

}
