using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Steamworks;
using RenriRia.CS;
using static RogueLib.MAP.Spawn.Enemys;
using RogueLib.UTILITIES.Mediators;
using UniRx;
using UnityEngine;
using Master;
using MerchantArea;
using SLua;
using Protocols;
using Shop;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;

/// <summary>
/// The SLua attribute makes this class and its public members reachable from Lua script code, as it
/// is for the nested DrawGachaOption class.
/// </summary>
[CustomLuaClass]
public class HomeManager : MonoSingleton<HomeManager> {

    // HomeManager の取得関数
    public static HomeManager GetInstance() { return instance; }

    private const int HOUSE_LEVEL_MAX = 14;
    /// <summary>
    /// Id of the stack item checked before premium draws. When the user holds enough of it, the
    /// request kind becomes "TICKET" followed by this id, or "PREMIUM_SP_TICKET" followed by this
    /// id in DrawGachaEx, instead of the plain kind.
    /// </summary>
    public const int PremiumTicketId = 1001;
    /// <summary>
    /// Other code sets Param before entering the scene. Start only logs frameUrl when it is
    /// present, skips the home BGM in that case, and then sets Param back to null, so one
    /// assignment affects one scene entry.
    /// </summary>
    public class SceneParam { public string frameUrl; }
    public static SceneParam Param = null;

    // ボタンやダイアログのパネル
    public GameObject anchorUITop;
    public GameObject anchorUICenter;
    public GameObject anchorUIBottom;
    public GameObject panelHeader;
    public GameObject panelDungeonSelect;
    public GameObject panelShop;
    public GameObject panelInfoWeb;
    public GameObject panelMonsterMenu;
    public HomePanelManager panelManager;
    public FairyManager fairyManager;
    public GameObject panelBeltDialog;
    public GameObject fangMenuBeltDialog;
    public GameObject panelHome;
    public GameObject panelMainBG;

    // BACKボタン画像
    public WindowBackManager windowBack;

    // ダイアログやメニューのオブジェクト
    public MonsterManager _monsterManager;
    public GameObject _fangPanel;
    public FangMenuManager _fangMenuManager;
    public NewShopManager _shopManager;
    public LoginBonusManager loginBonusManager;
    public GameObject DialogLotsMaxOverError;
    public GameObject DialogLotsMaxError;
    public GameObject DialogFairy;
    public GameObject DialogItemOver;
    public GameObject touchEffectCircle;
    public GameObject _effectRoot;
    public ParticleSystem particleAppear;
    public UILabel goldNumber;
    public UILabel emeraldNumber;

    /// <summary>
    /// Taken from UserData.Instance when the component is created. Several methods declare a local
    /// named user that shadows this field, but both refer to the same singleton.
    /// </summary>
    private UserData user = UserData.Instance;

    /// <summary>
    /// While this is false, every left mouse press seen in Update spawns a touch effect through
    /// makeEffectTouch.
    /// </summary>
    private bool isClearMode = false;

    public MaintenanceDialogManager maintenanceDialogManager;
    public AccountLockDialogManager accountLockDialogManager;

    public UIProgressBar homeExpBar;
    public InviteDialogManager inviteDialogManager;

    public InformationManager informationManager;

    private bool endNetworkProcess = false;             // ネットワーク処理が終わったか？
    private int needVersionUp = 0;                      // バージョンアップに飛ばす → 0:無し 1:OKを押した直後 2:終了処理中

    // Userデータからとってくるやつ
    public UILabel labelHouseLv;
    public StaminaBar staminaBar;

    public GameObject dialogHomeLevelUp;
    public UILabel labelPriceLevelUp;

    public GameObject panelResultDialog;
    public UILabel labelResultHeader;
    public UILabel labelResultBody;

    public HomeLevelDialogManager homeLevelDialog;
    public HomeLevelDialogManager emeraldDialog;
    public TrophyDialogManager trophyDialog;

    public GameObject missionLabel;
    public GameObject missionSpriteOpen;

    public UILabel gachaLabel;

    public void OnInviteDialog() {
        inviteDialogManager.startDialog();
    }

    public void OnInviteDialogClose() {
    }

    /// <summary>
    /// Set by GotoDungeon. GotoGame, nextScene and CheckFangEquipAndGoToGame read it later, so
    /// GotoDungeon has to run before any of them for the right dungeon to start.
    /// </summary>
    int target_dungeon_id = 0;
    public int DungeonId => target_dungeon_id;

    // webview
    public InfoWebView webView;

    // ロードセーブ
    public RogueLib.LoadSaveManager lsManager;

    // 自動遷移用エリアID
    private int auto_open_area_id = 0;
    /// <summary>
    /// Polling window for Update: while is_check_url_scheme is set, Update looks for the scheme key
    /// in PlayerPrefs until checkUrlSchemeDurationTime (5 seconds of Time.time) has passed since
    /// checkUrlSchemeStartTime, then stops looking.
    /// </summary>
    private bool is_check_url_scheme = false;
    private float checkUrlSchemeStartTime = 0.0f;
    private float checkUrlSchemeDurationTime = 5.0f;

    public GameObject autoPilot;

    /// <summary>
    /// Start yields once per frame until this flag turns false. Because it starts as true, the home
    /// setup stays paused until some other component clears it.
    /// </summary>
    public bool is_loading_background = true;

    public UIPopupList resolutionList;
    public UILabel resolutionLabel;
    public WeaponEquipTopManager weaponEquipTopManager;

    [Header("Shop")]
    public GameObject ShopButton;

    /// <summary>
    /// Handle for the UserData change subscription made in OnEnable. OnDisable disposes it so the
    /// handler does not run while the component is disabled.
    /// </summary>
    private IDisposable userChangeEvent;

    public bool isDispDungeonStory;
    public bool IsSoloDuelReady;
    private int solo_duel_dungeon_no;
    /// <summary>
    /// nextScene sets this flag once the dungeon transition begins. From then on PushHome,
    /// PushEmerald and PushTrophy ignore clicks, so their dialogs cannot open during the scene
    /// change.
    /// </summary>
    private bool disableClickHome;
    public List<SoloDuelHistory> SvSoloDuelHistories;
    private GameObject panelWeapon;
    public GeneralDialogManager dialogBuyTicketList;

    // HOMEの開始処理
    IEnumerator Start() {
        // The screen is locked and a Subject is registered with SceneChanger through
        // AddSceneChangeWaiting. The Subject is completed only in Start's last step, after all
        // setup below has been issued.
        panelManager.LockScreen(this);
        var waiting = new Subject<int>();
        MonoImortalSingleton<SceneChanger>.instance.AddSceneChangeWaiting(waiting.AsObservable());
        waiting.OnNext(0);
        FangBackupData.Instance.EquipBackuped = false;
        // With the Home.NoViewInfo option, is_view_info is cleared, so HomeSequence skips its
        // login bonus and news block on this entry.
        if (Configure.GetBool("Home.NoViewInfo", false)) {
            PlayerPrefs.SetBool("is_view_info", false);
            PlayerPrefs.Flush();
        }
        // Script updates and BGM are stopped here. HomeSequence later waits for
        // ScriptMachine.IsUpdateReady before it calls the OnEnterHomeScene hook.
        ScriptMachine.Instance.StopUpdate();
        SoundManager.StopBGM();
        // disp_story is cleared on every home entry, so GotoDungeon only shows a dungeon story
        // when something sets this key again during the visit.
        PlayerPrefs.SetInt("disp_story", 0);
        PlayerPrefs.Flush();
        // Unity's PlayerPrefs.GetInt returns 0 for a missing key, so the fairy button setting is
        // forced on both when the autoplay config is 0 and when it was never saved.
        if (UnityEngine.PlayerPrefs.GetInt("game_autoplay_config") == 0) {
            UnityEngine.PlayerPrefs.SetInt("game_play_config_fairybutton", 1);
        }

        while (is_loading_background) {
            yield return null;
        }
        // The lock taken at the start of this method is released only after the background flag
        // clears, so input stays blocked while loading.
        panelManager.UnlockScreen(this);

        SteamManager.SetRichPresence ("#StatusMainMenu", string.Empty);

        HomeRedirectEnum screen = HomeRedirectEnum.None;
        // A nonzero home_redirect sends LoadScreen straight to the world map, using that value as
        // the map parameter, and suppresses both tips and news for this entry. Otherwise, if
        // is_view_tips is set, a random tip opens one frame later and the tips, info and redirect
        // keys are all cleared.
        HomeRedirectEnum redirect = (HomeRedirectEnum)PlayerPrefs.GetInt("home_redirect", 0);
        if (redirect != HomeRedirectEnum.None) {
            screen = redirect;
            PlayerPrefs.SetBool("is_view_tips", false);
            PlayerPrefs.SetBool("is_view_info", false);
        }
        else if (PlayerPrefs.GetBool("is_view_tips")) {
            yield return null;
            fairyManager.OpenTipsRandom();
            PlayerPrefs.SetBool("is_view_tips", false);
            PlayerPrefs.SetBool("is_view_info", false);
            PlayerPrefs.SetInt("home_redirect", 0);
        }
        LoadScreen(screen);

        PlayerPrefs.SetString("user_no_text", "" + UserData.Instance.UserCode);

        // smart_beat_enable becomes 1 once HouseLevel reaches Settings.SmartBeatLevelLimit. For
        // example, with a limit of 10, level 10 stores 1 and level 9 stores 0.
        if(user.HouseLevel >= user.Settings.SmartBeatLevelLimit) {
            PlayerPrefs.SetInt("smart_beat_enable", 1);
        }
        else {
            PlayerPrefs.SetInt("smart_beat_enable", 0);
        }

        PlayerPrefs.Flush();

        // ダンジョンから戻ってきたらスタミナを回復
        var dungeonNo = DungeonInData.GetData();
        // nextScene writes the dungeon id with DungeonInData.WriteData before switching to the
        // game scene. A nonzero id here makes Start send that dungeon's stamina cost to
        // user/restore_stamina, and the stored id is deleted only inside the reply handler. If the
        // request never succeeds, the id stays and the restore is tried again on the next home
        // entry.
        if (dungeonNo != 0 && StageDataManager.Instance.dungeonDataDict != null) {
            var user = UserData.Instance;
            var req = new JObject();
            req["stamina"] = StageDataManager.Instance.dungeonDataDict[dungeonNo].Stamina;
            req["dungeon_id"] = dungeonNo;
            panelManager.LockScreen(this);
            WebApiManager.Instance.Request("user/restore_stamina", req, res => {
                panelManager.UnlockScreen(this);
                user.Stamina = (int)res["stamina"];
                // Converts the server timestamp to the local clock by subtracting the server-side
                // elapsed time from DateTime.Now. For example, with ServerNow at 12:00:00 and
                // last_stamina_changed_at at 11:58:30, the value becomes local now minus 90
                // seconds.
                user.LastStaminaChangedAt = DateTime.Now - (user.ServerNow - DateTime.Parse((string)res["last_stamina_changed_at"]));
                DungeonInData.DeleteData();
            });
        }

        // ゲーム時のロードセーブデータを削除
        lsManager.Delete();

        // This lock is released by the first line of HomeSequence, which OnHomeSequenceReady
        // starts from the GetAll callback, so the screen stays locked until all user data has
        // arrived.
        panelManager.LockScreen(this);

        // 必要なデータを一括で取得
        WebApiManager.Instance.GetAll(() => { OnHomeSequenceReady(); }, PlayerPrefs.GetBool("boot_sequence"));

        if (Param != null && Param.frameUrl != null) {
            Debug.Log("Param.frameUrl=" + Param.frameUrl);
        }
        else {
            var is_tutorial = PlayerPrefs.GetBool("is_tutorial", true);
            PlayBgm(is_tutorial ? "bgm_tutorial" : "bgm_home");
        }
        Param = null;

        // With the Logging option, each Unity log message is added to the front of debug.log in
        // the temporary cache path. The whole file is read and rewritten on every message, so the
        // newest entry appears first.
        if (Configure.GetBool("Logging", false)) {
            string fpath = Application.temporaryCachePath + "/debug.log";
            Application.logMessageReceived += (log_string, stackTrace, type) => {
                var s = string.Empty;
                if (File.Exists(fpath)) {
                    var r = new StreamReader(fpath, true);
                    s = r.ReadToEnd();
                    r.Close();
                }
                s = type + ": " + log_string + "\r\n" + s;
                File.WriteAllText(fpath, s);
            };
        }

        // Completing the Subject ends the wait registered with SceneChanger at the top of Start.
        waiting.OnCompleted();
    }

    void OnEnable() {
        // Every UserData change refreshes the header labels with house_update set to false.
        // Exceptions are caught and logged inside the handler so they do not escape into the
        // change stream.
        userChangeEvent = user.OnChange.Subscribe(_ => {
            try {
                updateStaminaInfo(false);
            } catch (Exception e) {
                Debug.LogError(e);
            }

        });
    }

    void OnDisable() {
        if (userChangeEvent != null) {
            userChangeEvent.Dispose();
        }
    }

    /// <summary>
    /// Locks the screen only until GetAll returns. Unlike Start, it passes false for the boot flag
    /// and does not start HomeSequence.
    /// </summary>
    public void RefreshUserData() {
        panelManager.LockScreen(this);
        WebApiManager.Instance.GetAll(() => {
            panelManager.UnlockScreen(this);
        }, false);
    }

