using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using RogueLib;
using RenriRia.CS;
using Newtonsoft.Json.Linq;

/// <summary>
/// メッセージウェイト、ステータス表示、マップ上のオブジェクト作成、階層移動とシーン遷移
/// </summary>
public partial class GameManager : MonoSingleton<GameManager>
{
	#region メッセージウェイト

	/// <summary>
	/// Holds the command playback for wait_time seconds. mainLoop calls NextMessage once the time
	/// has passed. A wait that is already running is kept as it is.
	/// </summary>
	public virtual void MessageWait(float wait_time = 0.6f)
	{
		// A call while a wait runs neither lengthens nor shortens it.
		if (!is_message_wait) {
			is_message_wait = true;
			messageWaitStartTime = Time.time;
			messageWaitDurationTime = wait_time;
		}
	}

	/// <summary>ウェイトを終えて次のコマンドへ進む</summary>
	public virtual void NextMessage()
	{
		if (is_message_wait) {
			is_message_wait = false;
			// This has an effect only while a wait runs.
			is_close_message_window = true;
			messageDispStartTime = Time.time;
		}
	}

	/// <summary>
	/// It must be run with StartCoroutine. The sound plays after wait seconds.
	/// </summary>
	private IEnumerator playSoundWait(float wait, string target)
	{
		yield return new WaitForSeconds(wait);
		SoundManager.PlaySE(target);
	}

	#endregion

	#region ステータス表示

	/// <summary>表示用の数値をプレイヤーの現在値にそろえる</summary>
	private void updateStatusNow()
	{
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		// The now_* fields are what updateStatus shows. Player changes appear only after this
		// copy.
		now_level = player.level;
		now_hitpoint = player.hitPoint;
		now_maxhitpoint = player.maxHitPoint;
		now_gold = player.gold;
		now_fang = player.fang;
	}

	public void UpdateStatusNow()
	{
		updateStatusNow();
	}

	/// <summary>
	/// Writes the shown values to the status bar, the HP gauge, the wallet and the remaining turn
	/// label. plus_turn is the number of turns just gained; the label then counts up to the new
	/// value.
	/// </summary>
	private void updateStatus(int plus_turn = 0)
	{
		// Skipping also leaves last_rest_turn unchanged, so the next call compares with the older
		// value.
		if (IsCancelStatusUpdate) {
			return;
		}
		_statusManager.SetStatus(stageNo, maxStageNo, now_level, now_hitpoint, now_maxhitpoint, isStairUp);
		_hpGaugeController.SetMaxHP(now_maxhitpoint);
		_hpGaugeController.SetNowHP(now_hitpoint);
		labelGold.text = string.Empty + now_gold;
		labelFang.text = string.Empty + now_fang;

		// 残りターン数(満腹度)
		int rest_turn = RogueLib.PlayerManager.Instance.playerClass.satiety;
		// While last_rest_turn is 999, the label is set directly, with no gear turn or count-up.
		if (last_rest_turn == 999) {
			labelRestTurn.text = string.Empty + rest_turn;
		} else if (rest_turn != last_rest_turn) {
			// The gear turns by the difference: 50 to 45 turns it by -5.
			gearRestTurn.GetComponent<RestTurnGearManager>().RotateGear(rest_turn - last_rest_turn);
			// The label counts up only when turns were gained. Otherwise it jumps to the new
			// value.
			if (plus_turn > 0) {
				StartCoroutine(ChangeRestTurn(last_rest_turn, rest_turn));
			} else {
				labelRestTurn.text = string.Empty + rest_turn;
			}
		}
		// 0ターンになったら警告表示
		if (rest_turn <= 0 && last_rest_turn > 0) {
			_statusManager.SetTimeZeroEffect();
		} else if (rest_turn > 0 && last_rest_turn <= 0) {
			_statusManager.UnsetTimeZeroEffect();
		}
		last_rest_turn = rest_turn;
	}

	public virtual void UpdateStatus(int partyNo = 0)
	{
		// The argument is passed on as plus_turn.
		updateStatus(partyNo);
	}

	/// <summary>最大HP、攻撃力、防御力とその補正値、勇者ゲージを更新する</summary>
	public void UpdateStatusParam(int partyNo = 0)
	{
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		labelMaxHP.text = string.Empty + player.maxHitPoint;
		labelAttack.text = string.Empty + player.attack;
		labelDefense.text = string.Empty + player.defense;
		labelMaxHP2Adjust.text = signedText(player.adjust.maxHP);
		labelAttackAdjust.text = signedText(player.adjust.attack + player.adjust.attackItem);
		labelDefenseAdjust.text = signedText(player.adjust.defense + player.adjust.defenseItem);
		MonoSingleton<FangMedalManager>.instance.UpdateStatus();
	}

