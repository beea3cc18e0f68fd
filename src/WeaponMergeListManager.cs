/*
 * Runs the merge panel, where the user picks a base armament and then a material from the shared
 * list, and an upgrade request consumes the material. WeaponClicked fills the base first and the
 * material after that, passing each choice to the list manager. Redraw refreshes the two
 * description panels, the success rate and the count of eligible items. OnItemClick checks lock
 * and equip state and asks for confirmation. MergeArm then calls the server, updates UserData,
 * plays the effect and keeps the upgraded arm as the new base.
 */
using System;
using System.Linq;
using RenriRia.CS;
using UniRx;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Assets.Scripts.Common.Util;

public class WeaponMergeListManager : MonoBehaviour {
    public PoolBehavior itemBase;
    public UIScrollView scrollView;
    public UIWidget scrollPanel;
    public UILabel itemCountLabel;
    public GameObject noArmLabel;
    public GameObject successRatePopUp;
    public UIButton upgradeButton;
    public UILabel probabilityLabel;

    [Header("Armament Background sprites")]
    public UISprite BaseArmamentSprite;
    public UISprite ResourceArmamentSprite;

    [Space()]
    public WeaponDescManager baseArmDesc;
    public WeaponDescManager resourceArmDesc;

    [NonSerialized]
    public ScrollListItem[] listItems = new ScrollListItem[0];
    [NonSerialized]
    public bool firstActivate = true;
    [NonSerialized]
    Subject<Armament> onItemSelect = new Subject<Armament>();

    public IObservable<Armament> OnItemSelect {
        get { return onItemSelect.AsObservable(); }
    }

    /// <summary>
    /// Flags that decide which materials pass Filter; loaded from prefs in SetUp and saved from the
    /// filter dialog.
    /// </summary>
    ArmamentMergeFilterKey filterKey;

    /// <summary>
    /// Must be set whenever resourceArm is; Redraw throws otherwise.
    /// </summary>
    Armament baseArm;
    Armament resourceArm;

    public void Initialize(WeaponEquipListManager equipListManager) {
        this.equipListManager = equipListManager;
    }

    /// <summary>
    /// Clearing the base also clears the material and puts the list back into base-choice mode with
    /// no selection.
    /// </summary>
    public void UnEquipBaseFang() {
        if (baseArm == null) {
            return;
        }
        baseArm = null;
        baseArmDesc.item = null;
        UnEquipResourceFang();
        var anyArm = new WeaponEquipListInfo(Mode.MergeBase , string.Empty , string.Empty , true , null , null , null);
        equipListManager.SetData(anyArm);
    }

    /// <summary>
    /// Also clears the list's selection, so no row stays highlighted.
    /// </summary>
    public void UnEquipResourceFang() {
        if (resourceArm == null) {
            return;
        }
        resourceArm = null;
        resourceArmDesc.item = null;
        successRatePopUp.SetActive(false);
        upgradeButton.isEnabled = false;
        equipListManager.selectedItem = null;
        equipListManager.RedrawAllItems();
    }

    public void SetUp() {
        baseArm = null;
        resourceArm = null;
        // The stored key, or 31 when none is stored, is cast to the filter flags.
        var key = RenriRia.CS.PlayerPrefs.GetInt("armement_merge_fiter_key", 31);
        filterKey = (ArmamentMergeFilterKey)key;
        Redraw();
        var anyArm = new WeaponEquipListInfo(Mode.MergeBase , string.Empty , string.Empty , true , null , null , null);
        equipListManager.SetData(anyArm);
        // Added on each SetUp; OnDisable removes it when the panel is hidden.
        equipListManager.OnWeaponClicked += WeaponClicked;
        ChangeArmamentFrame(baseArm , BaseArmamentSprite);
        ChangeArmamentFrame(resourceArm , ResourceArmamentSprite);
    }

    void OnDisable() {
        equipListManager.OnWeaponClicked -= WeaponClicked;
    }

    WeaponEquipListManager equipListManager;

    /// <summary>
    /// While no base is set, the clicked arm goes to the list as the base. Otherwise the base is
    /// kept and the clicked arm is added as the material.
    /// </summary>
    private void WeaponClicked(Armament armament) {
        if (baseArm == null) {
            var anyArm = new WeaponEquipListInfo(Mode.MergeBase , string.Empty , string.Empty , false , null , armament , null);
            equipListManager.SetData(anyArm);
        } else {
            var anyArm = new WeaponEquipListInfo(Mode.MergeBase , string.Empty , string.Empty , false , null , baseArm , armament);
            equipListManager.SetData(anyArm);
        }
        SetArm(armament.Id);
    }

