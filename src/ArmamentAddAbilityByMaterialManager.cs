/*
 * Window that adds an ability to an armament, using another armament as material. On frame start
 * it takes the target from the frame parameter, or from the URL's id and slot. The player picks a
 * material from a list frame. Redraw then shows the material's first ability and enables merging
 * only if the target lacks an ability of that type. Merging posts both ids and the slot to the
 * server, plays an effect modal, and then updates the local armament data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenriRia.CS;
using UniRx;
using UnityEngine;
using MiniJSON;
using Newtonsoft.Json.Linq;
using RenriRia;

public class ArmamentAddAbilityByMaterialManager : FrameWindowBase
{
    public UILabel nameLabel;
    public UILabel statusLabel;
    public GameObject background;

    public ArmamentIconManager icon;

    public GameObject abilityInfoObj;
    public UILabel abilityNameLabel;
    public UILabel abilityDescLabel;
    public GameObject successRateLabel;
    public GameObject invalidLabel;

    public UIButton mergeButton;

    public Armament mergeBall;
    public ArmamentIconManager mergeIcon;

    public Armament item;

    private int slotIdx;

    /// <summary>
    /// With Param set, slotIdx is left at its current value, 0 unless set earlier. The URL path
    /// uses int.Parse, which throws on a non-numeric id or slot. If no armament matches the id,
    /// item is null and Redraw draws nothing.
    /// </summary>
    public override  IObservable<Unit> OnFrameStart (FrameOption opt)
    {
        if (opt != null && opt.Param != null)
        {
            item = (Armament)opt.Param;
            Redraw();
        }
        else
        {
            var id = int.Parse(opt.urlParam.Get("id"));
            item = UserData.Instance.Armaments.Find((i) => i.Id == id);
            slotIdx = int.Parse(opt.urlParam.Get("slot"));
            Redraw();
        }
        return Observable.Return (Unit.Default);
    }

    /// <summary>
    /// Only the material's first ability is checked against all of the target's abilities. For
    /// example, a target with types A and B and a material whose first ability is A is rejected.
    /// </summary>
    bool IsAvailable(Armament target)
    {
        var targetAbility = target.Abilities[0];
        var isSameType = item.Abilities.Any(a => a.Type == targetAbility.Type);
        if (isSameType) return false;
        return true;
    }

    /// <summary>
    /// mergeIcon is assigned even when mergeBall is null, so the material icon clears once the
    /// material is unset. The ability's Desc is used as a format string with Num as its argument.
    /// </summary>
    public void Redraw ()
    {
        if (item != null)
        {
            icon.item = item;
            nameLabel.text = item.GetNameWithLevel ();
            statusLabel.text = item.StatusStr;

            if (mergeBall == null)
            {
                abilityInfoObj.SetActive(false);
                mergeButton.isEnabled = false;
            }
            else
            {
                var ability = mergeBall.Abilities[0];
                abilityInfoObj.SetActive(true);
                abilityNameLabel.text = ability.Name;
                abilityDescLabel.text = string.Format(ability.Desc, ability.Num);

                var isAvailable = IsAvailable(mergeBall);
                if (isAvailable)
                {
                    successRateLabel.SetActive(true);
                    invalidLabel.SetActive(false);
                    mergeButton.isEnabled = true;
                }
                else
                {
                    successRateLabel.SetActive(false);
                    invalidLabel.SetActive(true);
                    mergeButton.isEnabled = false;
                }
            }
            mergeIcon.item = mergeBall;
        }
    }

    #region Calbacks
    /// <summary>
    /// 武器向けの素材を探しに行く。
    /// </summary>
    public void OnAbilityBaseClick ()
    {
        SoundManager.PlaySE ("button_on");
        // Opens the armament list filtered to materials matching the target's template kind.
        // Selecting one stores it, pops the list frame and redraws.
        WindowManager.PushFrame ("ArmamentList?mode=appendability&type=M&ability_type=" + item.Template.Kind, null)
            .Subscribe ((frame) =>
            {
                var manager = frame.GetComponent<ArmamentListManager>();
                manager.OnItemSelect.Subscribe((arm) =>
                {
                    mergeBall = arm;
                    WindowManager.PopFrame();
                    Redraw ();
                });
            });

    }

    /// <summary>
    /// Without a selected material, an error dialog is shown and no request is sent.
    /// </summary>
    public void OnAbilityMergeClick ()
    {
        var user = UserData.Instance;
        SoundManager.PlaySE ("button_on");

        if(mergeBall == null)
        {
            CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:SELECT_ABILITY_GEM"), null, key1: "DEFAULT_CLOSE");
            return;
        }

        var baseId = item.Id;
        var addId = mergeBall.Id;
            var o = new JObject() {
                { "base_id", baseId },
                { "add_id", addId },
                { "slot_idx", slotIdx }
            };

        // The response's "arm" is the updated target. The effect frame receives the before and
        // after armament, the material and the slot. Once it emits, the consumed material is
        // removed locally, the target is replaced with the server copy, and the top frame is
        // popped.
        WebApiManager.Request ("armament/append_soul_by_material", o).Subscribe ((res) =>
        {
            var opt = WindowManager.GetDefaultOption();
            var arm = JsonUtil.Deserialize<Armament>(res["arm"]);
            opt.Param = new ArmamentMergeEffectManager.Option (){ Item = item, AfterItem = arm, MergeItem = mergeBall, AppendAbilityIndex = slotIdx};
            WindowManager.ShowModalFrame("ArmamentMergeEffect?mode=appendability", opt)
                .Subscribe ((frame)=>
                {
                    user.Armaments.Remove(mergeBall);
                    user.UserArms.UpdateArmament (arm);
                    WindowManager.PopFrame();
                });

        });
    }
    #endregion
}