	private static string signedText(int value)
	{
		// Zero and positives get "+": 0 gives "+0" and -3 gives "-3".
		return value >= 0 ? "+" + value : string.Empty + value;
	}

	public void UpdateStatusAll()
	{
		// The copy must come first, or updateStatus shows the old values.
		updateStatusNow();
		updateStatus();
		UpdateStatusParam();
		updateArrowInfo();
		updateItemInfo();
	}

	public void updateArrowInfo()
	{
		labelArrow.text = string.Empty + RogueLib.PlayerManager.Instance.playerClass.arrow;
	}

	private void updateItemInfo()
	{
		labelItem.text = _itemManager.GetItemCount() + "/" + _itemManager.GetItemMaxCount();
	}

	/// <summary>財布にゴールドを足して表示する</summary>
	public void PlusGold(int value)
	{
		// now_gold is updated before updateStatus so the new total shows. The gold effect then
		// reads and shows it again.
		RogueLib.PlayerManager.Instance.playerClass.gold += value;
		now_gold = RogueLib.PlayerManager.Instance.playerClass.gold;
		updateStatus();
		makeEffectPickupGold2(lastplayer_x, lastplayer_y, value);
	}

	/// <summary>チュートリアルで下げたクリティカル補正を戻す</summary>
	public void adjustCritical()
	{
		RogueLib.PlayerManager.Instance.playerClass.adjust.critical = 0;
	}

	#endregion

	#region 状態

	public virtual bool IsGameOver()
	{
		return is_gameover;
	}

	public bool isRetired
	{
		get {
			return is_retired;
		}
	}

	public bool IsDispMap
	{
		get {
			return isDispMap;
		}
	}

	/// <summary>フロア開始や妖精の案内を待っている間</summary>
	public bool IsWaitingBeforeStart
	{
		get {
			return isFloorStartWait || isFairyStartWait;
		}
	}

	public int viewmode()
	{
		return ViewMode;
	}

	public void viewmodeP(int mode)
	{
		ViewMode = mode;
	}

	public void soundmute(bool mute)
	{
		SoundManager.PauseBGM(mute);
	}

	/// <summary>Mode chosen from the play state: auto play runs fast, anything else at normal speed.</summary>
	private void SetTimeScale()
	{
		SetTimeScale(IsAutoPlayFlag ? MOVE_PLAYER_MODE.AUTO : MOVE_PLAYER_MODE.RESET);
	}

	#endregion

	#region マップ表示

	/// <summary>マップの全体表示。infraRayMap はロック中の表示</summary>
	public void SetMapMode(bool magneticMap, bool infraRayMap = false)
	{
		// The same mode is skipped unless infraRayMap is set, which always reaches topHUD.
		if (isDispMap == magneticMap && !infraRayMap) {
			return;
		}
		isDispMap = magneticMap;
		miniMapManager.topHUD(magneticMap, infraRayMap);
	}

	public virtual void EndMapMove()
	{
		SingletonMonoBehaviour<MapChipManager>.Instance.EndMapMove();
		isMove = false;
	}

	/// <summary>
	/// Works out what the player sees: the whole room when standing in one, the eight cells
	/// around otherwise. The darkness overlay, items and enemies follow it.
	/// </summary>
	public void SetLightMapMove()
	{
		MapManager mapManager = MapManager.Instance;
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		// The grid is 42 wide and 68 high, indexed [x, y]. Both flag arrays are cleared on every
		// call.
		for (int j = 0; j < 68; j++) {
			for (int i = 0; i < 42; i++) {
				viewFlag[i, j] = false;
				viewFlag2[i, j] = false;
			}
		}

		int roomNo = mapManager.mapArray[player.position.x, player.position.y].roomNo;
		// Inside a room, but not on its door, the whole room is lit. On a door or in an aisle
		// (roomNo 0), the 3x3 cells around the player are lit.
		if (roomNo != 0 && mapManager.mapArray[player.position.x, player.position.y].isDoorBit == 0) {
			foreach (KeyValuePair<int, int> kv in mapManager.roomDict[roomNo].maskPattern) {
				// maskPattern keys pack a cell as y*128+x.
				int my = kv.Key / 128;
				// For example, key 265 gives x 9 and y 2.
				int mx = kv.Key % 128;
				// Cells with floorBit 0 or 16 stay unlit.
				if (mapManager.mapArray[mx, my].floorBit != 0 && mapManager.mapArray[mx, my].floorBit != 16) {
					viewFlag[mx, my] = true;
					viewFlag2[mx, my] = true;
				}
			}
			darkMapManager.SetRoom(roomNo);
		} else {
			for (int y = player.position.y - 1; y <= player.position.y + 1; y++) {
				for (int x = player.position.x - 1; x <= player.position.x + 1; x++) {
					// Cells outside the grid are skipped at the map edges.
					if (0 <= x && x < 42 && 0 <= y && y < 68) {
						viewFlag[x, y] = true;
						viewFlag2[x, y] = true;
					}
				}
			}
			darkMapManager.SetAisle();
		}
		// inRoomNo is 0 when outside a room.
		inRoomNo = roomNo;

		ShowItems();
		foreach (int enemyNo in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
			// Dead enemies are skipped, and their objects are left as they are.
			if (!enemy.IsDead) {
				ShowEnemy(enemy, enemyNo, viewFlag[enemy.position.x, enemy.position.y]);
			}
		}
	}

