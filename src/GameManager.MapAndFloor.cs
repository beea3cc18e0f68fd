/*
 * Keeps the dungeon view in step with the game engine: it moves the map root and map chips to
 * follow the player, keeps only the tiles near the player active, and updates enemy draw depth and
 * minimap icons. It also syncs item and trap objects and rebuilds a floor. The rebuild runs
 * floorReset or floorResetCoroutine1 (restore a saved state or load the next stage), then
 * floorResetP (generate terrain with retries). floorReset then calls prepareGame, which rebuilds
 * items, traps, goals, effects and enemies before calling updateMap. lastplayer_x/lastplayer_y
 * hold the player's previous cell; movement differences and enemy depth are measured from them, so
 * the order in which they are updated matters.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using RogueLib;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Debug = UnityEngine.Debug;
using RenriRia.CS;
using UniRx;

/// <summary>
/// ゲーム画面に作戦マネージャー
/// </summary>
public partial class GameManager : MonoSingleton<GameManager>
{
	/// <summary>
	/// マップを即時更新_移動なし
	/// </summary>
	public virtual void updateMapDirect ()
	{
		// direct=true snaps the view even if the player has not moved, and teleport=false makes
		// UpdateMapPlayer use MapChipManager.Move rather than MoveTeleport.
		updateMap (true, false);
	}

	/// <summary>
	/// プレイヤーのマップ位置を即時更新_移動あり
	/// ダメージ時にデモモードで移動した位置も指定する
	/// </summary>
	/// <param name="pos">Position.</param>
	public void updateDirectPlayer (POINT pos)
	{
		// The difference is previous minus new; from (10,5) to (11,5) gives diff_x -1 and diff_y
		// 0. lastplayer_x/y are not updated here, so a later UpdateMapPlayer call still measures
		// from the earlier cell.
		int diff_x = lastplayer_x - pos.x;
		int diff_y = lastplayer_y - pos.y;
		if (diff_x == 0 && diff_y == 0) {
			return;
		}
		if (diff_x != 0 || diff_y != 0) {
			// A Manhattan distance of 1 is a single step and uses CalcModeDemoDurationTime(false).
			// A jump of two or more cells, such as (10,5) to (12,6), uses the true variant.
			if (Mathf.Abs (diff_x) + Mathf.Abs (diff_y) > 1) {
				moveDemoDurationTime = CalcModeDemoDurationTime (true);
			} else {
				moveDemoDurationTime = CalcModeDemoDurationTime (false);
			}
			int roomNo = RogueEngine.Instance.GetRoomNo (pos.x, pos.y);
			SingletonMonoBehaviour<MapChipManager>.Instance.TweenMove (pos.x, pos.y, roomNo, moveDemoDurationTime, gameObject, false);
			// The map root moves opposite to the player, x negated and y kept. Cell (3,4) gives
			// (-3*MC_WIDTH, 4*MC_HEIGHT), which cancels the enemy placement (MC_WIDTH*x,
			// -MC_HEIGHT*y) used in UpdateEnemy and keeps the player's cell at the view origin.
			_mapRoot.GetComponent<TweenPosition> ().from = _mapRoot.transform.localPosition;
			_mapRoot.GetComponent<TweenPosition> ().to = new Vector3 (pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);
			_mapRoot.GetComponent<TweenPosition> ().duration = moveDemoDurationTime;
			_mapRoot.GetComponent<TweenPosition> ().ResetToBeginning ();
			_mapRoot.GetComponent<TweenPosition> ().PlayForward ();
			// Clears per-move flags and stamps the tween start time, so code reading
			// moveDemoStartTime with moveDemoDurationTime can tell when the move ends.
			isStairDialogFirst = true;
			isDropedItem = false;
			moveDemoStartTime = Time.time;
			isMove = true;
		}
	}

	/// <summary>
	/// マップを更新_移動あり
	/// ダメージ時にデモモードで移動した位置も指定する
	/// </summary>
	public virtual void updateMap (bool direct, bool teleport)
	{
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		UpdateMapPlayer (player.position, direct, teleport, false);
	}

	/// <summary>
	/// The active window is 9 columns wide, centred on centerX, and drawMapHeight rows tall,
	/// starting 6 rows above centerY. Centre (20,30) covers columns 16 to 24 and rows from 24.
	/// Tiles outside the window are deactivated, and SetActive is only called when a tile's state
	/// actually changes.
	/// </summary>
	public void UpdateMapActive (int centerX, int centerY)
	{
		//マップ中心周辺のエリアだけアクティブでそれ以外は眠る
		const int width = 9;

		//左下の起点
		int sx = centerX - width / 2;
		int sy = centerY - 6;

		// j walks the 68 rows and i the 42 columns of mapObjectArray[x,y]. A window hanging past
		// an edge is simply clipped by the range test.
		for (int j = 0; j < 68; j++) {
			for (int i = 0; i < 42; i++) {
				if (mapObjectArray [i, j] != null) {
					if (i >= sx && i < sx + width && j >= sy && j < sy + drawMapHeight) {
						if (!mapObjectArray [i, j].gameObject.activeSelf) {
							mapObjectArray [i, j].gameObject.SetActive (true);
						}
					} else {
						if (mapObjectArray [i, j].gameObject.activeSelf) {
							mapObjectArray [i, j].gameObject.SetActive (false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 当プログラムでの表示座標系における行と列の定義は[列,行]です。
	/// GetRoomNoは引数が[X座標,Y座標]で返り値がその座標における部屋番号を返します。
	/// </summary>
	public void UpdateMapPlayer (POINT pos, bool direct, bool isTeleport, bool isBlowback)
	{
		int diff_x = lastplayer_x - pos.x;
		int diff_y = lastplayer_y - pos.y;
		// Non-direct calls with no movement return at once. Direct calls always continue, so they
		// can refresh the view in place.
		if (!direct && diff_x == 0 && diff_y == 0) {
			return;
		}
		// While reserveEffect is 4, non-direct updates are skipped entirely, including the
		// lastplayer bookkeeping at the end.
		if (!direct && reserveEffect == 4) {
			return;
		}
		footonButton.SetActive (false);
		MapManager mm = MapManager.Instance;
		// Standing on a door cell records it through PushDoneDoors.
		if (mm.mapArray [pos.x, pos.y].isDoorBit != 0) {
			PushDoneDoors (pos.x, pos.y);
		}
		// RecordWalkData runs on every update that passes the guards above, unlike ClearWalkData
		// in prepareGame, which is checked for first.
		ScriptMachine.Instance.Execute("RecordWalkData");

		miniMapManager.draw ();
		// The minimap and the active tile window are recentred on the new cell before the root
		// moves.
		UpdateMapActive (pos.x, pos.y);
		// The direct path sets the root position at once with no tween. isTeleport only chooses
		// which MapChipManager move is used.
		if (direct) {
			int roomNo = RogueEngine.Instance.GetRoomNo (pos.x, pos.y);
			if (isTeleport) {
				SingletonMonoBehaviour<MapChipManager>.Instance.MoveTeleport (pos.x, pos.y, roomNo);
			} else {
				SingletonMonoBehaviour<MapChipManager>.Instance.Move (pos.x, pos.y, roomNo);
			}
			_mapRoot.transform.localPosition = new Vector3 (pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);
		} else if (diff_x != 0 || diff_y != 0) {
			if (Mathf.Abs (diff_x) + Mathf.Abs (diff_y) > 1) {
				moveDemoDurationTime = CalcModeDemoDurationTime (true);
			} else {
				moveDemoDurationTime = CalcModeDemoDurationTime (false);
			}
			int roomNo = RogueEngine.Instance.GetRoomNo (pos.x, pos.y);
			SingletonMonoBehaviour<MapChipManager>.Instance.TweenMove (pos.x, pos.y, roomNo, moveDemoDurationTime, gameObject, isBlowback);
			_mapRoot.GetComponent<TweenPosition> ().from = _mapRoot.transform.localPosition;
			_mapRoot.GetComponent<TweenPosition> ().to = new Vector3 (pos.x * -MC_WIDTH, pos.y * MC_HEIGHT, 0);
			_mapRoot.GetComponent<TweenPosition> ().duration = moveDemoDurationTime;
			_mapRoot.GetComponent<TweenPosition> ().ResetToBeginning ();
			_mapRoot.GetComponent<TweenPosition> ().PlayForward ();
			isStairDialogFirst = true;
			isDropedItem = false;
			moveDemoStartTime = Time.time;
			isMove = true;
			stoppedTime = 0;
		}
		// Enemies in actionList are placed while lastplayer still holds the old cell, then every
		// non-null enemy is placed again after the update below. Depth therefore ends up based on
		// the new position.
		foreach (int i in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses [i];
			UpdateEnemyPosition (enemy, enemy.position);
		}
		lastplayer_x = pos.x;
		lastplayer_y = pos.y;
		// UpdateBraveCursor reads lastplayer_x/y, so it must run after they are updated.
		UpdateBraveCursor ();

		SetLightMapMove ();

		IEnumerable<EnemyClass> enemies = RogueLib.EnemyManager.Instance.enemyClasses.Where (x => x != null);
		enemies.ToList ().ForEach (delegate(EnemyClass enemy) {
			UpdateEnemyPosition (enemy, enemy.position);
		});
	}

	/// <summary>
	/// ブレイブ可能の際、十字キーを変更する
	/// </summary>
	public void UpdateBraveCursor ()
	{
		MapManager mm = MapManager.Instance;
		// Brave is enabled only when FindAround with radius 1 returns all 8 neighbours as flyable.
		// Any blocked neighbour, or the player fading in, turns it off.
		bool is_brave = mm.PathFinder.FindAround (new POINT (lastplayer_x, lastplayer_y), 1, false, mm.FloorIsFlyable).Count == 8;
		is_brave = is_brave && !(_playerManager.is_fadein);
		_playerManager.SetBrave (is_brave);
		BraveChainGuage.instance.BraveEnabled = is_brave;
	}

	/// <summary>
	/// ブレイブ可能の際、十字キーを変更する　防具の部分ブレイブ不可状態の場合はブレイブ処理を通らない為
	/// </summary>
	public void HideBraveCursor ()
	{
		// Turns brave off without checking the neighbours.
		_playerManager.SetBrave (false);
		BraveChainGuage.instance.BraveEnabled = false;
	}

	/// <summary>
	/// 状態異常のビジュアルを変更する
	/// </summary>
	public virtual void UpdateEnemyStatusIcon (int enemyNo)
	{
		// With no view object for this enemy number, an error is logged and nothing changes.
		if (enemyObjectArray [enemyNo] == null) {
			Debug.LogError ("UpdateEnemyStatusIcon error " + enemyNo);
			return;
		}
		enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().UpdateStatusIcon ();
	}

	/// <summary>
	/// 敵のポジションを変更する
	/// </summary>
	public virtual void UpdateEnemyPosition (EnemyClass enemy, POINT enemyPosition)
	{
		int basey = 0;
		// The reference row is the smaller of the player's current y and lastplayer_y, so basey is
		// the enemy's row offset from whichever is higher on screen.
		basey = RogueLib.PlayerManager.Instance.playerClass.position.y - lastplayer_y < 0 ? enemyPosition.y - RogueLib.PlayerManager.Instance.playerClass.position.y : enemyPosition.y - lastplayer_y;

		// Enemies below the reference row get drawMapHeight+basey, and the rest get 8+basey,
		// clamped to 2..30. For example, basey -3 gives 5 and basey -10 gives -2, which is clamped
		// to 2.
		int depth = (basey > 0) ? drawMapHeight + basey : 8 + basey;
		depth = Mathf.Clamp (depth, 2, 30);

		if (enemyObjectArray [enemy.enemyNo] != null) {
			enemyObjectArray [enemy.enemyNo].GetComponent<EnemyManager> ().SetDepth (depth);
		}

		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;

		//ミニマップへの表示を操作する
		bool drawFlag = viewFlag2 [enemyPosition.x, enemyPosition.y];
		if (drawFlag) {
			if (enemy.IsInvisible && !player.IsNightEye) {
				drawFlag = false;
			}
		} else if (enemy.IsMinimap) {
			drawFlag = true;
		} else if (player.IsEnemyEye) {
			if (enemy.IsDriverParam ("TRAPGOLD") && enemy.IsRevelation) {
				//金イベが出現済み
				drawFlag = true;
			} else if (enemy.IsDriverParam ("TRAPGOLD") && !(enemy.IsRevelation)) {
				//金乗っててまだ出現前
				drawFlag = false;
			} else if (!enemy.IsInvisible) {
				drawFlag = true;
			}
		}
		// The minimap icon is always moved to the enemy's cell; drawFlag only decides whether it
		// is drawn.
		miniMapManager.positionEnemy (enemy.enemyNo, enemyPosition.x, enemyPosition.y, drawFlag);
	}

	public virtual void UpdateEnemy (int enemyNo, POINT from, POINT to)
	{
		EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses [enemyNo];

		if (enemyObjectArray [enemyNo] == null) {
			return;
		}

		//ミニマップの座標を変更する
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		// For a living TRAPGOLD enemy while the player has night eye, the minimap shows the enemy
		// icon instead of the item icon.
		if (enemy.hitPoint != 0 && player.IsNightEye && enemy.IsDriverParam ("TRAPGOLD")) {
			if (enemy.IsRevelation) {
				//金出現済み
				miniMapManager.changeEnemyFromItem (enemyNo);
			} else if (player.IsNightEye) {
				//金未出現の場合のみ暗視で見えるように
				miniMapManager.changeEnemyFromItem (enemyNo);
			} else {
				miniMapManager.changeItemFromEnemy (enemyNo);
			}
		}

		// Grid to local pixels: x grows right and y grows downward as negative values. If x and y
		// are unchanged, the enemy only turns to enemy.direction.
		Vector3 localPosition = new Vector3 (MC_WIDTH * to.x, -MC_HEIGHT * to.y, 0);
		//移動の処理
		if (localPosition.x != enemyObjectArray [enemyNo].transform.localPosition.x || localPosition.y != enemyObjectArray [enemyNo].transform.localPosition.y) {
			enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().Move (enemyObjectArray [enemyNo].transform.localPosition, localPosition, enemy.direction);
		} else {
			enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().SetDirection (enemy.direction, false);
		}

		// Boss HP gauge is refreshed from the engine values on every enemy update.
		if (enemy.IsBoss) {
			_bosshpGaugeController.SetMaxHP (enemy.maxHitPoint);
			_bosshpGaugeController.SetNowHPbyDamage (enemy.hitPoint);
		}

		// Depth and minimap are updated first, then ShowEnemy uses viewFlag at the destination
		// cell to decide visibility.
		UpdateEnemyPosition (enemy, to);

		ShowEnemy (enemy, enemyNo, viewFlag [to.x, to.y]);
	}

	/// <summary>
	/// ミミック及びトラップ
	/// </summary>
	public virtual void updateItemTrap ()
	{
		//ワープの最中に呼ばない
		if (_playerManager.IsWarp) {
			// Nothing is synced while the player is warping.
			return;
		}

		// An item object is destroyed when its number is no longer a key in MapManager.itemDict,
		// and its minimap entry is removed as well.
		for (int itemNo = 0; itemNo < itemObjectArray.Length; itemNo++) {
			if (itemObjectArray [itemNo] != null && !MapManager.Instance.itemDict.ContainsKey (itemNo)) {
				DestroyImmediate (itemObjectArray [itemNo]);
				itemObjectArray [itemNo] = null;
				miniMapManager.deleteItem (ref itemNo);
			}
		}

		// A zero point means every trap is checked.
		updateTrap (new POINT (0, 0));

	}

	/// <summary>
	/// pos = 更新対象の座標
	/// </summary>
	public void updateTrap (POINT pos)
	{
		foreach (KeyValuePair<int, GameObject> trapObject in trapObjectArray) {
			// Keys are y*42 + x, so key 130 decodes to y 3, x 4. Because (0,0) means all traps, a
			// trap at cell (0,0) cannot be targeted alone.
			int y = Mathf.FloorToInt (trapObject.Key / 42);
			int x = trapObject.Key - (y * 42);
			if (pos.IsZero || (pos.x == x && pos.y == y)) {
				// Traps are only shown here, once their view bit is set, and are never hidden
				// again by this method.
				if (MapManager.Instance.mapArray [x, y].isViewTrapBit != 0 && !trapObject.Value.activeSelf) {
					trapObject.Value.SetActive (true);
					miniMapManager.showTrap (trapObject.Key, true);
				}
			}
		}
	}


	/// <summary>
	/// Builds a JSON object text with result, get_gold and play_time (integer part) as quoted
	/// strings, plus an empty dummy field.
	/// </summary>
	string makeResultData (string game_result)
	{
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		string result_data = "{" +
			"\"result\":\"" + game_result + "\"," +
			"\"get_gold\":\"" + player.gold + "\"," +
			"\"play_time\":\"" + (int)RogueEngine.Instance.SystemData.playTime + "\"," +
			"\"dummy\":\"\"" +
		                     " }";
		return result_data;
	}

	/// <summary>
	/// Coroutine form of the floor reset. It restores a saved state or generates the next floor,
	/// advances the engine one frame, then preloads enemy prefabs. Loads run one after another:
	/// living actionList enemies, the spawnList, then equipped fangs. progressNumber 71 to 78 marks
	/// how far it has got, and the frame rate is set to 60 on both the error and finish paths.
	/// </summary>
	private IEnumerator floorResetCoroutine1 ()
	{
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		bool isReaded = false;
		if (isNeedLoadData) {
			isNeedLoadData = false;
			// The saved state is deleted right after loading, whether or not the load succeeded,
			// so it is consumed once.
			isReaded = RogueEngine.Instance.StateLoad ();
			RogueEngine.Instance.StateDelete ();
			SingletonMonoBehaviour<MapChipManager>.Instance.ClearMap ();
			if (SingletonMonoBehaviour<MapBGManager>.Instance != null) {
				SingletonMonoBehaviour<MapBGManager>.Instance.ReleasePrefab ();
			}
			progressNumber = 71;
			if (isReaded) {
				maxStageNo = RogueEngine.Instance.GetStageCount (dungeonNo);
				stageNo = RogueEngine.Instance.GetFloorNo ();
				isClear = RogueEngine.Instance.SystemData.isClear;
			} else {
				// A failed load is reported through SendLog and flagged with IsPrepareGameError,
				// and the coroutine stops.
				StringBuilder sb = new StringBuilder ();
				sb.Append ("StateLoad Error\t" + LoadSaveManager.Instance.ErrorMessage);
				WebApiManager.Instance.SendLog (sb.ToString (), null);
				this.IsPrepareGame = false;
				this.IsPrepareGameError = true;
				Application.targetFrameRate = 60;
				yield break;
			}
			isAutoLoaded = true;
			// A restored player always starts facing south.
			RogueEngine.Instance.PlayerDirection(DIRECTION.SOUTH, false);
			_playerManager.SetDirection(DIRECTION.SOUTH);
		}
		progressNumber = 72;
		if (!isReaded) {
			//次階層部屋番号初期化
			inRoomNo = -1;
			// If the next stage cannot be loaded, BGM stops and the result scene starts instead of
			// a new floor.
			bool loadedStageFlag = RogueEngine.Instance.StageLoad (RogueEngine.Instance.Stage.stageId);
			if (!loadedStageFlag) {
				//次の階層を読み込めなかった場合
				SoundManager.StopBGM ();
				makeResultData (StringManager.T ("System:DUNGEON_RESULT_LAST_FLOOR_DOWN"));
				StartCoroutine (nextSceneResult ());
				yield break;
			}
			maxStageNo = RogueEngine.Instance.GetStageCount (dungeonNo);
			stageNo = RogueEngine.Instance.GetFloorNo ();
			RogueLib.STRUCT.STAGE param;
			param = new RogueLib.STRUCT.STAGE ();
			param.dungeonId = dungeonNo;
			param.stageId = RogueEngine.Instance.Stage.stageId;
			param.seed = RogueEngine.Instance.GetStageSeed (param.stageId, 0);
			param.randCounter = 0;

			// On floor 1, a nonzero dungeon Satiety sets satiety outright. Otherwise HelHeim adds
			// 50 and other dungeons add 10 per floor, so 5 floors add 50. A nonzero MaxSatiety
			// then replaces the cap, and satiety is clamped to it.
			if (stageNo == 1) {
				int _init_satiety = StageDataManager.Instance.dungeonDataDict [currentDungeonId].Satiety;
				if (_init_satiety != 0) {
					player.satiety = _init_satiety;
				} else if (IsHelHeim) {
					player.satiety += 50;
				} else {
					player.satiety += (10 * maxStageNo);
				}

				int _max_satiety = StageDataManager.Instance.dungeonDataDict [currentDungeonId].MaxSatiety;
				if (_max_satiety != 0) {
					player.maxSatiety = _max_satiety;
				}
				if (player.satiety > player.maxSatiety) {
					player.satiety = player.maxSatiety;
				}
            }

            floorResetP (param);
		}
		progressNumber = 73;

		// The engine advances one frame after the stage is ready, before prefabs are loaded.
		RogueEngine.Instance.UpdateFrame (false);
		progressNumber = 74;

		DestroyEnemyPrefabs ();

		progressNumber = 75;
		ExcelDataManager excelData = ExcelDataManager.Instance;
		foreach (int enemyNo in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemyObject = RogueLib.EnemyManager.Instance.enemyClasses [enemyNo];
			if (!enemyObject.IsDead) {
				// A nonzero mimeticExcelId takes priority over excelId. Each yield waits until
				// that prefab is loaded or cached.
				Master.Enemy excelEnemyData = excelData.GetEnemyData (enemyObject.mimeticExcelId != 0 ? enemyObject.mimeticExcelId : enemyObject.excelId);
				yield return LoadEnemyPrefab (excelEnemyData.PrefabId).StartAsCoroutine ();
			}
		}

		progressNumber = 76;

		foreach (int excelId in RogueLib.EnemyManager.Instance.spawnList) {
			Master.Enemy excelEnemyData = excelData.GetEnemyData (excelId);
			yield return LoadEnemyPrefab (excelEnemyData.PrefabId).StartAsCoroutine ();
		}


		progressNumber = 77;

		// Fang prefabs are loaded by the fang's EnemyNo, and empty slots are skipped.
		foreach(var fang in RogueLib.PlayerManager.Instance.playerClass.equippedFangs){
			if (fang.fang != null) {
				yield return LoadEnemyPrefab (fang.fang.EnemyNo).StartAsCoroutine ();
			}
		}


		progressNumber = 78;

        // Clearing IsPrepareGame marks preparation as done once all prefabs are present.
        IsPrepareGame = false;

		gearRestTurn.GetComponent<RestTurnGearManager> ().Reset ();

		Application.targetFrameRate = 60;
    }

	/// <summary>
	/// Emits the cached prefab for kind, or loads it asynchronously on subscribe. A loaded prefab
	/// is parented under the EnemyPrefabs sibling of the map root with zero scale, so it stays
	/// invisible, and is cached in _enemyPrefab. A failed load emits OnError.
	/// </summary>
	public System.IObservable<GameObject> LoadEnemyPrefab(int kind){
		return Observable.Create<GameObject> (observer => {
			if (_enemyPrefab [kind] == null) {
				Transform enemyPrefabsRoot = _mapRoot.transform.parent.FindChild ("EnemyPrefabs");
				EnemyManager.LoadAsync (kind, (GameObject eo) => {
					if (eo != null) {
						eo.transform.parent = enemyPrefabsRoot;
						eo.transform.localScale = Vector3.zero;
						_enemyPrefab [kind] = eo;
						observer.OnNext (eo);
						observer.OnCompleted ();
					}else{
						observer.OnError (new Exception ("Cannot load enemy prefab " + kind));
						observer.OnCompleted();
					}
				});
			}else{
				observer.OnNext (_enemyPrefab [kind]);
				observer.OnCompleted ();
			}
			return Disposable.Empty;
		});
	}

	public System.IObservable<object> LoadEnemyPrefabL(int kind){
		// Same stream, with each prefab typed as object.
		return LoadEnemyPrefab (kind).Select (o => (object)o);
	}

	/// <summary>
	/// ダンジョンのフロアをリセットする
	/// 次のフロアの情報を保持して、プレイヤー状態、敵位置、アイテム位置を更新していく
	/// Floor Class を解析して地図を生成していく
	/// </summary>
	public void floorReset ()
	{
		// Synchronous floor reset. The floor number is taken from the digits of the stage title,
		// so a title like "12F" gives 12, and the title must contain at least one digit.
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		bool isReaded = false;
		//再ロードの場合
		if (isNeedLoadData) {
			isNeedLoadData = false;
			isReaded = RogueEngine.Instance.StateLoad ();
			RogueEngine.Instance.StateDelete ();
			if (isReaded) {
				maxStageNo = RogueEngine.Instance.GetStageCount (dungeonNo);
				stageNo = Int32.Parse (Regex.Replace (RogueEngine.Instance.GetStageTitle (), "[^\\d]", String.Empty));
			}
			RogueEngine.Instance.PlayerDirection (DIRECTION.SOUTH, false);
			_playerManager.SetDirection (DIRECTION.SOUTH);
		}
		//次階層
		if (!isReaded) {
			//次階層部屋番号初期化
			inRoomNo = -1;
			bool loadedStageFlag = RogueEngine.Instance.StageLoad (RogueEngine.Instance.Stage.stageId);
			if (!loadedStageFlag) {
				//ラスダンなので、リザルト画面へGO!
				SoundManager.StopBGM ();
				makeResultData (StringManager.T ("System:DUNGEON_RESULT_LAST_FLOOR_DOWN"));
				StartCoroutine (nextSceneResult ());
				return;
			}
			maxStageNo = RogueEngine.Instance.GetStageCount (dungeonNo);
			stageNo = Int32.Parse (Regex.Replace (RogueEngine.Instance.GetStageTitle (), "[^\\d]", String.Empty));
			RogueLib.STRUCT.STAGE param;
			param = new RogueLib.STRUCT.STAGE ();
			param.dungeonId = dungeonNo;
			param.stageId = RogueEngine.Instance.Stage.stageId;
			param.seed = RogueEngine.Instance.GetStageSeed (param.stageId, 0);
			param.randCounter = 0;

			// Floor 1 adds satiety here with no per-dungeon override or cap.
			if (stageNo == 1) {
				if (IsHelHeim) {
					player.satiety += 50;
				} else {
					player.satiety += (10 * maxStageNo);
				}
			}

			floorResetP (param);
		}
		RogueEngine.Instance.UpdateFrame (false);
		// The state is saved after the frame update, and only then is the view rebuilt by
		// prepareGame.
		RogueEngine.Instance.StateSaveEnable ();
		RogueEngine.Instance.StateSave ();

		prepareGame ();

		// Configure.Condition runs each delegate only when the named tester condition is active.
		Configure.Condition ("tester.MaxArrow", delegate { player.arrow = 99; });
		Configure.Condition ("tester.MaxGold", delegate { player.gold = 1000000; });
		Configure.Condition ("tester.MaxExp", delegate { player.experience = 1500000; });
		gearRestTurn.GetComponent<RestTurnGearManager> ().Reset ();
	}
	/// <summary>
	/// ダンジョンのフロアをリセットする
	/// </summary>
	public virtual void floorResetP (RogueLib.STRUCT.STAGE param)
	{
		// Old map chips and background are cleared before terrain generation.
		SingletonMonoBehaviour<MapChipManager>.Instance.ClearMap ();
		if (SingletonMonoBehaviour<MapBGManager>.Instance != null) {
			SingletonMonoBehaviour<MapBGManager>.Instance.ReleasePrefab ();
		}

		// CreateStage gets up to 5 attempts, with a fresh seed from GetStageSeed after each
		// failure.
		int retryLimit = 5;
		while (retryLimit > 0) {
			//指定のステージIDで地形生成
			bool result = RogueEngine.Instance.CreateStage (param);
			if (result) {
				break;
			}
			retryLimit--;
			if (retryLimit > 0) {
				Configure.Condition ("Dev", delegate {
					Debug.LogWarning ("retry CreateStage:" + param.dungeonId + " " + param.stageId + " " + param.seed);
				});
				param.seed = RogueEngine.Instance.GetStageSeed (param.stageId, 0);
			}
		}

		//リトライしてもダメだった...
		if (retryLimit == 0) {
			StringBuilder sb = new StringBuilder ();
			sb.Append ("cant CreateStage\t" + "floorResetP" +
			"\t" + param.dungeonId +
			"\t" + param.stageId +
			"\t" + param.seed);
			WebApiManager.Instance.SendLog (sb.ToString (), null);
			ShowErrorDialog ("code:G00");
		}

		ViewMode = 0;
		RogueEngine.Instance.StartStage ();
	}

	/// <summary>
	/// ダンジョンのフロアをリセットする
	/// プレゼンテーション要素の処理
	/// </summary>
	private void prepareGame ()
	{

		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		// Level and HP are cached at floor start.
		now_level = player.level;
		now_hitpoint = player.hitPoint;
		now_maxhitpoint = player.maxHitPoint;
		isDispMap = false;

		miniMapManager.ResetFloor ();
		_uiController.ResetLockMiniMap ();
		string area_name = string.Empty;
		string dungeon_name = string.Empty;
		// Without area data both names stay empty and the mirage and cloud masks keep their
		// current state.
		Master.AreaData areaData = StageDataManager.Instance.dungeonDataDict [dungeonNo].area;
		if (areaData != null) {
			//地域見出し
			area_name = "〜 " + areaData.Name + " 〜";
			//簡易説明欄の地域名
			dungeon_name = StageDataManager.Instance.dungeonDataDict [dungeonNo].Description;
			string textureName = MapManager.Instance.StageData.TextureName.ToLower ();
			// Masks are toggled by whether the lowercased stage texture name appears in
			// fireMapTextures or treeMapTextures.
			MirageMask.SetActive (fireMapTextures.Contains (textureName));
			CloudMask.SetActive (treeMapTextures.Contains (textureName));

		}
		miniMapManager.SetAreaDungeonName (area_name, dungeon_name);

		//アイテムを消す
		for (int i = 0; i < itemObjectArray.Length; i++) {
			DestroyImmediate (itemObjectArray [i]);
			itemObjectArray [i] = null;
		}
		foreach (var trapObject in trapObjectArray) {
			UnityEngine.Object.Destroy (trapObject.Value);
		}
		trapObjectArray.Clear ();
		foreach (var goalObject in goalObjectArray) {
			UnityEngine.Object.Destroy (goalObject.Value);
		}
		goalObjectArray.Clear ();
		foreach (var item in effectObjectArray) {
			UnityEngine.Object.Destroy (item.Value);
		}
		effectObjectArray.Clear ();
		//マップオブジェクトをアップデートする
		lastplayer_x = player.position.x;
		lastplayer_y = player.position.y;

		//ミニマップ作成
		miniMapManager.ResetFloor ();
		// Each of the 42x68 cells feeds the minimap floor and creates any item, goal, trap or
		// event effect object it holds.
		for (int j = 0; j < 68; j++) {
			for (int i = 0; i < 42; i++) {
				miniMapManager.makeFloor (ref i, ref j, MapManager.Instance.mapArray [i, j].floorBit);

				//アイテムは座標に結びついているので、ついでにここで作ってしまう
				if (MapManager.Instance.mapArray [i, j].itemNo != 0) {
					makeItemObject (MapManager.Instance.mapArray [i, j].itemNo, i, j, true);
				}
				//アイテムが設置されていない隠し階段
				if (MapManager.Instance.mapArray [i, j].goalCommand != string.Empty) {
					makeEventObject (MapManager.Instance.mapArray [i, j].goalCommand, i, j);
				}
				//トラップ
				if (MapManager.Instance.mapArray [i, j].trapExcelId != 0) {
					//トラップオブジェクトをここで作成
					makeTrapObject (MapManager.Instance.mapArray [i, j].trapExcelId, i, j);
				}
				//テレポートトラップ
				if (MapManager.Instance.mapArray [i, j].eventCommand != string.Empty) {
					// eventCommand is parsed as a JSON object and only its "id" is read; ids A15
					// and A19 get effect 0.
					JObject json_event = JsonConvert.DeserializeObject<JObject> (MapManager.Instance.mapArray [i, j].eventCommand);
					if (json_event ["id"] != null) {
						switch ((string)json_event ["id"]) {
						case "A15":
						case "A19":
							makeEffectObject (0, i, j);
							break;
						}
					}
				}
			}
		}
		if (SingletonMonoBehaviour<MapBGManager>.Instance != null) {
			SingletonMonoBehaviour<MapBGManager>.Instance.LoadPrefab (MapManager.Instance.StageData.bgNameList);
		}

		totalEnemy = 0;
		destroyEnemy = 0;
		// Old enemy objects and counters are reset and unused assets are unloaded before living
		// enemies are rebuilt.
		for (int i = 0; i < enemyObjectArray.Length; i++) {
			DestroyImmediate (enemyObjectArray [i]);
			enemyObjectArray [i] = null;
		}
		isAllDestroy = false;
		Resources.UnloadUnusedAssets ();
		int haveFangEnemyCount = 0;
		int maxEnemyNo = 0;
		foreach (var enemyNo in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses [enemyNo];
			if (!enemy.IsDead) {
				if (enemy.haveFangNo > 0) {
					//牙を持つ敵の数を数える
					haveFangEnemyCount++;
				}
				if (enemyNo > maxEnemyNo) {
					maxEnemyNo = enemyNo;
				}
				totalEnemy++;
				if (enemy.mimeticExcelId != 0) {
					// A nonzero mimeticExcelId selects the appearance, matching the prefab preload
					// in floorResetCoroutine1.
					makeEnemyObject (ref enemy, enemy.position.x, enemy.position.y, enemy.mimeticExcelId);
				} else {
					makeEnemyObject (ref enemy, enemy.position.x, enemy.position.y, enemy.excelId);
				}
				//トラップゴールド生成
				if (enemy.IsDriverParam ("TRAPGOLD") && !(enemy.IsRevelation)) {
					Vector3 pos = Vector3.zero;
					GameObject dummyItem = (GameObject)UnityEngine.Object.Instantiate (_itemPrefab, pos, Quaternion.identity);
					dummyItem.transform.parent = enemyObjectArray [enemyNo].transform;
					dummyItem.transform.localPosition = pos;
					dummyItem.transform.localScale = Vector3.one;

					string[] itemSpriteNames = { "mc_item_gold", "mc_item_wand", "mc_item_potion", "mc_item_book", "mc_item_arrow" };
					UISprite spr = dummyItem.GetComponent<UISprite> ();
					int itemSpriteNo = enemyNo % itemSpriteNames.Length; //フロア移動してもいつも同じ演出にする為
					spr.spriteName = itemSpriteNames [itemSpriteNo];
					UIAtlas atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas (spr.spriteName);
					if (atlas != null) {
						spr.atlas = atlas;
					}
					//黄金色の演出効果を入れる
					if (spr.spriteName == "mc_item_gold") {
						dummyItem.GetComponent<ItemSpriteManager> ().SetEffect (0);
					} else {
						dummyItem.GetComponent<ItemSpriteManager> ().SetEffect (1);
					}
					enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().dummySprite = dummyItem;
					enemyObjectArray [enemyNo].GetComponent<EnemyManager> ().SetHidden ();
				}
			}
		}

		// The view snaps to the player only after all objects exist, and then traps and items are
		// synced.
		updateMap (true, false);
		updateItemTrap ();

		foreach (var enemyNo in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses [enemyNo];
			// A revealed TRAPGOLD, or any TRAPGOLD while the player has night eye, shows as an
			// enemy on the minimap; otherwise it shows as an item.
			if (enemy.IsDriverParam ("TRAPGOLD")) {
				if (enemy.IsRevelation) {
					//金出現済み
					miniMapManager.changeEnemyFromItem (enemyNo);
				} else if (player.IsNightEye) {
					//金未出現の場合のみ暗視で見えるように
					miniMapManager.changeEnemyFromItem (enemyNo);
				} else {
					miniMapManager.changeItemFromEnemy (enemyNo);
				}
			}
		}

		_dialogStair.SetActive (false);

		//調整内容1_アイテム獲得画面表示のタイミング調整(フロア移動後、最初の行動処理の時に表示しているので、1行動入力可能な状態から行動を追加している)
		if (RogueEngine.Instance.Stage.stageId != RogueEngine.Instance.GetFirstStageId (dungeonNo)) {
			isFloorStartWait = true;
			if (m_effectCreator != null) {
				m_effectCreator.CreateEffectOnUIRoot ("EffectFloorStart", (GameObject effect) => {
					effect.GetComponent<FloorStartController> ().SetDungeonName (dungeon_name);
				});
			}
			if (stageNo == maxStageNo) {
				//最下層
				StartCoroutine (dispFairyStart (true));
			} else {
				//最下層以外
				StartCoroutine (waitCutinEnd ());
			}
		} else {
			if (_fadeoutObject != null) {
				DestroyImmediate (_fadeoutObject);
				_fadeoutObject = null;
			}
			StartCoroutine (dispFairyStart (false));
		}
		_playerManager.UpdateStatusIcon (null);

		//自動マッピングは非チュートリアルクリアかチュートリアル経由で未クリアの時
		int id = StageDataManager.Instance.dungeonDataDict [dungeonNo].Id;
		bool in_tutorial = RenriRia.CS.PlayerPrefs.GetBool ("in_tutorial_dungeon", true);
		// Auto button counts as cleared only outside the tutorial and when dungeon_info_ for this
		// dungeon id is 3.
		if (!in_tutorial && RenriRia.CS.PlayerPrefs.GetInt ("dungeon_info_" + id) == 3) {
			//非チュートリアル時でクリア済み
			is_not_clear_autobutton = false;
		} else {
			is_not_clear_autobutton = true;
		}
		updateAutoButton ();

		// Door history and selection points are per floor, so they are emptied here.
		listGoneDoors.Clear ();
		listDoneDoors.Clear ();
		listSelectPoint.Clear ();
		listSelectPoint.Clear ();

		// ClearWalkData is only executed if the script defines it.
		if (ScriptMachine.Instance.HasFunction ("ClearWalkData")) {
			ScriptMachine.Instance.Execute ("ClearWalkData");
		}
	}
}