    public void LoadScreen(HomeRedirectEnum redirect) {
        // With None, only the Home panel opens and the method returns before the home_redirect
        // reset at its end.
        if (redirect == HomeRedirectEnum.None) {
            panelManager.Open("Home", true);
            panelManager.Hill.Appear(HillMode.Home, false);
            return;
        }
        else {
            panelManager.SetInitialized();
            // ExtraFade is made fully opaque to hide the double panel switch. After Home and then
            // Worldmap finish opening, its alpha is tweened from 1 to 0 over 0.3 seconds, starting
            // after a 0.2 second delay.
            panelManager.ExtraFade.gameObject.SetActive(true);
            panelManager.ExtraFade.alpha = 1f;

            panelManager.Open("Home", true).OnComplete(() => {
                // The redirect value itself becomes the world map parameter. OpenAreaSelect uses 1
                // for this parameter and OpenEventSelect uses 2.
                panelDungeonSelect.GetComponent<WorldmapManager>().mapParam = (int)redirect;
                panelManager.Open("Worldmap", true).OnComplete(() => {
                    DOTween.To(() => { return panelManager.ExtraFade.alpha; }, x => { panelManager.ExtraFade.alpha = x; }, 0f, 0.3f).SetDelay(0.2f);
                });
                panelManager.Hill.AppearInstant(HillMode.BackButton);
                panelManager.Hill.SetFreeRotation();

                // is_tutorial defaults to true when the key is missing, so a fresh install also
                // fires the tutorial hook after a redirect.
                bool delayflag = PlayerPrefs.GetBool("is_tutorial", true);

                if(delayflag) {
                    ScriptMachine.Instance.ExecuteSafe("Hooks.OnPlayTutorial");
                }
            });
        }
        PlayerPrefs.SetInt("home_redirect", 0);
        PlayerPrefs.Flush();
    }

    public bool CheckCfsHash() {
        var u = UserData.Instance;
        // Shows the reload dialog only when the server sent a non-empty CfsHash that differs from
        // the local _G.Cfs.BucketPath. Closing the dialog reboots through SceneChanger. The method
        // returns true when the dialog was opened, and false when the hash is empty or matches.
        if (!string.IsNullOrEmpty(u.CfsHash) && _G.Cfs.BucketPath != u.CfsHash) {
            CommonDialog.Instance.Open(StringManager.T("System:UPDATE_DOWNLOAD_DATA_TITLE"),
                StringManager.T("System:UPDATE_DOWNLOAD_DATA"), n => {
                    MonoImortalSingleton<SceneChanger>.instance.Reboot();
                }, "DEFAULT_CLOSE");
            return true;
        }
        return false;
    }

    /// <summary>
    /// updateUserAll and OpenPresentBox share this throttle. A refresh is skipped if less than 60
    /// seconds of real time have passed since the last one; for example, with the last refresh at
    /// 100 s, a call at 150 s is skipped and a call at 161 s goes through.
    /// </summary>
    private float lastCheckStartTime = 0f;
    private float lastCheckDurationTime = 60f;
    private void updateUserAll(bool force = false, Action callback = null) {
        // The two ifs are nested without braces, so the time check and the early return apply only
        // when force is false.
        if (!force)
        if (lastCheckStartTime + lastCheckDurationTime > Time.realtimeSinceStartup)
            return;

        lastCheckStartTime = Time.realtimeSinceStartup;

        var req = new JObject();
        // Sends the Id of the last entry in user.Presents, or 0 when the list is empty.
        if (user.Presents.Count > 0) {
            req["latest_present_id"] = user.Presents.Last().Id;
        } else {
            req["latest_present_id"] = 0;
        }
        // Lists the entries of SteamDLC.List that Steam reports as installed, joined by commas.
        // For example, installed ids 11 and 12 give "11,12"; with none installed the field is an
        // empty string.
        IEnumerable<string> itemIds = SteamDLC.List.Where(x => SteamApps.BIsDlcInstalled(new AppId_t((uint) x.Id))).Select(x => x.Id.ToString());
        req["packages"] = string.Join(",", itemIds.ToArray());
        WebApiManager.Instance.Request("user/update_all", req, result => {
            // custom_buttons is replaced before user.Update runs; a missing key gives an empty
            // array. The callback runs only after both updates.
            user.CustomButtons = JsonExtension.ToJArray(result.GetOrDefault<JArray>("custom_buttons", new JArray()));
            user.Update(result);
            if (callback != null)
                callback();
        });
    }

    public void UpdateUserAllForce(Action callback = null) {
        updateUserAll(true, callback);
    }

    public void RefreshInfoBar() {
        var code = I2.Loc.LocalizationManager.CurrentLanguageCode;
        // Gathers the timetable entries whose key starts with top_info_ plus the current language
        // code (such as top_info_en), joins them with spaces, trims them and removes newlines, so
        // the info bar shows a single line.
        var s = string.Join(" ", user.GetTimeTableContentWithPrefix("top_info_" + code)).Trim();
        s = s.Replace("\n", "");
        informationManager.SetLabelText(s);
    }

    void OnHomeSequenceReady() {
        // Time.timeScale is set back to 1 before the home coroutines start, because their
        // WaitForSeconds delays run on scaled time.
        Time.timeScale = 1;
        SoundManager.Instance.PreloadAsync(DfangUtil.GetSceneName());
        StartCoroutine(HomeSequence());
        // Registers this component's ParseUrlScheme method as the receiver under the given object
        // name, so URL scheme launches come back into OpenUrl.
        UrlSchemeManager.Instance.SetReciever("_HomeManager", "ParseUrlScheme");
        // In Dev builds the auto pilot object is switched off, then switched on again only when
        // dev_autoplay_mode is 2.
        Configure.Condition("Dev", () => {
            autoPilot.SetActive(false);
            var mode = UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode");
            if (mode == 2) // auto pilot
                autoPilot.SetActive(true);
        });
    }

    /// <summary>
    /// HomeSequence yields each frame while is_disp_login_bonus or is_disp_tips_dialog is true, and
    /// until is_version_checked becomes true. CheckLoginBonusSheet sets is_disp_login_bonus and
    /// clears it only when there is no bonus.
    /// </summary>
    public bool is_disp_login_bonus;
    public bool is_disp_tips_dialog;
    public bool is_version_checked;

    IEnumerator HomeSequence(bool force = false) {
        panelManager.UnlockScreen(this);

        // A non-empty maintenance config value shows a blocking dialog. Pressing its button lets
        // Dev users continue by clearing waitMaintenance; everyone else reboots, so for them the
        // loop below never ends.
        if (!string.IsNullOrEmpty(Configure.Get("maintenance"))) {
            var message = Configure.Get("maintenance_message");

            bool waitMaintenance = true;

            CommonDialog.Instance.Open(
                I2.Loc.LocalizationManager.GetTranslation("Error_Network_Maintenance_Title"), 
                message, 
                r => {
                    if (Configure.GetBool("Dev")) {
                        Debug.Log("You are dev, you can pass !");
                        waitMaintenance = false;
                    }
                    else {
                        MonoImortalSingleton<SceneChanger>.instance.Reboot();
                    }
                }, 
                I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label"));
            while (waitMaintenance) {
                yield return 0;
            }
        }

        // The screen stays locked while a tips dialog is open and until scripts are ready. Only
        // then does the OnEnterHomeScene hook run, followed by the wait for the version check.
        panelManager.LockScreen(this);
        while (is_disp_tips_dialog)
            yield return null;
        while (!ScriptMachine.Instance.IsUpdateReady)
            yield return null;
        ScriptMachine.Instance.ExecuteSafe("Hooks.OnEnterHomeScene");

        while (!is_version_checked) { yield return 0; }
        panelManager.UnlockScreen(this);

        bool is_tutorial = PlayerPrefs.GetBool("is_tutorial", true);

        // Clears the boot flag that Start passed to GetAll, so only the first home entry after
        // boot sees it set.
        if (PlayerPrefs.GetBool("boot_sequence", false)) {
            PlayerPrefs.SetBool("boot_sequence", false);
            PlayerPrefs.Flush();
        }

        if (!is_tutorial) {
            // Runs for non-tutorial users when is_view_info is set or when force is true (from
            // CheckLoginBonusNow). The login bonus comes first, and the method waits until it is
            // dismissed. Then the news web view opens unless SkipWebView is set, and the sequence
            // waits until both the web panel and the fairy dialog close before clearing
            // is_view_info.
            if (PlayerPrefs.GetBool("is_view_info") || force) {
                if (PlayerPrefs.GetBool("check_login_bonus", true)) {
                    CheckLoginBonusSheet();
                    while (is_disp_login_bonus) { yield return 0; }
                }

                if (!Configure.GetBool("SkipWebView")) {
                    fairyManager.PlaySoundRandomly();
                    OpenWebView("/news/", StringManager.T("System:PORTAL_INFORMATION"), StringManager.T("Fairy:OPEN_NEWS_MESSAGE"));
                }

                while (panelInfoWeb.activeInHierarchy) yield return 0;
                while (MonoSingletonByName<FairyDialogManager>.Instance.gameObject.activeInHierarchy) yield return 0;

                PlayerPrefs.SetBool("is_view_info", false);
                PlayerPrefs.Flush();

                RefreshInfoBar();

                // During the festival, the fairy is moved to the front and shows the cost text,
                // built from the costup_festa timetable entry. The sequence waits until the fairy
                // dialog is closed.
                if (user.IsRyujinFesta()) {
                    fairyManager.ClearText();
                    fairyManager.Switch(FairyPosition.Front, true);
                    string msg = StringManager.T("Fairy:RYUJINSAI_COST");
                    fairyManager.SetText(string.Format(msg, user.GetTimeTableContent("costup_festa")));
                    fairyManager.FadeTips.gameObject.SetActive(true);
                    // ダイアログ上のFairyが喋っているか（何かがReturnを待っているか）
                    while(MonoSingletonByName<FairyDialogManager>.Instance.gameObject.activeInHierarchy ) yield return 0;
                }
            }
        }

        // After a house change, the sequence waits until houseManager is assigned, plays the
        // change demo, refreshes the labels without a house update and clears the flag. Otherwise
        // it does a full refresh.
        if (PlayerPrefs.GetBool("is_house_change", false)) {
            while (houseManager == null) yield return null;
            houseManager.SetChangeHouseDemo();
            updateStaminaInfo(false);
            PlayerPrefs.SetBool("is_house_change", false);
            PlayerPrefs.Flush();
        }
        else {
            updateStaminaInfo(true);
        }

        panelHome.SetActive(true);
        is_special_cutin_play = false;
        if (is_tutorial) {
            ScriptMachine.Instance.ExecuteSafe("Hooks.OnPlayTutorial");
        }

        // check CFS HASH on home again
        CheckCfsHash();
    }

    void Update() {
        // The script hook runs every frame once scripts are ready, and only if it is defined.
        if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.UpdateInHomeScene")) {
            ScriptMachine.Instance.Execute("Hooks.UpdateInHomeScene");
        }
        // Once needVersionUp is nonzero, everything below stops for good: the value moves from 1
        // to 2 and stays there, so header refresh, touch effects and URL polling no longer run.
        if (needVersionUp != 0) {
            // ダイアログでOK押したあとの処理
            if (needVersionUp == 1) {
                needVersionUp = 2;
            }
            return;
        }

        if (UserData.Instance.IsReady) {
            var now = DateTime.Now;
            if (lastUpdateStaminaInfoAt != now) { // 毎秒HOME更新
                lastUpdateStaminaInfoAt = now;
                // updateStaminaInfo rewrites the level, exp, gold and emerald labels on each call,
                // but changes the stamina text and the badges only when their cached values
                // differ.
                updateStaminaInfo();
            }
        }

        if (!isClearMode && (Input.GetMouseButtonDown(0))) {
            makeEffectTouch();
        }

        // ゲームから戻ってきたときにURLスキームを確認する
        // 万が一PlayerPrefsにデータが存在しなかったとしても5秒待つと処理を打ち切る
        if (is_check_url_scheme) {
            // While inside the 5 second window, the scheme data is loaded as soon as the key
            // appears. Once the window ends without the key, polling simply stops.
            if (checkUrlSchemeStartTime + checkUrlSchemeDurationTime > Time.time) {
                if(UnityEngine.PlayerPrefs.HasKey("dragonfang")) {
                    UrlSchemeManager.Instance.LoadPlayerPrefs();
                    is_check_url_scheme = false;
                }
            } else {
                is_check_url_scheme = false;
            }
        }
    }

    // モンスター選択のベルト表示
    public void OpenBeltDialog() {
        panelBeltDialog.GetComponent<PanelBeltDialog>().Show(PanelBeltDialog.SHOW_MODE.MonsterSword_DialogMode);
    }

    public void AutoEquipFriendFangs() {
        UserData.Instance.AutoEquipFriendFangs(true);
    }

    /// <summary>
    /// Parses a comma list such as "12004,12005" into ints; int.Parse throws on an empty or
    /// non-numeric entry. Each fang returned by query/fang_info fills slots 0, 1, 2 in response
    /// order, both in EquipFangs and in the current equip set.
    /// </summary>
    public void MakeEventEquipFang(string equip_fang, bool openBelt = true) {
        var req = new JObject();
        req["ids"] = new JArray(equip_fang.Split(',').Select(n => int.Parse(n)));
        WebApiManager.Instance.Request("query/fang_info", req, result => {
            var i = 0;
            foreach (var it in result["fangs"]) {
                // The user's own fang in each slot is copied to FangBackupData only while
                // EquipBackuped is false. Since the flag is set after the loop, a second call
                // before Start resets it keeps the first backup.
                if (!FangBackupData.Instance.EquipBackuped) {
                    FangBackupData.Instance.EquipFangs[i] = UserData.Instance.EquipFangs[i];
                }
                UserData.Instance.EquipFangs[i] = JsonUtil.Deserialize<MonsterFang>(it as JToken);
                UserData.Instance.UpdateEquipFangSet(
                    UserData.Instance.CurrentEquipFangSet, i, JsonUtil.Deserialize<MonsterFang>(it as JToken));
                ++i;
            }
            FangBackupData.Instance.EquipBackuped = true;

            if (openBelt)
                OpenBeltDialog();
        });
    }