	/// <summary>見えている場所のアイテムだけ表示する</summary>
	private void ShowItems()
	{
		for (int i = 0; i < itemObjectArray.Length; i++) {
			if (itemObjectArray[i] != null) {
				ItemSpriteManager script = itemObjectArray[i].GetComponent<ItemSpriteManager>();
				// An item shows if its cell is in view or has isMinimapBit set. SetActive is
				// called only on a change.
				bool show = viewFlag[script.x, script.y] || MapManager.Instance.mapArray[script.x, script.y].isMinimapBit != 0;
				if (itemObjectArray[i].activeSelf != show) {
					itemObjectArray[i].SetActive(show);
				}
			}
		}
	}

	public virtual void ShowEnemy(EnemyClass enemyData, int eid, bool show)
	{
		// If no object exists for eid, nothing happens.
		if (enemyObjectArray[eid] == null) {
			return;
		}
		bool visible = show;
		// 透明な敵と、踏まれる前の罠・金の罠は見せない
		if (enemyData.IsInvisible && !RogueLib.PlayerManager.Instance.playerClass.IsNightEye) {
			visible = false;
		} else if ((enemyData.IsDriverParam("TRAP") || enemyData.IsDriverParam("TRAPGOLD")) && !enemyData.IsRevelation) {
			visible = false;
		}
		EnemyManager script = enemyObjectArray[eid].GetComponent<EnemyManager>();
		if (visible) {
			script.SetVisible();
		} else {
			script.SetHidden();
			// A hidden enemy in a cell that is in view shows its dummySprite instead.
			if (show && script.dummySprite != null) {
				script.dummySprite.SetActive(true);
			}
		}
	}

	/// <summary>フロアの敵をすべて表示する(マップ看破など)</summary>
	public void ShowAllEnemys()
	{
		foreach (int enemyNo in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
			if (enemy.IsDead) {
				continue;
			}
			ShowEnemy(enemy, enemyNo, true);
			// An invisible enemy is still placed on the minimap, with the flag set to false.
			miniMapManager.positionEnemy(enemyNo, enemy.position.x, enemy.position.y, !enemy.IsInvisible);
		}
		miniMapManager.draw();
	}

	/// <summary>移動なしでプレイヤー位置を反映する</summary>
	public void UpdateMapPlayer(POINT pos)
	{
		UpdateMapPlayer(pos, false, false, true);
	}

	#endregion

	#region オブジェクト作成

	private Vector3 mapPosition(int x, int y)
	{
		// y is negated so rows go down the screen: (2, 3) gives (2*MC_WIDTH, -3*MC_HEIGHT).
		return new Vector3(x * MC_WIDTH, y * -MC_HEIGHT, 0.0f);
	}

	private GameObject makeMapObject(GameObject prefab, int x, int y)
	{
		Vector3 position = mapPosition(x, y);
		GameObject newObject = GameObject.Instantiate(prefab, position, Quaternion.identity) as GameObject;
		newObject.transform.parent = _mapRoot.transform;
		// Instantiate placed it in world space. After parenting, the local position is set again
		// so it sits at the cell.
		newObject.transform.localPosition = position;
		newObject.transform.localScale = Vector3.one;
		return newObject;
	}

