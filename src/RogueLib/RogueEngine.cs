/*
 * Runs a turn-based dungeon game as a Unity component, with one instance published through a
 * static field in Awake. Each UpdateFrame call moves a phase state machine through player and
 * enemy steps, hands the work to the player, enemy and map managers, and queues presentation
 * commands through RogueLib.COMMAND.Helper. Setup is ordered: ResetGame or StateLoadReset prepare
 * the data, CreateStage loads and builds the stage from stageData, and StartStage or ContinueGame
 * set TURN_START so the loop begins. The phase and the MAINLOOP state are shared by the loop and
 * by the input-facing methods. The remaining methods pass player commands, save operations and
 * inventory queries to the managers.
 */
using SLua;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using RogueDefine;
using RogueLib;
using RogueLib.EFFECT;
using Pellevo.Data;
using RenriRia.Data;
using RenriRia.CS;
using RogueLib.STRUCT;
using PellevoUI;
using DG.Tweening;
using Newtonsoft.Json;

namespace RogueLib
{
	/// <summary>
	/// The SLua attribute exports this class so that Lua scripts can call its public members.
	/// </summary>
	[CustomLuaClass]
	public class RogueEngine : MonoBehaviour
	{

		/// <summary>メインループ状態</summary>
		MAINLOOP mainloopState = MAINLOOP.RUN;

		/// <summary>システムデータ</summary>
		RogueLib.SYSTEM.Data	systemData = new RogueLib.SYSTEM.Data();
		/// <summary>
		/// This field is not created here, so it must be assigned before any State* method runs or
		/// UpdateFrame reaches TURN_START, because both dereference it.
		/// </summary>
		public LoadSaveManager loadsaveManager;

		/// <summary>ゲームフェーズ</summary>
		private PHASE _phase;

		/// <summary>
		/// Awake sets this field and it stays null until then; if several components wake, the last
		/// one to wake is kept.
		/// </summary>
		private static RogueEngine instance = null;

		/// <summary>
		/// Reset clears this flag; nothing else in this class reads or writes it.
		/// </summary>
		public bool IsPlayLuaEventFlag = false;

		/// <summary>マップマネージャー</summary>
		public MapManager mapManager;

		/// <summary>プレイヤーマネージャー</summary>
		public PlayerManager playerManager = new PlayerManager();

		/// <summary>エネミーマネージャー</summary>
		public EnemyManager enemyManager = new EnemyManager();

		/// <summary>移動制限先座標</summary>
		public POINT MoveRestriction = new POINT();

		public static RogueEngine Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// RogueEngineインスタンスの取得
		/// </summary>
		/// <returns></returns>
		public static RogueEngine GetInstance()
		{
			return RogueEngine.instance; 
		}

		/// <summary>生存</summary>
		void Awake()
        {
			// Setting the instance in Awake rather than in Start means other components can
			// already reach it from their own Start methods.
			instance = this;
			systemData.Reset();
		}

		/// <summary>起動</summary>
		void Start()
        {
			// Reset leaves the phase at NONE, so UpdateFrame does nothing until StartStage or
			// ContinueGame sets TURN_START.
			Reset();
			mainloopState = MAINLOOP.RUN;
		}

		/// <summary>システムデータ</summary>
		public RogueLib.SYSTEM.Data	SystemData
		{
			get { return systemData; }
		}

		/// <summary>ステージデータ</summary>
		RogueLib.MAP.STAGE.Data	stageData = new RogueLib.MAP.STAGE.Data();

		/// <summary>ステージ状態取得</summary>
		public RogueLib.MAP.STAGE.Data Stage
		{
			get { return stageData; }
		}

		/// <summary>メインループ状態取得設定</summary>
		public MAINLOOP mainloop 
		{
			get { return mainloopState; }
			set
			{
				// Writes are dropped outside PLAYER_ACTION_DECISION. Pause, Run and PauseFlip
				// write the field directly and bypass this guard.
				if (phase == PHASE.PLAYER_ACTION_DECISION) mainloopState = value;
			}
		}

		/// <summary>
		/// ゲームフェーズ取得設定
		/// </summary>
		public PHASE phase
		{
			set
			{
				this._phase = value;
			}

			get
			{
				return this._phase;
			}
		}

