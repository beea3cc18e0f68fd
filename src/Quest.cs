/*
 * Shows the user's quest list in a frame window and lets the user filter it, open a quest's link
 * or claim its reward. QuestManager fetches quests and stats from quests/list and narrows them
 * into items. It sorts and lays them out as pooled rows, with a ribbon before each kind, and each
 * row's QuestItemManager draws one Quest whenever its Quest property is set. Filter buttons toggle
 * bits in questModeFlag, and FilterQuestList then shows or hides the existing rows by ANDing each
 * status with those bits. Claiming a reward calls quests/give_reward and plays a stamp effect;
 * after three seconds it marks the quest Given and filters again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using RenriRia.CS;
using Newtonsoft.Json.Linq;
using Master;
using DG.Tweening;

/// <summary>
/// Draws one quest row; setting Quest redraws it at once, so a pooled row is reused by assigning it
/// a new quest.
/// </summary>
public class QuestItemManager : MonoBehaviour {

    public UISprite backgroundSprite;

    public UILabel itemName;
    public UISprite rewardSprite;
    public UILabel rewardNum;
    public UILabel bottomLabel;
    public UISprite achievedMark;
    public GameObject newMark;
    public GameObject buttonLight;
    public GameObject buttonObject;
    public UILabel buttonLabel;
    public UIButton rewardButton;
    public UISprite buttonSprite;

    Quest quest;
    public Quest Quest { 
        get { return quest; }
        set { quest = value; Redraw(); } }

    /// <summary>
    /// A null quest returns at once, so the row keeps whatever it showed before.
    /// </summary>
    void Redraw() {
        if (quest == null) { return; }

        var userData = RenriRia.CS.Singleton<UserData>.Instance;
        itemName.text = quest.Title;
        // Progress reads the user's stat named by CondStat: with stat 3 and CondNum 5 the label
        // shows the rate text for 3 and 5, and with 5 or more it shows the achieved text.
        if (!string.IsNullOrEmpty(quest.CondStat)) {
            var stat = userData.GetStatNum(quest.CondStat);
            bottomLabel.text = stat >= quest.CondNum ?
                StringManager.T("System:QUEST_ACHIEVED") :
                StringManager.T("System:QUEST_ACHIEVE_RATE", userData.GetStatNum(quest.CondStat), quest.CondNum);
        }

        // Kind is checked before CondStat, so a daily quest whose CondStat is mission_clear still
        // gets the daily sprite; each sprite name is written to both the background sprite and the
        // button's normal sprite.
        var backgroundButton = GetComponent<UIButton>();
        if (quest.Kind == "beginner") {
            backgroundSprite.spriteName = backgroundButton.normalSprite = "Mission_y_btn";
        }
        else if (quest.Kind == "daily") {
            backgroundSprite.spriteName = backgroundButton.normalSprite = "Mission_r_btn";
        }
        else if (quest.CondStat == "mission_clear") {
            backgroundSprite.spriteName = backgroundButton.normalSprite = "Mission_p_btn";
        }
        else {
            backgroundSprite.spriteName = backgroundButton.normalSprite = "Mission_b_btn";
        }

        // Found and Opened both count as not yet done here, and the action button shows for them
        // only if there is a URL to open; Achieved always shows it as the receive button.
        var isCompleted = quest.Status == QuestStatus.Found || quest.Status == QuestStatus.Opened;
        buttonObject.SetActive(!string.IsNullOrEmpty(quest.Url) && isCompleted);
        buttonLight.SetActive(quest.Status == QuestStatus.Achieved);
        if (quest.Status == QuestStatus.Found || quest.Status == QuestStatus.Opened) {
            buttonLabel.text = StringManager.T("System:MISSION_TRY");
            rewardButton.hoverSprite = rewardButton.normalSprite = "button_general_small_green"; ;
        }
        else if (quest.Status == QuestStatus.Achieved) {
            buttonObject.SetActive(true);
            buttonLabel.text = StringManager.T("System:MISSION_RECEIVE");
            rewardButton.hoverSprite = rewardButton.normalSprite = "button_general_small"; ;
        }

        // The stamp's rotation is reset to 20 degrees on every redraw, because the rotation tween
        // turns it and the row may come back from the pool.
        achievedMark.transform.localRotation = Quaternion.Euler(0, 0, 20);
        if (quest.Status == QuestStatus.Achieved) {
            achievedMark.gameObject.SetActive(true);
            var stamp = StringManager.T("System:QUEST_CLEAR_STAMP");
            achievedMark.spriteName = stamp;
            // Achieved restarts the stamp's rotation tween from its beginning, while Given shows
            // the done stamp standing still with the tween off.
            var rotateTween = achievedMark.GetComponent<TweenRotation>();
            rotateTween.enabled = true;
            rotateTween.ResetToBeginning();
        }
        else if (quest.Status == QuestStatus.Given) {
            achievedMark.gameObject.SetActive(true);
            var stamp = StringManager.T("System:QUEST_DONE_STAMP");
            achievedMark.spriteName = stamp;
            var rotateTween = achievedMark.GetComponent<TweenRotation>();
            rotateTween.enabled = false;
        }
        else {
            achievedMark.gameObject.SetActive(false);
        }
        // The new mark shows only while the quest is Found; OnItemClick moves a clicked quest to
        // Opened.
        newMark.gameObject.SetActive(quest.Status == QuestStatus.Found);
        if (quest.Reward != null) {
            var displayInfo = quest.Reward.GetDisplayInfo();
            // A reward whose display info can't be built opens an error dialog and hides this row.
            if (displayInfo == null) {
                CommonDialog.Instance.Open("MASTER DATA ERROR", "The reward for quest " + quest.Id + " does not exist.",
                null, "DEFAULT_CLOSE");
                this.gameObject.SetActive(false);
            }
            else {
                rewardSprite.atlas = displayInfo.atlas;
                rewardSprite.spriteName = displayInfo.spriteName;
                // A count of 1 or less shows no count text, while 3 shows "x3".
                if (displayInfo.num > 1) {
                    rewardNum.text = "x" + displayInfo.num;
                }
                else {
                    rewardNum.text = string.Empty;
                }
            }
        }
        else {
            rewardSprite.atlas = null;
            rewardNum.text = string.Empty;
        }
        // ClickQuestInfo parses this object name to find the quest, so "Quest:42" leads back to Id
        // 42.
        name = "Quest:" + quest.Id;
    }
}

public class QuestManager : FrameWindowBase {

    public UIScrollView scrollView;
    public GameObject itemNotFound;
    public UIButton filterNewButton;
    public UIButton filterArchiveButton;
    public UIButton filterDoneButton;
    public UISprite filterArchiveSprite;
    public UISprite filterDoneSprite;
    public PoolBehavior itemPool;
    public PoolBehavior ribbonPool;
    public Transform animationContainer;
    public UISprite clearSprite;
    public UISprite doneSprite;
    public UILabel headerTxt;

    /// <summary>
    /// allItems holds the last list from the server; items is the filtered subset that ReloadItems
    /// builds for Redraw.
    /// </summary>
    public List<Quest> allItems = new List<Quest>();
    IEnumerable<Quest> items;
    List<GameObject> ribbons = new List<GameObject>();
    List<QuestItemManager> itemManagers = new List<QuestItemManager>();
    bool isDebugMode = false;
    /// <summary>
    /// Bits of QuestShowMode, where a set bit means that filter is on; FilterQuestList also ANDs it
    /// with each quest's status value.
    /// </summary>
    private int questModeFlag;
    private bool loaded;
    /// <summary>
    /// Raised by one for each reward effect, so each new effect panel draws above the earlier ones.
    /// </summary>
    private int sortOrder = 0;
    /// <summary>
    /// Set after a reward is given, so UpdateSummary forces a user refresh even when the achieved
    /// count is unchanged.
    /// </summary>
    private bool questUpdated = false;

    public override IObservable<Unit> OnFrameStart(FrameOption opt) {
        if (opt != null) {
            opt.Background = "home";
            opt.HeaderTitle = StringManager.T("System:QUEST_TITLE");
            opt.HeaderDesc = StringManager.T("System:QUEST_INFO");
            isDebugMode = opt.urlParam.ContainsKey("debug");
        }

        headerTxt.text = StringManager.T("System:QUEST_TITLE");
        clearSprite.spriteName = StringManager.T("System:QUEST_CLEAR_STAMP");
        doneSprite.spriteName = StringManager.T("System:QUEST_DONE_STAMP");

        // The list arrives in a callback; until it runs, loaded stays false and the empty-list
        // notice stays hidden.
        MonoAutoSingleton<WebApiManager>.instance.Request("quests/list", null, (result) => {
            var userData = RenriRia.CS.Singleton<UserData>.Instance;
            userData.QuestChanged = false;
            allItems = JsonUtil.Deserialize<List<Quest>>(result["quests"]);
            userData.UpdateStat(JsonUtil.Deserialize<int[][]>(result["stats"]));
            loaded = true;
            ReloadItems();

            // The default view has New and Clear on and Done off, which matches the button colors
            // set on the next line.
            questModeFlag = (int)(QuestShowMode.New | QuestShowMode.Clear);
            InitializeFilterButtonColors();
            FilterQuestList();
            scrollView.ResetPosition();
        });

        return null;
    }

    public override IObservable<Unit> OnFrameActivate() {
        // A refetch happens only when UserData flags a quest change; otherwise the rows from the
        // last load stay.
        if (RenriRia.CS.Singleton<UserData>.Instance.QuestChanged) {
            MonoAutoSingleton<WebApiManager>.instance.Request("quests/list", null, (result) => {
                var userData = RenriRia.CS.Singleton<UserData>.Instance;
                userData.QuestChanged = false;
                // The new list is merged rather than assigned, so quests the user had not yet
                // opened keep their new mark.
                ReplaceItems(JsonUtil.Deserialize<List<Quest>>(result["quests"]));
                userData.UpdateStat(JsonUtil.Deserialize<int[][]>(result["stats"]));
                loaded = true;
                ReloadItems();

                questModeFlag = (int)(QuestShowMode.New | QuestShowMode.Clear);
                InitializeFilterButtonColors();
                FilterQuestList();
                scrollView.ResetPosition();
                questUpdated = false;
            });
        }
        HomeManager.Instance.fairyManager.Switch(FairyPosition.Front, false);
        HomeManager.Instance.fairyManager.SetText(StringManager.T("Fairy:OPEN_MISSIONS"));
        return null;
    }

    public override IObservable<Unit> OnFrameDeactivate() {
        // The summary is worked out again on leaving, so a changed achieved count or a given
        // reward reaches the home screen.
        UpdateSummary();
        HomeManager.Instance.fairyManager.Back();
        return Observable.Return(Unit.Default);
    }

    void ReplaceItems(List<Quest> newQuests) {
        // A quest that is Found locally but Opened from the server stays Found, and an Opened
        // quest with no earlier entry becomes Found, so both still show as new.
        allItems = newQuests.Select(q => {
            var old = allItems.FirstOrDefault(q2 => q.Id == q2.Id);
            if (old != null && old.Status == QuestStatus.Found && q.Status == QuestStatus.Opened) { q.Status = QuestStatus.Found; }
            if (old == null && q.Status == QuestStatus.Opened) { q.Status = QuestStatus.Found; }
            return q;
        }).ToList();
        UpdateSummary();
    }

    void UpdateSummary() {
        // Found is reset to zero every time; the full user refresh runs only if the achieved count
        // differs from the saved one or a reward was given.
        var saved = Singleton<UserData>.Instance.QuestSummary.Achieved;
        var achieved = allItems.Count(q => q.Status == QuestStatus.Achieved);
        Singleton<UserData>.Instance.QuestSummary.Achieved = achieved;
        Singleton<UserData>.Instance.QuestSummary.Found = 0;
        if (achieved != saved || questUpdated) {
            MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
        }
    }

    void ReloadItems() {
        // Debug mode ignores the server list and shows the first ten quest templates, each as
        // Found.
        if (isDebugMode) {
            items = Master.QuestTemplate.Dict.Values.Take(10).Select(it => {
                var item = new Quest() { Id = it.Id, QuestId = it.Id, Status = QuestStatus.Found };
                return item;
            }).ToList();
        }
        else {
            items = allItems;
            // The filters chain, with ToList after each step: New keeps Found, Opened, Given and
            // Achieved; Clear then drops Given; Done drops Given and Hidden.
            if ((questModeFlag & (int)(QuestShowMode.New)) != 0) {
                items = items.Where(i => i.Status == QuestStatus.Found || i.Status == QuestStatus.Opened || i.Status == QuestStatus.Given || i.Status == QuestStatus.Achieved).ToList();
            }
            if ((questModeFlag & (int)(QuestShowMode.Clear)) != 0) {
                items = items.Where(i => i.Status != QuestStatus.Given).ToList();
            }
            if ((questModeFlag & (int)(QuestShowMode.Done)) != 0) {
                items = items.Where(i => i.Status != QuestStatus.Given && i.Status != QuestStatus.Hidden).ToList();
            }
        }
        Redraw();
    }

    string GetQuestOrder(Quest quest) {
        // The sort key joins the kind, 0 for Achieved or 1 otherwise, and QuestId, so claimable
        // quests come first within a kind: "daily:0:7" sorts before "daily:1:3".
        return quest.Kind + ":" + (quest.Status == QuestStatus.Achieved ? 0 : 1) + ":" + quest.QuestId;
    }

    void Redraw() {
        // All rows and ribbons go back to their pools before rebuilding, so a redraw never stacks
        // on top of the old layout.
        foreach (var itemManager in itemManagers) {
            itemPool.Release(itemManager.gameObject);
        }
        itemManagers.Clear();
        foreach (var ribbon in ribbons) {
            ribbonPool.Release(ribbon);
        }
        ribbons.Clear();

        string lastKind = null;
        foreach (var item in items.OrderBy(it => GetQuestOrder(it))) {
            // Items are sorted by kind first, so a ribbon is made only when the kind changes,
            // giving one ribbon per kind group.
            if (lastKind != item.Kind) {
                var ribbonObj = CreateRibbon(item.KindName);
                ribbons.Add(ribbonObj);
                ribbonObj.transform.parent = scrollView.transform;
                ribbonObj.transform.localScale = new Vector3(0.8f, 0.8f);
                ribbonObj.SetActive(true);
                // The ribbon is named after its kind, so FilterQuestList can hide a ribbon whose
                // kind has no visible quest.
                ribbonObj.name = item.Kind;
                lastKind = item.Kind;
            }
            var obj = itemPool.Create();
            obj.transform.parent = scrollView.transform;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            var manager = obj.GetComponent<QuestItemManager>();
            manager.Quest = item;
            itemManagers.Add(manager);
        }
        // The empty notice shows only after a load has finished.
        itemNotFound.SetActive(items.Count() == 0 && loaded);
    }

    GameObject CreateRibbon(string name) {
        var ribbonObj = ribbonPool.Create();
        var title = ribbonObj.transform.GetChild(0).Find("RibbonTitle").GetComponent<UILabel>();
        title.text = name;
        return ribbonObj;
    }

    public void OnItemClick() {
        SoundManager.PlaySE("button_on");
        // The clicked button sits two levels below the row object that holds the QuestItemManager.
        var itemObj = UIButton.current.transform.parent.parent.GetComponent<QuestItemManager>();
        var item = itemObj.Quest;
        // Opening a Found quest clears its new state. Achieved claims the reward, and any other
        // status closes the modal and then opens the quest's URL.
        if (item.Status == QuestStatus.Found) { item.Status = QuestStatus.Opened; }
        if (item.Status == QuestStatus.Achieved) {
            ShowQuestAchievedEffect(itemObj, UIButton.current);
        }
        else {
            var sequence = DOTween.Sequence();
            sequence.Append(HomeManager.instance.panelManager.CloseModal());
            sequence.AppendCallback(() => {
                HomeManager.instance.OpenUrl(item.Url);
            });
        }
    }

    void ShowQuestAchievedEffect(QuestItemManager itemManager, UIButton uiButton) {
        // The button is disabled at once, so the reward can't be requested twice while the effect
        // plays.
        uiButton.enabled = false;
        var itemObj = itemManager.Quest;
        GameObject animObj = null;
        var effectObj = UnityEngine.Object.Instantiate(animationContainer);
        effectObj.SetParent(itemManager.transform);
        effectObj.localScale = Vector3.one;
        effectObj.position = itemManager.achievedMark.transform.position;
        effectObj.GetComponent<UIPanel>().sortingOrder = sortOrder;
        sortOrder++;
        animObj = effectObj.Find("Effect188_QuestAchievedLong").gameObject;
        var confettiPS = animObj.GetComponentInChildren(typeof(ParticleSystem)) as Component;
        // The confetti is moved under this manager and is destroyed on its own after the delay.
        confettiPS.transform.SetParent(transform);
        animObj.SetActive(true);
        // The static stamp is blanked, so only the animated stamp shows during the effect.
        itemManager.achievedMark.spriteName = string.Empty;
        var doneStampName = StringManager.T("System:QUEST_DONE_STAMP");
        animObj.transform.Find("Container/Sprite(FinishMark)/Sprite")
        .GetComponent<UISprite>().spriteName = doneStampName;

        var param = new JObject() {
            { "quest_id", itemObj.QuestId },
            { "id", itemObj.Id }
        };
        WebApiManager.instance.Request("quests/give_reward", param, (res) => {
            var userData = RenriRia.CS.Singleton<UserData>.Instance;
            userData.Update(res);
            questUpdated = true;
            // The row is taken out of itemManagers, so a filter pass during the three-second
            // effect leaves it alone; it is added back once its status is Given.
            itemManagers.Remove(itemManager);

            if (uiButton == null) {
                itemObj.Status = QuestStatus.Given;
                if (!itemManagers.Contains(itemManager)) { itemManagers.Add(itemManager); }
            }
            else {
                uiButton.gameObject.SetActive(false);
                // After three seconds the stamp returns to 20 degrees with the done sprite and the
                // quest becomes Given. The effect objects are then destroyed and the list filtered
                // again, which may hide the row.
                StartCoroutine(WaitSeconds(3f, () => {
                    itemManager.achievedMark.GetComponent<TweenRotation>().enabled = false;
                    itemManager.achievedMark.transform.rotation = Quaternion.Euler(0, 0, 20);
                    itemManager.achievedMark.spriteName = doneStampName;
                    itemObj.Status = QuestStatus.Given;
                    UnityEngine.Object.Destroy(confettiPS.gameObject);
                    UnityEngine.Object.Destroy(animObj);
                    if (!itemManagers.Contains(itemManager)) { itemManagers.Add(itemManager); }
                    FilterQuestList();
                }));
            }
        });
    }

    IEnumerator WaitSeconds(float time, System.Action cb) {
        yield return new WaitForSeconds(time);
        cb();
    }

    public void ClickFilterNewOrInComplete() {
        SoundManager.PlaySE("button_on");
        // The bit is passed before it is toggled: a filter that is on turns grey as it switches
        // off, and one that is off turns white as it switches on.
        ChangeButtonColor(filterNewButton, null, (questModeFlag & (int)(QuestShowMode.New)) != 0);
        ChangeFlag(QuestShowMode.New);
        FilterQuestList();
    }

    public void ClickFilterClear() {
        SoundManager.PlaySE("button_on");
        ChangeButtonColor(filterArchiveButton, filterArchiveSprite, (questModeFlag & (int)(QuestShowMode.Clear)) != 0);
        ChangeFlag(QuestShowMode.Clear);
        FilterQuestList();
    }

    public void ClickFilterDone() {
        SoundManager.PlaySE("button_on");
        ChangeButtonColor(filterDoneButton, filterDoneSprite, (questModeFlag & (int)(QuestShowMode.Done)) != 0);
        ChangeFlag(QuestShowMode.Done);
        FilterQuestList();
    }

    void InitializeFilterButtonColors() {
        ChangeButtonColor(filterNewButton, null, false);
        ChangeButtonColor(filterArchiveButton, filterArchiveSprite, false);
        // Grey marks a filter that is off, so Done starts grey while New and Clear start white.
        ChangeButtonColor(filterDoneButton, filterDoneSprite, true);
    }

    void ChangeFlag(QuestShowMode qsm) {
        // Toggles one bit, so with the flag at New|Clear, ChangeFlag(Clear) leaves just New.
        if ((questModeFlag & (int)qsm) != 0) {
            questModeFlag &= ~(int)qsm;
        }
        else {
            questModeFlag |= (int)qsm;
        }
    }

    public void ClickBackButton() {
        MonoSingleton<HomeManager>.Instance.panelManager.Hill.ClickBack();
    }

    public void ClickQuestInfo() {
        SoundManager.PlaySE("button_on");
        // The button name has the form "Quest:<Id>" set by QuestItemManager; First throws if no
        // quest in allItems has that id.
        var id = int.Parse(UIButton.current.name.Split(':')[1]);
        var item = allItems.First(i => i.Id == id);
        MonoSingleton<HomeManager>.Instance.fairyManager.SetText(item.Desc);
    }

    void ChangeButtonColor(UIButton button, UISprite sprite, bool isActive) {
        var showMode = true;
        var hideMode = false;
        if (isActive == hideMode) {
            button.defaultColor = Color.white;
            if (sprite != null) {
                sprite.color = Color.white;
            }
        }
        else if (isActive == showMode) {
            button.defaultColor = Color.grey;
            if (sprite != null) {
                sprite.color = Color.grey;
            }
        }
    }

    void FilterQuestList() {
        var questItems = new List<Quest>();
        foreach (var itemManager in itemManagers) {
            // A row stays visible only if its status value shares a bit with questModeFlag.
            itemManager.gameObject.SetActive(((int)itemManager.Quest.Status & questModeFlag) != 0);

            if (((int)itemManager.Quest.Status & questModeFlag) != 0) {
                questItems.Add(itemManager.Quest);
            }
        }
        ribbons.ForEach(ribbon => {
            ribbon.SetActive(questItems.Any(quest => quest.Kind == ribbon.name));
        });
        UpdateScrollView();
    }

    void UpdateScrollView() {
        // The grid repositions to close gaps left by hidden rows. If the content fits without
        // vertical scrolling, the view snaps back to its start; otherwise it only updates its
        // position.
        scrollView.GetComponent<UIGrid>().enabled = true;
        scrollView.GetComponent<UIGrid>().Reposition();
        scrollView.UpdateScrollbars(true);
        if (!scrollView.shouldMoveVertically) {
            scrollView.ResetPosition();
        }
        else {
            scrollView.UpdatePosition();
        }
    }
}

/// <summary>
/// One quest (mission) of the user as quests/list sends it: its kind, the stat and number that
/// achieve it, its status and reward.
/// </summary>
public class Quest {
    public int Id;
    public int QuestId;
    public string Title;
    public string Desc;
    public string Kind;
    public string KindName;
    /// <summary>
    /// Stat key read through UserData.GetStatNum; when it is empty the row shows no progress text.
    /// </summary>
    public string CondStat;
    public int CondNum;
    /// <summary>
    /// Besides the plain comparisons, FilterQuestList ANDs this value with QuestShowMode bits.
    /// </summary>
    public QuestStatus Status;
    public string Url;
    public PresentAction Reward;
}