	/// <summary>床のアイテム。born が hidden のアイテムは見つかるまで大きさ0</summary>
	private void makeItemObject(int itemNo, int x, int y, bool is_init = false)
	{
		if (itemObjectArray[itemNo] != null) {
			// DestroyImmediate clears the old object before the slot is reused.
			DestroyImmediate(itemObjectArray[itemNo]);
		}
		GameObject newObject = makeMapObject(_itemPrefab, x, y);
		itemObjectArray[itemNo] = newObject;
		ItemSpriteManager script = newObject.GetComponent<ItemSpriteManager>();
		script.x = x;
		script.y = y;

		RogueLib.MAP.ITEM.DATA itemData = MapManager.Instance.itemDict[itemNo];
		Master.Item excelItemData = ExcelDataManager.Instance.GetItemData(itemData.excelId);
		UISprite sprite = newObject.GetComponent<UISprite>();
		UIAtlas atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(excelItemData.Mapchip);
		if (atlas != null) {
			sprite.atlas = atlas;
			sprite.spriteName = excelItemData.Mapchip;
			sprite.MakePixelPerfect();
		}
		// お金は輝き、それ以外は通常の演出
		script.SetEffect(excelItemData.FittingType.Contains("money") ? 0 : 1);

		if (is_init) {
			JObject paramJson = excelItemData.ParamJson;
			// Only at floor creation do hidden-born items get scale zero. Returning here also
			// keeps them off the minimap.
			if (paramJson != null && paramJson["born"] != null && (string)paramJson["born"] == "hidden") {
				newObject.transform.localScale = Vector3.zero;
				script.SetEffect(0);
				return;
			}
		}
		// itemNo is copied so that makeItem's ref cannot change it.
		int no = itemNo;
		miniMapManager.makeItem(ref no, ref x, ref y);
	}

	/// <summary>from の位置から飛んできて (x, y) に落ちたアイテム</summary>
	private void makeItemObjectFromPoint(int itemNo, int x, int y, POINT from)
	{
		makeItemObject(itemNo, x, y);
		// The tween makes the item fly from from to the cell.
		tweenItemObject(itemObjectArray[itemNo], from, x, y);
	}

	/// <summary>プレイヤーが置いたアイテム</summary>
	private void makeItemObjectFromPlayer(int itemNo, int x, int y)
	{
		makeItemObject(itemNo, x, y);
		tweenItemObject(itemObjectArray[itemNo], RogueLib.PlayerManager.Instance.playerClass.position, x, y);
		ShowItems();
		miniMapManager.draw();
	}

	private void tweenItemObject(GameObject itemObject, POINT from, int x, int y)
	{
		TweenPosition tween = itemObject.GetComponent<TweenPosition>();
		if (tween == null) {
			return;
		}
		tween.from = mapPosition(from.x, from.y);
		tween.to = mapPosition(x, y);
		tween.duration = CalcModeDemoDurationTime(false);
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	/// <summary>階段などのゴール(踏むとイベントになるマス)</summary>
	private void makeEventObject(string goalCommand, int x, int y)
	{
		// The key packs a cell as y*42+x: (5, 2) gives 89. This differs from the y*128+x packing
		// of maskPattern.
		int key = y * 42 + x;
		// An event already in the cell is kept, and the new command is ignored.
		if (goalObjectArray.ContainsKey(key)) {
			return;
		}
		GameObject newObject = makeMapObject(_eventPrefab, x, y);
		goalObjectArray.Add(key, newObject);
		miniMapManager.makeEvent(ref key, ref x, ref y);
	}

	/// <summary>罠。見つかるまでは非表示で、updateTrap が表示する</summary>
	private void makeTrapObject(int trapExcelId, int x, int y)
	{
		int key = y * 42 + x;
		// Unlike events, a trap already in the cell is replaced.
		if (trapObjectArray.ContainsKey(key)) {
			Destroy(trapObjectArray[key]);
			trapObjectArray.Remove(key);
		}
		GameObject newObject = makeMapObject(_trapPrefab, x, y);
		newObject.name = "Trap" + trapExcelId;
		trapObjectArray.Add(key, newObject);
		miniMapManager.makeTrap(ref key, ref x, ref y);
		// The map object and the minimap both follow isViewTrapBit of the cell.
		bool visible = MapManager.Instance.mapArray[x, y].isViewTrapBit != 0;
		newObject.SetActive(visible);
		miniMapManager.showTrap(key, visible);
	}

	/// <summary>マスに置く演出(ワープゾーンなど)</summary>
	private void makeEffectObject(int kind, int x, int y)
	{
		int key = y * 42 + x;
		if (effectObjectArray.ContainsKey(key)) {
			// An effect already in the cell is kept. kind is used only in the name, and the prefab
			// is always _effectHelheimPrefab.
			return;
		}
		GameObject newObject = makeMapObject(_effectHelheimPrefab, x, y);
		newObject.name = "Effect" + kind;
		effectObjectArray.Add(key, newObject);
	}

	/// <summary>敵のオブジェクト。excelId の見た目(擬態中はその姿)で作る</summary>
	private void makeEnemyObject(ref EnemyClass enemy, int x, int y, int excelId)
	{
		int key = enemy.enemyNo;
		Master.Enemy excelEnemyData = ExcelDataManager.Instance.GetEnemyData(excelId);
		// The prefab comes from the PrefabId of the excelId passed in. The callers pass the
		// mimic's id when it is set.
		GameObject newObject = makeMapObject(_enemyPrefab[excelEnemyData.PrefabId], x, y);
		newObject.transform.localScale = Vector3.one * enemy_base_scale;
		// The tween target is set to the spawn cell so a later tween does not pull the enemy
		// elsewhere.
		newObject.GetComponent<TweenPosition>().to = newObject.transform.localPosition;
		enemyObjectArray[key] = newObject;
		EnemyManager script = newObject.GetComponent<EnemyManager>();
		script.SetEnemyObjectArrayIdx(key);
		script.UpdateStatusIcon();
		script.SetDirection(enemy.direction, true);

		// An unrevealed TRAPGOLD appears on the minimap as an item.
		if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation) {
			miniMapManager.makeEnemyForItem(ref key, ref x, ref y);
		} else {
			miniMapManager.makeEnemy(ref key, ref x, ref y);
		}
	}

