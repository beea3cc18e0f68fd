/*
 * Adds an ability to one slot of a base armament by consuming a material armament whose first
 * ability is the one added. The grow panel passes the base and slot through SetUp and the material
 * through SetMergeGem. Redraw then shows the material's ability and enables merging only when the
 * base has no ability of the same Type. A merge posts to the server, plays the effect, updates
 * local data and raises ArmamentUpdated so listeners can reload their base, then clears the
 * material.
 */
using UnityEngine;
using System.Linq;
using System;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;

public class WeaponAddAbilityByMaterialManager : MonoBehaviour
{
    public GameObject abilityInfoObj;
    public UILabel abilityNameLabel;
    public UILabel abilityDescLabel;
    public GameObject successRateLabel;
    public GameObject invalidLabel;
    public UIButton mergeButton;
    public WeaponIconManager mergeIcon;

	/// <summary>
	/// 追加するアビリティを持つフラグ型アビリティ.
	/// </summary>
	public Armament materialArmament;

	/// <summary>
	/// アビリティを追加する対象となる武器フラグ.
	/// </summary>
	public Armament baseArmament;
    /// <summary>
    /// The base slot that receives the ability; sent as slot_idx and reset to 0 on disable.
    /// </summary>
    int slotIdx;

    /// <summary>
    /// Raised after a successful merge, once local data already holds the new armament.
    /// </summary>
    public event Action ArmamentUpdated;

	void Start()
    {
        abilityInfoObj.SetActive(true);
        successRateLabel.SetActive(false);
    }



    public void SetUp(Armament target, int idx)
    {
        baseArmament = target;
        slotIdx = idx;
        Redraw();
    }


    /// <summary>
    /// Clears the base, material and slot so a later use starts empty; with no base, Redraw only
    /// clears the icon.
    /// </summary>
    private void OnDisable() {
        baseArmament = null;
        materialArmament = null;
        slotIdx = 0;
        Redraw();
        successRateLabel.SetActive(false);
    }

    /// <summary>
    /// The success-rate label shown here is hidden again by Redraw if the material fails the Type
    /// check.
    /// </summary>
    public void SetMergeGem(Armament mergeBall) {
        materialArmament = mergeBall;
        successRateLabel.SetActive(true);
        Redraw();
    }

    /// <summary>
    /// 使用できるかどうか.
    /// </summary>
    /// <param name="target">Target.</param>
    private bool IsAvailable(Armament target)
    {
        // Only the material's first ability is compared, so the material needs at least one
        // ability. Example: a base with Types A and B rejects a material of Type B.
        Ability targetAbility = target.Abilities[0];
        return !baseArmament.Abilities.Any(a => a.Type == targetAbility.Type);
    }


    //-------------------------------------
    // アビリティ合成UI更新.
    //-------------------------------------

    /// <summary>
    ///アビリティ合成する武器フラグの情報を更新.
    /// </summary>
    public void Redraw()
    {
        if (baseArmament != null)
        {
            if (materialArmament == null)
            {
                abilityNameLabel.text = string.Empty;
                abilityDescLabel.text = string.Empty;
                invalidLabel.SetActive(false);
                successRateLabel.SetActive(false);
                mergeIcon.item = null;
                mergeButton.isEnabled = false;
            }
            else
            {
                Ability mergeAbility = materialArmament.Abilities[0];
                abilityNameLabel.text = mergeAbility.Name;
                // Desc is a format string, and Num fills its {0}.
                abilityDescLabel.text = System.String.Format(mergeAbility.Desc, mergeAbility.Num);

                bool isAvailable = IsAvailable(materialArmament);
                if (isAvailable)
                {
                    //成功率表示.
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
            // Set after the branch, so the icon is also cleared when no material is chosen.
            mergeIcon.item = materialArmament;
        }
        else {
            mergeIcon.item = null;
        }
    }


    /// <summary>
    /// 武器フラグ選択.
    /// </summary>
    public void OnAbilityBaseClick()
    {
        SoundManager.PlaySE("button_on");
		// The list is filtered by the base template's Kind. Picking an item makes it the material,
		// redraws and pops the list frame.
		WindowManager.PushFrame("ArmamentList?mode=appendability&type=M&ability_type=" + baseArmament.Template.Kind).Subscribe( obj => {
			var manager = obj.GetComponent<ArmamentListManager>();
			manager.OnItemSelect.Subscribe(arm => {
				materialArmament = arm;
				Redraw();
				WindowManager.PopFrame();
			});
		});
    }


    /// <summary>
    /// Ons the etc merge click2.
    /// </summary>
    public void OnAbilityMergeClick()
    {
        var user = UserData.Instance;
        SoundManager.PlaySE("button_on");
        if (materialArmament == null)
        {
            CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:SELECT_ABILITY_GEM"), null, "DEFAULT_CLOSE");
			return;
        }
		// 保護 チェック.
		if (materialArmament.Protected) {
			CommonDialog.Instance.Open(StringManager.T("System:ARM_PROTECTED_TITLE"), StringManager.T("System:ARM_PROTECTED"), null, "DEFAULT_CLOSE");
			return;
		}
            
        // Disabled before the request so repeated taps send nothing more; Redraw sets it again
        // from the material check.
        mergeButton.isEnabled = false;

		var targetId = materialArmament.Id;
        
        var postData = new JObject{
            { "base_id", baseArmament.Id },
			{ "add_id", targetId },
            { "slot_idx", slotIdx }
        };
        WebApiManager.Request("armament/append_soul_by_material", postData).Subscribe(res =>
        {
            var opt = WindowManager.GetDefaultOption();
            var arm = JsonUtil.Deserialize<Armament>(res["arm"]);
            opt.Param = new ArmamentMergeEffectManager.Option
            {
                Item = baseArmament,
                AfterItem = arm,
                MergeItem = materialArmament,
                AppendAbilityIndex = slotIdx
            };
            WindowManager.ShowModalFrame("ArmamentMergeEffect?mode=appendability", opt).Subscribe(frame =>
            {
                // 素材の火消失.
                user.Armaments.Remove(materialArmament);
                user.UserArms.UpdateArmament(arm);

                if(ArmamentUpdated != null) {
                    ArmamentUpdated();
                }
                UnEquip();
                WindowManager.PopFrame();
            });
        });

    }

    public void UnEquip() {
        materialArmament = null;
        Redraw();
    }

}