		/// <summary>
		/// Holds the argument of the latest UpdateFrame call; it is written only there.
		/// </summary>
		public bool IsMainLoop { get; private set; }
		/// <summary>フレーム進行</summary>
		public void UpdateFrame(bool mainloop = true)
		{
			// Each call runs the phase chain as consecutive if blocks inside one loop, so several
			// phases can finish in one frame. For example, a frame that starts in PLAYER_ATTACK
			// runs the attack, the counter-attack decision and execution, the move, the trap, the
			// enemy pre-decision and the event step, then returns. Play time is added before the
			// delayed-event check, so it keeps counting during map events.
			IsMainLoop = mainloop;

			// NONE is the idle phase after Reset; nothing runs in it, not even the play-time
			// count.
			if (phase == PHASE.NONE) return;
			if (phase == PHASE.EXITGAME || phase == PHASE.GAMEOVER || phase == PHASE.GAMEOVERING)
            {
				// Clearing the loop state also blocks the mainloop setter from changing it,
				// because the phase is no longer PLAYER_ACTION_DECISION.
				mainloopState = MAINLOOP.NONE;
				return;
			}

			// プレイ時間カウント
			SystemData.playTime += Time.deltaTime;
			// playTime accumulates Time.deltaTime in seconds, and 99*3600 + 59*60 + 59 = 359999,
			// so the cap is the largest value that fits two hour digits.
			if (SystemData.playTime > 359999)	// 99:59:59
			{
				SystemData.playTime = 359999;
			}

			// While the map runs a delayed event, the turn chain is frozen for this frame.
			if (mapManager.ExecDelayEvent) return;

			#region //●ラベル処理
			// The loop exits only through a return. After TURN_END sets TURN_START it wraps round
			// and starts the next turn in the same frame, which normally stops at the player's
			// decision.
			while (true)
			{
				if (phase == PHASE.TURN_START)
				{
					// 次のターンに進めるか確認する
					if (playerManager.isEndOfTurn() && enemyManager.IsEndOfTurn())
					{
						// セーブデータ更新(リザーブ)
						loadsaveManager.SaveBuffer();

						// フロアのターン開始
						mapManager.turnStart();

						// 状態異常による回復処理
						playerManager.turnExecuteStatusRecovery();

						// プレイヤーのターン開始
						playerManager.turnStart(true);

						// エネミーのターン開始
						enemyManager.TurnStart(true);
					}
					else
                    {
						// This branch runs when the player or the enemies still have actions left.
						// The false argument starts the next step without the save buffer, floor
						// start and status recovery, which run only when both sides have finished
						// the turn.
						playerManager.turnStart(false);
						enemyManager.TurnStart(false);
					}

					// This runs on every pass through TURN_START, so the phase-start command and
					// the position check happen before each player decision.
					SendPhaseStart();
					phase = PHASE.PLAYER_ACTION_DECISION;
				}

				if (phase == PHASE.PLAYER_ACTION_DECISION)
				{
					// 開始直後はプレイヤーの向きを更新する
					if (IsBootFirst)
					{
						// StartStage sets IsBootFirst, so the automatic facing runs once, at the
						// first decision after a stage starts.
						Instance.SearchPlayerAutoDirection(true);
						IsBootFirst = false;
					}

					// While paused, no decision is taken and the phase stays the same, so the
					// return below ends the frame.
					if (mainloopState != MAINLOOP.PAUSE)
					{
						// プレイヤーの行動を決定
						playerManager.turnDecision();
					}

					// プレイヤーの行動決定後
					if (phase == PHASE.PLAYER_ACTION_DECISION)
					{
						// If turnDecision has not yet chosen an action, the phase is unchanged and
						// the frame ends here rather than spinning in the loop.
						return;
					}
				}

				// turnAction picks the next phase. The checks below continue from whatever phase
				// it set, unless it went back to deciding or to EVENT_WAIT.
				if (phase == PHASE.PLAYER_ACTION)
				{
					// プレイヤーの行動(アイテム使用／足踏み)
					playerManager.turnAction();
					if (phase == PHASE.PLAYER_ACTION_DECISION)
					{
						// フェイズチェンジ コマンド再生
						return;
					}

					if (phase == PHASE.EVENT_WAIT)
                    {
						Debug.Log("PHASE.EVENT_WAIT ?");
						return;
					}
				}

				// From here to ENEMY_ACTION_DECISION each block sets the next phase
				// unconditionally, so these steps always run together and in this order.
				if (phase == PHASE.PLAYER_ATTACK)
				{
					// プレイヤーの攻撃処理
					playerManager.turnExecuteAttack();

					// 反撃判定へ
					phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
				}

				if (phase == PHASE.ATTACK_ENEMY_ACTION_DECISION)
				{
					// 反撃の抽選
					enemyManager.TurnPlayerAttackDecision();

					// 反撃処理へ
					phase = PHASE.ATTACK_ENEMY_ATTACK;
				}

				if (phase == PHASE.ATTACK_ENEMY_ATTACK)
				{
					// 反撃処理
					enemyManager.TurnCounterAttack();

					phase = PHASE.PLAYER_MOVE;
				}

				if (phase == PHASE.PLAYER_MOVE)
				{
					// プレイヤーの移動処理(体力回復・満腹度など)
					playerManager.turnExecuteMove();

					phase = PHASE.TRAP;
				}

				if (phase == PHASE.TRAP)
				{
					// トラップの処理
					playerManager.turnExecuteTrap();

					// エネミー行動検討へ
					phase = PHASE.ENEMY_ACTION_DECISION;
				}

				if (phase == PHASE.ENEMY_ACTION_DECISION)
				{
					// この時点で実行中のエネミーが居ない場合はコレ

					enemyManager.TurnBeforeDecision();

					// プレイヤーイベント処理へ
					phase = PHASE.EVENT;
				}

				// The frame always ends here, and the next UpdateFrame call continues from
				// whatever phase turnExecuteEvent set.
				if (phase == PHASE.EVENT)
				{
					playerManager.turnExecuteEvent();
					return;
				}

				// The game stays in this phase across frames until turnExecuteEventWait changes
				// the phase.
				if (phase == PHASE.EVENT_WAIT)
				{
					playerManager.turnExecuteEventWait();
					if (phase == PHASE.EVENT_WAIT) return;
				}

				// The enemy calls run as TurnDecision, then TurnExecuteAttack, then
				// TurnExecuteMove, whatever the phase names suggest; keep this order when editing.
				if (phase == PHASE.ENEMY_MOVE) // この時点で実行中のエネミーは居る
				{
					enemyManager.TurnDecision();
					phase = PHASE.ENEMY_MOVE_EXECUTE;
				}

				if (phase == PHASE.ENEMY_MOVE_EXECUTE) // この時点で実行中のエネミーは居る
				{
					enemyManager.TurnExecuteAttack();
					phase = PHASE.ENEMY_ATTACK;
				}

				if (phase == PHASE.ENEMY_ATTACK) // この時点で実行中のエネミーは居る
				{
					enemyManager.TurnExecuteMove();

					phase = PHASE.TURN_END;
				}

				if (phase == PHASE.TURN_END)
				{
					// 次の操作先方向移動を有効にする
					if (!InputManager.Instance.IsEmurateing())
					{
						// Facing is not updated while InputManager reports emulated input;
						// PlayerAutoMoveCancel clears that state.
						SearchPlayerAutoDirection(true);
					}

					playerManager.turnEnd();
					enemyManager.TurnEnd();

					// フェイズを戻す
					phase = PHASE.TURN_START;
				}

				// Only a step above can set this phase. GAMEOVER makes the next UpdateFrame call
				// set the loop state to NONE.
				if (phase == PHASE.PLAYER_ALLDEAD)	// プレイヤー全滅
				{
					phase = PHASE.GAMEOVER;
					return;
				}

			}
			#endregion
		}

		/// <summary>リセット</summary>
		void Reset()
		{
			// Returns the engine to idle and empties the pending command queue. Only the start and
			// clear bits and the continue BGM are cleared from systemData; seed, play time and
			// counts survive. Unity also calls a MonoBehaviour method named Reset in the editor.
			phase = PHASE.NONE;
			systemData.isStartBit = 0;
			systemData.isClearBit = 0;
			systemData.bgmAfterContinue = string.Empty;
			stageData.Reset();
			CommandQueueManager.Instance.ClearCommandQueue();
			IsPlayLuaEventFlag = false;
		}