	/// <summary>召喚などで出現した敵を描画する</summary>
	private EnemyClass SpawnEnemy(int enemyNo)
	{
		EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
		// The old object is destroyed at the end of the frame. The slot is cleared now.
		if (enemyObjectArray[enemyNo] != null) {
			Destroy(enemyObjectArray[enemyNo]);
			enemyObjectArray[enemyNo] = null;
		}
		int excelId = enemy.mimeticExcelId != 0 ? enemy.mimeticExcelId : enemy.excelId;
		makeEnemyObject(ref enemy, enemy.position.x, enemy.position.y, excelId);
		// totalEnemy grows on every spawn, including one that replaces an existing object.
		totalEnemy++;
		UpdateEnemy(enemyNo, enemy.position, enemy.position);
		return enemy;
	}

	/// <summary>姿が変わった敵のオブジェクトを作り直す</summary>
	public void changeEnemyObject(int enemyNo)
	{
		EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
		int excelId = enemy.mimeticExcelId != 0 ? enemy.mimeticExcelId : enemy.excelId;
		Master.Enemy excelEnemyData = ExcelDataManager.Instance.GetEnemyData(excelId);
		// The object is rebuilt only when the prefab load emits. It uses the enemy's position at
		// that moment.
		LoadEnemyPrefab(excelEnemyData.PrefabId).Subscribe(prefab => {
			if (enemyObjectArray[enemyNo] != null) {
				Destroy(enemyObjectArray[enemyNo]);
				enemyObjectArray[enemyNo] = null;
			}
			makeEnemyObject(ref enemy, enemy.position.x, enemy.position.y, excelId);
			UpdateEnemy(enemyNo, enemy.position, enemy.position);
		});
	}

	/// <summary>足元のアイテムを拾う</summary>
	public void pickup()
	{
		_itemManager.Pickup();
	}

	/// <summary>目印。no は 0 から markerObjectArray の数まで</summary>
	public void makeMarkerObject(int no, int x, int y)
	{
		// no must be an index of markerObjectArray.
		if (markerObjectArray[no] != null) {
			Destroy(markerObjectArray[no]);
		}
		markerObjectArray[no] = makeMapObject(_markerPrefab, x, y);
	}

	public void SetMarker1(int x, int y)
	{
		makeMarkerObject(0, x, y);
	}

	public void SetMarker2(int x, int y)
	{
		makeMarkerObject(1, x, y);
	}

	/// <summary>チュートリアル用: 受け付けるキーを絞る。負の値で解除</summary>
	public void SetFilter1(int keyType)
	{
		// A negative value clears the filter. Other values are cast to KEYTYPE.
		if (keyType < 0) {
			InputManager.Instance.ResetFilter();
		} else {
			InputManager.Instance.SetFilter((InputManager.KEYTYPE)keyType);
		}
	}

	/// <summary>チュートリアル用: キー入力を差し込む</summary>
	public void TutorialInjectAction(int key)
	{
		InputManager.Instance.AddEmurate(key);
	}

	/// <summary>チュートリアル用: 表示コマンドを差し込む</summary>
	public void TutorialInjectCommand(string messageId, string paramJson)
	{
		// The command goes at the end, so it plays after commands already queued.
		viewCommandList.Add(new RogueLib.COMMAND.DATA(messageId, paramJson));
	}

	#endregion

	#region 演出

