// Stand-in for the game server's web API: the players, each an account that login finds by its device
// id (the Steam id), whose state is kept in memory, seeded from seed.json (its "accounts" hold what a
// device's account has of its own). Each API name answers with the keys its caller in src/ reads;
// requests that change the state change it in the plainest way.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Api
    {
        // The client's defaults for the regain intervals (Home.RegainStaminaPerSec); DP a point an hour.
        const int StaminaSeconds = 600;
        const int DpSeconds = 3600;
        const int DpMax = 3;
        const int BoxPitch = 5;

        readonly MasterRows master;
        readonly string seed;
        readonly Random random = new Random();
        // Each session's device, and each device's account; state is the account of the call.
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        readonly Dictionary<string, JsonObject> accounts = new Dictionary<string, JsonObject>();
        string device;
        readonly Dictionary<string, Func<JsonObject, JsonObject>> handlers;
        JsonObject state;

        public Api(MasterRows master, string seed)
        {
            this.master = master;
            this.seed = seed;
            // What a call before any login (version) reads.
            state = JsonNode.Parse(seed).AsObject();
            handlers = new Dictionary<string, Func<JsonObject, JsonObject>>
            {
                ["version"] = Version,
                ["login"] = Login,
                ["unset_role"] = UnsetRole,
                ["user/get_all"] = GetAll,
                ["user/update_all"] = UpdateAll,
                ["user/restore_stamina"] = RestoreStamina,
                ["user/login_bonus"] = LoginBonus,
                ["user/use_item"] = UseItem,
                ["user/restore_dp"] = RestoreDp,
                ["user/save_pref"] = SavePref,
                ["user/add"] = AddGold,
                ["user/extent_fang_box"] = ExtentFangBox,
                ["user/extent_armament_box"] = ExtentArmamentBox,
                ["user/set_equip_fangs"] = SetEquipFangs,
                ["user/set_equip_armaments"] = SetEquipArmaments,
                ["user/register_invite_id"] = RegisterInviteId,
                ["user/reset_user"] = ResetUser,
                ["user_moving/create"] = CreateMovingCode,
                ["game/start"] = GameStart,
                ["game/result"] = GameResult,
                ["game/retire"] = GameRetire,
                ["game/unlock_area"] = UnlockArea,
                ["game/sell_result"] = SellResult,
                ["game/clear_helheim"] = ClearHelheim,
                ["event/helheim/update"] = HelheimUpdate,
                ["fangs/sell"] = SellFangs,
                ["fangs/open"] = r => SetFlag("fangs", r, "Unopen", false),
                ["fangs/protect"] = r => SetFlag("fangs", r, "Protected", r["value"]?.GetValue<bool>() ?? false),
                ["fangs/merge"] = MergeFangs,
                ["fangs/replace_jewel"] = MergeFangs,
                ["armament/sell"] = SellArmaments,
                ["Weapons/sell"] = SellArmaments,
                ["armament/open"] = r => SetFlag("armaments", r, "Unopen", false),
                ["armament/protect"] = r => SetFlag("armaments", r, "Protected", r["value"]?.GetValue<bool>() ?? false),
                ["armament/upgrade_arm"] = UpgradeArm,
                ["armament/upgrade_soul"] = UpgradeSoul,
                ["armament/append_soul_by_fang"] = AppendSoulByFang,
                ["armament/append_soul_by_material"] = AppendSoulByMaterial,
                ["armament/remove_soul"] = RemoveSoul,
                ["lot/draw"] = Draw,
                ["lot/draw_with_friend"] = DrawWithFriend,
                ["presents/read"] = ReadPresent,
                ["presents/read_by_ids"] = ReadPresents,
                ["presents/read_and_draw"] = ReadAndDraw,
                ["pvp/battle"] = PvpBattle,
                ["pvp/save_party"] = SaveParty,
                ["pvp/histories"] = PvpHistories,
                ["query/pvp_history"] = PvpHistories,
                ["query/pvp_dummy"] = PvpDummies,
                ["query/fang_info"] = FangInfo,
                ["query/log"] = r => new JsonObject(),
                ["quests/list"] = QuestList,
                ["quests/give_reward"] = GiveReward,
                ["shop/item_list"] = r => new JsonObject { ["pack_items"] = state["pack_items"].DeepClone() },
                ["shop/buy_emerald_shop_item"] = BuyShopItem,
                ["shop/restore_stamina"] = ShopRestoreStamina,
                ["solo_duel/start"] = SoloDuelStart,
                ["solo_duel/restore"] = SoloDuelRestore,
                ["solo_duel/result"] = SoloDuelResult,
                ["solo_duel/inter_mission"] = SoloDuelInterMission,
                ["solo_duel/clear"] = SoloDuelClear,
                ["solo_duel/retire"] = SoloDuelRetire,
                ["solo_duel/do_continue"] = SoloDuelContinue,
            };
        }

        public JsonObject Call(string name, JsonObject req)
        {
            if (name.StartsWith("analytics/"))
            {
                return new JsonObject();
            }
            if (!handlers.TryGetValue(name, out var handler))
            {
                return Error("Unknown API: " + name);
            }
            return handler(req);
        }

        public string NewSession()
        {
            var id = Guid.NewGuid().ToString("N");
            sessions.Add(id, device);
            return id;
        }

        /// <summary>The session's account is the one the next call works on; false for no session.</summary>
        public bool UseSession(string id)
        {
            if (!sessions.TryGetValue(id, out device)) return false;
            state = accounts[device];
            return true;
        }

        /// <summary>
        /// The device's account anew from the seed, with what the seed's "accounts" give the device; a new
        /// account takes the next id (the seed's player is the first), its user code and codes follow it.
        /// </summary>
        void Reset()
        {
            var id = accounts.TryGetValue(device, out var old) ? Int(old["profile"]["id"]) : accounts.Count + 1;
            state = JsonNode.Parse(seed).AsObject();
            foreach (var own in state["accounts"]?[device]?.AsObject() ?? new JsonObject())
            {
                if (own.Key != "profile") state[own.Key] = own.Value.DeepClone();
                else foreach (var field in own.Value.AsObject()) Profile[field.Key] = field.Value.DeepClone();
            }
            var code = Int(Profile["user_code"]) + id - Int(Profile["id"]);
            Profile["id"] = id;
            Profile["user_code"] = code;
            Profile["invite_id"] = "INV" + code;
            Profile["secret_code"] = "S" + code;
            accounts[device] = state;
            Profile["last_stamina_changed_at"] = Now();
            Pvp["LastCpChangedAt"] = Now();
        }

        #region helpers

        public static string Now()
        {
            return DateTimeOffset.Now.ToString("o");
        }

        public static int Int(JsonNode node, int fallback = 0)
        {
            if (node == null) return fallback;
            var value = node.AsValue();
            if (value.TryGetValue<int>(out var i)) return i;
            if (value.TryGetValue<long>(out var l)) return (int)l;
            if (value.TryGetValue<double>(out var d)) return (int)d;
            if (value.TryGetValue<string>(out var s) && int.TryParse(s, out i)) return i;
            return fallback;
        }

        static JsonObject Error(string message)
        {
            return new JsonObject { ["error"] = "error", ["message"] = message };
        }

        JsonObject Profile { get { return state["profile"].AsObject(); } }
        JsonObject Pvp { get { return state["pvp"].AsObject(); } }
        JsonArray List(string name) { return state[name].AsArray(); }

        static IEnumerable<int> Ids(JsonNode node)
        {
            return node == null ? Enumerable.Empty<int>() : node.AsArray().Select(n => Int(n));
        }

        JsonObject Find(string list, int id)
        {
            return List(list).OfType<JsonObject>().FirstOrDefault(o => Int(o["Id"]) == id);
        }

        void Remove(string list, IEnumerable<int> ids)
        {
            var set = new HashSet<int>(ids);
            var items = List(list);
            foreach (var item in items.OfType<JsonObject>().Where(o => set.Contains(Int(o["Id"]))).ToList())
            {
                items.Remove(item);
            }
        }

        int NextId(string list)
        {
            return List(list).OfType<JsonObject>().Select(o => Int(o["Id"])).DefaultIfEmpty(0).Max() + 1;
        }

        int Emerald { get { return Int(Profile["emerald_free"]) + Int(Profile["emerald_paid"]); } }

        /// <summary>Free emeralds are spent first.</summary>
        bool SpendEmerald(int count)
        {
            if (Emerald < count) return false;
            var free = Int(Profile["emerald_free"]);
            var fromFree = Math.Min(free, count);
            Profile["emerald_free"] = free - fromFree;
            Profile["emerald_paid"] = Int(Profile["emerald_paid"]) - (count - fromFree);
            return true;
        }

        JsonObject WithEmerald(JsonObject res)
        {
            res["emerald"] = Emerald;
            res["emerald_free"] = Int(Profile["emerald_free"]);
            res["emerald_paid"] = Int(Profile["emerald_paid"]);
            return res;
        }

        /// <summary>Stamina with what has come back since it last changed.</summary>
        int StaminaNow()
        {
            var stamina = Int(Profile["stamina"]);
            var max = Int(Profile["stamina_max"]);
            if (stamina >= max) return stamina;
            var seconds = (DateTimeOffset.Now - DateTimeOffset.Parse((string)Profile["last_stamina_changed_at"])).TotalSeconds;
            return (int)Math.Min(max, stamina + Math.Max(0, seconds) / StaminaSeconds);
        }

        void SetStamina(int stamina)
        {
            Profile["stamina"] = stamina;
            Profile["last_stamina_changed_at"] = Now();
        }

        JsonObject WithStamina(JsonObject res)
        {
            res["stamina"] = Int(Profile["stamina"]);
            res["last_stamina_changed_at"] = (string)Profile["last_stamina_changed_at"];
            return res;
        }

        int DpNow()
        {
            var dp = Int(Pvp["Cp"], DpMax);
            if (dp >= DpMax) return dp;
            var seconds = (DateTimeOffset.Now - DateTimeOffset.Parse((string)Pvp["LastCpChangedAt"])).TotalSeconds;
            return (int)Math.Min(DpMax, dp + Math.Max(0, seconds) / DpSeconds);
        }

        void SetDp(int dp)
        {
            Pvp["Cp"] = dp;
            Pvp["LastCpChangedAt"] = Now();
        }

        JsonObject StackItem(int stackItemId)
        {
            var item = List("stack_items").OfType<JsonObject>().FirstOrDefault(o => Int(o["StackItemId"]) == stackItemId);
            if (item == null)
            {
                item = new JsonObject { ["Id"] = NextId("stack_items"), ["StackItemId"] = stackItemId, ["Num"] = 0 };
                List("stack_items").Add(item);
            }
            return item;
        }

        bool SpendItem(int stackItemId, int num)
        {
            var item = StackItem(stackItemId);
            if (Int(item["Num"]) < num) return false;
            item["Num"] = Int(item["Num"]) - num;
            return true;
        }

        void AddStat(string name, int num)
        {
            var template = master.Rows("user_stat_template").OfType<JsonObject>().FirstOrDefault(r => (string)r["name"] == name);
            if (template == null) return;
            var id = Int(template["id"]);
            var stats = List("stats");
            var stat = stats.OfType<JsonArray>().FirstOrDefault(s => Int(s[0]) == id);
            if (stat == null)
            {
                stats.Add(new JsonArray(id, num));
            }
            else
            {
                stat[1] = Int(stat[1]) + num;
            }
            UpdateQuests();
        }

        int StatNum(string name)
        {
            var template = master.Rows("user_stat_template").OfType<JsonObject>().FirstOrDefault(r => (string)r["name"] == name);
            if (template == null) return 0;
            var stat = List("stats").OfType<JsonArray>().FirstOrDefault(s => Int(s[0]) == Int(template["id"]));
            return stat == null ? 0 : Int(stat[1]);
        }

        /// <summary>A found or opened quest whose stat reached its number is achieved.</summary>
        void UpdateQuests()
        {
            foreach (var quest in List("quests").OfType<JsonObject>())
            {
                var status = (string)quest["Status"];
                if ((status == "Found" || status == "Opened") && !string.IsNullOrEmpty((string)quest["CondStat"])
                    && StatNum((string)quest["CondStat"]) >= Int(quest["CondNum"]))
                {
                    quest["Status"] = "Achieved";
                }
            }
        }

        /// <summary>
        /// The level a fang of this template has with this much experience, as the client counts it (MasterDataManager,
        /// FangMergeManager): a level's total is the sum of monster_level's rows up to it, and a fang is one level
        /// below the number of totals its experience reaches (at least 1, at most its top).
        /// </summary>
        int FangLevel(JsonObject fang)
        {
            var template = master.Row("fang_template", Int(fang["CardId"]));
            var maxLevel = Int(template?["max_level"], 1) + Int(fang["LimitBreakCount"]) * 5;
            var exp = Int(fang["Exp"]);
            var level = LevelTotals().Count(total => total <= exp) - 1;
            return Math.Max(1, Math.Min(level, maxLevel));
        }

        /// <summary>The running totals of monster_level's rows in level order (the client's ExpTotal).</summary>
        List<int> LevelTotals()
        {
            var total = 0;
            return master.Rows("monster_level").OfType<JsonObject>().OrderBy(r => Int(r["level"])).Select(r => total += Int(r["exp"])).ToList();
        }

        JsonObject NewFang(int cardId, int level = 1)
        {
            // The experience the client's level starts at (MonsterFang.ExpOfLevel).
            var totals = LevelTotals();
            var exp = level <= 1 || totals.Count == 0 ? 0 : totals[Math.Min(level, totals.Count - 1)];
            var fang = new JsonObject
            {
                ["Id"] = NextId("fangs"),
                ["CardId"] = cardId,
                ["Level"] = level,
                ["Exp"] = exp,
                ["SkillLevel"] = 1,
                ["Unopen"] = true,
                ["Discovery"] = true,
            };
            List("fangs").Add(fang);
            return fang;
        }

        int RandomCardId()
        {
            var rows = master.Rows("fang_template");
            return Int(rows[random.Next(rows.Count)]["id"]);
        }

        JsonObject NewArmament(int armId, int level = 0)
        {
            var arm = new JsonObject
            {
                ["Id"] = NextId("armaments"),
                ["ArmId"] = armId,
                ["Level"] = level,
                ["SlotNum"] = 1,
                ["Unopen"] = true,
                ["Discovery"] = true,
            };
            List("armaments").Add(arm);
            return arm;
        }

        /// <summary>
        /// Gives a present action ({Emerald, Gold, Scale, StackItems, Cards, Arms}) and answers the
        /// client's PresentCommandResult: the balances after it and what it added.
        /// </summary>
        JsonObject Give(JsonNode action)
        {
            var fangs = new JsonArray();
            var items = new JsonArray();
            var arms = new JsonArray();
            if (action != null)
            {
                Profile["emerald_free"] = Int(Profile["emerald_free"]) + Int(action["Emerald"]);
                Profile["emerald_paid"] = Int(Profile["emerald_paid"]) + Int(action["Paidemerald"]);
                Profile["gold"] = Int(Profile["gold"]) + Int(action["Gold"]);
                Profile["scale"] = Int(Profile["scale"]) + Int(action["Scale"]);
                foreach (var info in (action["StackItems"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    var item = StackItem(Int(info["Id"]));
                    item["Num"] = Int(item["Num"]) + Int(info["Num"], 1);
                    items.Add(item.DeepClone());
                }
                foreach (var info in (action["Cards"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    for (var i = 0; i < Int(info["Num"], 1); i++)
                    {
                        fangs.Add(NewFang(Int(info["CardId"]), Math.Max(1, Int(info["Level"]))).DeepClone());
                    }
                }
                foreach (var info in (action["Arms"] as JsonArray ?? action["Armaments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    for (var i = 0; i < Int(info["Num"], 1); i++)
                    {
                        var arm = NewArmament(Int(info["ArmId"]), Int(info["Level"]));
                        // A material carries its ability (the client's PresentAction.ArmamentInfo.SoulId0).
                        if (Int(info["SoulId0"]) != 0) { arm["SoulId0"] = Int(info["SoulId0"]); arm["SoulLevel0"] = 1; }
                        arms.Add(arm.DeepClone());
                    }
                }
            }
            return new JsonObject
            {
                ["Emerald"] = Emerald,
                ["Gold"] = Int(Profile["gold"]),
                ["Scale"] = Int(Profile["scale"]),
                ["Fangs"] = fangs,
                ["StackItems"] = items,
                ["Arms"] = arms,
                ["Action"] = action?.DeepClone(),
            };
        }

        /// <summary>A master action in rows' own spelling ({"gold": 1000, "stack_items": [{"id", "num"}]}) as a present action.</summary>
        static JsonObject ActionOf(JsonNode row)
        {
            var action = new JsonObject();
            if (row == null) return action;
            action["Emerald"] = Int(row["emerald"]);
            action["Gold"] = Int(row["gold"]);
            action["Scale"] = Int(row["scale"]);
            action["StackItems"] = new JsonArray((row["stack_items"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()
                .Select(i => (JsonNode)new JsonObject { ["Id"] = Int(i["id"]), ["Num"] = Int(i["num"], 1) }).ToArray());
            action["Cards"] = new JsonArray((row["cards"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()
                .Select(c => (JsonNode)new JsonObject { ["CardId"] = Int(c["card_id"]), ["Level"] = Int(c["level"], 1), ["Num"] = Int(c["num"], 1) }).ToArray());
            return action;
        }

        /// <summary>A present in the player's present box (the player receives it there, presents/read).</summary>
        JsonObject NewPresent(JsonNode action, string message)
        {
            var present = new JsonObject { ["Id"] = NextId("presents"), ["Read"] = false, ["Action"] = action, ["CreatedAt"] = Now(), ["Message"] = message };
            List("presents").Add(present);
            return present;
        }

        /// <summary>The home levels whose total exp the player has reached, lowest first.</summary>
        List<JsonObject> HomeLevelsReached(int exp)
        {
            return master.Rows("home_level").OfType<JsonObject>().Where(r => Int(r["exp_total"]) <= exp).OrderBy(r => Int(r["level"])).ToList();
        }

        JsonObject User()
        {
            var p = Profile;
            var exp = Int(p["exp"]);
            var home = HomeLevelsReached(exp).LastOrDefault();
            var quests = List("quests").OfType<JsonObject>().ToList();
            var res = new JsonObject
            {
                ["name"] = (string)p["name"],
                ["scale"] = Int(p["scale"]),
                ["gold"] = Int(p["gold"]),
                ["stamina_max"] = Int(p["stamina_max"]),
                ["cost_max"] = Int(p["cost_max"]),
                ["home_level"] = Int(home?["level"], 1),
                ["home_image_base"] = Int(home?["level"], 1),
                ["exp"] = exp,
                ["cur_exp_total"] = Int(home?["exp_total"]),
                ["next_exp_total"] = Int(home?["next_exp_total"], exp),
                ["area_no"] = Int(p["area_no"]),
                ["dungeon_no"] = Int(p["dungeon_no"]),
                ["fang_box"] = Int(p["fang_box"]),
                ["armament_box"] = Int(p["armament_box"]),
                ["pref"] = p["pref"]?.DeepClone(),
                ["current_equip_fang_set"] = Int(p["current_equip_fang_set"]),
                ["current_equip_arm_set"] = Int(p["current_equip_arm_set"]),
                ["current_solo_duel_party_idx"] = Int(p["current_solo_duel_party_idx"]),
                ["pack_no"] = Int(p["pack_no"]),
                ["max_friend"] = Int(p["max_friend"]),
                ["tutorial_finished"] = p["tutorial_finished"]?.DeepClone(),
                ["settings"] = state["settings"].DeepClone(),
                ["time_tables"] = state["time_tables"].DeepClone(),
                ["event"] = new JsonObject { ["EventAreas"] = EventAreas(), ["EventDungeons"] = new JsonArray() },
                ["quest_summary"] = new JsonObject
                {
                    ["found"] = quests.Count(q => (string)q["Status"] == "Found"),
                    ["achieved"] = quests.Count(q => (string)q["Status"] == "Achieved"),
                },
                ["stack_items"] = state["stack_items"].DeepClone(),
                ["missions"] = state["missions"].DeepClone(),
                ["stats"] = state["stats"].DeepClone(),
                ["custom_buttons"] = state["custom_buttons"].DeepClone(),
            };
            var pvp = Pvp.DeepClone().AsObject();
            pvp["Cp"] = DpNow();
            res["pvp"] = pvp;
            res["rankings"] = new JsonArray();
            return WithStamina(WithEmerald(res));
        }

        /// <summary>The event areas of the schedule; one whose area asks for an unlock item stays locked until unlocked.</summary>
        JsonArray EventAreas()
        {
            return new JsonArray(List("event_areas").OfType<JsonObject>().Select(e =>
            {
                var area = e.DeepClone().AsObject();
                var id = Int(e["AreaId"]);
                area["Locked"] = Int(master.Row("area_data", id)?["unlock_stack_item_id"]) != 0 && !List("unlocked_areas").Any(a => Int(a) == id);
                return (JsonNode)area;
            }).ToArray());
        }

        #endregion

        #region session

        JsonObject Version(JsonObject req)
        {
            return new JsonObject { ["settings"] = state["settings"].DeepClone() };
        }

        JsonObject Login(JsonObject req)
        {
            device = (string)req["device_id"] ?? string.Empty;
            if (!accounts.TryGetValue(device, out state)) Reset();
            var p = Profile;
            if (req["name"] != null && !string.IsNullOrEmpty((string)req["name"]))
            {
                p["name"] = (string)req["name"];
            }
            // A login bonus waits once a day (the day's row of login_bonus sheet "normal1").
            p["login_bonus_pending"] = master.Rows("login_bonus").Count > 0 && (string)p["login_bonus_date"] != DateTime.Today.ToString("yyyy-MM-dd");
            return new JsonObject
            {
                ["id"] = Int(p["id"]),
                ["invite_id"] = (string)p["invite_id"],
                ["user_code"] = Int(p["user_code"]),
                ["secret_code"] = (string)p["secret_code"],
                ["role"] = (string)p["role"],
                ["created_at"] = (string)p["created_at"],
                ["downloader_url"] = string.Empty,
                ["login_bonus"] = p["login_bonus_pending"].GetValue<bool>(),
            };
        }

        JsonObject UnsetRole(JsonObject req)
        {
            Profile["role"] = string.Empty;
            return new JsonObject();
        }

        #endregion

        #region user

        JsonObject GetAll(JsonObject req)
        {
            var res = User();
            res["fangs"] = state["fangs"].DeepClone();
            res["equip_fangs"] = state["equip_fangs"].DeepClone();
            res["armaments"] = state["armaments"].DeepClone();
            res["equip_armaments"] = state["equip_armaments"].DeepClone();
            var invite = state["invite"];
            res["invite_info"] = new JsonObject
            {
                ["UsedInToday"] = (string)invite["used_date"] == DateTime.Today.ToString("yyyy-MM-dd"),
                ["InviteCount"] = Int(invite["invite_count"]),
                ["InvitedCount"] = invite["registered"].AsArray().Count,
                ["Limit"] = Int(invite["limit"]),
                ["RewardEmerald"] = Int(invite["reward"]["Emerald"]),
            };
            if (Int(Profile["solo_duel_playing"]) != 0)
            {
                res["solo_duel_playing"] = Int(Profile["solo_duel_playing"]);
            }
            return res;
        }

        /// <summary>The user's values and the presents newer than the client's latest one.</summary>
        JsonObject UpdateAll(JsonObject req)
        {
            var res = User();
            var latest = Int(req["latest_present_id"]);
            res["presents"] = new JsonArray(List("presents").OfType<JsonObject>()
                .Where(p => Int(p["Id"]) > latest).Select(p => p.DeepClone()).ToArray());
            return res;
        }

        /// <summary>Gives back the stamina a dungeon took.</summary>
        JsonObject RestoreStamina(JsonObject req)
        {
            SetStamina(StaminaNow() + Int(req["stamina"]));
            return WithStamina(new JsonObject());
        }

        JsonObject LoginBonus(JsonObject req)
        {
            var res = new JsonObject { ["HasBonus"] = false, ["LoginSheets"] = new JsonArray(), ["Bonuses"] = new JsonArray() };
            var rows = master.Rows("login_bonus").OfType<JsonObject>().Where(r => (string)r["sheet_id"] == "normal1").ToList();
            if (!(Profile["login_bonus_pending"]?.GetValue<bool>() ?? false) || rows.Count == 0)
            {
                return res;
            }
            Profile["login_bonus_pending"] = false;
            Profile["login_bonus_date"] = DateTime.Today.ToString("yyyy-MM-dd");
            var day = Int(Profile["login_bonus_day"]) % rows.Count;
            Profile["login_bonus_day"] = day + 1;
            // The day's reward waits in the present box; the client fetches it with the user/update_all it sends next.
            NewPresent(ActionOf(rows[day]["action"]), "{\"msg\":\"System:LOGIN_BONUS_TITLE_NORMAL\"}");
            res["HasBonus"] = true;
            res["LoginSheets"] = new JsonArray(new JsonObject
            {
                ["SheetId"] = "normal1",
                ["Num"] = day + 1,
                ["NextSheet"] = new JsonObject { ["SheetId"] = "normal1", ["Num"] = (day + 1) % rows.Count },
            });
            return res;
        }

        JsonObject UseItem(JsonObject req)
        {
            var id = Int(req["stack_item_id"]);
            var template = master.Row("stack_item_template", id);
            var res = new JsonObject();
            var kind = ((string)template?["special"] ?? string.Empty).ToLowerInvariant();
            // A DP item at full DP is not used and stays in the box; B38 is the client's "cannot use" (UserData.UseItem).
            if (template == null || (kind == "dp" && DpNow() >= DpMax) || !SpendItem(id, 1))
            {
                res["used"] = false;
                res["message"] = "{\"msg\":\"B38\"}";
            }
            else
            {
                res["used"] = true;
                if (kind == "dp")
                {
                    SetDp(Math.Min(DpMax, DpNow() + Math.Max(1, Int(template["param"]))));
                }
                else if (kind == "stamina" || (string)template["type"] == "stamina")
                {
                    SetStamina(StaminaNow() + Int(template["param"]));
                }
            }
            res["stack_item"] = StackItem(id).DeepClone();
            res["dp"] = DpNow();
            res["last_dp_changed_at"] = (string)Pvp["LastCpChangedAt"];
            return WithStamina(res);
        }

        /// <summary>Fills DP for an emerald.</summary>
        JsonObject RestoreDp(JsonObject req)
        {
            if (!SpendEmerald(1)) return Error("Not enough emeralds.");
            SetDp(DpMax);
            return WithEmerald(new JsonObject { ["dp"] = DpMax, ["last_dp_changed_at"] = (string)Pvp["LastCpChangedAt"] });
        }

        JsonObject SavePref(JsonObject req)
        {
            Profile["pref"] = req["pref"]?.DeepClone();
            return new JsonObject();
        }

        JsonObject AddGold(JsonObject req)
        {
            Profile["gold"] = Int(Profile["gold"]) + Int(req["gold"]);
            return new JsonObject { ["gold"] = Int(Profile["gold"]) };
        }

        /// <summary>Each count step adds five slots for an emerald.</summary>
        JsonObject ExtentFangBox(JsonObject req)
        {
            var count = Math.Max(1, Int(req["count"], 1));
            if (!SpendEmerald(count)) return Error("Not enough emeralds.");
            Profile["fang_box"] = Int(Profile["fang_box"]) + count * BoxPitch;
            return WithEmerald(new JsonObject { ["fang_box"] = Int(Profile["fang_box"]), ["fang_box_with_bonus"] = Int(Profile["fang_box"]) });
        }

        JsonObject ExtentArmamentBox(JsonObject req)
        {
            var count = Math.Max(1, Int(req["count"], 1));
            if (!SpendEmerald(count)) return Error("Not enough emeralds.");
            Profile["armament_box"] = Int(Profile["armament_box"]) + count * BoxPitch;
            return WithEmerald(new JsonObject { ["armament_box"] = Int(Profile["armament_box"]) });
        }

        JsonObject SetEquipFangs(JsonObject req)
        {
            if (req["ids"] != null) state["equip_fangs"] = req["ids"].DeepClone();
            Profile["current_equip_fang_set"] = Int(req["current_equip_fang_set"]);
            return new JsonObject();
        }

        JsonObject SetEquipArmaments(JsonObject req)
        {
            if (req["ids"] != null) state["equip_armaments"] = req["ids"].DeepClone();
            Profile["current_equip_arm_set"] = Int(req["current_equip_arm_set"]);
            return new JsonObject();
        }

        /// <summary>
        /// Another player's invite code (the seed's "invite" codes) gives the invite's reward, once each, one a day,
        /// up to the limit; the player's own code and unknown ones are refused.
        /// </summary>
        JsonObject RegisterInviteId(JsonObject req)
        {
            var id = (string)req["invite_id"];
            var invite = state["invite"];
            var registered = invite["registered"].AsArray();
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var result = id == (string)Profile["invite_id"] ? "self"
                : !invite["codes"].AsArray().Any(c => (string)c == id) ? "not_found"
                : registered.Any(c => (string)c == id) ? "already_registered"
                : registered.Count >= Int(invite["limit"]) ? "limit"
                : (string)invite["used_date"] == today ? "used_in_today" : "success";
            var res = new JsonObject { ["result"] = result };
            if (result != "success") return res;
            registered.Add(id);
            invite["used_date"] = today;
            res["action_result"] = Give(invite["reward"]);
            return res;
        }

        JsonObject ResetUser(JsonObject req)
        {
            Reset();
            return new JsonObject();
        }

        JsonObject CreateMovingCode(JsonObject req)
        {
            return new JsonObject
            {
                ["result"] = "success",
                ["moving_code"] = (string)Profile["secret_code"],
                ["expired_at"] = DateTimeOffset.Now.AddDays(7).ToString("o"),
            };
        }

        #endregion

        #region game

        JsonObject GameStart(JsonObject req)
        {
            var dungeonId = Int(req["dungeon_id"]);
            var dungeon = master.Row("dungeon_data", dungeonId);
            if (dungeon == null) return Error("No such dungeon: " + dungeonId);
            var stamina = StaminaNow();
            if (stamina < Int(dungeon["stamina"])) return Error("Not enough stamina.");
            SetStamina(stamina - Int(dungeon["stamina"]));
            var uuid = Guid.NewGuid().ToString();
            Profile["dungeon_start_uuid"] = uuid;
            // Each floor's enemies may drop their fang: the fang templates by enemy number.
            var drops = new JsonArray();
            for (var i = 0; i < Int(dungeon["max_stage"], 1); i++)
            {
                drops.Add(new JsonObject
                {
                    ["StageId"] = Int(dungeon["start_stage_id"]) + i,
                    ["DropFangs"] = new JsonArray(master.Rows("fang_template").OfType<JsonObject>()
                        .Select(t => (JsonNode)new JsonObject { ["EnemyId"] = Int(t["enemy_no"]), ["Level"] = 1 }).ToArray()),
                });
            }
            var res = WithStamina(new JsonObject());
            res["drop_fangs"] = drops;
            res["dungeon_start_uuid"] = uuid;
            return res;
        }

        /// <summary>A cleared dungeon: its gold, scale, experience and dropped fangs are the player's, and the next dungeon opens.</summary>
        JsonObject GameResult(JsonObject req)
        {
            var p = Profile;
            var before = new JsonObject { ["gold_before"] = Int(p["gold"]), ["scale_before"] = Int(p["scale"]), ["exp_before"] = Int(p["exp"]) };
            var fangs = new JsonArray();
            var progressed = false;
            p["gold"] = Int(p["gold"]) + Int(req["gold"]) + Int(req["item_gold"]);
            p["scale"] = Int(p["scale"]) + Int(req["scale"]);
            p["exp"] = Int(p["exp"]) + Int(req["exp"]);
            foreach (var drop in (req["drop_fangs"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                // The client names the dropped fang by its card id (the fang template's id) under EnemyId.
                var template = master.Row("fang_template", Int(drop["EnemyId"]));
                if (template == null) continue;
                var fang = NewFang(Int(template["id"]), Math.Max(1, Int(drop["Level"], 1)));
                fang["PlusHp"] = Int(drop["PlusHp"]);
                fang["PlusAttack"] = Int(drop["PlusAttack"]);
                fang["PlusDefense"] = Int(drop["PlusDefense"]);
                fangs.Add(fang.DeepClone());
            }
            var dungeonId = Int(req["dungeon_id"]);
            foreach (var idx in Ids(req["missions"]))
            {
                if (!List("missions").OfType<JsonObject>().Any(m => Int(m["DungeonId"]) == dungeonId && Int(m["MissionIdx"]) == idx))
                {
                    List("missions").Add(new JsonObject { ["Id"] = NextId("missions"), ["DungeonId"] = dungeonId, ["MissionIdx"] = idx });
                }
            }
            // The progress counts as the client numbers the master (StageDataManager.prepareArea): area_no the
            // NORMAL area's place among the NORMAL areas, dungeon_no the dungeon's place in its area, both from 0;
            // the map opens the dungeons up to it (WorldmapDungeonButton.Setup). A clear opens the area's next
            // dungeon, after its last the next NORMAL area's first while the client lists that area (MaxAreaNo).
            var areas = master.Rows("area_data").OfType<JsonObject>().Where(a => (string)a["kind"] == "NORMAL").ToList();
            var areaNo = areas.FindIndex(a =>
                dungeonId >= Int(a["start_dungeon_id"]) && dungeonId < Int(a["start_dungeon_id"]) + Int(a["max_dungeon"], 1));
            if (areaNo >= 0)
            {
                var dungeonNo = dungeonId - Int(areas[areaNo]["start_dungeon_id"]) + 1;
                if (dungeonNo >= Int(areas[areaNo]["max_dungeon"], 1) && areaNo + 1 < areas.Count && areaNo + 1 <= Int(state["settings"]["MaxAreaNo"]))
                {
                    areaNo++;
                    dungeonNo = 0;
                }
                if (areaNo > Int(p["area_no"]) || (areaNo == Int(p["area_no"]) && dungeonNo > Int(p["dungeon_no"])))
                {
                    p["area_no"] = areaNo;
                    p["dungeon_no"] = dungeonNo;
                    progressed = true;
                }
            }
            AddStat("dungeon_clear", 1);
            // The clear's reply as the client reads it (GameManager.ReadClearResult): the user with the
            // new fangs, the totals before and after, the home levels passed through (from the one held
            // before to the one held now, as User() picks them) and whether a new dungeon opened.
            var res = User();
            foreach (var kv in before) res[kv.Key] = kv.Value.DeepClone();
            var exp = Int(p["exp"]);
            var reached = HomeLevelsReached(exp);
            res["home_level_history"] = new JsonArray(reached.Skip(Math.Max(0, reached.FindLastIndex(r => Int(r["exp_total"]) <= Int(before["exp_before"]))))
                .Select(r => (JsonNode)new JsonObject
                {
                    ["Level"] = Int(r["level"]), ["ImageBase"] = Int(r["level"]), ["ExpTotal"] = Int(r["exp_total"]),
                    ["NextExpTotal"] = Int(r["next_exp_total"], exp), ["CostMax"] = Int(p["cost_max"]), ["StaminaMax"] = Int(p["stamina_max"]),
                }).ToArray());
            res["fangs"] = fangs;
            res["arms"] = new JsonArray();
            res["reward_emerald"] = 0;
            res["exp_total"] = exp;
            res["new_dungeon"] = progressed;
            res["user_prefs"] = p["pref"]?.DeepClone();
            return res;
        }

        JsonObject GameRetire(JsonObject req)
        {
            Profile["dungeon_start_uuid"] = null;
            return new JsonObject();
        }

        /// <summary>Opens an event area for its unlock item.</summary>
        JsonObject UnlockArea(JsonObject req)
        {
            var areaId = Int(req["area_id"]);
            var area = master.Row("area_data", areaId);
            if (area == null) return Error("No such area: " + areaId);
            if (Int(area["unlock_stack_item_id"]) != 0 && !SpendItem(Int(area["unlock_stack_item_id"]), Math.Max(1, Int(area["unlock_stack_item_num"], 1))))
            {
                return Error("Not enough items.");
            }
            List("unlocked_areas").Add(areaId);
            return new JsonObject { ["stack_item"] = StackItem(Int(area["unlock_stack_item_id"])).DeepClone() };
        }

        /// <summary>Sells what a dungeon dropped, at the templates' prices.</summary>
        JsonObject SellResult(JsonObject req)
        {
            var fangIds = SellFangIds(Ids(req["fang_ids"]));
            var armIds = SellArmIds(Ids(req["arm_ids"]));
            return new JsonObject { ["fang_ids"] = fangIds, ["arm_ids"] = armIds, ["gold"] = Int(Profile["gold"]) };
        }

        JsonObject ClearHelheim(JsonObject req)
        {
            return new JsonObject { ["result"] = "success" };
        }

        JsonObject HelheimUpdate(JsonObject req)
        {
            var p = Profile;
            var soul = Int(req["soul"]);
            p["helheim_clear"] = Int(p["helheim_clear"]) + 1;
            p["helheim_max_soul"] = Math.Max(Int(p["helheim_max_soul"]), soul);
            p["helheim_total_soul"] = Int(p["helheim_total_soul"]) + soul;
            return new JsonObject
            {
                ["NumClear"] = Int(p["helheim_clear"]),
                ["MaxSoul"] = Int(p["helheim_max_soul"]),
                ["TotalSoul"] = Int(p["helheim_total_soul"]),
            };
        }

        #endregion

        #region fangs and armaments

        JsonArray SellFangIds(IEnumerable<int> ids)
        {
            var sold = new JsonArray();
            foreach (var id in ids)
            {
                var fang = Find("fangs", id);
                if (fang == null || (fang["Protected"]?.GetValue<bool>() ?? false)) continue;
                Profile["gold"] = Int(Profile["gold"]) + Int(master.Row("fang_template", Int(fang["CardId"]))?["gold"]);
                List("fangs").Remove(fang);
                sold.Add(id);
            }
            return sold;
        }

        JsonArray SellArmIds(IEnumerable<int> ids)
        {
            var sold = new JsonArray();
            foreach (var id in ids)
            {
                var arm = Find("armaments", id);
                if (arm == null || (arm["Protected"]?.GetValue<bool>() ?? false)) continue;
                Profile["gold"] = Int(Profile["gold"]) + Int(master.Row("armament_template", Int(arm["ArmId"]))?["gold"]);
                List("armaments").Remove(arm);
                sold.Add(id);
            }
            return sold;
        }

        JsonObject SellFangs(JsonObject req)
        {
            var sold = SellFangIds(Ids(req["ids"]));
            return new JsonObject { ["ids"] = sold, ["gold"] = Int(Profile["gold"]) };
        }

        JsonObject SellArmaments(JsonObject req)
        {
            var sold = SellArmIds(Ids(req["ids"]));
            return new JsonObject { ["ids"] = sold, ["gold"] = Int(Profile["gold"]) };
        }

        JsonObject SetFlag(string list, JsonObject req, string flag, bool value)
        {
            var item = Find(list, Int(req["id"]));
            if (item != null) item[flag] = value;
            return new JsonObject();
        }

        /// <summary>
        /// The merged fangs feed the base: their plus experience, or in limit-break mode one more
        /// break; a jewel replace takes the chosen passive skill. Gold: 50 × the base's level a merged fang, as the client shows it.
        /// </summary>
        JsonObject MergeFangs(JsonObject req)
        {
            var fang = Find("fangs", Int(req["base_id"]));
            if (fang == null) return Error("No such fang.");
            var mergeIds = Ids(req["merge_ids"]).Where(id => Find("fangs", id) != null).ToList();
            var cost = 50 * Int(fang["Level"], 1) * mergeIds.Count;
            if (Int(Profile["gold"]) < cost) return Error("Not enough gold.");
            Profile["gold"] = Int(Profile["gold"]) - cost;
            foreach (var id in mergeIds)
            {
                var feed = Find("fangs", id);
                var template = master.Row("fang_template", Int(feed["CardId"]));
                // As the client counts it: the feed's level times its plus experience, half again for the same property.
                var same = (string)template?["property"] == (string)master.Row("fang_template", Int(fang["CardId"]))?["property"];
                fang["Exp"] = Int(fang["Exp"]) + (int)(Int(feed["Level"], 1) * Int(template?["plus_exp"]) * (same ? 1.5 : 1));
                fang["Luck"] = Int(fang["Luck"]) + Int(template?["plus_luck"]);
            }
            if ((string)req["merge_mode"] == "limitbreak")
            {
                fang["LimitBreakCount"] = Int(fang["LimitBreakCount"]) + 1;
            }
            fang["Level"] = FangLevel(fang);
            Remove("fangs", mergeIds);
            return new JsonObject
            {
                ["fang"] = fang.DeepClone(),
                ["merge_ids"] = new JsonArray(mergeIds.Select(i => (JsonNode)i).ToArray()),
                ["gold_after"] = Int(Profile["gold"]),
                ["is_skill_success"] = false,
                ["success_rate"] = 1.0,
            };
        }

        /// <summary>Each merged armament raises the base a level.</summary>
        JsonObject UpgradeArm(JsonObject req)
        {
            var arm = Find("armaments", Int(req["base_id"]));
            if (arm == null) return Error("No such armament.");
            var mergeIds = Ids(req["merge_ids"]).Where(id => id != Int(arm["Id"]) && Find("armaments", id) != null).ToList();
            arm["Level"] = Int(arm["Level"]) + mergeIds.Count;
            Remove("armaments", mergeIds);
            return new JsonObject { ["arm"] = arm.DeepClone(), ["merge_ids"] = new JsonArray(mergeIds.Select(i => (JsonNode)i).ToArray()) };
        }

        /// <summary>Each merged fang raises the first soul's level.</summary>
        JsonObject UpgradeSoul(JsonObject req)
        {
            var arm = Find("armaments", Int(req["base_id"]));
            if (arm == null) return Error("No such armament.");
            var mergeIds = Ids(req["merge_ids"]).Where(id => Find("fangs", id) != null).ToList();
            arm["SoulLevel0"] = Int(arm["SoulLevel0"], 1) + mergeIds.Count;
            Remove("fangs", mergeIds);
            return new JsonObject { ["arm"] = arm.DeepClone() };
        }

        /// <summary>The slot gets the weapon (or shield) ability of the added fang; the fangs are used up.</summary>
        JsonObject AppendSoulByFang(JsonObject req)
        {
            var arm = Find("armaments", Int(req["base_id"]));
            var fang = Find("fangs", Int(req["add_id"]));
            if (arm == null || fang == null) return Error("No such armament or fang.");
            var template = master.Row("fang_template", Int(fang["CardId"]));
            var armTemplate = master.Row("armament_template", Int(arm["ArmId"]));
            var ability = (string)armTemplate?["kind"] == "S" ? template?["shield_ability_id"] : template?["weapon_ability_id"];
            var slot = Int(req["slot_idx"]);
            arm["SoulId" + slot] = Int(ability);
            arm["SoulLevel" + slot] = 1;
            Remove("fangs", Ids(req["merge_ids"]).Append(Int(fang["Id"])));
            return new JsonObject { ["arm"] = arm.DeepClone() };
        }

        /// <summary>The slot gets the material armament's first soul; the material is used up.</summary>
        JsonObject AppendSoulByMaterial(JsonObject req)
        {
            var arm = Find("armaments", Int(req["base_id"]));
            var material = Find("armaments", Int(req["add_id"]));
            if (arm == null || material == null) return Error("No such armament.");
            var slot = Int(req["slot_idx"]);
            arm["SoulId" + slot] = Int(material["SoulId0"]);
            arm["SoulLevel" + slot] = Int(material["SoulLevel0"], 1);
            Remove("armaments", new[] { Int(material["Id"]) });
            return new JsonObject { ["arm"] = arm.DeepClone() };
        }

        /// <summary>Empties a slot: its ability is gone.</summary>
        JsonObject RemoveSoul(JsonObject req)
        {
            var arm = Find("armaments", Int(req["base_id"]));
            if (arm == null) return Error("No such armament.");
            var slot = Int(req["slot_idx"]);
            arm["SoulId" + slot] = 0;
            arm["SoulLevel" + slot] = 0;
            return new JsonObject { ["arm"] = arm.DeepClone() };
        }

        /// <summary>Fangs of the given template ids, as an event party lends them.</summary>
        JsonObject FangInfo(JsonObject req)
        {
            var fangs = new JsonArray();
            foreach (var id in Ids(req["ids"]))
            {
                var owned = Find("fangs", id);
                fangs.Add(owned != null ? owned.DeepClone() : new JsonObject { ["Id"] = -id, ["CardId"] = id, ["Level"] = 1, ["SkillLevel"] = 1 });
            }
            return new JsonObject { ["fangs"] = fangs };
        }

        #endregion

        #region lots

        /// <summary>
        /// kind NORMAL / PREMIUM / PREMIUM_SP costs what seed.json's "lots" says a draw;
        /// TICKETn and PREMIUM_SP_TICKETn cost one stack item n a draw. Each draw gives a fang of a
        /// template picked at random.
        /// </summary>
        JsonObject Draw(JsonObject req)
        {
            var kind = (string)req["kind"] ?? "NORMAL";
            var num = Math.Max(1, Int(req["num"], 1));
            var ticket = kind.IndexOf("TICKET", StringComparison.Ordinal);
            JsonObject stackItem = null;
            if (ticket >= 0)
            {
                var itemId = int.Parse(kind.Substring(ticket + "TICKET".Length));
                if (!SpendItem(itemId, num)) return Error("Not enough tickets.");
                stackItem = StackItem(itemId);
            }
            else
            {
                var lot = state["lots"][kind];
                if (lot == null) return Error("No such lot: " + kind);
                var price = Int(lot["price"]) * num;
                if ((string)lot["currency"] == "emerald")
                {
                    if (!SpendEmerald(price)) return Error("Not enough emeralds.");
                }
                else
                {
                    if (Int(Profile["scale"]) < price) return Error("Not enough scales.");
                    Profile["scale"] = Int(Profile["scale"]) - price;
                }
            }
            var fangs = new JsonArray();
            for (var i = 0; i < num; i++)
            {
                fangs.Add(NewFang(RandomCardId()).DeepClone());
            }
            AddStat(kind == "NORMAL" ? "lot_normal" : "lot_premium", num);
            return WithEmerald(new JsonObject
            {
                ["fangs"] = fangs,
                ["scale"] = Int(Profile["scale"]),
                ["stack_item"] = stackItem?.DeepClone(),
            });
        }

        /// <summary>
        /// Everyone in the room who bet (users: user code -> {bet}) draws one fang, which the user's
        /// account keeps; a bet is a friend ticket (item 1006) if the user has one, else 5 emeralds.
        /// Each user and each fang is named by user_id (the user's id), as the room's clients match
        /// them, and each user's emeralds and tickets are given.
        /// </summary>
        JsonObject DrawWithFriend(JsonObject req)
        {
            var users = new JsonArray();
            var fangs = new JsonArray();
            var caller = state;
            try
            {
                foreach (var kv in req["users"] as JsonObject ?? new JsonObject())
                {
                    // The user's account works the user's part of the draw.
                    state = accounts.Values.FirstOrDefault(a => Int(a["profile"]["user_code"]) == int.Parse(kv.Key));
                    if (state == null) return Error("No such user: " + kv.Key);
                    var userId = Int(Profile["id"]);
                    var user = new JsonObject { ["user_id"] = userId, ["UserId"] = userId };
                    users.Add(user);
                    if (kv.Value?["bet"]?.GetValue<bool>() ?? false)
                    {
                        if (!SpendItem(1006, 1) && !SpendEmerald(5)) return Error("Not enough emeralds.");
                        fangs.Add(new JsonObject
                        {
                            ["user_id"] = userId, ["UserId"] = userId, ["Type"] = -1, ["IsFirstLot"] = false,
                            ["DrawerName"] = (string)Profile["name"], ["Fang"] = NewFang(RandomCardId()).DeepClone(),
                        });
                        AddStat("lot_friend", 1);
                    }
                    user["Emerald"] = Emerald;
                    user["StackItem"] = StackItem(1006).DeepClone();
                }
            }
            finally
            {
                state = caller;
            }
            return WithEmerald(new JsonObject { ["users"] = users, ["fangs"] = fangs });
        }

        #endregion

        #region presents

        JsonObject ReadOne(int id)
        {
            var present = Find("presents", id);
            if (present == null || (present["Read"]?.GetValue<bool>() ?? false)) return null;
            present["Read"] = true;
            return Give(present["Action"]);
        }

        JsonObject ReadPresent(JsonObject req)
        {
            var result = ReadOne(Int(req["id"]));
            if (result == null) return Error("No such present.");
            return new JsonObject { ["action_result"] = result };
        }

        JsonObject ReadPresents(JsonObject req)
        {
            var results = new JsonArray();
            var ids = new JsonArray();
            foreach (var id in Ids(req["ids"]))
            {
                var result = ReadOne(id);
                if (result == null) continue;
                results.Add(result);
                ids.Add(id);
            }
            return new JsonObject { ["action_results"] = results, ["ids"] = ids };
        }

        /// <summary>A lot ticket sent as a present: reading it draws a fang.</summary>
        JsonObject ReadAndDraw(JsonObject req)
        {
            var present = Find("presents", Int(req["id"]));
            if (present == null || (present["Read"]?.GetValue<bool>() ?? false)) return Error("No such present.");
            present["Read"] = true;
            return new JsonObject { ["fangs"] = new JsonArray(NewFang(RandomCardId()).DeepClone()) };
        }

        #endregion

        #region pvp

        /// <summary>
        /// A duel against a seed dummy for a DP: the side whose fangs have more levels and plus
        /// stats wins; the winner gains 10 points, the loser loses 5, and the grade follows the
        /// points (pvp_grade promote_point). The history carries both parties for the playback.
        /// </summary>
        JsonObject PvpBattle(JsonObject req)
        {
            var dp = DpNow();
            if (dp <= 0) return Error("No DP left.");
            SetDp(dp - 1);
            var dummies = List("pvp_dummies").OfType<JsonObject>().ToList();
            if (dummies.Count == 0) return Error("No opponent.");
            var dummyId = Int(req["debug_dummy_id"]);
            var dummy = dummies.FirstOrDefault(d => Int(d["id"]) == dummyId) ?? dummies[random.Next(dummies.Count)];

            var party = (Pvp["Parties"] as JsonArray)?[Int(Pvp["CurrentParty"])] as JsonArray ?? new JsonArray();
            // The party's five slots as it holds them, an empty slot null.
            var mySlots = Ids(party).Select(id => Find("fangs", id)).ToList();
            var myFangs = mySlots.Where(f => f != null).ToList();
            var theirFangs = dummy["fangs"].AsArray().OfType<JsonObject>().ToList();
            Func<JsonObject, int> power = f => Int(f["Level"], 1) * 10 + Int(f["PlusHp"]) + Int(f["PlusAttack"]) + Int(f["PlusDefense"]);
            var win = myFangs.Sum(power) >= theirFangs.Sum(power);

            var me = Int(Profile["id"]);
            var point = Int(Pvp["Point"]);
            var grade = Int(Pvp["Grade"]);
            var pointAfter = Math.Max(0, point + (win ? 10 : -5));
            var gradeAfter = master.Rows("pvp_grade").OfType<JsonObject>()
                .Where(g => Int(g["id"]) == 0 || pointAfter >= Int(master.Row("pvp_grade", Int(g["id"]) - 1)?["promote_point"]))
                .Select(g => Int(g["id"])).DefaultIfEmpty(0).Max();
            Pvp["Point"] = pointAfter;
            Pvp["Grade"] = gradeAfter;
            Pvp["BestGrade"] = Math.Max(Int(Pvp["BestGrade"]), gradeAfter);
            if (win) AddStat("pvp_win", 1);

            var history = new JsonObject
            {
                ["Id"] = List("pvp_histories").Count + 1,
                ["UserId"] = me,
                ["TargetId"] = Int(dummy["id"]),
                // The winner's index in Users (0 the player), as the client reads it.
                ["Winner"] = win ? 0 : 1,
                ["CreatedAt"] = Now(),
                ["Data"] = new JsonObject
                {
                    ["Version"] = 1,
                    // The arena: the dungeon no stamina enters.
                    ["StageId"] = master.Rows("dungeon_data").OfType<JsonObject>().Where(d => Int(d["stamina"]) == 0).Select(d => Int(d["start_stage_id"])).FirstOrDefault(),
                    ["MaxTurn"] = 30,
                    ["Seed"] = random.Next().ToString(),
                    ["IsFirstPromote"] = gradeAfter > grade,
                    ["Users"] = new JsonArray(
                        new JsonObject
                        {
                            ["UserId"] = me, ["Name"] = (string)Profile["name"],
                            ["Grade"] = grade, ["Point"] = point, ["GradeAfter"] = gradeAfter, ["PointAfter"] = pointAfter,
                            ["Fangs"] = new JsonArray(mySlots.Select(f => f?.DeepClone()).ToArray()),
                            ["FangsAfter"] = new JsonArray(mySlots.Select(f => f?.DeepClone()).ToArray()),
                        },
                        new JsonObject
                        {
                            ["UserId"] = Int(dummy["id"]), ["Name"] = (string)dummy["name"],
                            ["Grade"] = Int(dummy["grade"]), ["Point"] = Int(dummy["point"]),
                            ["GradeAfter"] = Int(dummy["grade"]), ["PointAfter"] = Int(dummy["point"]),
                            ["Fangs"] = dummy["fangs"].DeepClone(), ["FangsAfter"] = dummy["fangs"].DeepClone(),
                        }),
                },
            };
            List("pvp_histories").Add(history);
            var pvp = Pvp.DeepClone().AsObject();
            pvp["Cp"] = DpNow();
            return new JsonObject { ["history"] = history.DeepClone(), ["pvp"] = pvp };
        }

        /// <summary>The player's parties (fang ids, 0 an empty slot) and the current PvP and tower ones, which the duels fight with.</summary>
        JsonObject SaveParty(JsonObject req)
        {
            if (req["parties"] != null) Pvp["Parties"] = req["parties"].DeepClone();
            Pvp["CurrentParty"] = Int(req["current_party"]);
            Pvp["CurrentSoloDuelParty"] = Int(req["current_solo_duel_party"]);
            Profile["current_solo_duel_party_idx"] = Int(req["current_solo_duel_party"]);
            return new JsonObject();
        }

        /// <summary>The duels, newest first; q.id_eq picks one.</summary>
        JsonObject PvpHistories(JsonObject req)
        {
            var idEq = Int(req["q"]?["id_eq"]);
            var histories = List("pvp_histories").OfType<JsonObject>()
                .Where(h => idEq == 0 || Int(h["Id"]) == idEq)
                .Reverse().Select(h => h.DeepClone()).ToArray();
            return new JsonObject { ["histories"] = new JsonArray(histories) };
        }

        JsonObject PvpDummies(JsonObject req)
        {
            return new JsonObject
            {
                ["dummies"] = new JsonArray(List("pvp_dummies").OfType<JsonObject>()
                    .Select(d => (JsonNode)new JsonObject { ["id"] = Int(d["id"]), ["name"] = (string)d["name"] }).ToArray()),
            };
        }

        #endregion

        #region quests and shop

        JsonObject QuestList(JsonObject req)
        {
            UpdateQuests();
            return new JsonObject { ["quests"] = state["quests"].DeepClone(), ["stats"] = state["stats"].DeepClone() };
        }

        JsonObject GiveReward(JsonObject req)
        {
            var quest = Find("quests", Int(req["id"]));
            if (quest == null || (string)quest["Status"] != "Achieved") return Error("The quest is not achieved.");
            quest["Status"] = "Given";
            // The reward waits in the present box; the reply's presents are what UserData.Update adds to the client's.
            var res = User();
            res["presents"] = new JsonArray(NewPresent(quest["Reward"]?.DeepClone(), (string)quest["Title"]).DeepClone());
            return res;
        }

        JsonObject BuyShopItem(JsonObject req)
        {
            var item = master.Rows("emerald_shop_item").OfType<JsonObject>().FirstOrDefault(r => (string)r["id"] == (string)req["id"]);
            if (item == null) return Error("No such item.");
            if (!SpendEmerald(Int(item["price"]))) return Error("Not enough emeralds.");
            return new JsonObject { ["present_result"] = Give(ActionOf(item["action_command"])) };
        }

        /// <summary>Fills stamina for an emerald.</summary>
        JsonObject ShopRestoreStamina(JsonObject req)
        {
            if (!SpendEmerald(1)) return Error("Not enough emeralds.");
            SetStamina(Math.Max(StaminaNow(), Int(Profile["stamina_max"])));
            return WithEmerald(WithStamina(new JsonObject()));
        }

        #endregion

        #region solo duel

        /// <summary>
        /// A tower run with the current party: the fangs' statuses from their levels, the first stage
        /// of the solo_duel rows (its bosses). A party with no fang is refused.
        /// </summary>
        JsonObject SoloDuelStart(JsonObject req)
        {
            var parties = Pvp["Parties"] as JsonArray ?? new JsonArray();
            var party = parties.Count > 0 ? parties[Math.Min(Int(Profile["current_solo_duel_party_idx"]), parties.Count - 1)] as JsonArray : null;
            var fangs = Ids(party).Select(id => Find("fangs", id)).ToList();
            if (fangs.All(f => f == null)) return Error("No fang in the party.");
            var statuses = new JsonArray();
            foreach (var fang in fangs.Concat(Enumerable.Repeat<JsonObject>(null, Math.Max(0, 5 - fangs.Count))).Take(5))
            {
                var stats = fang == null ? new int[3] : FangStats(fang);
                statuses.Add(new JsonObject
                {
                    ["Id"] = Int(fang?["Id"]), ["MaxHp"] = stats[0], ["Hp"] = stats[0], ["Exp"] = Int(fang?["Exp"]),
                    ["Attack"] = stats[1], ["Defense"] = stats[2],
                });
            }
            var dungeonId = Int(req["dungeon_id"]);
            var stage = master.Rows("solo_duel").OfType<JsonObject>().Select(r => Int(r["stage_id"])).DefaultIfEmpty(1).Min();
            var id = Int(Profile["solo_duel_last_id"]) + 1;
            Profile["solo_duel_last_id"] = id;
            Profile["solo_duel_playing"] = id;
            state["solo_duel"] = new JsonObject
            {
                ["Id"] = id,
                // The requested tower, or (none named) the dungeon the run's stage starts.
                ["DungeonId"] = dungeonId != 0 ? dungeonId : Int(master.Row("dungeon_data", "start_stage_id", stage)?["id"]),
                ["StageId"] = stage,
                ["StageNum"] = 1,
                ["Seed"] = random.Next().ToString(),
                ["OverkillScore"] = 0,
                ["AssistGauge"] = 0,
                ["FangStatuses"] = statuses,
                ["RecoveryDate"] = Now(),
                ["Fangs"] = new JsonArray(fangs.Where(f => f != null).Select(f => f.DeepClone()).ToArray()),
                ["FriendFangs"] = new JsonArray(),
                ["FriendFangStatuses"] = new JsonArray(),
                // The bosses' state is what the client saves of a floor; a new run has none.
                ["BossStatuses"] = new JsonArray(),
                // The friend the request names, not linked.
                ["Friend"] = new JsonObject { ["Id"] = Int(req["friend_user_id"]), ["Status"] = 0, ["Fangs"] = new JsonArray() },
            };
            return new JsonObject { ["solo_duel"] = state["solo_duel"].DeepClone() };
        }

        /// <summary>
        /// A fang's hp, attack and defense at its level, as the client reckons them (MonsterFang.ParamsOfLevel):
        /// from the template's base values at level 1 to its max values at its max level, above it five levels
        /// a limit-break type (its tables); then the fang's plus values.
        /// </summary>
        int[] FangStats(JsonObject fang)
        {
            var template = master.Row("fang_template", Int(fang["CardId"]));
            var maxLevel = Int(template?["max_level"], 1);
            var level = Math.Min(Int(fang["Level"], 1), maxLevel + Int(fang["LimitBreakCount"]) * 5);
            var stats = new int[3];
            var names = new[] { "hp", "attack", "defense" };
            for (int i = 0; i < 3; i++)
            {
                int low = Int(template?["base_" + names[i]]), high = Int(template?["max_" + names[i]]);
                if (level < maxLevel)
                {
                    float weight = 1f * (level - 1) / (maxLevel - 1);
                    stats[i] = (int)Math.Floor(low * (1 - weight) + high * weight + 0.5f);
                }
                else
                {
                    stats[i] = high;
                    var types = template?["limit_break_type"] as JsonArray;
                    for (int extra = level - maxLevel, t = 0; extra > 0; extra -= 5, t++)
                    {
                        var type = master.Rows("limit_break_type").OfType<JsonObject>().FirstOrDefault(r => (string)r["id"] == (string)types[t]);
                        stats[i] += Int(type?[names[i]]?[Math.Min(extra, 5)]);
                    }
                }
                stats[i] += Int(fang[new[] { "PlusHp", "PlusAttack", "PlusDefense" }[i]]);
            }
            return stats;
        }

        JsonObject SoloDuel(int id)
        {
            var run = state["solo_duel"] as JsonObject;
            return run != null && Int(run["Id"]) == id ? run : null;
        }

        JsonObject SoloDuelRestore(JsonObject req)
        {
            var run = SoloDuel(Int(req["id"]));
            if (run == null) return Error("No such tower run.");
            return new JsonObject { ["solo_duel"] = run.DeepClone() };
        }

        /// <summary>Keeps what the client reports of the run (stage, statuses, gauges).</summary>
        void SaveSoloDuel(JsonObject run, JsonObject req)
        {
            if (req["stage_id"] != null) run["StageId"] = Int(req["stage_id"]);
            if (req["fang_statuses"] != null) run["FangStatuses"] = req["fang_statuses"].DeepClone();
            if (req["friend_fang_statuses"] != null) run["FriendFangStatuses"] = req["friend_fang_statuses"].DeepClone();
            if (req["boss_statuses"] != null) run["BossStatuses"] = req["boss_statuses"].DeepClone();
            if (req["assist_gauge"] != null) run["AssistGauge"] = Int(req["assist_gauge"]);
            if (req["overkill_score"] != null) run["OverkillScore"] = Int(req["overkill_score"]);
            run["RecoveryDate"] = Now();
        }

        JsonObject SoloDuelResult(JsonObject req)
        {
            var run = SoloDuel(Int(req["id"]));
            if (run == null) return Error("No such tower run.");
            SaveSoloDuel(run, req);
            run["StageNum"] = Int(run["StageNum"]) + 1;
            var fangs = run["Fangs"].AsArray().OfType<JsonObject>()
                .Select(f => Find("fangs", Int(f["Id"]))).Where(f => f != null).Select(f => f.DeepClone()).ToArray();
            return new JsonObject { ["fangs"] = new JsonArray(fangs) };
        }

        JsonObject SoloDuelInterMission(JsonObject req)
        {
            var run = SoloDuel(Int(req["id"]));
            if (run == null) return Error("No such tower run.");
            SaveSoloDuel(run, req);
            return new JsonObject();
        }

        /// <summary>The run ends; a treasure point in gold for each point (and a cleared tower's floors), achieved missions as reported.</summary>
        JsonObject SoloDuelClear(JsonObject req)
        {
            var run = SoloDuel(Int(req["id"]));
            if (run == null) return Error("No such tower run.");
            state["solo_duel"] = null;
            Profile["solo_duel_playing"] = 0;
            var results = new JsonArray();
            var boxes = new JsonArray();
            var point = Int(req["treasure_point"]);
            // A cleared tower pays 100 gold a floor climbed as well.
            if (req["cleared"]?.GetValue<bool>() == true) point += 100 * (Int(run["StageNum"]) - 1);
            if (point > 0)
            {
                var action = new JsonObject { ["Gold"] = point };
                boxes.Add(new JsonObject { ["IsChange"] = false, ["BoxSprite"] = "treasure_box", ["Action"] = action.DeepClone() });
                results.Add(Give(action));
            }
            var missions = new JsonArray(Ids(req["missions"]).Select(i => (JsonNode)i).ToArray());
            return new JsonObject { ["TreasureBoxes"] = boxes, ["TreasureResults"] = results, ["achieved_mission_idxs"] = missions };
        }

        JsonObject SoloDuelRetire(JsonObject req)
        {
            if (SoloDuel(Int(req["id"])) != null) state["solo_duel"] = null;
            Profile["solo_duel_playing"] = 0;
            return new JsonObject();
        }

        /// <summary>A continue costs an emerald and fills the party's HP.</summary>
        JsonObject SoloDuelContinue(JsonObject req)
        {
            var run = SoloDuel(Int(req["id"]));
            if (run == null) return Error("No such tower run.");
            if (!SpendEmerald(1)) return Error("Not enough emeralds.");
            foreach (var status in run["FangStatuses"].AsArray().OfType<JsonObject>())
            {
                status["Hp"] = Int(status["MaxHp"]);
            }
            return WithEmerald(new JsonObject { ["solo_duel"] = run.DeepClone() });
        }

        #endregion
    }
}
