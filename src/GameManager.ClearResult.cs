/*
 * Finishes a dungeon run and turns the server's clear reply into local state.
 * RequestClearHelheimMission posts the clear request. On an error reply it shows a dialog that
 * resets the run and returns to the home scene; otherwise it hands the reply to ReadClearResult.
 * ReadClearResult fills the ResultData singleton for the result screen and updates the UserData
 * singleton and PlayerPrefs. It then sends analytics events. The other members handle the
 * fang-swap list, the back button, the monster detail view, and a coroutine that counts the
 * remaining-turn label.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using RenriRia.CS;
using SLua;
using RogueLib;
using RogueLib.PLAYER;
using RogueLib.EVENT;
using UniRx;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;

public partial class GameManager : MonoSingleton<GameManager> {

    /// <summary>
    /// 移動時伸縮モード
    /// </summary>
    private enum MOVE_PLAYER_MODE {
        NONE,
        RESET,
        STOP,
        SHORT,
        LONG,
        AUTO,
        SHOPPING,
    }

    // 妖精(助っ人)入れ替え
    public void SelectChangeFang(){
        // Opens the fang list in helheim mode and subscribes to its selection stream, so every
        // fang picked opens a yes/no confirmation.
        WindowManager.PushFrame("WindowFangList?mode=helheim", null).Subscribe(obj => {
			obj.GetComponent<FangListManager2>().OnFangSelect.Subscribe(f => {

				// 交換するかの確認
				CommonDialog.Instance.Open2(StringManager.T("System:HELHEIM_SELECT_FANG_TITLE"), StringManager.T("System:HELHEIM_SELECT_FANG", f.Name), (n) => {
					// Only button index 0 pops the list frame; any other index leaves the list
					// open so another fang can be chosen.
					if (n==0) {
						WindowManager.PopFrame();
					}
				}, "DEFAULT_YES", "DEFAULT_NO");
			});
		});		
	}
    
    // バックボタンを押した際の処理
    public void OnBackClick() {
        WindowManager.PopFrame();
    }
    
    // 怪異詳細を開く
    public void OpenMonsterDetail(MonsterFang fang, bool isBursted = false) {
		// The burst flag is set before Open so the detail view has it when it builds itself.
		_fangDetail.is_burst = isBursted;
		_fangDetail.Open (fang, 2, false, () => {});
	}

	public BAG[] GetPlayerItemAll() {
		return RogueLib.PlayerManager.Instance.FindItemAll();
	}

    /// <summary>
    /// Counts the label from before_turn to after_turn over 0.6 seconds of Time.time. For example,
    /// going from 10 to 4, at 0.3s the ratio is 0.5, Lerp gives 7.0 and the label shows 7.
    /// </summary>
    IEnumerator ChangeRestTurn(int before_turn, int after_turn) {
        var t = 0.6f;
        var s = Time.time;
        float enlappsed;

        // The loop ends on the first frame past 0.6s, which may not have shown the exact target
        // value.
        while (t >= (enlappsed = Time.time - s)) {
            var n = (int)Mathf.Lerp(before_turn, after_turn, Mathf.Min(Mathf.Max(enlappsed / t, 0), 1));
            this.labelRestTurn.text = string.Empty + n;
            yield return 0;
        }

        // This writes the exact final value after the loop, because the last frame inside the loop
        // can stop short of ratio 1.
        this.labelRestTurn.text = string.Empty + after_turn;
    }

    public void RequestClearHelheimMission(int item_gold)
    {
        WindowManager.ShowLoading(0.1f);
        // ダンジョンクリア
        var header = HttpSender.mkAuthHeader();
        HttpSender.Instance.PostAuth(Const.API_DUNGEON_CLEAR2, header, (result) => {
            // A reply with no "result" key counts as success; only an explicit other value takes
            // the error path.
            if (result.GetOrDefault("result", "success")!="success") {
                CommonDialog.Instance.Open(StringManager.T("System:ERROR"), (string)result["message"], n => {
                    // After the error dialog closes, the engine state is deleted, the time scale
                    // is reset and the game returns home without an eye catch.
                    RogueEngine.Instance.StateDelete();
                    SetTimeScale(MOVE_PLAYER_MODE.RESET);
                    SceneChanger.instance.ChangeScene("02_Home", new SceneChangerOption{NoEyeCatch=true}).Subscribe();
                }, "DEFAULT_CLOSE");
                // The return keeps ReadClearResult from running on an error reply.
                return;
            }
            ReadClearResult(result, item_gold);
        });
    }

    /// <summary>A clear's reply (game/clear_helheim or game/result) into ResultData and UserData.</summary>
    void ReadClearResult(JToken result, int item_gold)
    {
        isRequest = false;

        // The current dungeon's info key is set to 3 and flushed before any reply fields are read.
        PlayerPrefs.SetInt("dungeon_info_"+ PlayerPrefs.GetInt("dungeon_id", 0), 3);

        PlayerPrefs.Flush();
        // The area and dungeon numbers come from local stage data for the saved dungeon id; they
        // are only used by the analytics calls at the end.
        var area_no = StageDataManager.Instance.dungeonDataDict[PlayerPrefs.GetInt("dungeon_id", 0)].area.Id;
        var dungeon_no = StageDataManager.Instance.dungeonDataDict[PlayerPrefs.GetInt("dungeon_id", 0)].DungeonNo;

        var result_data = Singleton<ResultData>.Instance;
        // The ResultData lists are cleared so they hold only this clear. The UserData lists are
        // appended to instead, because they hold the whole inventory.
        result_data.Fangs.Clear();
        result_data.Armaments.Clear();
        result_data.OtherItems.Clear();

        var user_data = Singleton<UserData>.Instance;

        // Each fang is deserialized once, and the same instance goes into both UserData and
        // ResultData.
        foreach (var fang in result["fangs"]) {
            var f = JsonUtil.Deserialize<MonsterFang>(fang);
            user_data.Fangs.Add(f);
            result_data.Fangs.Add(f);
        }
        foreach (var arm in result["arms"]) {
            var a = JsonUtil.Deserialize<Armament>(arm);
            user_data.Armaments.Add(a);
            result_data.Armaments.Add(a);
        }

        result_data.RewardEmerald = (int)result["reward_emerald"];
        // The emerald total is only overwritten when the reward is positive.
        if(result_data.RewardEmerald > 0) user_data.Emerald = (int)result["emerald"];

        // Each "before" value falls back to the current UserData value and must be read before
        // UserData is overwritten. For example, a before value of 100 and a total of 150 gives Exp
        // 50.
        result_data.ExpBefore = result.GetOrDefault("exp_before", user_data.Exp);
        result_data.ExpAfter = user_data.Exp = (int)result["exp_total"];
        result_data.Exp = result_data.ExpAfter - result_data.ExpBefore;

        result_data.GoldBefore = result.GetOrDefault("gold_before", user_data.Gold);
        result_data.GoldAfter = user_data.Gold = (int)result["gold"];
        
        result_data.ItemGold = item_gold;
        // Gold from items is subtracted. For example, 1000 before, 1300 after and item_gold 100
        // gives Gold 200.
        result_data.Gold = result_data.GoldAfter - result_data.GoldBefore - result_data.ItemGold;

        result_data.ScaleBefore = result.GetOrDefault("scale_before", user_data.Scale);
        result_data.ScaleAfter = user_data.Scale = (int)result["scale"];
        result_data.Scale = result_data.ScaleAfter - result_data.ScaleBefore;

        if(result["dungeon_clear_present_action"] != null){
            result_data.DungeonClearPresentAction = JsonUtil.Deserialize<Master.PresentAction>(result["dungeon_clear_present_action"]);
        }else{
            result_data.DungeonClearPresentAction = null;
        }

        result_data.StackItemId = result.GetOrDefault("reward_stack_item_id", 0);
        var dropStackItems = JsonUtil.Deserialize<Dictionary<int, int>>(result.GetOrDefault<JObject>("drop_stack_items", new JObject()));
        var stackItems = JsonUtil.Deserialize<List<UserData.StackItem>>(result.GetOrDefault<JArray>("stack_items", new JArray()));
        // This is read before any UpdateStackItem call, so it is the count from before the clear.
        result_data.StackItemBefore = user_data.FindStackItemById(result_data.StackItemId).Num;
        result_data.StackItemRewardNum = 0;
        result_data.StackItemDropNum = 0;

        if (stackItems.Count > 0)
        {
            var otherList = new List<UserData.StackItem>();
            foreach (var s in stackItems)
            {
                // The reward item is left out here, because its before and after counts are
                // shown separately. A copy is listed, so stackItems keeps the server totals.
                if (s.StackItemId == result_data.StackItemId) continue;
                otherList.Add(new UserData.StackItem { Id = s.Id, StackItemId = s.StackItemId, Num = s.Num, Template = s.Template });
            }

            foreach(var o in otherList)
            {
                // The server total minus the still-unchanged local count gives the gain. For
                // example, server 5 and local 3 lists 2; items with no gain are dropped. This must
                // run before UpdateStackItem below, or every difference would be zero.
                o.Num -= user_data.FindStackItemById(o.StackItemId).Num;
                if (o.Num > 0)
                {
                    result_data.OtherItems.Add(o);
                }
            }
        }

        // Local stack counts are replaced with the server totals only when a reward item id is
        // given; with id 0 they are left as they were.
        if (result_data.StackItemId != 0)
        {
            foreach (var s in stackItems)
            {
                user_data.UpdateStackItem(s);
            }

            result_data.StackItemRewardNum = result.GetOrDefault("reward_stack_item_num", 0);
            // The drop count for the reward item comes from drop_stack_items, or 0 when the item
            // is not there.
            if (dropStackItems.ContainsKey(result_data.StackItemId))
            {
                // ドロップ
                result_data.StackItemDropNum = dropStackItems[result_data.StackItemId];
            }
            else
            {
                result_data.StackItemDropNum = 0;
            }
        }

        result_data.StackItemAfter = user_data.FindStackItemById(result_data.StackItemId).Num;
        // Both bonus rates default to 1.0 when the reply leaves them out.
        result_data.StackItemBaseBonusRate = result.GetOrDefault("stack_item_bonus", 1.0f);
        result_data.StackItemDropBonusRate = result.GetOrDefault("drop_stack_item_bonus", 1.0f);

        result_data.AchievedMissions = null;
        // Every achieved mission is applied to UserData, but ResultData keeps only the last one.
        // It stays null when the key is missing or the array is empty.
        if(result["achieved_missions"] != null){
            var achievedMissions = JsonUtil.Deserialize<UserData.Mission[]>(result["achieved_missions"]);
            foreach(var mission in achievedMissions){
                user_data.AchieveMission(mission);
            }
            if(achievedMissions.Length > 0){
                result_data.AchievedMissions = achievedMissions[achievedMissions.Length-1];
            }
        }

        // home_level_history must be present and non-empty, since Last() is used on it throughout.
        result_data.HomeLevelHistory = JsonUtil.Deserialize<List<ResultData.HomeLevel>>(result["home_level_history"]);
        // This is compared against HouseImage before that field is overwritten below.
        if(result_data.HomeLevelHistory.Last().ImageBase > user_data.HouseImage){
            PlayerPrefs.SetBool("is_house_change", true);
        }

        // The placement names use the previous NewDungeon flag, because the flag is only replaced
        // from the reply further down.
        if (user_data.NewDungeon) {
            result_data.PlacementNames = new string[]{"Clear" + this.dungeonNo, "Clear"};
        } else {
            result_data.PlacementNames = new string[]{"Result" + this.dungeonNo, "Result"};
        }

        PlayerPrefs.Flush();

        // The old house level is captured here so a level change can be detected after the
        // overwrite.
        var home_level_before = user_data.HouseLevel;
        result_data.DungeonId = this.dungeonNo;
        user_data.DungeonNo = (int)result["dungeon_no"];
        user_data.AreaNo = (int)result["area_no"];
        user_data.NewDungeon = (bool)result["new_dungeon"];
        user_data.HouseLevel = result_data.HomeLevelHistory.Last().Level;
        user_data.HouseImage = result_data.HomeLevelHistory.Last().ImageBase;
        user_data.CostMax = result_data.HomeLevelHistory.Last().CostMax;
        user_data.StaminaMax = result_data.HomeLevelHistory.Last().StaminaMax;
        user_data.NextExpTotal = result_data.HomeLevelHistory.Last().NextExpTotal;
        user_data.CurExpTotal = result_data.HomeLevelHistory.Last().ExpTotal;
        if(home_level_before != user_data.HouseLevel){
            // Stamina is refilled to the new maximum on a level change when it is not above it.
            // For example, now 30 and max 50 gives 50.
            if(user_data.StaminaNow <= user_data.StaminaMax) user_data.Stamina = user_data.StaminaMax;
        }

        // Parsing the text gives a new token that is separate from the reply object.
        Singleton<UserData>.Instance.Pref = JToken.Parse(result["user_prefs"].ToString());

        if (user_data.NewDungeon) {
            // The area and dungeon numbers are sent 1-based, from the values just taken from the
            // reply.
            FiveRocksUnity.FiveRocks.TrackEvent("dungeon", "new", (user_data.AreaNo+1).ToString(), (user_data.DungeonNo+1).ToString(), 1);
        }

        // The fangs are deserialized again only for tracking. The second event passes the card id
        // as its value.
        foreach (var fang in result["fangs"]) {
            var f = JsonUtil.Deserialize<MonsterFang>(fang);
            var card_id	   = f.CardId;
            FiveRocksUnity.FiveRocks.TrackEvent("fang", "clear_dungeon", card_id.ToString(), area_no.ToString(), 1);
            FiveRocksUnity.FiveRocks.TrackEvent("fang", "dropid_dungeon", area_no.ToString(), (dungeon_no+1).ToString(), card_id);
        }
        // The gold, item-gold and emerald events are sent only when positive, while the experience
        // and clear events are always sent.
        if(result_data.Gold > 0)
            FiveRocksUnity.FiveRocks.TrackEvent("gold", "clear_dungeon", area_no.ToString(), (dungeon_no+1).ToString(), result_data.Gold);
        
        if(result_data.ItemGold > 0)
            FiveRocksUnity.FiveRocks.TrackEvent("gold", "item_dungeon", area_no.ToString(), (dungeon_no+1).ToString(), result_data.ItemGold);
        
        if (result_data.RewardEmerald > 0)
          FiveRocksUnity.FiveRocks.TrackEvent("emerald", "clear_dungeon", area_no.ToString(), (dungeon_no+1).ToString(), result_data.RewardEmerald);
        FiveRocksUnity.FiveRocks.TrackEvent("dungeon", "experience", area_no.ToString(), (dungeon_no+1).ToString(), result_data.Exp);
        FiveRocksUnity.FiveRocks.TrackEvent("dungeon", "clear", area_no.ToString(), (dungeon_no+1).ToString(), 1);
    }
}