    public void GotoDungeon(int dungeon_no, bool is_confirm_fang = true) {
        SoundManager.PlaySE("button_home");
        target_dungeon_id = dungeon_no;
        if (is_confirm_fang) {
            int dispStory = PlayerPrefs.GetInt("disp_story", 0);
            // If disp_story names another dungeon and this dungeon's info key is already positive,
            // the pending story id is cleared before the check below.
            if (dispStory != target_dungeon_id && PlayerPrefs.GetInt("dungeon_info_" + target_dungeon_id, 0) > 0) {
                dispStory = 0;
            }
            // A story is shown when the AlwaysShowDungeonStory option is on, or when disp_story
            // equals this dungeon's id. For example, with disp_story 5 and target 5,
            // dungeon_info_5 becomes 1, disp_story resets to 0, and the story's end callback opens
            // the belt dialog. If MakeStory returns false, the belt dialog opens right away.
            if (Configure.GetBool("Home.AlwaysShowDungeonStory") || 
                (dispStory > 0 && dispStory == target_dungeon_id)) {
                PlayerPrefs.SetInt("dungeon_info_" + target_dungeon_id, 1);
                PlayerPrefs.SetInt("disp_story", 0);
                PlayerPrefs.Flush();
                if (MonoSingleton<StoryManager>.instance.MakeStory("SO:D" + string.Format("{0:D6}", target_dungeon_id), () => {
                    MonoSingleton<HomeManager>.instance.OpenBeltDialog();
                })) {
                    isDispDungeonStory = true;
                    return;
                }
            }

            isDispDungeonStory = false;
            //ダイアログに制御移す
            OpenBeltDialog();
        }
        else {
            Configure.Condition("Lobi.Rec", () => {
            });
            // With is_confirm_fang false, the belt dialog and story are skipped and the game
            // starts directly.
            GotoGame();
        }
    }

    public void GotoGame() {
        SoundManager.PlaySE("button_home");
        // Throws if target_dungeon_id has no entry in dungeonDataDict, which happens if
        // GotoDungeon never set it.
        var data = StageDataManager.Instance.dungeonDataDict[target_dungeon_id];
        var stamina = data.Stamina;

        // イベント期間中？
        var evt = UserData.Instance.FindEnabledEventDungeon(data.area.Id);
        if (evt != null) {
            // StaminaRate is in tenths and uses integer division. For example, cost 10 at rate 5
            // gives 5, and cost 3 at rate 5 gives 15 / 10 = 1.
            stamina = (stamina * evt.StaminaRate) / 10;
        }

        if (stamina > user.StaminaNow)
        {
            OpenNoStaminaDialog();
            return;
        }

        // A true result from ValidateFangCount stops the launch before any state changes.
        if (UserData.Instance.ValidateFangCount(false))
            return;

        // ゲーム開始前にHOMEでの各種操作を不可能にする
        panelManager.IsBackButtonEnable = false;
        var area = StageDataManager.Instance.dungeonDataDict[target_dungeon_id].area.Id;
        var areaName = StageDataManager.Instance.dungeonDataDict[target_dungeon_id].area.Name;
        SteamManager.SetRichPresence("#StatusDungeon", areaName);
        // Records progress in PlayerPrefs: the area key is set to 2, and the dungeon key is raised
        // to 2 but never lowered.
        PlayerPrefs.SetInt("area_info_" + area, 2);
        if (PlayerPrefs.GetInt("dungeon_info_" + target_dungeon_id, 0) < 2) {
            PlayerPrefs.SetInt("dungeon_info_" + target_dungeon_id, 2);
        }
        PlayerPrefs.SetInt("dungeon_id", target_dungeon_id);
        // Dungeon ids from 90101 to 90110, inclusive, are flagged as tutorial dungeons for the
        // game scene.
        var is_tutorial = target_dungeon_id >= 90101 && target_dungeon_id <= 90110;
        PlayerPrefs.SetBool("in_tutorial_dungeon", is_tutorial);
        PlayerPrefs.Flush();
        panelHome.SetActive(false);
        panelShop.SetActive(false);
        panelBeltDialog.GetComponent<PanelBeltDialog>().Hide();

        SoundManager.StopBGM();

        windowBack.StartFadeOut();
        // Panels are hidden and the fade starts before nextScene runs its transition and sends the
        // game/start request.
        StartCoroutine(nextScene());
    }


    public void GotoSoloDuel() {
        // Starts a solo duel for solo_duel_dungeon_no with a fixed friend id. The response's duel
        // history is stored on PVPManagerParam before the PvP scene loads.
        int friendUserId = 551;
        var req = new JObject();
        req["dungeon_id"] = solo_duel_dungeon_no;
        req["friend_user_id"] = friendUserId;
        WebApiManager.Instance.Request("solo_duel/start", req, res => {
            var pvp = PVPManagerParam.Instance;
            pvp.PlayMode = PVPManagerParamMode.SoloDuelPlay;
            pvp.SoloDuelHistory = JsonUtil.Deserialize<SoloDuelHistory>(res["solo_duel"]);
            pvp.RecordMode = PVPManagerParamRecordMode.None;

            MonoImortalSingleton<SceneChanger>.instance.ChangeScene("05_Pvp").Subscribe();
        });
    }

    public int GetSoloDuelDungeonNo() {
        return solo_duel_dungeon_no;
    }

    IEnumerator nextScene() {
        // Sets disableClickHome first, so the header buttons stay inert for the rest of the scene
        // change.
        disableClickHome = true;

        // テレポート用のパネルトランジション
        HomeTransition transition = panelManager.Transitions.FirstOrDefault(x => x.Name == "teleport");

        // If a transition named "teleport" exists, the current panel animates out, then a 0.2
        // second interval follows. The coroutine polls animFinish each frame until the sequence
        // completes; without the transition it goes straight to the request.
        if (transition != null) {
            bool animFinish = false;

            Sequence sequence = DOTween.Sequence();
            sequence.Append(transition.Transition.AnimateOut(panelManager.CurrentPanel, null));
            sequence.AppendInterval(0.2f);
            sequence.OnComplete(() => {
                animFinish = true;
            });
            while (!animFinish) {
                yield return null;
            }
        }

        var req = new JObject();
        req["dungeon_id"] = target_dungeon_id;
        WebApiManager.Instance.Request("game/start", req, res => {
            // This converts the stamina timestamp using the response's own "now", not
            // user.ServerNow. The local change time becomes DateTime.Now minus the server-side
            // gap.
            var lastStaminaChangedAt = DateTime.Parse((string)res["last_stamina_changed_at"]);
            var now = DateTime.Parse((string)res["now"]);
            user.Stamina = (int)res["stamina"];
            user.LastStaminaChangedAt = DateTime.Now - (now - lastStaminaChangedAt);
            var param = GameManagerParam.Instance;
            param.StageDropFangs = JsonUtil.Deserialize<List<StageDropFang>>(res["drop_fangs"]);
            param.DungeonStartUuid = res.GetOrDefault<string>("dungeon_start_uuid", string.Empty);
            // Writing the dungeon id lets the next Start find it and send the restore_stamina
            // request.
            DungeonInData.WriteData(target_dungeon_id);
            MonoImortalSingleton<SceneChanger>.instance.ChangeScene("03_Game").Subscribe();
        });
    }

    public void OpenAreaSelect(bool skip = false) {

        // The refresh is throttled by updateUserAll, so this usually sends nothing if another
        // refresh happened in the last 60 seconds.
        updateUserAll();

        // skip suppresses the decide sound and is also forwarded to panelManager.Open.
        if (!skip)
            SoundManager.PlaySE("decide");

        if (UserData.Instance.ValidateFangCount(false))
            return;

        panelDungeonSelect.GetComponent<WorldmapManager>().mapParam = 1;
        panelManager.Open("Worldmap", skip).OnComplete(() => {
            panelDungeonSelect.GetComponent<WorldmapManager>().UnlockNewUserData();
        });
    }

    public void OpenDungeonSelectAuto() {
        // auto_open_area_id is set by the /dungeon and /event links in OpenUrl. It is reset to 0
        // right after use, so each link applies once.
        OpenDungeonSelect(auto_open_area_id);
        auto_open_area_id = 0;
    }

    public void OpenEventSelectFiveRock() {
        FiveRocksUnity.FiveRocks.TrackEvent("button", "event_select", "", "", 1);
    }

    // HOMEでエリア選択ボタンを押したらイベントエリア選択画面を開く処理
    public void OpenEventSelect(bool skip = false) {

        updateUserAll();

        panelDungeonSelect.GetComponent<WorldmapManager>().mapParam = 2;
        panelManager.Open("Worldmap", skip);
    }

    public void OpenDungeonSelect(int area_no) {
        // Only stores area_no in PlayerPrefs and logs it; no panel is opened here.
        PlayerPrefs.SetInt("area_no", area_no);
        PlayerPrefs.Flush();
        Debug.LogWarning("OpenDungeonSelect " + area_no);
    }

    // ベルトを閉じたときのボタン音
    public void CloseBeltDialog() {
        SoundManager.PlaySE("button_on");
    }

    // 魔神商店を開く
    public void OpenShop() {
        // The shop button stops taking clicks while the shop is open. CloseDialogSequence turns it
        // back on when its close sequence completes.
        EnableShopButton(false);
        panelManager.Open("Shop", false);
        SoundManager.PlaySE("yousei_16_shop");
        fairyManager.SetText(StringManager.T("Fairy:OPEN_SHOP"));
        _shopManager.OpenEmeraldMenu(ShopMode.Money);
    }

    public void EnableShopButton(bool onOff) {
        // The color is reset to Normal in both cases; only the BoxCollider changes, and it decides
        // whether clicks reach the button.
        ShopButton.GetComponent<UIButtonColor>().SetState(UIButtonColor.State.Normal, true);
        ShopButton.GetComponent<UIButtonColor>().UpdateColor(true);
        ShopButton.GetComponent<BoxCollider>().enabled = onOff;
    }


    // 魔神商店のエメラルドメニューを開く
    public void OpenItemInShop() {
        panelManager.Open("Shop", false);
        SoundManager.PlaySE("yousei_16_shop");
        fairyManager.SetText(StringManager.T("Fairy:OPEN_SHOP"));
        _shopManager.OpenEmeraldMenu(ShopMode.Item);
    }

    // ムービー再生
    public void OnActionPlayMovie(string filename, string param) {
        MoviePlayerManager.Instance.PlayForHome(filename, param);
    }

    public void OnActionPlayNativePlayer(string filename, string param) {
        MoviePlayerManager.Instance.PlayForHome(filename, param);
    }

    public void OpenInfo() {
        SoundManager.PlaySE("button_home");
        fairyManager.PlaySoundRandomly();
        MonoSingleton<HomeManager>.instance.OpenWebView("/news/", StringManager.T("System:PORTAL_INFORMATION"), StringManager.T("Fairy:OPEN_NEWS_MESSAGE"));
    }

    public void OpenOption() {
        panelManager.OpenUrl("NewOptionPanel", string.Empty, "top", HillMode.Home);
    }
    public void OpenItemBox() {
        panelManager.OpenUrl("ItemBoxManager", string.Empty, "top", HillMode.Home);
    }

    // 魔神転生を開く
    public void OpenGacha() {
        UserData user = UserData.Instance;

        // A true result from ValidateFangCount(true) keeps the gacha panel closed.
        if (user.ValidateFangCount(true)) {
            return;
        }
        panelManager.OpenUrl("PanelGacha", "blur", "summon", HillMode.BackButton);
    }

    // 制限超えちゃってる状態でガチャを引きなおしたとき => false
    // そもそも武器を増やせない状態で引いたとき => true
     public void OpenDialogLotsMaxError(Boolean fang_equal = false) {
        // ダイアログ表示中はbuttonbackは動作しない。
        SetBackButton(false);
        if (fang_equal) {
            DialogLotsMaxError.SetActive(true);
        }
        else {
            // The message is filled with the current fang count and MonsterBoxMax, for example 105
            // and 100. fang_equal true shows the other dialog, which has fixed text.
            DialogLotsMaxOverError.transform.FindChild("Sprite(DialogFangOver)/Label(Message)").gameObject.GetComponent<UILabel>().text = StringManager.T("System:FANG_BOX_OVER", new object[] {
                user.Fangs.Count,
                user.MonsterBoxMax
            });
            DialogLotsMaxOverError.SetActive(true);
        }
    }

    public void OnButtonGachaToMonster() {
        // If the dungeon select panel is open, it is closed by reversing its TweenPosition. The
        // shop, monster and info panels are then hidden before the monster menu opens.
        if (panelDungeonSelect.activeSelf) {
            panelDungeonSelect.GetComponent<TweenPosition>().PlayReverse();
        }
        panelShop.SetActive(false);
        panelMonsterMenu.GetComponent<PanelMonster>().Hide();
        panelInfoWeb.SetActive(false);
        OpenMonsterMenu();
    }

    // 武器呼び出しメニューを開く
    public void OpenArmamentMenu(Action cb = null) {
        SteamManager.SetRichPresence("#StatusEquipment", string.Empty);
        panelManager.Open("WeaponEquipmentMenuTop", false, () => {
            if (cb != null) cb();
        });
    }

    // ダイアログのパネルを全部閉じる
    public void CloseDialog() {
        SteamManager.SetRichPresence("#StatusMainMenu", string.Empty);
        CloseDialogSequence();
    }

    public Sequence CloseDialogSequence() {
        // Returns the sequence so callers can chain on it. The shop button is enabled again only
        // when the panel close finishes.
        var seq = DOTween.Sequence();
        seq.Append(panelManager.Close(false));
        seq.OnComplete(() => { EnableShopButton(true); });
        return seq;
    }

