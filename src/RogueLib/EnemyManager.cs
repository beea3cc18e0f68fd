/*
 * Keeps a fixed pool of enemy slots and runs each enemy phase of a turn over them: spawning,
 * respawning, attacking, moving, dying and clearing up. A map cell stores an enemy slot number,
 * with 0 meaning empty, and `actionList` holds the live slot numbers in the order they act. The
 * turn driver calls `TurnFirst`/`TurnStart`, then the decision, counter-attack, attack and move
 * passes, and finally `TurnEnd`, which clears dead enemies from the map and frees their slots.
 * Route finding shares one `gridData` buffer that `writeGridData` rewrites before each `FindPath`
 * call. Player distance maps are cached and rebuilt only when the player's position changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib.Algorithm.AStar;
using RogueLib.MAP.ITEM;
using RogueLib.MAP;
using RogueLib.COMMAND;
using RogueLib.ENEMY;

namespace RogueLib 
{
	public sealed class EnemyManager 
	{
		/// <summary>
		/// Excel ids added through `AddSpawnList`; `ClearRebirthList` empties this list together
		/// with `rebirthList`.
		/// </summary>
		public List<int> spawnList = new List<int>();
		/// <summary>
		/// Entries are either "id" or "id:params"; the part after the colon is trimmed and passed
		/// to `UpdateMagnification`.
		/// </summary>
		public List<string> rebirthList = new List<string>();

		/// <summary>
		/// Set by `GenerateFromStateLoad` and cleared by `Generate` and `TurnFirst`; while it is
		/// set, `TurnFirst` keeps the loaded turn counters instead of zeroing them.
		/// </summary>
		private bool isStateLoadFlag;
		public EnemyClass[]         enemyClasses;                         // 敵データの配列
		/// <summary>
		/// Slot numbers of active enemies in acting order: bosses are added at the front, others at
		/// the back, and `Dead` removes an entry.
		/// </summary>
		public LinkedList<int> actionList;                           // 行動の対象  リンクリスト
		/// <summary>
		/// Slot where the round-robin search in `UnusedEnemyNo` starts next; it is reset to 1 by
		/// `Reset`.
		/// </summary>
		private int nextUnusedEnemyNo;
		/// <summary>
		/// Player position for which `tempPlayerDistance` was last built; used as the cache key in
		/// `CreateTempObjectMapping`.
		/// </summary>
		private POINT               tempPlayerDistancePosition;
		/// <summary>
		/// Index 0 holds the walking distance map and index 1 the flying one, both around the
		/// player.
		/// </summary>
		public MapDistanceDistribution[] tempPlayerDistance;
		/// <summary>
		/// Path-finding buffer indexed [x, y], 42 by 68; `writeGridData` only rewrites x 2..38 and
		/// y 4..62 in its full-map passes.
		/// </summary>
		public GridData[,]          gridData;
		private PathFinder          RoutePathGenerator;

		/// <summary>
		/// Maps an element type to the tag names that count as guarding against it. For example,
		/// DEEPSLEEP also matches SLEEP, WEAKENDED and ACID each list the other, and HASTE has no
		/// STATUS entry.
		/// </summary>
		public Dictionary<ELEMENT.TYPE, string[]> protectDict;

		private bool isKillEnemyTurn;

#region シングルトン

		/// <summary>
		/// Registers this object as the static instance, so the most recently built manager is the
		/// one `Instance` returns.
		/// </summary>
		public EnemyManager()
		{
			EnemyManager.instance = this;

			this.actionList = new LinkedList<int>();
			// 129 slots, indices 0..128; slot 0 is never handed out, because a map cell with
			// enemyNo 0 means the cell is empty.
			this.enemyClasses = new EnemyClass[129];
			for(int i = 0; i <= 128; ++i) {
				this.enemyClasses[i] = new EnemyClass(i);
			}
			this.nextUnusedEnemyNo = 1;

			this.tempPlayerDistancePosition = new POINT();
			this.tempPlayerDistance    = new MapDistanceDistribution[2];
			this.tempPlayerDistance[0] = new MapDistanceDistribution();
			this.tempPlayerDistance[1] = new MapDistanceDistribution();

			this.RoutePathGenerator = new PathFinder();
			// The outer loop runs over y and the inner loop over x, but indexing stays [x, y] to
			// match the map arrays.
			this.gridData = new GridData[42,68];
			for(int y = 0; y < 68; ++y) {
				for(int x = 0; x < 42; ++x) {
					this.gridData[x,y] = new GridData();
				}
			}

			this.protectDict = new Dictionary<ELEMENT.TYPE, string[]>();

			this.protectDict.Add(ELEMENT.TYPE.SLEEP        , new string[]{"SLEEP", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.DEEPSLEEP    , new string[]{"DEEPSLEEP", "SLEEP", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.BIND         , new string[]{"BIND", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.STUN         , new string[]{"STUN", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.POISON       , new string[]{"POISON", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.PARALYSIS    , new string[]{"PARALYSIS", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.BLIND        , new string[]{"BLIND", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.HALLUCINATORY, new string[]{"HALLUCINATORY", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.CONFUSE          , new string[]{"CONFUSE", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.PETRIFICATION    , new string[]{"PETRIFICATION", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.WEAKENDED, new string[]{"WEAKENDED", "ACID", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.ACID     , new string[]{"ACID", "WEAKENDED", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.BERSERK      , new string[]{"BERSERK", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.PROTECT      , new string[]{"PROTECT", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.SILENCE      , new string[]{"SILENCE", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.SHELL        , new string[]{"SHELL", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.SNEAK        , new string[]{"SNEAK", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.INVISIBLE    , new string[]{"INVISIBLE", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.REGEN        , new string[]{"REGEN", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.HASTE        , new string[]{"HASTE", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.SLOW         , new string[]{"SLOW", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.RUST         , new string[]{"RUST", "STATUS", "ALL"});
			this.protectDict.Add(ELEMENT.TYPE.EXPLOSION    , new string[]{"EXPLOSION"});
			this.protectDict.Add(ELEMENT.TYPE.FIRE         , new string[]{"FIRE"});
			this.protectDict.Add(ELEMENT.TYPE.WATER        , new string[]{"WATER"});
			this.protectDict.Add(ELEMENT.TYPE.TREE         , new string[]{"TREE"});
			this.protectDict.Add(ELEMENT.TYPE.LIGHT        , new string[]{"LIGHT"});
			this.protectDict.Add(ELEMENT.TYPE.DARK         , new string[]{"DARK"});
			this.protectDict.Add(ELEMENT.TYPE.TELEPORT     , new string[]{"TELEPORT"});
			this.protectDict.Add(ELEMENT.TYPE.SPLIT        , new string[]{"SPLIT", "BOSS"});
			this.protectDict.Add(ELEMENT.TYPE.TRANSFORM    , new string[]{"TRANSFORM", "BOSS"});
			this.protectDict.Add(ELEMENT.TYPE.REBIRTH      , new string[]{"REBIRTH", "BOSS"});
			this.protectDict.Add(ELEMENT.TYPE.STEALITEM    , new string[]{"STEALITEM", "STATUS", "BOSS"});
			this.protectDict.Add(ELEMENT.TYPE.BLOWBACK     , new string[]{"BLOWBACK"});
			this.protectDict.Add(ELEMENT.TYPE.SLEEP_PARALYSIS  , new string[]{"SLEEP_PARALYSIS", "STATUS", "BOSS"});
			this.protectDict.Add(ELEMENT.TYPE.POWERUP      , new string[]{"POWERUP"});
			this.protectDict.Add(ELEMENT.TYPE.KEEPBRAVE    , new string[]{"KEEPBRAVE"});
			this.protectDict.Add(ELEMENT.TYPE.INVINCIBLE   , new string[]{"INVINCIBLE"});
		}

		private static EnemyManager instance = null;

		/// <summary>
		/// `Find` returns default(int), which is 0, when there is no match, so any nonzero id not
		/// yet present is added.
		/// </summary>
		public void AddSpawnList(int excelId)
		{
			if (spawnList.Find(n => n == excelId) == default(int)) {
				spawnList.Add(excelId);
			}
		}

		/// <summary>
		/// Also clears `spawnList`, so both lists are emptied together.
		/// </summary>
		public void ClearRebirthList()
		{
			spawnList.Clear();
			rebirthList.Clear();
		}

		/// <summary>
		/// Picks a random rebirth entry whose id differs from `denyId` and drops each rejected
		/// entry from a working copy. Returns 0 when the list is empty or every entry names
		/// `denyId`.
		/// </summary>
		public int GetMimeticEnemyId(int denyId)
		{
			var tempList = new List<string>(this.rebirthList);
			while (tempList.Count > 0) {
				var rndEnemy = RogueDataManager.Random.Lots(ref tempList);
				int enemyID;
				if (rndEnemy.Contains(":")) {
					enemyID = int.Parse(rndEnemy.Split(':')[0]);
				} else {
					enemyID = int.Parse(rndEnemy);
				}
				if (enemyID != denyId)
					return enemyID;
				tempList.Remove(rndEnemy);
			}
			return 0;
		}
		
		/// <summary>
		/// Places a random enemy from the rebirth list at `targetPoint`. ROCK, TRAPGOLD, INVISIBLE,
		/// MIMETIC and NotRESPAWN enemies and ids 5000..5999 are discarded and the draw repeats.
		/// Only the first eligible draw is tried: if `Create` fails at that point, the method
		/// returns false without trying another entry.
		/// </summary>
		public bool SpawnRock(POINT targetPoint, int targetEnemyNo)
		{
			var excelDataManager = ExcelDataManager.Instance;
			var mapManager = MapManager.Instance;
			var tempRebirthList = new List<string>(this.rebirthList);
			while (tempRebirthList.Count > 0) {
				var rndEnemy = RogueDataManager.Random.Lots(ref tempRebirthList);
				int enemyID;
				string paramStr = string.Empty;
				if (rndEnemy.Contains(":")) {
					string[] self = rndEnemy.Split(':');
					enemyID = int.Parse(self[0]);
					paramStr = self[1].Trim();
				} else {
					enemyID = int.Parse(rndEnemy);
				}
				var enemy = excelDataManager.GetEnemyData(enemyID);
				enemy = enemy.UpdateMagnification(paramStr);
				// Each rejected entry is removed from the working copy, so the loop ends once the
				// copy is exhausted.
				if (enemy.DriverParam.Contains("ROCK")) {
					tempRebirthList.Remove(rndEnemy);
					continue;
				} else {
					if (5000 <= enemy.Id && enemy.Id < 6000) {
						tempRebirthList.Remove(rndEnemy);
						continue;
					}
					if (enemy.DriverParam.Contains("TRAPGOLD")) {
						tempRebirthList.Remove(rndEnemy);
						continue;
					}
					if (enemy.DriverParam.Contains("INVISIBLE")) {
						tempRebirthList.Remove(rndEnemy);
						continue;
					}
					if (enemy.DriverParam.Contains("MIMETIC")) {
						tempRebirthList.Remove(rndEnemy);
						continue;
					}
					if (enemy.DriverParam.Contains("NotRESPAWN")) {
						tempRebirthList.Remove(rndEnemy);
						continue;
					}
					var point = new POINT(targetPoint.x, targetPoint.y);
					// `targetEnemyNo` is passed as the excluded slot, so the new enemy cannot
					// reuse that slot number.
					var isCreate = Create(point, enemy, targetEnemyNo);
					if (isCreate) {
						// The new slot number is read back from the map cell that `Create` has
						// just written.
						var enemyNo = mapManager.mapArray[targetPoint.x, targetPoint.y].enemyNo;
						EnemyManager.Instance.enemyClasses[enemyNo].ResetStatusAilment(false);
						// Queues the same notification command the turn respawns use, with the new
						// slot number as JSON.
						COMMAND.Helper.Add(ACTION.NOTIFICATION, "E49@", string.Empty, "{\"enemyNo\":" + enemyNo + "}");
						return true;
					} else {
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Turns an existing slot into a different enemy from the rebirth list, keeping its slot
		/// number, position and place in `actionList`. Entries with the same excel id as the
		/// current one are skipped. Returns false if no other id exists.
		/// </summary>
		public bool Rebirth(int enemyNo)
		{
			var excelDataManager = ExcelDataManager.Instance;
			var baseEnemyId = enemyClasses[enemyNo].excelId;
			var tempRebirthList = new List<string>(this.rebirthList);
			while (tempRebirthList.Count > 0) {
				var rndEnemy = RogueDataManager.Random.Lots(ref tempRebirthList);
				int enemyID;
				string paramStr = string.Empty;
				if (rndEnemy.Contains(":")) {
					string[] self = rndEnemy.Split(':');
					enemyID = int.Parse(self[0]);
					paramStr = self[1].Trim();
				} else {
					enemyID = int.Parse(rndEnemy);
				}
				if (enemyID != baseEnemyId) {
					var enemy = excelDataManager.GetEnemyData(enemyID);
					enemy = enemy.UpdateMagnification(paramStr);
					enemyClasses[enemyNo].excelId = enemyID;
					enemyClasses[enemyNo].SetEnemyCommonProcessing(enemy, null, false, false);
					return true;
				}
				tempRebirthList.Remove(rndEnemy);
			}
			return false;
		}

		public static EnemyManager Instance {
			get {
				return instance;
			}
		}
		
		/// <summary>
		/// Round-robin search for a dead slot, first from `nextUnusedEnemyNo` up to 127, then
		/// wrapping from 1. For example, with next = 5, slots 5..127 alive and slot 3 dead, it
		/// returns 3 and sets next to 4. It returns 0 when no slot is free, and it never returns
		/// `exclusionEnemyNo` or slot 128.
		/// </summary>
		private int UnusedEnemyNo(int exclusionEnemyNo = 0) 
		{
			for(int i = nextUnusedEnemyNo; i < 128; ++i) {
				if (this.enemyClasses[i].IsDead && i != exclusionEnemyNo) {
					nextUnusedEnemyNo = i + 1;
					return i;
				}
			}
			for(int i = 1; i < nextUnusedEnemyNo; ++i) {
				if (this.enemyClasses[i].IsDead && i != exclusionEnemyNo) {
					nextUnusedEnemyNo = i + 1;
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns the first living slot that holds the given excel id, or 0 if there is none.
		/// </summary>
		public int FindEnemyNo(int excelId)
		{
			foreach(EnemyClass enemyObject in this.enemyClasses) {
				if (enemyObject.IsDead == false && enemyObject.excelId == excelId) {
					return enemyObject.enemyNo;
				}
			}
			return 0;
		}

		/// <summary>
		/// Excel ids 5000..5999 are treated as bosses here, the same range `SpawnRock` excludes.
		/// </summary>
		public bool IsSpawnBoss()
		{
			foreach(EnemyClass enemyObject in this.enemyClasses) {
				if (enemyObject.IsDead == false && 5000 <= enemyObject.excelId && enemyObject.excelId < 6000) {
					return true;
				}
			}
			return false;
		}
		
		public bool IsKillEnemyTurn {
			get { return this.isKillEnemyTurn; }
		}
		
#endregion
		
		/// <summary>
		/// Reloads the enemy script file, then resets slots 1..128; slot 0 is not reset. The
		/// allocator cursor, the action order and both spawn lists are cleared as well.
		/// </summary>
		public void Reset()
		{
			ScriptMachine.Instance.LoadFile(Language.GetFilename("enemy.lua"), false);
			for(int i = 1; i <= 128; ++i) {
				this.enemyClasses[i].Reset();
			}
			this.nextUnusedEnemyNo = 1;
			this.actionList.Clear();
			this.ClearRebirthList();
		}
		
		/// <summary>
		/// Marks every active enemy as finished for the turn with no turns left.
		/// </summary>
		public void ResetDecision()
		{
			foreach(int no in this.actionList) {
				this.enemyClasses[no].turnCounter = (0);
				this.enemyClasses[no].isTurnEndedFlag = (true);
			}
		}
		
		/// <summary>
		/// Full floor setup: `Reset` must run first so the spawner starts from empty slots and
		/// lists. The Dev block only logs the excel ids of occupied slots.
		/// </summary>
		public void Generate()
		{
			// 最初のStateをセットしてから 実行する 状態
			this.Reset();
			this.isStateLoadFlag = (false);

			var spawn = new RogueLib.MAP.Spawn.Enemys();
			spawn.Generate();

			Configure.Condition("Dev", () => {
				var sb = new StringBuilder();
				var count = 0;
				for (var i = 1; i < this.enemyClasses.Length; i++) {
					if (this.enemyClasses[i].excelId != default(int)) {
						count++;
						sb.Append(" ").Append(this.enemyClasses[i].excelId);
					}
				}
				var sbResult = new StringBuilder();
				sbResult.Append("EnemySpawnList StageId:").Append(RogueEngine.Instance.Stage.stageId)
					.AppendLine().Append(" enemySetId:").Append(MapManager.Instance.StageData.EnemySetId)
					.AppendLine().Append(" EnemyCount:").Append(count)
					.AppendLine().Append(" ID:").Append(sb.ToString());
				Debug.Log(sbResult.ToString());
			});
		}

		/// <summary>
		/// The checks run in order: a free slot, then a target that is not the player's cell, then
		/// an empty map cell. Any failure returns false before the slot is changed. On success the
		/// slot is reset, filled from the excel data, added to the action order and written into
		/// the map cell as a byte.
		/// </summary>
		public bool Create(POINT targetpoint, Master.Enemy excelEnemyData, int exclusionEnemyNo = 0)
		{
			int number = this.UnusedEnemyNo(exclusionEnemyNo);
			// 敵が満員
			if (number == 0) return false;
			// プレイヤーが枠にいる
			if (PlayerManager.Instance.playerClass.position.Equals(targetpoint)) return false;
			// 部屋に敵が居たら生成しない
			if (MapManager.Instance.mapArray[targetpoint.x, targetpoint.y].enemyNo != 0) return false;

			EnemyClass enemyObject = this.enemyClasses[number];
			enemyObject.Reset();
			enemyObject.position.Set(targetpoint);
			enemyObject.excelId = excelEnemyData.Id;
			enemyObject.SetEnemyCommonProcessing(excelEnemyData, null, true, true);
			this.AddActiveList(enemyObject);

			MapManager.Instance.mapArray[enemyObject.position.x, enemyObject.position.y].enemyNo = (byte)enemyObject.enemyNo;
			return true;
		}
		
		/// <summary>
		/// Bosses go to the front of the list, so the turn passes, which walk `actionList` in
		/// order, handle them before other enemies.
		/// </summary>
		public void AddActiveList(EnemyClass enemyObject)
		{
			if (enemyObject.IsBoss) {
				this.actionList.AddFirst(enemyObject.enemyNo);
			} else {
				this.actionList.AddLast(enemyObject.enemyNo);
			}
		}
		
		public void RemoveActiveList(int enemyNo)
		{
			this.actionList.Remove(enemyNo);
		}
		
		/// <summary>
		/// Rebuilds only the spawn list and stage driver parameters, leaving the loaded enemies in
		/// place; the flag stops `TurnFirst` from zeroing their counters.
		/// </summary>
		public void GenerateFromStateLoad()
		{
			this.isStateLoadFlag = true;
			var spawn = new RogueLib.MAP.Spawn.Enemys();
			spawn.CreatSpawnList();
			spawn.CreateStageDriverParam();
		}

		/// <summary>
		/// On a fresh floor, zeroes every active enemy's turn counter for the first turn. After a
		/// state load the counters are kept, and the flag is always cleared afterwards.
		/// </summary>
		public void TurnFirst()
		{
			// ターン1の回復防止
			if (this.isStateLoadFlag == false) {
				foreach(int _enemyNo in this.actionList) {
					this.enemyClasses[_enemyNo].turnCounter = (0);
				}
			}
			this.isStateLoadFlag = (false);
		}
		
		/// <summary>
		/// True when no active enemy has turns left, including when `actionList` is empty.
		/// </summary>
		public bool IsEndOfTurn()
		{
			foreach(int _enemyNo in this.actionList) {
				if (this.enemyClasses[_enemyNo].turnCounter > 0) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Clears the kill flag that `Dead` sets during the turn. Respawns run only when
		/// `turnRecoveryFlag` is set, and before each enemy's own `TurnStart`, so newly spawned
		/// enemies are included.
		/// </summary>
		public void TurnStart(bool turnRecoveryFlag)
		{
			if (PlayerManager.Instance.playerClass.IsDead) {
				// プレイヤーの死亡更新差分に入るタイミングがあるのでスキップ
				return;
			}
			this.isKillEnemyTurn = (false);
			if (turnRecoveryFlag) {
				TurnRespawnStageData();
				TurnRespawnRockInfinity();
			}
			foreach(int _enemyNo in this.actionList) {
				this.enemyClasses[_enemyNo].TurnStart(turnRecoveryFlag);
			}
		}

		/// <summary>
		/// Reads a comma-separated step schedule from the stage JSON key respawnEnemy and respawns
		/// one enemy when the floor step count lands exactly on a running total. An entry "..."
		/// repeats the previous value without advancing. For example, with "10,5,...", totals are
		/// 10, 15, 20, 25 and so on: step 20 respawns, step 22 does not.
		/// </summary>
		private void TurnRespawnStageData()
		{
			var currentStep = RogueEngine.Instance.SystemData.floorStepCount;
			// Step 0 never respawns.
			if (currentStep == 0) {
				return;
			}
			var driverParam = MapManager.Instance.StageData.DriverParam;
			// Only a stage DriverParam that is a JSON object is read; any other text skips
			// respawn. An empty string also skips respawn.
			if (!string.IsNullOrEmpty(driverParam) && driverParam[0] == '{') {
				var json = JsonConvert.DeserializeObject<JObject>(driverParam);
				if (json["respawnEnemy"] != null) {
					string[] paramArr = json["respawnEnemy"].ToString().Split(',');
					var count = 0;
					var step = 0;
					// The loop stops when the total reaches or passes the current step, or when
					// the list runs out with no "..." entry.
					while (count < currentStep) {
						if (step >= paramArr.Length) break;
						if (paramArr[step] == "...") {
							count += int.Parse(paramArr[step - 1]);
							continue;
						}
						count += int.Parse(paramArr[step]);
						step++;
					}
					if (count == currentStep) {
						var spawn = new RogueLib.MAP.Spawn.Enemys();
						var targetEnemyNo = spawn.RespawnGenerate();
						if (targetEnemyNo != 0) {
							EnemyManager.Instance.enemyClasses[targetEnemyNo].ResetStatusAilment(false);
							COMMAND.Helper.Add(ACTION.NOTIFICATION, "E49@", string.Empty, "{\"enemyNo\":" + targetEnemyNo + "}");
						}
					}
				}
			}
		}

		/// <summary>
		/// Every RESPAWNINFINITY enemy counts turns in `intParam2` and spawns from its own enemy
		/// set at its position once the count reaches its "count" parameter; the counter then
		/// restarts at 0. Nothing spawns while more than 64 enemies are active.
		/// </summary>
		private void TurnRespawnRockInfinity()
		{
			if (this.actionList.Count > 64) {
				//敵種最大数
				return;
			}
			var mapManager = MapManager.Instance;
			// `ToArray` takes a snapshot, so enemies added during this loop are not visited.
			var enemyNoList = this.actionList.Where(n => enemyClasses[n].IsContainsDriverParam("RESPAWNINFINITY") == true).ToArray();
			foreach (var enemyNo in enemyNoList) {
				var enemyClass = enemyClasses[enemyNo];
				// In a monster house the skip comes before the counter increment, so the counter
				// pauses there.
				if (mapManager.mapArray[enemyClass.position.x, enemyClass.position.y].isMonsterHouseBit != 0) {
					//モンスターハウス中はリスポーンしない
					continue;
				}
				enemyClass.intParam2++;
				var stParam = enemyClass.GetDriverParam("RESPAWNINFINITY");
				// Parameters are taken from RESPAWNINFINITY first and from ROCKRESPAWNINFINITY
				// otherwise; an enemy with neither is skipped.
				if (stParam.Count == 0) {
					stParam = enemyClass.GetDriverParam("ROCKRESPAWNINFINITY");
					if (stParam.Count == 0) {
						continue;
					}
				}

				if (enemyClass.intParam2 >= int.Parse(stParam["count"])) {
					enemyClass.intParam2 = 0;
					var spawn = new RogueLib.MAP.Spawn.Enemys();
					var targetEnemyNo = spawn.RespawnGenerate(enemyClass.position, stParam["enemyset"], true);
					if (targetEnemyNo != 0) {
						EnemyManager.Instance.enemyClasses[targetEnemyNo].ResetStatusAilment(false);
						COMMAND.Helper.Add(ACTION.NOTIFICATION, "E49@", string.Empty, "{\"enemyNo\":" + targetEnemyNo + "}");
					}
				}
			}
		}

		/// <summary>
		/// Clears map cells whose enemy is dead, then resets dead slots that still hold an excel id
		/// so `UnusedEnemyNo` can reuse them. Last, it lets every active enemy settle its moved
		/// position.
		/// </summary>
		public void TurnEnd()
		{
			var mapManager = MapManager.Instance;
			// 新マップの死体を削除
			for(int y = 4; y <= 62; ++y) {
				for(int x = 2; x <= 38; ++x) {
					if (mapManager.mapArray[x, y].enemyNo != 0) {// オブジェクトの抽出
						int enemyNo = (int)mapManager.mapArray[x, y].enemyNo;
						if (this.enemyClasses[enemyNo].IsDead) {
							mapManager.mapArray[x, y].enemyNo = (0);
						}
					}
				}
			}
			// データの回収
			for(int enemyNo = 1; enemyNo <= 128; ++enemyNo) {
				// Checking excelId != 0 skips slots that are already reset.
				if (this.enemyClasses[enemyNo].IsDead   &&
					this.enemyClasses[enemyNo].excelId != 0) {
					this.enemyClasses[enemyNo].Reset();
				}
			}
			// ターン進行完了が敵座標の更新
			foreach(int no in this.actionList) {
				this.enemyClasses[no].CheckMovedPosition();
			}
		}
		
		public void TurnPlayerAttackDecision()
		{
		}
		
		/// <summary>
		/// Lets enemies that the player hit this turn strike back before the normal attack pass. If
		/// the player is dead or skipping to the next turn, every active enemy just ends its turn
		/// instead.
		/// </summary>
		public void TurnCounterAttack()
		{
			PlayerManager player = PlayerManager.Instance;
			if (player.IsPassTillNextTurn || player.playerClass.IsDead) {
				foreach(int no in this.actionList) {
					this.enemyClasses[no].isTurnEndedFlag = (true);
					this.enemyClasses[no].turnCounter = (0);
				}
				return;
			}
			
			foreach(int no in this.actionList) {
				this.enemyClasses[no].CheckMovedPosition();
			}
			
			// Only enemies marked as attacked by the player that still have turns left are
			// selected; the snapshot lets the loop change flags safely.
			int[] enemyNoList = this.actionList.Where(n => ( this.enemyClasses[n].isTurnAttackedFromPlayerFlag  && this.enemyClasses[n].turnCounter > 0)).ToArray();
			foreach(int no in enemyNoList) {
				// Rebuilds the cached player distance maps only if the player has moved since the
				// last build.
				this.CreateTempObjectMapping();
				if (this.enemyClasses[no].IsExecuteAttack(true) && this.enemyClasses[no].TurnAttack(true)) {
					this.enemyClasses[no].isTurnCompletedAttackFlag = (true);
					this.enemyClasses[no].UpdateMapData(true);
					if (this.enemyClasses[no].IsDriverParam("notSTRIKER") == true) {
						// notSTRIKER enemies spend their whole remaining turn on one attack; any
						// amount of 1 or more is enough here.
						this.enemyClasses[no].ConsumptionTurnCounter(999);// 1以上で良い
					} else {
						this.enemyClasses[no].ConsumptionTurnCounter(1);
					}
				}
			}
		}

		/// <summary>
		/// Passes the player's zero-satiety state to every active enemy that still has turns; it
		/// always returns true.
		/// </summary>
		public bool TurnBeforeDecision()
		{
			var isSatietyZero = PlayerManager.Instance.playerClass.IsSatietyZeroTurn;
			int[] enemyNoList = this.actionList.Where(n => (this.enemyClasses[n].turnCounter > 0)).ToArray();
			foreach (int no in enemyNoList) {
				this.enemyClasses[no].TurnBeforeDecision(isSatietyZero);
			}
			return true;
		}
		
		public bool TurnDecision()
		{
			return true;
		}
		
		/// <summary>
		/// Runs the attack phase for enemies that have not attacked yet and still have turns, in
		/// action order; a successful attack updates the map and spends the turn. If the player is
		/// dead or skipping to the next turn, all enemies just end their turn.
		/// </summary>
		public void TurnExecuteAttack()
		{
			PlayerManager player = PlayerManager.Instance;
			if (player.IsPassTillNextTurn || player.playerClass.IsDead) {
				foreach(int no in this.actionList) {
					this.enemyClasses[no].isTurnEndedFlag = (true);
					this.enemyClasses[no].turnCounter = (0);
				}
				return;
			}
			
			foreach(int no in this.actionList) {
				this.enemyClasses[no].CheckMovedPosition();
			}
			
			int[] enemyNoList = this.actionList.Where(
				n => (
					this.enemyClasses[n].isTurnCompletedAttackFlag == false &&
					this.enemyClasses[n].turnCounter > 0
				)).ToArray();
			foreach (int no in enemyNoList) {
				this.CreateTempObjectMapping();
				if (this.enemyClasses[no].IsExecuteAttack(false) && this.enemyClasses[no].TurnAttack(false)) {
					this.enemyClasses[no].isTurnCompletedAttackFlag = (true);
					this.enemyClasses[no].UpdateMapData(true);
					if (this.enemyClasses[no].IsDriverParam("notSTRIKER") == true) {
						this.enemyClasses[no].ConsumptionTurnCounter(999);// 1以上で良い
					} else {
						this.enemyClasses[no].ConsumptionTurnCounter(1);
					}
				}
			}
			// A second pass repeats the attempt for enemies that still have not attacked and whose
			// isTurnCompletedAttackCheckFlag is still false after the first pass.
			enemyNoList = this.actionList.Where(
				n => (
					this.enemyClasses[n].isTurnCompletedAttackFlag == false &&
					this.enemyClasses[n].isTurnCompletedAttackCheckFlag == false &&
					this.enemyClasses[n].turnCounter > 0)).ToArray();
			foreach (int no in enemyNoList) {
				this.CreateTempObjectMapping();
				if (this.enemyClasses[no].IsExecuteAttack(false) && this.enemyClasses[no].TurnAttack(false)) {
					this.enemyClasses[no].isTurnCompletedAttackFlag = (true);
					this.enemyClasses[no].UpdateMapData(true);
					if (this.enemyClasses[no].IsDriverParam("notSTRIKER") == true) {
						this.enemyClasses[no].ConsumptionTurnCounter(999);// 1以上で良い
					} else {
						this.enemyClasses[no].ConsumptionTurnCounter(1);
					}
				}
			}
		}
		
		/// <summary>
		/// Moves every enemy that did not attack and still has turns, spending one turn and
		/// updating its facing on success. Outside the "03_Game" scene, when PVPEngine reports
		/// over-kill mode, or when the player is dead or skipping, every enemy ends its turn
		/// instead.
		/// </summary>
		public void TurnExecuteMove()
		{
			//PVP勝敗ついてたら動かない
			if (DfangUtil.GetSceneName() != "03_Game"
				&& PVPEngine.Instance.IsOverKillMode) {
				foreach(int no in this.actionList) {
					this.enemyClasses[no].isTurnEndedFlag = (true);
					this.enemyClasses[no].turnCounter = (0);
				}
				return;

			}
			PlayerManager player = PlayerManager.Instance;
			if (player.IsPassTillNextTurn || player.playerClass.IsDead) {
				foreach(int no in this.actionList) {
					this.enemyClasses[no].isTurnEndedFlag = (true);
					this.enemyClasses[no].turnCounter = (0);
				}
				return;
			}
			
			int[] enemyNoList = this.actionList.Where(
				n => (
					this.enemyClasses[n].isTurnCompletedAttackFlag == false &&
					this.enemyClasses[n].turnCounter > 0
				)).ToArray();
			foreach (int no in enemyNoList) {
				this.CreateTempObjectMapping();
				if (this.enemyClasses[no].IsExecuteMove() && this.enemyClasses[no].TurnMove()) {
					this.enemyClasses[no].UpdateMapData(false);
					this.enemyClasses[no].ConsumptionTurnCounter(1);
					this.enemyClasses[no].UpdateDirection();
				}
			}
		}
		
#region 死亡  反応
		
		/// <summary>
		/// Removes the enemy from the action order right away, but its map cell and slot data stay
		/// until `TurnEnd` clears them.
		/// </summary>
		public void Dead(int enemyNo)
		{
			this.enemyClasses[enemyNo].Dead();
			this.isKillEnemyTurn = (true);
			this.RemoveActiveList(enemyNo);
		}
		
		/// <summary>
		/// Reports the slot's turn-ended flag, not whether the enemy is dead.
		/// </summary>
		public bool IsDeadTurn(int enemyNo)
		{
			return this.enemyClasses[enemyNo].isTurnEndedFlag;
		}
		
#endregion
		
#region 特殊   反応
		
		/// <summary>
		/// Pulls active enemies toward (x, y), nearest first by radial distance. Each enemy takes
		/// the first free, movable cell along the ray pointing from the centre toward it, up to
		/// `distance` steps out.
		/// </summary>
		public void ConveneEnemy(int x, int y, int distance)
		{
			MapManager mapManager = MapManager.Instance;
			MapDistanceDistribution map = new MapDistanceDistribution();
			map.GenerateRadially(x, y);
			var list = new List<KeyValuePair<int, int>>(128);

			foreach (var no in this.actionList) {
				list.Add(new KeyValuePair<int, int>(no, map.GetValue(enemyClasses[no].position.x, enemyClasses[no].position.y, DIRECTION.NONE)));
			}
			// Sorts ascending by distance, so closer enemies claim the cells nearest the centre
			// first.
			list.Sort((a, b) => a.Value - b.Value);
			
			// Each row is one of eight rays: the first pair is the step direction, and the three
			// pairs are the cells tried around each base point.
			int[,,] _points = {
				{{0, -1}, { 1, -1}, {-1, -1}},// 1上左
				{{1, -1}, { 1,  0}, { 0, -1}},// 3右上
				{{1,  0}, { 1,  1}, { 1, -1}},// 5右
				{{1,  1}, { 0,  1}, { 1,  0}},// 7右下
				{{0,  1}, {-1,  1}, { 1,  1}},// 9下
				{{-1, 1}, {-1,  0}, { 0,  1}},// 11左下
				{{-1, 0}, {-1, -1}, {-1,  1}},// 13左
				{{-1,-1}, { 0, -1}, {-1,  0}},// 15左上
			};
			for (int i = list.Count, no = 0; no < i; ++no) {
				KeyValuePair<int, int> enemyNoDistance = list[no];
				int POINTS_NO = 0;
				if (enemyClasses[enemyNoDistance.Key].IsDead) {
					continue;
				}
				// Picks the ray from the enemy's side of the centre. For example, an enemy at (x +
				// 3, y) uses row 2, so step 0 tries (x+1, y), (x+1, y+1) and (x+1, y-1).
				if (enemyClasses[enemyNoDistance.Key].position.x == x) {
					POINTS_NO = (enemyClasses[enemyNoDistance.Key].position.y < y ) ? 0 : 4;
				} else if (enemyClasses[enemyNoDistance.Key].position.y == y) {
					POINTS_NO = (enemyClasses[enemyNoDistance.Key].position.x < x ) ? 6 : 2;
				} else if (enemyClasses[enemyNoDistance.Key].position.x > x ) {
					POINTS_NO = (enemyClasses[enemyNoDistance.Key].position.y < y ) ? 1: 3;
				} else {
					POINTS_NO = enemyClasses[enemyNoDistance.Key].position.y < y ? 7: 5;
				}
				for (int step = 0; step < distance; ++step) {
					int baseX = x + _points[POINTS_NO, 0, 0] * step;
					int baseY = y + _points[POINTS_NO, 0, 1] * step;
					for (int try_ = 0; try_ < 3; ++try_) {
						int tx = baseX + _points[POINTS_NO, try_, 0];
						int ty = baseY + _points[POINTS_NO, try_, 1];
						// The map cell's slot byte is moved along with the enemy, and its room
						// number is updated from the new cell.
						if (mapManager.mapArray[tx, ty].enemyNo == 0 && mapManager.IsMovableEnemy(enemyClasses[enemyNoDistance.Key].walkflyType, tx, ty)) {
							byte enemyno = mapManager.mapArray[enemyClasses[enemyNoDistance.Key].position.x, enemyClasses[enemyNoDistance.Key].position.y].enemyNo;
							mapManager.mapArray[enemyClasses[enemyNoDistance.Key].position.x, enemyClasses[enemyNoDistance.Key].position.y].enemyNo = 0;
							enemyClasses[enemyNoDistance.Key].position.Set(tx, ty);
							enemyClasses[enemyNoDistance.Key].inRoomNo = mapManager.mapArray[enemyClasses[enemyNoDistance.Key].position.x, enemyClasses[enemyNoDistance.Key].position.y].roomNo;
							mapManager.mapArray[enemyClasses[enemyNoDistance.Key].position.x, enemyClasses[enemyNoDistance.Key].position.y].enemyNo = enemyno;
							// Setting both counters past their limits ends both loops once the
							// enemy has been placed.
							try_ = 999;
							step = 999;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Copies an enemy into a free slot on the first of the four `vec4` neighbours that
		/// `IsMovableEnemy` accepts for move type 0. Returns false when no slot is free or no
		/// neighbour qualifies.
		/// </summary>
		public bool Split(int enemyNo)
		{
			MapManager mapManager = MapManager.Instance;
			
			// The slot is picked before a cell is found; if no cell qualifies, the slot stays dead
			// and can be picked again later.
			var targetEnemyNo = this.UnusedEnemyNo(0);
			// 敵が満員
			if (targetEnemyNo == 0) {
				return false;
			}
			for (int direction = 0; direction < 4; ++direction) {
				int points_x = this.enemyClasses[enemyNo].position.x + DirectionHelper.vec4[direction, 0];
				int points_y = this.enemyClasses[enemyNo].position.y + DirectionHelper.vec4[direction, 1];
				if (!mapManager.IsMovableEnemy(0, points_x, points_y)) {    // 他キャラに対してｉｆ文
					continue;
				}
				EnemyClass enemyClass = this.enemyClasses[targetEnemyNo];
				enemyClass.Reset();
				enemyClass.position.Set(points_x, points_y);
				enemyClass.excelId = this.enemyClasses[enemyNo].excelId;
				
				// SplitCopy is called with the splitting enemy as its argument.
				enemyClass.SplitCopy(this.enemyClasses[enemyNo]);
				// Runs the script's "CreateAfter" hook after the copy, so the hook sees the copied
				// data.
				enemyClass.ExecuteScript("CreateAfter", enemyClass);

				AddActiveList(enemyClass);
				mapManager.mapArray[enemyClass.position.x, enemyClass.position.y].enemyNo = (byte)enemyClass.enemyNo;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Wakes each enemy standing on a cell of the room unless it has DoNotSleep or
		/// TUTORIAL_SLEEP. For each one woken, it queues the system command S06 with the enemy's
		/// slot before calling `WakedUp`.
		/// </summary>
		public void RoomWarning(int roomNo)
		{
			MapManager mapManager = MapManager.Instance;

			var list = new List<POINT>(mapManager.roomDict[roomNo].position);
			for (int i = list.Count, x = 0; x < i; ++x) {
				POINT pos = list[x];
				if (mapManager.mapArray[pos.x, pos.y].enemyNo != (0)) { 
					int enemyNo = (int)mapManager.mapArray[pos.x, pos.y].enemyNo;
					if (!this.enemyClasses[enemyNo].DoNotSleep) {
						if (this.enemyClasses[enemyNo].IsDriverParam("TUTORIAL_SLEEP")) {
							continue;
						}
						COMMAND.Helper.Add(new COMMAND.DATA(ACTION.SYSTEM, "S06") { targetNo = this.enemyClasses[enemyNo].enemyNo});
						this.enemyClasses[enemyNo].WakedUp();
					}
				}
			}
		}
		
		/// <summary>
		/// Turns deep sleepers in the room into normal sleepers by moving their deep sleep count
		/// into `sleepRateCount` and zeroing the deep count.
		/// </summary>
		public void RoomAlarm(int roomNo)
		{
			MapManager mapManager = MapManager.Instance;
			var list = new List<POINT>(mapManager.roomDict[roomNo].position);
			for (int i = list.Count, x = 0; x < i; ++x) {
				POINT pos = list[x];
				if (mapManager.mapArray[pos.x, pos.y].enemyNo != (0)) { 
					int enemyNo = (int)mapManager.mapArray[pos.x, pos.y].enemyNo;
					if (this.enemyClasses[enemyNo].IsDeepSleep) {
						enemyClasses[enemyNo].sleepRateCount = this.enemyClasses[enemyNo].deepSleepRateCount;
						enemyClasses[enemyNo].deepSleepRateCount = 0;
					}
				}
			}
		}
		
#endregion
		
#region useful
		
		/// <summary>
		/// Parses "code,weight,code,weight…" and draws one entry by weight. If the weights add up
		/// to less than 255, the rest becomes a no-item weight. For example, "A,50,B,100" gives
		/// weights [50, 100, 105]; drawing index 2 means no item. An empty string, a no-item draw
		/// or a full item table leaves `haveItemNo` at 0.
		/// </summary>
		public void SetEnemydropItemCommonProcessing(EnemyClass enemyObject, string dropItem255)
		{
			MapManager mapManaer = MapManager.Instance;
			if (dropItem255 == string.Empty) {
				enemyObject.haveItemNo = 0;
				return;
			}
			List<string> itemcodeList = new List<string>();
			List<int> probList = new List<int>();
			int probsum = 0;
			string[] str_splt = dropItem255.Split(',');
			for(int i = 0; i < str_splt.Length; i += 2) {
				itemcodeList.Add(str_splt[i].ToString().Trim());
				var prob = int.Parse(str_splt[i + 1].ToString().Trim());
				probList.Add(prob);
				probsum += prob;
			}
			if (probsum < 255) {
				probList.Add(255 - probsum);
				probsum = 255;
			}
			var _index = RogueDataManager.Random.ListLots(ref probList, ref probsum);
			if (_index >= itemcodeList.Count) {
				enemyObject.haveItemNo = 0;
				return;
			}
			
			int itemNo = mapManaer.FindNewItemNoForHaveEnemy();
			if (itemNo == 0) {// 空きがないなら無効
				enemyObject.haveItemNo = 0;
				return;
			}
			
			Master.Item itemData = ExcelDataManager.Instance.GetItemFromItemCode(itemcodeList[_index]);
			
			enemyObject.haveItemNo = itemNo;
			int stackCount = 0;
			if (itemData.Type == "SLING") {
				stackCount = RogueDataManager.Random.RangeInt(1, 11);// パチンコダマは10個出現
			}
			MAP.ITEM.DATA _itemObject = new MAP.ITEM.DATA();
			_itemObject.itemNo = itemNo;
			_itemObject.excelId = itemData.Id;
			_itemObject.durability = itemData.Durability;
			_itemObject.attackPercent = 100;
			_itemObject.defensePercent = 100;
			_itemObject.stackCount = stackCount;
			_itemObject.isShowBit = (1);
			mapManaer.AddHaveEnemyItem(_itemObject);
		}
		
		/// <summary>
		/// Accepts either a single amount "n" or a range "min-max", and multiplies by the player's
		/// gold rate unless the enemy is ROCK. For example, "10" with a rate of 1.5 gives (int)15.0
		/// = 15 gold. An empty string sets the gold to 0.
		/// </summary>
		public void setEnemydropGoldCommonProcessing(EnemyClass enemyObject, string dropGold)
		{
			if (dropGold == string.Empty) {
				enemyObject.gold = 0;
				return;
			}
			var splitGold = dropGold.Split('-');
			float goldRate = enemyObject.IsContainsDriverParam("ROCK") ? 1 : PlayerManager.Instance.playerClass.goldRate;
			if (splitGold.Length == 1) {
				enemyObject.gold = (int)(int.Parse(splitGold[0]) * goldRate);
			} else {
				enemyObject.gold = (int)(RogueDataManager.Random.RangeInt(int.Parse(splitGold[0]), int.Parse(splitGold[1]) + 1) * goldRate);
			}
		}
		
		/// <summary>
		/// The fang's card id comes from the enemy data for the slot's current excel id; the other
		/// values are stored as given.
		/// </summary>
		public void AddFang(int enemyNo, int level, int plusHp, int plusAttack, int plusDefense)
		{
			var enemyInfo = ExcelDataManager.Instance.GetEnemyData(this.enemyClasses[enemyNo].excelId);
			this.enemyClasses[enemyNo].haveFangNo = enemyInfo.CardId;
			this.enemyClasses[enemyNo].haveFangLevel = level;
			this.enemyClasses[enemyNo].haveFangPlusHp = plusHp;
			this.enemyClasses[enemyNo].haveFangPlusAttack = plusAttack;
			this.enemyClasses[enemyNo].haveFangPlusDefense = plusDefense;
		}

		/// <summary>
		/// Rebuilds the walking (index 0) and flying (index 1) distance maps around the player,
		/// with argument 5, only when the player's position differs from the last build.
		/// </summary>
		public void CreateTempObjectMapping()
		{
			var player = PlayerManager.Instance;
			if (tempPlayerDistancePosition.Equals(player.playerClass.position) == false) {
				this.tempPlayerDistancePosition.Set(player.playerClass.position);
				this.tempPlayerDistance[0].Reset();
				this.tempPlayerDistance[0].GenerateInRoomDistanceForWalk(player.playerClass.position.x, player.playerClass.position.y, 5);
				this.tempPlayerDistance[1].Reset();
				this.tempPlayerDistance[1].GenerateInRoomDistanceForFly(player.playerClass.position.x, player.playerClass.position.y, 5);
			}
		}

		/// <summary>
		/// Fills `gridData` for this move type, then, when the player is in a room and is not the
		/// goal, resets the player's cell the same way `writeGridData` resets cells that cannot be
		/// entered. Finally it runs the shared path finder on the buffer.
		/// </summary>
		public List<PathFinderNode> GeneratePath(int walkflyType, POINT start, POINT goal, bool goalObjectFlag = true)
		{
			var player = PlayerManager.Instance;
			this.writeGridData(walkflyType, start, goal, goalObjectFlag);
			if (player.playerClass.inRoomNo != 0 && player.playerClass.position.Equals(goal) == false) {
				this.gridData[player.playerClass.position.x, player.playerClass.position.y].Reset();
			}
			return this.RoutePathGenerator.FindPath(ref this.gridData, start, goal, true, 100);
		}

		/// <summary>
		/// Same as `GeneratePath`, but first adds 2 to the cost of every passable cell in the 3×3
		/// block around the player, so routes avoid passing next to the player. The player's own
		/// cell is always reset.
		/// </summary>
		public List<PathFinderNode> GeneratePathForFeel(int walkflyType, POINT start, POINT goal)
		{
			var player = PlayerManager.Instance;
			this.writeGridData(walkflyType, start, goal, true);
			for(int y = player.playerClass.position.y - 1; y <= player.playerClass.position.y + 1; ++y) {
				for (int x = player.playerClass.position.x - 1; x <= player.playerClass.position.x + 1; ++x) {
					if (this.gridData[x,y].direction != (byte)DIRECTION.NONE) {
						this.gridData[x,y].cost += 2;
					}
				}
			}
			this.gridData[player.playerClass.position.x, player.playerClass.position.y].Reset();
			return this.RoutePathGenerator.FindPath(ref this.gridData, start, goal, true, 100);
		}

		/// <summary>
		/// Writes the path-finding buffer for one search. When start and goal are in the same room,
		/// only that room's cells are opened. Otherwise the whole playable area is opened by floor
		/// type, with water also passable for flyers. The start cell is always opened, and the goal
		/// too when `goalObjectFlag` is false and the player is not standing on it.
		/// </summary>
		private void writeGridData(int walkflyType, POINT start, POINT goal, bool goalObjectFlag = true)
		{
			var floorArray = MapManager.Instance.mapArray;
			var roomDict = MapManager.Instance.roomDict;
			// 二つのデータを払った地点がおなじ部屋なら 経路探索の移動範囲は部屋の中だけ
			int x, y;
			RogueLib.FLOOR.TYPE fType;
			int roomNo = floorArray[start.x, start.y].roomNo;
			// Same-room case: everything is reset first, so corridors and other rooms stay closed.
			if (roomNo != 0 && roomNo == floorArray[goal.x, goal.y].roomNo) {
				// 通路は場外
				for(y = 4; y <= 62; ++y) {
					for (x = 2; x <= 38; ++x) {
						gridData[x,y].Reset();
					}
				}
				// プレイヤーが部屋にいる状態の行き先は NPCがプレイヤーにいどうするとき
				if (PlayerManager.Instance.playerClass.inRoomNo == roomNo) {
					if (walkflyType == (int)ENEMY.MOVE_TYPE.FLY) {
						foreach (KeyValuePair<int, int> pos_ in roomDict[roomNo].maskPattern) {
							// Mask keys encode y * 128 + x; for example, key 650 gives y = 5 and x
							// = 10.
							y = pos_.Key / 128;
							x = pos_.Key % 128;
							fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
							switch (fType) {
								case RogueLib.FLOOR.TYPE.FLOOR:
								case RogueLib.FLOOR.TYPE.WATER:
									if (floorArray[x,y].enemyNo != (0)) {
										// 目的地に敵がいたらAn4*の逃走経路として処理する
										var a = this.enemyClasses[(int)floorArray[x,y].enemyNo];
										if (a.IsContainsDriverParam("ROCK")) {
											break;
										}
										if (a.actionMode == ACTION_MODE.SLEEP ||
										    a.actionMode == ACTION_MODE.WAIT ||
										    a.actionMode == ACTION_MODE.HIDE) {
											break;
										}
										gridData[x,y].direction = (floorArray[x,y].flyMoveBit);
										gridData[x,y].cost = (40);
									} else {
										gridData[x,y].direction = (floorArray[x,y].flyMoveBit);
										gridData[x,y].cost = (1);
									}
									break;
							}
						}
					} else {
						foreach (KeyValuePair<int, int> pos_ in roomDict[roomNo].maskPattern) {
							y = pos_.Key / 128;
							x = pos_.Key % 128;
							fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
							if (fType != RogueLib.FLOOR.TYPE.FLOOR) {
								continue;
							}// 行けない場所は経路探索を行わせない
							if (floorArray[x,y].enemyNo != (0)) {
								// 目的地に敵がいたらAn4*の逃走経路として処理する
								var a = this.enemyClasses[(int)floorArray[x,y].enemyNo];
								if (a.IsContainsDriverParam("ROCK")) {
									continue;
								}
								if (a.actionMode == ACTION_MODE.SLEEP ||
								    a.actionMode == ACTION_MODE.WAIT ||
								    a.actionMode == ACTION_MODE.HIDE) {
									continue;
								}
								gridData[x,y].direction = (floorArray[x,y].walkMoveBit);
								gridData[x,y].cost = (40);
							} else {
								gridData[x,y].direction = (floorArray[x,y].walkMoveBit);
								gridData[x,y].cost = (1);
							}
						}
					}
				} else {
					if (walkflyType == (int)ENEMY.MOVE_TYPE.FLY) {
						foreach (KeyValuePair<int, int> pos_ in roomDict[roomNo].maskPattern) {
							y = pos_.Key / 128;
							x = pos_.Key % 128;
							fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
							switch (fType) {
								case RogueLib.FLOOR.TYPE.FLOOR:
								case RogueLib.FLOOR.TYPE.WATER:
									if (floorArray[x,y].enemyNo != (0)) { // 目的地に敵がいたら部屋が違うので行かない
									} else {
										gridData[x,y].direction = (floorArray[x,y].flyMoveBit);
										gridData[x,y].cost = (1);
									}
									break;
							}
						}
					} else {
						foreach (KeyValuePair<int, int> pos_ in roomDict[roomNo].maskPattern) {
							y = pos_.Key / 128;
							x = pos_.Key % 128;
							fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
							if (fType != RogueLib.FLOOR.TYPE.FLOOR) { // 行けない場所は経路探索を行わせない
								continue;
							}
							if (floorArray[x,y].enemyNo != (0)) { // 目的地に敵がいたら部屋が違うので行かない
								continue;
							}
							gridData[x,y].direction = (floorArray[x,y].walkMoveBit);
							gridData[x,y].cost = (1);
						}
					}
				}
			} else {
				// 二つのデータを払った地点がちがう部屋なら通路にはいけない
				if (floorArray[start.x, start.y].roomNo != (0) && floorArray[start.x, start.y].roomNo == floorArray[goal.x, goal.y].roomNo) {
					if (walkflyType == (int)ENEMY.MOVE_TYPE.FLY) {
						for(y = 4; y <= 62; ++y) {
							for (x = 2; x <= 38; ++x) {
								fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
								if (fType != RogueLib.FLOOR.TYPE.FLOOR &&
								    fType != RogueLib.FLOOR.TYPE.WATER) { // 行けない場所は経路探索を行わせない
									this.gridData[x,y].Reset();
								} else if (floorArray[x,y].enemyNo != (0)) { // 目的地に敵がいたら部屋が違うので行かない
									this.gridData[x,y].Reset();
								} else {
									this.gridData[x,y].direction = (floorArray[x,y].flyMoveBit);
									this.gridData[x,y].cost = (1);
								}
							}
						}
					} else {
						for(y = 4; y <= 62; ++y) {
							for (x = 2; x <= 38; ++x) {
								fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
								if (fType != RogueLib.FLOOR.TYPE.FLOOR) { // 行けない場所は経路探索を行わせない
									this.gridData[x,y].Reset();
								} else if (floorArray[x,y].enemyNo != (0)) { // 目的地に敵がいたら部屋が違うので行かない
									this.gridData[x,y].Reset();
								} else {
									this.gridData[x,y].direction = (floorArray[x,y].walkMoveBit);
									this.gridData[x,y].cost = (1);
								}
							}
						}
					}
				} else {
					// Different rooms or corridors: every floor cell in the playable area is
					// opened at cost 1, and water is opened as well for flyers, regardless of
					// which enemies stand there.
					if (walkflyType == (int)ENEMY.MOVE_TYPE.FLY) {
						for(y = 4; y <= 62; ++y) {
							for (x = 2; x <= 38; ++x) {
								fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
								if (fType != RogueLib.FLOOR.TYPE.FLOOR && fType != RogueLib.FLOOR.TYPE.WATER) { // 行けない場所は経路探索を行わせない
									this.gridData[x,y].Reset();
								} else {
									this.gridData[x,y].direction = (floorArray[x,y].flyMoveBit);
									this.gridData[x,y].cost = (1);
								}
							}
						}
					} else {
						for(y = 4; y <= 62; ++y) {
							for (x = 2; x <= 38; ++x) {
								fType = (RogueLib.FLOOR.TYPE)floorArray[x,y].floorBit;
								if (fType != RogueLib.FLOOR.TYPE.FLOOR) { // 行けない場所は経路探索を行わせない
									this.gridData[x,y].Reset();
								} else {
									this.gridData[x,y].direction = (floorArray[x,y].walkMoveBit);
									this.gridData[x,y].cost = (1);
								}
							}
						}
					}
				}
			}
			// データを払った地点は通過を認める
			if (walkflyType == (int)ENEMY.MOVE_TYPE.FLY) {
				this.gridData[start.x, start.y].direction = floorArray[start.x, start.y].flyMoveBit;
				this.gridData[start.x, start.y].cost = (1);
			} else {
				this.gridData[start.x, start.y].direction = floorArray[start.x, start.y].walkMoveBit;
				this.gridData[start.x, start.y].cost = (1);
			}
			// With `goalObjectFlag` false, the goal cell is opened even if it is occupied, unless
			// the player stands there.
			if (goalObjectFlag == false && PlayerManager.Instance.playerClass.position.Equals(goal) == false) {
				if (walkflyType == (int)ENEMY.MOVE_TYPE.FLY) {
					this.gridData[goal.x, goal.y].direction = floorArray[start.x, start.y].flyMoveBit;
					this.gridData[goal.x, goal.y].cost = (1);
				} else {
					this.gridData[goal.x, goal.y].direction = floorArray[start.x, start.y].walkMoveBit;
					this.gridData[goal.x, goal.y].cost = (1);
				}
			}
		}

		/// <summary>
		/// An enemy counts as a valid auto-target unless the slot is 0, the enemy is invisible, it
		/// is an unrevealed TRAPGOLD, or it has NotLOOK.
		/// </summary>
		public bool IsAutoTargetReady(int enemyNo)
		{
			if (enemyNo == 0) {
				return false;
			}
			var enemyClass = this.enemyClasses[enemyNo];
			if (enemyClass.IsInvisible) {
				return false;
			}
			if (enemyClass.IsDriverParam("TRAPGOLD") && !enemyClass.IsRevelation) {
				return false;
			}
			if (enemyClass.IsDriverParam("NotLOOK")) {
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// True if any living enemy in the given room has a status ailment; room 0 always gives
		/// false.
		/// </summary>
		public static bool IsStatusAilment(int roomNo)
		{
			var mng = EnemyManager.Instance;
			if (roomNo == 0) {
				return false;
			}// 部屋外は攻撃
			for(int no = 1; no <= 128; ++no) {
				if (mng.enemyClasses[no].IsDead == false  &&
				    mng.enemyClasses[no].inRoomNo == roomNo &&
				    mng.enemyClasses[no].IsStatusAilment()) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns the enemy's 1-based position in the action order, or 0 if it is not active.
		/// </summary>
		public int GetActionOrder(int enemyNo)
		{
			var result = 0;
			foreach (var actionNo in this.actionList) {
				result++;
				if (actionNo == enemyNo) {
					return result;
				}
			}
			return 0;
		}
		/// <summary>
		/// Searches a list copy of every slot, including slot 0 and dead slots, so callers must
		/// filter those themselves.
		/// </summary>
		public IEnumerable<EnemyClass> FindAll(Predicate<EnemyClass> match)
		{
			return this.enemyClasses.ToList().FindAll(match);
		}
#endregion
	}
}