	public void makeEffectPickup()
	{
		GameObject effect = GameObject.Instantiate(effectPickup) as GameObject;
		effect.transform.parent = _effectRoot.transform;
		// The effect sits at the origin of _effectRoot, not at a map cell.
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = Vector3.one;
		SoundManager.PlaySE("getItem");
	}

	public void makeEffectPickupGold(int x, int y)
	{
		GameObject effect = GameObject.Instantiate(particleGetGold) as GameObject;
		effect.transform.parent = _mapEffectRoot.transform;
		effect.transform.localPosition = mapPosition(x, y);
		effect.transform.localScale = Vector3.one;
		SoundManager.PlaySE("getGold");
	}

	/// <summary>拾った金額を数字で出す</summary>
	public void makeEffectPickupGold2(int x, int y, int howMuch)
	{
		makeEffectPickupGold(x, y);
		GameObject number = GameObject.Instantiate(_goldNumber) as GameObject;
		number.transform.parent = _mapEffectRoot.transform;
		number.transform.localPosition = mapPosition(x, y);
		number.transform.localScale = Vector3.one;
		UILabel label = number.GetComponentInChildren<UILabel>();
		if (label != null) {
			label.text = string.Empty + howMuch;
		}
		// The wallet is read again so the status shows the total after the pickup.
		now_gold = RogueLib.PlayerManager.Instance.playerClass.gold;
		updateStatus();
	}

	/// <summary>階層移動の暗転</summary>
	public void makeEffectFadeOut()
	{
		// Only one fade object exists at a time. waitCutinEnd removes it.
		if (_fadeoutObject != null) {
			return;
		}
		_fadeoutObject = GameObject.Instantiate(effectFadeOut) as GameObject;
		_fadeoutObject.transform.parent = _fadeoutPanel.transform;
		_fadeoutObject.transform.localPosition = Vector3.zero;
		_fadeoutObject.transform.localScale = Vector3.one;
	}

	/// <summary>フロアの地形をすべて明らかにする</summary>
	public void makeEffectDevelop()
	{
		// The map mode must be set before the minimap is drawn and the view worked out.
		MapManager.Instance.SetDrawMapMode("VIEWMAP");
		miniMapManager.draw();
		SetLightMapMove();
	}

	/// <summary>Floor start on the last floor and on the first floor (the fairy's greeting).</summary>
	private IEnumerator dispFairyStart(bool is_last_floor)
	{
		yield return waitCutinEnd();
		if (is_last_floor) {
			// With more than one living boss, the last one in actionList sets the gauge.
			foreach (int enemyNo in RogueLib.EnemyManager.Instance.actionList) {
				EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[enemyNo];
				if (enemy.IsBoss && !enemy.IsDead) {
					_bosshpGaugeController.SetMaxHP(enemy.maxHitPoint);
					_bosshpGaugeController.SetNowHP(enemy.hitPoint);
				}
			}
		}
		// 妖精が話している間は待つ(mainLoop が閉じたのを見て解除する)
		isFairyStartWait = fairyDialog.gameObject.activeSelf;
	}

	/// <summary>フロア開始のカットインが終わるまで待つ</summary>
	private IEnumerator waitCutinEnd()
	{
		// After a fixed 1.2 s, the fade is removed and the floor start gate opens.
		yield return new WaitForSeconds(1.2f);
		if (_fadeoutObject != null) {
			DestroyImmediate(_fadeoutObject);
			_fadeoutObject = null;
		}
		isFloorStartWait = false;
		UpdateStatusAll();
	}

	public void SetFairyEnd()
	{
		isFairyStartWait = false;
	}

	public void DestroyStoryChild()
	{
		foreach (Transform child in storyManager.transform) {
			// Destroy takes effect at the end of the frame, so the loop over children is not
			// disturbed.
			Destroy(child.gameObject);
		}
	}

	public void OpenHelpPage()
	{
		tipsDialog.gameObject.SetActive(true);
	}

	/// <summary>持ち物を奪われたなどの知らせ</summary>
	public void OpenDialogBring()
	{
		_dialogPickupFang.SetActive(true);
	}

	#endregion

	#region 階段とイベント

	/// <summary>階段ダイアログを閉じてイベント待ちを解く(降りない)</summary>
	public virtual void eventReady()
	{
		_dialogStair.SetActive(false);
		_uiController.SetActiveUI(true);
		// The event wait is cleared without going down the stairs.
		RogueEngine.Instance.RemoveEventWait();
	}

	/// <summary>階段ダイアログの表示をやり直せるようにする</summary>
	public void StairReset()
	{
		isStairDialogFirst = true;
		_dialogStair.SetActive(false);
		_uiController.SetActiveUI(true);
	}