		/// <summary>ゲーム初期化（システムデータは残す）</summary>
		public void ResetGame()
		{
			// The order matters. Engine state is reset first, then the map and the enemies, then
			// the dummy item number shuffle, then the player. The Lua hook runs after the player
			// reset, so it sees the fresh player, and a RESET command is queued last.
			Reset();

			// マップマネージャ初期化
			mapManager.Reset();

			// エネミーマネージャー初期化
			enemyManager.Reset();

			// ダミーアイテム番号の乱数を設定する
			ExcelDataManager.Instance.ShuffleSetDummyItemNo();

			// プレイヤーを初期化する
			playerManager.Reset();

			// The Lua function Hooks.OnInitPlayer is run through ScriptMachine by its name.
			ScriptMachine.Instance.Execute("Hooks.OnInitPlayer");

			RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.RESET);
		}

		/// <summary>
		/// ダンジョンに潜って開始時の処理
		/// </summary>
		public void ResetDungeon()
        {
			// A zero seed means none is stored, and Environment.TickCount (milliseconds since
			// system start) supplies one. StateLoadReset calls this method after restoring the
			// saved seed, so a nonzero saved seed is kept.
			if (systemData.gameSeed == 0)
            {
				systemData.gameSeed = Environment.TickCount;
			}

			// The drop settings from GameManagerParam are stored as a JSON string in systemData,
			// and StateLoadReset passes in the saved string, so a non-empty restored value is not
			// replaced.
			if (systemData.stageDropFangs == string.Empty)
            {
				systemData.stageDropFangs = JsonConvert.SerializeObject(GameManagerParam.Instance.StageDropFangs);
            }
        }

		/// <summary>コンティニュー</summary>
		public void ContinueGame()
		{
			// Counts the continue, drops the player's and enemies' unfinished actions and the
			// continue command buffer, then restores the player. For the music, a stored
			// bgmAfterContinue wins over the stage's own BgmName. TURN_START then restarts the
			// loop at the start of a turn.
			systemData.ContinueCountUp();

			// プレイヤー、エネミーの実行中の行動をクリアする
			playerManager.ResetDecision();
			enemyManager.ResetDecision();

			RogueLib.COMMAND.Helper.ClearContinueBuffer();

			playerManager.Continue();

			if (systemData.bgmAfterContinue != string.Empty)
            {
				RogueLib.COMMAND.Helper.AddBGMContinue(systemData.bgmAfterContinue);
            }
            else
            {
				RogueLib.COMMAND.Helper.AddBGMContinue(mapManager.StageData.BgmName);
			}


			phase = PHASE.TURN_START;
		}

		/// <summary>ゲーム終了</summary>
		public void ExitGame()
		{
			// The next UpdateFrame call sees EXITGAME and sets the loop state to NONE.
			phase = PHASE.EXITGAME;
		}

		/// <summary>ターン開始データ送信</summary>
		private void SendPhaseStart()
		{
			// Called from UpdateFrame at each turn start, so this system command is queued before
			// every player decision.
			RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.SYSTEM, "S11");