    /// <summary>
    /// The first click sets the base and drops any material; later clicks replace only the
    /// material.
    /// </summary>
    private void SetArm(long id) {
        if (baseArm == null) {
            SetBaseArm(id);
            UnEquipResourceFang();
        } else {
            SetResourceArm(id);
        }
    }

    private void SetBaseArm(long baseId) {
        // Looked up by id in the user's current armaments.
        baseArm = Singleton<UserData>.Instance.Armaments.Find(i => i.Id == baseId);
        ChangeArmamentFrame(baseArm , BaseArmamentSprite);
        Redraw();
    }

    private void SetResourceArm(long resourceId) {
        resourceArm = Singleton<UserData>.Instance.Armaments.Find(i => i.Id == resourceId);
        ChangeArmamentFrame(resourceArm , ResourceArmamentSprite);
        Redraw();
    }

    /// <summary>
    /// A null or other kind gets the plain frame, while shields and weapons get their own frames.
    /// </summary>
    private void ChangeArmamentFrame(Armament resource , UISprite targetSprite) {
        if (resource == null) {
            targetSprite.spriteName = "equipment_frame";
            return;
        }
        switch (resource.ArmKind) {
        case ArmKind.Shield:
            targetSprite.spriteName = "equipment_shield_frame";
            break;
        case ArmKind.Weapon:
            targetSprite.spriteName = "equipment_sword_frame";
            break;
        default:
            targetSprite.spriteName = "equipment_frame";
            break;
        }
    }

    public void Redraw() {
        baseArmDesc.item = baseArm;
        resourceArmDesc.item = resourceArm;
        equipListManager.RedrawAllItems();

        if (baseArm == null && resourceArm != null) {
            throw new Exception("base arm can not be null");
        }

        // The rate for this base and material pair is shown as plain text.
        if (resourceArm != null) {
            var powerupInfo = Armament.GetPowerupInfo(baseArm , resourceArm);
            probabilityLabel.text = string.Empty + powerupInfo.Rate;
        }
        successRatePopUp.SetActive(resourceArm != null);
        upgradeButton.isEnabled = resourceArm != null;
        // Without a base there is nothing to count, so the count label keeps its last value.
        if (baseArm == null) {
            return;
        }

        // Keeps the arms whose pairing with the base is Enable and that pass Filter, then counts
        // only non-stones. Example: three eligible weapons and five eligible stones show 3.
        var items = RenriRia.CS.Singleton<UserData>.Instance.Armaments.
            Where(i =>  Armament.GetPowerupInfo(baseArm , i).Enable).
            Where(i =>  Filter(i)).ToArray();

        int itemCount = items.Count(item => item.ArmKind != ArmKind.Stone);
        itemCountLabel.text = string.Empty + itemCount;
    }

    /// <summary>
    /// Stones pass by rarity, only for rarities 1 to 4 and only when that star bit is set. Every
    /// non-stone passes exactly when the Same bit is set.
    /// </summary>
    private bool Filter(Armament a) {
        if (a.ArmKind == ArmKind.Stone) {
            switch (a.Rarity) {
            case 1:
                return (filterKey & ArmamentMergeFilterKey.Star1) != 0;
            case 2:
                return (filterKey & ArmamentMergeFilterKey.Star2) != 0;
            case 3:
                return (filterKey & ArmamentMergeFilterKey.Star3) != 0;
            case 4:
                return (filterKey & ArmamentMergeFilterKey.Star4) != 0;
            default:
                return false;
            }
        } else {
            return (filterKey & ArmamentMergeFilterKey.Same) != 0;
        }
    }

    /// <summary>
    /// Places a pooled row under the scroll panel at its computed position and scale 0.9, then
    /// fills it from the arm.
    /// </summary>
    public void RedrawItem(ScrollListItem item) {
        var arm = ((Armament)item.Obj);

        item.GameObj.transform.SetParent(scrollPanel.transform , false);
        item.GameObj.transform.localPosition = item.Position;
        item.GameObj.transform.localScale = new Vector3(0.9f , 0.9f);
        item.GameObj.name = "Armament:" + arm.Id;

        item.GameObj.SetActive(true);

        var desMgr = item.GameObj.GetComponent<WeaponDescManager>();
        desMgr.item = arm;

        // The detail window opened by a long press may change the arm, so the panel redraws after
        // it.
        desMgr.icon.OnLongtap = _ =>
        {
            Redraw();
        };

        var isEquip = RenriRia.CS.Singleton<UserData>.Instance.UserArms.IsEquip(arm);

        // Locked or equipped arms get the unable frame; the equip and lock markers show which case
        // applies.
        bool enable = !(arm.Protected || isEquip);
        var button = desMgr.GetComponent<UIButton>();
        Util.FindByName(item.GameObj, "Sprite(Equip)").SetActive(isEquip);
        Util.FindByName(item.GameObj, "Sprite(Lock)").SetActive(arm.Protected);
        button.GetComponent<UISprite>().spriteName = enable ? "frame_armament" : "frame_armament_unable";
        UILabel cost_label = Util.FindByName(item.GameObj, "Label(Number)").GetComponent<UILabel>();

        // Each row shows the rate this arm would give with the current base.
        var powerupInfo = Armament.GetPowerupInfo(baseArm , arm);
        cost_label.text = string.Empty + powerupInfo.Rate;
    }

