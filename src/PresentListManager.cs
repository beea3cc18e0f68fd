/*
 * Shows the player's gifts as one button per gift and opens them through the web API, either one
 * at a time or all unread ones in a single request. SetPresentButtons rebuilds the whole list from
 * the UserData singleton, filtered by the unread_only flag. It runs on activation, on each filter
 * toggle and after each server reply. OpenPresent and OpenAllPresent share the busy flag so only
 * one request runs at a time. Their callbacks mark gifts read, adjust paid emeralds, apply the
 * server result to UserData, report currency changes to FiveRocks, rebuild the list and then open
 * the dialog. For the bulk path, GetTotalItemAmount merges the opened gifts' display entries into
 * one summary per kind before the dialog shows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Master;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;
using UnityEngine;

public class PresentListManager : FrameWindowBase {
    private const int present_box_number = 100;
    public PresentDialogManager presentDialogManager;
    public GameObject ButtonAllRead;

    public UIScrollView scrollView;
    public GameObject presentButtonBase;
    private GameObject labelPresentOver;
    public UIButton buttonSprite;
    public UILabel expriteText;
    public UIGrid grid;
    /// <summary>
    /// Filter flag read by SetPresentButtons: false lists gifts whose Read is false, true lists
    /// gifts whose Read is true; it also picks the filter button sprite and shows expriteText only
    /// when true.
    /// </summary>
    private bool unread_only;
    public Transform iconContainer;

    /// <summary>
    /// Clones created by makePresentButton; SetPresentButtons destroys and clears them all before
    /// each rebuild, and their count sets the next clone's vertical slot.
    /// </summary>
    public List<GameObject> presentButtons = new List<GameObject>();
    /// <summary>
    /// Set when a gift request starts and cleared in its success callback, or at once when no
    /// request is needed; while set, OpenPresent and OpenAllPresent return without doing anything.
    /// </summary>
    private bool busy;

    // フレームのActivate
    public override IObservable<Unit> OnFrameActivate()
    {
        // Each activation starts from the listing of unread gifts, whatever filter was chosen last
        // time.
        this.unread_only = false;
        expriteText.text = StringManager.T("System:PRESENT_EXPIRATION_DATE");
        this.SetPresentButtons();
        // 妖精のセット
        MonoSingleton<HomeManager>.Instance.fairyManager.Switch(FairyPosition.Front, false);
        MonoSingleton<HomeManager>.Instance.fairyManager.SetText(
            StringManager.T("Fairy:OPEN_PRESENTS"));
        return null;
    }

    // フレームのDeactivate
    public override IObservable<Unit> OnFrameDeactivate()
    {
        // Hides the fairy when the frame is left; activation brings it back to the front.
        MonoSingleton<HomeManager>.Instance.fairyManager.Switch(FairyPosition.Hidden, false);
        return null;
    }

    public void SetPresentButtons() {
        this.buttonSprite.normalSprite = this.buttonSprite.disabledSprite = !this.unread_only ? "present_filter_btn" : "present_filter_off_btn";
        this.expriteText.gameObject.SetActive(this.unread_only);
        // DestroyImmediate removes the old clones within this call, so grid.Reposition further
        // down lays out only the new buttons rather than objects still waiting for end-of-frame
        // destruction.
        foreach (GameObject obj in this.presentButtons) {
            if (obj != null) {
                UnityEngine.Object.DestroyImmediate(obj);
            }
        }
        this.presentButtons.Clear();
        // Walks from the last index to the first, so the highest-index gift that passes the filter
        // gets the first button and the top slot.
        for (int i = Singleton<UserData>.Instance.Presents.Count - 1; i >= 0; i--)
        {
            // Gifts that do not match the filter are skipped; the index i, not the button count,
            // is passed on so each button keeps its position in Presents.
            if ((this.unread_only && !Singleton<UserData>.Instance.Presents[i].Read) || (!this.unread_only && Singleton<UserData>.Instance.Presents[i].Read)) continue;
            this.makePresentButton(i);
        }
        
        this.scrollView.RestrictWithinBounds(true);
        List<UserData.Present> presentList = Singleton<UserData>.Instance.UnreadPresents();
        int unreadPresentsCount = presentList.Count;

        // Open-all is offered only while the unread listing is shown and at least one unread gift
        // exists.
        this.ButtonAllRead.SetActive(unreadPresentsCount > 0 && !unread_only);
        // The template stays hidden; each clone is activated on its own in makePresentButton.
        this.presentButtonBase.SetActive(false);
        // Reposition runs after all clones exist, then the scroll view is reset so the list starts
        // from its beginning.
        this.grid.Reposition();
        this.scrollView.ResetPosition();
    }

    
    /// <summary>
    /// Clones the hidden template for the gift at index no under iconContainer and fills it from
    /// UserData.Presents[no]. Position uses the count of buttons already made: the first sits at y
    /// 60, the third (num 2) at -120*2+60 = -180. The name is one-based and zero-padded, so index 4
    /// becomes Present005.
    /// </summary>
    private void makePresentButton(int no) {
        int num = this.presentButtons.Count;
        GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.presentButtonBase);
        gameObject.SetActive(true);
        gameObject.transform.parent = this.iconContainer;
        gameObject.transform.localPosition = new Vector3(0f, (float)(-120 * num + 60), 0f);
        gameObject.transform.localScale = Vector3.one;
        gameObject.name = "Present" + string.Format("{0:D3}", no + 1);
        UserData.Present present = Singleton<UserData>.Instance.Presents[no];
        string message = present.Message;
        string createDate = present.CreatedAt.ToString("yyyy/MM/dd HH:mm");
        PresentButton presentButton = gameObject.GetComponent<PresentButton>();
        presentButton.SetOpenIcon(present.Read);

        // SetData receives the translated message cut by StringManager.Truncate at 64, the
        // creation time as yyyy/MM/dd HH:mm, the list index, the gift's display entries and this
        // manager.
        var description = StringManager.Truncate(StringManager.GetTranslatedMessage(message), 64);
        presentButton.SetData(description, createDate, no, present.ActionInfo.GetDisplayInfoList(), this);
        this.presentButtons.Add(gameObject);
    }
    
    // プレゼントを開ける
    public void OpenPresent(int index) {

        // An already read gift only shows its dialog; an unread one is first sent to
        // /presents/read by id. The display list is taken before the request, so the dialog shows
        // the gift's contents as they were when it was clicked.
        if (this.busy) {
            return;
        }
        this.busy = true;
        var isRead = Singleton<UserData>.Instance.Presents[index].Read;
        var displayList = Singleton<UserData>.Instance.Presents[index].ActionInfo.GetDisplayInfoList();
        if(!isRead) {
            JObject req = new JObject();
            var present = Singleton<UserData>.Instance.Presents[index];
            req["id"] = present.Id;
            MonoAutoSingleton<WebApiManager>.Instance.Request(
                "/presents/read", req,
                delegate(Newtonsoft.Json.Linq.JToken res) {
                    // Currency totals are captured before the result is applied so the changes
                    // below can be reported per currency.
                    var beforeEmerald = Singleton<UserData>.Instance.Emerald;
                    var beforeGold = Singleton<UserData>.Instance.Gold;
                    var beforeScale = Singleton<UserData>.Instance.Scale;
                    UserData.PresentCommandResult presentResult = JsonUtil.Deserialize<UserData.PresentCommandResult>(res["action_result"]);
                    // When the result has no Action the gift is not marked read locally, yet the
                    // dialog still opens and the list is still rebuilt below.
                    if (presentResult.Action != null) {
                        var message = StringManager.T("System:PRESENT_GOT_ITEM", 
                                presentResult.Action.ToPresentCommand().ToDescriptionString(false));
                        // Logged only when the Dev condition holds.
                        Configure.Condition("Dev", delegate
                        {
                            Debug.Log("OpenPresent:" + message);
                        });
                        message = StringManager.Truncate(StringManager.GetTranslatedMessage(message), 64);

                        Singleton<UserData>.Instance.Presents[index].Read = true;
                        // UpdateEmerald runs before the server result is applied; for a
                        // paid-emerald gift it raises PaidEmerald by the gift's amount.
                        this.UpdateEmerald(present);
                        presentResult.UpdateUserData(Singleton<UserData>.Instance);
                        // Each event carries the signed change, e.g. Emerald going from 100 to 130
                        // reports 30.
                        if (beforeEmerald != Singleton<UserData>.Instance.Emerald) {
                            FiveRocksUnity.FiveRocks.TrackEvent("emerald", "present",
                                string.Empty, string.Empty, (Singleton<UserData>.Instance.Emerald - beforeEmerald));
                        }
                        if (beforeGold != Singleton<UserData>.Instance.Gold) {
                            FiveRocksUnity.FiveRocks.TrackEvent("gold", "present",
                                string.Empty, string.Empty, (Singleton<UserData>.Instance.Gold - beforeGold));
                        }
                        if (beforeScale != Singleton<UserData>.Instance.Scale) {
                            FiveRocksUnity.FiveRocks.TrackEvent("scale", "present",
                                string.Empty, string.Empty, (Singleton<UserData>.Instance.Scale - beforeScale));
                        }

                    }
                    // Dialog and rebuild follow whether or not an Action came back; busy is
                    // released last.
                    presentDialogManager.OpenDialog(this, displayList);
                    this.SetPresentButtons();
                    this.busy = false;
                }, null);
        }else
        {
            // Already read: there is no server call, so busy is released at once.
            this.presentDialogManager.OpenDialog(this, displayList);
            this.busy = false;
        }
    }
    // 全てのプレゼントを開ける
    public void OpenAllPresent() {
        // Sends every unread gift id in one /presents/read_by_ids request; with none unread the id
        // array is empty. The reply carries action_results and ids.
        if (this.busy) {
            return;
        }
        this.busy = true;
        JObject req = new JObject();
        var presentList = Singleton<UserData>.Instance.UnreadPresents();
        req["ids"] = new JArray(presentList.Select(p1 => p1.Id));
       
        MonoAutoSingleton<WebApiManager>.Instance.Request(
            "/presents/read_by_ids", req,
            delegate(Newtonsoft.Json.Linq.JToken res) {
                var beforeEmerald = Singleton<UserData>.Instance.Emerald;
                var beforeGold = Singleton<UserData>.Instance.Gold;
                var beforeScale = Singleton<UserData>.Instance.Scale;
                int count = 0;
                
                var presentResult = JsonUtil.Deserialize<List<UserData.PresentCommandResult>>(res["action_results"]);
                var ids = JsonUtil.Deserialize<List<int>>(res["ids"]);
                // Collects the display entries of every gift whose id the server returned,
                // flattened into one list for GetTotalItemAmount; it does not depend on the Read
                // flags set below.
                var openedPresents = Singleton<UserData>.Instance.Presents
                            .Where(p1 => ids.Contains(p1.Id)).SelectMany(x => x.ActionInfo.GetDisplayInfoList()).ToList();
                // Results are matched to ids by position; count advances for every result, so a
                // null action leaves its gift unopened locally without shifting later pairings.
                foreach (UserData.PresentCommandResult commandResult in presentResult) {
                    if (commandResult.Action != null) {
                        // Find returns the first gift with that id.
                        var targetPresets = Singleton<UserData>.Instance.Presents.Find(f => f.Id == ids[count]);
                        targetPresets.Read = true;
                        this.UpdateEmerald(targetPresets);
                        commandResult.UpdateUserData(Singleton<UserData>.Instance);
                        if (beforeEmerald != Singleton<UserData>.Instance.Emerald) {
                            FiveRocksUnity.FiveRocks.TrackEvent("emerald", "present",
                                string.Empty, string.Empty, (Singleton<UserData>.Instance.Emerald - beforeEmerald));
                        }
                        if (beforeGold != Singleton<UserData>.Instance.Gold) {
                            FiveRocksUnity.FiveRocks.TrackEvent("gold", "present",
                                string.Empty, string.Empty, (Singleton<UserData>.Instance.Gold - beforeGold));
                        }
                        if (beforeScale != Singleton<UserData>.Instance.Scale) {
                            FiveRocksUnity.FiveRocks.TrackEvent("scale", "present",
                                string.Empty, string.Empty, (Singleton<UserData>.Instance.Scale - beforeScale));
                        }
                        // Baselines move after each gift, so each event reports that gift's own
                        // change: two gifts of 10 emeralds give two events of 10, not 10 and 20.
                        beforeEmerald = Singleton<UserData>.Instance.Emerald;
                        beforeGold = Singleton<UserData>.Instance.Gold;
                        beforeScale = Singleton<UserData>.Instance.Scale;
                    }
                    count++;

                }
                // The list is rebuilt before the dialog opens, and the dialog gets the merged
                // totals rather than one entry per gift.
                this.SetPresentButtons();
              
                List<PresentAction.DisplayInfo> totalInfo = GetTotalItemAmount(openedPresents);
               
                presentDialogManager.OpenDialog(this, totalInfo);

                this.busy = false;
            }, null);
    }

    /// <summary>
    /// Merges display entries into at most one entry each for emeralds (free and paid together),
    /// gold and scale, followed by one entry per distinct sprite name for stack items, cards and
    /// arms, in that order. Entries of any other type are left out of the result. Counts are summed
    /// per group; e.g. gold entries of 100 and 250 become a single entry with num 350.
    /// </summary>
    private List<PresentAction.DisplayInfo> GetTotalItemAmount(List<PresentAction.DisplayInfo> openedPresent)
    {
        List<PresentAction.DisplayInfo> infoList = new List<PresentAction.DisplayInfo>();
        //エメラルド
        List<PresentAction.DisplayInfo> emeraldInfo = openedPresent.Where(x => x.type == PresentAction.DisplayInfoType.Emerald || x.type == PresentAction.DisplayInfoType.PaidEmerald).ToList();
        if (emeraldInfo.Count != 0)
        {
            PresentAction.DisplayInfo info = new PresentAction.DisplayInfo();
            int emerald = emeraldInfo.Select(x => x.num).Sum();
            // The merged entry starts from the first matching entry and keeps its other fields,
            // with only itemName and num replaced; a mix of Emerald and PaidEmerald therefore
            // keeps the first one's type.
            info = emeraldInfo[0];
            info.itemName = StringManager.T("System:PRESENT_EMERALD", emerald);
            info.num = emerald;
            infoList.Add(info);
        }

        //ゴールド
        List<PresentAction.DisplayInfo> goldInfo = openedPresent.Where(x => x.type == PresentAction.DisplayInfoType.Gold).ToList();
        if (goldInfo.Count != 0)
        {           
                PresentAction.DisplayInfo info = new PresentAction.DisplayInfo();
                int gold = goldInfo.Select(x => x.num).Sum();
                info = goldInfo[0];
                info.itemName = StringManager.T("System:PRESENT_GOLD", gold);
                info.num = gold;
                infoList.Add(info);
        }
        //スケール
        List<PresentAction.DisplayInfo> scaleInfo = openedPresent.Where(x => x.type == PresentAction.DisplayInfoType.Scale).ToList();
        if (scaleInfo.Count != 0)
        {
            PresentAction.DisplayInfo info = new PresentAction.DisplayInfo();
            int scale = scaleInfo.Select(x => x.num).Sum();
            info = scaleInfo[0];
            info.itemName = StringManager.T("System:PRESENT_SCALE", scale);
            info.num = scale;
            infoList.Add(info);
        }
            //倉庫アイテム
            List<PresentAction.DisplayInfo> stackItemInfo = openedPresent.Where(x => x.type == PresentAction.DisplayInfoType.StackItem).ToList();
        if(stackItemInfo.Count != 0)
        {
            List<PresentAction.DisplayInfo> info = new List<PresentAction.DisplayInfo>();
            //IDと個数の辞書
            Dictionary<string, int> dataDict = new Dictionary<string, int>();
            foreach (PresentAction.DisplayInfo p in stackItemInfo)
            {
                if (!dataDict.ContainsKey(p.spriteName))
                {
                    dataDict[p.spriteName] = p.num;                    
                }
                else
                {
                    dataDict[p.spriteName] += p.num; 
                }
            }
            info = new List<PresentAction.DisplayInfo>();

            foreach (string key in dataDict.Keys)
            {
                PresentAction.DisplayInfo newInfo = new PresentAction.DisplayInfo();
                int num = dataDict[key];
                // The item id is the sprite name with every occurrence of mc_stack_item removed;
                // int.Parse throws if what remains is not a whole number, and the template lookup
                // throws if the id has no entry.
                int id = int.Parse(key.Replace("mc_stack_item", string.Empty));
                //itemNameに個数を表示
                newInfo.itemName = StringManager.T("System:PRESENT_STACK_ITEM", Master.StackItemTemplate.Dict[id].Name,num);
                // The sprite name is rebuilt from the parsed id, while the atlas is looked up by
                // the original key.
                newInfo.spriteName = "mc_stack_item" + id;
                newInfo.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(key);
                newInfo.num = num;
                newInfo.type = PresentAction.DisplayInfoType.StackItem;
                info.Add(newInfo);

            }
            infoList.AddRange(info);
        }
            //カード
            List<PresentAction.DisplayInfo> fangInfo = openedPresent.Where(x => x.type == PresentAction.DisplayInfoType.Cards).ToList();
        if (fangInfo.Count != 0)
        {
            //IDと個数の辞書
            Dictionary<string, int> dataDict = new Dictionary<string, int>();
            foreach (PresentAction.DisplayInfo p in fangInfo)
            {
                if (!dataDict.ContainsKey(p.spriteName))
                {
                    dataDict[p.spriteName] = p.num;
                }
                else
                {
                    dataDict[p.spriteName] += p.num;
                }
            }
            List<PresentAction.DisplayInfo> info = new List<PresentAction.DisplayInfo>();

            foreach (string key in dataDict.Keys)
            {
                PresentAction.DisplayInfo newInfo = new PresentAction.DisplayInfo();
                // Card ids come from stripping fang_icon_ from the sprite name, with the same
                // parse and lookup failures as for stack items.
                int id = int.Parse(key.Replace("fang_icon_", string.Empty));
                int num = dataDict[key];
                var fang = FangTemplate.Dict[id];
                // The label shows a count of at least 1 even when the summed count is zero or
                // negative, while num keeps the real sum.
                newInfo.itemName = StringManager.T("System:PRESENT_FANG", fang.RarityString, fang.Name, Math.Max(num, 1));
                newInfo.spriteName = key;
                newInfo.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(newInfo.spriteName);
                newInfo.backSpriteName = DfangUtil.GetFangBackSpriteName(MonsterFang.FromCardId (id));
                newInfo.num = num;
                newInfo.type = PresentAction.DisplayInfoType.Cards;
                info.Add(newInfo);

            }
            infoList.AddRange(info);

        }
      
        //エンハンス
        List<PresentAction.DisplayInfo> armInfo = openedPresent.Where(x => x.type == PresentAction.DisplayInfoType.Arms).ToList();
        if (armInfo.Count != 0)
        {
            //IDと個数の辞書
            Dictionary<string, int> dataDict = new Dictionary<string, int>();
            foreach (PresentAction.DisplayInfo p in armInfo)
            {
                if (!dataDict.ContainsKey(p.spriteName))
                {
                    dataDict[p.spriteName] = p.num;
                }
                else
                {
                    dataDict[p.spriteName] += p.num;
                }
            }
            List<PresentAction.DisplayInfo> info = new List<PresentAction.DisplayInfo>();

            foreach (string key in dataDict.Keys)
            {
                PresentAction.DisplayInfo newInfo = new PresentAction.DisplayInfo();
                // Arm ids come from stripping arm from the sprite name; the icon sprite and atlas
                // are then fetched from ArmIconManager by id instead of being taken from the
                // merged key.
                int id = int.Parse(key.Replace("arm", string.Empty));
                int num = dataDict[key];
                var arm = ArmamentTemplate.Dict[id];
                ArmIconManager.SpriteInfo spriteInfo = MonoImortalSingleton<ArmIconManager>.instance.GetSpriteInfo(id);
                newInfo.itemName = StringManager.T("System:PRESENT_ARMAMENT",arm.Name, num);
                newInfo.spriteName = spriteInfo.IconSprite;
                newInfo.atlas = spriteInfo.IconAtlas;
                newInfo.num = num;
                info.Add(newInfo);

            }
            infoList.AddRange(info);
        }
        

        return infoList;
        
    }

    /// <summary>
    /// Flips between listing unread and read gifts and rebuilds the buttons.
    /// </summary>
    public void OnChangeUnreadFilter()
    {
        this.unread_only = !this.unread_only;
        this.SetPresentButtons();
    }

    /// <summary>
    /// Back navigation is handed to the Hill panel.
    /// </summary>
    public void ClickBackButton() {
        MonoSingleton<HomeManager>.Instance.panelManager.Hill.ClickBack();
    }

    /// <summary>
    /// Applies a paid-emerald gift locally: when the gift's display info is PaidEmerald with a
    /// count of at least 1, emerald_paid is set to the current PaidEmerald plus that count (50 plus
    /// 30 gives 80). Otherwise UserData.UpdateEmerald receives an empty object.
    /// </summary>
    private void UpdateEmerald(UserData.Present present) {
        PresentAction.DisplayInfo info = present.ActionInfo.GetDisplayInfo();
        JToken json = new JObject();
        if (info.type == PresentAction.DisplayInfoType.PaidEmerald &&
            1 <= info.num) {
            json["emerald_paid"] =
                Singleton<UserData>.Instance.PaidEmerald + info.num;
        }
        Singleton<UserData>.Instance.UpdateEmerald(json);
    }
    
}
