/*
 * Runs the in-game dungeon scene. The Start coroutine loads the chosen dungeon and works out
 * reward and drop rates from the dungeon master data, adjusted by any active event or rate-up. It
 * then prepares the floor, plays the intro and calls mainLoop once per frame for as long as the
 * scene lives. Loading progress goes through progressNumber, whose setter feeds the
 * sceneInitWaiting subject registered with SceneChanger. That subject is completed once setup
 * reaches 100. The class also holds the scene references, per-floor object tables and state flags
 * the game loop works with.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using RogueLib;
using RenriRia;
using RenriRia.CS;
using Newtonsoft.Json;
using FiveRocksUnity;

#pragma warning disable CS0168
#pragma warning disable CS0219

[SLua.CustomLuaClass]
public partial class GameManager : MonoSingleton<GameManager>
{
  /// <summary>
  /// Returns exactly MonoSingleton&lt;GameManager&gt;.instance; no creation or check happens here.
  /// </summary>
  public static GameManager GetInstance()
  {
    return MonoSingleton<GameManager>.instance;
  }

  #region Const Parameters( from DefineData)
  /// <summary>
  /// Size of the drawn map area in tiles. Start passes drawMapHeight to the boss HP gauge's
  /// SetHeight.
  /// </summary>
  private const int drawMapWidth = 9;
  private const int drawMapHeight = 12;
  private const float enemy_base_scale = 1f;
  #endregion

  #region Public member
  public UILabel statusLabel;
  public GameObject _floorMapObject;
  public GameObject _mapRoot;
  public GameObject _floorMapBGObject;
  public MapDarkManager darkMapManager;
  public string[] mapName = new string[6];
  public GameObject _fadeoutObject;
  public GameObject _fadeoutPanel;
  public GameObject _loadingObject;
  public GameObject _effectRoot;
  public GameObject _UIEffectRoot;
  public GameObject _mapEffectRoot;
  public GameObject effectPickup;
  public GameObject effectFadeOut;
  public UIController _uiController;
  public FairyAutoPlayButton fairyAutoButton;
  /// <summary>
  /// Every assignment pushes the value to sceneInitWaiting, even when it is unchanged. Writing the
  /// public _progressNumber field directly skips that notification.
  /// </summary>
  public int progressNumber
  {
    get
    {
      return _progressNumber;
    }
    set
    {
      _progressNumber = value;
      sceneInitWaiting.OnNext(_progressNumber);
    }
  }
  #endregion

  protected float demoWaitStartTime;
  public UILabel stairGuide;

  public UISprite _playerSprite;
  public PlayerDispManager _playerManager;

  #region Protected member

  protected int reserveEffect = 0;
  protected int demoEnemy;
  protected int lastplayer_x;
  protected int lastplayer_y;
  #endregion

  /// <summary> フロア移動状態かどうか </summary>
  public bool isWarp = false;
  /// <summary> 地雷踏みから始まる分割移動か </summary>
  protected bool isLandmine = false;
  /// <summary> 現在いる部屋番号 </summary>
  public int inRoomNo = -1;
  /// <summary> 階段の時は「足をおく」ボタンを押してコメントを聞いたら、それ以降はコメントを出さない </summary>
  private bool isStairDialogFirst = true;
  /// <summary> アイテム入手したとき </summary>
  private bool isDropedItem = false;

  /// <summary>
  /// 敵を見つけて経過した時間
  /// </summary>
  protected float stoppedTime = 0f;

  private float gameStartedTime;

  /// <summary>
  /// Fixed-size tables indexed by number. Start nulls all 1024 _enemyPrefab slots before each run,
  /// and GetEnemyObjectArray bounds-checks reads from enemyObjectArray's 512 slots.
  /// </summary>
  public GameObject[] _enemyPrefab = new GameObject[1024];
  public GameObject[] enemyObjectArray = new GameObject[512];
  public GameObject _itemPrefab;
  protected GameObject[] itemObjectArray = new GameObject[512];
  public GameObject _trapPrefab;
  /// <summary>
  /// Keyed by an int number rather than a fixed array, so only entries that were added take memory.
  /// </summary>
  private Dictionary<int, GameObject> trapObjectArray = new Dictionary<int, GameObject>();
  private GameObject[] markerObjectArray = new GameObject[4];
  public GameObject _effectHelheimPrefab;
  private Dictionary<int, GameObject> effectObjectArray = new Dictionary<int, GameObject>();
  public GameObject _eventPrefab;

  /// <summary>
  /// ミニマップ
  /// </summary>
  public MiniMapManager miniMapManager;

  public MessageLogManager logManager;

  /// <summary> ステータスの数値ラベル </summary>
  public UILabel labelStatus;

  public GameObject _dialogStair;
  public GameObject _dialogGameOver;
  public GameObject _dialogPickupFang;
  public GameObject _dialogFangList;
  public FangDetailManager _fangDetail;
  public GameObject _dialogDespair;
  public UILabel labelMaxHP;
  public UILabel labelAttack;
  public UILabel labelDefense;
  public UILabel labelMaxHP2Adjust;
  public UILabel labelAttackAdjust;
  public UILabel labelDefenseAdjust;
  /// <summary> 総フォニア数 </summary>
  private int totalEnemy;
  /// <summary> フォニアの撃破数 </summary>
  protected int destroyEnemy;

  private Dictionary<int, GameObject> goalObjectArray = new Dictionary<int, GameObject>();

  /// <summary>クリティカル(外部参照用)</summary>
  protected bool isCriticalHit = false;
  public bool isCriticalDamage = false;


  #region キーイベント用

  public bool isMove;
  public ItemMenuManager _itemManager;
  // サーバデータ
  private int ViewMode;
  public LogBuffer logBuffer = new LogBuffer();
  public List<RogueLib.COMMAND.DATA> viewCommandList = new List<RogueLib.COMMAND.DATA>();
  #endregion

  #region メッセージウェイト用
  /// <summary>メッセージウェイト中フラグ</summary>
  protected bool is_message_wait = false;
  /// <summary>メッセージウェイト開始時間</summary>
  protected float messageWaitStartTime = 0.0f;
  /// <summary>メッセージウェイト時間（秒単位）</summary>
  protected float messageWaitDurationTime = 0.0f;
  #endregion

  #region シーン変更用
  /// <summary>ネットワーク通信中フラグ</summary>
  private bool isNetworkFlag = false;
  /// <summary>ネットワークエラーフラグ</summary>
  private bool networkErrorFlag = false;
  /// <summary>死亡フラグ</summary>
  private bool isDeadFlag = false;

  /// <summary>セーブしていたか</summary>
  public bool isNeedLoadData = false;
  #endregion

  public UILabel mainTimerLabel;
  public UILabel labelArrow;
  public UILabel labelItem;
  #region フロア表示用

  /// <summary> フロア数 </summary>
  public int dungeonNo;
  public int stageNo = 1;

  public int currentDungeonId;
  private int maxStageNo = 0;
  protected bool isClear = false; // 踏破したか
  #endregion

  #region 全滅用
  protected bool isAllDestroy = false;
  #endregion

  #region 妖精はじめましてのフラグ
  public bool isFairyStartWait = false;
  #endregion

  protected bool isFloorStartWait = false;

  public GameObject _markerPrefab;
  public GameObject _goldNumber;

  #region 自動移動デモ用変数
  protected float moveDemoStartTime = 0f;
  protected float moveDemoDurationTime = 0f;
  #endregion

  #region 画面演出

  private GETITEMINFORMATION.GetItemCounter getItemCounter;
  public HPGaugeController _hpGaugeController;
  public HPGaugeController _bosshpGaugeController;
  public ShakePanel panelGame;
  private string getFangName = string.Empty;

  /// <summary>デモ（チュートリアル）.</summary>
  public bool isDemo;
  #endregion

  #region エフェクト
  public float MC_WIDTH = 100f;
  public float MC_HEIGHT = 100f;
  public GameEffectCreator m_effectCreator = null;
  #endregion

  #region アクティブスキル
  public GameObject dialogActiveSKill;
  #endregion

  #region 残りターン数
  public UILabel labelRestTurn;
  public GameObject gearRestTurn;
  private int last_rest_turn = 999;
  #endregion

  #region 勲章管理
  public FangMedalManager medalManager;
  #endregion

  #region 準備バックグラウンド
  private bool IsPrepareGame = false;
  private bool IsPrepareGameError = false;
  #endregion

  /// <summary>
  /// Static, so one grid is shared by every instance. Its 42 by 68 shape matches viewFlag and
  /// viewFlag2, and DoNotToLua keeps it out of the Lua binding.
  /// </summary>
  [SLua.DoNotToLua]
  public static GameObject[,] mapObjectArray = new GameObject[42, 68];

  #region シーン切り替え待ち
  /// <summary>
  /// Registered with SceneChanger at the top of Start, receives each progress value and is
  /// completed once setup reaches 100.
  /// </summary>
  private Subject<int> sceneInitWaiting = new Subject<int>();
  #endregion

  #region Progress Number(for internal)
  /// <summary>
  /// Public backing field for progressNumber. Assigning it here bypasses the subject notification.
  /// </summary>
  public int _progressNumber = 0;
  #endregion

  #region Condition
  public bool IsHelHeim = false;
  public bool IsHelHeim2 = false;
  public bool IsLobi = false;
  public bool IsUnity = false;
  public bool IsNoContinue = false;
  public bool IsNormalDungeon = false;
  public GameObject objLobiRec;
  public GameObject buttonLogView;
  public GameObject footonButton;
  #endregion

  #region ダンジョン移動関数用
  private bool isStairUp = false;
  #endregion

  protected bool gameOverFlag = false;

  #region Lua
  public bool waitFromLuaCoroutine = false;
  #endregion

  #region 自動プレイ
  public bool IsRunMainLoopFlag = false;
  public bool IsAutoPlayFlag = false;
  public int autoPlayMode = 0;
  private float autoPlayDurationTime = 0.5f;
  private float autoPlayStartTime = 0f;
  public GameObject objAutoPlayDisp;
  public GameObject objAutoPlayFilter;
  public UIButton buttonAuto;
  public AisleAutoMoveManager buttonAutoMove;
  public GameObject buttonFairyGuide;
  public GameObject buttonFootOn;
  #endregion

  #region エラー表示
  public GameObject errorMessageObject;
  #endregion

  #region マップ移動

  private MOVE_PLAYER_MODE movePlayerMode = MOVE_PLAYER_MODE.NONE;
  #endregion

  public bool IsPVPReady = false;
  public bool IsPVPDemoReady = false;

  #region B.A.N.D.出来る前のコードのため、一旦無効
  public bool IsCancelStatusUpdate = false;
  #endregion

  [Header("Shader Masks")]
  public GameObject MirageMask;
  public GameObject CloudMask;
  private bool isAutoLoaded = false;

  #region 別スレッド操作用（lua実行後にオートプレイでアイテムメニュー開く部分）
  private bool isAutoOpenItemMenu = false;
  #endregion

  public GameObject topUIPanel;
  public GameObject leftUIPanel;

  private Queue<GameObject> mapPool = new Queue<GameObject>();

  /// <summary>
  /// Name sets for map chip textures; a HashSet gives constant-time membership checks by texture
  /// name.
  /// </summary>
  HashSet<string> fireMapTextures = new HashSet<string>()
    {
      "mapchipfire002",
      "mapchipfire003",
      "mapchipevent009",
      "mapchipevent042",
    };

  HashSet<string> treeMapTextures = new HashSet<string>()
    {
        "mapchiptree001",
        "mapchiptree002",
        "mapchipevent002",
        "mapchipevent008",
        "mapchipevent012",
        "mapchipevent014",
        "mapchipevent016",
        "mapchipevent029",
        "mapchipevent030",
        "mapchipevent037",
        "mapchipevent044",
    };

  public bool is_not_clear_autobutton;
  public GameObject storyManager;
  public string IdleExecuteLuaFuctionName = string.Empty;

  protected bool moveFlag;

  protected bool is_gameover;

  public GameObject spriteBag;

  public GameObject particleGetGold;
  public GameObject _effectUIRoot;

  /// <summary>
  /// Per-tile flag grids with the same 42 by 68 shape as mapObjectArray.
  /// </summary>
  bool[,] viewFlag = new bool[42, 68];
  bool[,] viewFlag2 = new bool[42, 68];

  #region リタイアフラグ
  private bool is_retired = false;
  #endregion

  #region 妖精ダイアログ
  public FairyDialogManager fairyDialog;
  #endregion

  #region チュートリアルダイアログ
  public TipsDialogManager tipsDialog;
  #endregion

  #region 財布とお肉の数の表示
  public UILabel labelGold;
  public UILabel labelFang;
  #endregion

  #region 表示したいステータス
  private int now_level;
  private int now_hitpoint;
  private int now_maxhitpoint;
  private int now_gold;
  private int now_fang;
  #endregion

  #region Status
  public StatusManager _statusManager;
  #endregion

  #region マップ画面反映
  private bool isDispMap = false;
  #endregion

  #region テスト用にスキルを決め打ち
  /// <summary>使用するスキルの種類</summary>
  public int useSkillFangNo;

  /// <summary>使用するスキルの属性</summary>
  public string useSkillElement = "NONE";

  /// <summary>
  /// リクエストを送ったのにアクティブスキルが発動しない不具合があったので送信主体を分離
  /// </summary>
  bool isRequest = false;
  #endregion
  #region 吹き出し表示用
  /// <summary>メッセージ表示終了フラグ</summary>
  protected bool is_close_message_window = false;
  /// <summary>メッセージ表示開始時間</summary>
  protected float messageDispStartTime = 0.0f;
  /// <summary>メッセージ表示時間（秒単位）</summary>
  protected float messageDispDurationTime = 0.6f;
  #endregion

  public GameObject DialogShop;
  public UISprite spriteMessageWindow;

  /// <summary>
  /// データチェック用の時間
  /// </summary>
  private float validateEnemyTime;

  #region 自動移動機能
  /// <summary>通過済みの出入口</summary>
  public List<POINT> listGoneDoors = new List<POINT>();
  /// <summary>現在の部屋におりたことがあるか／すべての道を選択したか</summary>
  public List<POINT> listDoneDoors = new List<POINT>();
  private POINT last_door_pos;
  private POINT dest_door_pos;
  /// <summary>選択済みの出入り口</summary>
  public Stack<POINT> listSelectPoint = new Stack<POINT>();
  /// <summary>着手前の候補出入り口</summary>
  public Stack<POINT> listChoicePoint = new Stack<POINT>();
  #endregion

  #region 敵出現に反応
  public bool IsGameAutoPlayConfigEnemy = false;
  #endregion
  #region アイテム獲得に反応
  public bool IsGameAutoPlayConfigItem = false;
  #endregion

  /// <summary>
  /// True only while reserveEffect holds 8; any other value gives false.
  /// </summary>
  public bool IsProcessingMapBookOrTresureBook
  {
    get
    {
      return this.reserveEffect == 8;
    }
  }

  /// <summary>
  /// Scene setup coroutine. It yields between heavy steps so the loading display can update, and
  /// after setup it never returns but becomes the per-frame driver of the game.
  /// </summary>
  private IEnumerator Start()
  {
    // Registered before any progress value is set, so SceneChanger sees every value from 0 through
    // completion.
    MonoImortalSingleton<SceneChanger>.instance.AddSceneChangeWaiting(sceneInitWaiting);

    // Lua updates are halted during setup. The per-frame loop at the end calls the Lua hook only
    // once ScriptMachine reports IsUpdateReady.
    ScriptMachine.Instance.StopUpdate();

    // アンロード
    Resources.UnloadUnusedAssets();

    // State saving stays disabled during setup; SaveData(false) runs only after floor preparation
    // succeeds.
    RogueEngine.Instance.StateSaveDisable();
    // Cleared here so that the auto-load branches later in Start depend only on what preparation
    // sets during this run.
    isAutoLoaded = false;

    progressNumber = 0;
    SoundManager.StopBGM();

    miniMapManager = MiniMapManager.Instance;

    // The values 10, 20 and 25 are set back to back without a yield, yet each one is still pushed
    // to the subject.
    progressNumber = 10;

    progressNumber = 20;
    gameStartedTime = Time.realtimeSinceStartup;

    this.progressNumber = 25;

    // Each LoadAndRefCount subscription adds one to preloadedCount when its asset arrives. The
    // loop below polls once per frame until both names have arrived.
    int preloadedCount = 0;
    string[] preloadPrefabs = new string[] { "BraveCursor", "Enemy" };
    foreach (var name in preloadPrefabs)
    {
      ResourceCache.LoadAndRefCount<GameObject>(name, this.gameObject)
      .Subscribe(obj => preloadedCount++);
    }
    while (preloadedCount < preloadPrefabs.Length) yield return 0;

    IdleExecuteLuaFuctionName = string.Empty;

    #region itemcounter
    // Builds the item counter from the Excel item table before any floor is prepared.
    getItemCounter = new GETITEMINFORMATION.GetItemCounter();
    getItemCounter.Load(ExcelDataManager.Instance.excelItems);
    #endregion

    this.progressNumber = 30;

    this.moveDemoDurationTime = CalcModeDemoDurationTime(false);

    // The dungeon id comes from the saved dungeon_id pref, defaulting to 0. Under the
    // devuser.DebugStage condition it is replaced by a fixed id.
    dungeonNo = RenriRia.CS.PlayerPrefs.GetInt("dungeon_id", 0);

    Configure.Condition("devuser.DebugStage", () =>
    {
      dungeonNo = 100301;
    });

    #region prefabの解放
    for (int no = 0; no < _enemyPrefab.Length; no++)
    {
      _enemyPrefab[no] = null;
    }
    #endregion

    // ゲーム開始時のログはクリアする
    logBuffer.reset(101);

    // The whole game is reset first and then the dungeon, before any stage is loaded.
    RogueEngine.Instance.ResetGame();
    RogueEngine.Instance.ResetDungeon();

    // Every event active at server time (EnabledAt ≤ now ≤ DisabledAt) whose area lists this
    // dungeon overwrites all six rates with its stored value divided by 10. A GoldRate of 15, for
    // example, gives 1.5. When several events match, the last one in the list wins. An AreaId
    // missing from areaDataDict makes the dictionary lookup throw.
    DateTime now = Singleton<UserData>.Instance.ServerNow;
    float eventBurstRate = 1f;
    float eventGoldRate = 1f;
    float eventExpRate = 1f;
    float eventItemRate = 1f;
    float eventArmRate = 1f;
    float eventExStackItemRate = 1f;
    foreach (var ev in Singleton<UserData>.Instance.Event.EventDungeons)
    {
      if (ev.EnabledAt > now || ev.DisabledAt < now) continue;
      var area = StageDataManager.Instance.areaDataDict[ev.AreaId];
      if (area.dungeons.Find(d => d.Id == this.dungeonNo) == null) continue;
      eventBurstRate = ev.BurstRate / 10f;
      eventGoldRate = ev.GoldRate / 10f;
      eventExpRate = ev.ExpRate / 10f;
      eventItemRate = ev.ItemRate / 10f;
      eventArmRate = ev.ArmRate / 10f;
      eventExStackItemRate = ev.ExStackItemRate / 10f;
    }

    // リターンウィザードを使った場合は短時間レートアップ
    if (Singleton<UserData>.Instance.RateUpDisabledAt >= Singleton<UserData>.Instance.ServerNow)
    {
      string rate_up_type = Singleton<UserData>.Instance.RateUpType;
      if (rate_up_type != null)
      {
        switch (rate_up_type)
        {
          case "gold_up": if (eventGoldRate <= 2f) eventGoldRate = 2f; break;
          case "burst_up": if (eventBurstRate <= 2f) eventBurstRate = 2f; break;
          case "exp_up": if (eventExpRate <= 2f) eventExpRate = 2f; break;
          case "item_up": if (eventItemRate <= 2f) eventItemRate = 2f; break;
          case "arm_up": if (eventArmRate <= 2f) eventArmRate = 2f; break;
          case "exstackitem_up": if (eventExStackItemRate <= 2f) eventExStackItemRate = 2f; break;
        }
      }
    }

    // ダンジョンマスタ設定
    this.currentDungeonId = this.dungeonNo;
    PlayerClass playerObject = PlayerManager.Instance.playerClass;
    // Master rates are percentages. A BurstRate of 120 with an event rate of 1.5 gives 120 / 100 *
    // 1.5 = 1.8. StepRate gets no event factor, while the exp, item, arm and extra stack item
    // rates come from the event values alone.
    playerObject.burstRate = StageDataManager.Instance.dungeonDataDict[this.currentDungeonId].BurstRate / 100f * eventBurstRate;
    playerObject.stepRate = StageDataManager.Instance.dungeonDataDict[this.currentDungeonId].StepRate / 100f;
    playerObject.goldRate = StageDataManager.Instance.dungeonDataDict[this.currentDungeonId].GoldRate / 100f * eventGoldRate;
    playerObject.expRate = eventExpRate;
    playerObject.itemRate = eventItemRate;
    playerObject.armRate = eventArmRate;
    playerObject.exStackItemRate = eventExStackItemRate;

    this.progressNumber = 40;

    yield return 0;

    // Input stays off for the whole setup and is switched back on just before the main loop.
    InputManager.Instance.SetActive(false);

    // The dungeon's first stage is the one StageLoad reads to build the enemy and item lists.
    int stageId = RogueEngine.Instance.GetFirstStageId(this.dungeonNo);

    Configure.Condition("GameManager.Log.StageDropFangs", () =>
    {
      Debug.Log("StageDropFangs = " + JsonConvert.SerializeObject(RenriRia.CS.Singleton<GameManagerParam>.Instance.StageDropFangs));
    });

    this.progressNumber = 50;

    yield return 0;

    // ステージデータを読み込んでenemyList,itemListを作る
    RogueEngine.Instance.StageLoad(stageId);
    this.progressNumber = 51;

    yield return 0;

    // StateCheck is consulted unless Game.DisableStateLoad is set. Otherwise isNeedLoadData keeps
    // its prior value, which is false by default.
    if (!Configure.GetBool("Game.DisableStateLoad", false))
    {
      isNeedLoadData = RogueEngine.Instance.StateCheck();
    }

    this.progressNumber = 60;

    yield return 0;

    RogueEngine.Instance.UpdateFrame(false);

    // Analytics read the saved dungeon_id pref again rather than dungeonNo. They send the
    // dungeon's DungeonNo plus one, so DungeonNo 0 is tracked as "1".
    int startDungeonNo = RenriRia.CS.PlayerPrefs.GetInt("dungeon_id", 0);
    var startAreaNo = StageDataManager.Instance.dungeonDataDict[startDungeonNo].area.Id;
    startDungeonNo = StageDataManager.Instance.dungeonDataDict[startDungeonNo].DungeonNo;
    FiveRocks.TrackEvent("dungeon", "start", startAreaNo.ToString(), (startDungeonNo + 1).ToString(), 1);
    FiveRocks.TrackEvent("event", "start" + startAreaNo, null, null, 1);

    {
      // Kind flags are set only when the area exists. With a null area, all five keep their
      // earlier values.
      var area = StageDataManager.Instance.dungeonDataDict[this.dungeonNo].area;
      if (area != null)
      {
        this.IsHelHeim = area.Kind.Contains("HELL");
        this.IsHelHeim2 = area.Kind.Contains("LONG_DUNGEON");
        this.IsLobi = area.Kind.Contains("LOBI");
        this.IsUnity = area.Kind.Contains("UNITY");
        this.IsNormalDungeon = area.Kind.Contains("NORMAL");
      }
    }

    IsNoContinue = StageDataManager.Instance.dungeonDataDict[currentDungeonId].NoContinue;

    this.isStairUp = false;

    // isStairUp becomes true only for the exact string "up"; a null or any other value leaves it
    // false.
    string stair_info = StageDataManager.Instance.dungeonDataDict[currentDungeonId].Stair;
    if (stair_info != null && stair_info == "up")
    {
      this.isStairUp = true;
    }

    this.progressNumber = 70;

    // Nothing in Start clears IsPrepareGame afterwards. The wait below therefore ends only when
    // the floor preparation started next clears it, and that preparation reports failure through
    // IsPrepareGameError.
    this.IsPrepareGame = true;
    this.IsPrepareGameError = false;

    StartCoroutine(floorResetCoroutine1());

    while (this.IsPrepareGame)
    {
      yield return 0;
    }

    // On failure the dialog shows the progress value reached so far, and the coroutine ends. None
    // of the later setup runs, including completion of sceneInitWaiting.
    if (IsPrepareGameError)
    {
      ShowErrorDialog("code:" + this.progressNumber);
      yield break; // コルーチンを抜ける
    }

    // Saved only after preparation has succeeded.
    this.SaveData(false);

    this.progressNumber = 80;

    yield return 0;

    // prepareGame runs before the wait for map chip textures. The ReUpdate call after that wait
    // happens only for auto-loaded runs.
    this.prepareGame();

    // チップデータの更新
    while (!MapChipManager.Instance.IsLoadedTexture)
    {
      yield return 0;
    }

    // isAutoLoaded was cleared at the top of Start, so this branch and the one before the main
    // loop take effect only if preparation set it again.
    if (isAutoLoaded)
    {
      MapChipManager.Instance.ReUpdate();
    }

    DungeonInData.DeleteData();

    this.demoWaitStartTime = Time.time;

    this.progressNumber = 90;

    yield return 0;

    // 魔物使用可能な数だけバッチ発行して設定
    _playerManager.loadFangMonster();
    // Fang monsters are loaded before the player display object is activated.
    _playerManager.gameObject.SetActive(true);

    // Cached here and null-checked before each effect is created below.
    m_effectCreator = GameEffectCreator.instance.GetComponent<GameEffectCreator>();

    yield return new WaitForSeconds(0.5f);

    // Hel Heim runs show burst and monster icons in place of the fang and gold backgrounds. They
    // also zero the gold and exp rates worked out above.
    if (this.IsHelHeim)
    {
      labelFang.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
      labelFang.transform.parent.FindChild("Sprite(Burst)").gameObject.SetActive(true);
      labelGold.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
      labelGold.transform.parent.FindChild("Sprite(Monster)").gameObject.SetActive(true);
      playerObject.goldRate = 0;
      playerObject.expRate = 0;
      PlayerManager.Instance.isHellHeim = true;
    }

    this.UpdateStatusAll();

    this.progressNumber = 100;

    yield return 0;

    // Completing the subject at 100 ends scene-change waiting. The intro effects and the settings
    // refresh below still run after it.
    SetTimeScale(MOVE_PLAYER_MODE.NONE);
    sceneInitWaiting.OnCompleted();

    objLobiRec.SetActive(false);
    {
      MonoSingleton<PlayConfigManager>.Instance.UpdateSpeedSetting(true);
      MonoSingleton<PlayConfigManager>.Instance.UpdateFairyButtonSetting(true);
      MonoSingleton<PlayConfigManager>.Instance.UpdateReverseSetting(true);
      MonoSingleton<PlayConfigManager>.Instance.UpdateAutoPlaySetSetting(true);
      MonoSingleton<PlayConfigManager>.Instance.UpdateAutoPlaySetting(true);
    }

    // The item manager and the config menu are enabled for exactly one frame and then disabled
    // again.
    _itemManager.gameObject.SetActive(true);
    MonoSingleton<PlayConfigManager>.Instance.objMenu.SetActive(true);

    yield return 0;

    MonoSingleton<PlayConfigManager>.Instance.objMenu.SetActive(false);
    _itemManager.gameObject.SetActive(false);

    _bosshpGaugeController.SetHeight(8, drawMapHeight);

    // The dungeon name shown by the floor-start effect stays empty when the dungeon has no area.
    if (m_effectCreator != null)
    {
      string dungeon_name = string.Empty;
      var area = StageDataManager.Instance.dungeonDataDict[dungeonNo].area;
      if (area != null)
      {
        dungeon_name = StageDataManager.Instance.dungeonDataDict[dungeonNo].Description;
      }
      m_effectCreator.CreateEffectOnUIRoot("EffectFloorStart", (GameObject effect) => {
        effect.GetComponent<FloorStartController>().SetDungeonName(dungeon_name);
      });
    }

    // Leaves time for the floor-start effect before the medal status and burst point are
    // refreshed.
    yield return new WaitForSeconds(1.2f);

    MonoSingleton<FangMedalManager>.instance.UpdateStatus();
    MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(true);

    // The persisted is_auto_load flag is cleared and flushed once setup has got this far.
    RenriRia.CS.PlayerPrefs.SetBool("is_auto_load", false);
    RenriRia.CS.PlayerPrefs.Flush();

    // オートロードの場合
    if (this.isAutoLoaded)
    {
      // Restores the brave chain gauge and its attack bonus from the loaded player. The gear lock
      // is hidden when the chain count is zero or less.
      _playerManager.SetCutIn();

      PlayerClass p = PlayerManager.Instance.playerClass;
      MonoSingleton<BraveChainGuage>.instance.Guage = p.braveChainCount;
      MonoSingleton<BraveChainGuage>.instance.AttackBonus = p.braveChainBonus();
      if (p.braveChainCount <= 0)
        MonoSingleton<GameManager>.instance._playerManager.gearLock.SetActive(false);
    }
    else
    {

      if (m_effectCreator != null)
      {
        // Fresh entries get the dungeon-in effect, a fade-in and a one-second message wait instead
        // of the cut-in.
        m_effectCreator.CreateEffectOnEffectRoot("01_EffectDungeonIn");
      }

      _playerManager.SetFadeIn();

      MessageWait(1f);
      this.UpdateBraveCursor();
    }

    this.isAutoLoaded = false;
    this.buttonLogView.SetActive(true);

    buttonAuto.gameObject.SetActive(true);

    // Set only after all intro steps have run, just before the per-frame loop starts.
    this.IsRunMainLoopFlag = true;

    // 自動プレイ開始（起動時に常にONにしていたいケースだけプレイヤーの設定上書きで設定）
    Configure.Condition("Dev", () =>
    {
      // Under the Dev condition, a saved dev_autoplay_mode of 2 forces auto play on and refreshes
      // the auto button, overriding the player's setting.
      int mode = UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode");
      if (mode == 2/*AlwaysOn*/)
      {
        this.IsAutoPlayFlag = true;
        this.updateAutoButton();
      }
    });

    MonoSingleton<PlayConfigManager>.Instance.IsPlaySound = true;
    InputManager.Instance.SetActive(true);

    // Runs until the coroutine is stopped and never exits on its own. Each frame,
    // Hooks.UpdateInGameScene runs first if Lua is ready and defines it, then mainLoop, then the
    // loop yields.
    while (true)
    {
      if (ScriptMachine.Instance.IsUpdateReady)
      {
        if (ScriptMachine.Instance.HasFunction("Hooks.UpdateInGameScene"))
        {
          ScriptMachine.Instance.Execute("Hooks.UpdateInGameScene");
        }
      }

      mainLoop();

      yield return null;
    }
  }

  #region エネミーオブジェクト取得

  /// <summary>
  /// エネミーObjectのGameObject参照を取得
  /// </summary>
  /// <returns>The enemy object array.</returns>
  /// <param name="enemyNo">Enemy no.</param>
  public GameObject GetEnemyObjectArray(int enemyNo)
  {
    // Valid indices run from 0 to Length − 1, that is 0 to 511. An index of -1 or 512 returns null
    // instead of throwing, and so does an empty slot.
    if (0 <= enemyNo && enemyNo < this.enemyObjectArray.Length)
    {
      return this.enemyObjectArray[enemyNo];
    }
    return null;
  }

  #endregion

}
