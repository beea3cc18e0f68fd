/*
 * Prepares a solo duel battle: the frame shows the current solo duel party of five fangs with its
 * summed stats, the chosen friend's assist fangs, and start buttons for normal or recorded play.
 * OnFrameStart reads the mode and the friend from the frame options. Redraw fills the UI from
 * UserData.Pvp, and the party arrows and auto-equip change which party is used. A start click runs
 * the StartPvp coroutine, which checks tower keys, party and recording consent, marks progress in
 * PlayerPrefs, posts solo_duel/start and loads the Pvp scene from the response.
 */
using System.Collections;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;
using UniRx;
using SLua;
using Master;
using RenriRia.CS;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;


[CustomLuaClass]
public class SoloDuelReadyManager : FrameWindowBase
{
    public class Option
    {
        public FriendInfo Friend;
    }

    [SerializeField] public FangButtonManager[] fangButtons;
    [SerializeField] public FangButtonManager[] AssistfangButtons;
    [SerializeField] public UILabel partyNoLabel;
    [SerializeField] public UILabel costLabel;
    [SerializeField] public UILabel braveLabel;
    [SerializeField] public UILabel attackLabel;
    [SerializeField] public UILabel hpLabel;
    [SerializeField] public UILabel defenseLabel;
    [SerializeField] public UILabel startButtonLabel;
    [SerializeField] public UIButton leftButton;
    [SerializeField] public UIButton rightButton;
    [SerializeField] public UIButton RecordButton;
    [SerializeField] public UIButton RecordNoMicButton;
    [SerializeField] public UILabel LabelCantRec;
    [SerializeField] public UIButton autoEquipButton;
    [SerializeField] public UILabel confirmLabel;

    string mode;
    Option option;
    /// <summary>
    /// Set when the party index changes; cleared once the party is saved in StartPvp or
    /// OnFrameFinish.
    /// </summary>
    bool changed;
    /// <summary>
    /// Only ever set to false in this class, so Redraw hides both record buttons.
    /// </summary>
    bool recEnabled;
    MonsterFang[] assist_fangs;
    int  friend_user_id;

    /// <summary>
    /// Checked at the start of StartPvp and again just before the request; once set, later StartPvp
    /// calls return at once.
    /// </summary>
    bool requestSent;

    public override IObservable<Unit> OnFrameStart(FrameOption opt)
    {
        opt.Background = "solo_duel";
        opt.BackgroundColor = new Color(0.5f, 0.5f, 0.5f);

        mode = "play";
        if (opt.urlParam.ContainsKey("mode"))
        {
            mode = opt.urlParam["mode"];
        }

        //生成してからパラメータの受け渡し
        option = opt.Param as Option;

        // Any mode other than "play" labels the start button as replay.
        if (mode == "play")
        {
            startButtonLabel.text = StringManager.T("System:SOLO_DUEL_READY_PLAY");
        }
        else
        {
            startButtonLabel.text = StringManager.T("System:SOLO_DUEL_READY_REPLAY");
        }

        changed = false;
        int i = 0;
        assist_fangs = new MonsterFang[3];

        // Friend fangs are copied in order into a three-slot array; slots past the friend's fang
        // count stay null.
        foreach (MonsterFang fang in option.Friend.Fangs)
        {
            assist_fangs[i] = fang;
            i = i + 1;
        }


        friend_user_id = option.Friend.Id;

        recEnabled = false;

        return null;
    }

    public override IObservable<Unit> OnFrameActivate()
    {
        UserData.Instance.ValidateFangCount(true);

        Redraw();

        return null;
    }

    public override IObservable<Unit> OnFrameFinish()
    {
        // Saves arrow-driven party changes when the frame closes without starting a battle.
        if (changed)
        {
            UserData.Instance.Pvp.SaveParty();
            changed = false;
        }
        return null;
    }        

    void Redraw()
    {
        UserData userData = UserData.Instance;
        UserPvp Pvp = userData.Pvp;
        MonsterFang[] party = Pvp.GetParty(Pvp.CurrentSoloDuelParty);
        
        // The arrows hide at the ends, keeping the party index within 0 to 4, which the "No."
        // label shows as 1 to 5.
        leftButton.gameObject.SetActive(Pvp.CurrentSoloDuelParty > 0);
        rightButton.gameObject.SetActive(Pvp.CurrentSoloDuelParty < 4) ;

        partyNoLabel.gameObject.SetActive(true);

        partyNoLabel.text = "No." + (Pvp.CurrentSoloDuelParty + 1);

        autoEquipButton.gameObject.SetActive(true);
        confirmLabel.gameObject.SetActive(true);

        // Fills five party buttons and three assist buttons; the stat labels come from the totals
        // of the five party fangs.
        for (int i = 0; i < 5; i++)
        {
            fangButtons[i].fang = party[i];
        }

        for (int i = 0; i < 3; i++)
        {
            AssistfangButtons[i].fang = assist_fangs[i];
        }


        DfangUtil.FangTotalParam aparam = DfangUtil.CalcFangTotalParam(party);
        hpLabel.text = "" + aparam.Hp;
        attackLabel.text = "" + aparam.Attack;
        defenseLabel.text = "" + aparam.Defense;
        braveLabel.text = "" + aparam.Brave;
        costLabel.text = "" + aparam.Cost;
        

        if (recEnabled)
        {
            RecordButton.gameObject.SetActive(true);
            RecordNoMicButton.gameObject.SetActive(true);
            LabelCantRec.gameObject.SetActive(false);

        }
        else
        {
            RecordButton.gameObject.SetActive(false);
            RecordNoMicButton.gameObject.SetActive(false);
            LabelCantRec.gameObject.SetActive(false);

        }
    }

