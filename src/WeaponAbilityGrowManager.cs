/*
 * Raises ability levels on a chosen armament by merging up to five fangs into it, and routes
 * single ability slots to the fang-based or material-based add flows. A weapon click from the
 * equip list sets baseArmament and switches to set_merge_fangs, which opens the shared fang menu;
 * its onClickFang callback copies the menu's selection into mergeFangs and mergeFangsIds and calls
 * Redraw. Redraw rebuilds one pooled row per ability slot plus the merge icons, and UpdatePanel
 * shows the container that matches currentState. A merge posts to the server, swaps in the
 * returned armament and clears the selection. Initialize must run before SetUp, because SetUp
 * subscribes through equipListManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;

public class WeaponAbilityGrowManager : MonoBehaviour {

    /// <summary>
    /// Mergend fangs.
    /// </summary>
    List<MonsterFang> mergeFangs = new List<MonsterFang>();

	/// <summary>
	/// Five merge slots holding fang ids, with -1 marking an empty slot. The array starts as zeros
	/// until ResetMergeFangs sets every entry to -1. It is kept alongside mergeFangs because the
	/// fang menu and the merge icons both work by slot position.
	/// </summary>
	long[] mergeFangsIds = new long[5];

    public UILabel nameLabel;
    public UILabel statusLabel;
    public GameObject background;
    public WeaponIconManager icon;
    /// <summary>
    /// Indexed in step with mergeFangsIds; ResetMergeFangs touches indexes 0 to 4, so at least five
    /// icons are needed.
    /// </summary>
    public FangButtonManager[] mergeIcons;
    public PoolBehavior AbilityBase;
    public PoolBehavior NativeAbilityBase;
    public PoolBehavior SealedAbilityBase;
    public PoolBehavior BlankAbilityBase;
    public PoolBehavior NoneAbilityBase;
    public GameObject MergeIconContainer;
    public GameObject WeaponAbilityByFangContainer;
    public GameObject WeaponAbilityByMaterialContainer;
    public GameObject InvalidAbilityTxt;
    public GameObject NoinfoAbilityTxt;
    public WeaponAddAbilityManager AddAbilityManager;
    public WeaponAddAbilityByMaterialManager AddAbilityByMaterialManager;
    public UIButton AbilityMergeButton;
    public UISprite IconSprite;


    /// <summary>
    /// 確認済みのアビリティ情報オブジェクト.
    /// </summary>
    public List<GameObject> abilityInfoObjects = new List<GameObject>();
    [NonSerialized]
    public GameObject abilityInfoList;

    /// <summary>
    /// 強化対象の武器フラグ.
    /// </summary>
    Armament baseArmament;

    /// <summary>
    /// Decides which container UpdatePanel shows, and whether a weapon clicked in the equip list
    /// becomes a new base or a material (add_ability_by_gem).
    /// </summary>
    AbilityState currentState;
    public AbilityState CurrentState { get { return currentState; } }
    /// <summary>
    /// Every enable goes back to choosing a base weapon; baseArmament and the merge selection are
    /// left as they were.
    /// </summary>
    private void OnEnable() {
        currentState = AbilityState.set_base_weapon;
        UpdatePanel();
    }


    /// <summary>
    /// Drops the base armament and returns to base selection: resets the equip list, shows it,
    /// wipes labels, rows and merge slots, and closes the fang panel if it is open. Does nothing
    /// when no base is set.
    /// </summary>
    public void UnEquipBaseFang()
    {
        if (baseArmament == null)
        {
            return;
        }
        baseArmament = null;
        IconSprite.spriteName = string.Empty;
        var listInfo = new WeaponEquipListInfo(Mode.AppendAbility, string.Empty, string.Empty, false);
        equipListManager.SetData(listInfo);
        if (!equipListManager.gameObject.activeSelf)
        {
            equipListManager.gameObject.SetActive(true);
        }
        currentState = AbilityState.set_base_weapon;
        ResetBaseFang();
        var manager = HomeManager.instance;
        if (manager._fangPanel.activeSelf)
        {
            manager._fangPanel.SetActive(false);
        }
        Redraw();
    }

    WeaponEquipListManager equipListManager;
    /// <summary>
    /// Must be called before SetUp or any click that opens the equip list, since those read
    /// equipListManager.
    /// </summary>
    public void Initialize(WeaponEquipListManager equiplistManager)
    {
        equipListManager = equiplistManager;
    }


	/// <summary>
	/// Sets up data.
	/// </summary>
	public void SetUp()
    {
        // The icon handlers are taken off here and put back after the reset below, so they are not
        // attached twice when SetUp runs again; removing a handler that is not attached has no
        // effect in C#.
        foreach (var mergeIconManager in mergeIcons)
        {
            mergeIconManager.OnClicked -= UnEquipFang;
        }
        // These handlers also come off before going back on, so each SetUp call leaves exactly one.
        equipListManager.OnWeaponClicked -= WeaponClickedOnAbility;
        AddAbilityManager.ArmamentUpdated -= RefreshBaseArmament;
        AddAbilityByMaterialManager.ArmamentUpdated -= RefreshBaseArmament;
        equipListManager.OnWeaponClicked += WeaponClickedOnAbility;
        AddAbilityManager.ArmamentUpdated += RefreshBaseArmament;
        AddAbilityByMaterialManager.ArmamentUpdated += RefreshBaseArmament;

        // Full reset: no base, no merge fangs and an empty icon, with the merge button disabled
        // until fangs are chosen.
        currentState = AbilityState.set_base_weapon;
        baseArmament = null;
        icon.item = null;
        ResetBaseFang();
        var listInfo = new WeaponEquipListInfo(Mode.AppendAbility, string.Empty, string.Empty, false);
        equipListManager.SetData(listInfo);
        foreach (var mergeIconManager in mergeIcons)
        {
            mergeIconManager.OnClicked += UnEquipFang;
        }
        AbilityMergeButton.isEnabled = false;
        SetupBaseArmSprite();
    }

    /// <summary>
    /// Picks the status icon from the base's ArmKind: Shield and Weapon each get a fixed sprite;
    /// any other kind, or no base, leaves the sprite empty.
    /// </summary>
    void SetupBaseArmSprite() {
        if(baseArmament == null) {
            IconSprite.spriteName = string.Empty;
            return;
        }
        switch (baseArmament.ArmKind) {
        case ArmKind.Shield:
            IconSprite.spriteName = "pvp_statusicon_total_defense";
            break;
        case ArmKind.Weapon:
            IconSprite.spriteName = "pvp_statusicon_total_attack";
            break;
        default:
            IconSprite.spriteName = string.Empty;
            break;
        }
    }


    /// <summary>
    /// Runs through ArmamentUpdated after an add flow finishes. It looks the base up again by Id in
    /// UserData.Instance.Armaments, so baseArmament points at the object now held in that list, and
    /// then returns to merge-fangs mode. baseArmament must be non-null here because its Id is read.
    /// </summary>
    void RefreshBaseArmament() {
        // 参照先が変わっていたら更新.
        baseArmament = UserData.Instance.Armaments.Find(i => i.Id == baseArmament.Id);
        SetupBaseArmSprite();
        SetUpMergeFangsMode();
    }

    /// <summary>
    /// Switches to fang selection: opens the fang menu, hides the equip list and redraws.
    /// </summary>
    void SetUpMergeFangsMode() {
        currentState = AbilityState.set_merge_fangs;
        OnAbilityGrowTargetClick();
        equipListManager.gameObject.SetActive(false);
        Redraw();
    }

    /// <summary>
    /// Merge icon click handler. It removes the fang from mergeFangs by Id, frees its slot in
    /// mergeFangsIds with -1, and pushes the slots back to the fang menu so the menu's selection
    /// matches.
    /// </summary>
    void UnEquipFang(MonsterFang fang) {
        // 素材セット解除.
        if (fang == null) {
            return;
        }
        var manager = HomeManager.instance;
        var fangId = fang.Id;
        mergeFangs = mergeFangs.Where(i => i.Id != fangId).ToList();
        // Example: ids {12, 40, -1, -1, -1} and fang 40 give index 1, leaving {12, -1, -1, -1,
        // -1}. An id missing from the array gives -1 and throws below.
        int index = Array.IndexOf(mergeFangsIds, fangId);
        if (index < 0) {
            throw new Exception("UnExpected index" + index);
        }
        mergeFangsIds[index] = -1;
        manager._fangMenuManager.SetArmamentMergeMode(mergeFangsIds, 5);
        Redraw();
    }

    /// <summary>
    /// In add_ability_by_gem mode the clicked weapon becomes the material for
    /// AddAbilityByMaterialManager; in any other mode it becomes the new base, and the panel moves
    /// to fang selection.
    /// </summary>
    void WeaponClickedOnAbility(Armament armament) {
        if(CurrentState == AbilityState.add_ability_by_gem) {
            AddAbilityByMaterialManager.SetMergeGem(armament);
        }
        else {
            baseArmament = armament;
            SetupBaseArmSprite();
            SetUpMergeFangsMode();
        }
    }


    /// <summary>
    /// Only the weapon-click handler is detached here; the icon and ArmamentUpdated handlers stay
    /// until the next SetUp swaps them. The shared fang panel is also hidden if it is showing.
    /// </summary>
    private void OnDisable() {
        if(equipListManager != null) {
            equipListManager.OnWeaponClicked -= WeaponClickedOnAbility;
        }
        var manager = HomeManager.instance;
        if (manager._fangPanel.activeSelf)
        {
            manager._fangPanel.SetActive(false);
        }
    }



    /// <summary>
    /// Clears the labels, destroys the ability rows, sets the fang menu's base id to -1 and empties
    /// the merge slots. abilityInfoObjects itself is not cleared here; Redraw clears it before
    /// rebuilding.
    /// </summary>
    void ResetBaseFang() {
        nameLabel.text = string.Empty;
        statusLabel.text = string.Empty;
        foreach (var go in abilityInfoObjects) {
            Destroy(go);
        }
        HomeManager.Instance._fangMenuManager.WeaponAbilityBaseFangId = -1;
        ResetMergeFangs();
    }


    /// <summary>
    /// Redraw.
    /// </summary>
    public void Redraw()
    {
        // Without a base, only the icon is cleared; the merge button and container visibility are
        // updated in both cases.
        if (baseArmament != null)
        {
            icon.item = baseArmament;
            nameLabel.text = baseArmament.GetNameWithLevel();
            statusLabel.text = baseArmament.StatusStr;

            //アビリティ欄の初期化.
            foreach (var go in abilityInfoObjects)
            {
                Destroy(go);
            }
            // Cleared after Destroy so that lookups by slot index in the click handlers see only
            // the rows built below.
            abilityInfoObjects.Clear();


            //武器上限値の算出.
            var LevelUpRates = Armament.GetMergeAbilityInfo(baseArmament, mergeFangs);

            //アビリティ欄の作成
            Ability[] abilities = baseArmament.AbilitiesWithEmpty.ToArray();
            // Rows are stacked 50 units apart, starting at -140: slot 0 sits at y -140, slot 1 at
            // -190 and slot 2 at -240.
            int height = -140;
            int LevelUpNum = 0;

            //アビリティ数ほど用意する.
            foreach (Ability ability in abilities)
            {
                // LevelUpNum is the slot index, used both for the row name and for the rate
                // lookup.
                GameObject abilityInfo = CreateAbilityInfo(ability, LevelUpNum, LevelUpRates[LevelUpNum]);
                abilityInfoObjects.Add(abilityInfo);
                // Passing false keeps the row's local transform instead of its world position, so
                // the localPosition set next is relative to background.
                abilityInfo.transform.SetParent(background.transform, false);
                abilityInfo.transform.localPosition = new Vector3(0.0f, height, 0.0f);
                abilityInfo.SetActive(true);
                height -= 50;
                LevelUpNum++;
            }

            // 合成ベースのアイコンの取得.
            for(int i = 0; i < mergeFangsIds.Length; i++){
                // Refreshes each merge icon from its slot id, so the icons follow the fang menu's
                // selection.
                mergeIcons[i].fang = UserData.Instance.FindFangById(mergeFangsIds[i]);
            }
        }
        else
        {
            icon.item = null;
        }
        // The merge button is enabled as soon as any fang is selected.
        AbilityMergeButton.isEnabled = !(mergeFangs.Count == 0);

        // Runs last, so container visibility matches currentState after every redraw.
        UpdatePanel();
    }


    /// <summary>
    /// Create Ability Info.
    /// </summary>
    /// <param name="ability">Ability.</param>
    /// <param name="idx">IDx.</param>
    /// <param name="levelUpRate">Level up rate.</param>
    public GameObject CreateAbilityInfo(Ability ability, int idx, float levelUpRate)
    {
        // The row prefab is chosen by the first matching flag, in the order sealed, blank, native,
        // none, then normal. An ability that is both sealed and native therefore gets the sealed
        // row.
        GameObject abilityInfo;
        if (ability.IsSealed)
        {
            abilityInfo = SealedAbilityBase.Create();
        }
        else if (ability.IsBlank)
        {
            abilityInfo = BlankAbilityBase.Create();
        }
        else if (ability.IsNative)
        {
            abilityInfo = NativeAbilityBase.Create();
        }
        else if (ability.IsNone)
        {
            abilityInfo = NoneAbilityBase.Create();
        }
        else
        {
            abilityInfo = AbilityBase.Create();
        }

        // The name suffix is the slot index; for example, the third row is named Ability:2.
        abilityInfo.name = "Ability:" + idx;
        // Empty abilities skip all label setup.
        if (!ability.IsEmpty)
        {
            UILabel nameLabel = Util.FindByName(abilityInfo, "NameLabel").GetComponent<UILabel>();
            UILabel levelLabel = Util.FindByName(abilityInfo, "LevelLabel").GetComponent<UILabel>();
            UILabel levelUpLabel = Util.FindByName(abilityInfo, "LevelUpLabel").GetComponent<UILabel>();
            GameObject pesentObj = Util.FindByName(abilityInfo, "Sprite(BalloonProbability)");
            nameLabel.text = ability.Name;
            // At max level, the level text is the localized max string followed by /MaxLevel;
            // otherwise it reads like 3/10.
            if (ability.Level == ability.MaxLevel)
            {
                levelLabel.text = StringManager.T("System:ABILITY_LEVEL_MAX") + "/" + ability.MaxLevel;
            }
            else
            {
                levelLabel.text = string.Empty + ability.Level + "/" + ability.MaxLevel;
            }

            // Turns the fraction into a whole percent: 0.257 gives 26. Any rate under 0.005 rounds
            // to 0 and hides the balloon.
            int levelUpNum = Mathf.RoundToInt(levelUpRate * 100);
            if (levelUpNum == 0)
            {
                pesentObj.SetActive(false);
            }
            else {
                pesentObj.SetActive(true);
                levelUpLabel.text = string.Empty + levelUpNum;
            }
        }
        return abilityInfo;
    }


	/// <summary>
	/// Ons the ability grow target click.
	/// </summary>
	void OnAbilityGrowTargetClick()
	{
		SoundManager.PlaySE("button_on");

        var user = UserData.Instance;
        var hm = HomeManager.instance;
		// The shared menu's other callbacks are reset, so only this panel's onClickFang reacts to
		// fang clicks.
		hm._fangMenuManager.onFangSelected = null;
        // Each fang click re-reads the whole selection. mergeFangs gets the fangs for ids other
        // than -1, and mergeFangsIds gets the raw slot list with its -1 gaps; for example, {7, -1,
        // 9} yields two fangs.
        hm._fangMenuManager.onClickFang = fang =>
        {
            mergeFangs = hm._fangMenuManager.SelectedFangList.Where(fid => fid != -1).Select(fid => user.FindFangById(fid)).ToList();
			mergeFangsIds = hm._fangMenuManager.SelectedFangList.ToArray();

			InvalidAbilityTxt.SetActive(false);
			NoinfoAbilityTxt.SetActive(false);
            Redraw();
        };
		hm._fangMenuManager.onClose = null;

        // The menu gets the base, is shown and initialized, and only then receives the current
        // slots. The 5 matches the slot count of mergeFangsIds.
        hm._fangMenuManager.mergeBaseArm = baseArmament;
        hm._fangPanel.SetActive(true);
		hm._fangPanel.transform.position = new Vector3(0.0f, 0.0f, 1.0f);
		hm._fangMenuManager.Initialize();
		hm._fangMenuManager.SetArmamentMergeMode(mergeFangsIds, 5);
	}


    /// <summary>
    /// Ons the ability merge click.
    /// </summary>
    public void OnAbilityMergeClick()
    {
        // Checks run before any request: a selection must exist, at least one base ability must be
        // below its max level, and no selected fang may be protected.
        if(mergeFangs == null || mergeFangs.Count == 0) {
            Debug.LogError("UnExpected merge fangs");
            return;
        }
        var user = UserData.Instance;
        SoundManager.PlaySE("button_on");
        // すでにアビリティがレベルマックスのときはくっつけたくない.
        if (baseArmament.Abilities.All(a => a.Level >= a.MaxLevel))
        {
            // All returns true for an empty Abilities list, so a base with no abilities also gets
            // this max-level dialog.
            CommonDialog.Instance.Open(StringManager.T("System:ABILITY_LEVEL_MAX_TITLE"), StringManager.T("System:ABILITY_LEVEL_MAX"), null, "DEFAULT_CLOSE");
            return;
        }

        if (mergeFangs.Count == 0)
        {
            CommonDialog.Instance.Open(StringManager.T("System:NO_MERGE_FANG_SELECTED_TITLE"), StringManager.T("System:NO_MERGE_FANG_SELECTED"), null, "DEFAULT_CLOSE");
            return;
        }

        //保護ロックがかかっていたらアビリティ追加不可能.
        bool is_protected = mergeFangs.Any(fang => fang.Protected);

        if (is_protected == true)
        {
            HomeManager.instance.OpenResultDialog(StringManager.T("System:MONSTER_BOX_MERGE_ERROR_PROTECT_TITLE"), StringManager.T("System:MONSTER_BOX_MERGE_ERROR_PROTECT"), false);
            return;
        }


        // Only choice 0 sends the merge. The button is disabled first, so further taps do nothing
        // while the request is pending.
        CommonDialog.Instance.Open2(StringManager.T("System:ARM_MERGE_FANG_CONFIRM_TITLE"), StringManager.T("System:ARM_MERGE_FANG_CONFIRM"), n => {
            if(n == 0) {
                AbilityMergeButton.isEnabled = false;
                // base_id is the base armament; merge_ids holds the id of every selected fang, in
                // selection order.
                var postData = new JObject {
                    { "base_id", baseArmament.Id },
                    { "merge_ids", new JArray(mergeFangs.Select(f => f.Id)) }
                };
                WebApiManager.Request("armament/upgrade_soul", postData).Subscribe(res =>
                {
                    var opt = WindowManager.GetDefaultOption();
                    var arm = JsonUtil.Deserialize<Armament>(res["arm"]);
                    // The effect receives the armament before and after the merge; at this point
                    // baseArmament still holds the old object.
                    opt.Param = new ArmamentMergeEffectManager.Option { Item = baseArmament, AfterItem = arm };
                    WindowManager.ShowModalFrame("ArmamentMergeEffect?mode=mergeability", opt).Subscribe(frame =>
                    {
                        // After the effect frame, the consumed fangs leave the local Fangs list
                        // and the stored armament is replaced with the server result. baseArmament
                        // then becomes that result, and the cleared slots are pushed to the fang
                        // menu before the redraw.
                        foreach (var fang in mergeFangs) {
                            user.Fangs.Remove(fang);
                        }
                        user.UserArms.UpdateArmament(arm);
                        baseArmament = arm;

                        var manager = HomeManager.instance;
                        ResetMergeFangs();
                        manager._fangMenuManager.SetArmamentMergeMode(mergeFangsIds, 5);
                        Redraw();
                    });
                });
            }
        }, "DEFAULT_YES", "DEFAULT_NO");
    }

    //--------------------------------------
    // アビリティの追加方法別に状態を管理.
    //--------------------------------------
    void UpdatePanel()
    {
        // The merge-icon container shows in both set_base_weapon and set_merge_fangs; each add
        // container shows only in its own state.
        MergeIconContainer.SetActive(currentState == AbilityState.set_base_weapon || currentState == AbilityState.set_merge_fangs);
        WeaponAbilityByFangContainer.SetActive(currentState == AbilityState.add_ability_by_fang);
        WeaponAbilityByMaterialContainer.SetActive(currentState == AbilityState.add_ability_by_gem);
    }

    /// <summary>
    /// 武器フラグでアビリティを追加する武器追加画面に遷移.
    /// </summary>
    public void ClickWeaponAddAbilityByFang()
    {
        // The pressed button gives a slot index into abilityInfoObjects, which Redraw builds in
        // slot order. If the fang button already uses ability_fang_btn_gr, this flow is already
        // active and the click returns early.
        int idx = Util.GetId(UIButton.current);
        var obj = abilityInfoObjects[idx];
        var btn = Util.FindName(obj, "Button(FangAbility)").GetComponent<UIButton>();
        if(btn.normalSprite == "ability_fang_btn_gr") {
            return;
        }

        equipListManager.gameObject.SetActive(false);
        currentState = AbilityState.add_ability_by_fang;

        ResetBaseFang();
        AddAbilityManager.SetUp(baseArmament, idx);
        AddAbilityManager.OnAbilityBaseClick();
        Redraw();

        // ResetBaseFang destroyed the rows and Redraw rebuilt them, so the row is looked up again
        // before restyling. The fang button gets the sprite checked above and the jewel button
        // gets its _ye sprite.
        obj = abilityInfoObjects[idx];
        btn = Util.FindName(obj, "Button(FangAbility)").GetComponent<UIButton>();
        btn.normalSprite = btn.hoverSprite = btn.pressedSprite = "ability_fang_btn_gr";
        var btn2 = Util.FindName(obj, "Button(JewelAbility)").GetComponent<UIButton>();
        btn2.normalSprite = btn2.hoverSprite = btn2.pressedSprite = "ability_jewel_btn_ye";
    }



    /// <summary>
    /// フラグ合成でアビリティを追加.
    /// </summary>
    public void ClickAddAbilityByMaterial()
    {
        int idx = Util.GetId(UIButton.current);
        var obj = abilityInfoObjects[idx];
        var btn = Util.FindName(obj, "Button(JewelAbility)").GetComponent<UIButton>();
        if (btn.normalSprite == "ability_jewel_btn_gr")
        {
            return;
        }
        // Entering add_ability_by_gem makes the next equip-list click set the material instead of
        // the base.
        currentState = AbilityState.add_ability_by_gem;

        var hm = HomeManager.instance;
        hm._fangPanel.SetActive(false);

        AddAbilityByMaterialManager.SetUp(baseArmament, idx);

        equipListManager.gameObject.SetActive(true);

        // The equip list is reopened with a filter built from the base template's Kind.
        var listInfo = new WeaponEquipListInfo(Mode.AppendAbility, baseArmament.Template.Kind, "M");
        equipListManager.SetData(listInfo);
        // Fangs play no part in this mode, so the merge selection is cleared. Redraw recreates the
        // rows, which is why the row is fetched again below.
        ResetMergeFangs();
        Redraw();

        obj = abilityInfoObjects[idx];
        btn = Util.FindName(obj, "Button(JewelAbility)").GetComponent<UIButton>();
        var btn2 = Util.FindName(obj, "Button(FangAbility)").GetComponent<UIButton>();
        btn2.normalSprite = btn2.hoverSprite = btn2.pressedSprite = "ability_fang_btn_ye";
        btn.normalSprite = btn.hoverSprite = btn.pressedSprite = "ability_jewel_btn_gr";
    }


    /// <summary>
    /// Blank ability click.
    /// </summary>
    public void BlankAbilityClick()
    {
        // Dialog result 1 opens the fang add frame and result 2 the material add frame for this
        // slot; for example, base 55 and slot 3 give ArmamentAddAbility?id=55&slot=3. Any other
        // result does nothing here.
        int idx = Util.GetId(UIButton.current);
        WindowManager.ShowModalGenericDialog("DialogAddAbility").Subscribe(n => {
            if (n == 1) {
                WindowManager.PopFrame();
                WindowManager.PushFrame("ArmamentAddAbility?id=" + baseArmament.Id + "&slot=" + idx).Subscribe();
            } else if (n == 2) {
                WindowManager.PopFrame();
                WindowManager.PushFrame("ArmamentAddAbilityByMaterial?id=" + baseArmament.Id + "&slot=" + idx).Subscribe();
            }
        });
    }

    /// <summary>
    /// Normal ability click.
    /// </summary>
    public void NormalAbilityClick()
    {
		// Removal waits for confirmation. On ok, the armament from RemoveAbility replaces
		// baseArmament, and the panel returns to fang selection with an empty merge set.
		int idx = Util.GetId(UIButton.current);
        baseArmament.ConfirmRemoveAbility(idx).Subscribe( ok => {
            if(ok) {
                baseArmament.RemoveAbility(idx).Subscribe(armAfter => {
                    currentState = AbilityState.set_base_weapon;
                    baseArmament = armAfter;
                    ResetMergeFangs();
                    SetUpMergeFangsMode();
                });
            }
        });
    }



    /// <summary>
    /// Clears both forms of the selection together so they stay in step: the list is emptied, the
    /// first five icons are blanked and every slot id is set to -1.
    /// </summary>
    void ResetMergeFangs() {
        mergeFangs.Clear();
        for(int i = 0; i < 5; i++) {
            mergeIcons[i].fang = null;
        }
		for (int i = 0; i < mergeFangsIds.Length; i++) {
			mergeFangsIds[i] = -1;
		}
    }


	/// <summary>
	/// Natives the ability click.
	/// </summary>
	public void NativeAbilityClick()
	{
        // Native and sealed slots only show an information dialog; nothing is changed.
        CommonDialog.Instance.Open(StringManager.T("System:NATIVE_ABILITY_TITLE"), StringManager.T("System:NATIVE_ABILITY"), null, "DEFAULT_CLOSE");
	}

	/// <summary>
	/// Seald the ability click.
	/// </summary>
	public void SealdAbilityClick()
	{
        CommonDialog.Instance.Open(StringManager.T("System:SEALED_ABILITY_TITLE"), StringManager.T("System:SEALED_ABILITY"), null, "DEFAULT_CLOSE");
	}
}
