/*
 * Drives a scrollable grid of the player's fangs from Singleton<UserData>.Instance.Fangs, three to
 * a row, and switches it between equip, merge base, merge feed, multi-feed, sell, PvP pick,
 * armament merge and add-ability modes. Mode setters store currentMode, show or hide sub panels
 * through ClearPanel and re-mark the buttons, while OpenDetail routes a tap to the merge, sell or
 * equip manager or to caller callbacks depending on that mode. Rows are built lazily: Initialize
 * sizes monsterBox, OnEnable builds markers and pooled button rows, and UpdateMonsterList rebinds
 * built rows after data changes. Fang index n lives in row n / 3, column n % 3.
 */
using UnityEngine;
using SLua;
using System.Linq;
using System.Collections.Generic;
using RenriRia.CS;
using UniRx;
using System;

/// <summary>
/// CustomLuaClass is the SLua attribute that marks this component for Lua binding generation, so
/// its public members can also be used from Lua scripts.
/// </summary>
[CustomLuaClass]
public class FangMenuManager : MonoBehaviour
{
    //サブメニュー参照メソッド用
    public FangDetailManager _detailManager;
    public FangMergeManager _mergeManager;
    public FangSellModeManager _sellManager;

    //剣に武装しているモンスターボタン用
    public FangSwordManager fangSwordManager;

    public GameObject Bg;

    //モンスターリストのラベル
    public UILabel labelInfo;
    public UILabel labelBox;

    //Scrollview
    public UIScrollView scrollView;

    //その他
    //uIPanel優先度追加用
    public UIPanel uIPanel;

    /// <summary>
    /// Twenty fixed icon slots filled by SetMonsterList, which writes at most spriteIcon.Length
    /// fang icons and blanks the remaining slots up to index 19.
    /// </summary>
    public UISprite[] spriteIcon = new UISprite[20];
    public UIButton[] buttonIcon = new UIButton[20];


    //lineに配置した_monsterButtonManagerとモンスターの対応付
    private FangMenuMonsterButtonManager[] _monsterButtonManager = new FangMenuMonsterButtonManager[600];

    /// <summary>
    /// Parallel per-row arrays indexed by row number: _monsterButtonMarker holds the positioned
    /// placeholder, _monsterButtonObject the pooled button row parented under it, and
    /// _monsterButtonManager that row's component. Six hundred rows cover up to 1800 fangs; a null
    /// entry means the row is not built yet, and the grid passes skip it.
    /// </summary>
    private GameObject[] _monsterButtonMarker = new GameObject[600];
    private GameObject[] _monsterButtonObject = new GameObject[600];

    //モンスターのステータス
    [HideInInspector]
    [SerializeField]
    public List<GameObject> abilityInfoObjects = new List<GameObject>();

    //Fangの番号
    private int[] feedsNo = new int[5];
    public UISprite[] spriteModeButton = new UISprite[5];

    /// <summary>
    /// Fang chosen as base in armament merge and add-ability modes; -1 means none.
    /// SetAddAbilityMode resets it to -1, and the base mark is only drawn when it is above -1.
    /// </summary>
    public long WeaponAbilityBaseFangId = -1;
    /// <summary>
    /// Armament merge selection slots, where an id of 0 or below is an empty slot.
    /// SetArmamentMergeMode replaces the list from the caller's array, and AddArmamentMergeList
    /// fills and clears slots in place without changing its length.
    /// </summary>
    public List<long> SelectedFangList = new List<long>();
    /// <summary>
    /// Number of grid slots; the loops cover monsterBox / 3 rows, so a remainder of one or two
    /// slots gets no row. The 100 only holds until Initialize recomputes it.
    /// </summary>
    private int monsterBox = 100;

    /// <summary>
    /// Starts in EQUIP, so rows built before any mode setter runs get the equip cost and busy marks
    /// in create_fang.
    /// </summary>
    private Mode currentMode = Mode.EQUIP;

    /// <summary>
    /// currentFangPanelMenu is the menu last accepted by IsSameFangPanelMenu; OnDisable and
    /// SetTopMenuMode reset it to None so the next menu choice is not treated as a repeat.
    /// </summary>
    private FangPanelMenu currentFangPanelMenu = FangPanelMenu.None;
    private FangPanelMenu previousFangPanelMenu = FangPanelMenu.None;

    /// <summary>
    /// Scale applied to each row marker and to the 170-unit row spacing; at 1.0 row 4 sits at y =
    /// -680 in the scroll view.
    /// </summary>
    private float grid_scale = 1.0f;

    public GameObject panelSell, panelMergeMulti, panelFangOver;
    public GameObject panelEquip, panelMerge;
    public GameObject panelTopMenu;
    public GameObject panelDetail;
    public GameObject scrollBar;
    public GameObject menuPanel;
    public GameObject numberWidget;
    public GameObject abilityInfoObj;
    public UILabel abilityNameLabel;
    public UILabel abilityDescLabel;
    public UILabel successRateLabel;
    public PoolBehavior MonsterButtonBase;

    public FangSortButtonManager sortButtonManager;

    public UILabel HeaderTxt;
    public UILabel HeaderShadowTxt;

    /// <summary>
    /// Callback for EQUIP_PVP: OpenDetail passes the tapped fang and OnBackButton passes null, and
    /// both then pop the window frame.
    /// </summary>
    public System.Action<MonsterFang> onFangSelected;

    /// <summary>
    /// onClose runs after the frame is popped when backing out of armament merge or add-ability.
    /// onClickFang and onClickFangWithInfo report picks in those modes, the latter when the ability
    /// info has no ability or an invalid kind.
    /// </summary>
    public System.Action onClose;
    public System.Action<MonsterFang> onClickFang;
    public System.Action<Armament.AppendAbilityInfo> onClickFangWithInfo;
    /// <summary>
    /// Armament whose abilities feed the success rate and the ability-up marks;
    /// SetArmamentMergeMode also copies it into SortOption.target_arm.
    /// </summary>
    public Armament mergeBaseArm;
    /// <summary>
    /// Selection count for armament merge, set by SetArmamentMergeMode. UpdateAbilityUpMonster
    /// draws marks only when it is exactly 5, and AddArmamentMergeList compares it with the list
    /// length to choose the cancel sound.
    /// </summary>
    private int multiSelectNum = 5;
    public GameObject EquipIcon;
    public GameObject MergeIcon;
    public GameObject ListBreakIcon;
    public GameObject SellIcon;
    public GameObject HeaderTxtContainer;
    public UILabel FangCountTxt;
    public GameObject FooterButtonContainer;

    /// <summary>
    /// Set by updateMode to whether the mode being left was merge base or merge feed with limit
    /// break on.
    /// </summary>
    private bool isPreviousLimitBreak = false;
    /// <summary>
    /// Guards the list passes: before Initialize most of them return early, UpdateMonsterList
    /// throws unless forced, and SetUpEquipMode throws.
    /// </summary>
    private bool doneInit = false;

    /// <summary>
    /// True once CreateFangList has walked every built row without a gap; OnDisable clears it so
    /// the next OnEnable checks for missing rows again.
    /// </summary>
    private bool is_make_complete = false;

    private MonsterFang[] pvpEquipedFangs;

    /// <summary>
    /// Last availability filter applied to the feed list. create_fang reapplies it to rows built
    /// later in the feed-mode branch that skips the regular limit-break marks, and
    /// UpdateMonsterList clears it before recomputing it from the flags.
    /// </summary>
    private Predicate<MonsterFang> filter_callback;

    /// <summary>
    /// limit_cost is the cost ceiling handed to each button in EQUIP mode, read from the current
    /// equip set's manager; the other mode setters reset it to 0.
    /// </summary>
    public int limit_cost = 0, is_limit_break = 0, detail_scene = 0;
    /// <summary>
    /// Fang id from the detail view, set by SetDetailUID and used as the preset base or sell target
    /// by the selected-entry setters and the change-jewel flow.
    /// </summary>
    private long detail_monster_id = 0;
    /// <summary>
    /// Index of the last row marker created; CreateFangList walks rows 0 through makedLineNo, and
    /// ExpandMonsterButtons checks the slot just past it.
    /// </summary>
    private int makedLineNo = 0;

    /// <summary>
    /// Merge sub-mode flags. IsLimitBreakMerge picks the limit-break list, icon and sort key;
    /// IsCustomSoul and IsChangeJewel narrow the feed list by the LimitBreakItem filter;
    /// IsKyokugenBreak makes a nonzero target feed slot accept only one card id.
    /// </summary>
    public bool IsLimitBreakMerge = false;
    public bool IsCustomSoul = false, IsChangeJewel = false;
    public bool IsKyokugenBreak = false;
    public bool IsKyokugenBreakAnime = false;
    /// <summary>
    /// Jewel slot passed to _mergeManager.DecideChangeEquipedJewel in change-jewel mode and when
    /// backing out of it.
    /// </summary>
    public int ChangeJewelNo = 0;