			// 位置異常検知
			if (playerManager.IsCheckMoveReady() == false)
			{
				// The log line joins dungeon, stage, random seed, player position and the floorBit
				// of the player's map cell with tabs, so the failing case can be reproduced from
				// the log.
				StringBuilder sb = new StringBuilder();
				sb.Append("playerPositionError").Append("\t")
					.Append("SendPhaseStart").Append("\t")
					.Append(stageData.dungeonId).Append("\t")
					.Append(stageData.stageId).Append("\t")
					.Append(RogueDataManager.Random.Seed).Append("\t")
					.Append(playerManager.playerClass.position.ToString()).Append("\t")
					.Append(mapManager.mapArray[playerManager.playerClass.position.x, playerManager.playerClass.position.y].floorBit);

				MonoAutoSingleton<WebApiManager>.Instance.SendLog(sb.ToString());

				// ダンジョン再生成へ
				RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.SYSTEM, "S99");
			}


		}


		/// <summary>初期フロアかどうか</summary>
		public bool	IsFirstStage()
		{
			// Compares the current stage with the first stage id that mapManager reports for the
			// current dungeon.
			return (Stage.stageId == GetFirstStageId(Stage.dungeonId));
		}

		/// <summary>
		/// ダンジョンの最初ステージIDを返す
		/// </summary>
		/// <param name="dungeonId">ダンジョンID</param>
		/// <returns></returns>
		public int GetFirstStageId(int dungeonId)
		{
			return mapManager.GetFirstStageId(dungeonId);
		}

		/// <summary>ダンジョンIDを返す</summary>
		/// <param name="dungeonId">ダンジョンID</param>
		/// <returns></returns>
		public int GetNextDungeonId(int dungeonId)
		{
			return mapManager.GetNextDungeonId(dungeonId);
		}

		/// <summary>ダンジョンのステージ数を返す</summary>
		/// <param name="dungeonId">ダンジョンID</param>
		/// <returns></returns>
		public int GetStageCount(int dungeonId)
		{
			return mapManager.GetStageCount(dungeonId);
		}

		/// <summary>
		/// ステージ状態取得他設定
		/// </summary>
		/// <param name="stageId">ステージID</param>
		/// <returns></returns>
		public bool StageLoad(int stageId)
		{
			// The ids are zeroed first, so a rejected or failed load leaves dungeon 0 and stage 0
			// instead of the previous stage. Stage 0 is refused before any lookup is made.
			stageData.dungeonId = 0;
			stageData.stageId = 0;

			if (stageId == 0) return false;
			if (!mapManager.LoadExcelStage(stageId))
			{
				string errMsg = "not found StageData" + "\t" + "StageLoad" + "\t" + stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog(errMsg);
				if (Debug.isDebugBuild)
				{
					Debug.LogWarning(errMsg);
				}
				return false;
			}

			stageData.dungeonId = mapManager.StageData.DungeonId;
			stageData.stageId = mapManager.LoadedStageId;
			stageData.seed = 0;
			stageData.randomCounter = 0;
			// After a successful load the ids come from mapManager's loaded data, while seed and
			// randomCounter are cleared to 0.
			return true;
		}

		/// <summary>ステージの乱数シード値を返す</summary>
		/// <param name="stageId">ステージID</param>
		/// <param name="seed">シード値指定(Config用)</param>
		/// <returns></returns>
		public int GetStageSeed(int stageId, int seed = 0)
		{
			// A nonzero seed argument is returned without loading the stage. A stage that fails to
			// load gives 0.
			if (seed != 0)
			{
				return seed;
			}

			if (!mapManager.LoadExcelStage(stageId))
			{
				string errMsg = "not found StageData" + "\t" + "GetStageSeed" + "\t" + stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog(errMsg);
				if (Debug.isDebugBuild)
				{
					Debug.LogWarning(errMsg);
				}
				return 0;
			}

			// Seeds is a comma list, and UnityEngine.Random.Range with an int maximum excludes
			// that maximum, so each entry can be picked. For example, "12,34,56" gives 12, 34 or
			// 56. int.Parse throws if an entry is not an integer. Without a list,
			// RogueLib.Random.Utility supplies a new seed.
			if (mapManager.StageData.Seeds != string.Empty)
			{
				string[] arr = mapManager.StageData.Seeds.Split(',');
				return int.Parse(arr[UnityEngine.Random.Range(0, arr.Length)]);
			}

			return RogueLib.Random.Utility.NewSeed;
		}

		/// <summary>ステージのタイトルを返す</summary>
		public string GetStageTitle()
		{
			return mapManager.StageData.StageTitle;
		}

		/// <summary>
		/// フロア番号を返す
		/// </summary>
		/// <returns></returns>
		public int GetFloorNo()
        {
			return mapManager.StageData.FloorNo;
		}

		/// <summary>
		/// プレイヤー引き継ぎデータから次ステージを設定する
		/// </summary>
        public void UpdateNextStage()
        {
			// Only the stage id changes; the dungeon id, seed and counter keep their values.
			stageData.stageId = mapManager.NextStageId;
		}

		/// <summary>ステージ状態取得他設定</summary>
		public bool CreateStage(RogueLib.STRUCT.STAGE stage)
		{
			// Reset puts the phase at NONE and clears the command queue, so the loop stays idle
			// until StartStage. The random state is set from the stage seed and counter before
			// mapManager.CreateStage, so building the map draws from that state. Returns false on
			// a missing stage, a failed build or a player who cannot move.
			Reset();

			// 強制ダンジョン
			Configure.Condition("Dev", () => {
				// Under the Dev condition, each configured key that is present overrides the
				// matching field of the passed struct before it is copied into stageData.
				if (Configure.Get("Game.Dungeon.dungeonId") != null)
				{
					stage.dungeonId = Configure.GetInt("Game.Dungeon.dungeonId", 0);
				}
				if (Configure.Get("Game.Dungeon.stageId") != null)
				{
					stage.stageId = Configure.GetInt("Game.Dungeon.stageId", 0);
				}
				if (Configure.Get("Game.Dungeon.seed") != null)
				{
					stage.seed = Configure.GetInt("Game.Dungeon.seed", 0);
				}
			});

			// randCounter from the struct goes into randomCounter; both fields travel together
			// with the seed.
			stageData.dungeonId = stage.dungeonId;
			stageData.stageId = stage.stageId;
			stageData.seed = stage.seed;
			stageData.randomCounter = stage.randCounter;

			// 強制ダンジョンの場合
			Configure.Condition("Dev", () => {
				Debug.Log("DungeonId:" + stageData.dungeonId + " " + "StageId:" + stageData.stageId + " " + "Seed:" + stageData.seed);
			});

			if (!mapManager.LoadExcelStage(stageData.stageId))
			{
				string errMsg = "not found StageData" + "\t" + "CreateStage" + "\t" + stageData.stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog(errMsg);
				if (Debug.isDebugBuild)
				{
					Debug.LogWarning(errMsg);
				}

				return false;
			}

			// 乱数の初期化
			RogueDataManager.Instance.InitializeRandom(stageData.seed, stageData.randomCounter);

			// フロアーマネージャの構築
			if (!mapManager.CreateStage())
			{
				return false;
			}

			// The floor step count restarts for each built stage.
			SystemData.ResetFloorStepCount();

			// できるかぎりお掃除
			System.GC.Collect();

			// If the enemy manager reports that no boss will spawn, the map's event values are
			// told NotSpawnBoss=1.
			if (enemyManager.IsSpawnBoss() == false)
            {
				mapManager.EventCommandSetValue("NotSpawnBoss=1");
            }

			// 位置異常検知
			if (playerManager.IsCheckMoveReady() == false)
			{
				// A player who cannot move fails the build before mapManager.UpdatePlayer is
				// reached.
				return false;
			}

			mapManager.UpdatePlayer();

			return true;
		}

		/// <summary>
		/// Runs the first-turn setup for both sides and starts the music, with a stored continue
		/// track taking priority over the stage BGM. It then queues an empty NONE command and marks
		/// the game as started. IsBootFirst makes the first decision auto-face the player, and
		/// TURN_START starts UpdateFrame.
		/// </summary>
		public void StartStage()
        {
			playerManager.turnFirst();
			enemyManager.TurnFirst();

			// 直前のセーブデータからの開始のみ特別な処理をする
			if (systemData.bgmAfterContinue != string.Empty)
            {
				RogueLib.COMMAND.Helper.AddBGMFade(systemData.bgmAfterContinue);
            }
            else
            {
				RogueLib.COMMAND.Helper.AddBGMFade(mapManager.StageData.BgmName);
			}

			// 空コマンド
			RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.NONE, string.Empty, "{\"0\":\"\"}");

			systemData.isStartBit = 1;

			IsBootFirst = true;

			phase = PHASE.TURN_START;
		}

		/// <summary>
		/// StartStage sets this flag and the first PLAYER_ACTION_DECISION clears it, so the
		/// boot-time auto-facing happens once per StartStage.
		/// </summary>
		private bool IsBootFirst;

		/// <summary>
		/// リザーブデータから開始した時用のメソッド
		/// </summary>
		/// <param name="gameSeed"></param>
		/// <param name="stageDropFangs"></param>
		/// <param name="bgmAfterContinue"></param>
		/// <param name="playGuid"></param>
		/// <param name="playTime"></param>
		/// <param name="continueCount"></param>
		/// <param name="stageStepCount"></param>
		/// <param name="floorStepCount"></param>
		/// <param name="isClear"></param>
		/// <param name="dungeonId"></param>
		/// <param name="stageId"></param>
		/// <param name="stageSeed"></param>
		/// <param name="randCounter"></param>
		/// <param name="isTeleportReadyFlag"></param>
		public void StateLoadReset(int gameSeed, string stageDropFangs, string bgmAfterContinue, string playGuid, float playTime, int continueCount, int stageStepCount, int floorStepCount, bool isClear,
			int dungeonId, int stageId, int stageSeed, int randCounter, bool isTeleportReadyFlag)
		{
			// Reset runs first, so the phase is NONE and the command queue is empty before the
			// saved values are written back.
			Reset();

			systemData.gameSeed = gameSeed;

			systemData.stageDropFangs = stageDropFangs;
			systemData.bgmAfterContinue = bgmAfterContinue;

			// A null or empty saved id keeps the playGuid that is already in systemData.
			if (playGuid != null && playGuid != string.Empty)
				systemData.playGuid = playGuid;
			
			systemData.playTime = playTime;
			systemData.continueCount = continueCount;
			systemData.stageStepCount = stageStepCount;
			systemData.floorStepCount = floorStepCount;

			systemData.isClear = isClear;

			// ResetDungeon fills gameSeed or stageDropFangs only where the restored values are 0
			// or empty.
			ResetDungeon();

			// ステージ状態設定
			stageData.dungeonId = dungeonId;
			stageData.stageId = stageId;
			stageData.seed = stageSeed;
			stageData.randomCounter = randCounter;
			stageData.isTeleportReadyFlag = isTeleportReadyFlag;

			// The random state is initialised from the restored seed and counter, in the same way
			// CreateStage does it.
			RogueDataManager.Instance.InitializeRandom(stageData.seed, stageData.randomCounter);
		}




		/// <summary>ポーズ切り替え</summary>
		public void PauseFlip()
		{
			// Toggles only between RUN and PAUSE, and NONE stays NONE. Unlike the mainloop setter,
			// this method and Pause and Run work in any phase.
			if (mainloopState == MAINLOOP.RUN)			mainloopState = MAINLOOP.PAUSE;
			else if (mainloopState == MAINLOOP.PAUSE)	mainloopState = MAINLOOP.RUN;
		}

		/// <summary>ポーズ</summary>
		public void Pause()
        {
			mainloopState = MAINLOOP.PAUSE;
		}

		/// <summary>実行する</summary>
		public void Run()
		{
			mainloopState = MAINLOOP.RUN;
		}

		/// <summary>イベント待ちを解除する</summary>
		public void RemoveEventWait()
		{
			playerManager.removeEventWait();
		}

		/// <summary>入力待ちをリセットする</summary>
		public void ResetInputWait()
		{
			playerManager.SetResetInputWait();
		}

		/// <summary>アイテムスウィング</summary>
		public void ItemSwing(int itemNo)
		{
			playerManager.setItemSwing(itemNo);
		}

		/// <summary>アイテムシュート</summary>
		public void ItemShot(int itemNo)
		{
			playerManager.setItemShot(itemNo);
		}

		/// <summary>足元アイテム拾い</summary>
		public void ItemPickUp()
		{
			playerManager.setItemPickUp();
		}


		/// <summary>インベントリアイテム使う</summary>
		public void ItemUse(int itemNo)
		{
			playerManager.setItemUse(itemNo);
		}
		/// <summary>インベントリアイテム置く</summary>
		public void ItemDrop(int itemNo)
		{
			playerManager.setItemDrop(itemNo);
		}

		/// <summary>インベントリアイテム投げる</summary>
		public void ItemThrow(int itemNo)
		{
			playerManager.setItemThrow(itemNo);
		}
		/// <summary>足元アイテム使う</summary>
		public void FloorItemUse()
		{
			playerManager.setFloorItemUse();
		}
		/// <summary>足元アイテム投げる</summary>
		public void FloorItemThrow()
		{
			playerManager.setFloorItemThrow();
		}
		/// <summary>足元アイテム拾って入れ替え</summary>
		public void FloorItemPickupAndPutDownBagItem(int itemNo)
		{
			playerManager.setFloorItemPickupAndPutDownBagItem(itemNo);
		}
		/// <summary>インベントリアイテムを束に入れる</summary>
		public void ItemPlayerFolderItem(int targetItemNo, int folderItemNo)
		{
			playerManager.setPlayerFolderItem(targetItemNo, folderItemNo);
		}
		/// <summary>足元アイテムを束に入れる</summary>
		public void FloorItemPlayerFolderItem(int folderItemNo)
		{
			playerManager.setFloorItemPlayerFolderItem(folderItemNo);
		}
		/// <summary>アイテム追加</summary>
		public void ItemAdd(string itemCode)
		{
			playerManager.setItemAdd(itemCode);
		}

		/// <summary>おもに調合成功時のサウンドを抑止する</summary>
		public void MoveItemForSilent(int targetItemNo, int folderItemNo)
		{
			playerManager.setPlayerFolderItemForSilent(targetItemNo, folderItemNo);
		}

		/// <summary>プレイヤーの方向を指定する</summary>
		public void PlayerDirection(DIRECTION direction, bool turnFlag)
		{
			playerManager.setPlayerDirection(direction, turnFlag);
		}

		/// <summary>プレイヤーの向く方向を更新する</summary>
		public DIRECTION SearchPlayerAutoDirection(bool autoFlag)
		{
			return playerManager.searchDirection(autoFlag);
		}


		/// <summary>プレイヤーの自動移動 - 近い座標の方向へ進む</summary>
		public void PlayerAutoNearMove(int x, int y)
		{
			// Any running emulated input is cancelled first. If the target is a goal cell, the
			// game is saved before the path is planned.
			PlayerAutoMoveCancel();

			if (MapManager.Instance.IsGoalCommand(new POINT(x, y)))
            {
				StateSave();
			}

			// An empty or null path queues nothing. The points are flattened into the payload, so
			// the path (1,2),(1,3),(2,3) gives {"count":3,"data":"1,2,1,3,2,3"}.
			List<POINT> movePoints = playerManager.setAutoNearMove(x, y);
			if (movePoints == null || movePoints.Count == 0) return;

			RogueLib.COMMAND.DATA pathData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S07");
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("{\"count\":").Append(movePoints.Count).Append(",\"data\":\"");
			if (movePoints.Count > 0) sb.Append(movePoints[0].x).Append(",").Append(movePoints[0].y);
			for (int i = 1; i < movePoints.Count; i++) sb.Append(",").Append(movePoints[i].x).Append(",").Append(movePoints[i].y);
			sb.Append("\"}");
			pathData.dataYml = sb.ToString();
			RogueLib.COMMAND.Helper.Add(pathData);
		}

		/// <summary>プレイヤーの自動移動 - 遠い座標へ進む</summary>
		public void PlayerAutoFarMove(int x, int y, bool is_goal_save = true)
		{
			// Works like PlayerAutoNearMove, except that the path comes from setAutoFarMove and
			// is_goal_save can turn off the save at a goal.
			PlayerAutoMoveCancel();

			if (is_goal_save && MapManager.Instance.IsGoalCommand(new POINT(x, y)))
			{
				StateSave();
			}

			List<POINT> movePoints = playerManager.setAutoFarMove(x, y);
			if (movePoints == null || movePoints.Count == 0) return;

			RogueLib.COMMAND.DATA pathData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S07");
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("{\"count\":").Append(movePoints.Count).Append(",\"data\":\"");
			if (movePoints.Count > 0) sb.Append(movePoints[0].x).Append(",").Append(movePoints[0].y);
			for (int i = 1; i < movePoints.Count; i++) sb.Append(",").Append(movePoints[i].x).Append(",").Append(movePoints[i].y);
			sb.Append("\"}");
			pathData.dataYml = sb.ToString();
			RogueLib.COMMAND.Helper.Add(pathData);
		}

		/// <summary>プレイヤーの自動移動 - 自分座標を甲とした相対位置へ移動する</summary>
		public void PlayerAutoMoveRelative(int diffX, int diffY)
		{
			// A zero offset does nothing.
			if (diffX == 0 && diffY == 0) return;

			// A zero MoveRestriction means no restriction. Otherwise only the target equal to that
			// cell is accepted, and the check runs before the cancel below, so a refused move
			// leaves any current auto-move running. For example, with the player at (5,5) and an
			// offset of (1,0), the target is (6,5); a restriction of (6,5) allows the move and
			// (5,6) refuses it.
			if (!MoveRestriction.IsZero)
            {
				POINT moveTarget = new POINT(diffX + playerManager.playerClass.position.x, diffY + playerManager.playerClass.position.y);
				if (!MoveRestriction.Equals(moveTarget))
				{
					return;
				}
			}

			PlayerAutoMoveCancel();

			int moveX = diffX + playerManager.playerClass.position.x;
			int moveY = diffY + playerManager.playerClass.position.y;

			if (MapManager.Instance.IsGoalCommand(new POINT(moveX, moveY)))
			{
				StateSave();
			}

			List<POINT> movePoints = playerManager.setAutoNearMove(moveX, moveY);
			if (movePoints == null || movePoints.Count == 0) return;

			RogueLib.COMMAND.DATA pathData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S07");
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Unlike the absolute moves, this payload carries "auto":1, and the command also
			// records the player's starting position in fromPosition.
			sb.Append("{\"count\":").Append(movePoints.Count).Append(",\"auto\":1").Append(",\"data\":\"");
			if (movePoints.Count > 0) sb.Append(movePoints[0].x).Append(",").Append(movePoints[0].y);
			for (int i = 1; i < movePoints.Count; i++) sb.Append(",").Append(movePoints[i].x).Append(",").Append(movePoints[i].y);
			sb.Append("\"}");
			pathData.dataYml = sb.ToString();
			pathData.fromPosition = new POINT(PlayerManager.Instance.playerClass.position);
			RogueLib.COMMAND.Helper.Add(pathData);
		}

		/// <summary>
		/// Takes a ready-made path. There is no goal save and no MoveRestriction check, and the
		/// payload is marked "auto":9.
		/// </summary>
		public void PlayerAutoMove(List<POINT> path)
		{
			PlayerAutoMoveCancel();

			List<POINT> movePoints = playerManager.setAutoMove(path);
			if (movePoints == null || movePoints.Count == 0) return;

			RogueLib.COMMAND.DATA pathData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S07");
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("{\"count\":").Append(movePoints.Count).Append(",\"auto\":9").Append(",\"data\":\"");
			if (movePoints.Count > 0) sb.Append(movePoints[0].x).Append(",").Append(movePoints[0].y);
			for (int i = 1; i < movePoints.Count; i++) sb.Append(",").Append(movePoints[i].x).Append(",").Append(movePoints[i].y);
			sb.Append("\"}");
			pathData.dataYml = sb.ToString();
			RogueLib.COMMAND.Helper.Add(pathData);
		}


		/// <summary>プレイヤーの自動攻撃 - 指定した方向へ攻撃を繰り返す</summary>
		public void PlayerAutoAttack(DIRECTION direction)
		{
			// Under a restriction, the attack is allowed only when the player's position plus the
			// 8-way step for direction equals the restricted cell.
			if (!MoveRestriction.IsZero)
			{
				POINT moveTarget = new POINT(playerManager.playerClass.position);
				moveTarget.AddDirectionVec8(DirectionHelper.ConvDirectionToIndex(direction));
				if (!MoveRestriction.Equals(moveTarget))
				{
					return;
				}
			}

			playerManager.setAutoAttack(direction);
		}

		/// <summary>プレイヤーの自動移動キャンセル</summary>
		public void PlayerAutoMoveCancel()
		{
			// Clearing InputManager's emulated input stops any auto-move or auto-attack that the
			// PlayerAuto methods started.
			InputManager.Instance.ClearEmurate();
		}

		/// <summary>プレイヤーの自動移動ができるか調べる</summary>
		public bool PlayerReadyAutoMove(int diffX, int diffY)
		{
			// Checks the offset from the player's current position, not from an absolute target.
			return playerManager.checkReadyAutoMove(playerManager.playerClass.position, diffX, diffY);
		}

		/// <summary>自機の方向を単純に設定する</summary>
		public void SetPlayerDirection(DIRECTION direction)
		{
			playerManager.playerClass.direction = direction;
		}

		/// <summary>セーブデータが有るか調べる</summary>
		public bool StateCheck()
		{
			return loadsaveManager.Check();
		}

		/// <summary>データロード</summary>
		public bool StateLoad()
		{
			return loadsaveManager.Load();
		}

		/// <summary>データの保存</summary>
		public void StateSave()
        {
			loadsaveManager.Save();
		}

		/// <summary>座標が変化して保存するまで有効</summary>
		public void StateSaveWaitTimes()
		{
			loadsaveManager.StateSaveWaitTimes();
		}

		/// <summary>データの削除</summary>
		public void StateDelete()
		{
			loadsaveManager.Delete();
		}

		/// <summary>
		/// 保存状態を有効にする
		/// </summary>
		public void StateSaveEnable()
		{
			loadsaveManager.isEnableSaveFlag = true;
		}

		/// <summary>
		/// 保存状態を無効にする
		/// </summary>
		public void StateSaveDisable()
		{
			loadsaveManager.isEnableSaveFlag = false;
		}

		/// <summary>
		/// Pairs a bag slot index with its sort key. SortInventory uses the master SortId as the
		/// key, and GetInventory uses the stored sortValue rank.
		/// </summary>
		struct SORTDATA
		{
			public int	itemIndexNo;
			public long	sortId;
		}

		/// <summary>手持ち品をソートする</summary>
		public void SortInventory()
		{
			// Ranks the items in the 8 bag slots that hold both an itemNo and an excelId by their
			// master SortId, and writes each rank into sortValue; empty slots keep their old
			// value. For example, slots 0, 3 and 5 with SortIds 40, 10 and 20 get sortValue 2, 0
			// and 1. List.Sort is unstable, so items with equal SortIds may come out in either
			// order.
			List<SORTDATA> used = new List<SORTDATA>(8);

			// ソート用にテーブルを生成する
			for (int i = 0; i < 8; i++)
			{
				if (playerManager.playerClass.bag[i].itemNo != 0 && playerManager.playerClass.bag[i].excelId != 0)
				{
					Master.Item itemData = ExcelDataManager.Instance.GetItemData(playerManager.playerClass.bag[i].excelId);

					SORTDATA a = new SORTDATA();
					a.itemIndexNo = i;
					a.sortId = itemData.SortId;
					used.Add(a);
				}
			}

			used.Sort((SORTDATA a, SORTDATA b) =>
			{
				return (int)(a.sortId - b.sortId);
			});

			// テーブルを未使用アイテムも含めて構築し直す
			for (int i = 0; i < used.Count; i++)
			{
				playerManager.playerClass.bag[used[i].itemIndexNo].sortValue = i;
			}
		}

		/// <summary>持ち物データを配列で返す</summary>
		/// <param name="pageNo">-1:全件</param>
		/// <param name="numberOfLines"></param>
		/// <returns></returns>
		public List<RogueLib.STRUCT.INVENTORY> GetInventory(int pageNo, int numberOfLines, bool allFlag)
		{
			// Lists bag items in the order of the sortValue ranks that SortInventory wrote. A slot
			// counts when its excelId is nonzero.
			ExcelDataManager excel = ExcelDataManager.Instance;

			List<SORTDATA> used = new List<SORTDATA>(8);
			// ソート用にテーブルを生成する
			for (int i = 0; i < 8; i++)
			{
				if (playerManager.playerClass.bag[i].excelId != 0)
				{
					if (!allFlag)
					{
						SORTDATA a = new SORTDATA();
						a.itemIndexNo = i;
						a.sortId = playerManager.playerClass.bag[i].sortValue;	// = sortId
						used.Add(a);
					}
				}
			}

			used.Sort((SORTDATA a, SORTDATA b) =>
			{
				return (int)(a.sortId - b.sortId);
			});

			// A pageNo of -1 returns every listed item, and any other value returns one page of
			// numberOfLines items.
			if (pageNo == -1)
			{
				List<RogueLib.STRUCT.INVENTORY> result = new List<RogueLib.STRUCT.INVENTORY>(used.Count);
				for (int i = 0; i < used.Count; i++)
				{
					RogueLib.STRUCT.INVENTORY inventory = new RogueLib.STRUCT.INVENTORY();

					inventory.itemName = playerManager.getInventoryName(playerManager.playerClass.bag[used[i].itemIndexNo].itemNo);
					inventory.itemNo = playerManager.playerClass.bag[used[i].itemIndexNo].itemNo;
					inventory.itemId = playerManager.playerClass.bag[used[i].itemIndexNo].excelId;
					inventory.attackAdjust = playerManager.playerClass.bag[used[i].itemIndexNo].attackAdjust;
					inventory.defenseAdjust = playerManager.playerClass.bag[used[i].itemIndexNo].defenseAdjust;
					inventory.stackCount = playerManager.playerClass.bag[used[i].itemIndexNo].stackCount;
					Master.Item itemData = excel.GetItemData(playerManager.playerClass.bag[used[i].itemIndexNo].excelId);
					// For WAND items, stackCount reports the remaining durability instead of the
					// stack size.
					if (itemData.Type == "WAND")
					{
						inventory.stackCount = playerManager.playerClass.bag[used[i].itemIndexNo].durability;
					}

					inventory.isUseFlag = itemData.IsUse;
					inventory.isDropFlag = itemData.IsDrop;
					inventory.isShotFlag = itemData.IsShot;
					inventory.isSwingFlag = itemData.IsSwing;

					result.Add(inventory);
				}
				return result;
			}
			else
			{
				List<RogueLib.STRUCT.INVENTORY> result = new List<RogueLib.STRUCT.INVENTORY>(numberOfLines);

				// The page bounds are clamped to the list. For example, with 7 items and 3 lines,
				// page 2 runs from index 6 to 9, which clamps to 7 and gives one item. A page that
				// starts past the end gives an empty list.
				int first = pageNo * numberOfLines;
				int last = first + numberOfLines;
				if (last > used.Count)	last = used.Count;

				for (int i = first; i < last; i++)
				{
					RogueLib.STRUCT.INVENTORY inventory = new RogueLib.STRUCT.INVENTORY();

					inventory.itemName = playerManager.getInventoryName(playerManager.playerClass.bag[used[i].itemIndexNo].itemNo);
					inventory.itemNo = playerManager.playerClass.bag[used[i].itemIndexNo].itemNo;
					inventory.itemId = playerManager.playerClass.bag[used[i].itemIndexNo].excelId;
					inventory.attackAdjust = playerManager.playerClass.bag[used[i].itemIndexNo].attackAdjust;
					inventory.defenseAdjust = playerManager.playerClass.bag[used[i].itemIndexNo].defenseAdjust;
					inventory.stackCount = playerManager.playerClass.bag[used[i].itemIndexNo].stackCount;
					Master.Item itemData = excel.GetItemData(playerManager.playerClass.bag[used[i].itemIndexNo].excelId);
					if (itemData.Type == "WAND")
					{
						inventory.stackCount = playerManager.playerClass.bag[used[i].itemIndexNo].durability;
					}

					inventory.isUseFlag = itemData.IsUse;
					inventory.isDropFlag = itemData.IsDrop;
					inventory.isShotFlag = itemData.IsShot;
					inventory.isSwingFlag = itemData.IsSwing;

					result.Add(inventory);
				}
				return result;
			}
		}

		/// <summary>
		/// Returns a new STAGE copy of the stage ids, seed and counter, which is the shape
		/// CreateStage accepts.
		/// </summary>
		public RogueLib.STRUCT.STAGE GetStageData()
		{
			return new RogueLib.STRUCT.STAGE()
			{
				dungeonId = stageData.dungeonId,
				stageId = stageData.stageId,
				seed = stageData.seed,
				randCounter = stageData.randomCounter,
			};
		}

		/// <summary>ダンジョン脱出ゴール</summary>
		public void GoalForDungeonClear()
		{
			playerManager.playerClass.GoalForDungeonClear();
		}

		/// <summary>次フロアに行くゴール</summary>
		public void GoalForStageClear()
		{
			playerManager.playerClass.GoalForStageClear();
		}

		/// <summary>マスク抜けタイプ</summary>
		/// <returns></returns>
		public int GetMapMaskType()
		{
			return mapManager.StageData.MaskType;
		}

		/// <summary>
		/// Returns 0 for door cells. Any exception, such as coordinates outside mapArray, is logged
		/// and also gives 0.
		/// </summary>
		public int GetRoomNo(int x, int y)
		{
			int roomNo = 0;
			try
			{
				roomNo = mapManager.mapArray[x, y].roomNo;
				// ドア状態は0で返す
				if(mapManager.mapArray[x, y].isDoorBit != 0)
                {
					roomNo = 0;
				}
			}
			catch
			{
				Debug.LogWarning(string.Format("GetRoomNo Error:{0},{1}", x, y));
			}
			
			return roomNo;
		}

		/// <summary>アイテム産卵</summary>
		public RogueLib.MAP.ITEM.DATA DropItem(string itemCode, POINT pos, bool is_command = true)
		{
			// Builds a floor item from the master entry for itemCode. Durability comes from the
			// master entry, and the attack and defense percents start at 100. Items with
			// FittingType "folder" start with MergeCount in the stack, and all other items with 1.
			Master.Item item = ExcelDataManager.Instance.GetItemFromItemCode(itemCode);

			RogueLib.MAP.ITEM.DATA itemData = new RogueLib.MAP.ITEM.DATA();
			itemData.Reset();
			itemData.excelId = item.Id;
			itemData.durability = item.Durability;
			itemData.attackPercent = 100;
			itemData.defensePercent = 100;
			if (item.FittingType == "folder")
			{
				itemData.stackCount = item.MergeCount;
			}
			else
			{
				itemData.stackCount = 1;
			}
			itemData.IsGetNotification = false;
			itemData.IsFloor = true;
			itemData.IsShow = true;
			// The case and suffix of the code carry flags. "ABC@" equals its upper-case form, so
			// it is identified and cursed, while "abc" is neither.
			itemData.IsJudge = (itemCode == itemCode.ToUpper() ? true : false);		// 大文字にしていたら判別する
			itemData.IsCurse = (itemCode.EndsWith("@") ? true : false);			// 末尾に@があれば呪い
			// An unidentified item is still marked identified if nameDictCache records its item
			// code as judged.
			if (itemData.IsJudge == false && ExcelDataManager.Instance.nameDictCache.ContainsKey(itemData.ExcelData.ItemCode))
			{
				if (ExcelDataManager.Instance.nameDictCache[itemData.ExcelData.ItemCode].isJudge)
				{
					itemData.IsJudge = true;
				}
			}
			// itemNo is read only after mapManager.dropItem has placed the item, and it is used
			// for the notification below.
			mapManager.dropItem(pos.x, pos.y, itemData);

			// When is_command is true, a notification at pos with no direction tells the
			// presentation side that the item appeared.
			if (is_command)
            {
				RogueLib.COMMAND.DATA addItemCommand = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A03");
				addItemCommand.itemNo = itemData.itemNo;
				addItemCommand.FromToDirection(pos, pos, DIRECTION.NONE);	// 座標と方向を設定
				RogueLib.COMMAND.Helper.Add(addItemCommand);
			}

			return itemData;
		}

		/// <summary>アイテム産卵</summary>
		public RogueLib.MAP.ITEM.DATA DropItem2(string itemCode, int stackCount, POINT pos, bool is_command = true)
		{
			// Works like DropItem, except that the caller sets the stack count for every item
			// type, folder items included.
			Master.Item item = ExcelDataManager.Instance.GetItemFromItemCode(itemCode);

			RogueLib.MAP.ITEM.DATA itemData = new RogueLib.MAP.ITEM.DATA();
			itemData.Reset();
			itemData.excelId = item.Id;
			itemData.durability = item.Durability;
			itemData.attackPercent = 100;
			itemData.defensePercent = 100;
			itemData.stackCount = stackCount;
			itemData.IsGetNotification = false;
			itemData.IsFloor = true;
			itemData.IsShow = true;
			itemData.IsJudge = (itemCode == itemCode.ToUpper() ? true : false);     // 大文字にしていたら判別する
			itemData.IsCurse = (itemCode.EndsWith("@") ? true : false);         // 末尾に@があれば呪い
			if (itemData.IsJudge == false && ExcelDataManager.Instance.nameDictCache.ContainsKey(itemData.ExcelData.ItemCode))
			{
				if (ExcelDataManager.Instance.nameDictCache[itemData.ExcelData.ItemCode].isJudge)
				{
					itemData.IsJudge = true;
				}
			}
			mapManager.dropItem(pos.x, pos.y, itemData);

			if (is_command)
			{
				RogueLib.COMMAND.DATA addItemCommand = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A03");
				addItemCommand.itemNo = itemData.itemNo;
				addItemCommand.FromToDirection(pos, pos, DIRECTION.NONE); // 座標と方向を設定
				RogueLib.COMMAND.Helper.Add(addItemCommand);
			}

			return itemData;
		}

		/// <summary>
		/// 満腹度カウントを進める
		/// </summary>
		public void AddStepCount()
        {
			// Goes through SystemData.StepCountUp, so the system data keeps the step counts.
			SystemData.StepCountUp();
        }

		/// <summary>
		/// プレイヤー行動可能状態確認
		/// </summary>
		/// <returns>
		///	true	:	プレイヤー行動可能状態
		///	false	:	プレイヤー行動不可能状態
		/// </returns>
		public bool	IsPlayerCommandReady()
        {
			// True only in the phase where UpdateFrame waits on turnDecision, which is the one
			// point where a new player command is taken.
			if (phase == PHASE.PLAYER_ACTION_DECISION) return true;

			return false;
        }
	}
}