	/// <summary>階段を降りる(ダイアログから)</summary>
	public void StairDown()
	{
		// During a warp or while a floor is prepared, a second tap does not start another change.
		if (isWarp || IsPrepareGame) {
			return;
		}
		_dialogStair.SetActive(false);
		SoundManager.PlaySE("stairs");
		StairDownDirect();
	}

	/// <summary>次の階層へ。最後の階層ならリザルトへ</summary>
	public void StairDownDirect()
	{
		_uiController.SetActiveUI(false);
		// Input stays off until nextFloorCoroutine ends. After an error it stays off.
		InputManager.Instance.SetActive(false);
		// The rest of this floor's commands are dropped, and mainLoop holds at the floor start
		// gate until the next floor's cut-in has played.
		viewCommandList.Clear();
		// A running message wait is dropped so it cannot hold the next floor.
		is_message_wait = false;
		isFloorStartWait = true;
		makeEffectFadeOut();
		StartCoroutine(nextFloorCoroutine());
	}

	/// <summary>落とし穴で次の階層へ</summary>
	public virtual void FallDown()
	{
		SoundManager.PlaySE("trapPitfall");
		StairDownDirect();
	}

	private IEnumerator nextFloorCoroutine()
	{
		// This waits one frame before the engine moves to the next stage.
		yield return 0;
		if (isMove) {
			EndMapMove();
		}
		// A map move still running is ended before this.
		RogueEngine.Instance.UpdateNextStage();
		// -1 matches no room number and not 0 either.
		inRoomNo = -1;
		isStairDialogFirst = true;

		IsPrepareGame = true;
		IsPrepareGameError = false;
		StartCoroutine(floorResetCoroutine1());
		// This polls every frame until floorResetCoroutine1 clears IsPrepareGame.
		while (IsPrepareGame) {
			yield return 0;
		}
		if (IsPrepareGameError) {
			// On error the UI and input stay disabled, and the dialog shows progressNumber.
			ShowErrorDialog("code:" + progressNumber);
			yield break;
		}
		// Saving must be enabled before SaveData, or nothing is stored.
		RogueEngine.Instance.StateSaveEnable();
		SaveData(false);
		prepareGame();
		// The floor is ready, as at the first start (the status shows its floor only then).
		progressNumber = 100;
		UpdateStatusAll();
		InputManager.Instance.SetActive(true);
	}

	#endregion

	#region セーブとシーン遷移

	/// <summary>中断データを残すべき状態か(終わったダンジョンは残さない)</summary>
	public bool IsSaveNeeded()
	{
		// Either the local isClear or the engine's isClear blocks saving.
		return !is_gameover && !is_retired && !isClear && !RogueEngine.Instance.SystemData.isClear;
	}

	/// <summary>中断データを保存する。force は状態にかかわらず保存する</summary>
	public void SaveData(bool force)
	{
		if (force || IsSaveNeeded()) {
			RogueEngine.Instance.StateSave();
		}
	}

	/// <summary>ダンジョンのはじめからやり直す</summary>
	public void gameReset()
	{
		// The saved state is deleted before the game and dungeon are reset.
		RogueEngine.Instance.StateDelete();
		RogueEngine.Instance.ResetGame();
		RogueEngine.Instance.ResetDungeon();
	}

	public void RestartGame()
	{
		gameReset();
		SetTimeScale(MOVE_PLAYER_MODE.RESET);
		MonoImortalSingleton<SceneChanger>.instance.ChangeScene("03_Game", new SceneChangerOption { NoEyeCatch = true }).Subscribe();
	}

	/// <summary>ゲームオーバーからその場で続ける</summary>
	public void gameContinue()
	{
		RogueEngine.Instance.ContinueGame();
		_playerManager.UnsetDead();
		is_gameover = false;
		gameOverFlag = false;
		_dialogGameOver.SetActive(false);
		_uiController.SetActiveUI(true);
		buttonLogView.SetActive(true);
		buttonAuto.gameObject.SetActive(true);
		UpdateStatusAll();
		// Saving is enabled again before the state after continuing is stored.
		RogueEngine.Instance.StateSaveEnable();
		SaveData(false);
	}