    public GameObject limitBreakModeButtons;

    public GameObject MonsterDataDummy;

    public GameObject MonsterDataMarker;

    /// <summary>
    /// UI modes of the list. The member names also form the sort-option keys through GetSortMode,
    /// so renaming a member changes which stored sort option is read.
    /// </summary>
    private enum Mode
    {
        MENU,
        FANG_DETAIL,
        MERGE_BASE,
        MERGE_FEED,
        MERGE_FEED_MULTI,
        SELL,
        EQUIP,
        EQUIP_PVP,
        ARMAMENT_MERGE,
        ADD_ABILITY
    }

    /// <summary>
    /// Runs once per instance; later calls return at once, which lets SetArmamentMergeMode call it
    /// unconditionally.
    /// </summary>
    public void Initialize()
    {
        if (doneInit)
        {
            return;
        }

        for (int i = 0; i < feedsNo.Length; ++i)
        {
            feedsNo[i] = -1;
        }

        var ud = Singleton<UserData>.Instance;
        // Sizes the grid from the current fang count. With 300 fangs, a multiple of three, the
        // grid gets exactly 300 slots, i.e. 100 rows; otherwise the count is padded by an amount
        // derived from MonsterBoxMax % 3.
        if (ud.Fangs.Count % 3 == 0)
        {
            monsterBox = ud.Fangs.Count;
        }
        else
        {
            monsterBox = ud.Fangs.Count + 5 - ud.MonsterBoxMax % 3;
        }

        // Set here, before the first list pass, because those passes return early or throw while
        // it is false and OnEnable builds no rows until it is true.
        doneInit = true;

        updateBoxNumber();

        scrollView.ResetPosition();

        //重複イベント対策
        sortButtonManager.OnUpdatedSort -= UpdateUI;
        sortButtonManager.OnUpdatedSort += UpdateUI;
    }

    /// <summary>
    /// Creates a marker for every missing row up to monsterBox / 3 at y = -170 * grid_scale * row
    /// under the scroll view, then gives the markers button rows. Existing markers are kept, so a
    /// second call only adds rows; at scale 1, ten rows span y = 0 down to y = -1530.
    /// </summary>
    private void makeMonsterFangList()
    {
        for (int line_no = 0; line_no < monsterBox / 3; line_no++)
        {
            if (_monsterButtonMarker[line_no] == null)
            {
                var pos = new Vector3(0, -170 * grid_scale * line_no, 0);
                //モンスターマーカーを作成
                var monsterBoxMarker = (GameObject)Instantiate(MonsterDataMarker, pos, Quaternion.identity);
                monsterBoxMarker.transform.parent = scrollView.transform;
                // Instantiate places the marker in world space; after parenting, localPosition and
                // localScale are set again so the offset is measured from the scroll view.
                monsterBoxMarker.transform.localPosition = pos;
                monsterBoxMarker.transform.localScale = new Vector3(grid_scale, grid_scale, 1);
                _monsterButtonMarker[line_no] = monsterBoxMarker;
                makedLineNo = line_no;
            }
        }
        CreateFangList();
    }

    /// <summary>
    /// Gives each built marker a button row, stopping at the first gap in the markers;
    /// is_make_complete is set only when the walk reaches makedLineNo without a gap.
    /// </summary>
    private void CreateFangList()
    {
        for (int line_no = 0; line_no <= makedLineNo; line_no++)
        {
            if (_monsterButtonMarker[line_no] == null)
            {
                return;
            }

            if (_monsterButtonObject[line_no] == null)
            {
                create_fang(_monsterButtonMarker[line_no].gameObject, line_no);
            }
        }
        is_make_complete = true;
    }

    /// <summary>
    /// Does nothing before Initialize. Otherwise builds any rows still missing and refits the
    /// scroll view's BoxCollider through NGUITools so drag input matches the current content.
    /// </summary>
    void OnEnable()
    {
        if (doneInit == false)
        {
            return;
        }
        if (is_make_complete == false)
        {
            makeMonsterFangList();
        }
        NGUITools.UpdateWidgetCollider(scrollView.GetComponent<BoxCollider>(), false);
    }

    /// <summary>
    /// Leaving the menu marks the rows for a rebuild check, forgets the last panel menu so the next
    /// choice is not ignored as a repeat, and calls UserData.CallSetEquipFangsApi.
    /// </summary>
    void OnDisable()
    {
        is_make_complete = false;
        currentFangPanelMenu = FangPanelMenu.None;
        Singleton<UserData>.Instance.CallSetEquipFangsApi();
    }