    // タッチ時のエフェクト生成・後処理
    private GameObject rootObject;
    public void makeEffectTouch() {
        Vector3 touchPos = Input.mousePosition;
        // Without a current UI camera, no effect is created.
        if (UICamera.currentCamera == null) {
            return;
        }
        Vector3 worldPoint = UICamera.currentCamera.ScreenToWorldPoint(touchPos);

        if (rootObject == null) {
            // The root is looked up by name only once and then cached. The touch point is
            // converted to the root's local space with z set to 0.
            rootObject = GameObject.Find("UI Root (2D)");
        }
        var localPoint = rootObject.transform.InverseTransformPoint(new Vector3(worldPoint.x, worldPoint.y, 0f));

        GameObject prefab = (GameObject)Instantiate(touchEffectCircle, localPoint, Quaternion.identity);
        // Parenting changes the local transform, so local position and scale are set again after
        // it. The effect is destroyed after 1 second.
        prefab.transform.parent = _effectRoot.transform;
        prefab.transform.localPosition = localPoint;
        prefab.transform.localScale = Vector3.one;
        Destroy(prefab, 1f);
    }

    // レベルアップ時のエフェクト生成
    public GameObject effectLevelUpPrefab;
    public void makeEffectLevelUp() {
        Vector3 touchPos = new Vector3(0f, 0f, 0f);
        GameObject prefab = (GameObject)Instantiate(effectLevelUpPrefab, touchPos, Quaternion.identity);
        prefab.transform.parent = _effectRoot.transform;
        prefab.transform.localPosition = touchPos;
        prefab.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public GameObject _panelRoot;

    public void SetGame() {
        MonoImortalSingleton<SceneChanger>.instance.ChangeScene("03_Game").Subscribe();
    }

    // 魔神制御メニューを開く
    public void OpenMonsterMenu(Action cb = null) {
        SteamManager.SetRichPresence("#StatusFang", string.Empty);
        // The fang menu is initialized before the panel opens. After it opens, the belt is hidden
        // and equip mode is set up before cb runs, so OpenSellMode and OpenMergeBaseMode switch
        // the menu after that setup. The monster panel is shown last.
        _fangMenuManager.Initialize();
        panelManager.Open("Fang", false, () => {
            panelBeltDialog.GetComponent<PanelBeltDialog>().Hide();
            _fangMenuManager.SetUpEquipMode(true);
            if (cb != null) cb();
            _fangPanel.GetComponent<PanelMonster>().Show(MonsterMenuBeltManager.MODE.NORMAL);
        });
    }

    public void OpenMonsterMenuAndSell() {
        OpenMonsterMenu(OpenSellMode);
    }

    public void OpenMonsterMenuAndMerge() {
        OpenMonsterMenu(OpenMergeBaseMode);
    }

    public void OpenMonsterMenuAndExpand() {
        OpenMonsterMenu();
    }

    void OpenSellMode() {
        _fangMenuManager.SetSellMode(false);
    }

    void OpenMergeBaseMode() {
        _fangMenuManager.SetMergeBaseModePowerUp();
    }

    public void PushMonsterMergeEnd() {
        SoundManager.PlayBGM("bgm_home");
        // A limit-break merge returns to the top menu directly. A jewel change first forces a user
        // refresh and then returns. Both paths, and any other, end by starting the special cut-in
        // script.
        if (_monsterManager.IsLimitBreakMerge) {
            _monsterManager.SetTopMenuMode();
        }
        else if (_monsterManager.IsChangeJewel) {
            UpdateUserAllForce();
            _monsterManager.SetTopMenuMode();
        }
        StartCheckSpecialCutin();
    }

    // 魔神呼び出しメニューで配置場所を押した
    public void SetMonsterFang() {
        SoundManager.PlaySE("button_home");
    }

    // スケール通常ガチャプレイ
    public void gachaNormalPlay(Action<int, List<MonsterFang>> cb) {
        // The single and ten-draw entry points use different mode numbers. Single normal is
        // execGacha(0) and single premium is execGacha(1), while ten normal is drawGacha(2) and
        // ten premium is drawGacha(1). now_gacha_play is set before each request, and
        // playSEGachaResult clears it.
        now_gacha_play = true;
        execGacha(0, cb);
    }

    public void gachaNormalPlay10(Action<int, List<MonsterFang>> cb) {
        now_gacha_play = true;
        drawGacha(2, cb);
    }

    // エメラルドプレミアムガチャプレイ
    public void gachaPremiumPlay(Action<int, List<MonsterFang>> cb) {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        execGacha(1, cb);
    }

    public void gachaPremiumPlay10(Action<int, List<MonsterFang>> cb) {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        drawGacha(1, cb);
    }

    // チケットガチャプレイ
    public void gachaTicketPlay(string gacha_code, Action cb) {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        execTicketGacha(gacha_code, cb);
    }

    public void gachaTutorialTicketPlay(string gacha_code) {
        now_gacha_play = true;
        execTicketGacha(gacha_code, null);
    }

    public void gachaTicketPlayMulti(string gacha_code, int gacha_num, Action cb) {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        execTicketGachaMulti(gacha_code, gacha_num, cb);
    }

    // プレゼントガチャ（ふたばなど）
    public void gachaPresentPlay(int index) {
        SoundManager.PlaySE("button_on");
        now_gacha_play = true;
        execPresentGacha(index);
    }

    /// <summary>
    /// Filled by other code; gachaFriendPlay plays the entry at friendGachaFangsIndex and then
    /// moves the index forward by one.
    /// </summary>
    public List<FriendLotResult.FangInfo> friendGachaFangs = new List<FriendLotResult.FangInfo>();
    public int friendGachaFangsIndex = 0;

    // 友達ガチャ
    public void gachaFriendPlay() {
        MonsterFang tmpFang = friendGachaFangs[friendGachaFangsIndex].Fang;
        var type = friendGachaFangs[friendGachaFangsIndex].Type;
        // Maps the entry Type to an animation mode: Type 0 or below gives 1, and Type 1 gives 3,
        // Type 2 gives 4. Every result is above 0, so makeGachaPlay treats it as premium.
        if (type <= 0)
            type = 1;
        else
            type = 2 + type;
        makeGachaPlay(type, tmpFang, false);
        HomeManager.instance.friendGachaFangsIndex++;
    }

    // スケール、エメラルド１回ガチャ
    void execGacha(int mode, Action<int, List<MonsterFang>> cb) {
        var req = new JObject();
        req["num"] = 1;
        // Mode 0 or below requests NORMAL and anything higher requests PREMIUM. Mode 1 switches to
        // the ticket kind when at least one premium ticket is held.
        req["kind"] = (mode <= 0) ? "NORMAL" : "PREMIUM";
        if (mode > 0) {
            if (mode == 1) {
                UserData.StackItem ticket = UserData.Instance.FindStackItemById(PremiumTicketId);
                if (ticket.Num > 0) {
                    req["kind"] = "TICKET" + PremiumTicketId;
                }
            }
        }
        WebApiManager.Instance.Request("lot/draw", req, result => {
            var old_f = user.Fangs.Count;
            var old_s = user.Scale;
            // Old balances are read before the response is applied, so the analytics events report
            // deltas. For example, emerald going from 300 to 250 reports -50.
            var old_m = user.Emerald;

            var fang = JsonUtil.Deserialize<MonsterFang>(result["fangs"][0]);

            user.Scale = (int)result["scale"];
            user.UpdateEmerald(result);
            // stack_item is applied only when the key is present and deserializes to a non-null
            // item.
            if (result["stack_item"] != null) {
                var stackItem = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                if (stackItem != null)
                    user.UpdateStackItem(stackItem);
            }
            user.Fangs.Add(fang);
            if (old_f != user.Fangs.Count) {
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), "", 1);
            }
            if (old_m != user.Emerald) {
                FiveRocksUnity.FiveRocks.TrackEvent("emerald", "gacha", "", "", user.Emerald - old_m);
            }
            if (old_s != user.Scale) {
                FiveRocksUnity.FiveRocks.TrackEvent("scale", "gacha", "", "", user.Scale - old_s);
            }
            // cb gets the original mode and a one-element list with the drawn fang.
            cb(mode, new List<MonsterFang> { fang });
        });
    }

    // チケットガチャ処理
    void execTicketGacha(string mode, Action cb) {
        var req = new JObject();
        req["num"] = 1;
        // The kind is the gacha code supplied by the caller, drawn once; the result plays through
        // makeGachaTicketPlay, which receives cb.
        req["kind"] = mode;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", "ticket", mode, "", 1);
        var user = UserData.Instance;
        WebApiManager.Instance.Request("lot/draw", req, result => {
            var old_f = user.Fangs.Count;
            var fang = JsonUtil.Deserialize<MonsterFang>(result["fangs"][0]);
            user.Fangs.Add(fang);
            if (!string.IsNullOrEmpty(result["stack_item"].ToString())) {
                var itemg = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                user.UpdateStackItem(itemg);
            }
            if (old_f != user.Fangs.Count) {
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), "", 1);
            }
            makeGachaTicketPlay(fang, cb);
        });
    }

    // 複数チケットガチャ処理
    void execTicketGachaMulti(string mode, int num, Action cb) {
        var req = new JObject();
        req["num"] = num;
        req["kind"] = mode;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", "ticket", mode, num.ToString(), 1);
        var user = UserData.Instance;
        WebApiManager.Instance.Request("lot/draw", req, result => {
            // The reply can take two shapes. A presents array is applied to the user one present
            // at a time and shown through makeGachaPlayByPresent10, which does not receive cb.
            // Otherwise each fang in "fangs" is added and shown through makeGachaPlay10 with cb.
            if (result["presents"] != null) {
                var presents = JsonUtil.Deserialize<UserData.PresentCommandResult[]>(result["presents"]);
                foreach(var present in presents)
                {
                    present.UpdateUserData(user);
                    if (present.Fangs.Count > 0)
                    {
                        var fang = present.Fangs[0];
                        FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), "", 1); 
                    }
                }
                
                if (result["stack_item"] != null) {
                    var itemg = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                    if(itemg != null)
                        user.UpdateStackItem(itemg);
                }
                makeGachaPlayByPresent10(2, presents);
            }
            else {
                var fangs = new List<MonsterFang>();
                foreach (var it in result["fangs"]) {
                    var fang = JsonUtil.Deserialize<MonsterFang>(it as JToken);
                    user.Fangs.Add(fang);
                    fangs.Add(fang);
                    FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), "", 1);
                }
                // Here stack_item is skipped both when the key is missing and when it holds a JSON
                // null.
                if (result["stack_item"] != null && result["stack_item"].Type != JTokenType.Null) {
                    var itemg = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                    user.UpdateStackItem(itemg);
                }
                makeGachaPlay10(2, fangs, cb);
            }
        });
    }

    void execPresentGacha(int index) {
        var req = new JObject();
        // Draws from the present at index in user.Presents, sending that present's id to
        // presents/read_and_draw.
        req["id"] = UserData.Instance.Presents[index].Id;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", "ticket", "present", "", 1);
        var user = UserData.Instance;
        WebApiManager.Instance.Request("presents/read_and_draw", req, result => {
            var old_f = user.Fangs.Count;

            var fang = JsonUtil.Deserialize<MonsterFang>(result["fangs"][0]);
            user.Fangs.Add(fang);
            UserData.Instance.Presents[index].Read = true; // 「読む」フラグを立てて未読カウントを引く

            if (old_f != user.Fangs.Count) {
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), "", 1);
            }

            throw new Exception("TODO Fix");
        });
    }

    void drawGacha(int mode, Action<int, List<MonsterFang>> cb) {
        // ガチャ実行計算のパラメータ
        string kind = "NORMAL";
        int num = 1;
        // Mode table: 1 draws PREMIUM eleven times, 2 draws NORMAL ten times, and 0 or any other
        // value draws NORMAL once.
        switch(mode) {
        case 0:
            break;
        case 1:
            kind = "PREMIUM";
            num = 11;
            break;
        case 2:
            kind = "NORMAL";
            num = 10;
            break;
        }
        string is_api_url = "lot/draw";
            
        var user = UserData.Instance;
        var req = new JObject();

        UserData.StackItem ticket = UserData.Instance.FindStackItemById(PremiumTicketId);
        // The premium ten-draw uses the ticket kind only when at least 10 premium tickets are
        // held; with 9 it draws PREMIUM.
        if (mode == 1 && ticket.Num >= 10) {
            req["kind"] = "TICKET" + PremiumTicketId;
        }
        else {
            req["kind"] = kind;
        }
        req["num"] = num;
        // The analytics action is the lowercase kind, with mode plus 1 as the label; for example,
        // mode 2 sends "normal" and "3".
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", kind.ToLower(), (mode + 1).ToString(), "", num);
        WebApiManager.Instance.Request(is_api_url, req, result => {
            var old_s = user.Scale;
            var old_m = user.Emerald;

            user.Scale = (int)result["scale"];
            user.Emerald = (int)result["emerald"];
            user.UpdateEmerald(result);

            if (result["stack_item"] != null) {
                var stackItem = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                if (stackItem != null)
                    user.UpdateStackItem(stackItem);
            }

            foreach (var it in result["fangs"]) {
                var fang = JsonUtil.Deserialize<MonsterFang>(it as JToken);
                user.Fangs.Add(fang);
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), "", 1);
            }
            if (old_m != user.Emerald) {
                FiveRocksUnity.FiveRocks.TrackEvent("emerald", "gacha", "", "", user.Emerald - old_m);
            }
            if (old_s != user.Scale) {
                FiveRocksUnity.FiveRocks.TrackEvent("scale", "gacha", "", "", user.Scale - old_s);
            }
            // cb gets the mode and a list deserialized again from result["fangs"].
            cb(mode, JsonUtil.Deserialize<List<MonsterFang>>(result["fangs"]));
        });
    }
        
    [CustomLuaClass]
    public class DrawGachaOption
    {
        public string Kind;
        public int Mode;
        public int Num = 1;
    }

    public void DrawGachaEx(DrawGachaOption opt, Action<int, List<MonsterFang>> cb) {
        now_gacha_play = true;
        var is_api_url = "lot/draw";
        var user = UserData.Instance;
        var req = new JObject();

        UserData.StackItem ticket = UserData.Instance.FindStackItemById(PremiumTicketId);
        // PREMIUM_SP switches to its ticket kind for a single draw when at least one ticket is
        // held, or for an 11-draw when at least ten are held. For example, Num 11 with 7 tickets
        // sends plain PREMIUM_SP, and any other kind is sent unchanged.
        if (opt.Kind == "PREMIUM_SP" && ticket.Num >= 1 && opt.Num == 1) {
            req["kind"] = opt.Kind + "_TICKET" + PremiumTicketId;
        }
        else if (opt.Kind == "PREMIUM_SP" && ticket.Num >= 10 && opt.Num == 11) {
            req["kind"] = opt.Kind + "_TICKET" + PremiumTicketId;
        }
        else {
            req["kind"] = opt.Kind;
        }
        req["num"] = opt.Num;
        FiveRocksUnity.FiveRocks.TrackEvent("gacha", opt.Kind.ToLower(), (opt.Mode + 1).ToString(), "", opt.Num);
        WebApiManager.Instance.Request(is_api_url, req, result => {
            var old_s = user.Scale;
            var old_m = user.Emerald;

            user.Scale = (int)result["scale"];
            user.UpdateEmerald(result);

            if (result["stack_item"] != null) {
                var stackItem = JsonUtil.Deserialize<UserData.StackItem>(result["stack_item"]);
                if (stackItem != null)
                    user.UpdateStackItem(stackItem);
            }

            foreach (var it in result["fangs"]) {
                var fang = JsonUtil.Deserialize<MonsterFang>(it as JToken);
                user.Fangs.Add(fang);
                FiveRocksUnity.FiveRocks.TrackEvent("fang", "gacha", fang.CardId.ToString(), "", 1);
            }

            if (old_m != user.Emerald) {
                FiveRocksUnity.FiveRocks.TrackEvent("emerald", "gacha", "", "", user.Emerald - old_m);
            }
            if (old_s != user.Scale) {
                FiveRocksUnity.FiveRocks.TrackEvent("scale", "gacha", "", "", user.Scale - old_s);
            }
            cb(opt.Mode, JsonUtil.Deserialize<List<MonsterFang>>(result["fangs"]));
        });
    }

    public GameObject _noEmeraldDialog;
    public GameObject _noScaleDialog;

    // エメラルドが足りなかったときのダイアログを出す
    public void OpenNoEmeraldDialog() {
        _noEmeraldDialog.GetComponent<GeneralDialogManager>().OnOpen();
    }

    // スケールが足りないとき用のダイアログを表示
    public void OpenNoScaleDialog() {
        _noScaleDialog.GetComponent<GeneralDialogManager>().OnOpen();
    }
    // スタミナ足りないとき
    public GameObject _noStaminaDialog;
    public void OpenNoStaminaDialog() {
        var user = UserData.Instance;
        // The dialog result selects the action: 0 does nothing, 1 restores stamina with emerald, 2
        // uses a stamina stack item, and -1 shows the NotEnoughStamina placement.
        ResourceCache.CreateAsComponent<GenericDialog>("DungeonReadyConfirmRestoreCp").Subscribe(dialog => {
            dialog.Open()
                .Subscribe(n => {
                    switch (n) {
                        case 0:
                            // skip
                            break;
                        case 1:
                            {
                                // スタミナCP回復
                                if(user.Emerald <= 0) {
                                    CommonDialog.Instance.Open2(
                                        StringManager.T("System:CONFIRM_TITLE"),
                                        StringManager.T("System:NOT_ENOUGH_EMERALD"),
                                        n2 => {
                                            if (n2 == 0) PortableEmeraldShopManager.Instance.Open(true);
                                        }, "DEFAULT_YES", "DEFAULT_NO");
                                }
                                else {
                                    CommonDialog.Instance.Open2(
                                        StringManager.T("System:STAMINA_RECOVERED_TITLE"),
                                        StringManager.T("System:NOT_ENOUGH_STAMINA"),
                                        n2 => {
                                            if (n2 == 1)
                                                return;
                                            // 共通的な処理を、下部権かんすう化
                                            RecoverStaminaDialog();
                                        }, "DEFAULT_YES", "DEFAULT_NO");
                                }
                                break;
                            }
                        case 2:
                            {
                                // スタミナCP回復
                                var itemStm = user.FindStackItemById(2002);
                                if (itemStm.Num <= 0) {
                                    CommonDialog.Instance.Open(
                                        StringManager.T("System:ERROR"),
                                        StringManager.T("System:NO_ITEM",
                                            new[] {itemStm.Name}),
                                        null, "DEFAULT_CLOSE");
                                }
                                else {
                                    user.UseItem(itemStm, true);
                                }
                                break;
                            }
                        case -1:
                            {
                                // スタミナゼロダイアログをスキップする。
                                FiveRocksUnity.PlacementManager.Show("NotEnoughStamina", null);
                                break;
                            }
                    }
                });
        });
    }

    public GameObject _recoverStaminaDialog;

    public void RecoverStaminaDialog() {
        // Checks locally that at least 1 emerald is held before sending any request.
        if (!UserData.Instance.HasEmerald(1)) {
            CommonDialog.Instance.Open(
                StringManager.T("System:SHORTTAGE_EMERALD_TITLE"),
                StringManager.T("System:SHORTTAGE_EMERALD", new object[] {1}),
                null, "DEFAULT_CLOSE");
            return;
        }

        var req = new JObject();
        WebApiManager.Instance.Request("shop/restore_stamina", req, result => {
            // Applies the returned stamina and emerald, converts the change time to the local
            // clock the same way Start does, refreshes the labels, and reports -1 emerald to
            // analytics.
            DateTime lastStaminaChangedAt = DateTime.Parse((string) result["last_stamina_changed_at"]);
            user.Stamina = (int) result["stamina"];
            user.LastStaminaChangedAt = DateTime.Now - (UserData.Instance.ServerNow - lastStaminaChangedAt);
            user.UpdateEmerald(result);
            updateStaminaInfo();
            SoundManager.PlaySE("recoveryHp");
            CommonDialog.Instance.Open(
                StringManager.T("System:STAMINA_RECOVERED_TITLE"),
                StringManager.T("System:STAMINA_RECOVERED"),
                null, "DEFAULT_CLOSE");
            FiveRocksUnity.FiveRocks.TrackEvent("emerald", "restore_stamina", "", "", -1);
        });
    }

    public GameObject _staminaRecoveryDialog;
    public void OpenStaminaRecoveryDialog() {
        SoundManager.PlaySE("button_on");
        // At full stamina, a result dialog explains this without a cut-in. Otherwise a
        // confirmation opens, where 0 (yes) restores and any other button shows a placement.
        if (user.StaminaNow >= user.StaminaMax) {
            OpenResultDialog(StringManager.T("System:ALREADY_STAMINA_MAX_TITLE"),
                StringManager.T("System:ALREADY_STAMINA_MAX"), false);
            return;
        }
        CommonDialog.Instance.Open2(
            StringManager.T("System:RESTORE_STAMINA_TITLE"),
            StringManager.T("System:RESTORE_STAMINA"),
            n => {
                if (n == 0)
                {
                    RecoverStaminaDialog();
                }
                else
                {
                    FiveRocksUnity.PlacementManager.Show("RestoreStaminaCanceled", null);
                }
            }, "DEFAULT_YES", "DEFAULT_NO");
    }

    // スタミナが満タンの時
    public GameObject _noStaminaMaxDialog;
    public void OpenNoStaminaMaxDialog() {
        _noStaminaMaxDialog.GetComponent<GeneralDialogManager>().OnOpen();
    }

    public bool now_gacha_play = false;
    public bool now_friend_gacha_play = false;

    public FriendGachaRoomManager friendRoom;

    public HomeBackground homeBackground;
    public GameObject DialogMonsterDetail;

    // ガチャアニメーションを表示する（無料が mode = 0, 課金が mode = 1）
    public void makeGachaPlay(int mode, MonsterFang fang, bool force_gold = false) {
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");
        Vector3 pos_home = new Vector3(0f,0f,0f);
        GameObject prefabAnimation1 = (GameObject)Resources.Load("GachaAnim1Panel");
        // The animation panel is created under _panelRoot, then opened as a modal with blur and a
        // white fade before its mode and fang are set.
        GameObject ObjectAnimation1 = (GameObject)Instantiate(prefabAnimation1, pos_home, Quaternion.identity);
        ObjectAnimation1.transform.parent = _panelRoot.transform;
        ObjectAnimation1.transform.localPosition = pos_home;
        ObjectAnimation1.transform.localScale = new Vector3(1f,1f,1f);

        panelManager.OpenModal(
            ObjectAnimation1, "blur", "fadewhite", true, HillMode.BackButton);
        ObjectAnimation1.SetActive(true);
        ObjectAnimation1.GetComponent<GachaAnimeManager>().SetMode(mode);
        ObjectAnimation1.GetComponent<GachaAnimeManager>().SetFang(fang);
        var animname = string.Empty;
        if (mode > 0) {
            if (fang.Rarity >= 5) {
                if (force_gold) {
                    animname = "NewGachaAnimationPremium2";
                }
                else {
                    if (UnityEngine.Random.Range(0, 100) > 50) {
                        animname = "NewGachaAnimationPremium3";
                    }
                    else {
                        animname = "NewGachaAnimationPremium2";
                    }
                }
            }
            else {
                animname = "NewGachaAnimationPremium1";
            }
        }
        else {
            if (fang.Rarity >= 3) {
                animname = "NewGachaAnimationNormal2";
            }
            else {
                animname = "NewGachaAnimationNormal1";
            }
        }
        animname = "NewGachaAnimationPremium1";
        Animation animGacha = ObjectAnimation1.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>();
        animGacha.Play(animname);

        // The fang detail opens right away but stays hidden until playSEGachaResult shows it. The
        // result sound is scheduled 1 second before the clip ends; for example, a 4.5 second clip
        // fires it at 3.5 seconds.
        gacha_fang_rarity = fang.Rarity;
        DialogFangDetail.Open(fang, 1);
        DialogFangDetail.ParenetContainer.SetActive(false);
        float animLength = ObjectAnimation1.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>().GetClip(animname).length;
        Invoke("playSEGachaResult", animLength-1f);
    }

    void playSEGachaResult() {
        // The sound name uses the integer (rarity + 1) / 2, so rarity 1 or 2 gives gachaRarity1, 3
        // or 4 gives gachaRarity2, and 5 gives gachaRarity3. The detail container appears at the
        // same moment, and now_gacha_play is cleared.
        SoundManager.PlaySE("gachaRarity" + (gacha_fang_rarity +1)/2);
        particleAppear.gameObject.SetActive(true);
        particleAppear.Play();
        DialogFangDetail.ParenetContainer.SetActive(true);
        DialogFangDetail.PlayAnimation();
        now_gacha_play = false;

    }

    private int gacha_fang_rarity;
    public FangDetailManager DialogFangDetail;

    // チケットガチャ演出
    public void makeGachaTicketPlay(MonsterFang fang, Action cb) {
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");
        Vector3 pos_home = Vector3.zero;
        GameObject prefabAnimation1 = (GameObject)Resources.Load("GachaAnim1Panel");
        GameObject ObjectAnimation1 = (GameObject)Instantiate(prefabAnimation1, pos_home, Quaternion.identity);
        ObjectAnimation1.transform.parent = _panelRoot.transform;
        ObjectAnimation1.transform.localPosition = pos_home;
        ObjectAnimation1.transform.localScale = Vector3.one;

        // cb runs when the modal finishes opening, not when the animation ends.
        panelManager.OpenModal(ObjectAnimation1, "blur", "fadewhite", false, HillMode.BackButton).OnComplete(() => {
            if (cb != null) cb();
        });
        ObjectAnimation1.SetActive(true);
        ObjectAnimation1.GetComponent<GachaAnimeManager>().SetMode(0);
        ObjectAnimation1.GetComponent<GachaAnimeManager>().SetFang(fang);
        var animname = string.Empty;
        // Rarity 5 or above plays Premium3, 3 or 4 plays Premium2, and anything lower plays
        // Premium1.
        if (fang.Rarity >= 5) {
            animname = "NewGachaAnimationPremium3";
        }
        else if (fang.Rarity >= 3) {
            animname = "NewGachaAnimationPremium2";
        }
        else {
            animname = "NewGachaAnimationPremium1";
        }
        Animation animGacha = ObjectAnimation1.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>();
        animGacha.Play(animname);

        DialogFangDetail.Open(fang, 1);
        DialogFangDetail.ParenetContainer.SetActive(false);

        // gacha_fang_rarity is set before the Invoke, because playSEGachaResult reads it when it
        // fires.
        gacha_fang_rarity = fang.Rarity;
        float animLength = ObjectAnimation1.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>().GetClip(animname).length;
        Invoke("playSEGachaResult", animLength-1f);
    }

    // 10連ガチャ演出
    public GameObject DialogGacha10Result;

    public void makeGachaPlay10(int mode, List<MonsterFang> fangs, Action cb = null) {
        // now_gacha_play is set again here and is not cleared by this method. cb runs when the
        // modal opens, and NewFangGetResultManager plays the reveal of the whole list.
        now_gacha_play = true;
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");
        var prefab = (GameObject)Resources.Load("Home/NewGacha10Result");
        var instance = (GameObject)Instantiate(prefab);
        instance.transform.parent = _panelRoot.transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        panelManager.OpenModal(instance, "blur", "fadewhite", false, HillMode.BackButton).OnComplete(() => {
            if (cb != null) cb();
        });
        var frManager = instance.GetComponent<NewFangGetResultManager>();
        frManager.PlayAnimation(fangs);
    }

    // プレゼントからの10連ガチャ演出
    public void makeGachaPlayByPresent10( int mode, UserData.PresentCommandResult[] presents) {
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");
        var prefab = (GameObject) Resources.Load("Home/Panel(07_GachaAnimex10)");
        var instance = (GameObject) UnityEngine.Object.Instantiate(prefab);
        instance.transform.parent = _panelRoot.transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        // The animation object destroys itself after 5 seconds, while the results stay on
        // DialogGacha10Result.
        UnityEngine.Object.Destroy(instance, 5);
        instance.GetComponent<GachaAnimeManager>().SetMode(mode);

        float wait = 0.66f;
        int i = 0;

        // e is true when exactly one present was returned; it is passed to every result coroutine
        // as their disp_one argument.
        bool e = presents.Length == 1;
        foreach(var present in presents)
        {
            // Each present gets one light ball, with delays of 0.66, 0.76, 0.86 seconds and so on.
            // Its result sprite is chosen by priority: a stack item, then a fang, then an arm,
            // then gold, emerald or scale. Only a fang passes itself to the light ball.
            if(present.Action.StackItems.Count() > 0)
            {
                var item = present.Action.StackItems[0];
                StartCoroutine(makeResultStackItemSprite(i, e, item, 2f));
                instance.GetComponent<GachaAnimeManager>().SetLightBall(wait, null);
            }
            else if (present.Fangs.Count > 0)
            {
                var fang = present.Fangs[0];
                StartCoroutine(makeResultFangSprite(i, e, fang, 2f));
                instance.GetComponent<GachaAnimeManager>().SetLightBall(wait, fang);
            }
            else if (present.Arms.Count > 0)
            {
                var arm = present.Arms[0];
                StartCoroutine(makeResultArmSprite(i, e, arm, 2f));
                instance.GetComponent<GachaAnimeManager>().SetLightBall(wait, null);
            }
            else
            {
                if (present.Action.Gold > 0)
                {
                    StartCoroutine(makeResultGoldSprite(i, e, present.Action.Gold, 2f));
                }
                else if (present.Action.Emerald > 0)
                {
                    StartCoroutine(makeResultEmeraldSprite(i, e, present.Action.Emerald, 2f));
                }
                else if (present.Action.Scale > 0)
                {
                    StartCoroutine(makeResultScaleSprite(i, e, present.Action.Scale, 2f));
                }
                instance.GetComponent<GachaAnimeManager>().SetLightBall(wait, null);
            }
            i++;
            wait += 0.1f;
        }
        DialogGacha10Result.SetActive(true);

        // The dialog starts opening its results 3 seconds after setup, later than the 2 second
        // sprite coroutines.
        Invoke("startOpenFang", 3f);
    }

    IEnumerator makeResultFangSprite(int make_no, bool disp_one, MonsterFang fang, float wait){
        yield return new WaitForSeconds(wait);
    }

    IEnumerator makeResultArmSprite(int make_no, bool disp_one, Armament arm, float wait){
        yield return new WaitForSeconds(wait);
    }

    IEnumerator makeResultStackItemSprite(int make_no, bool disp_one, Master.PresentCommand.Types.StackItem stackitem, float wait){
        yield return new WaitForSeconds(wait);
        // Places the item in slot make_no. The gold, emerald and scale versions pass a null item
        // with the amount and a sprite name instead.
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItem(
            make_no, disp_one, stackitem, 0, "");
    }

    IEnumerator makeResultGoldSprite(int make_no, bool disp_one, int getgold, float wait){
        yield return new WaitForSeconds(wait);
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItem(
            make_no, disp_one, null, getgold, "mc_item_gold");
    }

    IEnumerator makeResultEmeraldSprite(int make_no, bool disp_one, int getemerald, float wait){
        yield return new WaitForSeconds(wait);
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItem(
            make_no, disp_one, null, getemerald, "mc_item_emerald");
    }

    IEnumerator makeResultScaleSprite(int make_no, bool disp_one, int getscale, float wait){
        yield return new WaitForSeconds(wait);
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItem(
            make_no, disp_one, null, getscale, "mc_item_scale01");
    }

    void startOpenFang() {
        Debug.Log("Start Open Fang is called");
        DialogGacha10Result.GetComponent<FangGetResultManager>().StartOpenFang();
    }

    public GameObject _mergeObj;

    // マージ演出
    public void makeMergePlay(MonsterFang oldFang, MonsterFang newFang, List<MonsterFang> mergedFangs, float success_rate, bool is_limit_break, bool is_skill_success, Action cb) {
        SoundManager.StopBGM();
        Time.timeScale = 0;
        // The merge object is created inactive 16 units above the root origin and stays hidden
        // until startMerge has loaded every monster.
        Vector3 pos_home = new Vector3(0f,16f,0f);
        GameObject prefab = (GameObject)Resources.Load("Home/MergeAnimeBase");
        GameObject mObject = (GameObject)Instantiate(prefab, pos_home, Quaternion.identity);
        mObject.transform.parent = _panelRoot.transform;
        mObject.transform.localPosition = pos_home;
        mObject.transform.localScale = new Vector3(1f,1f,1f);
        mObject.SetActive( false );
        var mpm = mObject.GetComponent<MergePlayManager>();
        mpm.SetCallBack(cb);
        mpm.SetSuccess( success_rate );
        mpm.SetBeforeParam( oldFang );
        mpm.SetAfterParam( newFang );
        mpm.SetLevel(oldFang.Level, oldFang.ExpRate, newFang.Level, newFang.ExpRate, is_skill_success);
        if (_monsterManager.IsChangeJewel) {
            mObject.GetComponent<MergePlayManager>().is_jewel_change = true;
        }
        // The special break animation is flagged only for a limit break whose old fang already has
        // LimitBreakCount 4 or more.
        _monsterManager.IsKyokugenBreakAnime = is_limit_break && (oldFang.LimitBreakCount >= 4);
        _mergeObj = mObject;
        Time.timeScale = 1;
        StartCoroutine(startMerge(oldFang, mergedFangs, success_rate, is_limit_break));
    }

    IEnumerator startMerge(MonsterFang oldFang, List<MonsterFang> mergedFangs, float success_rate, bool is_limit_break){
        // Monsters load one at a time, first the base fang and then each non-null merged fang,
        // waiting while IsLoading is true. Only then are they placed, followed by a 0.2 second
        // wait.
        _mergeObj.GetComponent<MergePlayManager>().LoadMonster(oldFang.EnemyNo);
        while (_mergeObj.GetComponent<MergePlayManager>().IsLoading)
            yield return 0;

        foreach (var fang in mergedFangs) {
            if (fang != null) {
                _mergeObj.GetComponent<MergePlayManager>().LoadMonster(fang.EnemyNo);
                while (_mergeObj.GetComponent<MergePlayManager>().IsLoading)
                    yield return 0;
            }
        }

        _mergeObj.GetComponent<MergePlayManager>().SetMonster(oldFang.EnemyNo, mergedFangs);

        yield return new WaitForSeconds(0.2f);

        _mergeObj.SetActive( true );

        // The clip depends on success_rate: 2.0 or more, 1.5 or more, or lower. A limit break uses
        // Short6, Short5 or Short4 and also plays its sound; a normal merge uses Short3, Short2 or
        // Short1. For example, 1.7 on a normal merge plays Short2.
        if (is_limit_break) {
            Invoke("playSE_limitbreak", 0);
            if (success_rate >= 2.0f) {
                Animation mAnim =
                _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<
                        Animation>();
                mAnim.Play("AnimationMergeBaseShort6");
            }
            else if (success_rate >= 1.5f) {
                Animation mAnim =
                _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<
                        Animation>();
                mAnim.Play("AnimationMergeBaseShort5");
            }
            else {
                Animation mAnim =
                _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<
                        Animation>();
                mAnim.Play("AnimationMergeBaseShort4");
            }
        } else {
            if (success_rate >= 2.0f) {
                Animation mAnim =
                   _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>();
                mAnim.Play("AnimationMergeBaseShort3");
            }
            else if (success_rate >= 1.5f) {
                Animation mAnim =
                   _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>();
                mAnim.Play("AnimationMergeBaseShort2");
            }
            else {
                Animation mAnim =
                    _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>();
                mAnim.Play("AnimationMergeBaseShort1");
            }
        }
    }
    
    void playSE_limitbreak() {
        SoundManager.PlaySE("limitbreak");
    }

    //魔神ガチャと詰める場合に
    public void PlayFangParticle() {
        _particleFangAppear.Play();
    }

    public void PlayGachaParticle() {
        _particleGachaAppear.Play();
    }

    private DateTime lastUpdateStaminaInfoAt;

    public ParticleSystem _particleFangAppear;
    public ParticleSystem _particleGachaAppear;

    public FairyDialogManager fairyDialog;
    public TipsDialogManager tipsDialog;
    public UILabel labelPresent;
    public UISprite spritePresentOpen;
    public HouseManager houseManager;

    public void updateStaminaInfo(bool house_update = true) {
        // スタミナと家系レベルの表示を更新する
        UserData user = UserData.Instance;
        int house_level = user.HouseLevel;
        int curr_stamina = user.StaminaNow;
        int fullmax_stamina = user.StaminaMax;
        int curr_gold = user.Gold;

        labelHouseLv.text = "" + house_level;

        // Exp progress within the current level: with Exp 150, CurExpTotal 100 and NextExpTotal
        // 300, the bar shows 50 / 200 = 0.25.
        float progress = (float)(user.Exp - user.CurExpTotal)/(float)(user.NextExpTotal - user.CurExpTotal);
        homeExpBar.value = progress;

        goldNumber.text = "" + curr_gold;

        // The emerald label shows paid and free emerald combined.
        emeraldNumber.text = (user.PaidEmerald + user.FreeEmerald).ToString();


        if (UserData.Instance.IsReady) {
            var restSec = UserData.Instance.StaminaRestSeconds;
            // The last* caches start at -1, so the first ready call always draws everything; after
            // that, each part changes only when its value differs.
            if (lastStaminaCount != restSec) {
                staminaBar.Max = fullmax_stamina;
                staminaBar.Value = curr_stamina;
                if (restSec > 0) {
                    // The remaining seconds become minutes and zero-padded seconds, so 125 gives
                    // "2" and "05". At zero the text is cleared.
                    staminaBar.StaminaRest.text = StringManager.T("System:AFTER_TIME_MINUTE_SECOND", new[] {
                        (restSec/60).ToString("0"),
                        (restSec%60).ToString("00")
                        });
                }
                else {
                    staminaBar.StaminaRest.text = string.Empty;
                }
                lastStaminaCount = restSec;
            }

            var nCount = UserData.Instance.NewPresent;
            if (lastPresentCount != nCount) {
                if (nCount == 0) {
                    labelPresent.text = "";
                    labelPresent.transform.parent.gameObject.SetActive(false);
                    spritePresentOpen.gameObject.SetActive(false);
                } else if (nCount > 0) {
                    // The badge is capped at MaxNotificationCount, and reaching the cap adds "+":
                    // 150 and 99 both show "99+", and 12 shows "12". The capped value is what gets
                    // cached.
                    nCount = Mathf.Min(MaxNotificationCount, nCount);
                    labelPresent.text = nCount == MaxNotificationCount ? nCount + "+" : "" + nCount;
                    labelPresent.transform.parent.gameObject.SetActive(true);
                    spritePresentOpen.gameObject.SetActive(true);
                }
                lastPresentCount = nCount;
            }

            // The gacha badge counts how many 20-scale draws the Scale affords, floored and capped
            // at 99; for example, 130 scale shows 6. 0 hides the badge.
            var maxCount = Mathf.Min(MaxNotificationCount, Mathf.Max(0, Mathf.FloorToInt(UserData.Instance.Scale / 20f)));
            if (lastGachaCount != maxCount) {
                if (maxCount > 0) {
                    gachaLabel.text = maxCount == MaxNotificationCount ? maxCount + "+" : "" + maxCount;
                    gachaLabel.transform.parent.gameObject.SetActive(true);
                } else {
                    gachaLabel.transform.parent.gameObject.SetActive(false);
                }
                lastGachaCount = maxCount;
            }

            var questCount = user.QuestSummary.Achieved;
            if (lastQuestCount != questCount) {
                if (questCount > 0) {
                    var c = Mathf.Min(MaxNotificationCount, questCount);
                    // At the cap the badge shows "99+"; below it, it shows the raw questCount.
                    missionLabel.GetComponent<UILabel>().text = c == MaxNotificationCount ? c + "+" : "" + questCount;
                    missionLabel.transform.parent.gameObject.SetActive(true);
                    missionSpriteOpen.gameObject.SetActive(true);
                } else {
                    missionLabel.transform.parent.gameObject.SetActive(false);
                    missionSpriteOpen.gameObject.SetActive(false);
                }
                lastQuestCount = questCount;
            }
        }
    }

    /// <summary>
    /// Cap shared by the present, gacha and mission badges. The -1 starting values below differ
    /// from any real count, so the first refresh is never skipped.
    /// </summary>
    const int MaxNotificationCount = 99;
    int lastGachaCount = -1;
    int lastQuestCount = -1;
    int lastPresentCount = -1;
    int lastStaminaCount = -1;

    public void OpenResultDialog(string header, string body, bool need_special = false) {
        labelResultHeader.text = header;
        labelResultBody.text = body;
        panelResultDialog.GetComponent<DialogController>().OpenDialog();
        // NeedSpecialCutin is set after OpenDialog runs.
        panelResultDialog.GetComponent<DialogController>().NeedSpecialCutin = need_special;
    }

    IEnumerator DispLeftMenu(float wait) {
        if (wait > 0f) {
            yield return new WaitForSeconds(wait);
        }
        yield return 0;
    }

    IEnumerator nextSceneDirect() {
        // Switches to the game scene after half a second, without the game/start request that
        // nextScene sends.
        yield return new WaitForSeconds(0.5f);
        MonoImortalSingleton<SceneChanger>.instance.ChangeScene("03_Game").Subscribe();
    }

    public void CheckFangEquipAndGoToGame() {
        SoundManager.PlaySE("button_on");
        bool fangEquip = false;

        panelBeltDialog.GetComponent<PanelBeltDialog>().UpdateFangSet();
        panelBeltDialog.GetComponent<PanelBeltDialog>().UpdateArmsSet();

        // This dungeon id equips a fixed fang list without opening the belt, then calls GotoGame
        // right away without waiting for the fang_info reply.
        if (target_dungeon_id == 90102) {
            MakeEventEquipFang("12004,12005,12006", false);
            GotoGame();
            return;
        }

        int fang_cost = 0;

        // Sums the cost of the non-null equipped fangs. No fang opens dialogNoEquip, and a total
        // above CostMax opens the cost dialog; for example, costs 12 and 15 with an empty slot
        // give 27, which passes when CostMax is 30.
        foreach (var fang in UserData.Instance.EquipFangs) {
            if (fang != null) {
                fangEquip = true;
                fang_cost += fang.Cost;
            }
        }

        if (fangEquip) {
            if (UserData.Instance.CostMax < fang_cost) {
                dialogEquipCostOver.SetActive(true);
            }
            else {
                Configure.Condition("Lobi.Rec", () => {
                });
                GotoGame();
            }
        }
        else {
            dialogNoEquip.SetActive(true);
        }
    }

    public GameObject dialogNoEquip;
    public GameObject dialogEquipCostOver;
    public GameObject DialogAcceptRec;
    public GameObject dialogUseCamera;

    public void SetAcceptRec() {
        PlayerPrefs.SetBool("accept_rec", true);
        PlayerPrefs.Flush();
        SoundManager.PlaySE("button_on");
    }

    public void CheckFangEquipAndGoToGameWithRec() {
        // Until SetAcceptRec has stored accept_rec, this only opens the acceptance dialog.
        // Afterwards the same equipment checks as CheckFangEquipAndGoToGame run inside a
        // Configure.Condition block.
        if (!PlayerPrefs.GetBool("accept_rec", false)) {
            SoundManager.PlaySE("button_on");
            DialogAcceptRec.GetComponent<GeneralDialogManager>().OnOpen();
            return;
        }
        Configure.Condition("Lobi.Rec", () => {
            SoundManager.PlaySE("button_on");
            bool fangEquip = false;

            panelBeltDialog.GetComponent<PanelBeltDialog>().UpdateFangSet();
            panelBeltDialog.GetComponent<PanelBeltDialog>().UpdateArmsSet();

            int fang_cost = 0;

            foreach (var fang in UserData.Instance.EquipFangs) {
                if (fang != null) {
                    fangEquip = true;
                    fang_cost += fang.Cost;
                }
            }

            if (fangEquip) {
                if (UserData.Instance.CostMax < fang_cost) {
                    dialogEquipCostOver.SetActive(true);
                }
                else {
                    GotoGame();
                }
            }
            else {
                dialogNoEquip.SetActive(true);
            }
        });
    }

    public void CheckFangEquipAndGoToGameWithRecWithCamera() {
        Configure.Condition("Lobi.Rec", () => {
            SoundManager.PlaySE("button_on");
            GotoGame();
        });
    }
    public void CheckFangEquipAndGoToGameWithRecWithNoCamera() {
        Configure.Condition("Lobi.Rec", () => {
            SoundManager.PlaySE("button_on");
            GotoGame();
        });
    }

    public void CheckFangEquipAndGoToGameWithRecNoMic() {
        // Same flow as CheckFangEquipAndGoToGameWithRec, except no button sound plays before the
        // acceptance dialog.
        if (!PlayerPrefs.GetBool("accept_rec", false)) {
            DialogAcceptRec.GetComponent<GeneralDialogManager>().OnOpen();
            return;
        }
        Configure.Condition("Lobi.Rec", () => {
            SoundManager.PlaySE("button_on");
            bool fangEquip = false;

            panelBeltDialog.GetComponent<PanelBeltDialog>().UpdateFangSet();
            panelBeltDialog.GetComponent<PanelBeltDialog>().UpdateArmsSet();

            int fang_cost = 0;

            foreach (var fang in UserData.Instance.EquipFangs) {
                if (fang != null) {
                    fangEquip = true;
                    fang_cost += fang.Cost;
                }
            }

            if (fangEquip) {
                if (UserData.Instance.CostMax < fang_cost) {
                    dialogEquipCostOver.SetActive(true);
                }
                else {
                    GotoGame();
                }
            }
            else {
                dialogNoEquip.SetActive(true);
            }
        });
    }

    public void OnBackButton() {
        SoundManager.PlaySE("cancel");
        // Only the first open item in this order is closed: the fang detail, then the story list,
        // then the emerald shop submenu, then the belt dialog.
        if (_monsterManager._detailManager.gameObject.activeInHierarchy) {
            _monsterManager._detailManager.CloseWindow();
        } else if (MonoSingleton<StoryManager>.instance.objectStroyList.activeInHierarchy) {
            MonoSingleton<StoryManager>.instance.CloseStoryList();
        } else if (panelShop.activeSelf && _shopManager.is_emerald_open) {
            _shopManager.SetTopMenuMode();
        } else if (panelBeltDialog.activeSelf) {
            panelBeltDialog.GetComponent<PanelBeltDialog>().ClosePanel(false);
        }
    }

    public GameObject buttonBack;

    public bool IsButtonBack = false;

    public void SetBackButton(bool is_active) {
        // Only stores the flag; this method does not change the button object itself.
        IsButtonBack = is_active;
    }

    public void SetActiveAnchorUI(bool is_active) {
        anchorUITop.SetActive(is_active);
        anchorUIBottom.SetActive(is_active);
    }

    public void OpenWebView(string url = "", string title = null, string fairy = null) {
        if (title == null) {
            title = StringManager.T("System:PORTAL_INFORMATION");
        }

        if (webView == null) {
            Debug.LogError("<color=red><b>webView is NULL (check hierarchy and Inspector!)</b></color>");
            return;
        }

        // A URL starting with the app's own 13-character scheme prefix is not loaded; the rest of
        // it goes to OpenUrl.
        if (url.StartsWith("dragonfang://")) {
            OpenUrl(url.Substring(13));
            return;
        }

        // Nothing happens while the info panel is already open, so a second call does not replace
        // the page being shown.
        if (!panelInfoWeb.activeSelf) {
            var dfttl = Util.FindName(panelInfoWeb, "Label(Info)");
            if (dfttl != null) {
                var lbl = dfttl.GetComponent<UILabel>();
                if (lbl != null) {
                    lbl.text = title;
                }
            }
            panelInfoWeb.SetActive(true);

            webView.ResetObject();
            webView.enabled = true;
            webView.SetMarginPosition(20, 80);
            // An empty URL loads the portal root. A URL containing "api." that IsBackendUrl
            // accepts is loaded unchanged. Anything else is made absolute against the portal base
            // if it does not start with "http", then rewritten.
            if (string.IsNullOrEmpty(url)) {
                webView.Load(Configure.Get("Url.WebPortal") + "/");
            } else if (url.Contains("api.") && IsBackendUrl(url)) {
                webView.Load(url);
            } else {
                if (!url.StartsWith("http")) {
                    url = Configure.Get("Url.WebPortal") + url;
                }
                Uri fullUri;
                if (Uri.TryCreate(url, UriKind.Absolute, out fullUri)) {
                    var basePortalUrl = new Uri(Configure.Get("Url.WebPortal"));
                    var u = new UriBuilder(fullUri);
                    // The rewrite forces https, the portal host and the default port, so an
                    // absolute URL to another host opens its path on the portal host instead.
                    u.Scheme = Uri.UriSchemeHttps;
                    u.Host = basePortalUrl.Host; // use web_portal host
                    u.Port = -1;
                    //query add lang=ja or en
                    var q = u.Query;
                    q = q.Replace("?", "");
                    if (!string.IsNullOrEmpty(q)) {
                        q += "&";
                    }
                    // Appends lang to the existing query; for example, "?p=2" becomes
                    // "p=2&lang=en". Only the Japanese UI language sends "ja".
                    q += "lang=" +
                         (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese" ? "ja" : "en");
                    u.Query = q;
                    url = u.Uri.ToString();
                } else {
                    // A URL that cannot be parsed is loaded as it is, after this warning.
                    Debug.LogWarning("OpenWebView, Dont understand this URL format : " + url);
                }
                webView.Load(url);
            }
            webView.Show();
            fairyManager.ClearText();
            if (!string.IsNullOrEmpty(fairy))
                fairyManager.SetText(fairy);
            fairyManager.Switch(FairyPosition.Front, false);
        }
    }

    private static bool IsBackendUrl(string url) {
        Uri target, backend;
        // Accepts the URL only when its scheme, port and host (host compared without case) match
        // the backend root built by WebApiManager; the path is ignored. Any URL that fails to
        // parse gives false.
        if (!Uri.TryCreate(url, UriKind.Absolute, out target)) return false;
        if (!Uri.TryCreate(WebApiManager.BuildBackendUrl("/", null), UriKind.Absolute, out backend)) return false;
        return target.Scheme == backend.Scheme && target.Port == backend.Port
            && string.Equals(target.Host, backend.Host, StringComparison.OrdinalIgnoreCase);
    }

    public void CloseWebView() {
        if (panelInfoWeb.activeSelf) {
            // If HideOrBack returns false, the panel stays open and nothing else runs.
            if (!webView.HideOrBack()) return;
            // A user refresh is forced only when is_view_info is false, meaning the page was not
            // opened by HomeSequence's news step.
            if (!PlayerPrefs.GetBool("is_view_info")) {
                UpdateUserAllForce();
            }
            
            SoundManager.PlaySE("cancel");
            panelInfoWeb.SetActive(false);
            webView.Hide();
            webView.enabled = false;
            fairyManager.Back();
        }
    }

    public void CheckLoginBonusNow() {
        // force makes HomeSequence run its login bonus and news block even when is_view_info is
        // false; tutorial users still skip it.
        StartCoroutine(HomeSequence(true));
    }

    int dungeonSelectId;

    public void CloseWebViewAndOpenDungeonSelect(string pm) {
        if (!string.IsNullOrEmpty(pm)) {
            // pm is parsed with int.Parse, so a non-numeric value throws. The coroutine yields one
            // frame before closing the web view and opening the area and dungeon selection.
            dungeonSelectId = int.Parse(pm);
            StartCoroutine("CloseWebViewAndOpenDungeonSelectLater");
        }
    }

    IEnumerator CloseWebViewAndOpenDungeonSelectLater() {
        yield return 0;
        CloseWebView();
        OpenAreaSelect();
        OpenDungeonSelect(dungeonSelectId);
    }

    public void CloseWebViewAndOpenEventSelect() {
        StartCoroutine("CloseWebViewAndOpenEventSelectLater");
    }

    IEnumerator CloseWebViewAndOpenEventSelectLater() {
        yield return 0;

        CloseWebView();
        OpenAreaSelect();
        OpenEventSelect();
    }
    // プレゼントページへ
    bool is_open_present_1st = false;
    public void OpenPresentBox() {
        // Shares the 60 second throttle with updateUserAll. Inside the window, the list opens at
        // once; otherwise user/update_all runs first, sending only latest_present_id, and the list
        // opens in its reply.
        if (lastCheckStartTime + lastCheckDurationTime > Time.realtimeSinceStartup) {
            panelManager.OpenUrl("PresentBoxList", string.Empty, "top", HillMode.Home);
            is_open_present_1st = true;
            return;
        }
        lastCheckStartTime = Time.realtimeSinceStartup;
        var req = new JObject();
        if (user.Presents.Count > 0) {
            req["latest_present_id"] = user.Presents.Last().Id;
        } else {
            req["latest_present_id"] = 0;
        }
        WebApiManager.Instance.Request("user/update_all", req, result => {
            user.Update(result);
            panelManager.OpenUrl("PresentBoxList", string.Empty, "top", HillMode.Home);
            is_open_present_1st = true;
        });
    }

    public void StartCheckSpecialCutin() {
        StartCoroutine(CheckSpecialCutin());
    }

    public bool is_special_cutin_play = false;

    IEnumerator CheckSpecialCutin() {
        // Runs the Hooks.OnSpecialCutin script function as a coroutine and waits for it to finish.
        yield return ScriptMachine.ExecuteThreadWithFunctionName("Hooks.OnSpecialCutin").StartAsCoroutine();
    }

    public void SetAutoEquipDuelFang() {
    }

    public void SetAutoEquipFang() {
        List<MonsterFang> fang = new List<MonsterFang>();

        var user = UserData.Instance;

        fang = CalcAutoChangeFang();

        // The three picks go into slots 0 to 2 of the current equip set, and the set is then
        // copied back into EquipFangs before the API call saves it.
        for (var i = 0; i < 3; i++) {
            user.UpdateEquipFangSet(user.CurrentEquipFangSet, i, fang[i]);
        }
        
        var curr = user.CurrentEquipFangSet;
        for (var i = 0; i < 3; i++)
        {
            UserData.Instance.EquipFangs[i] = UserData.Instance.EquipFangSets[curr][i];
        }
        UserData.Instance.CallSetEquipFangsApi();
    }

    List<MonsterFang> CalcAutoChangeFang() {
        // Tries every combination of up to three fangs and keeps the one with the highest Hp +
        // Attack + Defense whose total cost is at most CostMax.
        var fsize = UserData.Instance.Fangs.Count;
        var list = new List<FangParam>();
        foreach (var fang in UserData.Instance.Fangs) {
            var p = new FangParam();
            p.cost = fang.Cost;
            p.value = fang.Hp + fang.Attack + fang.Defense;
            list.Add(p);
        }
        var z = new FangParam();
        z.cost = 0;
        z.value = 0;
        // Two zero-cost, zero-value entries stand for empty slots; j can reach the first and k the
        // second, so pairs and single fangs are also tried.
        list.Add(z);
        list.Add(z);

        var r = 0;
        var concost = user.CostMax;
        var ti = -1;
        var tj = -1;
        var tk = -1;
        for (int i = 0; i < fsize; i++) {
            for (int j = i + 1; j < fsize + 1; j++) {
                for (int k = j + 1; k < fsize + 2; k++) {
                    if (concost >= list[i].cost + list[j].cost + list[k].cost) {
                        var tmp = list[i].value + list[j].value + list[k].value;
                        // Only a strictly higher total replaces the best, so ties keep the earlier
                        // triple and a total of 0 is never chosen. For example, costs 10, 20, 25
                        // with values 100, 300, 350 and CostMax 40 pick fang 0, fang 2 and an
                        // empty slot, for 450.
                        if (tmp > r) {
                            r = tmp;
                            ti = i;
                            tj = j;
                            tk = k;
                        }
                    }
                }
            }
        }
        var resultList = new List<MonsterFang>();
        if (ti >= 0) {
            resultList.Add(UserData.Instance.Fangs[ti]);
        } else {
            resultList.Add(null);
        }
        // An index pointing at a padding entry, or none at all, becomes null; with no fangs all
        // three results are null.
        if (tj >= 0 && tj < fsize) {
            resultList.Add(UserData.Instance.Fangs[tj]);
        } else {
            resultList.Add(null);
        }
        if (tk >= 0 && tk < fsize) {
            resultList.Add(UserData.Instance.Fangs[tk]);
        } else {
            resultList.Add(null);
        }

        // Sorts by cost in ascending order, with null treated as 10000000, so empty slots end up
        // last.
        resultList.Sort((a, b) => {
            var c = a == null ? 10000000 : a.Cost;
            var d = b == null ? 10000000 : b.Cost;
            return c - d;
        });

        return resultList;
    }

    public void PushHome() {
        if (disableClickHome) {
            return;
        }

        // The NGUI color codes put three colored lines in the dialog: house level, current Exp,
        // and the Exp still needed, NextExpTotal - Exp. For example, Exp 150 with a total of 300
        // shows 150.
        homeLevelDialog.Number.text = string.Format("[880000]{0}\n[000088]{1}\n[008800]{2}", user.HouseLevel, user.Exp, user.NextExpTotal - user.Exp);
        homeLevelDialog.OnOpen();
        FiveRocksUnity.FiveRocks.TrackEvent("button", "home", "", "", 1);
    }

    public void PushEmerald() {
        if (disableClickHome) {
            return;
        }

        var user = UserData.Instance;
        // Paid and free emerald appear on separate colored lines.
        emeraldDialog.Number.text = string.Format("[880000]{0}\n[000088]{1}", user.PaidEmerald, user.FreeEmerald);
        emeraldDialog.OnOpen();
        FiveRocksUnity.FiveRocks.TrackEvent("button", "emerald", "", "", 1);
    }

    public void PushTrophy()
    {
        if (disableClickHome) {
            return;
        }

        trophyDialog.MaxSoul.text = string.Format("{0}", user.Trophy.Helheim.MaxSoul);
        trophyDialog.OnOpen();
    }

    public void OpenLobiChatByButton() {
        DfangUtil.OpenOutgoingLink(_ => {
        });
    }

    public void OpenMissionButton() {
        panelManager.OpenUrl("NewQuest", string.Empty, "top", HillMode.Home);
        FiveRocksUnity.FiveRocks.TrackEvent("button", "mission_home", "", "", 1);
    }

    public void OpenFriendButton() {
        panelManager.OpenUrl("FriendTop", "blur", "background", HillMode.BackButton);
    }

    public void OpenTips() {
        fairyManager.OpenTipsRandom();
    }

    // Lobiを開く
    public void OpenLobiMovieByButton() {
        DfangUtil.OpenOutgoingLink(_ => {
        });
    }

    public GetEmeraldDialogManager dialogGetEmerald;

    public void OpenDraFanWebView() {
        dialogGetEmerald.OnOpen();
    }

    private void SelectPvpDummy() {
        // Debug panel listing the server's PvP dummies. Clicking one writes its id into the
        // PVP.FixDummyId config and closes the panel.
        var debugMenu = DebugPanel.Create("PvP対戦相手選択", GameObject.Find("Camera"));
        debugMenu.HistoryCount = 5;
        MonoAutoSingleton<WebApiManager>.instance.Request("query/pvp_dummy",
            null,
            (res) => {
                foreach (var dummy in res["dummies"]) {
                    debugMenu.AddButton("" + dummy["id"] + ":" + dummy["name"], () => {
                        Configure.Parse("PVP.FixDummyId=" + dummy["id"]);
                        debugMenu.Close();
                    });
                }
            }
        );
    }

    // APIにからはWebView開く
    public void OpenExchangeWebView(int id) {
        var url = "/exchange/list";
        var dic = new Dictionary<string, string>();
        // Uses the area's ExchangeId as the id query on the backend exchange list. OpenWebView
        // loads this URL unchanged only if it contains "api." and IsBackendUrl accepts it;
        // otherwise it is moved onto the portal host.
        dic.Add("id", StageDataManager.Instance.areaDataDict[id].ExchangeId.ToString());
        var page_url = WebApiManager.BuildBackendUrl (url, dic);
        OpenWebView(page_url, StringManager.T("System:PORTAL_EXCHANGE_SHOP"), StringManager.T("Fairy:OPEN_EXCHANGE"));
    }

    // 特別なガチャ
    public void PlayEventGacha(string mode, Action cb) {
        CloseWebView();
        gachaTicketPlay(mode, cb);
    }

    // 特別なガチャ複数
    public void PlayEventGachaMulti(string modeandnum, Action cb) {
        CloseWebView();
        // Expects "code:count" and splits at the first colon, so "EVT:10" draws EVT ten times.
        // Without a colon, IndexOf returns -1 and Substring throws.
        var mode = modeandnum.Substring(0, modeandnum.IndexOf(":"));
        var strnum = modeandnum.Substring(modeandnum.IndexOf(":") + 1);
        var intnum = int.Parse(strnum);
        gachaTicketPlayMulti(mode, intnum, cb);

    }

    public void ParseUrlScheme() {
        // An open info panel is closed without CloseWebView's refresh and sound, is_view_info is
        // cleared, and HomeSequence starts again before the scheme URL is opened.
        if (panelInfoWeb.activeSelf) {
            if (PlayerPrefs.GetBool("is_view_info")) {
                PlayerPrefs.SetBool("is_view_info", false);
                PlayerPrefs.Flush();
            }
            panelInfoWeb.SetActive(false);
            webView.Hide();
            webView.enabled = false;
            fairyManager.Back();

            StartCoroutine(HomeSequence());
        }

        OpenUrl(UrlSchemeManager.Instance.Url);
    }

    public void GotoUrlScheme(string url) {
        // Same as ParseUrlScheme, but the URL comes from the caller and fairyManager.Back is not
        // called.
        if (panelInfoWeb.activeSelf) {
            if (PlayerPrefs.GetBool("is_view_info")) {
                PlayerPrefs.SetBool("is_view_info", false);
                PlayerPrefs.Flush();
            }
            panelInfoWeb.SetActive(false);
            webView.Hide();
            webView.enabled = false;

            StartCoroutine(HomeSequence());
        }

        OpenUrl(url);
    }

    // The handlers that a "/send" link may call.
    static readonly string[] linkMessages = { "GotoSoloDuel", "OpenDraFanWebView", "CloseWebViewAndOpenEventSelect" };

    // 内部メソッド
    public void OpenUrl(string urlStr) {

        // urlStr is resolved against the app's scheme. The switch uses "/" plus the host when the
        // resolved URI has one, otherwise its absolute path, so both forms reach the same case.
        var uri = new Uri(new Uri("dragonfang://"), urlStr);
        var qs = DfangUtil.ParseQueryString(uri.Query);
        var path = string.IsNullOrEmpty(uri.Host) ? uri.AbsolutePath : "/" + uri.Host;

        switch (path) {
            case "/home":
                CloseDialog();
                break;
            case "/dungeon":
                if (qs.ContainsKey("area_id")) {
                    // area_id is parsed with int.Parse, so a non-numeric value throws before the
                    // selection opens.
                    auto_open_area_id = int.Parse(qs["area_id"]);
                }
                OpenAreaSelect();
                break;
            case "/event":
                if (qs.ContainsKey("area_id")) {
                    auto_open_area_id = int.Parse(qs["area_id"]);
                }
                OpenEventSelect();
                break;
            case "/emerald":
                OpenShop();
                break;
            case "/shop":
                OpenItemInShop();
                break;
            case "/gacha":
                OpenGacha();
                break;
            case "/fang":
                OpenMonsterMenu();
                break;
            case "/webview":
                if (qs.ContainsKey("url")) {
                    if (qs.ContainsKey("name")) {
                        // Both the url and name values are URL-unescaped before they are passed to
                        // OpenWebView.
                        OpenWebView(WWW.UnEscapeURL(qs["url"]), WWW.UnEscapeURL(qs["name"]));
                    } else {
                        OpenWebView(WWW.UnEscapeURL(qs["url"]));
                    }
                }
                break;
            case "/send":
                if (qs.ContainsKey("msg") && linkMessages.Contains(qs["msg"])) {
                    gameObject.SendMessage(qs["msg"]);
                }
                break;
            case "/reset":
                WebApiManager.Clear();
                SoundManager.StopBGM();
                UnityEngine.SceneManagement.SceneManager.LoadScene("00_Initialize");
                break;
            case "/script":
                if (qs.ContainsKey("func")) {
                    ScriptMachine.Instance.Execute(qs["func"]);
                }
                break;
            case "/dialog":
                if (qs.ContainsKey("title") && qs.ContainsKey("msg")) {
                    CommonDialog.Instance.Open(WWW.UnEscapeURL(qs["title"]), WWW.UnEscapeURL(qs["msg"]), null, "DEFAULT_CLOSE");
                }
                break;
            case "/tutorial":
                break;
            case "/presentbox":
                OpenPresentBox();
                break;
            default:
                // Any unknown path is passed whole to the panel manager's own URL routing.
                panelManager.OpenUrl(urlStr, string.Empty, "default", HillMode.Home);
                break;
        }
    }

    public void PlayBgm(string bgmName) {
        SoundManager.PlayBGM(bgmName);
        SoundManager.ResetSqueeze();
        // currentBgm remembers the track for ResumeBgm; calling ResumeBgm before any PlayBgm
        // passes an empty name.
        currentBgm = bgmName;
    }

    public void ResumeBgm() {
        SoundManager.PlayBGM(currentBgm);
    }

    string currentBgm = string.Empty;
    
    List<string> currentItems = null;
    public void GetShopPackItems(Action<List<string>> callback, bool useCache=true) {
        // With useCache true and a list already loaded, the callback runs at once. Otherwise
        // shop/item_list is fetched, the cache is replaced, and the callback runs in the reply.
        if (useCache && currentItems != null) {
            callback(currentItems);
            return;
        }
        WebApiManager.instance.Request("shop/item_list", null, result => {
            currentItems = JsonUtil.Deserialize<List<String>>(result["pack_items"]);
            callback(currentItems);
        });
    }

    //詳しくはトロフィーの一覧ページをご覧ください。
    public void OnAchievement() {
        // Does nothing unless the Home.Achievement option is on.
        if (!Configure.GetBool("Home.Achievement")) {
            return;
        }
        SoundManager.PlaySE("button_on");
        string url = WebApiManager.BuildBackendUrl("/info/trophies", null);
        OpenWebView(url, StringManager.T("System:TROPHY_LIST"));
    }

    public void CheckLoginBonusSheet() {
        // Uses loginBonusManager as the lock owner and sets is_disp_login_bonus until the reply
        // arrives. With no bonus, the flag is cleared here; with a bonus, Setup starts and the
        // flag stays true until something clears it, so HomeSequence keeps waiting.
        panelManager.LockScreen(loginBonusManager);
        is_disp_login_bonus = true;
        WebApiManager.instance.Request("user/login_bonus", null, res => {
            panelManager.UnlockScreen(loginBonusManager);
            var bonus = JsonUtil.Deserialize<LoginBonusResult>(res);
            if (bonus.HasBonus) {
                StartCoroutine(loginBonusManager.Setup(bonus.LoginSheets, bonus.Bonuses));
            } else {
                is_disp_login_bonus = false;
            }
        });
    }

    public string GetApplicationRootDataPath() {
        return Application.dataPath;
    }

    public string GetApplicationRootPersistentDataPath() {
        return Application.persistentDataPath;
    }

    public string GetFileHash(string path) {
        string ret = string.Empty;
        try {
            // Returns the file's MD5 as 32 lowercase hex characters. Any exception, such as a
            // missing file or denied access, gives an empty string.
            MD5 md5 = MD5.Create();
            byte[] bs;

            using (FileStream fs = System.IO.File.Open(path, FileMode.Open, FileAccess.Read)) {
                bs = md5.ComputeHash(fs);
            }

            StringBuilder result = new StringBuilder();
            foreach (byte b in bs) {
                result.Append(b.ToString("x2"));
            }  
            ret = result.ToString();
        } catch (Exception) {
        }
        return ret;
    }

    public void OpenEscapeMenu() {
        MonoSingleton<EscapeKeyManager>.Instance.EscapeHomeMenu();
    }

    private enum SCREEN {
        TOP,
        SELECT_DUNGEON_NORMAL,
        SELECT_DIFFICULTY,
        CONFIRM_EQUIP,
    }

    private class FangParam {
        /// <summary>
        /// value is the sum Hp + Attack + Defense that CalcAutoChangeFang maximizes, and cost is
        /// checked against CostMax.
        /// </summary>
        public int value;
        public int cost;
    }
}
