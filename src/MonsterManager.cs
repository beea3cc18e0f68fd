/*
 * Shows the MonsterFang entries of UserData.Instance in a scrolling grid of five cells per row,
 * and a private Mode decides what tapping a cell does: open details, pick a merge base or feed,
 * sell, equip, equip for PVP, or pick monsters to raise or add an armament ability.
 * makeMonsterFangList and ExpandMonsterButtons lay out one placeholder marker per row. On every
 * LateUpdate, drawFang attaches pooled button rows to markers that scroll into view and releases
 * rows that scroll out. A released row loses its marks, so create_fang re-applies the current
 * mode's marks when a row is rebuilt. The Set...Mode methods, the sort dialog and RecoverySetMode
 * repaint every built row after the mode or the data changes. Selection state shared with the
 * merge and sell managers lives in SelectedFangList, SelectAbilityUid, detail_monster_id,
 * filter_callback and the Is... flags, so the flags have to be set before the repainting call
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenriRia.CS;
using SLua;
using UniRx;

/// <summary>
/// MonoBehaviour behind the monster box screen; the SLua attribute marks it for export to Lua
/// scripts. Cell index n of the grid is UserData.Instance.Fangs[n], in row n / 5 and slot n % 5, so
/// every per-cell method first turns a fang id into an index and then into a row and slot.
/// </summary>
[CustomLuaClass]
public class MonsterManager : MonoBehaviour
{
    public MonsterDetailManager _detailManager;		//詳細ウィンドウ通知用
    public MonsterMergeManager _mergeManager;	//合成機能用
    public MonsterSellModeManager _sellManager;	//売却登録機能用

    public UILabel labelInfo;
    public UILabel labelSort;
    public UILabel labelBox;

    public UIScrollView scrollView;
    public UIPanel uIPanel;

    public UISprite[] spriteIcon = new UISprite[20]; 	// アイコン
    public UIButton[] buttonIcon = new UIButton[20]; 	// ボタン

    /// <summary>
    /// Three parallel per-row tables indexed by row number, with room for 600 rows. Markers persist
    /// once made. The pooled row object and its MonsterButtonManager are null whenever the row is
    /// scrolled out, and every repaint loop skips those null rows.
    /// </summary>
    private MonsterButtonManager[] _monsterButtonManager = new MonsterButtonManager[600];
    private GameObject[] _monsterButtonMarker = new GameObject[600];
    private GameObject[] _monsterButtonObject = new GameObject[600];

    public GameObject panelSell;
    public GameObject panelMergeMulti;
    public GameObject panelFangOver;
    public GameObject panelEquip;
    public GameObject panelEquipRemover;
    public GameObject panelMerge;
    public GameObject panelTopMenu;
    public GameObject panelDetail;
    public GameObject scrollBar;
    public GameObject sortWidget;
    public GameObject numberWidget;

    public System.Action<MonsterFang> onFangSelected = null;
    public System.Action onClose = null;
    public System.Action<MonsterFang> onDecide = null;

    //v2.2.0 増加PT
    public GameObject panelAbilityUp;   // 特性増加ウィンドウ
    public GameObject panelAbilityAdd;  // 特性付加ウィンドウ
    public GameObject abilityInfoObj;       // 特性の情報表示群
    public UILabel    abilityNameLabel;     // 特性名
    public UILabel    abilityDescLabel;     // 特性効果説明
    public UILabel    successRateLabel;     // 成功率表示
    public List<GameObject> abilityInfoObjects = new List<GameObject>();
    public PoolBehavior AbilityBase;             // 特性情報　ベース（StatusMarkerと同等）
    public PoolBehavior NativeAbilityBase;		 // 特性情報　ベース（絆ボーナス）
    public PoolBehavior SealedAbilityBase;		 // 特性情報　ベース（封印）
    public PoolBehavior BlankAbilityBase;        // 特性情報　ベース（特性なし）

    // 合成 素材
    private int[] feedsNo = new int[5];
    public PoolBehavior MonsterButtonBase; //素材ボタンのベース

    public Armament mergeBaseArm = null;

    private enum Mode : int
    {
        MENU = 0,              // モンスターの箱メニュー
        LIST = 1,              // モンスターの箱一覧
        MERGE_BASE = 2,        // 合体　ベース
        MERGE_FEED = 3,        // 合体　素材（シングル吸収）
        MERGE_FEED_MULTI = 4,  // 合体　素材（マルチ吸収）
        SELL = 5,              // 戦闘員売却
        EQUIP = 6,             // 編成
        EQUIP_PVP = 7,         // PVP編成
        ARMAMENT_MERGE = 8,    // 武器強化（特性増加するモンスターを選んでください。ウィンドウ）
        ADD_ABILITY = 9,       // 特性付加（特性付加モンスターを選んでください。ウィンドウ）
    }

    private Mode mode;
    public bool doneInit = false;

    private int monsterBox = 100; // 表示数
    private float grid_scale = 1.0f; // グリッドの拡大比率
    public int limit_cost = 0; //装備可能コスト

    /// <summary>
    /// PVP equipment passed to SetPvPEquipMode, kept so the sort dialog can mark the same monsters
    /// as busy again after re-sorting.
    /// </summary>
    private MonsterFang[] pvpEquipedFangs = null;

    /// <summary>
    /// Uid last handed over by SetDetailUID. The sell-select, jewel-change and multi-feed-select
    /// entry points use it as the preselected monster.
    /// </summary>
    private long detail_monster_id;
    /// <summary>
    /// Maximum size of SelectedFangList in armament merge. The value 5 also selects the ability-up
    /// panel and enables the ability-up marks in UpdateAbilityUpMonster.
    /// </summary>
    private int multiSelectNum = 5;
    /// <summary>
    /// Fang ids chosen as armament merge material, in the order they were picked. The position in
    /// this list is the number shown on each cell's selection mark.
    /// </summary>
    public List<long> SelectedFangList = new List<long>();
    /// <summary>
    /// Uid of the monster whose ability is being added or appended; -1 means nothing has been
    /// chosen yet.
    /// </summary>
    public long SelectAbilityUid = -1L;
    /// <summary>
    /// Index of the last real row whose marker was instantiated. The dummy end row sits at
    /// makedLineNo + 1, outside the range that drawFang loops over.
    /// </summary>
    private int makedLineNo = 0;

    /// <summary>
    /// Template child "MonsterDataMarker" that row placeholders are cloned from. It is not the pool
    /// field MonsterButtonBase, which supplies the button rows placed inside the markers.
    /// </summary>
    private GameObject monsterButtonBase;
    /// <summary>
    /// Predicate last applied through AvailableFilter. create_fang uses it to narrow rows built
    /// later while scrolling in feed modes. UpdateMonsterList resets it, so callers set it after
    /// that call.
    /// </summary>
    private System.Predicate<MonsterFang> filter_callback;

    /// <summary>
    /// Builds the grid on the first frame unless Initialize has already been called from outside.
    /// </summary>
    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// One-time setup guarded by doneInit. It sizes the grid, starts the row-building coroutine,
    /// shows the box count and shows the sort key of the current mode.
    /// </summary>
    public void Initialize()
    {
        if (doneInit) return;
        for (int i = 0; i < feedsNo.Length; i++)
        {
            feedsNo[i] = -1;
        }
        UserData user_data = UserData.Instance;
        // The grid normally has MonsterBoxMax slots. If the player holds more monsters than that,
        // the count is rounded up to a whole row. For example, 203 monsters with a maximum of 200
        // gives 203 + 5 - 3 = 205 slots, which is 41 rows.
        if (user_data.Fangs.Count > user_data.MonsterBoxMax)
        {
            if (user_data.Fangs.Count % 5 == 0)
            {
                monsterBox = user_data.Fangs.Count;
            }
            else
            {
                monsterBox = user_data.Fangs.Count + 5 - (user_data.Fangs.Count % 5);
            }
        }
        else
        {
            monsterBox = user_data.MonsterBoxMax;
        }

        // The coroutine runs synchronously up to its first yield, so outside ARMAMENT_MERGE all
        // rows are built before doneInit becomes true, and the repaint helpers called during that
        // build return at their doneInit check.
        StartCoroutine(makeMonsterFangList());

        // 表示数
        doneInit = true;
        updateBoxNumber();

        // 並び替え情報を表示
        labelSort.text = SortOption.SortKeyString(UserData.Instance.GetSortOption(GetSortMode()).SortKey);
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Creates any missing row markers, stepping 150 * grid_scale downward per row, then adds one
    /// dummy row below them and runs drawFang once to fill the visible rows. In ARMAMENT_MERGE it
    /// first waits, a frame at a time, until mergeBaseArm is assigned, because sorting in that mode
    /// uses the base armament.
    /// </summary>
    private IEnumerator makeMonsterFangList()
    {
        if (mode == Mode.ARMAMENT_MERGE)
        {
            while(mergeBaseArm == null)
            {
                yield return 0;
            }
            UserData.Instance.Sort(GetSortMode());
        }

        // isMakingMonsterList stays true while the build is in progress. OnEnable uses it to
        // restart a build whose coroutine was stopped because the object was disabled.
        monsterButtonBase = transform.FindChild("MonsterDataMarker").gameObject;
        isMakingMonsterList = true;
        int line_no = 0;
        // Markers that already exist are skipped, so running this again after an interruption only
        // adds the missing rows and makedLineNo keeps pointing at the last row that was really
        // created.
        while (line_no < monsterBox / 5)
        {
            if (_monsterButtonMarker[line_no] == null)
            {
                Vector3 pos = new Vector3(0f, -150f * grid_scale * line_no, 0f);
                GameObject obj = (GameObject)GameObject.Instantiate(monsterButtonBase, pos, Quaternion.identity);
                obj.transform.parent = gameObject.transform;
                obj.transform.localPosition = pos;
                obj.transform.localScale = new Vector3(grid_scale, grid_scale, 1f);    // エディタ上の時よりだいぶ小さくなっているので。
                _monsterButtonMarker[line_no] = obj;
                makedLineNo = line_no;
            }
            line_no++;
        }
        // The dummy row takes the index right after the last real row. It is filled from
        // "MonsterDataDummy" and never gets a pooled button row.
        var dummy = UnityEngine.Object.Instantiate(monsterButtonBase);
        dummy.transform.parent = gameObject.transform;
        dummy.transform.localPosition = new Vector3(0f, -150f * grid_scale * (makedLineNo + 1), 0f);
        dummy.transform.localScale = new Vector3(grid_scale, grid_scale, 1f);    // エディタ上の時よりだいぶ小さくなっているので。
        dummy.SetActive(true);
        _monsterButtonMarker[makedLineNo + 1] = dummy;
        create_fang(_monsterButtonMarker[makedLineNo + 1], makedLineNo + 1, true);

        // Attaches button rows to the markers that are visible now, so the first frame already
        // shows content before LateUpdate runs.
        drawFang();

        isMakingMonsterList = false;
        isCompleteMakingMonsterList = true;
        yield return 0;
    }

    /// <summary>
    /// Coroutines stop when the GameObject is deactivated. If the screen was hidden halfway through
    /// building, the build restarts here, and rows that already exist are not duplicated.
    /// </summary>
    void OnEnable()
    {
        if (doneInit)
        {
            if (isCompleteMakingMonsterList) return;
            if (isMakingMonsterList)
            {
                StartCoroutine(makeMonsterFangList());
            }
        }
    }

    private bool isMakingMonsterList = false;
    private bool isCompleteMakingMonsterList = false;

    /// <summary>
    /// Runs the visibility pass after every frame's scrolling, so rows are attached and released as
    /// the clip region moves.
    /// </summary>
    void LateUpdate ()
    {
        drawFang();
    }

    /// <summary>
    /// Virtualizes the list. The span of the panel's clip region is compared with a band of ±150
    /// around each row's local y. A row outside the span has its marker deactivated and its pooled
    /// row released; a row inside gets its marker activated and a fresh row built by create_fang.
    /// For example, with a 600-high view at clipOffset.y -1000 the span is -1300..-700, so a row at
    /// y -1500 (band -1650..-1350) is released.
    /// </summary>
    private void drawFang()
    {
        Vector2 offset = uIPanel.clipOffset;
        Vector2 size = uIPanel.GetViewSize();
        // top holds the lower y of the span and bottom the higher, so the test below reads "the
        // band lies wholly below or wholly above the view".
        float top = offset.y - size.y / 2.0f;
        float bottom = offset.y + size.y / 2.0f;
        for (int i = 0; i <= makedLineNo; i++)
        {
            if (_monsterButtonMarker[i] != null)
            {
                float object_top = _monsterButtonMarker[i].transform.localPosition.y + 150.0f;
                float object_bottom = _monsterButtonMarker[i].transform.localPosition.y - 150.0f;
                GameObject marker = _monsterButtonMarker[i].gameObject;
                if (top > object_top || bottom < object_bottom)
                {
                    if (marker.activeSelf)
                    {
                        marker.SetActive(false);
                        if (_monsterButtonObject[i] != null)
                        {
                            // Returning the row to the pool discards every mark on it, which is
                            // why create_fang rebuilds them from the current mode.
                            MonsterButtonBase.Release(_monsterButtonObject[i]);
                            _monsterButtonObject[i] = null;
                            _monsterButtonManager[i] = null;
                        }
                    }
                }
                else
                {
                    // Only a marker that changes from inactive to active gets a new row. A marker
                    // that stays visible keeps its row and its marks.
                    if (!marker.activeSelf)
                    {
                        marker.SetActive(true);
                        if (_monsterButtonObject[i] == null)
                        {
                            create_fang(marker, i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills a row marker. With is_dummy it clones "MonsterDataDummy" and stores nothing. Otherwise
    /// it takes a row from the MonsterButtonBase pool, binds slot s to fang index line_no * 5 + s,
    /// and re-applies the base state and then the marks of the current mode. Those repaint helpers
    /// walk every built row, not just this one.
    /// </summary>
    private void create_fang(GameObject go, int line_no, bool is_dummy = false)
    {
        if (is_dummy)
        {
            GameObject dummy = transform.FindChild("MonsterDataDummy").gameObject;

            GameObject monsterMarker = (GameObject)GameObject.Instantiate(dummy);
            monsterMarker.transform.SetParent(go.transform, false);
            monsterMarker.transform.localPosition = Vector3.zero;
            monsterMarker.transform.localScale = Vector3.one;
            monsterMarker.SetActive(true);
        }
        else
        {
            // The pooled row is parented to the marker with worldPositionStays false and then
            // zeroed, so it takes the marker's position and grid_scale.
            _monsterButtonObject[line_no] = MonsterButtonBase.Create();
            _monsterButtonObject[line_no].transform.SetParent(go.transform, false);
            _monsterButtonObject[line_no].transform.localPosition = Vector3.zero;
            _monsterButtonObject[line_no].transform.localScale = Vector3.one;
            _monsterButtonObject[line_no].SetActive(true);

            _monsterButtonManager[line_no] = _monsterButtonObject[line_no].GetComponent<MonsterButtonManager>();
            for (int slot = 0; slot < 5; slot++)
            {
                _monsterButtonManager[line_no].SetMonster(slot, line_no * 5 + slot);
                _monsterButtonManager[line_no].SetEnable(slot);
                // In feed, sell and armament or ability selection, protected monsters get their
                // protect state.
                if (mode == Mode.MERGE_FEED || mode == Mode.MERGE_FEED_MULTI || mode == Mode.SELL || mode == Mode.ARMAMENT_MERGE || mode == Mode.ADD_ABILITY)
                {
                    _monsterButtonManager[line_no].SetProtect(slot);
                }
                if (mode == Mode.EQUIP_PVP)
                {
                    _monsterButtonManager[line_no].SetAttribute(slot);
                }

                int fang_no = line_no * 5 + slot;
                // A slot past the end of Fangs has no monster to check. A monster flagged Filtered
                // is shown disabled.
                if (fang_no < UserData.Instance.Fangs.Count && UserData.Instance.Fangs[fang_no].Filtered)
                {
                    _monsterButtonManager[line_no].SetDisable(slot);
                }
            }

            // Mirrors the repainting done by the mode-entry methods, so a row scrolled back into
            // view looks the same as the rows that were visible when the mode started.
            switch (mode)
            {
                case Mode.LIST:
                    UpdateEquipedMonster(true);
                    break;
                case Mode.EQUIP:
                    UpdateMonsterListCostCheck(limit_cost);
                    UpdateCurrentEquipedMonster();
                    break;
                case Mode.MERGE_BASE:
                    UpdateEquipedMonster(true);
                    if (IsLimitBreakMerge)
                    {
                        UpdateLimitBreakAvailableMonster();
                    }
                    else
                    {
                        UpdateLimitBreakItemMonster();
                    }
                    break;
                case Mode.MERGE_FEED:
                    UpdateEquipedMonster(false);
                    _mergeManager.SetNowFeedMark(false);
                    // Same rule as SetMergeFeedsMode: the limit-break item and feed marks apply
                    // only outside custom-soul and jewel-change merges, and during a Kyokugen
                    // break only for feed slot 0. In the other cases the stored filter_callback is
                    // re-applied to narrow the new row.
                    if (IsCustomSoul == false && IsChangeJewel == false && (_mergeManager.targetFeedsNo == 0 || IsKyokugenBreak == false))
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge == true)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                        }   
                        UpdateEquipedMonster(false);   
                    }
                    else if (filter_callback != null)
                    {
                        AvailableFilter(filter_callback);
                    }
                    break;
                case Mode.MERGE_FEED_MULTI:
                    UpdateEquipedMonster(false);
                    _mergeManager.SetNowFeedMark(true);
                    if (IsCustomSoul == false && IsChangeJewel == false)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge == true)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                        }
                        UpdateEquipedMonster(false);
                    }
                    else if (filter_callback != null)
                    {
                        AvailableFilter(filter_callback);
                    }
                    break;
                case Mode.ARMAMENT_MERGE:
                    UpdateEquipedMonster(false);
                    UpdateAbilityUpMonster(mergeBaseArm);
                    _mergeManager.SetNowFeedMark(false);
                    if (SelectAbilityUid > -1)
                    {
                        _mergeManager.SetNowMark(SelectAbilityUid);
                    }
                    break;
                case Mode.ADD_ABILITY:
                    UpdateEquipedMonster(false);
                    _mergeManager.SetNowFeedMark(false);
                    if (SelectAbilityUid > -1)
                    {
                        _mergeManager.SetNowMark(SelectAbilityUid);
                    }
                    break;
                case Mode.SELL:
                    UpdateEquipedMonster(false);
                    _sellManager.SetNowSellMark();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Re-sorts Fangs by the sort option of the current mode, grows the grid if the player's
    /// monsters or the box capacity grew, rebinds every built row to its fang index, and re-applies
    /// the custom-soul or jewel-change filter. The grid does not get smaller here. is_force skips
    /// the doneInit guard for callers that must refresh before Initialize has finished.
    /// </summary>
    public void UpdateMonsterList(bool is_force = false)
    {
        if (!is_force && !doneInit) return;
        UserData user_data = UserData.Instance;
        UserData.Instance.Sort(GetSortMode());
        SortOption option = user_data.GetSortOption(GetSortMode());
        labelSort.text = SortOption.SortKeyString(option.SortKey);
        // An arrow after the sort key name shows the direction: ▼ for descending and ▲ for
        // ascending.
        if (option.IsDesc)
        {
            labelSort.text += "▼";
        }
        else
        {
            labelSort.text += "▲";
        }

        // The grid grows to a whole row above MonsterBoxMax when the monsters overflow it, for
        // example 203 monsters with a maximum of 200 gives 205. Otherwise it grows to
        // MonsterBoxMax when the capacity has increased, for example from 200 to 250 slots.
        // ExpandMonsterButtons then adds the missing rows.
        if (user_data.Fangs.Count > monsterBox)
        {
            if (user_data.Fangs.Count > user_data.MonsterBoxMax)
            {
                if (user_data.Fangs.Count % 5 == 0)
                {
                    monsterBox = user_data.Fangs.Count;
                }
                else
                {
                    monsterBox = user_data.Fangs.Count + 5 - (user_data.Fangs.Count % 5);
                }
            }
            else
            {
                monsterBox = user_data.MonsterBoxMax;   // 5の倍数で作ってるから
            }
            ExpandMonsterButtons();
        }
        else if (user_data.MonsterBoxMax > monsterBox)
        {
            monsterBox = user_data.MonsterBoxMax;
            ExpandMonsterButtons();
        }

        // Only built rows are rebound. Rows scrolled out get the same state from create_fang when
        // they come back.
        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            if (_monsterButtonManager[line_no] != null)
            {
                for (int slot = 0; slot < 5; slot++)
                {
                    _monsterButtonManager[line_no].SetMonster(slot, line_no * 5 + slot);
                    _monsterButtonManager[line_no].SetEnable(slot);
                    if (mode == Mode.MERGE_FEED || mode == Mode.MERGE_FEED_MULTI || mode == Mode.SELL || mode == Mode.ARMAMENT_MERGE || mode == Mode.ADD_ABILITY)
                    {
                        _monsterButtonManager[line_no].SetProtect(slot);
                    }
                    if (mode == Mode.EQUIP_PVP)
                    {
                        _monsterButtonManager[line_no].SetAttribute(slot);
                    }
                    
                    int fang_no = line_no * 5 + slot;
                    if (fang_no < UserData.Instance.Fangs.Count && UserData.Instance.Fangs[fang_no].Filtered)
                    {
                        _monsterButtonManager[line_no].SetDisable(slot);
                    }
                }
            }
        }

        // 下限進化が可能か可能でないかに関わらず、又カスタムソウル合成の場合下限進化用素材だけを有効する
        filter_callback = null;
        // This resets and re-applies only the two LimitBreakItem == 2 filters. A card-specific
        // filter from SetMergeFeedOnlyFang is lost here and must be set again by the caller.
        if (IsLimitBreakMerge && IsCustomSoul)
        {
            AvailableFilter(fang => fang.LimitBreakItem == 2);
            filter_callback = fang => fang.LimitBreakItem == 2;
        }

        // ジュエル交換合成だけの場合ジュエル交換用素材だけを有効にする
        if (IsChangeJewel)
        {
            AvailableFilter(fang => fang.LimitBreakItem == 2);
            filter_callback = fang => fang.LimitBreakItem == 2;
        }

        // Refreshes the held/maximum label, because the sort or a data change may have changed the
        // count.
        updateBoxNumber();
    }

    /// <summary>
    /// Writes the localized "held / box maximum" text using the current count of Fangs.
    /// </summary>
    private void updateBoxNumber()
    {
        int num = UserData.Instance.Fangs.Count;
        labelBox.text = StringManager.T("System:FANG_BOX_REST_AND_MAX", num, UserData.Instance.MonsterBoxMax);
    }

    /// <summary>
    /// In MENU the list is hidden behind the top menu, so its scroll position is left alone there.
    /// The Force variant below resets it whatever the mode is.
    /// </summary>
    public void ResetMonsterListScrollPoint()
    {
        if (mode != Mode.MENU)
        {
            scrollView.ResetPosition();
        }
    }

    public void ResetMonsterListScrollPointForce()
    {
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Adds markers for rows up to monsterBox / 5. The old dummy at makedLineNo + 1 is destroyed
    /// first, because a new real row may need that index and that position. A new dummy is then
    /// placed after the new last row.
    /// </summary>
    public void ExpandMonsterButtons()
    {
        if (_monsterButtonMarker[makedLineNo + 1] != null)
        {
            UnityEngine.Object.Destroy(_monsterButtonMarker[makedLineNo + 1]);
            _monsterButtonMarker[makedLineNo + 1] = null;
        }

        monsterButtonBase = transform.FindChild("MonsterDataMarker").gameObject;
        isMakingMonsterList = true;
        // Existing markers are kept, so their rows and marks survive; only rows past the old end
        // are created.
        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            if (_monsterButtonMarker[line_no] == null)
            {
                Vector3 pos = new Vector3(0f, -150f * grid_scale * line_no, 0f);
                GameObject obj = (GameObject)GameObject.Instantiate(monsterButtonBase, pos, Quaternion.identity);
                obj.transform.parent = gameObject.transform;
                obj.transform.localPosition = pos;
                obj.transform.localScale = new Vector3(grid_scale, grid_scale, 1f);    // エディタ上の時よりだいぶ小さくなっているので。
                _monsterButtonMarker[line_no] = obj;
                makedLineNo = line_no;
            }
        }
        var dummy = UnityEngine.Object.Instantiate(monsterButtonBase);
        dummy.transform.parent = gameObject.transform;
        dummy.transform.localPosition = new Vector3(0f, -150f * grid_scale * (makedLineNo + 1), 0f);
        dummy.transform.localScale = new Vector3(grid_scale, grid_scale, 1f);    // エディタ上の時よりだいぶ小さくなっているので。
        dummy.SetActive(true);
        _monsterButtonMarker[makedLineNo + 1] = dummy;
        create_fang(_monsterButtonMarker[makedLineNo + 1], makedLineNo + 1, true);
    }

    public void ShrinkMonsterButtons()
    {
    }

    /// <summary>
    /// Fills the fixed 20-icon sprite set: one "icon_l_" + CardId sprite per monster, then
    /// "icon_l_blank" for the remaining icons. A null entry keeps the sprite it already had.
    /// </summary>
    public void SetMonsterList()
    {
        int fang_num = UserData.Instance.Fangs.Count;

        for (int i = 0; i < fang_num; i++)
        {
            MonsterFang monster_fang = UserData.Instance.Fangs[i];
            if (monster_fang == null) continue;
            spriteIcon[i].spriteName = "icon_l_" + monster_fang.CardId;
            spriteIcon[i].MakePixelPerfect();
        }

        for (int i = fang_num; i < 20; i = i + 1)
        {
            spriteIcon[i].spriteName = "icon_l_blank";
            spriteIcon[i].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Disables the cell of the given fang id, but only if its row is built. A row that is scrolled
    /// out gets its state from create_fang instead. For example, index 12 is row 2, slot 2.
    /// </summary>
    public void SetSelectedMonster(int target_id)
    {
        int target_index = UserData.Instance.FindFangIndexById(target_id);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetDisable(target_index % 5);
        }
    }

    public void UnsetSelectedMonster(int target_id)
    {
        int target_index = UserData.Instance.FindFangIndexById(target_id);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetEnable(target_index % 5);
        }
    }

    /// <summary>
    /// Marks the chosen base monster's cell. isArmament tells the row whether the base is for an
    /// ability add or raise rather than a monster merge.
    /// </summary>
    public void SetBaseMonster(long target_id)
    {
        bool isArmament = mode == Mode.ADD_ABILITY || mode == Mode.ARMAMENT_MERGE;
        int target_index = UserData.Instance.FindFangIndexById(target_id);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetBaseMonster(target_index % 5, isArmament);
        }
    }

    /// <summary>
    /// Opens the sort dialog with the current mode's SortOption. When the dialog returns, it stores
    /// a clone of the chosen option, re-sorts, rebuilds the list and repaints the marks of the
    /// current mode, because sorting moves monsters to other cells.
    /// </summary>
    public void OpenSortDialog()
    {
        SoundManager.PlaySE("button_on");
        FrameOption option = WindowManager.GetDefaultOption();
        option.Param = UserData.Instance.GetSortOption(GetSortMode());
        // The mode name is added to the frame path as the title, via GetSortModeString.
        WindowManager.ShowModalFrame("Panel(DialogSort)?title=" + GetSortModeString(), option).Subscribe(panel => {
            MonsterSortButtonManager sortManager = (MonsterSortButtonManager)panel;
            SortOption new_option = sortManager.Option.Clone();
            UserData.Instance.SetSortOption(GetSortMode(), new_option);
            // Sorting changes which fang each cell index holds, so all marks are cleared by
            // UpdateMonsterList(true) and applied again below.
            UserData.Instance.Sort(GetSortMode());
            UpdateMonsterList(true);
            switch (mode)
            {
                case Mode.LIST:
                    UpdateEquipedMonster(true);
                    break;
                case Mode.EQUIP:
                    UpdateMonsterListCostCheck(limit_cost);
                    UpdateCurrentEquipedMonster();
                    break;
                case Mode.EQUIP_PVP:
                    UpdateMonsterListCostCheck(limit_cost);
                    UpdateCurrentEquipedPvpMonster(pvpEquipedFangs);
                    break;
                case Mode.MERGE_BASE:
                    UpdateEquipedMonster(true);
                    if (IsLimitBreakMerge)
                    {
                        UpdateLimitBreakAvailableMonster();
                    }
                    else
                    {
                        UpdateLimitBreakItemMonster();
                    }
                    break;
                case Mode.MERGE_FEED:
                    UpdateEquipedMonster(false);
                    _mergeManager.SetNowFeedMark(false);
                    // During a Kyokugen break, feed slot 0 goes back to the normal feed mode. For
                    // other slots, if SozaiKyokuTotsuFang gives a required card id,
                    // SetMergeFeedOnlyFang restores the card-and-level filter that
                    // UpdateMonsterList dropped.
                    if (IsKyokugenBreak)
                    {
                        if (_mergeManager.targetFeedsNo == 0)
                        {
                            SetMergeFeedsMode();
                        }
                        else
                        {
                            if (_mergeManager.SozaiKyokuTotsuFang[_mergeManager.targetFeedsNo] > 0)
                            {
                                SetMergeFeedOnlyFang(_mergeManager.SozaiKyokuTotsuFang[_mergeManager.targetFeedsNo]);
                            }
                        }
                    }
                    else if(IsCustomSoul == false && IsChangeJewel == false)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge == true)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                        }
                    }
                    break;
                case Mode.MERGE_FEED_MULTI:
                    UpdateEquipedMonster(false);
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
                    UpdateEquipedMonster(false);
                    UpdateAbilityUpMonster(mergeBaseArm);
                    _mergeManager.SetNowFeedMark(true);
                    if (SelectAbilityUid > -1)
                    {
                        _mergeManager.SetNowMark(SelectAbilityUid);
                    }
                    break;
                case Mode.ADD_ABILITY:
                    UpdateEquipedMonster(false);
                    _mergeManager.SetNowFeedMark(true);
                    break;
                case Mode.SELL:
                    UpdateEquipedMonster(false);
                    _sellManager.SetNowSellMark();
                    break;
                default:
                    break;
            }
        });
    }

    /// <summary>
    /// Chooses the sort bucket key: the Mode name, except that MERGE_FEED shares the
    /// MERGE_FEED_MULTI option and both equip modes share the LIST option. For example, sorting
    /// during PVP equipping also changes the order of the plain list.
    /// </summary>
    public string GetSortMode()
    {
        string t = mode.ToString();

        switch (t)
        {
            case "MERGE_FEED":
                t = "MERGE_FEED_MULTI";
                break;
            case "EQUIP_PVP":
            case "EQUIP":
                t = "LIST";
                break;
            default:
                break;
        }
        return t;
    }

    /// <summary>
    /// Localized title for the sort bucket. A bucket without a translation, such as MENU, is
    /// returned as the raw key.
    /// </summary>
    public string GetSortModeString()
    {
        string org_key = GetSortMode();
        switch (org_key)
        {
            case "LIST":
                return StringManager.T("System:FANG_SORT_MODE_LIST");
            case "MERGE_BASE":
                return StringManager.T("System:FANG_SORT_MODE_MERGE_BASE");
            case "MERGE_FEED_MULTI":
                return StringManager.T("System:FANG_SORT_MODE_MERGE_FEED");
            case "SELL":
                return StringManager.T("System:FANG_SORT_MODE_SELL");
            case "ARMAMENT_MERGE":
                return StringManager.T("System:FANG_SORT_MODE_ARMAMENT_MERGE");
            case "ADD_ABILITY":
                return StringManager.T("System:FANG_SORT_MODE_ADD_ABILITY");
            default:
                return org_key;
        }
    }

    /// <summary>
    /// Tap handler for a cell. button_no is the cell index (row * 5 + slot) and uid is that
    /// monster's id. What happens depends on the mode: open details, decide a base or feed, toggle
    /// armament material, choose an ability source, add to the sell list, equip, or report a PVP
    /// pick.
    /// </summary>
    public void OpenDetail(int button_no, long uid)
    {
        switch (mode)
        {
            case Mode.LIST:
                _detailManager.Open(UserData.Instance.Fangs[button_no]);
                break;
            case Mode.MERGE_BASE:
                SoundManager.PlaySE("button_on");
                // The chosen base is disabled right away if its row is built, so it cannot also be
                // picked as a feed.
                if (_monsterButtonManager[button_no / 5] != null)
                {
                    _monsterButtonManager[button_no / 5].SetDisable(button_no % 5);
                }
                _mergeManager.DecideBaseMonsterByUID(uid);
                break;
            case Mode.MERGE_FEED:
                IsCustomSoul = false;
                SoundManager.PlaySE("button_on");
                _mergeManager.DecideFeedMonsterByUID(uid);
                break;
            case Mode.MERGE_FEED_MULTI:
                SoundManager.PlaySE("systemCursor");
                _mergeManager.DecideFeedMonsterByUID(uid);
                break;
            case Mode.ARMAMENT_MERGE:
                SoundManager.PlaySE("systemCursor");
                // Toggles the monster in SelectedFangList and renumbers the marks.
                AddArmamentMergeList(UserData.Instance.Fangs[button_no].Id);
                // When an ability source is already chosen, the combined success rate is
                // recalculated with that source first in the target list. For example, a
                // TotalProbability of 0.354 is shown as 35.
                if (SelectAbilityUid > -1L)
                {
                    _mergeManager.SetNowMark(SelectAbilityUid);
                    var target = SelectedFangList.Select(fid => UserData.Instance.FindFangById(fid)).ToList();
                    target.Insert(0, UserData.Instance.FindFangById(SelectAbilityUid));
                    Armament.AppendAbilityInfo info = Armament.GetAppendAbilityInfo(mergeBaseArm, target);
                    successRateLabel.text = "" + Mathf.RoundToInt(info.TotalProbability * 100.0f);
                }  
                else
                {
                    // Ability-raise view: the per-ability level-up rates are recalculated for the
                    // new material set.
                    var target = SelectedFangList.Select(fid => UserData.Instance.FindFangById(fid)).ToList();
                    float[] levelUpRate = Armament.GetMergeAbilityInfo(mergeBaseArm, target);
                    var abilities = mergeBaseArm.AbilitiesWithEmpty;
                    if (abilities.Length > 0)
                    {
                        // abilityIdx counts every slot of AbilitiesWithEmpty, while idx counts
                        // only the non-empty ones. This matches abilityInfoObjects, which
                        // SetArmamentMergeMode builds only for non-empty abilities.
                        int abilityIdx = 0;
                        int idx = 0;
                        foreach (var ability in abilities)
                        {
                            if (!ability.IsEmpty)
                            {
                                float rate = levelUpRate[abilityIdx];
                                UpdateAbilityInfo(abilityInfoObjects[idx], rate);
                                ++idx;
                            }
                            ++abilityIdx;
                        }
                    }
                }
                break;
            case Mode.ADD_ABILITY:
                SoundManager.PlaySE("systemCursor");
                // The tapped monster becomes the ability source and its ability preview is
                // computed on its own.
                SelectAbilityUid = uid;
                // 選択した特性をウィンドウに表示
                {
                    Armament arm = mergeBaseArm;
                    var target = new List<MonsterFang>();
                    target.Add(UserData.Instance.FindFangById(uid));
                    Armament.AppendAbilityInfo info = Armament.GetAppendAbilityInfo(arm, target);
                    abilityInfoObj.SetActive(true);
                    // If the monster has no ability to give, Decide is disabled, the no-ability
                    // notice is shown and the success rate is hidden.
                    if (info.Ability == null)
                    {
                        panelAbilityAdd.transform.FindChild("Sprite(AddAbilityManager)/Button(Decide)").gameObject.GetComponent<UIButton>().isEnabled = false;
                        panelAbilityAdd.transform.FindChild("Sprite(AddAbilityManager)/Container(NoAbillity)").gameObject.SetActive(true);
                        successRateLabel.gameObject.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        panelAbilityAdd.transform.FindChild("Sprite(AddAbilityManager)/Container(NoAbillity)").gameObject.SetActive(false);
                        abilityNameLabel.text = info.Ability.Name;
                        // The description is a format string and gets the ability's value at level
                        // 1.
                        abilityDescLabel.text = string.Format(info.Ability.Desc, info.Ability.NumOfLevel(1));
                        successRateLabel.text = "" + Mathf.RoundToInt(info.TotalProbability * 100.0f);
                        // The list is rebuilt and the equipped and current marks are applied
                        // again, so the source mark moves to the new uid.
                        UpdateMonsterList(true);
                        UpdateEquipedMonster(false);
                        _mergeManager.SetNowMark(uid);
                        // InvalidKind blocks the add, so Decide is disabled and the not-available
                        // notice replaces the rate. Otherwise Decide is enabled and the rate is
                        // shown.
                        if (info.InvalidKind)
                        {
                            panelAbilityAdd.transform.FindChild("Sprite(AddAbilityManager)/Button(Decide)").gameObject.GetComponent<UIButton>().isEnabled = false;
                            panelAbilityAdd.transform.FindChild("Sprite(AddAbilityManager)/Container(NotAvailable)").gameObject.SetActive(true);
                            successRateLabel.gameObject.transform.parent.gameObject.SetActive(false);
                        }
                        else
                        {
                            panelAbilityAdd.transform.FindChild("Sprite(AddAbilityManager)/Button(Decide)").gameObject.GetComponent<UIButton>().isEnabled = true;
                            panelAbilityAdd.transform.FindChild("Sprite(AddAbilityManager)/Container(NotAvailable)").gameObject.SetActive(false);
                            successRateLabel.gameObject.transform.parent.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            case Mode.SELL:
                _sellManager.AddSellMonster(uid);
                break;
            case Mode.EQUIP:
                // Equipping works only while the belt dialog shows the MonsterSword view. It
                // switches to the equip view and equips the uid into the current equip set.
                if (panelEquip.GetComponent<PanelBeltDialog>().IsMode(PanelBeltDialog.SHOW_MODE.MonsterSword))
                {
                    var panel = panelEquip.GetComponent<PanelBeltDialog>();
                    panel.Show(PanelBeltDialog.SHOW_MODE.MonsterSword_EquipMode);
                    var monsterSword = panel.GetMonsterSwordManager();
                    monsterSword._equipManagers[UserData.Instance.CurrentEquipFangSet].DecideEquipMonsterByUID(uid);
                }
                break;
            case Mode.EQUIP_PVP:
                // The PVP pick goes to the caller's onFangSelected, and the frame is closed even
                // when no callback is set.
                if (onFangSelected != null)
                {
                    onFangSelected(UserData.Instance.FindFangById(uid));
                }
                WindowManager.PopFrame();
                break;
            default:
                break;
        }
    }

    //合体モードバトルスタートボタン処理
    public void DecideFeedsMulti()
    {
        // Leaves feed selection for the base step and lets the merge manager open its panel. The
        // list itself is not repainted here.
        clearPanel();
        mode = Mode.MERGE_BASE;
        updateModeButton();
        _mergeManager.OpenPanel();
    }

    /// <summary>
    /// Back to the box menu. The cost limit and the jewel-change and limit-break flags are cleared,
    /// so the next merge starts from plain state.
    /// </summary>
    public void SetTopMenuMode()
    {
        mode = Mode.MENU;
        limit_cost = 0;
        clearPanel();

        updateModeButton();

        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        IsChangeJewel = false;
        IsLimitBreakMerge = false;

        panelTopMenu.SetActive(true);
        setScrollViewRange(false);
    }

    /// <summary>
    /// Plain browse mode. noSound skips the button sound for callers that switch modes without a
    /// tap. Equipped monsters are marked in the selectable style.
    /// </summary>
    public void SetListMode(bool noSound = false)
	{
        mode = Mode.LIST;
        if (!noSound)
        {
            SoundManager.PlaySE("button_on");
        }
        limit_cost = 0;
		clearPanel();
        UpdateMonsterList();
        UpdateEquipedMonster(true);
        updateModeButton();

        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        setListWidget(true);
        setScrollViewRange(false);
    }

    /// <summary>
    /// Merge sub-mode flags read by the repaint logic. They are set by the entry methods below and
    /// by the merge manager, which are public.
    /// </summary>
    public bool IsLimitBreakMerge	= false;
    public bool IsCustomSoul		= false;
    public bool IsChangeJewel		= false;
    public bool IsKyokugenBreak		= false;
    public bool IsKyokugenBreakAnime		= false;
    public int	ChangeJewelNo		= 0;	// 1:装備位置1 2:装備位置2 3:装備位置3
	/// <summary>
	/// Starts base selection for a monster merge. It does nothing while a jewel change is active,
	/// so callers clear IsChangeJewel first, as the PowerUp and LimitBreak wrappers do. In
	/// limit-break merge, cells are marked by SetLimitBreakAvailable; otherwise limit-break items
	/// are marked.
	/// </summary>
	public void SetMergeBaseMode()
	{
        if (IsChangeJewel == true)
        {
            return;
        }
        
        mode = Mode.MERGE_BASE;
        SoundManager.PlaySE("button_on");
		limit_cost = 0;
		clearPanel();
		UpdateMonsterList();
		UpdateEquipedMonster(true);
	    updateModeButton();
        if (IsLimitBreakMerge)
        {
            UpdateLimitBreakAvailableMonster();
        }
        else
        {
            UpdateLimitBreakItemMonster();
        }

        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        _mergeManager.Reset();
        setListWidget(true);
        setScrollViewRange(false);
    }

    /// <summary>
    /// Normal power-up merge: clears all three sub-mode flags, then enters base selection.
    /// </summary>
    public void SetMergeBaseModePowerUp()
    {
        IsLimitBreakMerge = false;
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeBaseMode();
    }

    /// <summary>
    /// Limit-break merge: sets IsLimitBreakMerge and clears the other flags before entering base
    /// selection.
    /// </summary>
    public void SetMergeBaseModeLimitBreak()
    {
        IsLimitBreakMerge = true;
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeBaseMode();
    }

    /// <summary>
    /// Feed selection for a custom soul. After SetMergeFeedsMode, only cells whose fang has
    /// LimitBreakItem == 2 stay enabled.
    /// </summary>
    public void SetMergeFeedCustomSoulMode()
    {
        IsCustomSoul = true;
        IsChangeJewel = false;
        SetMergeFeedsMode();

        // This comes after SetMergeFeedsMode, because its UpdateMonsterList clears
        // filter_callback. Storing the predicate lets create_fang narrow rows that scroll in
        // later.
        AvailableFilter(fang => fang.LimitBreakItem == 2);
        filter_callback = fang => fang.LimitBreakItem == 2;
    }

    /// <summary>
    /// Feed selection limited to one card id. Only monsters of that card at or above the configured
    /// LimitBreakMergeLevel (60 when the setting is missing) stay enabled; for example, a level 59
    /// copy stays disabled.
    /// </summary>
    public void SetMergeFeedOnlyFang(int fang_id)
    {
        IsCustomSoul = false;
        IsChangeJewel = false;
        SetMergeFeedsMode();

        int kyokugenLevel = Configure.GetInt("LimitBreakMergeLevel", 60);
        AvailableFilter(fang => fang.CardId == fang_id && fang.Level >= kyokugenLevel);
        filter_callback = fang => fang.CardId == fang_id  && fang.Level >= kyokugenLevel;
    }

    /// <summary>
    /// Jewel-change merge. On first entry the detail monster becomes the fixed base and the merge
    /// manager is reset. Later calls keep that base and only change the jewel slot ChangeJewelNo.
    /// Then only LimitBreakItem == 2 monsters stay enabled as feeds.
    /// </summary>
    public void SetMergeFeedChangeJewelMode()
    {
        IsLimitBreakMerge = false;
        // The IsChangeJewel guard makes the base capture and reset happen once. It also blocks
        // SetMergeBaseMode until SetTopMenuMode or the wrappers clear the flag.
        if (IsChangeJewel == false)
        {
            IsChangeJewel = true;
            _mergeManager.auto_base_uid = detail_monster_id;
            _mergeManager.Reset();
        }
        _mergeManager.DecideBaseMonsterByUID(_mergeManager.auto_base_uid);
        _mergeManager.DecideChangeEquipedJewel(ChangeJewelNo);

        // Feed slot and add mode are both reset to 0 before the feed list is shown.
        _mergeManager.SetFeedsNo(0);
        _mergeManager.SetAddMode(0);
        IsCustomSoul = false;

        SetMergeFeedsMode();

        AvailableFilter(fang => fang.LimitBreakItem == 2);
        filter_callback = fang => fang.LimitBreakItem == 2;
    }

    /// <summary>
    /// Enters single-feed selection. The limit-break item and feed marks are applied only outside
    /// custom-soul and jewel-change merges, and during a Kyokugen break only when targetFeedsNo is
    /// 0. It ends by restoring the merge manager's current feed marks.
    /// </summary>
    public void SetMergeFeedsMode()
    {
        mode = Mode.MERGE_FEED;
        // This first pass runs against the old rows, and clearPanel and UpdateMonsterList then
        // reset the cells. The pass near the end is the one that stays visible.
        UpdateEquipedMonster(false);
        SoundManager.PlaySE("button_on");
        clearPanel();
        UpdateMonsterList();
        updateModeButton();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        if (IsCustomSoul == false && IsChangeJewel == false)
        {
            if (_mergeManager.targetFeedsNo == 0 || IsKyokugenBreak == false)        // 下限突破の決定は素材-3-1,素材-3-2でのみ行い、素材-3-3は下限突破素材選択をしない。
            {
                UpdateLimitBreakItemMonster();
                if (IsLimitBreakMerge == true)
                {
                    UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                }
            }
        }
        UpdateEquipedMonster(false);    // 授与素材を再度グレーアウトさせるため
        setListWidget(true);
        setScrollViewRange(false);
        _mergeManager.SetNowFeedMark(false);
    }

    /// <summary>
    /// Feed selection reached from the detail window: the detailed monster becomes the merge base.
    /// UpdateMonsterList runs while the previous mode is still set, and mode changes to MERGE_FEED
    /// only afterwards.
    /// </summary>
    public void SetMergeFeedsMultiModeSelected()
    {
        SoundManager.PlaySE("button_on");
        limit_cost = 0;
        UpdateEquipedMonster(false);
        UpdateLimitBreakItemMonster();
        clearPanel();
        UpdateMonsterList();
        mode = Mode.MERGE_FEED;
        updateModeButton();
        // auto_base_uid lets the merge manager keep this monster as the base when it resets.
        _mergeManager.auto_base_uid = detail_monster_id;
        _mergeManager.DecideBaseMonsterByUID(detail_monster_id);
        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        setListWidget(true);
    }

    // 素材選択モード（マルチ）※TOPメニューからはこちら
    public void SetMergeFeedsMultiMode()
    {
        mode = Mode.MERGE_FEED_MULTI;
        clearPanel();
        UpdateMonsterList();
        UpdateEquipedMonster(false);
        UpdateLimitBreakItemMonster();
        // A zero auto_base_uid leaves the merge without a preset base, because entering from the
        // top menu starts with no monster picked.
        _mergeManager.auto_base_uid = 0;
        SoundManager.PlaySE("button_on");
        updateModeButton();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        panelMergeMulti.gameObject.SetActive(true);

        // The multi-feed panel covers the bottom of the screen, so the list's bottom anchor is
        // raised.
        setScrollViewRange(true);
        setListWidget(true);
    }

    /// <summary>
    /// Starts armament ability selection. fangs is the material already chosen and num its
    /// capacity. With num 5 the ability-raise panel is built with one row per existing ability and
    /// its level-up chance; otherwise the ability-add panel opens. The cells of the preselected
    /// material are marked in order afterwards.
    /// </summary>
    public void SetArmamentMergeMode(System.Collections.Generic.IEnumerable<MonsterFang> fangs, int num)
    {
        // SortOption reads target_arm when sorting by ability, so it is set before
        // UpdateMonsterList sorts.
        SortOption.target_arm = mergeBaseArm;
        mode = Mode.ARMAMENT_MERGE;
        multiSelectNum = num;
        // The list of ids is rebuilt from the argument, so it replaces any earlier selection.
        SelectedFangList = fangs.Select(f => f.Id).ToList();

        clearPanel();
        UpdateMonsterList();
        UpdateEquipedMonster(false);
        UpdateAbilityUpMonster(mergeBaseArm);

        SoundManager.PlaySE("button_on");
        updateModeButton();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);

        setScrollViewRange(true);
        setListWidget(true);

        // 入力画面に移動
        if (num == 5)   // 最大特性数拡張
        {
            // Any old source choice and any old info rows are discarded before the panel is
            // rebuilt for the current base armament.
            this.SelectAbilityUid = -1L;
            foreach (var obj in abilityInfoObjects)
            {
                UnityEngine.Object.Destroy(obj);
            }
            abilityInfoObjects.Clear();
            var target = SelectedFangList.Select(fid => UserData.Instance.FindFangById(fid)).ToList();
            float[] levelUpRate = Armament.GetMergeAbilityInfo(mergeBaseArm, target);
            var abilities = mergeBaseArm.AbilitiesWithEmpty;
            if (abilities.Length > 0)
            {
                // Rows are centred vertically and placed 50 apart. For example, 3 abilities start
                // at y = 50 and go down to 0 and -50.
                int y = 25 * (mergeBaseArm.Abilities.Length - 1);
                int abilityIdx = 0;
                int idx = 0;
                foreach (var ability in abilities)
                {
                    if (!ability.IsEmpty)
                    {
                        // levelUpRate is indexed over all slots, including empty ones, and the
                        // info row index only over the non-empty ones.
                        float rate = levelUpRate[abilityIdx];
                        var obj = CreateAbilityInfo(ability, idx, rate);
                        abilityInfoObjects.Add(obj);
                        obj.transform.SetParent(panelAbilityUp.transform.FindChild("Sprite(AbilityUpManager)"), false);
                        obj.transform.localPosition = new Vector3(0f, y, 0f);
                        obj.SetActive(true);
                        y -= 50;
                        ++idx;
                    }
                    ++abilityIdx;
                }
            }
            panelAbilityUp.SetActive(true);
        }
        else  // 特性付加
        {
            panelAbilityAdd.SetActive(true);
        }

        // Each preselected material gets its pick-order number, and cells that are not built yet
        // get nothing here.
        int selIdx = 0;
        foreach (var sfId in SelectedFangList)
        {
            this.SetSelectedMonsterMark(selIdx, sfId);
            ++selIdx;
        }
        // 選択されている基本武器を再度選択状態にする処理
        if (SelectAbilityUid > -1L)
        {
            _mergeManager.SetNowMark(SelectAbilityUid);
        }
    }

    /// <summary>
    /// Ability-add mode: opens the add panel with no source chosen, clears the merge manager, and
    /// empties the name, description and rate display until OpenDetail picks a source.
    /// </summary>
    public void SetAddAbilityMode()
    {
        mode = Mode.ADD_ABILITY;
        clearPanel();
        UpdateMonsterList();
        UpdateEquipedMonster(false);

        SoundManager.PlaySE("button_on");
        updateModeButton();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ

        setScrollViewRange(true);
        setListWidget(true);
        panelAbilityAdd.SetActive(true);
        _mergeManager.Reset();
        this.SelectAbilityUid = -1L;
        successRateLabel.gameObject.transform.parent.gameObject.SetActive(false);
        abilityNameLabel.text = string.Empty;
        abilityDescLabel.text = string.Empty;
    }

    /// <summary>
    /// Leaves this screen completely. It clears all frames and the home dialog, pushes a
    /// placeholder "/home" frame and then opens the armament menu.
    /// </summary>
    public void SetArmament()
    {
        SoundManager.PlaySE("button_on");
        WindowManager.ClearAllFrame();
        MonoSingleton<HomeManager>.instance.CloseDialog();
        WindowManager.PushDummyFrame("/home");
        MonoSingleton<HomeManager>.Instance.OpenArmamentMenu();
    }

    /// <summary>
    /// SetSellMode sets auto_add_id to 0, so the detailed monster's id is assigned afterwards for
    /// the sell manager to pre-add.
    /// </summary>
    public void SetSellModeSelect()
    {
        SetSellMode();
        _sellManager.auto_add_id = detail_monster_id;
    }

    /// <summary>
    /// Sell mode: clears the previous sell data, shows the sell panel and raises the list's bottom
    /// edge above it. Equipped monsters are shown busy so they cannot be sold.
    /// </summary>
    public void SetSellMode()
	{
        mode = Mode.SELL;
        _sellManager.auto_add_id = 0;
        SoundManager.PlaySE("button_on");
        limit_cost = 0;
        clearPanel();
        UpdateMonsterList();
        UpdateEquipedMonster(false);
        updateModeButton();
        _sellManager.ClearSellData();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ

        panelSell.gameObject.SetActive(true);
        setListWidget(true);
        setScrollViewRange(true);
    }

    public void SetEquipMode()
    {
        mode = Mode.EQUIP;
        SoundManager.PlaySE("button_on");
        clearPanel();
        UpdateMonsterList();
        UpdateMonsterListCostCheck(limit_cost);
        UpdateCurrentEquipedMonster();
        updateModeButton();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        panelEquip.GetComponent<PanelBeltDialog>().Show(PanelBeltDialog.SHOW_MODE.MonsterSword_EquipMode);
        setListWidget(true);
        setScrollViewRange(false);
    }

    /// <summary>
    /// PVP equip mode. A cost limit of 999 makes the cost check pass for every monster. The given
    /// equipment is stored for repainting after a sort and marked busy in the PVP style.
    /// </summary>
    public void SetPvPEquipMode(MonsterFang[] equipFangs)
    {
        mode = Mode.EQUIP_PVP;
        clearPanel();
        UpdateMonsterList();
        limit_cost = 999;   // 制限付けない
        UpdateMonsterListCostCheck(limit_cost);
        pvpEquipedFangs = equipFangs;
        UpdateCurrentEquipedPvpMonster(equipFangs);
        updateModeButton();
        MonoSingleton<HomeManager>.instance.SetBackButton(true);      //HOMEのフレームのBack Funcをおふにしろ
        setListWidget(true);
        setScrollViewRange(false);
    }

    /// <summary>
    /// Hides every sub-panel and the list widgets and closes the detail window if it is open. Each
    /// mode-entry method calls this first and then shows only its own panels.
    /// </summary>
    public void clearPanel()
    {
        if (panelDetail.activeSelf)
        {
            _detailManager.CloseWindow();
        }
        panelSell.gameObject.SetActive(false);
        panelMergeMulti.gameObject.SetActive(false);
        panelTopMenu.SetActive(false);
        panelMerge.gameObject.SetActive(false);
        panelEquip.GetComponent<PanelBeltDialog>().Hide();
        setListWidget(false);
        panelAbilityUp.SetActive(false);
        panelAbilityAdd.SetActive(false);
    }

    // モードボタンの照灯を切り替える
    public UISprite[] spriteModeButton = new UISprite[5]; 	// ボタンの照灯
    /// <summary>
    /// Lights the tab of the current mode: 0 for the list, 1 for all merge and armament-merge
    /// selection steps, 2 for selling. Other modes leave all three tabs off.
    /// </summary>
    private void updateModeButton()
    {
        for (int i = 0; i < 3; i++)
        {
            spriteModeButton[i].spriteName = "btn_menu_off";
        }
        switch(mode)
        {
            case Mode.LIST:
                spriteModeButton[0].spriteName = "btn_menu_on";
                break;
            case Mode.MERGE_BASE:
                spriteModeButton[1].spriteName = "btn_menu_on";
                break;
            case Mode.MERGE_FEED:
            case Mode.MERGE_FEED_MULTI:
            case Mode.ARMAMENT_MERGE:
                spriteModeButton[1].spriteName = "btn_menu_on";
                break;
            case Mode.SELL:
                spriteModeButton[2].spriteName = "btn_menu_on";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// no is the pick-order number shown on the cell. The mark is set only on a built row.
    /// </summary>
    public void SetSelectedMonsterMark(int no, long uid, bool selectable = true)
    {
        int target_index = UserData.Instance.FindFangIndexById(uid);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].SetSelected(target_index % 5, no, selectable);
        }
    }

    public void UnsetSelectedMonsterMark(long uid)
    {
        int target_index = UserData.Instance.FindFangIndexById(uid);
        if (_monsterButtonManager[target_index / 5] != null)
        {
            _monsterButtonManager[target_index / 5].UnsetSelected(target_index % 5);
        }
    }

    public GameObject limitBreakModeButtons;
    /// <summary>
    /// Marks the monsters of the currently selected equip set (three slots) as busy, for equip
    /// mode. Empty slots and fangs that are no longer found are skipped.
    /// </summary>
    public void UpdateCurrentEquipedMonster()
    {
        if (!doneInit) return;
        UserData user_data = UserData.Instance;

        for (int i = 0; i < 3; i++)
        {
            if (user_data.EquipFangSets[user_data.CurrentEquipFangSet][i] != null)
            {
                int target_index = user_data.FindFangIndexById(user_data.EquipFangSets[user_data.CurrentEquipFangSet][i].Id);
                if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
                {
                    _monsterButtonManager[target_index / 5].SetBusy(target_index % 5);
                }
            }
        }
        updateBoxNumber();
    }

    public void UpdateCurrentEquipedPvpMonster(MonsterFang[] equipFangs)
    {
        foreach (var fang in equipFangs)
        {
            if (fang == null) continue;
            int target_index = UserData.Instance.FindFangIndexById(fang.Id);
            if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
            {
                _monsterButtonManager[target_index / 5].SetBusyPVP(target_index % 5);
            }
        }
        updateBoxNumber();
    }

    /// <summary>
    /// Marks every monster in use as equipped (selectable true) or busy (selectable false). This
    /// covers PVP parties, the first Home.MaxFangSet equip sets (3 by default) and the friend
    /// parties. Only built rows are changed.
    /// </summary>
    public void UpdateEquipedMonster(bool selectable = false)
    {
        if (!doneInit) return;
        int maxFangSet = Configure.GetInt("Home.MaxFangSet", 3);

        UserData user_data = UserData.Instance;
        foreach (var parties in user_data.Pvp.Parties)
        {
            foreach (var id in parties)
            {
                // An id of 0 in a PVP party is an empty slot.
                if (id == 0)
                {
                    continue;
                }
                int target_index = user_data.FindFangIndexById(id);
                if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
                {
                    if (selectable)
                    {
                        _monsterButtonManager[target_index / 5].SetEquip(target_index % 5);                        
                    }
                    else
                    {
                        _monsterButtonManager[target_index / 5].SetBusy(target_index % 5);
                    }
                }
            }
        }

        for (int fangSet = 0; fangSet < maxFangSet; fangSet++)
        {
            for (int i = 0; i < 3; i++)
            {
                if (user_data.EquipFangSets[fangSet][i] != null)
                {
                    int target_index = user_data.FindFangIndexById(user_data.EquipFangSets[fangSet][i].Id);
                    if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
                    {
                        if (selectable)
                        {
                            _monsterButtonManager[target_index / 5].SetEquip(target_index % 5);
                        }
                        else
                        {
                            _monsterButtonManager[target_index / 5].SetBusy(target_index % 5);
                        }
                    }
                }
            }
        }

        foreach (var friendParty in user_data.FriendPartyFangs)
        {
            foreach (var fang in friendParty)
            {
                if (fang == null)
                {
                    continue;
                }
                int target_index = user_data.FindFangIndexById(fang.Id);
                if (target_index > -1 && _monsterButtonManager[target_index / 5] != null)
                {
                    if (selectable)
                    {
                        _monsterButtonManager[target_index / 5].SetEquip(target_index % 5);
                    }
                    else
                    {
                        _monsterButtonManager[target_index / 5].SetBusy(target_index % 5);
                    }
                }
            }
        }
        updateBoxNumber();
    }

    /// <summary>
    /// Rebinds each built cell and applies the cost limit, and in PVP also the attribute display.
    /// For example, with limit 999 from PVP equip mode the cost check passes for every monster.
    /// </summary>
    public void UpdateMonsterListCostCheck(int limit)
    {
        if (!doneInit) return;
        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            for (int slot = 0; slot < 5; slot++)
            {
                if (_monsterButtonManager[line_no] != null)
                {
                    // Rebinding first resets each cell, so the cost state comes from the current
                    // fang at that index.
                    _monsterButtonManager[line_no].SetMonster(slot, line_no * 5 + slot);
                    _monsterButtonManager[line_no].SetCostLimit(slot, limit);
                    if (mode == Mode.EQUIP_PVP)
                    {
                        _monsterButtonManager[line_no].SetAttribute(slot);
                    }
                }
            }
        }
        updateBoxNumber();
    }

    /// <summary>
    /// Stores the uid of the monster shown in the detail window for the entry methods that
    /// preselect it.
    /// </summary>
    public void SetDetailUID(long uid)
    {
        detail_monster_id = uid;
    }

    public void ClosePnaelMerge()
    {
        panelMerge.SetActive(false);
    }

    /// <summary>
    /// Shows on every built cell how the monster would raise base_arm's abilities, with ability
    /// icons added when sorting by ABILITY_UP. It does nothing unless the selection capacity is 5,
    /// which is the ability-raise case.
    /// </summary>
    public void UpdateAbilityUpMonster(Armament base_arm)
    {
        if (!doneInit) return;

        if (multiSelectNum != 5) return;

        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            for (int slot = 0; slot < 5; slot++)
            {
                if (_monsterButtonManager[line_no] != null)
                {
                    _monsterButtonManager[line_no].SetAbilityUpMark(slot, base_arm);
                    if (UserData.Instance.GetSortOption(GetSortMode()).SortKey == SortKey.ABILITY_UP)
                    {
                        _monsterButtonManager[line_no].ShowAbility(slot, base_arm.ArmKind);
                    }
                }
            }
        }        
    }

    /// <summary>
    /// Sets how far the list panel and its scroll bar end above the screen bottom: 146 and 170
    /// normally, 222 and 240 when a bottom panel such as sell, multi-feed or ability selection is
    /// open.
    /// </summary>
    void setScrollViewRange(bool panel_active, bool resetPosition = false)
    {
        UIPanel panel = scrollView.gameObject.GetComponent<UIPanel>();
        float area_number = 146f;
        float scroll_bar_number = 170f;
        if (panel_active)
        {
            area_number = 222f;
            scroll_bar_number = 240f;
        }
        panel.bottomAnchor.Set(area_number, area_number);
        panel.Refresh();

        UIProgressBar sb = scrollView.verticalScrollBar;
        if (sb != null)
        {
            UIWidget sb_bg = sb.backgroundWidget;
            if (sb_bg != null)
            {
                sb_bg.bottomAnchor.Set(scroll_bar_number, scroll_bar_number);
            }
            UIWidget sb_fg = sb.foregroundWidget;
            if (sb_fg != null)
            {
                sb_fg.bottomAnchor.Set(scroll_bar_number, scroll_bar_number);
            }
        }

        if (resetPosition)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Shows or hides the list with the panel's alpha rather than deactivating it, so the scroll
    /// view and its rows stay active. The scroll bar, sort and count widgets are toggled with it.
    /// </summary>
    void setListWidget(bool active)
    {
        if (active)
        {
            scrollView.gameObject.GetComponent<UIPanel>().alpha = 1.0f;
        }
        else
        {
            scrollView.gameObject.GetComponent<UIPanel>().alpha = 0.0f;
        }
        scrollBar.SetActive(active);
        sortWidget.SetActive(active);
        numberWidget.SetActive(active);
    }

    /// <summary>
    /// Rebuilds the list and repaints the marks of the current mode. When protect is true, the uid
    /// is also taken out of the current merge, sell or armament-material selection and the
    /// remaining selection marks are drawn again.
    /// </summary>
    public void RecoverySetMode(long uid, bool protect)
    {
        UpdateMonsterList();
        switch (mode)
        {
            case Mode.LIST:
                UpdateEquipedMonster(true);
                break;
            case Mode.EQUIP:
                UpdateMonsterListCostCheck(limit_cost);
                UpdateCurrentEquipedMonster();
                break;
            case Mode.MERGE_BASE:
                UpdateEquipedMonster(true);
                // In base selection a protected monster is removed from the merge manager before
                // the limit-break marks are applied again.
                if (protect)
                {
                    _mergeManager.Remove(uid);
                }
                if (IsLimitBreakMerge)
                {
                    UpdateLimitBreakAvailableMonster();
                }
                else
                {
                    UpdateLimitBreakItemMonster();
                }
                break;
            case Mode.MERGE_FEED:
                UpdateEquipedMonster(false);
                if (protect)
                {
                    _mergeManager.Remove(uid);
                    _mergeManager.SetNowFeedMark(false);
                    if (IsCustomSoul == false)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge == true)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                        }
                    }
                }
                break;
            case Mode.MERGE_FEED_MULTI:
                UpdateEquipedMonster(false);
                if (protect)
                {
                    _mergeManager.Remove(uid);
                    _mergeManager.SetNowFeedMark(true);
                    if (IsCustomSoul == false)
                    {
                        UpdateLimitBreakItemMonster();
                        if (IsLimitBreakMerge == true)
                        {
                            UpdateLimitBreakMergeFeedsMonster(_mergeManager.GetBaseMonsterFang());
                        }
                    }
                }
                break;
            case Mode.ARMAMENT_MERGE:
                UpdateEquipedMonster(false);
                UpdateAbilityUpMonster(mergeBaseArm);
                if (protect)
                {
                    _mergeManager.Remove(uid);
                    _mergeManager.SetNowFeedMark(true);
                    // The id also leaves SelectedFangList, so the armament material count drops
                    // with it.
                    SelectedFangList.Remove(uid);
                }
                break;
            case Mode.SELL:
                UpdateEquipedMonster(false);
                if (protect)
                {
                    _sellManager.Remove(uid);
                    _sellManager.SetNowSellMark();
                }
                break;
            default:
                break;
        }
    }

    public bool IsListMode()
    {
        return mode == Mode.LIST;
    }

    public bool IsArmamentMergeMode()
    {
        return mode == Mode.ARMAMENT_MERGE;
    }

    public bool IsAddAbilityMode
    {
        get
        {
            return mode == Mode.ADD_ABILITY;
        }
    }

    /// <summary>
    /// Toggles id in the armament material list. All old marks are cleared first, then the id is
    /// removed if present, added if there is room, or refused with a cancel sound when
    /// multiSelectNum is reached. Every remaining cell is then renumbered. For example, [A, B] with
    /// a limit of 2 refuses C, and tapping A leaves [B] with B numbered 0.
    /// </summary>
    public void AddArmamentMergeList(long id)
    {
        // Marks are cleared before the list changes, so a removed id does not keep a stale number.
        foreach(var uid in SelectedFangList)
        {
            UnsetSelectedMonsterMark(uid);
        }

        int index = SelectedFangList.FindIndex(x => x == id);
        if (index >= 0)
        {
            SelectedFangList.RemoveAt(index);
            SoundManager.PlaySE("systemCursor");
        }
        else if (SelectedFangList.Count >= multiSelectNum)
        {
            // The list is full, so nothing changes and only the cancel sound plays.
            SoundManager.PlaySE("cancel");
        }
        else
        {
            // 素材として入力欄に追加
            SelectedFangList.Add(id);
            SoundManager.PlaySE("systemCursor");
        }

        int count = 0;
        foreach(var fid in SelectedFangList)
        {
            SetSelectedMonsterMark(count, fid);
            ++count;
        }
    }
    /// <summary>
    /// Limit-break base selection: each built cell shows whether its monster can be limit-broken.
    /// </summary>
    public void UpdateLimitBreakAvailableMonster()
    {
        if (!doneInit) return;
        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            for (int slot = 0; slot < 5; slot++)
            {
                if (_monsterButtonManager[line_no] != null)
                {
                    _monsterButtonManager[line_no].SetLimitBreakAvailable(slot);
                }
            }
        }
    }

    /// <summary>
    /// Narrows the built cells: each enabled cell holding a monster keeps its button enabled only
    /// if callback accepts that monster. It never enables a cell. For example, a cell disabled as
    /// busy stays disabled even if the predicate accepts it.
    /// </summary>
    public void AvailableFilter(System.Predicate<MonsterFang> callback)
    {
        for (int line = 0; line < (monsterBox / 5); line++)
        {
            for (int slot = 0; slot < 5; slot++)
            {
                if (_monsterButtonManager[line] != null)
                {
                    MonsterButton monster = _monsterButtonManager[line].monsterButton[slot];
                    // Cells that are already disabled or empty are left as they are, so several
                    // filters and marks combine as an AND.
                    if (!monster.gameObject.GetComponent<UIButton>().isEnabled) continue;
                    if (monster.Fang == null) continue;
                    monster.gameObject.GetComponent<UIButton>().isEnabled = callback(monster.Fang);
                }
            }
        }
    }

    /// <summary>
    /// Switches base selection to limit-break merge and turns the LimitBreak tab green and the
    /// Normal tab back to the default sprite. Both the button's normal sprite and its background
    /// sprite are set, so hover and idle look the same.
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
    /// Switches base selection back to a normal power-up merge and turns the Normal tab green and
    /// the LimitBreak tab back to the default sprite.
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
    /// Limit-break feed selection: each built cell shows whether its monster can feed target_fang.
    /// </summary>
    public void UpdateLimitBreakMergeFeedsMonster(MonsterFang target_fang)
    {
        if (!doneInit) return;
        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            for (int slot = 0; slot < 5; slot++)
            {
                if (_monsterButtonManager[line_no] != null)
                {
                    _monsterButtonManager[line_no].SetLimitBreakFeeds(slot, target_fang);
                }
            }
        }
    }
    /// <summary>
    /// Marks limit-break item monsters on every built cell; the feed and base flows call this
    /// before their extra marks.
    /// </summary>
    public void UpdateLimitBreakItemMonster()
    {
        if (!doneInit) return;

        for (int line_no = 0; line_no < (monsterBox / 5); line_no++)
        {
            for (int slot = 0; slot < 5; slot++)
            {
                if (_monsterButtonManager[line_no] != null)
                {
                    _monsterButtonManager[line_no].SetLimitBreakItem(slot);
                }
            }
        }
    }

    /// <summary>
    /// Hands the chosen ability source to onDecide, if one is set, and closes the frame, with no
    /// check that a source was chosen.
    /// </summary>
    public void DecideUpAbilityFang()
    {
        SoundManager.PlaySE("button_on");
        if (onDecide != null)
        {
            onDecide(UserData.Instance.FindFangById(SelectAbilityUid));
        }
        WindowManager.PopFrame();
    }

    /// <summary>
    /// Confirms only when a source has been chosen. Otherwise only the sound plays and the frame
    /// stays open.
    /// </summary>
    public void DecideAddAbilityFang()
    {
        SoundManager.PlaySE("button_on");
        if (this.SelectAbilityUid > -1)
        {
            if (onDecide != null)
            {
                onDecide(UserData.Instance.FindFangById(SelectAbilityUid));
            }
            WindowManager.PopFrame();
        }
    }

    /// <summary>
    /// Builds one ability info row from a pool. An AbilityId of 0 uses the blank template with no
    /// text. Position 0 uses the bond-bonus template. For the others the name, level and level-up
    /// chance are filled in, and a chance that rounds to 0 percent hides the balloon.
    /// </summary>
    public GameObject CreateAbilityInfo(Ability ability, int idx, float levelUpRate)
    {
        GameObject obj;
        bool isBlank = false;
        if (ability.AbilityId == 0)
        {
            isBlank = true;
            obj = BlankAbilityBase.Create();
        }
        else if (idx == 0)  // 先頭位置は絆ボーナス特性固定
        {
            obj = NativeAbilityBase.Create();
        }
        else
        {
            obj = AbilityBase.Create();
        }

        if (!isBlank)
        {
            UILabel nameLabel = Util.FindByName(obj, "NameLabel").GetComponent<UILabel>();
            UILabel levelLabel = Util.FindByName(obj, "LevelLabel").GetComponent<UILabel>();
            UILabel levelUpLabel = Util.FindByName(obj, "LevelUpLabel").GetComponent<UILabel>();
            var sprite = Util.FindByName(obj, "Sprite(BalloonProbability)");
            nameLabel.text = ability.Name;
            // At the maximum level the level label shows the localized max text and the maximum,
            // and the same text is added after the name.
            if (ability.Level == ability.MaxLevel)
            {
                levelLabel.text = StringManager.T("System:ABILITY_LEVEL_MAX") + "/" + ability.MaxLevel;
                nameLabel.text = ability.Name + "           " + StringManager.T("System:ABILITY_LEVEL_MAX");
            }
            else
            {
                levelLabel.text = "" + ability.Level + "/" + ability.MaxLevel;
            }
            // The rate is turned into a whole percent, for example 0.07 gives 7. A result of 0
            // hides the chance balloon instead of showing 0.
            int rate = Mathf.RoundToInt(levelUpRate * 100.0f);
            if (rate == 0)
            {
                sprite.SetActive(false);
            }
            else
            {
                sprite.SetActive(true);
                levelUpLabel.text = "" + rate;
            }
        }

        return obj;
    }

    /// <summary>
    /// Updates only the chance balloon of an existing info row after the material changes. The name
    /// and level stay as CreateAbilityInfo set them.
    /// </summary>
    public void UpdateAbilityInfo(GameObject obj, float levelUpRate)
    {
        UILabel levelUpLabel = Util.FindByName(obj, "LevelUpLabel").GetComponent<UILabel>();
        var sprite = Util.FindByName(obj, "Sprite(BalloonProbability)");

        int rate = Mathf.RoundToInt(levelUpRate * 100.0f);
        if (rate == 0)
        {
            sprite.SetActive(false);
        }
        else
        {
            sprite.SetActive(true);
            levelUpLabel.text = "" + rate;
        }
    }

}