    public void OnLeftClick()
    {
        SoundManager.PlaySE("button_on");
        // Not bounded here; the left button is shown only while the index is above 0.
        UserData.Instance.Pvp.CurrentSoloDuelParty--;

        changed = true;
        Redraw();
    }

    public void OnRightClick()
    {
        SoundManager.PlaySE("button_on");
        // Bounded by Redraw hiding the right button at index 4.
        UserData.Instance.Pvp.CurrentSoloDuelParty++;

        Redraw();
        changed = true;
    }

    public void OnBattleClick()
    {
        SoundManager.PlaySE("button_on");

        // Each start button runs the same coroutine and differs only in the record mode passed.
        StartCoroutine(StartPvp(PVPManagerParamRecordMode.None));

    }

    public void OnRecordClick()
    {
        SoundManager.PlaySE("button_on");

        StartCoroutine(StartPvp(PVPManagerParamRecordMode.Record));

    }

    public void OnRecordNoMicClick()
    {
        SoundManager.PlaySE("button_on");

        StartCoroutine(StartPvp(PVPManagerParamRecordMode.RecordNoMic));

    }
   
    public void OnAutoEquipClick()
    {

        UserPvp Pvp = UserData.Instance.Pvp;

        SoundManager.PlaySE("equipItem");

        var fangs = UserData.Instance.Fangs;

        // Ranks all owned fangs by Hp + Attack + Defense, highest first, and keeps the top five.
        var sortedTmp = fangs.OrderBy(f => -(f.Hp + f.Attack + f.Defense))
        .Take(5);

        // Pads with nulls so there are always five entries, e.g. three owned fangs give [a, b, c,
        // null, null].
        sortedTmp = sortedTmp.Concat(new MonsterFang[5]).Take(5);

        // Null slots become id 0, so the party above is stored as [idA, idB, idC, 0, 0]; it is
        // saved at once rather than through the changed flag.
        Pvp.Parties[Pvp.CurrentSoloDuelParty] = sortedTmp
        .Select(f => f != null ? f.Id : 0)
        .ToArray();

        Pvp.SaveParty();

        Redraw();

    }

