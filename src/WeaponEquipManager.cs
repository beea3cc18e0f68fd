/*
 * Shows and edits the currently selected armament set, with slot 0 as the weapon and slot 1 as the
 * shield. SetUp opens the panel, puts the shared list into equip mode and subscribes SetArmament
 * to its clicks, and OnDisable removes that handler. Each edit (picking an item, cycling sets with
 * the arrows or releasing a slot) writes into UserArms, sets the changed flag and calls Redraw.
 * Redraw rebuilds the figure, the set label and the totals from the stored set. The owning frame
 * reads Changed to decide whether to save the sets when it is deactivated.
 */
using RenriRia.CS;
using UnityEngine;
using UniRx;
using System;

public class WeaponEquipManager : MonoBehaviour {
    public PlayerFigureManager player;
    public WeaponDescManager Desc0;
    public WeaponDescManager Desc1;
    public UILabel currentSetLabel;
    public UILabel currentSetLabelShadow;
    /// <summary>
    /// Set by every edit and cleared only when SetUp receives resetPosition.
    /// </summary>
    bool changed = false;
    public UILabel labelTotalAttack;
    public UILabel labelTotalDefence;
    public UILabel labelTotalHp;
    public UILabel lableTotalCost;
    public UILabel labelTotalBrave;
    /// <summary>
    /// Filled by Redraw in the order fire, water, tree.
    /// </summary>
    public UILabel[] labelElementalDamage = new UILabel[3];

    public bool Changed {
        get { return changed; }
    }

    WeaponEquipListManager equipListManager;

    /// <summary>
    /// Must run before SetUp and the click handlers, because they all use the list manager stored
    /// here.
    /// </summary>
    public void Initialize(WeaponEquipListManager equipListManager) {
        this.equipListManager = equipListManager;
    }

    public void SetUp(bool resetPosition = false) {
        gameObject.SetActive(true);
        foreach (var descManager in new[] { Desc0 , Desc1 }) {
            Util.FindByName(descManager.gameObject , "Label(Blank)").SetActive(false);
            Util.FindByName(descManager.gameObject , "Button(Release)").SetActive(false);
        }
        // Only the frame's activation (the call that resets the position) starts a new visit; a
        // return from another tab keeps the unsaved change for the frame's deactivation.
        if (resetPosition) {
            changed = false;
        }
        // Equip mode with empty filter strings and no base or material item.
        var anyArm = new WeaponEquipListInfo(Mode.Equip , string.Empty , string.Empty , false , null , null , null);
        equipListManager.SetData(anyArm);
        // Added on every SetUp; OnDisable removes it when the panel is deactivated.
        equipListManager.OnWeaponClicked += SetArmament;
        Redraw(resetPosition);
    }

    void OnDisable() {
        if (equipListManager != null) {
            equipListManager.OnWeaponClicked -= SetArmament;
        }
    }