    public void OnFilterClick() {
        SoundManager.PlaySE("button_on");
        // The current key is passed as a query value. When the dialog emits, the new key is stored
        // and flushed, and the list is scrolled back and redrawn.
        WindowManager.ShowModalFrame("ArmamentMergeFilter?val=" + ((int)filterKey) ,
            null).Subscribe(panel =>
            {
                filterKey = ((ArmamentMergeFilterManager)panel).FilterKey;
                RenriRia.CS.PlayerPrefs.SetInt("armement_merge_fiter_key" , (int)filterKey);
                RenriRia.CS.PlayerPrefs.Flush();
                scrollView.ResetPosition();
                Redraw();
            });
    }

    public void OnItemClick() {
        if (resourceArm == null) {
            return;
        }
        var id = resourceArm.Id;
        // Fetched again from UserData by id so that the current lock and equip state is checked.
        var selectedItem = RenriRia.CS.Singleton<UserData>.Instance.Armaments.FirstOrDefault(f => f.Id == id);
        if (selectedItem.Protected) {
            CommonDialog.Instance.Open(StringManager.T("System:ARM_PROTECTED_TITLE") , StringManager.T("System:ARM_PROTECTED") , null , "DEFAULT_CLOSE");
            return;
        } else if (RenriRia.CS.Singleton<UserData>.Instance.UserArms.IsEquip(selectedItem)) {
            CommonDialog.Instance.Open(StringManager.T("System:ARM_EQUIPED_TITLE") , StringManager.T("System:ARM_EQUIPED") , null , "DEFAULT_CLOSE");
            return;
        }

        CommonDialog.Instance.Open2(
               StringManager.T("System:ARM_POWERUP_CONFIRM_TITLE")
               , StringManager.T("System:ARM_POWERUP_CONFIRM")
               , n =>
        {
            // Index 0 is the first button, "DEFAULT_YES".
            if (n == 0) {
                MergeArm(selectedItem);
            }
        }
               , "DEFAULT_YES" , "DEFAULT_NO" , null);
    }


    public void MergeArm(Armament arm) {
        // The body holds the base id and a one-element array of material ids.
        var req = new JObject {
            { "base_id" , baseArm.Id } ,
            { "merge_ids" , new JArray(arm.Id) }
        };
        WebApiManager.Request("armament/upgrade_arm" , req).Subscribe(res =>
        {
            // The returned arm is the upgraded base and replaces the stored copy; the consumed
            // material is removed from the local list.
            var armAfter = JsonUtil.Deserialize<Armament>(res["arm"]);

            var data = Singleton<UserData>.Instance;
            data.UserArms.UpdateArmament(armAfter);
            data.Armaments.Remove(arm);
            FrameOption option = WindowManager.GetDefaultOption();
            // The effect window receives the base before and after the upgrade, and the consumed
            // material.
            option.Param = new ArmamentMergeEffectManager.Option() {
                Item = baseArm , AfterItem = armAfter , MergeItem = arm
            };
            WindowManager.ShowModalFrame("ArmamentMergeEffect?mode=powerup" , option)
                .Subscribe(_ =>
            {
                // After the effect closes, the upgraded arm becomes the base, the material slot
                // empties and the list is pointed at the new base.
                baseArm = armAfter;
                resourceArm = null;
                Redraw();
                var anyArm = new WeaponEquipListInfo(Mode.MergeBase , string.Empty , string.Empty , false , null , baseArm , null);
                equipListManager.SetData(anyArm);
                // At or above the maximum level, a dialog is shown, and closing it pops the frame.
                if (baseArm.Level >= baseArm.MaxLevel) {
                    CommonDialog.Instance.Open(StringManager.T("System:ARM_MADE_MAX_LEVEL_TITLE") , StringManager.T("System:ARM_MADE_MAX_LEVEL") ,
                        n => WindowManager.PopFrame() , "DEFAULT_CLOSE");
                }
            });
        });
    }
}