    public IEnumerator StartPvp(PVPManagerParamRecordMode recordMode)
    {
        if (requestSent)
        {
            // 二重送信防止
            yield break;
        }
        // The dungeon's Stamina value is the number of tower keys one run costs.
        var dungeon_no = HomeManager.Instance.GetSoloDuelDungeonNo();
        var dungeon = StageDataManager.Instance.dungeonDataDict[dungeon_no];
        var use_key = dungeon.Stamina;

        // 宝石タワーの鍵の所持数を確認
        var towerKey = UserData.Instance.StackItems.Get(1013);
        // A missing stack item counts as zero keys.
        int have_key = 0;
        if (towerKey != null)
        {
            have_key = towerKey.Num;
        }

        if (have_key < use_key)
        {
            // 宝石交換画面を呼び出す
            BuyTicketListManager obj = Util.UIFindName("BuyTicketListManager").GetComponent<BuyTicketListManager>();

            Master.EmeraldShopItem shopTowerKey = null;
            // The loop does not break, so if several shop items share stack item 1013 the last one
            // is offered.
            foreach (var item in Master.EmeraldShopItem.List)
            {
                // 宝石タワー鍵
                if (item.StackItemId == 1013)
                {
                    shopTowerKey = item;
                }
            }

            // With no matching shop item no dialog appears and the start attempt simply ends.
            if (shopTowerKey != null)
            {
                CommonDialog.Instance.Open2(
                    StringManager.T("System:NOT_ENOUGH_TOWER_KEY_TITLE"),
                    StringManager.T("System:NOT_ENOUGH_TOWER_KEY", shopTowerKey.Price, shopTowerKey.Name),
                    (n) =>
                {
                    // はい
                    if (n == 0)
                    {
                        // Emeralds are checked again when YES is pressed; BuyTicket on the list
                        // manager gets the item id and true.
                        if (UserData.Instance.Emerald >= shopTowerKey.Price)
                        {
                            obj.BuyTicket(shopTowerKey.Id, true);
                        }
                        else
                        {
                            MonoSingleton<HomeManager>.instance.OpenNoEmeraldDialog();
                        }
                    }
                },
                StringManager.T("System:YES"),
                StringManager.T("System:NO"),
                null
                );

                SoundManager.PlaySE("button_on");
            }
            // Every key shortfall ends the coroutine, even after a purchase, so the player must
            // press start again.
            yield break;
        }

        UserPvp Pvp = UserData.Instance.Pvp;
        // When IsSoloDuelReady is false the coroutine ends without any message.
        if (MonoSingleton<HomeManager>.instance.IsSoloDuelReady)
        {
            // The first party slot decides whether a party is equipped; an empty leader shows the
            // no-equip dialog.
            if (Pvp.GetParty( Pvp.CurrentSoloDuelParty)[0] == null)
            {
                CommonDialog.Instance.Open(
                    StringManager.T("System:NO_EQUIP_TITLE") ,
                    StringManager.T("System:NO_EQUIP")       ,
                    null                                     ,
                    "DEFAULT_CLOSE"
                    );

            }


            else
            {
                // The consent dialog appears only for recorded modes and only until accept_rec has
                // been stored once.
                if (recordMode != PVPManagerParamRecordMode.None && !PlayerPrefs.GetBool("accept_rec"))
                {
                    //初回録画確認ダイアログ
                    var waiting = true;
                    var confirmed = false;
                    WindowManager.ShowModalGenericDialog("PvpReadyConfirmRecord")
                    .Subscribe(n =>
                    {
                        // Result 0 is a refusal and leaves accept_rec unset, so the dialog appears
                        // again next time.
                        if (n == 0)
                        {
                            confirmed = false;
                        }
                        else
                        {
                            confirmed = true;
                            PlayerPrefs.SetBool("accept_rec", true);
                            PlayerPrefs.Flush();
                        }
                        waiting = false;
                    });

                    // Polls once per frame until the dialog's callback clears waiting.
                    while (waiting)
                    {
                        yield return 0;
                    }

                    if (!confirmed)
                    {
                        yield break; ;
                    }
                }        

                // Pending arrow changes are saved before the battle request is sent.
                if (changed)
                {
                    Pvp.SaveParty();
                    changed = false;
                }


                int area_id = StageDataManager.Instance.dungeonDataDict[dungeon_no].area.Id;
                // Marks the area and the dungeon as cleared with value 2; the dungeon value is
                // only ever raised, e.g. a stored 3 is left as it is.
                PlayerPrefs.SetInt("area_info_" + area_id, 2); // 解放条件のため、ステージはCleard
                if(PlayerPrefs.GetInt("dungeon_info_" + dungeon_no, 0) < 2)
                {
                    PlayerPrefs.SetInt("dungeon_info_" + dungeon_no, 2); //ダンジョンもClear
                }
                PlayerPrefs.SetInt("dungeon_id", dungeon_no);
                PlayerPrefs.Flush();
                int friend_id = friend_user_id;

                JObject req = new JObject();
                req["dungeon_id"] = dungeon_no ;
                req["friend_user_id"] = friend_id;

                // WebAPI 送信中

                if (requestSent)
                {
                    // Checked again because another start click can launch a second coroutine
                    // while this one waits on the consent dialog.
                    yield break;
                }
                requestSent = true;

                WebApiManager.instance.Request("solo_duel/start", req, delegate(JToken res)
                {
                    
                    // The response configures the shared PVPManagerParam instance before the scene
                    // change.
                    var manager = PVPManagerParam.Instance;
                    //PVPってかいてあるけどSoloDuel
                    manager.PlayMode = PVPManagerParamMode.SoloDuelPlay;
                    manager.SoloDuelHistory = JsonUtil.Deserialize<SoloDuelHistory>(res["solo_duel"]);
                    manager.RecordMode = recordMode;
                    manager.RecoveryFlag = false;


                    //HP調整
                    if (Configure.GetBool("SoloDuel.StartHPAdjust", true))
                    {
                        // With SoloDuel.StartHPAdjust on, which is the default, the first five
                        // fang statuses start at double Hp, e.g. 1200 becomes 2400.
                        for (int i = 0; i < 5; i++)
                        {
                            manager.SoloDuelHistory.FangStatuses[i].Hp *= 2;
                        }
                    }

                    StartPvpScene();
                    
                    
                },  null

                );

            }


        }

    }

    void StartPvpScene()
    {

        // Stops the BGM with argument 0 and plays the battle start sound before loading the 05_Pvp
        // scene.
        SoundManager.StopBGM(0);
        SoundManager.PlaySE("battle_start");
        MonoImortalSingleton<SceneChanger>.instance.ChangeScene("05_Pvp", null).Subscribe();
                    

    }

}