    /// <summary>
    /// Reads everything from the current set in UserData rather than local state, so it can follow
    /// any change to the stored set.
    /// </summary>
    void Redraw(bool resetPosition = false) {
        var data = Singleton<UserData>.Instance;
        var weapon = data.UserArms.GetCurrentArmamentSet()[0];
        var shield = data.UserArms.GetCurrentArmamentSet()[1];
        Desc0.item = weapon;
        Desc1.item = shield;
        // Subscribe starts the observables returned by SetArm; their results are ignored.
        player.SetArm(0 , weapon).Subscribe();
        player.SetArm(1 , shield).Subscribe();
        // The set index is zero-based, so set 0 shows as "No. 1".
        currentSetLabel.text = "No. " + (data.UserArms.CurrentEquipArmSet + 1);
        currentSetLabelShadow.text = currentSetLabel.text;
        Master.PlayerElementInfo info = Master.PlayerElementInfo.CreateByCurrentElements();
        labelElementalDamage[0].text = info.fire.ToString();
        labelElementalDamage[1].text = info.water.ToString();
        labelElementalDamage[2].text = info.tree.ToString();
        var FangArray = Singleton<UserData>.Instance.EquipFangs;
        int totalAttack = 0;
        int totalDefence = 0;
        int totalCost = 0;
        int totalHp = 0;
        int totalBrave = 0;
        // Sums the stats of each equipped fang and skips null entries. Example: fangs with attack
        // 10 and 20 plus a null entry give 30, and a weapon with attack 5 then makes the shown
        // total 35.
        for (int i = 0 ; i < FangArray.Length ; i++) {
            var fang = FangArray[i];
            if (fang == null) {
                continue;
            }
            totalCost += fang.Cost;
            totalBrave += fang.BraveGuage;
            totalHp += fang.Hp;
            totalAttack += fang.Attack;
            totalDefence += fang.Defense;
        }
        // The weapon adds only attack and the shield adds only defence.
        if (weapon != null) {
            totalAttack += weapon.Attack;
        }
        if (shield != null) {
            totalDefence += shield.Defense;
        }
        labelTotalAttack.text = string.Empty + totalAttack;
        labelTotalDefence.text = string.Empty + totalDefence;
        labelTotalHp.text = string.Empty + totalHp;
        // Shown as used/max. When IsRyujinFesta is true, a markup tag is inserted before the
        // maximum.
        lableTotalCost.text = string.Empty + totalCost + "/" + (data.IsRyujinFesta() ? "[FFFF00]" : string.Empty) + data.CostMax;
        labelTotalBrave.text = string.Empty + totalBrave;

        var anyArm = new WeaponEquipListInfo(Mode.Equip, string.Empty, string.Empty, false, null, null, null);
        equipListManager.SetData(anyArm);
        // The list scrolls back only on the first draw of a visit, so edits keep the user's scroll
        // position.
        if (resetPosition) {
            equipListManager.ResetPosition();
        }
    }

    /// <summary>
    /// A weapon goes to slot 0 and a shield to slot 1; any other kind throws before the set is
    /// touched.
    /// </summary>
    public void SetArmament(Armament armament) {
        if (armament.ArmKind != ArmKind.Weapon && armament.ArmKind != ArmKind.Shield) {
            throw new Exception("UnExpected Armament Type" + armament.ArmKind);
        }

        var slot = 0;
        if (armament.ArmKind == ArmKind.Shield) {
            slot = 1;
        }

        var data = Singleton<UserData>.Instance;
        var userArms = data.UserArms;
        userArms.UpdateEquipArmIds(userArms.CurrentEquipArmSet, slot, armament.Id);

        changed = true;
        Redraw();
        equipListManager.Redraw();
    }

    public void OnLeftClick() {
        SoundManager.PlaySE("button_on");
        var data = Singleton<UserData>.Instance;
        // Adding 5 before the modulo keeps the result non-negative, so the left arrow goes from
        // set 0 to set 4.
        data.UserArms.CurrentEquipArmSet = (data.UserArms.CurrentEquipArmSet - 1 + 5) % 5;
        changed = true;
        Redraw();
    }

    public void OnRightClick() {
        SoundManager.PlaySE("button_on");
        var data = Singleton<UserData>.Instance;
        // Wraps forward, so set 4 goes to 0.
        data.UserArms.CurrentEquipArmSet = (data.UserArms.CurrentEquipArmSet + 1) % 5;
        changed = true;
        Redraw();
    }

    public void OnReleaseClick() {
        // The slot comes from the pressed button's id and is used as the index into the current
        // set.
        int id = Util.GetId(UIButton.current);
        SoundManager.PlaySE("button_on");
        var data = Singleton<UserData>.Instance;
        var userArms = data.UserArms;
        var arm = data.UserArms.GetCurrentArmamentSet()[id];
        if (arm != null)
        {
            // The list icon is cleared while the released item can still be read from the set.
            equipListManager.DisableEquipIcon(arm.Id);
        }
        // Id 0 stores an empty slot.
        userArms.UpdateEquipArmIds(userArms.CurrentEquipArmSet, id, 0);
        changed = true;
        Redraw();
    }
}
