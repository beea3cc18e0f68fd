/*
 * Holds the signed-in player's state in one singleton: currencies, stamina, fangs, equipped fang
 * sets, stack items, presents, timetables, events, stats and sort options. Init fills it from the
 * login JSON and then calls Update, which later server responses also feed so that only the keys
 * they carry are refreshed; both end by pushing an OnChange notification to subscribers.
 * Time-window checks use ServerNow, which is the local clock shifted by TimeDiff from Init, while
 * stamina regeneration stays on the local clock. Edits to equipped fangs set dirty flags that
 * CallSetEquipFangsApi sends to the server and then clears. UseItem chains a precondition check,
 * an optional confirmation dialog, a server request and local updates, and reports the outcome
 * through an observable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using RogueLib;
using RogueLib.ELEMENT;
using System.Runtime.Serialization;
using SLua;
using UniRx;
using UnityEngine;
using Steamworks;
using DG.Tweening;

[CustomLuaClass]
public class UserData : Singleton<UserData>
{
    public static readonly int MAX_FANG_SET = 5;
    
    /// <summary>
    /// Returns the same object as the Instance property, in method form.
    /// </summary>
    public static UserData GetUserDataInstance()
    {
        return Instance;
    }
    /// <summary>
    /// Private, so only the Singleton base creates the instance. It sets -1 for the clear, area and
    /// dungeon numbers until server data replaces them, creates empty collections so readers never
    /// meet null, builds statsMap, and ends with Clear to lay out the fang list and equip sets.
    /// </summary>
    private UserData()
    {
        NewClearDungeon = -1;
        NewClearArea = -1;
        StoryClearDungeon = -1;
        StoryClearArea = -1;

        // Init overwrites these two from area_no and dungeon_no; IsNewDungeon compares against
        // them.
        AreaNo = -1;
        DungeonNo = -1;

        Presents = new List<Present>();
        TimeTables = new List<TimeTable>();
        StackItems = new Dictionary<int, StackItem>();

        // An empty array rather than null, so callers can enumerate before any rate_up_types value
        // arrives.
        RateUpTypes = new string[0];

        QuestSummary = new QuestSummaryClass();
        FriendSummary = new FriendSummaryClass();
        FriendChanged = true;
        Stat = new Dictionary<int, Master.UserStat>();
        // Raised by Update, UpdateEmerald, UpdateStackItem and PresentCommandResult.UpdateUserData
        // after they change state.
        OnChange = new Subject<UniRx.Unit>();

        // Maps the server's stat ids to Steam stat names. UpdateUserStats ignores any id that is
        // not listed here, so a new server stat reaches Steam only once it is added to this table.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        dic.Add(2, "total_login");      //総ログイン
        dic.Add(3, "continue_login");   //継続ログイン
        dic.Add(4, "kill");             //モンスター討伐 
        dic.Add(7, "dungeon_clear");    //ストーリーダンジョンクリア
        dic.Add(25, "use_wand");        //魔力の杖を使う　
        dic.Add(26, "use_scroll");      //会心の巻物を使う
        dic.Add(27, "use_potion");      //怒りの薬を使う
        dic.Add(28, "use_skill");       //技を使う
        dic.Add(29, "use_arrow");       //飛針を投げる
        dic.Add(30, "trap");            //罠
        dic.Add(31, "max_combo");       //常世チェイン	 
        dic.Add(33, "max_hitpoint");    //最大受けダメージ
        dic.Add(9, "extent_box");       //図鑑を拡張する
        dic.Add(11, "lot_normal");      //通常ローテーションを回す
        dic.Add(12, "lot_premium");     //赤影をしそうな獣ローテーションを回す
        dic.Add(16, "lot_friend");      //友人竜牙ローテーションを回す
        dic.Add(23, "plus_max_fang");   //牙を限界突破する
        dic.Add(36, "normal_dungeon");  //ノーマルダンジョンをクリアする
        dic.Add(46, "mission_clear");   //強制クリア
        dic.Add(18, "limit_break");     //守護獣を強化する     
        dic.Add(34, "fang");            //ダメージを受けて倒れた時、秘伝の書で復縁したか  
        dic.Add(47, "fang_synthesis");  //融合した回数            
        dic.Add(52, "sold_fang");       //牙を売った回数
        dic.Add(70, "upgrade_arm");     //武器防具強化の回数
        dic.Add(71, "upgrade_ability"); //武器防具スキル強化の回数
        dic.Add(72, "sold_arm");        //武器防具を売った回数
        dic.Add(73, "append_ability");  //武器発電の付与            
        dic.Add(74, "success_append_ability");  //武器発電に成功した回数
        dic.Add(80, "get_armament");    //武器防具を手にいれる
        dic.Add(81, "extent_max_arm");  //武器防具所持数を増加した回数
        statsMap = dic;

        // Per-kind cache of sort options, filled lazily from PlayerPrefs by GetSortOption.
        sortOptions = new Dictionary<string, SortOption>();
        lastSortOption = new SortOption();

        // Configure must already be readable here, because Clear reads Home.MaxFangSet to size
        // EquipFangSets.
        Clear();
    }
    
    /// <summary>
    /// Backing list for Fangs. Clear replaces it, and UpdateFangs, Sort and PresentCommandResult
    /// change it in place.
    /// </summary>
    private List<MonsterFang> fangs;

    /// <summary>
    /// Returns the live list rather than a copy, so callers that add, remove or reorder are
    /// changing the stored fangs.
    /// </summary>
    public List<MonsterFang> Fangs
    {
        get
        {
            return fangs;
        }
    }


    public int Id;
    public int UserCode;

    public DateTime CreatedAt;


    public string Name;
    public string InviteId;
    public string SecretCode;
    public string Role;
    /// <summary>
    /// The three emerald fields are set independently by UpdateEmerald. PresentCommandResult
    /// instead derives FreeEmerald as Emerald minus the PaidEmerald already held.
    /// </summary>
    public int Gold;
    public int Emerald;
    public int FreeEmerald;
    public int PaidEmerald;

    public int Scale;

    public int ClearDungeon;
    public int NewClearDungeon;
    public int NewClearArea;

    public int StoryClearDungeon;
    public int StoryClearArea;

    public int WarehouseMax;    // 倉庫最大数
    public int MonsterBoxMax;   // 牙箱最大数
    public int BagItemMax;      // 道具箱最大数

    public int Stamina;         // 体力
    public int StaminaMax;      // 体力最大値
    /// <summary>
    /// Adds one point for each full regeneration interval since LastStaminaChangedAt, and caps the
    /// result at StaminaMax. Example with the default 600 s interval: Stamina 10, StaminaMax 50 and
    /// 1,900 s elapsed gives 10 + 3.17, which the int cast truncates to 13.
    /// </summary>
    public int StaminaNow       // 現在の体力
    {
        get {
            // At or above the maximum there is no regeneration, and the stored value is returned
            // unchanged even when it is over the maximum.
            if (Stamina >= StaminaMax) {
                return Stamina;
            }

            // Regeneration is measured against the local clock, on which LastStaminaChangedAt is
            // stored, so TimeDiff does not enter the elapsed time.
            double diff = (DateTime.Now - LastStaminaChangedAt).TotalSeconds;
            if (diff < 0) {
                // 時刻がおかしい
                return Stamina;
            }

            // The division is in double, so a partly regenerated point is dropped only by the
            // final cast; the regeneration interval falls back to 600 s when
            // Home.RegainStaminaPerSec is not configured.
            return (int)Math.Min(StaminaMax, Stamina + diff / Configure.GetInt("Home.RegainStaminaPerSec", 600));
        } 
    }

    /// <summary>
    /// Seconds left until the next single point is regenerated, not until stamina is full.
    /// </summary>
    public int StaminaRestSeconds {      
        get {
            var now = System.DateTime.Now;
            // This is the time at which stamina would be full: LastStaminaChangedAt plus one
            // interval for each missing point. It reads DateTime.Now, as StaminaNow does.
            var nextRegenTime = LastStaminaChangedAt.AddSeconds(Configure.GetInt("Home.RegainStaminaPerSec", 600) * (StaminaMax - Stamina));
            // Negative remaining time is clamped to 0 first, and the modulo then reduces
            // time-to-full to time-to-next-point. Example: interval 600, two points missing, last
            // change 700 s ago: the full time is 1,200 s out, 500 s remain, and 500 % 600 gives
            // 500.
            return ((int)Math.Max(0 ,(nextRegenTime - now).TotalSeconds) % Configure.GetInt("Home.RegainStaminaPerSec", 600));
        }
    }
    public int CostMax;         // 最大コスト

    public int HouseLevel;      // ハウスレベル
    public int HouseImage;      // ハウスのレベル画像       
    public int HouseImagePrev;  // 変更前のハウスのレベル画像

    public int Exp;             // 経験値
    public int CurExpTotal;     // カレント経験値
    public int NextExpTotal;    // 次レベルに必要な経験値

    public bool NewDungeon;

    /// <summary>
    /// Kept on the local clock. Init, Update and UseItem rebuild it from the server's timestamps so
    /// that StaminaNow and StaminaRestSeconds can compare it with DateTime.Now.
    /// </summary>
    public DateTime LastStaminaChangedAt;

    public bool TimeTravel;
    /// <summary>
    /// Server time minus local time, measured once in Init; ServerNow adds it to DateTime.Now.
    /// </summary>
    public TimeSpan TimeDiff;

    public int AreaNo;
    public int DungeonNo;
    /// <summary>
    /// Loaded from the PlayerPrefs key new_dungeon in Init and read by IsNewDungeon. It is separate
    /// from the public NewDungeon field.
    /// </summary>
    private bool newDungeon;

    /// <summary>
    /// Raw preference JSON, received in Init and sent back unchanged by SavePref.
    /// </summary>
    public JToken Pref;

    /// <summary>
    /// Sends every equip set to the server, but only when the current index or a slot has changed.
    /// Each set becomes an array of fang ids with 0 for an empty slot; for example sets [[A(5),
    /// null, B(9)]] serialize as [[5,0,9]]. The request callback is empty, and the dirty flags are
    /// cleared right away without waiting for the response.
    /// </summary>
    public void CallSetEquipFangsApi()
    {
        // Returning early also skips the EquipFangs refresh at the end, so EquipFangs then keeps
        // its previous snapshot.
        if(!updatedCurrentEquipFangSet && !updatedEquipFangSet)
        {
            return;
        }
        var json = new JObject();
        json["ids"] = new JArray(EquipFangSets.Select(fangset=>
            new JArray(fangset.Select(fang => fang == null ? 0 : fang.Id))
            ));
        json["current_equip_fang_set"] = CurrentEquipFangSet;
        WebApiManager.Instance.Request("/user/set_equip_fangs", json, (res) => {});

        updatedCurrentEquipFangSet = false;
        updatedEquipFangSet = false;
        // Update EquipFangs
        EquipFangs = EquipFangSets[CurrentEquipFangSet].ToArray();
    }

    /// <summary>
    /// Returns true when the server version is equal to or greater than the argument. Settings must
    /// already be set by an Update that carried settings, and System.Version throws on strings it
    /// cannot parse.
    /// </summary>
    public bool IsServerAfter(string version)
    {
        return new System.Version(Settings.ServerVersion) >= new System.Version(version);
    }

    /// <summary>
    /// Applies each of the three emerald counts only when its key is present, and leaves the others
    /// untouched. Subscribers are notified even when no key was present.
    /// </summary>
    public void UpdateEmerald(JToken json)
    {
        /*
        エメラルドはサーバー側でconsumeされる前に保存されてしまうため
        サーバーから帰ってきたレスポンスで上書きしない用に分離
        */
        var _emerald = json["emerald"];
        var _emeraldFree = json["emerald_free"];
        var _emeraldPaid = json["emerald_paid"];
        if (_emerald != null)
            Emerald = (int)_emerald;
        if (_emeraldFree != null)
            FreeEmerald = (int)_emeraldFree;
        if (_emeraldPaid != null)
            PaidEmerald = (int)_emeraldPaid;
        OnChange.OnNext(Unit.Default);
    }

    /// <summary>
    /// Snapshot of the current equip set. Clear makes it three empty slots; Init and
    /// CallSetEquipFangsApi copy it from EquipFangSets.
    /// </summary>
    public MonsterFang[] EquipFangs;

    /// <summary>
    /// Deserialized wholesale from the settings key by Update. The field initializers supply the
    /// values seen before that happens.
    /// </summary>
    public class SettingsData
    {
        public string DownloadUrl;
        public string MaxAreaNo;
        public string InviteReward;
        public string KeepoutAt;
        public string KeepoutMessage;
        public string Maintenance;
        public string MaintenanceMessage;
        public string RequireAndroidVersion;
        public string RequireIosVersion;
        public string RequireSmartPassVersion;
        public string RequireAppPassVersion;
        public DateTime MergeBonusEnabledAt;
        public DateTime MergeBonusDisabledAt;
        public DateTime MergeSkillBonusEnabledAt;
        public DateTime MergeSkillBonusDisabledAt;
        public bool IosDrafanCodeDisabled;
        /// <summary>
        /// Starts as a version string that System.Version can parse, so IsServerAfter works before
        /// settings arrive.
        /// </summary>
        public string ServerVersion = "0.0.0";
        public int MergePlusCost = 1000;
        public string LobiDisabled = string.Empty;
        public int SmartBeatLevelLimit = 40;
    }
    /// <summary>
    /// Set by UpdateEquipFangSet and cleared by CallSetEquipFangsApi.
    /// </summary>
    bool updatedEquipFangSet;
    /// <summary>
    /// One list per equip set, each with three slots where null means empty. The number of sets
    /// comes from configuration in Clear.
    /// </summary>
    public List<List<MonsterFang>> EquipFangSets;
    int currentEquipFangSet;
    /// <summary>
    /// The setter marks the index dirty only on a real change. Init writes the backing field
    /// directly, so loading the server's value does not trigger a resend. The value is not
    /// range-checked here even though it is used to index EquipFangSets.
    /// </summary>
    public int CurrentEquipFangSet {
        get {
            return currentEquipFangSet;
        }
        set {
            if (currentEquipFangSet == value)
            {
                return;
            }
            updatedCurrentEquipFangSet = true;
            currentEquipFangSet = value;
        }
    }
    /// <summary>
    /// Set by the CurrentEquipFangSet setter and cleared by CallSetEquipFangsApi.
    /// </summary>
    bool updatedCurrentEquipFangSet;
    public InviteInfoData InviteInfo;

    public SettingsData Settings;

    public TrophyData Trophy;

    public class Present
    {
        public int Id;                  // プレゼントID
        public bool Read;               // 既読フラグ
        public JToken Action;           // アクションJSON
        public DateTime CreatedAt;      // 送信時間
        public string Message;          // メッセージ

        private Master.PresentAction actionInfo;

        /// <summary>
        /// Deserializes Action on first access and caches the result, so later changes to Action
        /// are not reflected in ActionInfo.
        /// </summary>
        public Master.PresentAction ActionInfo
        {
            get {
                if (actionInfo == null) {
                    actionInfo = JsonUtil.Deserialize<Master.PresentAction>(Action);
                }
                return actionInfo;
            }
        }
    }

    public class PresentCommandResult
    {
        public int Emerald;
        public int Gold;
        public int Scale;
        public List<MonsterFang> Fangs;
        public List<StackItem> StackItems;
        public List<Armament> Arms;
        public PresentCommand2 Action;

        /// <summary>
        /// Overwrites the totals with the command result and derives free emeralds from the new
        /// total. For example, Emerald 120 with PaidEmerald 50 gives FreeEmerald 70. Fangs and
        /// armaments are appended with no duplicate check, and stack items replace held entries by
        /// StackItemId; each stack item raises OnChange, followed by one final notification. The
        /// three lists must be non-null, because foreach over null throws.
        /// </summary>
        public void UpdateUserData(UserData user)
        {
            user.Emerald = Emerald;
            user.FreeEmerald = user.Emerald - user.PaidEmerald;
            user.Gold = Gold;
            user.Scale = Scale;
            foreach (var fang in Fangs)
            {
                user.Fangs.Add(fang);
            }
            foreach (var item in StackItems)
            {
                user.UpdateStackItem(item);
            }
            foreach (var arm in Arms) {
                user.Armaments.Add(arm);
            }
            user.OnChange.OnNext(Unit.Default);
        }
    }



    /// <summary>
    /// Update appends the presents it receives to this list and then re-sorts it by Id.
    /// </summary>
    public List<Present> Presents;       // プレゼント情報
    /// <summary>
    /// Replaced wholesale whenever a response carries event; null until the first one does.
    /// </summary>
    public EventInfo Event;
    public List<TimeTable> TimeTables;

    public class EventInfo
    {
        public List<EventArea> EventAreas = new List<EventArea>();          // イベント期間中のみ解放されるエリア
        public List<EventDungeon> EventDungeons = new List<EventDungeon>();  // イベント期間中のみ開放されるダンジョンの情報

        /// <summary>
        /// Several EventArea rows can share one AreaId, one for each period. The area is open if
        /// any of those periods contains ServerNow. An area with no rows logs an error and returns
        /// false.
        /// </summary>
        public bool IsOpen(int areaId)
        {
            var areaIds = EventAreas.FindAll(e => e.AreaId == areaId);

            if (areaIds.Count == 0) {
                Debug.LogErrorFormat("{0}はタイムテーブルに登録されていません", areaId);
                return false;
            }

            return areaIds.Exists(e => e.IsOpen);
        }


        /// <summary>
        /// True when the area has an exchange shop and none of its periods is still waiting to
        /// start. That includes areas whose period is open now, and areas with no EventArea rows at
        /// all.
        /// </summary>
        public bool IsOnlyExchange(int areaId) {
            if (!ExistsExchange(areaId)) {
                return false;
            }
            var areaIds = EventAreas.FindAll(e => e.AreaId == areaId);


            return !areaIds.Exists(e => e.IsYetOpen);
        }

        private bool ExistsExchange(int areaId) {
            // A nonzero ExchangeId on the area's stage data is what marks the area as having an
            // exchange shop.
            return StageDataManager.Instance.areaDataDict[areaId].ExchangeId != 0;
        }
    }

    public class EventArea
    {
        public int Id;                //イベントエリアID
        public int AreaId;            //開放するエリアID
        public DateTime EnabledAt;    //開放日時
        public DateTime DisabledAt;   //終了日時
        public DateTime ExchangeDisabledAt; // 交換ショップ終了日時
        /// <summary>
        /// Half-open window on server time: open from EnabledAt up to, but not including,
        /// DisabledAt.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                var now = UserData.Instance.ServerNow;
                return now >= EnabledAt && now < DisabledAt;
            }
        }

        public bool Locked;

        /// <summary>
        /// True only before EnabledAt. A period that has already ended is not "yet open".
        /// </summary>
        public bool IsYetOpen
        {
            get
            {
                return UserData.Instance.ServerNow < EnabledAt;
            }
        }
    }

    public class EventDungeon
    {
        public int Id;
        public int DungeonId;
        public int AreaId;
        public int StaminaRate;
        public int BurstRate;
        public int ExpRate;
        public int DropRate;
        public int GoldRate;
        public int ItemRate;
        public int ExStackItemRate;
        public int ArmRate;
        public int OpenSlotRate;
        public int AbilityGroupId;
        public int AbilityGroupRate;

        public DateTime EnabledAt;   //開放日時
        public DateTime DisabledAt;  //終了日時
    }


    public class Banner
    {
        public string ImageUrl;
        public string Href;
    }

    public class InviteInfoData
    {
        public bool UsedInToday;
        public int InviteCount;
        public int InvitedCount;
        public int Limit;

        public int RewardEmerald;
    }

    public class HelheimData
    {
        public int NumClear;
        public int MaxSoul;
        public int TotalSoul;

    }

    public class TrophyData
    {
        public HelheimData Helheim;
    }


    public int CurrentFriendParty;
    public int CurrentSoloDuelPartyIdx;
    /// <summary>
    /// Each inner array holds fang ids. UpdateFriendFangs resolves them into FriendPartyFangs.
    /// </summary>
    public long[][] FriendParties;
    /// <summary>
    /// Null until UpdateFriendFangs runs. IsFriendFangEquiped enumerates it.
    /// </summary>
    public MonsterFang[][] FriendPartyFangs;
    public bool FriendChanged;

    public int MaxFriend;

    //PVP
    public int SoloDuelPlaying;
    public LoginBonusResult.LoginSheetElement[] ActivePremiumLoginBonuses;

    public int DailyFriendPoint;
    //ユーザーパラメータ
    public UserPvp Pvp;

    public UserArmament UserArms;
    public List<Armament> Armaments;

    public class TimeTable
    {
        public string Key;
        public string Content;
        public DateTime EnabledAt;
        public DateTime DisabledAt;
    }

    /// <summary>
    /// These rate-up fields are refreshed by Init, by Update and by consume-item responses.
    /// </summary>
    public string RateUpType;  //レアアップ期間かどうか
    public string RateUpDesc;  //レアアップタイトル
    public string[] RateUpTypes;  //レアアップ対象となるレア
    public DateTime RateUpDisabledAt;  //レアアップ終了日時

    [CustomLuaClass]
    public class FriendSummaryClass
    {
        public int Unopened = 0;
        public int Signaled = 0;
    }

    /// <summary>
    /// Found and Achieved come from the server in Update. LastFound and LastAchieved are stored
    /// locally: their setters write to PlayerPrefs and flush only when the value changes, and their
    /// getters return the in-memory field.
    /// </summary>
    [CustomLuaClass]
    public class QuestSummaryClass
    {
        public int Found = 0;
        public int Achieved = 0;

        int lastFound = 0;
        public int LastFound {
            get {
                return lastFound;
            }
            set
            {
                // Skipping an unchanged value avoids a PlayerPrefs write and flush on every
                // assignment.
                if (lastFound == value)
                {
                    return;
                }
                lastFound = value;
                RenriRia.CS.PlayerPrefs.SetInt("LastFound", lastFound);
                RenriRia.CS.PlayerPrefs.Flush();
            }

        }

        int lastAchieved = 0;
        public int LastAchieved {
            get {
                return lastAchieved;
            }
            set {
                if (lastAchieved == value)
                {
                    return;
                }
                lastAchieved = value;
                RenriRia.CS.PlayerPrefs.SetInt("LastAchieved", lastAchieved);
                RenriRia.CS.PlayerPrefs.Flush();
            }
        }
    }
    // Quest
    public QuestSummaryClass QuestSummary;
    public FriendSummaryClass FriendSummary;
    public bool QuestChanged;

    [CustomLuaClass]
    public class StackItem
    {
        public int Id;
        public int StackItemId;
        public int Num;
        public Master.StackItemTemplate Template;

        /// <summary>
        /// These properties all read Template. An item built without a template, as the last
        /// fallback of FindStackItemById returns, throws NullReferenceException here.
        /// </summary>
        public string Type { get { return Template.Type; } }
        public string Special { get { return Template.Special; } }
        public int Param { get { return Template.Param; } }
        public string Name { get { return Template.Name; } }
        public int Order { get { return Template.Order; } }
        public string Desc { get { return Template.Desc; } }

        /// <summary>
        /// Json.NET calls this after filling the fields. An id missing from master data logs a
        /// warning and borrows the template keyed 1001, while StackItemId keeps the id that
        /// arrived.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (!Master.StackItemTemplate.Dict.TryGetValue(StackItemId, out Template))
            {
                Debug.LogWarning("StackItemが見つかりません。 ID=" + StackItemId);
                Template = Master.StackItemTemplate.Dict[1001];
            }
        }

        public override string ToString()
        {
            // Serializes the public members with Json.NET, including Template and the delegated
            // properties. The trailing ToString(null) returns the same string.
            return JsonConvert.SerializeObject(this).ToString(null);
        }
    }

    [CustomLuaClass]
    public class Mission
    {
        public int Id;
        public int DungeonId;
        public int MissionIdx;
    }

    [CustomLuaClass]
    public class FriendStatInfo
    {
        public int UserId;                     // ユーザーID
        public int FriendLotNum;               // 友達ガチャ回数
    }

    /// <summary>
    /// Keyed by StackItemId, not by Id. Update replaces the whole dictionary, and UpdateStackItem
    /// replaces single entries.
    /// </summary>
    public Dictionary<int, StackItem> StackItems;

    /// <summary>
    /// Replaced by Update and appended to by AchieveMission. IsMissionAchieved requires that it be
    /// non-null.
    /// </summary>
    public List<Mission> Missions;

    /// <summary>
    /// The count of stack item 2015. It is 0 when none is held, because FindStackItemById then
    /// returns a placeholder with Num 0.
    /// </summary>
    public int FriendPoint {
        get {
            return FindStackItemById(2015).Num;
        }
    }

    public int PackNo;

    public JToken CustomButtons;               // ユーザー専用ボタンの定義

    public string CfsHash;

    public UniRx.Subject<UniRx.Unit> OnChange;

    public bool IsReady;

    #region Method     
    /// <summary>
    /// Resets only the fang list and the equip set layout; other fields keep their values.
    /// MonsterBoxMax is 30 until Init reads fang_box, and the number of sets comes from
    /// Home.MaxFangSet, defaulting to 3.
    /// </summary>
    public void Clear()
    {
        fangs = new List<MonsterFang>();
        MonsterBoxMax = 30;
        EquipFangs = new MonsterFang[3];
        EquipFangSets = new List<List<MonsterFang>>();
        // Initialize equip fang set. number of fangset depends on server setting
        var maxFangSet = Configure.GetInt("Home.MaxFangSet", 3);
        for(int i = 0; i < maxFangSet;++i)
        {
            // Three null slots per set. CallSetEquipFangsApi sends these as 0.
            EquipFangSets.Add(new List<MonsterFang> { null, null, null });
        }

    }

    #endregion

    Dictionary<string, SortOption> sortOptions;
    SortOption lastSortOption;

    /// <summary>
    /// Whatever option GetSortOption or SetSortOption touched most recently.
    /// </summary>
    public SortOption GetLastSortOption()
    {
        return lastSortOption;
    }
    /// <summary>
    /// Returns the cached option for this kind. On the first request it deserializes the JSON
    /// stored under sort_option.&lt;kind&gt;, or "{}" when nothing is stored, and caches that. Both
    /// paths also record the option as lastSortOption. The same instance is returned on every call,
    /// so changes made to it live in the cache but reach PlayerPrefs only through SetSortOption.
    /// </summary>
    public SortOption GetSortOption(string kind)
    {
        return lastSortOption = sortOptions.ContainsKey(kind) ? sortOptions[kind] :
            (lastSortOption= sortOptions[kind]= JsonConvert.DeserializeObject<SortOption>(RenriRia.CS.PlayerPrefs.GetString("sort_option." + kind,"{}"))); 
    }

    /// <summary>
    /// Caches the option, makes it the last one used, and persists it as JSON with a flush, so it
    /// survives a restart.
    /// </summary>
    public void SetSortOption(string kind,SortOption value)
    {
        sortOptions[kind] = value;
        lastSortOption = value;

        RenriRia.CS.PlayerPrefs.SetString("sort_option." + kind, JsonConvert.SerializeObject(value));
        RenriRia.CS.PlayerPrefs.Flush();
    }

    /// <summary>
    /// The element's enum value serves as a sort rank; NONE is mapped to 6 instead of its own
    /// value.
    /// </summary>
    int propertyOrder(string property)
    {
        RogueLib.ELEMENT.TYPE type = Element.GetType(property);
        if (type == RogueLib.ELEMENT.TYPE.NONE)
        {
            return 6;
        }
        return (int)type;
    }
    /// <summary>
    /// Returns the first nonzero key, which gives a lexicographic tie-break. For example, keys (0,
    /// -2, 5) return -2, because the first key ties and the second decides.
    /// </summary>
    long compare(params long[] keys)
    {
        foreach (var key in keys)
        {
            if (key != 0)
            {
                return key;
            }
        }
        return 0;
    }
    /// <summary>
    /// Convert runs on the cached instance, and the second GetSortOption call returns that same
    /// converted instance to sort with.
    /// </summary>
    public void Sort(string kind)
    {
        GetSortOption(kind).Convert();
        Sort(GetSortOption(kind));
    }

    /// <summary>
    /// First marks each fang's Filtered flag, then sorts Fangs in place. Filtered fangs always end
    /// up after unfiltered ones whatever the direction. List.Sort is not stable, so fangs that
    /// compare equal under every key may swap places.
    /// </summary>
    public void Sort(SortOption opt)
    {
        // A fang passes only when both an element bit and an attribute bit in FilterKey match it;
        // the predicate returns true for fangs to hide. Example: with FilterKey Fire|Gold, a FIRE
        // fang whose attributes include gold passes, while a FIRE fang with no gold attribute is
        // hidden. If no element bit is set, every fang is hidden.
        Predicate<MonsterFang> filter = f => {
            bool elementOK = false;

            if ((opt.FilterKey & FilterKey.None) != 0 && f.Property == "NONE")
            {
                elementOK = true;
            }

            if ((opt.FilterKey & FilterKey.Fire) != 0 && f.Property == "FIRE")
            {
                elementOK = true;
            }

            if ((opt.FilterKey & FilterKey.Water) != 0 && f.Property == "WATER")
            {
                elementOK = true;
            }

            if ((opt.FilterKey & FilterKey.Tree) != 0 && f.Property == "TREE")
            {
                elementOK = true;
            }

            if ((opt.FilterKey & FilterKey.Light) != 0 && f.Property == "LIGHT")
            {
                elementOK = true;
            }

            if ((opt.FilterKey & FilterKey.Dark) != 0 && f.Property == "DARK")
            {
                elementOK = true;
            }

            bool attributeOK = false;

            if ((opt.FilterKey & FilterKey.Exp) != 0)
            {
                if (f.Attribute.Any(x => x == "exp"))
                {
                    attributeOK = true;
                }
            }

            if ((opt.FilterKey & FilterKey.Gold) != 0)
            {
                if (f.Attribute.Any(x => x == "gold"))
                {
                    attributeOK = true;
                }
            }

            if ((opt.FilterKey & FilterKey.Merge) != 0)
            {
                if (f.Attribute.Any(x => x == "merge"))
                {
                    attributeOK = true;
                }
            }

            // Other matches fangs that carry none of exp, gold or merge.
            if ((opt.FilterKey & FilterKey.Other) != 0)
            {
                if (!f.Attribute.Any(x => x == "exp"))
                {
                    if (!f.Attribute.Any(x => x == "gold"))
                    {
                        if (!f.Attribute.Any(x => x == "merge"))
                        {
                            attributeOK = true;
                        }
                    }
                }
            }
            // The result is negated, so true means the fang is filtered out.
            return !(elementOK && attributeOK);
        };

        foreach (var fang in Fangs)
        {
            fang.Filtered = filter(fang);
        }

        Fangs.Sort((a, b) =>
        {
            var x = 0L;

            // Each key subtracts a from b, so a positive result puts a after b and larger values
            // come first. Example for RANK: Rarity 5 for a and 3 for b gives -2, so a comes first;
            // equal rarities fall through to CardId and then Id.
            switch (opt.SortKey)
            {
                case SortKey.ID://Comparator.comparing(MonsterFang::getId).reversed()
                    x = b.Id - a.Id;
                    break;
                case SortKey.RANK://Comparator.comparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.LEVEL://Comparator.comparing(MonsterFang::getLevel).thenComparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        b.Level - a.Level,
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.PROTECT://Comparator.comparing(MonsterFang::hasProtected).thenComparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        (b.Protected ? 1 : 0) - (a.Protected ? 1 : 0),//0,1
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.ATTACK://Comparator.comparing(MonsterFang::getAttack).thenComparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        b.Attack - a.Attack,
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.DEFENSE://Comparator.comparing(MonsterFang::getDefense).thenComparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        b.Defense - a.Defense,
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.GOLD://Comparator.comparing(MonsterFang::getGold).thenComparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        b.Gold- a.Gold,
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.COST://Comparator.comparing(MonsterFang::getCost).thenComparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        b.Cost - a.Cost,
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.PROPERTY://Comparator.comparing(MonsterFang::getProperty).thenComparing(MonsterFang::getLevel).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    // PROPERTY alone subtracts b from a, so lower element ranks come first; its
                    // tie-breaks then put higher levels first.
                    x = compare(
                        propertyOrder(a.Property) - propertyOrder(b.Property),
                        b.Level - a.Level,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.HP://Comparator.comparing(MonsterFang::getHp).thenComparing(MonsterFang::getRarity).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        b.Hp - a.Hp,
                        b.Rarity - a.Rarity,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.PLUS:
                    x = compare(
                        b.PlusTotal - a.PlusTotal,
                        b.Level - a.Level,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.LIMIT_BREAK:
                    x = compare(
                        b.LimitBreakCount - a.LimitBreakCount,
                        b.Level - a.Level,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.ABILITY_UP://Comparator.comparing(MonsterFang::getAbilityUp).thenComparing(MonsterFang::getLevel).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        opt.getAbilityUp(b) - opt.getAbilityUp(a),
                        b.Level - a.Level,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;

                case SortKey.WEAPON_ABILITY://Comparator.comparing(f -> Master.getAbilityMap().get(f.getTemplate().getGuardianWeaponAbilityId()).getRarity()).thenComparing(f->f.getTemplate().getGuardianWeaponAbilityId()).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    // Orders first by the rarity of the ability looked up from the template's
                    // WeaponAbilityId, then by that id. SHIELD_ABILITY below does the same with
                    // ShieldAbilityId.
                    x = compare(
                        Master.AbilityTemplate.Dict[b.Template.WeaponAbilityId].Rarity - Master.AbilityTemplate.Dict[a.Template.WeaponAbilityId].Rarity,
                        b.Template.WeaponAbilityId - a.Template.WeaponAbilityId,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                case SortKey.SHIELD_ABILITY://Comparator.comparing(f -> Master.getAbilityMap().get(f.getTemplate().getGuardianShieldAbilityId()).getRarity()).thenComparing(f->f.getTemplate().getGuardianShieldAbilityId()).thenComparing(MonsterFang::getCardId).thenComparing(MonsterFang::getId).reversed()
                    x = compare(
                        Master.AbilityTemplate.Dict[b.Template.ShieldAbilityId].Rarity - Master.AbilityTemplate.Dict[a.Template.ShieldAbilityId].Rarity,
                        b.Template.ShieldAbilityId - a.Template.ShieldAbilityId,
                        b.CardId - a.CardId,
                        b.Id - a.Id
                        );
                    break;
                // Any other key leaves x at 0, so only the Filtered rule below orders the fangs.
                default:
                    break;
            }

            // The key order above is descending; a false IsDesc negates it to make it ascending.
            if (!opt.IsDesc)//Collections.reverseOrder
            {
                x = -x;
            }

            // Runs after the direction flip, so it wins in both directions. Example: a filtered
            // and b not gives 1, placing a after b.
            if(a.Filtered!=b.Filtered)
            {
                x = (a.Filtered?1:0) - (b.Filtered?1:0);
            }

            // Reduces the long difference to -1, 0 or 1 for the int comparison result.
            return Math.Sign(x);
        });
    }

    /// <summary>
    /// Counts unread presents, which gives the same number as UnreadPresents().Count.
    /// </summary>
    public int NewPresent
    {
        get
        {
            int npc = 0;
            foreach (Present present in Presents)
            {
                if (!present.Read)
                {
                    npc++;
                }
            }
            return npc;
        }
    }

    //Present
    public List<Present> UnreadPresents()
    {
        return Presents.Where(present => !present.Read).ToList();
    }

    public List<Present> ReadDonePresents()
    {
        return Presents.Where(present => present.Read).ToList();
    }

    #region Optional

    /// <summary>
    /// Local time plus the offset measured in Init. For example, if the server was 5 s ahead when
    /// Init ran, ServerNow stays 5 s ahead of DateTime.Now; local clock changes made after Init
    /// move it as well.
    /// </summary>
    public DateTime ServerNow
    {
        get
        {
            return DateTime.Now + TimeDiff;
        }
    }

    /// <summary>
    /// Takes the first event dungeon in list order for the area whose window contains server time,
    /// or null if none does. Event must already be set.
    /// </summary>
    public EventDungeon FindEnabledEventDungeon(int areaId)
    {
        var time = ServerNow;
        return Event.EventDungeons.Find(ev => areaId == ev.AreaId && ev.EnabledAt <= time && ev.DisabledAt > time);
    }


    /// <summary>
    /// Takes the first entry with this key whose half-open window contains server time, or null if
    /// none does.
    /// </summary>
    public TimeTable FindTimeTable(string key)
    {
        var time = ServerNow;
        return TimeTables.Find(tt => tt.Key == key && tt.EnabledAt <= time && tt.DisabledAt > time);
    }

    /// <summary>
    /// Returns an empty string rather than null when no entry is active, so callers can test with
    /// IsNullOrEmpty.
    /// </summary>
    public string GetTimeTableContent(string key)
    {
        var time = ServerNow;
        var tt = TimeTables.Find(t => t.Key == key && t.EnabledAt <= time && t.DisabledAt > time);
        if (tt == null)
        {
            return string.Empty;
        }
        return tt.Content;
    }


    /// <summary>
    /// Keeps only active entries whose key starts with the prefix and groups them by key. Each
    /// group yields the content of its latest-started entry, and groups are ordered by key.
    /// Example: two active entries for bn_b, started at T1 and later T2, plus one for bn_a, give
    /// [bn_a content, bn_b content from T2].
    /// </summary>
    public string[] GetTimeTableContentWithPrefix(string prefix)
    {
        var time = ServerNow;

        var tb = from tt in TimeTables
                 where tt.Key.StartsWith(prefix) && tt.EnabledAt <= time && tt.DisabledAt > time
                 group tt by tt.Key into tt
                 orderby tt.Key
                 select (
                    from tts in tt
                    orderby tts.EnabledAt descending
                    select tts.Content
                 ).First();
        return tb.ToArray();
    }

    /// <summary>
    /// Empty or missing content returns defaultValue. Otherwise the content is parsed by T's type
    /// name as int, float or bool, and any other T receives the string cast through object, which
    /// works only when T is string. Bad content makes Parse throw FormatException.
    /// </summary>
    public T GetTimeTableContent<T>(string key, T defaultValue) where T : IComparable
    {
        string content = GetTimeTableContent(key);
        if (string.IsNullOrEmpty(content)) {
            return defaultValue;
        }

        switch (typeof(T).ToString())
        {
            case "System.Int32":
                return (T)(object)(System.Int32.Parse(content));
            case "System.Single":
                return (T)(object)(System.Single.Parse(content));
            case "System.Boolean":
                return (T)(object)(System.Boolean.Parse(content));
            default:
                return (T)(object)content;
        }
    }

    /// <summary>
    /// True when the active costup_festa content parses to a positive integer. Content that does
    /// not parse leaves num at 0, which gives false.
    /// </summary>
    public bool IsRyujinFesta()
    {
        var content = GetTimeTableContent("costup_festa");
        if (string.IsNullOrEmpty(content))
        {
            return false;
        }
        int num = 0;
        int.TryParse(content, out num);
        return num > 0;
    }

    /// <summary>
    /// Builds the full state from the login response. Keys read with a direct (int) cast are
    /// required, because converting a missing token throws, while GetOrDefault reads are optional.
    /// TimeDiff must be set before anything that reads ServerNow, and Update runs last so that it
    /// can refine shared keys.
    /// </summary>
    public void Init(JToken json)
    {

        Name = json.GetOrDefault("name", string.Empty);
        Scale = (int)json["scale"];             // スケール
        Gold = (int)json["gold"];
        UpdateEmerald(json);

        Stamina = (int)json["stamina"];         // 体力
        StaminaMax = (int)json["stamina_max"];  // 体力最大値


        // サーバー時間との差分を取る
        var now = System.DateTime.Parse((string)json["now"]);
        // Measured once, right after parsing. Any network delay between the server stamping now
        // and this line becomes part of TimeDiff.
        TimeDiff = now - System.DateTime.Now;

        Debug.Log("Server Time: " + json["now"] + ", Local: " + DateTime.Now + ", Diff " + TimeDiff);

        TimeTravel = false;

        // This rebuilds the server's timestamp on the local clock. It takes the server-side age of
        // the last change and subtracts it from local now, so StaminaNow, which reads the local
        // clock, sees the same elapsed time.
        LastStaminaChangedAt = DateTime.Now - (now - System.DateTime.Parse((string)json["last_stamina_changed_at"])); // 体力回復のタイミング

        CostMax = (int)json["cost_max"];        // 最大コスト

        HouseLevel = (int)json["home_level"];                       // ハウスレベル
        HouseImage = (int)json["home_image_base"];                  // ハウスレベル画像
        // Equal after Init, so a later HouseImage change can be detected by comparing the two.
        HouseImagePrev = HouseImage;


        Exp = (int)json["exp"];                 // 現在の経験値
        CurExpTotal = (int)json["cur_exp_total"];       // 現レベルのトータル経験値
        NextExpTotal = (int)json["next_exp_total"];     // 次レベルのトータル経験値

        // 最終クリアエリア、ダンジョン
        AreaNo = (int)json["area_no"];
        DungeonNo = (int)json["dungeon_no"];
        // Defaults to true when PlayerPrefs has never stored the flag.
        newDungeon = RenriRia.CS.PlayerPrefs.GetBool("new_dungeon", true);

        MonsterBoxMax = (int)json["fang_box"];
        Pref = json["pref"];
        // Writes the backing field to avoid the setter's dirty flag, so a plain login does not
        // resend the equip sets.
        currentEquipFangSet = (int)json["current_equip_fang_set"];

        PackNo = json.GetOrDefault<int>("pack_no", 0);

        InviteInfo = JsonUtil.Deserialize<InviteInfoData>(json["invite_info"]);

        // Falls back to an empty object when pvp is absent. Initialize then receives the whole
        // login JSON along with this instance.
        Pvp = JsonUtil.Deserialize<UserPvp>(json.GetOrDefault<JObject>("pvp", new JObject()));
        Pvp.Initialize(this, json);

        // Ensures Parties is an empty array rather than null.
        if (Pvp.Parties == null) {
            Pvp.Parties = new long[0][];
        }



        RateUpType = json.GetOrDefault<string>("rate_up_type", string.Empty);
        RateUpDesc = json.GetOrDefault<string>("rate_up_desc", string.Empty);
        if (json["rate_up_types"] != null)
        {
            RateUpTypes = JsonUtil.Deserialize<string[]>(json["rate_up_types"]);
        }
        RateUpDisabledAt = json.GetOrDefault<DateTime>("rate_up_disabled_at", new DateTime(0));

        // Friend parties start empty on each Init. FriendPartyFangs is not rebuilt here.
        FriendParties = new long[0][];
        CurrentFriendParty = 0;

        CurrentSoloDuelPartyIdx = json.GetOrDefault<int>("current_solo_duel_party_idx", 0);


        MaxFriend = json.GetOrDefault<int>("max_friend", 0);
        // A missing tutorial_finished key marks the tutorial as pending. When the key is present,
        // Update sets the flag from its value.
        if (json["tutorial_finished"] == null)
        {
            // nullだったら新規ユーザー
            // チュートリアルは未読ということからフラグを立てる
            RenriRia.CS.PlayerPrefs.SetBool("is_tutorial", true);
        }

        // EquipFangs is copied from the set that current_equip_fang_set selects, so that value
        // must be below the number of sets Clear created.
        Update(json);
        EquipFangs = EquipFangSets[CurrentEquipFangSet].ToArray();
    }

    /// <summary>
    /// Applies a possibly partial response, changing only the keys that are present. The three
    /// rate-up scalars are the exception: a response without them resets them to empty strings and
    /// DateTime(0). It ends with one OnChange notification.
    /// </summary>
    public void Update (JToken json)
    {
        RateUpType = json.GetOrDefault<string>("rate_up_type", string.Empty);
        RateUpDesc = json.GetOrDefault<string>("rate_up_desc", string.Empty);
        RateUpDisabledAt = json.GetOrDefault<DateTime>("rate_up_disabled_at", new DateTime(0));

        // 変更があることがあるのでUpdateでも更新
        if (json["stamina"] != null)
        {
            Stamina = (int)json["stamina"];         // 体力
            // Unlike UseItem, this uses the response's own now rather than ServerNow, so the
            // response must also carry now and last_stamina_changed_at whenever it carries
            // stamina.
            LastStaminaChangedAt = DateTime.Now - (System.DateTime.Parse((string)json["now"]) - System.DateTime.Parse((string)json["last_stamina_changed_at"])); // 体力回復のタイミング

        }


        if (json["quest_summary"] != null)
        {
        /*
            "quest_summary":{
                "found":0,
                "achieved":0
            },*/
            UserData.Instance.QuestSummary.Found = json["quest_summary"]["found"].ToObject<int>();
            UserData.Instance.QuestSummary.Achieved = json["quest_summary"]["achieved"].ToObject<int>();
        }

        if (json["rate_up_types"] != null)
        {
            RateUpTypes = JsonUtil.Deserialize<string[]>(json["rate_up_types"]);
        }

        if (json["time_tables"] != null)
        {
            TimeTables = JsonUtil.Deserialize<List<TimeTable>>(json["time_tables"]);
        }

        if (json["settings"] != null)
        {
            Settings = JsonUtil.Deserialize<SettingsData>(json["settings"]);
        }

        if (json["event"] != null)
        {
            Event = JsonUtil.Deserialize<EventInfo>(json["event"]);
        }

        if (json["tutorial_finished"] != null)
        {
            // The server reports finished, so the stored flag is the negation of that value.
            RenriRia.CS.PlayerPrefs.SetBool("is_tutorial", !(bool)json["tutorial_finished"]);
        }

        if (json["active_premium_login_bonuses"] != null)
        {
            ActivePremiumLoginBonuses = JsonUtil.Deserialize<LoginBonusResult.LoginSheetElement[]>(json["active_premium_login_bonuses"]);
        }

        if (json["presents"] != null)
        {
            // New presents are appended rather than replacing the list, with no de-duplication by
            // Id, and then sorted by ascending Id.
            Presents = Presents
                .Concat(JsonUtil.Deserialize<List<Present>>(json["presents"]))
                .ToList();
            Presents.Sort((a, b) => a.Id - b.Id);
        }

        // Skipped while the master stack item table is not loaded, because each item's
        // OnDeserialized looks up its template there. ToDictionary throws if two items share a
        // StackItemId.
        if (json["stack_items"] != null && Master.StackItemTemplate.Dict != null)
        {
            StackItems = JsonUtil.Deserialize<List<StackItem>>(json["stack_items"])
                .ToDictionary(i => i.StackItemId);
        }

        if (json["missions"] != null)
        {
            Missions = JsonUtil.Deserialize<List<Mission>>(json["missions"]);
        }

        if (json["stats"] != null)
        {
            // Each stat arrives as an [id, value] pair. Known ids are set in Steam one by one, and
            // StoreStats is called once afterwards.
            var stats = json["stats"].ToObject<int[][]>();
            foreach (var stat in stats)
            {
                UpdateUserStats(stat[0], stat[1]);
            }
            SteamUserStats.StoreStats();
        }

        OnChange.OnNext(Unit.Default);
    }


    Dictionary<int, string> statsMap;

    /// <summary>
    /// Ids missing from statsMap are ignored, so only the mapped stats reach Steam.
    /// </summary>
    private void UpdateUserStats(int stat,int value)
    {
        if(!statsMap.ContainsKey(stat))
        {
            return;
        }
        string name = statsMap[stat];

        SteamUserStats.SetStat(name, value);
    }

    /// <summary>
    /// Posts the current Pref JSON. The optional callback runs from the request's response handler.
    /// </summary>
    public void SavePref(Action callback = null)
    {
        var json = new JObject();
        json["pref"] = Pref;

        WebApiManager.Instance.Request("user/save_pref", json, (JToken res) => {
            callback?.Invoke();
        });
    }

    /// <summary>
    /// Returns null when no held fang has the id.
    /// </summary>
    public MonsterFang FindFangById(long id)
    {
        return Fangs.Find(f => f.Id == id);
    }

    public List<MonsterFang> FindFangByCardIds(int cid) {
        return Fangs.Where(f => f.CardId == cid).ToList();
    }
    public int FindFangIndexById(long id)
    {
        return Fangs.FindIndex(f => f.Id == id);
    }

    /// <summary>
    /// Looks across every equip set, not only the current one, and compares by reference. A null
    /// argument returns false: Find on a null slot yields null, which reads as not found.
    /// </summary>
    public bool IsFangEquiped(MonsterFang fang)
    {
        return EquipFangSets.Find(fangset => fangset.Find(f => f == fang) != null) != null;
    }

    public bool IsPVPFangEquiped(MonsterFang fang)
    {
        return Pvp.EquipFangSets.Find(fangset => fangset.Find(f => f == fang) != null) != null;
    }

    /// <summary>
    /// Compares by reference across all friend parties. It requires that UpdateFriendFangs has
    /// already run.
    /// </summary>
    public bool IsFriendFangEquiped(MonsterFang fang)
    {
        return FriendPartyFangs.Any(fangset => fangset.Any(f => f == fang));
    }
    
    /// <summary>
    /// These id overloads resolve the fang first. An unknown id passes null on to the reference
    /// checks above.
    /// </summary>
    public bool IsFangEquiped(int id)
    {
        var fang = FindFangById(id);
        return IsFangEquiped(fang);
    }

    public bool IsPVPFangEquiped(int id) {
        var fang = FindFangById(id);
        return IsPVPFangEquiped(fang);
    }

    public bool IsFriendFangEquiped(int id) {
        var fang = FindFangById(id);
        return IsFriendFangEquiped(fang);
    }

    /// <summary>
    /// UserData内の牙と渡された牙を同期し必要なら追加＆更新する。
    /// また、新牙ではなくなった牙が返却される。
    /// </summary>
    public MonsterFang[] UpdateFangs(IEnumerable<MonsterFang> newFangs)
    {
        var expiredFangs = Fangs.FindAll(f => newFangs.Any(f2 => f.Id == f2.Id)).ToArray();
        Fangs.RemoveAll(f => newFangs.Any(f2 => f.Id == f2.Id));
        Fangs.AddRange(newFangs);
        return expiredFangs;
    }

    /// <summary>
    /// True only for the last cleared area and dungeon while the flag is set. A true result stores
    /// false in PlayerPrefs, but the in-memory newDungeon field stays true for the rest of the
    /// session.
    /// </summary>
    public bool IsNewDungeon(int areaNo, int dungeonNo)
    {
        var flag = areaNo == AreaNo && dungeonNo == DungeonNo && newDungeon;
        if (flag) {
            RenriRia.CS.PlayerPrefs.SetBool("new_dungeon", false);
            RenriRia.CS.PlayerPrefs.Flush();
        }
        return flag;
    }

    public bool CheckVersion()
    {
        var version = new System.Version("0.0.0");

        // The configured Version string must parse as System.Version; a missing or malformed value
        // throws.
        if (version > new System.Version(Configure.Get("Version", null)))
        {
            // The dialog's callback opens the configured update URL and then quits the
            // application.
            CommonDialog.Instance.Open("アップデート", "最新版がリリースされています。\n最新版にアップデートしてください。",
                (r) =>
                {
                    var url = Configure.Get("UpdateUrl", "https://play.google.com/store/apps/details?id=com.pellevo.dragonfang");
                    Application.OpenURL(url);
                    Application.Quit();
                }, "アップデートする");
            return false;
        }

        return true;
    }

    public bool FangIsLimitBreakReady(MonsterFang fang)
    {
        return fang.LimitBreakReady;
    }

    /// <summary>
    /// Returns the held entry if there is one. Otherwise it returns a Num 0 placeholder with the
    /// master template, or, failing that, a bare item whose Template is null. Placeholders are
    /// never added to StackItems.
    /// </summary>
    public StackItem FindStackItemById(int stack_item_id)
    {
        if (StackItems.ContainsKey(stack_item_id))
        {
            return StackItems[stack_item_id];
        }
        if (Master.StackItemTemplate.Dict.ContainsKey(stack_item_id))
        {
            return new UserData.StackItem()
            {
                StackItemId = stack_item_id,
                Num = 0,
                Template = Master.StackItemTemplate.Dict[stack_item_id]
            };
        }

        return new UserData.StackItem()
        {
            StackItemId = stack_item_id
        };
    }

    /// <summary>
    /// Replaces any entry with the same StackItemId, then notifies subscribers.
    /// </summary>
    public void UpdateStackItem(StackItem item)
    {
        StackItems[item.StackItemId] = item;
        OnChange.OnNext(Unit.Default);
    }

    public bool IsMissionAchieved(int dungeon_id, int mission_idx)
    {
        return Missions.Any(m => m.DungeonId == dungeon_id && m.MissionIdx == mission_idx);
    }

    public void AchieveMission(Mission mission)
    {
        Missions.Add(mission);
    }
    /// <summary>
    /// Returns an AsyncSubject that emits a single bool and completes, so a late subscriber still
    /// receives the value. Consume items that would have no effect are refused first. Then, if
    /// confirm is set, a dialog runs use on button 0 and reports false on any other button; without
    /// confirm, use runs at once.
    /// </summary>
    public System.IObservable<bool> UseItem(StackItem item, bool confirm = true)
    {
        var onFinished = new AsyncSubject<bool>();

        var hm = HomeManager.instance;
        var user = Instance;
        // Dispatches on item.Type. Gacha starts a ticket draw, event opens the exchange page, and
        // consume and soloduel go through the server.
        Action use = () => {
            switch (item.Type) {
                case "gacha":
                    {
                        // The screen stays locked until the draw's callback unlocks it. Success is
                        // reported without waiting for that callback.
                        MonoSingleton<HomeManager>.Instance.panelManager.LockScreen(this);
                        hm.gachaTicketPlay("TICKET" + item.StackItemId, ()=>HomeManager.instance.panelManager.UnlockScreen(this));
                        // Decremented locally; no server response is awaited on this path.
                        item.Num--;
                        onFinished.OnNext(true);
                        onFinished.OnCompleted();
                        break;
                    }
                case "event":
                    {
                        var url = WebApiManager.BuildBackendUrl("/exchange/list", new Dictionary<string, string>() { { "id", item.StackItemId.ToString() } });
                        hm.OpenWebView(url, StringManager.T("System:PORTAL_EXCHANGE_SHOP"), StringManager.T("Fairy:OPEN_EXCHANGE"));

                        // 擬似的に成功したフラグを返して終了
                        onFinished.OnNext(true);
                        onFinished.OnCompleted();
                        break;
                    }
                case "consume":
                    {
                        var req = new JObject() {
                            { "stack_item_id", item.StackItemId },
                        };
                        WebApiManager.Instance.Request("user/use_item", req, (res) => {
                            // Repeats the type switch inside the callback; only consume reaches
                            // this branch.
                            switch (item.Type) {
                                case "consume":
                                    switch (item.Special) {
                                        case "stamina":
                                            user.Stamina = (int)res["stamina"];
                                            // Shifted onto the local clock, as Init and Update do.
                                            user.LastStaminaChangedAt = DateTime.Now - (user.ServerNow - DateTime.Parse((string)res["last_stamina_changed_at"]));
                                            hm.updateStaminaInfo(false);
                                            // The response's used flag decides the sound, and a
                                            // missing flag counts as false.
                                            if (res.GetOrDefault<bool>("used", false)) {
                                                SoundManager.PlaySE("recoveryHp");
                                            }

                                            break;
                                        case "dp":
                                            hm.updateStaminaInfo(false);
                                            if (res.GetOrDefault<bool>("used", false)) {
                                                SoundManager.PlaySE("recoveryHp");
                                            }

                                            break;
                                        default:
                                            // Other consume specials also refresh stamina and
                                            // rate-up state from the response.
                                            user.Stamina = (int)res["stamina"];
                                            user.LastStaminaChangedAt = DateTime.Now - (user.ServerNow - DateTime.Parse((string)res["last_stamina_changed_at"]));

                                            // レアアップ系はupdateにのみあるのでここで更新しておく
                                            user.RateUpType = res.GetOrDefault<string>("rate_up_type", string.Empty);
                                            user.RateUpDesc = res.GetOrDefault<string>("rate_up_desc", string.Empty);
                                            if (res["rate_up_types"] != null) {
                                                // Assigns this instance's field, which is the same
                                                // object as user.
                                                RateUpTypes = JsonUtil.Deserialize<string[]>(res["rate_up_types"]);
                                            }
                                            user.RateUpDisabledAt = res.GetOrDefault<DateTime>("rate_up_disabled_at", new DateTime(0));

                                            hm.updateStaminaInfo(false);

                                            if (res.GetOrDefault<bool>("used", false)) {
                                                SoundManager.PlaySE("recoveryHp");
                                            }
                                            break;
                                    }
                                    break;
                                default:
                                    throw new System.Exception("Invalid item type.Type=" + item.Type);
                            }
                            // The response's stack_item replaces the held entry, so the count
                            // shown afterwards comes from the server.
                            var new_item = JsonUtil.Deserialize<StackItem>(res["stack_item"]);

                            user.UpdateStackItem(new_item);

                            if (res["message"] != null) {
                                var raw_message = res["message"];
                                var msg = StringManager.GetTranslatedMessage(raw_message.ToString());
                                // The message must be a JSON object. A msg value of B38 selects
                                // the cannot-use title; any other value selects the item-used
                                // title.
                                var obj_msg = JObject.Parse(raw_message.ToString());
                                var title = obj_msg["msg"].ToObject<string>() == "B38" ? StringManager.T("System:USE_ITEM_CANNOT_USE") : StringManager.T("System:ITEM_USED");

                                if (!string.IsNullOrEmpty(msg)) {
                                    CommonDialog.Instance.Open(title, msg, _ => {
                                        onFinished.OnNext(true);
                                        onFinished.OnCompleted();
                                    });
                                }
                            } else {
                                onFinished.OnNext(true);
                                onFinished.OnCompleted();
                            }
                        });
                    }
                    break;
                case "soloduel":
                    {
                        var req = new JObject() {
                            { "stack_item_id", item.StackItemId },
                        };
                        WebApiManager.Instance.Request("user/use_item", req, (res) => {
                            // The soloduel specials make no local changes here. Only the returned
                            // stack item and message are applied.
                            switch (item.Type) {
                                case "soloduel":
                                    switch (item.Special) {
                                        case "heal":
                                            break;
                                        case "attack":
                                            break;
                                        case "defense":
                                            break;
                                        case "resurrect":
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                default:
                                    throw new System.Exception("Invalid Item type.Type=" + item.Type);
                            }

                            var new_item = JsonUtil.Deserialize<StackItem>(res["stack_item"]);

                            user.UpdateStackItem(new_item);

                            if (res["message"] != null) {
                                // This path shows the raw message string untranslated.
                                CommonDialog.Instance.Open(StringManager.T("System:ITEM_USED"), (string)res["message"], _ => {
                                    onFinished.OnNext(true);
                                    onFinished.OnCompleted();
                                });
                            } else {
                                onFinished.OnNext(true);
                                onFinished.OnCompleted();
                            }

                        });
                    }
                    break;
            }

        };
        // Refuses use when it could have no effect, shows a dialog, and reports false without
        // contacting the server.
        if (item.Type == "consume") {
            switch (item.Special) {
                case "dp":
                    // A DpNow of 3 or more counts as full.
                    if (user.Pvp.DpNow >= 3) {
                        CommonDialog.Instance.Open(StringManager.T("System:USE_ITEM_CANNOT_USE"), StringManager.T("System:USE_ITEM_DP_ALREADY_MAX"));
                        onFinished.OnNext(false);
                        onFinished.OnCompleted();
                        return onFinished;
                    }
                    break;
                case "stamina":
                    // Uses StaminaNow, so regenerated points count toward the maximum.
                    if (user.StaminaNow >= user.StaminaMax) {
                        CommonDialog.Instance.Open(StringManager.T("System:USE_ITEM_CANNOT_USE"), StringManager.T("System:USE_ITEM_STAMINA_ALREADY_MAX"));
                        onFinished.OnNext(false);
                        onFinished.OnCompleted();
                        return onFinished;
                    }
                    break;
            }
        }
        if (confirm) {
            CommonDialog.Instance.Open2(StringManager.T("System:CONFIRM"), StringManager.Format("System:USE_ITEM_CONFIRM", item.Name), n => {
                if (n == 0) {
                    use.Invoke();
                } else {
                    onFinished.OnNext(false);
                    onFinished.OnCompleted();
                }
            });
        } else {
            use.Invoke();
        }
        return onFinished;
    }

    #endregion

    #region Stat Manager
    /// <summary>
    /// Keyed by StatId. Entries are created on demand by GetStatById and GetStatByName.
    /// </summary>
    public Dictionary<int, Master.UserStat> Stat;
    /// <summary>
    /// A known template id with no entry yet gets a new entry with default Num, which is added to
    /// Stat. An unknown id logs a warning and returns null.
    /// </summary>
    Master.UserStat GetStatById(int id) {
        if (Master.UserStatTemplate.Dict.TryGetValue(id, out var stat)) {
            /// 新しいPlayerの場合はStatが空っぽなので作ってしまう
            Master.UserStat us;
            if (!Stat.TryGetValue(stat.Id, out us)) {
                us = new Master.UserStat() { StatId = stat.Id };
                Stat[us.StatId] = us;
            }
            return us;
        } else {
            Debug.LogWarning("Unknown user stat id " + id);
            return null;
        }
    }

    /// <summary>
    /// Same as GetStatById, but resolves the template by name first.
    /// </summary>
    Master.UserStat GetStatByName(string name) {
        if (Master.UserStatTemplate.DictByName.TryGetValue(name, out var stat)) {
            /// 新しいPlayerの場合はStatが空っぽなので作ってしまう
            Master.UserStat us;
            if (!Stat.TryGetValue(stat.Id, out us)) {
                us = new Master.UserStat() { StatId = stat.Id };
                Stat[us.StatId] = us;
            }
            return us;
        } else {
            Debug.LogWarning("Unknown user stat name " + name);
            return null;
        }
    }

    /// <summary>
    /// 指定したスタットの値を返す
    /// </summary>
    /// <param name="name">スタット名</param>
    /// <returns>スタットの値</returns>
    public int GetStatNum(string name) {
        var us = GetStatByName(name);
        if (us != null) {
            return us.Num;
        }

        return 0;
    }

    /// <summary>
    /// Changes only the local Num; OrigNum stays at its last server value.
    /// </summary>
    public void IncreaseStat(string name, int num) {
        var us = GetStatByName(name);
        if (us != null) {
            us.Num += num;
        }
    }

    /// <summary>
    /// Rebuilds Stat from [id, value] pairs, setting Num and OrigNum to the same value. An unknown
    /// id logs one warning from GetStatById and a second one here.
    /// </summary>
    public void UpdateStat(int[][] data) {
        Stat.Clear();
        foreach (var s in data) {
            var us = GetStatById(s[0]);
            if (us != null) {
                us.Num = us.OrigNum = s[1];
            } else {
                Debug.LogWarning("Unknown user stat id = " + s[0]);
            }
        }
    }
    #endregion


    /// <summary>
    /// Returns true when something is over capacity, after opening the matching dialog. The fang
    /// box is checked first, so at most one dialog opens. The armament check is skipped when
    /// withoutArmament is true.
    /// </summary>
    public bool ValidateFangCount(bool withoutArmament = false) {
        
        var user = UserData.Instance;
        if (user.Fangs.Count > user.MonsterBoxMax) {
            MonoSingleton<HomeManager>.instance.OpenDialogLotsMaxError(false);
            return true;
        }
        if (!withoutArmament && user.Armaments.Count > UserData.Instance.UserArms.ArmamentBox) {
            CommonDialog.Instance.Open2(StringManager.T("System:ARMBOX_OVERFLOW_TITLE"),
                StringManager.T("System:ARMBOX_OVERFLOW"),
                (n) => {
                    // Button 0 goes to the shop. Any other button goes home and then opens the
                    // armament menu with the sell action.
                    if (n == 0) {
                        MonoSingleton<HomeManager>.instance.OpenUrl("/shop");
                    } else {
                        MonoSingleton<HomeManager>.instance.OpenUrl("/home");
                        // The armament menu opens 0.3 s after the home URL is requested, through a
                        // delayed single-value observable.
                        Observable.Return(Unit.Default)
                            .Delay(System.TimeSpan.FromSeconds(0.3f))
                            .Subscribe(_ => {
                                MonoSingleton<HomeManager>.instance.OpenArmamentMenu(
                                    () => {
                                        MonoSingleton<HomeManager>.instance.weaponEquipTopManager.OnSellClick();
                                    });
                            });
                    }
                },
                StringManager.T("System:SHOP"), StringManager.T("System:ARMAMENT_BOX"));
            return true;
        }
        return false;
    }

    public void AutoEquipFriendFangs(bool withSave = true)
    {
    }


    /// <summary>
    /// Rebuilds FriendPartyFangs from FriendParties id by id. An id with no held fang becomes a
    /// null slot, so this must run after Fangs is loaded.
    /// </summary>
    public void UpdateFriendFangs()
    {
        FriendPartyFangs = FriendParties
            .Select(ids =>
                ids.Select(id =>
                {
                    return FindFangById(id);
                }).ToArray()
            ).ToArray();
    }

    public System.IObservable<Unit> SaveFriendFangs()
    {
        return Observable.Return(Unit.Default);
    }

    /// <summary>
    /// Compares against the total Emerald, not against the free or paid part.
    /// </summary>
    public bool HasEmerald(int count) {
        return Emerald >= count;
    }

    /// <summary>
    /// Sets one slot: equipNo picks the set and targetEquipNo the slot among its three. It marks
    /// the sets dirty for CallSetEquipFangsApi, and EquipFangs is not refreshed until that call.
    /// Out-of-range indices throw ArgumentOutOfRangeException.
    /// </summary>
    public void UpdateEquipFangSet(int equipNo, int targetEquipNo, MonsterFang fang)
    {
        updatedEquipFangSet = true;
        EquipFangSets[equipNo][targetEquipNo] = fang;
    }

}
