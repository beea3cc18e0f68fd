using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;
using UnityEngine;

/// <summary>
/// 武器強化画面の特性付加(牙から)。付加する牙を牙一覧で選び、合成したら ArmamentUpdated を知らせる。
/// </summary>
public class WeaponAddAbilityManager : MonoBehaviour
{
    public UILabel abilityNameLabel;
    public UIButton mergeButton;

    /// <summary>アビリティを追加する武器</summary>
    public Armament baseArmament;
    /// <summary>特性を渡す牙</summary>
    public MonsterFang mergeFang;

    int slotIdx;

    /// <summary>合成に成功したとき</summary>
    public event Action ArmamentUpdated;

    public void SetUp(Armament target, int idx)
    {
        baseArmament = target;
        slotIdx = idx;
        // The choice is cleared so that a fang picked for another weapon or slot is not merged
        // here.
        mergeFang = null;
        Redraw();
    }

    void Redraw()
    {
        abilityNameLabel.text = mergeFang == null ? string.Empty : mergeFang.Name;
        // Merge is enabled only when both a weapon and a fang are set.
        mergeButton.isEnabled = baseArmament != null && mergeFang != null;
    }

    /// <summary>
    /// 牙一覧を開いて、特性を渡す牙を選ぶ。
    /// </summary>
    public void OnAbilityBaseClick()
    {
        SoundManager.PlaySE("button_on");
        HomeManager homeManager = MonoSingleton<HomeManager>.instance;
        MonsterManager monsterManager = homeManager._monsterManager;
        // These callbacks replace whatever another screen left on the shared MonsterManager.
        // onFangSelected is cleared, so only onDecide sets the fang.
        monsterManager.onDecide = fang => {
            mergeFang = fang;
            Redraw();
        };
        monsterManager.onFangSelected = null;
        // Closing the list without deciding drops any earlier choice.
        monsterManager.onClose = () => {
            mergeFang = null;
            Redraw();
        };
        monsterManager.mergeBaseArm = baseArmament;
        homeManager.panelMonsterMenu.SetActive(true);
        monsterManager.Initialize();
        monsterManager.SetAddAbilityMode();

        WindowManager.PushFrame(homeManager.panelMonsterMenu, new FrameOption {
            DontDestroy = true,
            BasePosition = new Vector3(0, -568),
            BackgroundColor = Color.gray
        });
    }

    public void OnAbilityMergeClick()
    {
        SoundManager.PlaySE("button_on");
        if (mergeFang == null)
        {
            CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:ARMAMENT_ADD_NO_SUB_FANG"), null, "DEFAULT_CLOSE");
            return;
        }
        // The button is off so that a second tap cannot send a second request while one is
        // waiting.
        mergeButton.isEnabled = false;

        var userData = UserData.Instance;
        // merge_ids is empty: only the one fang in add_id gives its ability.
        var param = new JObject {
            {"base_id", baseArmament.Id},
            {"add_id", mergeFang.Id},
            {"merge_ids", new JArray()},
            {"slot_idx", slotIdx}
        };
        WebApiManager.Request("armament/append_soul_by_fang", param).Subscribe(res => {
            var opt = WindowManager.GetDefaultOption();
            // The weapon returned by the server is the after state. baseArmament, still unchanged,
            // is the before state for the effect.
            var arm = JsonUtil.Deserialize<Armament>(res["arm"]);
            opt.Param = new ArmamentMergeEffectManager.Option {
                Item = baseArmament,
                AfterItem = arm,
                AppendAbilityIndex = slotIdx
            };
            WindowManager.ShowModalFrame("ArmamentMergeEffect?mode=appendability", opt).Subscribe(frame => {
                // Local data changes only after the effect window reports back: the fang is
                // removed and the weapon replaced with the server's copy.
                userData.Fangs.Remove(mergeFang);
                userData.UserArms.UpdateArmament(arm);
                mergeFang = null;
                if (ArmamentUpdated != null)
                {
                    ArmamentUpdated();
                }
                WindowManager.PopFrame();
            });
        });
    }
}
