/*
 * Hosts the armament screen and switches among the equip, merge, ability-growth and sell panels,
 * which share one list manager. OnFrameStart hands that list to each panel. OnFrameActivate clears
 * the flags and opens the equip panel with a position reset, and OnFrameDeactivate saves the equip
 * sets when the equip panel reports a change. Each tab handler writes displayFlag, and SetUpUI
 * then turns panels and icon scales on or off from its bits.
 */
using RenriRia.CS;
using UnityEngine;
using UniRx;
using System;

public class WeaponEquipTopManager : FrameWindowBase {
    public PlayerFigureManager player;
    public UILabel bonusLabel;
    public WeaponEquipListManager equipListManager = null;
    public WeaponEquipManager equipManager = null;
    public WeaponMergeListManager mergeManager = null;
    public WeaponAbilityGrowManager abilityGrowManager = null;
    public WeaponSellManager sellManager = null;
    public GameObject equipIcon;
    public GameObject mergeIcon;
    public GameObject sellIcon;
    public GameObject abilityIcon;

    /// <summary>
    /// Bit flags combined in displayFlag, where the WEAPON bit keeps the shared list visible
    /// alongside a panel bit.
    /// </summary>
    [Flags]
    enum DisplayType {
        EQUIP = 1,
        MERGE = 2,
        ABILITY = 4,
        SELL = 8,
        FANG = 0x10,
        WEAPON = 0x20
    }

    /// <summary>
    /// Zero means no panel is shown.
    /// </summary>
    DisplayType displayFlag;

    /// <summary>
    /// When opt is null, only the header setup is skipped.
    /// </summary>
    public override IObservable<Unit> OnFrameStart(FrameOption opt) {
        if (opt != null) {
            opt.Background = "armament";
            opt.HeaderTitle = StringManager.T("System:ARMAMENT_TOP_TITLE");
            opt.HeaderDesc = StringManager.T("System:ARMAMENT_TOP_INFO");
        }
        UpdateBonusLabel();

        // Runs before any panel's SetUp, each of which depends on the list manager being set here.
        equipManager.Initialize(equipListManager);
        mergeManager.Initialize(equipListManager);

        sellManager.Initialize(equipListManager);

        abilityGrowManager.Initialize(equipListManager);

        return Observable.Return(Unit.Default);
    }

    public override IObservable<Unit> OnFrameActivate() {
        // Clearing the flags keeps the equip click below from returning early on a new visit.
        displayFlag = 0;
        // Passing true makes the equip panel clear its changed flag and scroll the list back to
        // the top.
        OnEquipClick(true);
        return Observable.Return(Unit.Default);
    }

    public override IObservable<Unit> OnFrameDeactivate() {
        if (equipManager.Changed) {
            // Saves only if some edit happened during the visit; the result is not awaited.
            Singleton<UserData>.Instance.UserArms.SaveEquipSet().Subscribe();
        }
        return Observable.Return(Unit.Default);
    }

    /// <summary>
    /// Returns early when equip is already showing, so repeated clicks neither re-subscribe nor
    /// redraw.
    /// </summary>
    public void OnEquipClick(bool resetPosition = false) {
        bool current1 = (displayFlag & DisplayType.EQUIP) != 0;
        bool current2 = (displayFlag & DisplayType.WEAPON) != 0;
        if (current1 && current2) {
            return;
        }
        // The flag is set and SetUpUI runs before SetUp, so the equip panel is active when it is
        // filled.
        displayFlag = DisplayType.EQUIP | DisplayType.WEAPON;
        SetUpUI();
        equipManager.SetUp(resetPosition);
    }

    public void OnMergeClick() {
        bool current1 = (displayFlag & DisplayType.MERGE) != 0;
        bool current2 = (displayFlag & DisplayType.WEAPON) != 0;
        if (current1 && current2) {
            return;
        }
        // Here SetUp runs before SetUpUI activates the merge panel.
        mergeManager.SetUp();
        displayFlag = DisplayType.MERGE | DisplayType.WEAPON;
        SetUpUI();
    }

    public void OnMergeAbilityClick() {
        bool current1 = (displayFlag & DisplayType.ABILITY) != 0;
        bool current2 = (displayFlag & DisplayType.WEAPON) != 0;
        if (current1 && current2) {
            return;
        }
        displayFlag = DisplayType.ABILITY | DisplayType.WEAPON;
        SetUpUI();
        abilityGrowManager.SetUp();
    }

    public void OnSellClick() {
        bool current1 = (displayFlag & DisplayType.SELL) != 0;
        if (current1) {
            return;
        }
        displayFlag = DisplayType.SELL | DisplayType.WEAPON;
        SetUpUI();
        sellManager.SetUp();
    }

    public void PlayClickingSe() {
        SoundManager.PlaySE("button_on");
    }

    public void OnSwitchToFangClick() {
        SoundManager.PlaySE("button_on");
        HomeManager.instance.OpenMonsterMenu();
    }

    void UpdateBonusLabel() {
        // The timetable value defaults to 1. Only a rate above 1, such as 1.5, is written;
        // otherwise the label keeps its previous text.
        var rate = Singleton<UserData>.Instance.GetTimeTableContent("MergeArmBonusRate" , 1f);
        if (rate > 1.0f) {
          bonusLabel.text = StringManager.T("System:ARMAMENT_MERGE_BONUS", rate.ToString());
        }
    }
    
    void SetUpUI(){
        // Each panel is active exactly when its bit is set. For example, EQUIP|WEAPON shows the
        // equip panel and the list and hides the merge, ability and sell panels.
        bool current1 = (displayFlag & DisplayType.EQUIP) != 0;
        bool current2 = (displayFlag & DisplayType.MERGE) != 0;
        bool current3 = (displayFlag & DisplayType.ABILITY) != 0;
        bool current4 = (displayFlag & DisplayType.WEAPON) != 0;
        bool current5 = (displayFlag & DisplayType.SELL) != 0;

        equipManager.gameObject.SetActive(current1);
        mergeManager.gameObject.SetActive(current2);
        abilityGrowManager.gameObject.SetActive(current3);
        equipListManager.gameObject.SetActive(current4);
        sellManager.gameObject.SetActive(current5);

        // The selected tab icon is drawn at full scale, and the others at 0.8 in x and y.
        var nonSelectedScale = new Vector3(0.8f,0.8f,1f);
        var selectedScale = new Vector3(1f,1f,1f);
        equipIcon.transform.localScale = current1?selectedScale:nonSelectedScale;
        mergeIcon.transform.localScale = current2? selectedScale:nonSelectedScale;
        sellIcon.transform.localScale = current5? selectedScale:nonSelectedScale;
        abilityIcon.transform.localScale = current3? selectedScale:nonSelectedScale;

        // An open fang panel is hidden whenever a tab is shown.
        if(HomeManager.instance._fangPanel.activeSelf){
            HomeManager.instance._fangPanel.gameObject.SetActive(false);
        }
    }

    public void ClickFangButton(){
        HomeManager.instance.OpenMonsterMenu();
    }
}