	/// <summary>
	/// Gives up the dungeon: the server is told (game/retire), the saved state is dropped and the
	/// game goes home.
	/// </summary>
	public void Retire()
	{
		if (is_retired) {
			return;
		}
		// is_retired is set before the request, so a second call does nothing while the reply is
		// pending. It also makes IsSaveNeeded false.
		is_retired = true;
		InputManager.Instance.SetActive(false);
		_uiController.SetActiveUI(false);

		JObject jsonData = new JObject();
		jsonData["dungeon_id"] = dungeonNo;
		jsonData["stage_id"] = RogueEngine.Instance.Stage.stageId;
		jsonData["floor"] = RogueEngine.Instance.GetFloorNo();
		jsonData["continue"] = RogueEngine.Instance.SystemData.continueCount;
		jsonData["time"] = RogueEngine.Instance.SystemData.playTime;
		jsonData["dungeon_start_uuid"] = RogueEngine.Instance.SystemData.playGuid;
		// Home is reached only from the reply callback. The reply itself is not read.
		WebApiManager.Instance.Request("game/retire", jsonData, (result) => {
			GoToHome();
		});
	}

	/// <summary>ゲームオーバー画面からホームへ</summary>
	public void GoBackHome()
	{
		_dialogGameOver.SetActive(false);
		GoToHome();
	}

	public void GoToHome()
	{
		SoundManager.StopBGM(0);
		// The state is deleted and saving is disabled, so nothing is stored again before the scene
		// changes.
		RogueEngine.Instance.StateDelete();
		RogueEngine.Instance.StateSaveDisable();
		SetTimeScale(MOVE_PLAYER_MODE.RESET);
		MonoImortalSingleton<SceneChanger>.instance.ChangeScene("02_Home", new SceneChangerOption { NoEyeCatch = true }).Subscribe();
	}

	/// <summary>最後の階層を降りた: 結果をサーバへ送ってリザルトへ</summary>
	private IEnumerator nextSceneResult()
	{
		InputManager.Instance.SetActive(false);
		IsRunMainLoopFlag = false;
		// isClear is set before the state is deleted, so IsSaveNeeded is false from here on.
		RogueEngine.Instance.SystemData.isClear = true;
		RogueEngine.Instance.StateDelete();
		RogueEngine.Instance.StateSaveDisable();

		// The reply fills ResultData and UserData (ReadClearResult); the result scene waits for it.
		startResultRequest();

		if (m_effectCreator != null) {
			m_effectCreator.CreateEffectOnEffectRoot("02_EffectDungeonOut");
		}
		// This takes at least 1 s, then waits for isRequest to clear before the result scene.
		yield return new WaitForSeconds(1f);
		while (isRequest) yield return null;
		SetTimeScale(MOVE_PLAYER_MODE.RESET);
		MonoImortalSingleton<SceneChanger>.instance.ChangeScene("04_Result", new SceneChangerOption { NoEyeCatch = true }).Subscribe();
	}

	/// <summary>目的の牙を拾ってクリアした</summary>
	private IEnumerator nextSceneResultFangGet()
	{
		_uiController.SetActiveUI(false);
		yield return nextSceneResult();
	}

	#endregion

	#region ダイアログとアプリケーション

	/// <summary>ダンジョン内のお店を開く。開いている間はマップ移動を止める</summary>
	public void OpenShopPage()
	{
		DialogShop.SetActive(true);
		_uiController.SetActiveUI(false);
		InputManager.Instance.SetActive(false);
		// The shop uses the SHOPPING mode. Closing always returns to RESET, even during auto play.
		SetTimeScale(MOVE_PLAYER_MODE.SHOPPING);
	}

	public void CloseShopPage()
	{
		DialogShop.SetActive(false);
		_uiController.SetActiveUI(true);
		InputManager.Instance.SetActive(true);
		SetTimeScale(MOVE_PLAYER_MODE.RESET);
		UpdateStatusAll();
	}

	/// <summary>アイテムの詳細を開くときはスキル窓とガイドを閉じる</summary>
	public void OpenItemDetailDialog()
	{
		// Only the skill window is closed here, and the item count is refreshed.
		if (dialogActiveSKill.activeSelf) {
			dialogActiveSKill.SetActive(false);
		}
		updateItemInfo();
	}

	public virtual void ExitApplication()
	{
		SaveData(false);
		Application.Quit();
	}

	/// <summary>アプリが裏に回るときは中断データを残す</summary>
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		// It saves only when going to the background while the main loop runs. Returning does not
		// save.
		if (pauseStatus && IsRunMainLoopFlag) {
			SaveData(false);
		}
	}

	#endregion
}

/// <summary>viewCommandList は先頭から取り出す待ち行列として使う</summary>
public static class ViewCommandListExtension
{
	public static T Dequeue<T>(this List<T> list)
	{
		// The list must not be empty, or list[0] throws. RemoveAt(0) shifts every remaining item.
		T head = list[0];
		list.RemoveAt(0);
		return head;
	}
}