    /// <summary>
    /// Builds one row of three buttons under the marker go. The dummy path only instantiates an
    /// inactive placeholder and stores nothing; the normal path takes a row from the
    /// MonsterButtonBase pool, binds its columns to fang indices line_no * 3 + 0..2 and applies the
    /// current mode's marks.
    /// </summary>
    void create_fang(GameObject go, int line_no, bool is_dummy = false)
    {
        if (is_dummy == true)
        {
            GameObject gameObject = MonsterDataDummy;
            var instantiate_obj = Instantiate<GameObject>(gameObject);
            instantiate_obj.transform.SetParent(go.transform, false);
            instantiate_obj.transform.localPosition = Vector3.zero;
            instantiate_obj.transform.localScale = Vector3.one;

            instantiate_obj.SetActive(false);
        }
        else
        {
            _monsterButtonObject[line_no] = MonsterButtonBase.Create();
            _monsterButtonObject[line_no].transform.SetParent(go.transform, false);
            _monsterButtonObject[line_no].transform.localPosition = Vector3.zero;
            _monsterButtonObject[line_no].transform.localScale = Vector3.one;
            _monsterButtonObject[line_no].SetActive(true);
            _monsterButtonManager[line_no] = _monsterButtonObject[line_no].GetComponent<FangMenuMonsterButtonManager>();
            // Inside this loop the whole-grid passes (equipped, cost, limit-break, filter) run
            // once per column, each covering every built row, including this one now that its
            // manager is stored.
            for (int j = 0; j < 3; j++)
            {
                _monsterButtonManager[line_no].Setup(this);
                _monsterButtonManager[line_no].SetMonster(j, line_no * 3 + j);
                _monsterButtonManager[line_no].SetEnable(j);

                // Protect marks are applied in feed, multi-feed, sell, armament merge and
                // add-ability modes, the same set UpdateMonsterList uses.
                if (currentMode == Mode.MERGE_FEED || currentMode == Mode.MERGE_FEED_MULTI
                    || currentMode == Mode.SELL
                    || currentMode == Mode.ARMAMENT_MERGE || currentMode == Mode.ADD_ABILITY)
                {
                    _monsterButtonManager[line_no].SetProtect(j);
                }

                if (currentMode == Mode.EQUIP_PVP)
                {
                    _monsterButtonManager[line_no].SetAttribute(j);
                }

                // A column past the fang count deactivates the row object, while a filtered fang
                // hides only its own button; the row's final visibility is settled after the loop
                // from the buttons' states.
                int button_no = line_no * 3 + j;
                if (button_no < Singleton<UserData>.Instance.Fangs.Count)
                {
                    if (Singleton<UserData>.Instance.Fangs[button_no].Filtered)
                    {
                        _monsterButtonManager[line_no].monsterButton[j].gameObject.SetActive(false);
                    }
                }
                else
                {
                    _monsterButtonObject[line_no].SetActive(false);
                }

                // The switch reapplies the current mode's marks on the new row, following the same
                // mode split as UpdateUI.
                UpdateEquippedMonster(true);
                switch (currentMode)
                {
                    case Mode.EQUIP:
                        UpdateMonsterListCostCheck(limit_cost);
                        UpdateCurrentEquippedMonster();
                        break;
                    case Mode.MERGE_BASE:
                        UpdateEquippedMonster(true);
                        if (IsLimitBreakMerge == true)
                        {
                            UpdateLimitBreakAvailableMonster();
                        }
                        else
                        {
                            UpdateLimitBreakItemMonster();
                        }
                        break;
                    case Mode.MERGE_FEED:
                        UpdateEquippedMonster(false);
                        _mergeManager.SetNowFeedMark(false);
                        // Regular limit-break feed marks apply only when neither custom soul nor
                        // change jewel is on and either the target feed slot is 0 or kyokugen
                        // break is off; otherwise the stored filter_callback, if any, narrows the
                        // list.
                        if (IsCustomSoul == false && IsChangeJewel == false
                            && (_mergeManager.targetFeedsNo == 0 || IsKyokugenBreak == false))
                        {
                            UpdateLimitBreakItemMonster();
                            if (IsLimitBreakMerge == true)
                            {
                                UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                            }
                            UpdateEquippedMonster(false);
                        }
                        else if (filter_callback != null)
                        {
                            AvailableFilter(filter_callback);
                        }
                        break;
                    case Mode.MERGE_FEED_MULTI:
                        UpdateEquippedMonster(false);
                        _mergeManager.SetNowFeedMark(true);
                        if (IsCustomSoul == false && IsChangeJewel == false)
                        {
                            UpdateLimitBreakItemMonster();
                            if (IsLimitBreakMerge == true)
                            {
                                UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                            }
                            UpdateEquippedMonster(false);
                        }
                        else if (filter_callback != null)
                        {
                            AvailableFilter(filter_callback);
                        }
                        break;
                    case Mode.ARMAMENT_MERGE:
                        UpdateEquippedMonster(false);
                        UpdateAbilityUpMonster(mergeBaseArm);
                        _mergeManager.SetNowFeedMark(false);
                        // A base fang chosen earlier keeps its mark on rows built after the
                        // choice.
                        if (WeaponAbilityBaseFangId > -1)
                        {
                            _mergeManager.SetBaseFangMark(WeaponAbilityBaseFangId);
                        }
                        break;
                    case Mode.ADD_ABILITY:
                        UpdateEquippedMonster(false);
                        _mergeManager.SetNowFeedMark(false);
                        if (WeaponAbilityBaseFangId > -1)
                        {
                            _mergeManager.SetBaseFangMark(WeaponAbilityBaseFangId);
                        }
                        break;
                    case Mode.SELL:
                        UpdateEquippedMonster(false);
                        _sellManager.SetNowSellMark();
                        break;
                }
            }
            // The row stays active only while at least one of its three buttons is active, and the
            // marker follows the row's active state.
            _monsterButtonObject[line_no].SetActive(_monsterButtonManager[line_no].monsterButton.All(x => !x.gameObject.activeSelf) == false);
            _monsterButtonMarker[line_no].SetActive(_monsterButtonManager[line_no].gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Rebinds every built row to the current fang order and mode marks, growing the grid first
    /// when the fangs outnumber the slots. Throws before Initialize unless is_force is true. Rows
    /// never built are skipped, because ExpandMonsterButtons only adds markers.
    /// </summary>
    public void UpdateMonsterList(bool is_force = false)
    {
        if (is_force == false && doneInit == false)
        {
            throw new System.Exception("Don't update the list");
        }

        var ud = Singleton<UserData>.Instance;
        // Growth rule: above MonsterBoxMax the slot count rounds the fang count up to a multiple
        // of three, e.g. 301 fangs give 301 + 3 - 1 = 303 slots (101 rows); otherwise the grid
        // grows to MonsterBoxMax.
        if (ud.Fangs.Count > monsterBox)
        {
            if (ud.Fangs.Count > ud.MonsterBoxMax)
            {
                if (ud.Fangs.Count % 3 == 0)
                {
                    monsterBox = ud.Fangs.Count;
                }
                else
                {
                    monsterBox = ud.Fangs.Count + 3 - ud.Fangs.Count % 3;
                }
            }
            else
            {
                monsterBox = ud.MonsterBoxMax;
            }
            ExpandMonsterButtons();
        }

        for (int line_no = 0; line_no < monsterBox / 3; line_no++)
        {
            if (_monsterButtonManager[line_no] != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    _monsterButtonManager[line_no].SetMonster(i, line_no * 3 + i);
                    _monsterButtonManager[line_no].SetEnable(i);
                    if (currentMode == Mode.MERGE_FEED || currentMode == Mode.MERGE_FEED_MULTI
                        || currentMode == Mode.SELL
                        || currentMode == Mode.ARMAMENT_MERGE || currentMode == Mode.ADD_ABILITY)
                    {
                        _monsterButtonManager[line_no].SetProtect(i);
                    }

                    if (currentMode == Mode.EQUIP_PVP)
                    {
                        _monsterButtonManager[line_no].SetAttribute(i);
                    }

                    int button_no = line_no * 3 + i;
                    if (button_no < Singleton<UserData>.Instance.Fangs.Count)
                    {
                        if (Singleton<UserData>.Instance.Fangs[button_no].Filtered)
                        {
                            _monsterButtonManager[line_no].monsterButton[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // The manager's game object is the same object as _monsterButtonObject for
                        // this row, since the manager was fetched from it with GetComponent.
                        _monsterButtonManager[line_no].gameObject.SetActive(false);
                    }
                }
                _monsterButtonObject[line_no].SetActive(_monsterButtonManager[line_no].monsterButton.All(x => !x.gameObject.activeSelf) == false);
                _monsterButtonMarker[line_no].SetActive(_monsterButtonManager[line_no].gameObject.activeSelf);
            }
        }

        // The filter is rebuilt from the flags on every refresh: cleared, then set for custom soul
        // with limit break or for change jewel, and applied at once to the rebound buttons; both
        // branches test LimitBreakItem == 2.
        filter_callback = null;
        if (IsLimitBreakMerge && IsCustomSoul)
        {
            AvailableFilter((fang) =>
            {
                return fang.LimitBreakItem == 2; // 限界突破
            });

            filter_callback = (fang) =>
            {
                return fang.LimitBreakItem == 2;
            };
        }

        if (IsChangeJewel)
        {
            AvailableFilter((fang) =>
            {
                return fang.LimitBreakItem == 2;
            });

            filter_callback = (fang) =>
            {
                return fang.LimitBreakItem == 2;
            };
        }


        updateBoxNumber();
        UpdateScrollView();
    }

    /// <summary>
    /// Writes count and maximum into labelBox through the FANG_BOX_REST_AND_MAX string. The [c] and
    /// [/c] markup spans both arguments, so the color tag sits before the count and the closing tag
    /// after the maximum.
    /// </summary>
    private void updateBoxNumber()
    {
        // もんすた持ってる数が上限値を超えていたら赤く表示
        var fangNum = Singleton<UserData>.Instance.Fangs.Count;
        string colorStart = "";
        if (fangNum > Singleton<UserData>.Instance.MonsterBoxMax)
        {
            colorStart = "[FF0000]";
        }
        labelBox.text = StringManager.T("System:FANG_BOX_REST_AND_MAX",
            "[c]" + colorStart + fangNum, Singleton<UserData>.Instance.MonsterBoxMax + "[/c]");
    }

    /// <summary>
    /// Skips the reset in MENU mode; ResetMonsterListScrollPointForce resets in every mode.
    /// </summary>
    public void ResetMonsterListScrollPoint()
    {
        if (currentMode != Mode.MENU)
        {
            scrollView.ResetPosition();
        }
    }

    public void ResetMonsterListScrollPointForce()
    {
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Adds markers only; their button rows are created by CreateFangList the next time
    /// makeMonsterFangList runs.
    /// </summary>
    public void ExpandMonsterButtons()
    {
        // A marker sitting just past the last created row is destroyed before missing rows are
        // laid out again from index 0.
        if (_monsterButtonMarker[makedLineNo + 1] != null)
        {
            Destroy(_monsterButtonMarker[makedLineNo + 1]);
            _monsterButtonMarker[makedLineNo + 1] = null;
        }

        // Rows here use monsterBox / 3 and 170-unit spacing, the same layout as
        // makeMonsterFangList.
        for (int i = 0; i < monsterBox / 3; i++)
        {
            if (_monsterButtonMarker[i] == null)
            {
                var pos = new Vector3(0, -170 * grid_scale * i, 0);
                //モンスターマーカーを作成
                var monsterBoxMarker = (GameObject)Instantiate(MonsterDataMarker, pos, Quaternion.identity);
                monsterBoxMarker.transform.parent = scrollView.transform;
                monsterBoxMarker.transform.localPosition = pos;
                monsterBoxMarker.transform.localScale = new Vector3(grid_scale, grid_scale, 1);
                _monsterButtonMarker[i] = monsterBoxMarker;
                makedLineNo = i;
            }
        }
    }

    /// <summary>
    /// Restores the top menu and header unless in armament merge or add-ability, which keep them
    /// hidden, then reloads the stored sort option for the current mode.
    /// </summary>
    public void OpenPreviousMode()
    {
        if (currentMode != Mode.ARMAMENT_MERGE && currentMode != Mode.ADD_ABILITY)
        {
            panelTopMenu.gameObject.SetActive(true);
            HeaderTxtContainer.SetActive(true);
        }
        UpdateFangListInSortOrder();
    }

    /// <summary>
    /// Sprite names are "icon_l_" plus the card id, and null fangs keep their previous sprite. With
    /// 20 or more fangs the blanking loop does not run.
    /// </summary>
    public void SetMonsterList()
    {
        var fangNum = Singleton<UserData>.Instance.Fangs.Count;
        for (int i = 0; i < fangNum && i < spriteIcon.Length; i++)
        {
            var fang = Singleton<UserData>.Instance.Fangs[i];
            if (fang == null)
            {
                continue;
            }

            spriteIcon[i].spriteName = "icon_l_" + fang.CardId;
            spriteIcon[i].MakePixelPerfect();
        }
        for (int i = fangNum; i < 20; i++)
        {
            spriteIcon[i].spriteName = "icon_l_blank";
            spriteIcon[i].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Converts the fang id to its grid index and marks that button as base, e.g. index 10 is row
    /// 3, column 1; is_arm tells the row the mark is for an armament mode. Rows not built yet are
    /// skipped.
    /// </summary>
    public void SetBaseMonster(long target_id)
    {
        var is_arm = currentMode == Mode.ADD_ABILITY || currentMode == Mode.ARMAMENT_MERGE;
        var idx = Singleton<UserData>.Instance.FindFangIndexById(target_id);
        if (_monsterButtonManager[idx / 3] != null)
        {
            _monsterButtonManager[idx / 3].SetBaseMonster(idx % 3, is_arm);
        }
    }

    /// <summary>
    /// Handler for sortButtonManager.OnUpdatedSort: stores the option under the current mode's key
    /// and re-sorts UserData.Fangs, then rebinds the rows, since grid positions now map to other
    /// fangs, and reapplies the mode's marks.
    /// </summary>
    void UpdateUI(SortOption opt)
    {
        Singleton<UserData>.Instance.SetSortOption(this.GetSortMode(), opt);
        Singleton<UserData>.Instance.Sort(this.GetSortMode());
        switch (currentMode)
        {
            case Mode.EQUIP:
                // The equip manager of the current set supplies the cost ceiling after the rebind,
                // and the busy marks follow it.
                var equip_manager = fangSwordManager._equipManagers[Singleton<UserData>.Instance.CurrentEquipFangSet];
                UpdateMonsterList();
                limit_cost = equip_manager.GetCurrentLimitCost();
                UpdateMonsterListCostCheck(limit_cost);
                UpdateCurrentEquippedMonster();
                break;
            case Mode.MERGE_BASE:
                // MERGE_BASE and ADD_ABILITY force the rebind, so it does not throw before
                // Initialize in those modes.
                UpdateMonsterList(true);
                UpdateEquippedMonster(true);
                if (IsLimitBreakMerge == true)
                {
                    UpdateLimitBreakAvailableMonster();
                }
                else
                {
                    UpdateLimitBreakItemMonster();
                }
                break;
            case Mode.MERGE_FEED:
                UpdateMonsterList();
                UpdateEquippedMonster(false);
                _mergeManager.SetNowFeedMark(true);
                // In kyokugen break mode, target slot 0 returns to the normal feed mode, while
                // another slot restricts the list to that slot's card id when the id is above 0.
                if (IsKyokugenBreak == true)
                {
                    if (_mergeManager.targetFeedsNo == 0)
                    {
                        SetMergeFeedsMode();
                    }
                    else
                    {
                        var mergeFangId = _mergeManager.SozaiKyokuTotsuFang[_mergeManager.targetFeedsNo];
                        if (mergeFangId > 0)
                        {
                            SetMergeFeedOnlyFang(mergeFangId);
                        }
                    }
                }
                else if (IsCustomSoul == false && IsChangeJewel == false && IsLimitBreakMerge == true)
                {
                    UpdateLimitBreakItemMonster();
                    UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                }
                break;
            case Mode.MERGE_FEED_MULTI:
                UpdateMonsterList();
                UpdateEquippedMonster(false);
                _mergeManager.SetNowFeedMark(true);
                if (IsCustomSoul == false && IsChangeJewel == false)
                {
                    UpdateLimitBreakItemMonster();
                    if (IsLimitBreakMerge == true)
                    {
                        UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                    }
                }
                break;
            case Mode.ARMAMENT_MERGE:
                UpdateMonsterList();
                UpdateEquippedMonster(false);
                UpdateAbilityUpMonster(mergeBaseArm);
                // Marks are numbered by list position i, gaps included, unlike
                // AddArmamentMergeList, which numbers only filled slots.
                for (int i = 0; i < SelectedFangList.Count; i++)
                {
                    var fangId = SelectedFangList[i];
                    if (fangId <= 0) continue;
                    SetSelectedMonsterMark(i, fangId);
                }

                if (WeaponAbilityBaseFangId > -1)
                {
                    _mergeManager.SetBaseFangMark(WeaponAbilityBaseFangId);
                }
                break;
            case Mode.ADD_ABILITY:
                UpdateMonsterList(true);
                UpdateEquippedMonster(false);
                _mergeManager.SetNowFeedMark(true);
                break;
            case Mode.SELL:
                UpdateMonsterList();
                UpdateEquippedMonster(false);
                _sellManager.SetNowSellMark();
                break;
        }
    }

    /// <summary>
    /// Right click opens the detail view in every mode.
    /// </summary>
    public void FangRightClicked(int button_no, long uid)
    {
        _detailManager.Open(Singleton<UserData>.Instance.FindFangById(uid));
    }

    /// <summary>
    /// Left click acts according to the current mode through OpenDetail.
    /// </summary>
    public void FangLeftClicked(int button_no, long uid)
    {
        OpenDetail(button_no, uid);
    }

    /// <summary>
    /// Applies a tap on the fang at grid index button_no with id uid according to currentMode, then
    /// reloads the sort option for the mode.
    /// </summary>
    public void OpenDetail(int button_no, long uid)
    {
        switch (currentMode)
        {
            // Base choice: the merge manager takes the fang, the button gets the base mark, the
            // feed panel restarts at slot 0 and the button's enabled state is refreshed.
            case Mode.MERGE_BASE:
                SoundManager.PlaySE("button_on");
                _mergeManager.DecideBaseMonsterByUID(uid);
                SetBaseMonster(uid);
                _mergeManager.UpdateFeedsPanel(0);
                if (_monsterButtonManager[button_no / 3] != null)
                {
                    _monsterButtonManager[button_no / 3].SetEnable(button_no % 3);
                }
                break;
            case Mode.MERGE_FEED:
                IsCustomSoul = false;
                SoundManager.PlaySE("button_on");
                _mergeManager.AddFeedsFang(uid);
                break;
            case Mode.MERGE_FEED_MULTI:
                SoundManager.PlaySE("systemCursor");
                _mergeManager.DecideFeedMonsterByUID(uid);
                break;
            case Mode.ARMAMENT_MERGE:
                SoundManager.PlaySE("systemCursor");
                // Toggles the fang in SelectedFangList by its id in UserData.Fangs. With a base
                // set, the rate is recomputed from the base followed by the selections, e.g.
                // TotalProbability 0.456 shows as 46.
                AddArmamentMergeList(Singleton<UserData>.Instance.Fangs[button_no].Id);
                if (WeaponAbilityBaseFangId > -1)
                {
                    _mergeManager.SetBaseFangMark(WeaponAbilityBaseFangId);
                    var fangs = SelectedFangList.Select(fid => Singleton<UserData>.Instance.FindFangById(fid)).ToList();
                    fangs.Insert(0, Singleton<UserData>.Instance.FindFangById(WeaponAbilityBaseFangId));
                    var info = Armament.GetAppendAbilityInfo(mergeBaseArm, fangs.AsEnumerable());
                    successRateLabel.text = "" + Mathf.RoundToInt(info.TotalProbability * 100);
                }
                if (onClickFang != null)
                {
                    onClickFang(Singleton<UserData>.Instance.FindFangById(Singleton<UserData>.Instance.Fangs[button_no].Id));
                }
                break;
            case Mode.ADD_ABILITY:
                SoundManager.PlaySE("systemCursor");
                WeaponAbilityBaseFangId = uid;
                var fang = Singleton<UserData>.Instance.FindFangById(uid);
                // The tapped fang becomes the base and is evaluated alone. Without an ability, or
                // with an invalid kind, the info goes to onClickFangWithInfo; otherwise the labels
                // show its name, level-1 description and rate, and onClickFang receives the fang.
                var info2 = Armament.GetAppendAbilityInfo(mergeBaseArm, new[] { fang }.AsEnumerable());
                abilityInfoObj.SetActive(true);
                if (info2.Ability == null)
                {
                    onClickFangWithInfo(info2);
                }
                else
                {
                    abilityNameLabel.text = info2.Ability.Name;
                    abilityDescLabel.text = String.Format(info2.Ability.Desc, info2.Ability.NumOfLevel(1));
                    successRateLabel.text = "" + Mathf.RoundToInt(info2.TotalProbability * 100);

                    _mergeManager.SetBaseFangMark(uid);

                    if (info2.InvalidKind)
                    {
                        onClickFangWithInfo(info2);
                    }
                    else
                    {
                        onClickFang(fang);
                    }
                }
                break;
            case Mode.SELL:
                _sellManager.AddSellMonster(uid);
                break;
            case Mode.EQUIP:
                if (panelEquip.GetComponent<PanelBeltDialog>().IsMode(PanelBeltDialog.SHOW_MODE.MonsterSword))
                {
                    // 武装ボタンが押された場合はリストから武装する
                    panelEquip.GetComponent<PanelBeltDialog>().Show(PanelBeltDialog.SHOW_MODE.MonsterSword_EquipMode);
                    // The fang goes into the current equip set, then the cost ceiling, the rebind,
                    // the busy marks and the sword manager's set display are refreshed from the
                    // new set contents.
                    var equip_manager = fangSwordManager._equipManagers[Singleton<UserData>.Instance.CurrentEquipFangSet];
                    equip_manager.DecideEquipMonsterByUID(uid);
                    limit_cost = equip_manager.GetCurrentLimitCost();
                    UpdateMonsterList();
                    UpdateMonsterListCostCheck(limit_cost);
                    UpdateCurrentEquippedMonster();
                    fangSwordManager.UpdateFangSet();
                }
                break;
            case Mode.EQUIP_PVP:
                if (onFangSelected != null)
                {
                    onFangSelected(Singleton<UserData>.Instance.FindFangById(uid));
                }
                // The PvP pick closes the frame right after reporting the fang.
                WindowManager.PopFrame();
                break;
        }
        // Runs after every mode branch, including SELL and EQUIP_PVP.
        UpdateFangListInSortOrder();
    }

    /// <summary>
    /// Ends multi-feed selection: panels are cleared, the mode returns to MERGE_BASE and the merge
    /// manager reopens its panel.
    /// </summary>
    public void DecideFeedsMulti()
    {
        //スライドパネルを閉じる
        ClearPanel();
        updateMode(Mode.MERGE_BASE);
        _mergeManager.OpenPanel();
        return;
    }

    /// <summary>
    /// Records whether the mode being left was a limit-break merge, stores the new mode and
    /// enlarges the matching tab icon to 1.2. Setters that assign currentMode directly (multi-feed,
    /// armament merge, add-ability, the selected feed entry) leave the icons and
    /// isPreviousLimitBreak unchanged.
    /// </summary>
    void updateMode(Mode mode)
    {
        isPreviousLimitBreak = (currentMode == Mode.MERGE_BASE || currentMode == Mode.MERGE_FEED) && (IsLimitBreakMerge);
        currentMode = mode;

        var bigScale = new Vector3(1.2f, 1.2f, 1f);
        var normalScale = new Vector3(1f, 1f, 1f);

        EquipIcon.transform.localScale = (mode == Mode.EQUIP) ? bigScale : normalScale;
        var isMergeMode = (mode == Mode.MERGE_BASE || mode == Mode.MERGE_FEED);
        // Merge and limit-break share the merge modes, so IsLimitBreakMerge decides which icon is
        // enlarged and must be set before this call, as the merge setters do.
        MergeIcon.transform.localScale = (isMergeMode && !IsLimitBreakMerge) ? bigScale : normalScale;
        ListBreakIcon.transform.localScale = (isMergeMode && IsLimitBreakMerge) ? bigScale : normalScale;
        SellIcon.transform.localScale = (mode == Mode.SELL) ? bigScale : normalScale;
    }

    /// <summary>
    /// Back to the menu: mode MENU, panel menu and cost reset, sub panels cleared, change-jewel and
    /// limit-break flags off, top menu shown.
    /// </summary>
    public void SetTopMenuMode()
    {
        updateMode(Mode.MENU);
        currentFangPanelMenu = FangPanelMenu.None;
        limit_cost = 0;
        ClearPanel();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        IsChangeJewel = false;
        IsLimitBreakMerge = false;
        panelTopMenu.SetActive(true);
    }

    /// <summary>
    /// Plain list in MERGE_BASE mode with equipped fangs given the equip mark instead of busy;
    /// noSound suppresses the click sound.
    /// </summary>
    public void SetListMode(bool noSound = false)
    {
        updateMode(Mode.MERGE_BASE);
        if (noSound == false)
        {
            SoundManager.PlaySE("button_on");
        }
        limit_cost = 0;
        ClearPanel();
        UpdateMonsterList();
        UpdateEquippedMonster(true);
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
    }

    /// <summary>
    /// Ignored while change jewel is on. Otherwise shows the limit-break or normal merge list and
    /// header, resets the merge manager and opens panelMerge; IsLimitBreakMerge must be set
    /// beforehand, since updateMode, the marks and the sort key read it.
    /// </summary>
    public void SetMergeBaseMode()
    {
        if (IsChangeJewel)
        {
            return;
        }

        updateMode(Mode.MERGE_BASE);
        limit_cost = 0;
        ClearPanel();
        if (IsLimitBreakMerge)
        {
            UpdateLimitBreakAvailableMonster();
            HeaderTxt.text = StringManager.T("System:FANG_LIMITBREAK_MERGE");
            HeaderShadowTxt.text = StringManager.T("System:FANG_LIMITBREAK_MERGE");
        }
        else
        {
            UpdateLimitBreakItemMonster();
            HeaderTxt.text = StringManager.T("System:FANG_MERGE");
            HeaderShadowTxt.text = StringManager.T("System:FANG_MERGE");

        }
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        _mergeManager.Reset();
        UpdateFangListInSortOrder();
        panelMerge.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refresh after unequipping: rebind, reapply the stored cost ceiling and mark the current set
    /// as busy.
    /// </summary>
    public void UpdateListForUnEquip()
    {
        UpdateMonsterList();
        UpdateMonsterListCostCheck(limit_cost);
        UpdateCurrentEquippedMonster();
    }

    /// <summary>
    /// Ignored when already in normal merge base or when Synthesis is already the panel menu.
    /// IsSameFangPanelMenu records the new menu as it checks, so it runs only after the mode check
    /// has passed.
    /// </summary>
    public void SetMergeBaseModePowerUp()
    {
        if (currentMode == Mode.MERGE_BASE && IsLimitBreakMerge == false)
        {
            return;
        }

        if (IsSameFangPanelMenu(FangPanelMenu.Synthesis))
        {
            return;
        }

        IsLimitBreakMerge = false;
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeBaseMode();
    }

    /// <summary>
    /// Limit-break counterpart of SetMergeBaseModePowerUp, guarded by the Merge panel menu.
    /// </summary>
    public void SetMergeBaseModeLimitBreak()
    {
        if (currentMode == Mode.MERGE_BASE && IsLimitBreakMerge == true)
        {
            return;
        }

        if (IsSameFangPanelMenu(FangPanelMenu.Merge))
        {
            return;
        }

        IsLimitBreakMerge = true;
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeBaseMode();
    }

    /// <summary>
    /// The flags are set before SetMergeFeedsMode so its limit-break marks are skipped; then only
    /// fangs with LimitBreakItem == 2 stay enabled, and the same test is stored for rows built
    /// later.
    /// </summary>
    public void SetMergeFeedCustomSoulMode()
    {
        IsCustomSoul = true;
        IsChangeJewel = false;
        SetMergeFeedsMode();

        AvailableFilter((fang) =>
        {
            return fang.LimitBreakItem == 2; // 限界突破
        });

        filter_callback = (fang) =>
        {
            return fang.LimitBreakItem == 2;
        };
    }

    /// <summary>
    /// Restricts the feed choice to one card id at or above the level read from the
    /// LimitBreakMergeLevel configuration key, with 60 as the second argument; UpdateUI uses it for
    /// a nonzero kyokugen target slot.
    /// </summary>
    public void SetMergeFeedOnlyFang(int fang_id)
    {
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeFeedsMode();

        int kyokugenLevel = Configure.GetInt("LimitBreakMergeLevel", 60);

        AvailableFilter((fang) =>
        {
            return (fang.CardId == fang_id && fang.Level >= kyokugenLevel);
        });

        filter_callback = (fang) =>
        {
            return (fang.CardId == fang_id && fang.Level >= kyokugenLevel);
        };
    }

    /// <summary>
    /// On the first entry the detail fang becomes the automatic base and the merge manager is
    /// reset; later calls keep that base. Each call then selects the base, jewel slot
    /// ChangeJewelNo, feed slot 0 and add mode 0 before filtering to LimitBreakItem == 2.
    /// </summary>
    public void SetMergeFeedChangeJewelMode()
    {
        IsLimitBreakMerge = false;
        if (IsChangeJewel == false)
        {
            IsChangeJewel = true;
            _mergeManager.auto_base_uid = detail_monster_id;
            _mergeManager.Reset();
        }

        _mergeManager.DecideBaseMonsterByUID(_mergeManager.auto_base_uid);
        _mergeManager.DecideChangeEquipedJewel(ChangeJewelNo);
        _mergeManager.SetFeedsNo(0);
        _mergeManager.SetAddMode(0);

        IsCustomSoul = false;
        SetMergeFeedsMode();

        AvailableFilter((fang) =>
        {
            return fang.LimitBreakItem == 2; // 限界突破
        });

        filter_callback = (fang) =>
        {
            return fang.LimitBreakItem == 2;
        };
    }

    /// <summary>
    /// Enters MERGE_FEED and rebinds with busy marks; only a limit-break merge without custom soul
    /// or change jewel, and with target slot 0 or kyokugen off, also gets the feed marks for the
    /// current base.
    /// </summary>
    public void SetMergeFeedsMode()
    {
        updateMode(Mode.MERGE_FEED);
        SoundManager.PlaySE("button_on");
        UpdateMonsterList();
        UpdateEquippedMonster(false);
        MonoSingleton<HomeManager>.instance.SetBackButton(true);

        if (IsCustomSoul == false && IsChangeJewel == false)
        {
            if (_mergeManager.targetFeedsNo == 0 || IsKyokugenBreak == false)
            {
                if (IsLimitBreakMerge == true)
                {
                    UpdateLimitBreakItemMonster();
                    UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                }
            }
        }
    }

    /// <summary>
    /// Feed mode entered from the detail view, with the detail fang as base. currentMode is set
    /// after UpdateMonsterList, so that rebind applies the previous mode's protect and attribute
    /// marks.
    /// </summary>
    public void SetMergeFeedsMultiModeSelected()
    {
        SoundManager.PlaySE("button_on");
        limit_cost = 0;
        UpdateEquippedMonster(false);
        UpdateLimitBreakItemMonster();
        ClearPanel();
        UpdateMonsterList();
        currentMode = Mode.MERGE_FEED;
        _mergeManager.auto_base_uid = detail_monster_id;
        _mergeManager.DecideBaseMonsterByUID(detail_monster_id);
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
    }

    /// <summary>
    /// The automatic base is cleared to 0, and the multi panel and merge panel are shown after
    /// ClearPanel has hidden them.
    /// </summary>
    public void SetMergeFeedsMultiMode()
    {
        currentMode = Mode.MERGE_FEED_MULTI;
        ClearPanel();
        UpdateMonsterList();
        UpdateEquippedMonster(false);
        UpdateLimitBreakItemMonster();
        _mergeManager.auto_base_uid = 0;
        SoundManager.PlaySE("button_on");
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        panelMergeMulti.gameObject.SetActive(true);
        panelMerge.SetActive(true);
    }

    /// <summary>
    /// fangIds seeds the selection slots and num the selection count. ClearPanel runs before the
    /// header, footer and top menu are hidden, because ClearPanel reactivates them;
    /// makeMonsterFangList then builds missing rows with the new mode's marks.
    /// </summary>
    public void SetArmamentMergeMode(long[] fangIds, int num)
    {
        IsLimitBreakMerge = false;
        IsCustomSoul = false;
        IsChangeJewel = false;
        Initialize();
        SortOption.target_arm = mergeBaseArm;
        currentMode = Mode.ARMAMENT_MERGE;
        multiSelectNum = num;
        SelectedFangList = fangIds.ToList();
        ClearPanel();
        HeaderTxtContainer.SetActive(false);
        FooterButtonContainer.SetActive(false);
        panelTopMenu.SetActive(false);
        makeMonsterFangList();
        SoundManager.PlaySE("button_on");
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        UpdateFangListInSortOrder();
    }

    /// <summary>
    /// Reads the stored sort option for the current mode key and hands it to the sort buttons; it
    /// passes through the frame option's Param and an as-cast, so a value that is not a SortOption
    /// arrives as null.
    /// </summary>
    public void UpdateFangListInSortOrder()
    {
        var frameOption = WindowManager.GetDefaultOption();
        frameOption.Param = Singleton<UserData>.Instance.GetSortOption(this.GetSortMode());
        SortOption sortOpt = frameOption.Param as SortOption;

        sortButtonManager.Option = sortOpt;
        sortButtonManager.Refresh(sortOpt);
    }

    /// <summary>
    /// Key is the mode name plus "_LimitBreak" in the three merge modes when IsLimitBreakMerge is
    /// on, e.g. MERGE_FEED becomes "MERGE_FEED_LimitBreak" while EQUIP stays "EQUIP".
    /// </summary>
    private string GetSortMode()
    {
        var is_limit_mode = string.Empty;
        switch (currentMode)
        {
            case Mode.MERGE_BASE:
            case Mode.MERGE_FEED:
            case Mode.MERGE_FEED_MULTI:
                if (IsLimitBreakMerge)
                {
                    is_limit_mode = "_LimitBreak";
                }
                break;
        }
        return currentMode + is_limit_mode;
    }

    /// <summary>
    /// Enters add-ability with no base (-1), empty ability labels and the rate label's parent
    /// hidden; OpenDetail fills the labels once a fang is tapped. The header, footer and top menu
    /// are hidden after ClearPanel for the same reason as in SetArmamentMergeMode.
    /// </summary>
    public void SetAddAbilityMode()
    {
        currentMode = Mode.ADD_ABILITY;
        ClearPanel();
        UpdateMonsterList();
        UpdateEquippedMonster(false);
        SoundManager.PlaySE("button_on");
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        HeaderTxtContainer.SetActive(false);
        FooterButtonContainer.SetActive(false);
        panelTopMenu.SetActive(false);
        _mergeManager.Reset();
        WeaponAbilityBaseFangId = -1;
        successRateLabel.gameObject.transform.parent.gameObject.SetActive(false);
        abilityNameLabel.text = string.Empty;
        abilityDescLabel.text = string.Empty;
    }

    /// <summary>
    /// Closes the home dialog, pushes a dummy "/home" frame and then opens the ArmamentTop frame by
    /// subscribing to PushFrame's result.
    /// </summary>
    public void SetArmament()
    {
        SoundManager.PlaySE("button_on");
        MonoSingleton<HomeManager>.instance.CloseDialog();
        WindowManager.PushDummyFrame("/home");
        WindowManager.PushFrame("ArmamentTop").Subscribe();
    }

    /// <summary>
    /// SetSellMode zeroes auto_add_id, so the detail fang id is assigned afterwards to preselect
    /// it.
    /// </summary>
    public void SetSellModeSelect()
    {
        SetSellMode();
        _sellManager.auto_add_id = detail_monster_id;
    }

    /// <summary>
    /// Ignored when already selling or when Sell is already the panel menu, unless forceUpdate is
    /// true. Otherwise sets up and clears the sell manager and shows the sell panel and header.
    /// </summary>
    public void SetSellMode(bool forceUpdate = false)
    {
        if (currentMode == Mode.SELL && forceUpdate == false)
        {
            return;
        }

        if (forceUpdate == false && IsSameFangPanelMenu(FangPanelMenu.Sell))
        {
            return;
        }

        _sellManager.SetUp();

        updateMode(Mode.SELL);
        _sellManager.auto_add_id = 0;
        limit_cost = 0;
        ClearPanel();
        _sellManager.ResetData();
        HeaderTxt.text = StringManager.T("System:MONSTER_BOX_SELL_TITLE");
        HeaderShadowTxt.text = StringManager.T("System:MONSTER_BOX_SELL_TITLE");
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        panelSell.gameObject.SetActive(true);

        UpdateFangListInSortOrder();
    }

    /// <summary>
    /// panelEquip is activated even when the call then returns as a repeat. The merge flags are
    /// cleared before the initialization check, so they stay cleared if it throws; the rebind is
    /// forced and the belt dialog opens in its equip mode.
    /// </summary>
    public void SetUpEquipMode(bool forceUpdate = false)
    {
        if (panelEquip.gameObject.activeSelf == false)
        {
            panelEquip.gameObject.SetActive(true);
        }
        if (currentMode == Mode.EQUIP && forceUpdate == false)
        {
            return;
        }

        if (forceUpdate == false && IsSameFangPanelMenu(FangPanelMenu.Equip))
        {
            return;
        }

        IsLimitBreakMerge = false;
        IsCustomSoul = false;
        IsChangeJewel = false;

        if (doneInit == false)
        {
            throw new System.Exception("This is not initialized yet");
        }

        updateMode(Mode.EQUIP);
        ClearPanel();
        fangSwordManager.Initialize();
        UpdateMonsterList(true);
        UpdateFangListInSortOrder();
        HeaderTxt.text = StringManager.T("System:MONSTER_BOX_EQUIP_TITLE");
        HeaderShadowTxt.text = StringManager.T("System:MONSTER_BOX_EQUIP_TITLE");
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        panelEquip.GetComponent<PanelBeltDialog>().Show(PanelBeltDialog.SHOW_MODE.MonsterSword_EquipMode);
        panelEquip.SetActive(true);
    }

    public void PlayClickingSe()
    {
        SoundManager.PlaySE("button_on");
    }

    /// <summary>
    /// Restores the top menu, header and footer and closes the sell, multi-feed, merge and belt
    /// panels, so each setter opens only the panel it needs.
    /// </summary>
    public void ClearPanel()
    {
        if (panelTopMenu.activeSelf == false)
        {
            panelTopMenu.gameObject.SetActive(true);
        }
        if (HeaderTxtContainer.activeSelf == false)
        {
            HeaderTxtContainer.SetActive(true);
        }

        if (FooterButtonContainer.activeSelf == false)
        {
            FooterButtonContainer.SetActive(true);
        }
        panelSell.gameObject.SetActive(false);
        panelMergeMulti.gameObject.SetActive(false);
        panelMerge.gameObject.SetActive(false);
        panelEquip.GetComponent<PanelBeltDialog>().Hide();
    }

    /// <summary>
    /// Puts selection number no on the fang's button at row idx / 3, column idx % 3; rows not built
    /// yet are skipped.
    /// </summary>
    public void SetSelectedMonsterMark(int no, long uid, bool selectable = true)
    {
        var idx = Singleton<UserData>.Instance.FindFangIndexById(uid);
        if (_monsterButtonManager[idx / 3] != null)
        {
            _monsterButtonManager[idx / 3].SetSelected(idx % 3, no, selectable);
        }
    }

    public void UnsetSelectedMonsterMark(long uid)
    {
        var idx = Singleton<UserData>.Instance.FindFangIndexById(uid);
        if (_monsterButtonManager[idx / 3] != null)
        {
            _monsterButtonManager[idx / 3].UnsetSelected(idx % 3);
        }
    }

    /// <summary>
    /// Marks the three slots of the current equip set as busy, skipping empty slots and fangs not
    /// found in the list.
    /// </summary>
    public void UpdateCurrentEquippedMonster()
    {
        if (doneInit == false)
        {
            return;
        }

        var userData = Singleton<UserData>.Instance;
        for (int j = 0; j < 3; j++)
        {
            if (userData.EquipFangSets[userData.CurrentEquipFangSet][j] != null)
            {
                var arrayIndex = userData.FindFangIndexById(userData.EquipFangSets[userData.CurrentEquipFangSet][j].Id);
                if (arrayIndex > -1)
                {
                    if (_monsterButtonManager[arrayIndex / 3] != null)
                    {
                        _monsterButtonManager[arrayIndex / 3].SetBusy(arrayIndex % 3);
                    }
                }
            }
        }
        updateBoxNumber();
    }

    /// <summary>
    /// Marks each fang in use: PvP party members, where id 0 is an empty slot, the first
    /// Home.MaxFangSet equip sets and the friend party fangs. selectable picks SetEquip, otherwise
    /// SetBusy.
    /// </summary>
    public void UpdateEquippedMonster(bool selectable = false)
    {
        if (doneInit == false)
        {
            return;
        }

        // The Home.MaxFangSet configuration key gives the number of equip sets scanned, with 3 as
        // the second argument.
        var equipCnt = Configure.GetInt("Home.MaxFangSet", 3);
        var userData = Singleton<UserData>.Instance;

        foreach (var party in userData.Pvp.Parties)
        {
            foreach (var fangId in party)
            {
                if (fangId == 0)
                {
                    continue;
                }

                var arrayIndex = userData.FindFangIndexById(fangId);
                if (arrayIndex > -1)
                {
                    if (_monsterButtonManager[arrayIndex / 3] != null)
                    {
                        if (selectable)
                        {
                            _monsterButtonManager[arrayIndex / 3].SetEquip(arrayIndex % 3);
                        }
                        else
                        {
                            _monsterButtonManager[arrayIndex / 3].SetBusy(arrayIndex % 3);
                        }
                    }
                }
            }
        }

        for (int i = 0; i < equipCnt; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (userData.EquipFangSets[i][j] != null)
                {
                    var arrayIndex = userData.FindFangIndexById(userData.EquipFangSets[i][j].Id);
                    if (arrayIndex > -1)
                    {
                        if (_monsterButtonManager[arrayIndex / 3] != null)
                        {
                            // Equip set slots are reset with Initialize before the mark, while PvP
                            // and friend fangs get only the mark.
                            _monsterButtonManager[arrayIndex / 3].Initialize(arrayIndex % 3);

                            if (selectable)
                            {
                                _monsterButtonManager[arrayIndex / 3].SetEquip(arrayIndex % 3);
                            }
                            else
                            {
                                _monsterButtonManager[arrayIndex / 3].SetBusy(arrayIndex % 3);
                            }
                        }
                    }
                }
            }
        }

        foreach (var party in userData.FriendPartyFangs)
        {
            foreach (var fang in party)
            {
                if (fang == null)
                {
                    continue;
                }

                var arrayIndex = userData.FindFangIndexById(fang.Id);
                if (arrayIndex > -1)
                {
                    if (_monsterButtonManager[arrayIndex / 3] != null)
                    {
                        if (selectable)
                        {
                            _monsterButtonManager[arrayIndex / 3].SetEquip(arrayIndex % 3);
                        }
                        else
                        {
                            _monsterButtonManager[arrayIndex / 3].SetBusy(arrayIndex % 3);
                        }
                    }
                }
            }
        }

        updateBoxNumber();
    }

    /// <summary>
    /// Hands the cost ceiling to each button of every built row, adding the attribute mark in
    /// EQUIP_PVP.
    /// </summary>
    public void UpdateMonsterListCostCheck(int limit)
    {
        if (doneInit == false)
        {
            return;
        }

        for (int i = 0; i < monsterBox / 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (_monsterButtonManager[i] != null)
                {
                    _monsterButtonManager[i].SetCostLimit(j, limit);
                    if (currentMode == Mode.EQUIP_PVP)
                    {
                        _monsterButtonManager[i].SetAttribute(j);
                    }
                }
            }
        }
        updateBoxNumber();
    }


    public void SetDetailUID(long uid)
    {
        detail_monster_id = uid;
    }


    public void ClosePnaelMerge()
    {
        panelMerge.SetActive(false);
    }

    /// <summary>
    /// Draws ability-up marks against base_arm only when multiSelectNum is 5, and shows ability
    /// details too when the stored sort key is ABILITY_UP.
    /// </summary>
    public void UpdateAbilityUpMonster(Armament base_arm)
    {
        if (doneInit == false)
        {
            return;
        }

        if (multiSelectNum != 5) return;

        var is_ability_disp = Singleton<UserData>.Instance.GetSortOption(GetSortMode()).SortKey == SortKey.ABILITY_UP;
        for (int i = 0; i < monsterBox / 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (_monsterButtonManager[i] != null)
                {
                    _monsterButtonManager[i].SetAbilityUpMark(j, base_arm);
                    if (is_ability_disp)
                    {
                        _monsterButtonManager[i].ShowAbility(j, base_arm.ArmKind);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Back handling by mode. In the merge modes, while the merge manager is active in the
    /// hierarchy, back returns to merge base, or to the top menu under change jewel; otherwise it
    /// restores the merge panel. Armament modes pop the frame and call onClose, and sell returns to
    /// the top menu.
    /// </summary>
    public void OnBackButton()
    {
        switch (currentMode)
        {
            case Mode.MENU:
                MonoSingleton<HomeManager>.Instance.CloseDialog();
                break;
            case Mode.MERGE_BASE:
                if (_mergeManager.gameObject.activeInHierarchy)
                {
                    if (IsChangeJewel == false)
                    {
                        SetMergeBaseMode();
                    }
                    else
                    {
                        SetTopMenuMode();
                    }
                }
                else
                {
                    SetTopMenuMode();
                }
                break;
            case Mode.MERGE_FEED:
                if (_mergeManager.gameObject.activeInHierarchy)
                {
                    if (IsChangeJewel == false)
                    {
                        SetMergeBaseMode();
                    }
                    else
                    {
                        SetTopMenuMode();
                    }
                }
                else
                {
                    // With the merge manager inactive under change jewel, the detail fang is
                    // restored as base with its jewel slot and feed slot 0.
                    if (IsChangeJewel == true)
                    {
                        _mergeManager.auto_base_uid = detail_monster_id;
                        _mergeManager.DecideBaseMonsterByUID(detail_monster_id);
                        _mergeManager.DecideChangeEquipedJewel(ChangeJewelNo);
                        _mergeManager.SetFeedsNo(0);
                    }
                    else
                    {
                        IsCustomSoul = false;
                        _mergeManager.panelMerge.SetActive(true);
                    }
                }
                break;
            case Mode.MERGE_FEED_MULTI:
                if (_mergeManager.gameObject.activeInHierarchy)
                {
                    if (IsChangeJewel == false)
                    {
                        SetMergeBaseMode();
                    }
                    else
                    {
                        SetTopMenuMode();
                    }
                }
                else
                {
                    _mergeManager.panelMerge.SetActive(true);
                }
                break;
            case Mode.ARMAMENT_MERGE:
                WindowManager.PopFrame();
                if (onClose != null)
                {
                    onClose();
                }
                break;
            case Mode.ADD_ABILITY:
                WindowManager.PopFrame();
                if (onClose != null)
                {
                    onClose();
                }

                break;
            case Mode.SELL:
                SetTopMenuMode();
                break;
            case Mode.EQUIP:
                // With the belt dialog visible, its set is committed through UpdateFangSet before
                // returning to the top menu; otherwise the dialog handles the step back itself.
                if (panelEquip.activeInHierarchy)
                {
                    panelEquip.GetComponent<PanelBeltDialog>().UpdateFangSet();
                    SetTopMenuMode();
                }
                else
                {
                    panelEquip.GetComponent<PanelBeltDialog>().OnBackEquip();
                }
                break;
            case Mode.EQUIP_PVP:
                if (onFangSelected != null)
                {
                    onFangSelected(null);
                }
                WindowManager.PopFrame();
                break;
        }
    }

    /// <summary>
    /// Calls SetLimitBreakAvailable on each button of every built row; used for the limit-break
    /// merge base list.
    /// </summary>
    public void UpdateLimitBreakAvailableMonster()
    {
        if (doneInit == false)
        {
            return;
        }

        for (int i = 0; i < monsterBox / 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (_monsterButtonManager[i] != null)
                {
                    _monsterButtonManager[i].SetLimitBreakAvailable(j);
                }
            }
        }
    }

    /// <summary>
    /// Narrows the enabled buttons with callback: disabled buttons and empty slots are skipped, and
    /// enabled ones stay enabled only when callback returns true. It never re-enables a button that
    /// was already disabled.
    /// </summary>
    public void AvailableFilter(Predicate<MonsterFang> callback)
    {
        for (int i = 0; i < monsterBox / 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (_monsterButtonManager[i] != null)
                {
                    var button = _monsterButtonManager[i].monsterButton[j];
                    if (button.gameObject.GetComponent<UIButton>().isEnabled == false)
                    {
                        continue; // covered
                    }

                    if (button.Fang == null)
                    {
                        continue;
                    }

                    if (callback(button.Fang))
                    {
                        button.gameObject.GetComponent<UIButton>().isEnabled = true;
                    }
                    else
                    {
                        button.gameObject.GetComponent<UIButton>().isEnabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches the base list to limit break, then gives the limit-break tab the green sprite and
    /// the normal tab the plain one, on both the button and its background.
    /// </summary>
    public void OnPushLimitBreakModeButton()
    {
        IsLimitBreakMerge = true;
        SetMergeBaseMode();
        limitBreakModeButtons.transform.FindChild("Button(01_Normal)").gameObject.GetComponent<UIButton>().normalSprite = "button_general";
        limitBreakModeButtons.transform.FindChild("Button(01_Normal)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general";
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)").gameObject.GetComponent<UIButton>().normalSprite = "button_general_green";
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general_green";
    }

    /// <summary>
    /// Mirror of OnPushLimitBreakModeButton for the normal power-up tab.
    /// </summary>
    public void OnPushPowerUpModeButton()
    {
        IsLimitBreakMerge = false;
        SetMergeBaseMode();
        limitBreakModeButtons.transform.FindChild("Button(01_Normal)").gameObject.GetComponent<UIButton>().normalSprite = "button_general_green";
        limitBreakModeButtons.transform.FindChild("Button(01_Normal)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general_green";
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)").gameObject.GetComponent<UIButton>().normalSprite = "button_general";
        limitBreakModeButtons.transform.FindChild("Button(02_LimitBreak)/Background").gameObject.GetComponent<UISprite>().spriteName = "button_general";
    }

    /// <summary>
    /// Calls SetLimitBreakFeeds with the merge base on each button of every built row.
    /// </summary>
    public void UpdateLimitBreakMergeFeedsMonster(MonsterFang target_fang)
    {
        if (doneInit == false)
        {
            return;
        }

        for (int i = 0; i < monsterBox / 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (_monsterButtonManager[i] != null)
                {
                    _monsterButtonManager[i].SetLimitBreakFeeds(j, target_fang);
                }
            }
        }
    }

    /// <summary>
    /// Calls SetLimitBreakItem on each button of every built row; most merge paths run it before
    /// the feed-specific passes.
    /// </summary>
    public void UpdateLimitBreakItemMonster()
    {
        if (doneInit == false)
        {
            return;
        }

        for (int i = 0; i < monsterBox / 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (_monsterButtonManager[i] != null)
                {
                    _monsterButtonManager[i].SetLimitBreakItem(j);
                }
            }
        }
    }

    /// <summary>
    /// Toggles id in the selection slots. A new id takes the first empty slot or overwrites the
    /// last slot when all are filled: [10, 11, -1] plus 12 gives [10, 11, 12], then adding 13 gives
    /// [10, 11, 13]. A present id is cleared to -1, and an empty list takes nothing.
    /// </summary>
    public void AddArmamentMergeList(long id)
    {
        // All marks are removed first, because the remaining selections are renumbered after the
        // change.
        foreach (var fangId in SelectedFangList)
        {
            if (fangId <= 0)
            {
                continue;
            }
            UnsetSelectedMonsterMark(fangId);
        }

        var index = SelectedFangList.FindIndex(x => x == id);
        if (index < 0)
        {
            for (int i = 0; i < SelectedFangList.Count; i++)
            {
                if (SelectedFangList[i] <= 0 || i == SelectedFangList.Count - 1)
                {
                    SelectedFangList[i] = id;
                    break;
                }
            }
            SoundManager.PlaySE("systemCursor");
        }
        else
        {
            SelectedFangList[index] = -1;
            // On deselection the cancel sound plays when the list length has reached
            // multiSelectNum.
            if (SelectedFangList.Count >= multiSelectNum)
            {
                SoundManager.PlaySE("cancel");
            }
            else
            {
                SoundManager.PlaySE("systemCursor");
            }
        }

        // Marks are numbered 0, 1, 2 over filled slots only, so [10, -1, 12] marks 10 as 0 and 12
        // as 1.
        var al_position = 0;
        foreach (var fangId in SelectedFangList)
        {
            if (fangId <= 0)
            {
                continue;
            }
            SetSelectedMonsterMark(al_position, fangId);
            al_position++;
        }
    }

    /// <summary>
    /// Reports the base fang through onClickFang and pops the frame; unlike DecideAddAbilityFang it
    /// does not check that a base was chosen.
    /// </summary>
    public void DecideUpAbilityFang()
    {
        SoundManager.PlaySE("button_on");
        if (onClickFang != null)
        {
            onClickFang(Singleton<UserData>.Instance.FindFangById(WeaponAbilityBaseFangId));
        }
        WindowManager.PopFrame();
    }

    /// <summary>
    /// Does nothing until a base fang has been tapped, leaving the frame open.
    /// </summary>
    public void DecideAddAbilityFang()
    {
        SoundManager.PlaySE("button_on");
        if (WeaponAbilityBaseFangId > -1)
        {
            if (onClickFang != null)
            {
                onClickFang(Singleton<UserData>.Instance.FindFangById(WeaponAbilityBaseFangId));
            }
            WindowManager.PopFrame();
        }
    }

    /// <summary>
    /// Re-enables the grid and repositions its children, then recomputes the drag position and
    /// scrollbars; when the content fits without vertical scrolling the view snaps back to its
    /// start.
    /// </summary>
    private void UpdateScrollView()
    {
        scrollView.GetComponent<UIGrid>().enabled = true;
        scrollView.GetComponent<UIGrid>().Reposition();
        scrollView.UpdatePosition();  // forces drag to update position
        scrollView.UpdateScrollbars(true); // forces update of scrollbars
        if (scrollView.shouldMoveVertically == false)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 同じ表示メニューかを確認する
    /// コンテナが毎回リセットされるのを防ぎアニメーションを動かし続けるため
    /// </summary>
    /// <param name="fpm"></param>
    /// <returns></returns>
    private bool IsSameFangPanelMenu(FangPanelMenu fpm)
    {
        if (currentFangPanelMenu == fpm)
        {
            return true;
        }

        // Only a change of menu is recorded: the old menu moves to previousFangPanelMenu and the
        // new one becomes current, which is why callers run this check last among their guards.
        previousFangPanelMenu = currentFangPanelMenu;
        currentFangPanelMenu = fpm;
        return false;
    }
}
