/*
 * Runs the player's auto-play and the helpers around it, as well as skill execution, the foot-on
 * button, the error exit and game speed. Auto-play is throttled by comparing Time.time with
 * autoPlayStartTime plus autoPlayDurationTime, and each turn's decisions are left to the
 * "ActionAutoPlay" script. The public queries beside it read room contents, trap-avoiding paths
 * and equipped fangs. Destination and choice points sit on two stacks that ignore duplicates,
 * while lists of gone and done doors filter the room door scans. Auto-play is refused or stopped
 * when satiety is zero or hit points fall to 20% of maximum or below, and updateAutoButton keeps
 * the button and overlay in step with IsAutoPlayFlag.
 */
using UnityEngine;
using RenriRia.CS;
using RogueLib;
using Master;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RenriRia;
using System.Linq;
using System;
using UniRx;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>ゲームマネージャークラス.</summary>
public partial class GameManager : MonoSingleton<GameManager>
{
	/// <summary>スキルを使用。作成とマッピングとエフェクト起動</summary>
	public void ExecuteSkill(JObject json, POINT pos, DIRECTION dir = DIRECTION.NONE, SpecialScope.TargetType targetType = SpecialScope.TargetType.ENEMY, CharacterData fromCharacter = null)
	{
		// Targets are found before fromCharacter is assigned, so the scope lookup depends only on
		// the skill JSON, the map, pos and dir.
		Special special = SpecialUtil.CreateSpecialFromSkillJson(json, MapManager.Instance, targetType);
		// 作成されたSpecialScopeを見てマッピング
		List<POINT> posList = special.Scope.FindTargets(pos, dir);
		// A null fromCharacter keeps whatever the special was created with, and that case falls
		// into the non-player branch of the flash check below.
		if(fromCharacter != null){
			special.fromCharacter = fromCharacter;
		}
		// Path flashing is gated twice: the outer "DF-1973" setting, then a per-caster setting. A
		// player caster uses PlayerSkill, any other caster outside the "03_Game" scene uses
		// PvpSkill, and inside it uses EnemySkill.
		if (Configure.GetBool ("DF-1973", false)) {
			if (special.fromCharacter != null && special.fromCharacter.Type == CharacterType.Player) {
				if (Configure.GetBool ("FloorFlash.PlayerSkill", false)) {
					special.ShowPath ();
				}
			} else {
				if (DfangUtil.GetSceneName () != "03_Game") {
					if (Configure.GetBool ("FloorFlash.PvpSkill", false)) {
						special.ShowPath ();
					}
				} else {
					if (Configure.GetBool ("FloorFlash.EnemySkill", false)) {
						special.ShowPath ();
					}
				}
			}
		}
		// Execute runs whatever the flash settings are; they only control whether the path is
		// shown first.
		special.Execute(pos, posList, dir);
	}

	public void OpenItemMenu(bool is_open_menu = false){
		// The status display is refreshed before the item menu opens, and an open active-skill
		// dialog is hidden so the two do not overlap.
		UpdateStatusParam (0);
		if (dialogActiveSKill.activeSelf) {
			dialogActiveSKill.SetActive(false);
		}
		_itemManager.OpenItemMenuItem (true);
		if (is_open_menu) {
			_itemManager.OpenMenuDialog ();
		}
	}

	/// <summary>
	/// Picks one foot-on button by priority: item, then goal, then a visible trap, otherwise the
	/// button is hidden. Only the first matching case applies.
	/// </summary>
	public void UpdateFootOnButton()
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		if (MapManager.Instance.mapArray [player.position.x, player.position.y].itemNo != 0) {
			int itemNo = MapManager.Instance.mapArray [player.position.x, player.position.y].itemNo;
			// The bag counts as full only when its count equals the maximum exactly; IsFullItem
			// uses >= instead.
			bool is_full = _itemManager.GetItemCount () == _itemManager.GetItemMaxCount ();
			RogueLib.MAP.ITEM.DATA item = MapManager.Instance.itemDict [itemNo];
			Master.Item item_master = ExcelDataManager.Instance.GetItemData (item.excelId);
			// A full bag can still take money while gold is below maximum, arrows while arrows are
			// below maximum, and any "ex_stack_item". Because "money" is tested first, a type
			// string containing both "money" and "arrow" is handled as money.
			if (is_full) {
				if (item_master.FittingType.Contains ("money")) {
					if (!PlayerManager.Instance.playerClass.IsMaxGold ()) {
						is_full = false;
					}
				}else if (item_master.FittingType.Contains ("arrow")) {
					if (!PlayerManager.Instance.playerClass.IsMaxArrow ()) {
						is_full = false;
					}
				}else if (item_master.FittingType.Contains ("ex_stack_item")) {
					is_full = false;
				}
			}
			footonButton.GetComponent<FootOnButtonManager> ().SetItemButton (is_full);
			// 取得アイテムを表示させる.
			if (itemObjectArray[itemNo] != null){
				// A sprite with x scale 0 is treated as hidden. It is restored to full size, given
				// the pickup effect and redrawn on the mini-map, and the scale check keeps this
				// from repeating on every call.
				if (itemObjectArray[itemNo].transform.localScale.x == 0){
					itemObjectArray[itemNo].transform.localScale = Vector3.one;
					itemObjectArray[itemNo].GetComponent<ItemSpriteManager>().SetEffect(1); // アイテム取得エフェクト
					int x = itemObjectArray[itemNo].GetComponent<ItemSpriteManager>().x;
					int y = itemObjectArray[itemNo].GetComponent<ItemSpriteManager>().y;
					miniMapManager.remakeItem(ref itemNo, ref x, ref y);
				}
			}
		}else if (MapManager.Instance.mapArray [player.position.x, player.position.y].goalCommand != string.Empty) {
			footonButton.GetComponent<FootOnButtonManager> ().SetGoalButton ();
		}else if (MapManager.Instance.mapArray [player.position.x, player.position.y].trapExcelId != 0
		          && MapManager.Instance.mapArray [player.position.x, player.position.y].isViewTrapBit != 0) {
			footonButton.GetComponent<FootOnButtonManager> ().SetTrapButton ();
		}else {
			footonButton.SetActive(false);
		}
	}

	/* エラーが発生した場合は、エラーを表示してホームに戻る */
	private void ShowErrorDialog(string exMessage)
	{
		// Restores the stamina spent on the dungeon. When the stored "dungeon_id" is 0, the id
		// comes from DungeonInData, and any exception is swallowed so the error dialog still
		// appears.
		try{
			UserData user = RenriRia.CS.Singleton<UserData>.Instance;
			JObject rqData = new JObject();
			int dungeon_id = RenriRia.CS.PlayerPrefs.GetInt("dungeon_id", 0);
			if (dungeon_id == 0)
			{
				dungeon_id = DungeonInData.GetData();
			}
			rqData["stamina"] = StageDataManager.Instance.dungeonDataDict[dungeon_id].Stamina;
			rqData["dungeon_id"] = dungeon_id;
			MonoAutoSingleton<WebApiManager>.instance.Request("user/restore_stamina", rqData, res =>
			{
				user.Stamina = (int)res["stamina"];
				// Converts the server's elapsed time into local time. If the server says the last
				// change was 10 minutes before its own now, the local value becomes DateTime.Now
				// minus 10 minutes.
				user.LastStaminaChangedAt = DateTime.Now
					- (user.ServerNow - DateTime.Parse((string)res["last_stamina_changed_at"]));
				// The dungeon entry record is deleted only inside the success callback, so a
				// failed request leaves it in place.
				DungeonInData.DeleteData();
			});
		}catch{
		}

		// Stopping BGM has its own try block so a sound failure cannot keep the error object from
		// being shown.
		try{
			SoundManager.StopBGM();
		}catch{
		}
		errorMessageObject.SetActive (true);
		// メッセージを詰める
		if (exMessage != string.Empty){
			GameObject go = Util.FindName(errorMessageObject, "Label(Message)");
			if(go){
				UILabel label = go.GetComponent<UILabel>();
				if (label){
					// テキストの末尾にエラーメッセージを付与
					label.text = label.text + "\n" + exMessage;
				}
			}
		}
		GameObject goDialog = Util.FindName(errorMessageObject, "CommonDialog");
		if(goDialog){
			// Closing the dialog leads back to the "02_Home" scene without the eye-catch, whatever
			// value the callback receives.
			goDialog.GetComponent<CommonDialog>().Open(n => {
				MonoImortalSingleton<SceneChanger>.instance.ChangeScene("02_Home", new SceneChangerOption {
					NoEyeCatch = true
				}).Subscribe();
			});
		}
	}
	// _enemyPrefab配列の中で、使われているモンスターとは異なるものを削除
	private void DestroyEnemyPrefabs() {
		// 1つでも存在するモンスターの消去を防ぐflag
		int[] flagPreserve = new int[_enemyPrefab.Length];

		for(int i = 0; i < _enemyPrefab.Length; i++) {
			if(_enemyPrefab[i] != null) {
				flagPreserve[i] = 1;
			}
		}

		// モンスター
		foreach(int enemy_no in RogueLib.EnemyManager.Instance.actionList) {
			EnemyClass enemy = RogueLib.EnemyManager.Instance.enemyClasses[enemy_no];
			if(enemy.IsDead) {
				continue;
			}
			Master.Enemy enemyData = ExcelDataManager.Instance.GetEnemyData(enemy.mimeticExcelId != 0 ? enemy.mimeticExcelId : enemy.excelId);
			flagPreserve[enemyData.PrefabId] = 2;
		}

		// 湧き入りモンスター
		foreach(int excel_id in RogueLib.EnemyManager.Instance.spawnList) {
			Master.Enemy enemyData = ExcelDataManager.Instance.GetEnemyData(excel_id);
			flagPreserve[enemyData.PrefabId] = 2;
		}

		// 取り付けた牙
		foreach(RogueLib.PLAYER.FANG eqFang in PlayerManager.Instance.playerClass.equippedFangs) {
			if(eqFang.fang != null) {
				flagPreserve[eqFang.fang.EnemyNo] = 2;
			}
		}

		for(int i = 0; i < flagPreserve.Length; i++) {
			if(flagPreserve[i] == 1) {
				try {
					// If DestroyImmediate throws, the exception is swallowed and the assignment is
					// skipped, so that slot keeps its reference.
					DestroyImmediate(_enemyPrefab[i]);
					_enemyPrefab[i] = null;
				}catch {
				}
			}
		}
	}

	/// <summary>モード別タイムオフセット計算.</summary>
	protected float CalcModeDemoDurationTime(bool isNaname)
	{
		// Every path through the switch, including default, reassigns this value, so the initial
		// 0.2 is never returned.
		float ret_val = 0.2f;
		switch (movePlayerMode)
		{
		// Each mode reads a base move time. Diagonal moves multiply it by that mode's Ex factor,
		// so a base of 0.1 with a factor of 1.5 gives 0.15.
		case MOVE_PLAYER_MODE.AUTO:
			ret_val = Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.MoveAuto.playerMoveTime"];
			if (isNaname)
			{
				ret_val *= Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.MoveAuto.playerMoveTimeEx"];
			}
			break;
		case MOVE_PLAYER_MODE.LONG:
			ret_val = Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.MoveLong.playerMoveTime"];
			if (isNaname)
			{
				ret_val *= Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.MoveLong.playerMoveTimeEx"];
			}
			break;
		case MOVE_PLAYER_MODE.SHORT:
			ret_val = Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.MoveShort.playerMoveTime"];
			if (isNaname)
			{
				ret_val *= Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.MoveShort.playerMoveTimeEx"];
			}
			break;
		case MOVE_PLAYER_MODE.RESET:
		case MOVE_PLAYER_MODE.STOP:
		default:
			ret_val = Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.playerMoveTime"];
			if (isNaname)
			{
				ret_val *= Singleton<GameManagerParam>.Instance.SpeedValue["TimeWait.Game.playerMoveTimeEx"];
			}
			break;
		}
		return ret_val;
	}

	/// <summary>タイムスケール設定</summary>
	private void SetTimeScale(MOVE_PLAYER_MODE playerMode)
	{
		// Returning early when the mode is unchanged means a repeated call does not re-read the
		// speed table or overwrite a Time.timeScale set elsewhere.
		if (movePlayerMode == playerMode)
		{
			return;
		}

		movePlayerMode = playerMode;
		switch (movePlayerMode)
		{
		case MOVE_PLAYER_MODE.AUTO:
			Time.timeScale = Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.MoveAuto"];
			break;
		case MOVE_PLAYER_MODE.LONG:
			Time.timeScale = Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.MoveLong"];
			break;
		case MOVE_PLAYER_MODE.SHORT:
			Time.timeScale = Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game.MoveShort"];
			break;
		case MOVE_PLAYER_MODE.STOP:
			// STOP freezes scaled time, and Time.time stops advancing while timeScale is 0, so the
			// Time.time throttles in this class cannot elapse until the mode changes.
			Time.timeScale = 0f;
			break;
		case MOVE_PLAYER_MODE.RESET:
		default:
			Time.timeScale = Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.Game"];
			break;
		}
	}

	public void OnActionAutoPlay ()
	{
		_uiController.unsetChangeDirectionMode ();
		// The fairy guide button is disabled before the manual auto step runs.
		buttonFairyGuide.GetComponent<UIButton> ().isEnabled = false;
		ActionAutoPlay ();
	}

	// 自動行動
	public void SetAutoPlay()
	{
        // Does nothing while the script machine holds the screen lock, and the timestamp is left
        // untouched in that case.
        if (ScriptMachine.IsScreenLock) return;

		// Runs at most once per autoPlayDurationTime. With a start of 10.0 and a duration of 0.5,
		// the next step runs only once Time.time is past 10.5.
		if(autoPlayStartTime + (autoPlayDurationTime) < Time.time)
		{
			autoPlayStartTime = Time.time;
			ActionAutoPlay();
		}
	}

	// 自動行動
	public void StopAutoPlay()
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		// Satiety is checked before hit points, so when both conditions hold, only the satiety
		// message is shown. If auto-play is already off, the method returns quietly.
		if (player.satiety == 0){
			// 自動モードになっていたら
			if (IsAutoPlayFlag){
				IsAutoPlayFlag = false;
				updateAutoButton();
				CommonDialog.Instance.Open(StringManager.T("System:AUTOPLAY_NO_SATIETY_TITLE"), StringManager.T("System:AUTOPLAY_NO_SATIETY"), null, "DEFAULT_CLOSE");
			}
			return;
		}else if (player.hitPoint <= (int)(player.maxHitPoint * 0.2f)) {
			// 自動モードになっていたら
			if (IsAutoPlayFlag){
				IsAutoPlayFlag = false;
				updateAutoButton();
				CommonDialog.Instance.Open(StringManager.T("System:AUTOPLAY_NO_HP_TITLE"), StringManager.T("System:AUTOPLAY_NO_HP"), null, "DEFAULT_CLOSE");
			}
			return;
		}
	}

	// 隣に敵がいたら攻撃
	public void SetAutoAttack()
	{
		if(ScriptMachine.IsScreenLock) return;

		// Uses the same throttle and timestamp as SetAutoPlay, so the two share one interval. The
		// timestamp is also reset when the satiety or HP checks return early.
		if(autoPlayStartTime + (autoPlayDurationTime) < Time.time)
		{
			autoPlayStartTime = Time.time;
			PlayerClass player = PlayerManager.Instance.playerClass;
			if (player.satiety == 0){
				return;
			}else if (player.hitPoint <= (int)(player.maxHitPoint * 0.2f)) {
				return;
			}

			MapManager map = MapManager.Instance;
			RogueEngine engine = RogueEngine.Instance;
			POINT forward_pos = DirectionHelper.CalcAddDirection(player.position.x, player.position.y, player.direction);

			// Attacks only when an enemy stands on the tile the player faces. An empty tile leads
			// to no action.
			if (map.mapArray [forward_pos.x, forward_pos.y].enemyNo != 0) {
				engine.PlayerAutoAttack(player.direction);
				return;
			}
		}
	}

	/// <summary>
	/// Wraps the map's step cost. A cheap step (cost 1 or less) onto an enemy whose driver params
	/// contain "AUTO_IGNORE" costs 9999, which steers auto paths away from such monsters. Every
	/// other cost passes through unchanged.
	/// </summary>
	public static PathFinder.Stepable StepWalkableAuto (MapManager map, RogueLib.EnemyManager enemymgr)
	{
		PathFinder.Stepable stepwalkable = map.StepWalkable();
		return (from, to) => {
			int n = stepwalkable.Invoke(from, to);

			if(n <= 1) {
				byte enemyNo = map.mapArray[to.x, to.y].enemyNo;
				if(enemyNo > 0) {
					EnemyClass ec = enemymgr.enemyClasses[enemyNo];
					if(ec.IsContainsDriverParam("AUTO_IGNORE")) {
						// 無視するモンスター
						return 9999;
					}
				}
			}

			return n;
		};
	}
	/// <summary>
	/// Wraps the map's step cost so that a cheap step onto a visible trap, or onto a tile with a
	/// damage command, costs 20 instead. Steps that already cost more than 1 are not changed.
	/// </summary>
	public static PathFinder.Stepable StepWalkableAvoidTrap (MapManager map)
	{
		PathFinder.Stepable stepwalkable = map.StepWalkable();
		return (from, to) => {
			int n = stepwalkable.Invoke(from, to);
			if(n <= 1 && map.mapArray [to.x, to.y].isViewTrapBit != 0)
			{
				return 20;
			}
			if(n <= 1 && map.mapArray [to.x, to.y].damageCommand != string.Empty)
			{
				return 20;
			}
			return n;
		};
	}
	// 指定位置のマップデータ
	public RogueLib.MAP.FLOOR GetMapData(int x, int y)
	{
		// Coordinates outside x 0 to 41 and y 0 to 67 return a fresh FLOOR instead of throwing, so
		// callers can probe past the grid edges.
		if( x < 0 || 42 <= x ||
		    y < 0 || 68 <= y ) {
			return new RogueLib.MAP.FLOOR();
		}

		return MapManager.Instance.mapArray [x, y];
	}
    public int GetMapDataEnemyNo(int x, int y)
    {
        if (x < 0 || 42 <= x ||
            y < 0 || 68 <= y)
        {
            // Out-of-range coordinates return 0, which the rest of this class treats as "no
            // enemy".
            return 0;
        }

        return MapManager.Instance.mapArray[x, y].enemyNo;
    }
    public bool GetMapDataAttackBitByPlayer() {
        PlayerClass player = PlayerManager.Instance.playerClass;
        int x = player.position.x;
        int y = player.position.y;
        // The direction is used as a bit mask against the tile's directAttackBit. The result is
        // true only if the bit for the player's current facing is set.
        return (MapManager.Instance.mapArray[x, y].directAttackBit & (byte)player.direction) != 0;
    }

	public List<POINT> GetFindPathAvoidTrap(POINT _from, POINT _to, int movePoint) {
        MapManager mapMgr = MapManager.Instance;
		// Uses the trap-avoiding step cost, with movePoint passed straight to the path finder. A
		// null result is how callers below detect an unreachable target.
		var path = mapMgr.PathFinder.FindPath (_from, _to, movePoint, StepWalkableAvoidTrap (mapMgr));
        return path;
	}

	// その階層の生きている敵を返す
	public List<EnemyClass> GetLiveEnemys()
	{
		List<EnemyClass> retList = new List<EnemyClass> ();

		RogueLib.EnemyManager enemyManager = RogueLib.EnemyManager.Instance;
		// Scans every slot in enemyClasses, and only slots with positive hit points count as
		// alive.
		for (int i = 0; i < enemyManager.enemyClasses.Length; i++) {
			if (enemyManager.enemyClasses[i].hitPoint > 0){
				retList.Add(enemyManager.enemyClasses[i]);
			}
		}

		return retList;
	}
	// プレイヤーがいる部屋内のアイテムリスト
	public List<POINT> GetInRoomItems()
	{
		List<POINT> retList = new List<POINT> ();
		MapManager mapManager = MapManager.Instance;
		PlayerClass player = PlayerManager.Instance.playerClass;
		// Scans rows by y and then x, so results are ordered top row first, left to right. A tile
		// qualifies if its roomNo matches the player's current room and it holds an item.
		for (int y = 0; y < 68; y++) {
			for (int x = 0; x < 42; x++) {
				if (mapManager.mapArray[x,y].roomNo == player.inRoomNo){
						int itemNo = mapManager.mapArray[x,y].itemNo;
						if (itemNo > 0){
								retList.Add(new POINT (x, y)); // アイテムがあった位置
						}
				}
			}
		}
		
		return retList;
	}
	// プレイヤーがいる部屋内のゴール地点リスト
	public List<POINT> GetInRoomGoals()
	{
		List<POINT> retList = new List<POINT> ();
		MapManager mapManager = MapManager.Instance;
		PlayerClass player = PlayerManager.Instance.playerClass;
		for (int y = 0; y < 68; y++) {
			for (int x = 0; x < 42; x++) {
				// 罠を回避して到達可能か
				if (mapManager.mapArray[x,y].roomNo == player.inRoomNo
				    && mapManager.mapArray[x,y].goalCommand != string.Empty){
					// A goal is listed only if a trap-avoiding path with a move budget of 1000
					// exists to it.
					List<POINT> path = GetFindPathAvoidTrap (player.position, new POINT (x, y), 1000);
					if (path != null){
						retList.Add(new POINT (x, y));
					}
				}
			}
		}
		
		return retList;
	}

	// プレイヤーがいる部屋内の指定文字列を含むイベントリスト
	public List<POINT> GetInRoomEvents(string contain)
	{
		List<POINT> retList = new List<POINT> ();
		MapManager mapManager = MapManager.Instance;
		PlayerClass player = PlayerManager.Instance.playerClass;
		for (int y = 0; y < 68; y++) {
			for (int x = 0; x < 42; x++) {
				// 罠を回避して到達可能か
				if (mapManager.mapArray[x,y].roomNo == player.inRoomNo
				    && mapManager.mapArray[x,y].eventCommand != string.Empty
				    && mapManager.mapArray[x,y].eventCommand != string.Empty
				    && mapManager.mapArray[x,y].eventCommand.Contains( contain )){
					// A tile qualifies when its event command contains the given substring and it
					// is reachable under the same trap-avoiding path search as goals.
					List<POINT> path = GetFindPathAvoidTrap (player.position, new POINT (x, y), 1000);
					if (path != null){
						retList.Add(new POINT (x, y));
					}
				}
			}
		}
		
		return retList;
	}

	// プレイヤーがいる部屋内の解禁ドアリスト
	public List<POINT> GetInRoomNewDoors()
	{
		List<POINT> retList = new List<POINT> ();
		MapManager mapManager = MapManager.Instance;
		PlayerClass player = PlayerManager.Instance.playerClass;
		for (int y = 0; y < 68; y++) {
			for (int x = 0; x < 42; x++) {
				// ドア
				//部屋 
				if (mapManager.mapArray[x,y].roomNo == player.inRoomNo
				    && mapManager.mapArray[x,y].isDoorBit != 0){
					// Doors already in listGoneDoors are left out. The linear search costs one
					// pass over that list for each door tile.
					bool is_gone = false;
					foreach(POINT dest in listGoneDoors){
						if (dest.x == x && dest.y == y){
							is_gone = true;
							break;
						}
					}

					if (!is_gone){
						retList.Add(new POINT (x, y));
					}
				}
			}
		}
		
		return retList;
	}

	// プレイヤーがいる部屋内の解禁ドアリスト
	public List<POINT> GetInRoomNewDoorsByDoneDoors()
	{
		List<POINT> retList = new List<POINT> ();
		MapManager mapManager = MapManager.Instance;
		PlayerClass player = PlayerManager.Instance.playerClass;
		for (int y = 0; y < 68; y++) {
			for (int x = 0; x < 42; x++) {
				// ドア
				//部屋 
				if (mapManager.mapArray[x,y].roomNo == player.inRoomNo
				    && mapManager.mapArray[x,y].isDoorBit != 0){
					// Same scan as GetInRoomNewDoors, but doors are filtered against listDoneDoors
					// instead of listGoneDoors.
					bool is_done = false;
					foreach(POINT dest in listDoneDoors){
						if (dest.x == x && dest.y == y){
							is_done = true;
							break;
						}
					}
					
					if (!is_done){
						retList.Add(new POINT (x, y));
					}
				}
			}
		}
		
		return retList;
	}


	// アイテムがいっぱいかを取得
	public bool IsFullItem(int item_no)
	{
		MapManager mapManager = MapManager.Instance;
		PlayerClass player = PlayerManager.Instance.playerClass;
		// The default answer uses >= against the bag maximum. Money and arrows replace it entirely
		// with an overflow test on the item's stackCount, so they can count as full even with free
		// bag slots, and "ex_stack_item" is never full.
		bool is_full_item = _itemManager.GetItemCount() >= _itemManager.GetItemMaxCount();
		RogueLib.MAP.ITEM.DATA item = mapManager.itemDict[item_no];
		Master.Item item_master = ExcelDataManager.Instance.GetItemData(item.excelId);
		if (item_master.FittingType.Contains ("money")) {
			is_full_item = player.IsOverMaxGold(item.stackCount);
		} else if (item_master.FittingType.Contains ("arrow")) {
			is_full_item = player.IsOverMaxArrow (item.stackCount);
		} else if (item_master.FittingType.Contains ("ex_stack_item")) {
			is_full_item = false;
		}
		return is_full_item;
	}

	// スタックアイテムかを取得
	public bool IsStackItem(int item_no)
	{
		MapManager mapManager = MapManager.Instance;
		RogueLib.MAP.ITEM.DATA item = mapManager.itemDict[item_no];
		Master.Item item_master = ExcelDataManager.Instance.GetItemData(item.excelId);
		// Contains is a substring test, so an "ex_stack_item" type also counts as a stack item
		// here.
		if (item_master.FittingType.Contains ("stack_item") ||
		    item_master.FittingType.Contains ("scale")) {
			return true;
		}
		return false;
	}

    // アイテム種別の取得
    public string GetItemFittingType(int item_no)
    {
        MapManager mapManager = MapManager.Instance;
        RogueLib.MAP.ITEM.DATA item = mapManager.itemDict[item_no];
        Master.Item item_master = ExcelDataManager.Instance.GetItemData(item.excelId);
        return item_master.FittingType;
    }

    // ノンスタック種別のアイテム番号を取得
    public int GetSlotNoChangeStackItem()
    {
        // Returns the itemNo of the first bag item that is not stack, scale or folder. It returns
        // -1 when the bag array is null or has no such item.
        RogueLib.PLAYER.BAG[] itemNoArray = PlayerManager.Instance.FindItemInBagAll();
        if (itemNoArray != null)
            foreach (RogueLib.PLAYER.BAG b in itemNoArray)
            {
                Master.Item item_master = ExcelDataManager.Instance.GetItemData(b.excelId);
                if (!item_master.FittingType.Contains("stack_item") &&
                    !item_master.FittingType.Contains("scale") &&
                    !item_master.FittingType.Contains("folder")) {
                    return b.itemNo;
                }
            }
        return -1;
    }
    
    // 装着した牙にスタック自動使用があるか
    public bool IsAutoStackItem()
    {
        RogueLib.PLAYER.FANG[] fangArray = PlayerManager.Instance.playerClass.equippedFangs;

        foreach (RogueLib.PLAYER.FANG fang in fangArray)
        {
            // Matches AutoType entries exactly against "stack_item". Fangs with no fang data or no
            // AutoType are skipped.
            if (fang.fang != null && fang.fang.AutoType != null)
                foreach (string type in fang.fang.AutoType)
                    if (type == "stack_item")
                        return true;
        }

        return false;
    }

    // スキル使用
    public bool IsAutoUseSkill()
    {
        RogueLib.PLAYER.FANG[] fangArray = PlayerManager.Instance.playerClass.equippedFangs;

        foreach (RogueLib.PLAYER.FANG fang in fangArray)
        {
            // Same scan as IsAutoStackItem, looking for an exact "use_skill" entry.
            if (fang.fang != null && fang.fang.AutoType != null)
                foreach (string type in fang.fang.AutoType)
                    if (type == "use_skill")
                        return true;
        }

        return false;
    }
    public int GetAutoUseSkillFangNo()
    {
        // Returns -1 while silenced, so no auto skill is chosen during silence.
        if(PlayerManager.Instance.playerClass.silenceRateCount > 0) {
       		return -1;
       	}

        RogueLib.PLAYER.FANG[] fangArray = PlayerManager.Instance.playerClass.equippedFangs;

        int i = 0;
        foreach (RogueLib.PLAYER.FANG fang in fangArray)
        {
	        if (fang != null) {
		        if (fang.fang != null && fang.fang.AutoType != null) {
	                foreach (string type in fang.fang.AutoType) {
	                    // A fang qualifies only if it has "use_skill" and its skill is ready. The
	                    // first such fang's index is returned.
	                    if (type == "use_skill" && fang.skillReady) {
		                    return i;
	                    }
	                }
	            }
		        i++;
	        }
        }

        return -1;
    }

	// 攻撃ボタン
	public void PushAttack()
	{
		// Only raises the UI controller's attack flag; no attack runs in this method.
		_uiController.pushAttack = true;
	}

	public bool CheckAndPushAutoAisleButton() {
		// activeInHierarchy requires the button and all its parents to be active. A hidden aisle
		// button leads to no action and a false return.
		if (_playerManager.buttonAutoMove.activeInHierarchy) {
			_playerManager.buttonAutoMove.GetComponent<AisleAutoMoveManager> ().SetAutoMove ();
			return true;
		}
		return false;
	}

	// 目的地をリストに追加
	public void PushDestPosition(int x, int y)
	{
		// 重複チェック
		foreach (POINT dest in listSelectPoint) {
			if (dest.x == x && dest.y == y) {
				return;
			}
		}
		listSelectPoint.Push (new POINT (x, y));
	}
	// 目的地をリストに追加(2)
	public void PushDestPosition2(int x, int y)
	{
		// 重複チェック
		foreach (POINT dest in listSelectPoint) {
			if (dest.x == x && dest.y == y) {
				return;
			}
		}
		// Unlike PushDestPosition, tiles whose walk bit is 0 are also rejected. The duplicate
		// check runs first.
		if (MapManager.Instance.mapArray [x, y].isWalkBit == 0) {
			return;
		}
		
		listSelectPoint.Push (new POINT (x, y));
	}
	// 目的地を取得後はその位置取り除く
	public POINT PopDestPosition()
	{
		// Returns null instead of throwing when the stack is empty, so callers must handle null.
		if (listSelectPoint.Count > 0) {
			return listSelectPoint.Pop();
		}
		return null;
	}
	// 目的地を取得
	public POINT PeekDestPosition()
	{
		if (listSelectPoint.Count > 0) {
			return listSelectPoint.Peek();
		}
		return null;
	}

	// 行き先（アイテム・ゴール）をリストに追加
	public void PushChoicePosition(int x, int y)
	{
		// 重複チェック
		foreach (POINT dest in listChoicePoint) {
			if (dest.x == x && dest.y == y) {
				return;
			}
		}
		listChoicePoint.Push (new POINT (x, y));
	}
	// 行き先（アイテム・ゴール）をリストに追加(2)
	public void PushChoicePosition2(int x, int y)
	{
		// 重複チェック
		foreach (POINT dest in listChoicePoint) {
			if (dest.x == x && dest.y == y) {
				return;
			}
		}
		// Non-walkable tiles are rejected after the duplicate check, the same as in
		// PushDestPosition2.
		if (MapManager.Instance.mapArray [x, y].isWalkBit == 0) {
			return;
		}
		listChoicePoint.Push (new POINT (x, y));
	}
	// 行き先（アイテム・ゴール）を取得
	public POINT PopChoicePosition()
	{
		if (listChoicePoint.Count > 0) {
			return listChoicePoint.Pop();
		}
		return null;
	}
	// 行き先（アイテム・ゴール）を取得
	public POINT PeekChoicePosition()
	{
		if (listChoicePoint.Count > 0) {
			return listChoicePoint.Peek();
		}
		return null;
	}

	// 通ったドアをリストに追加
	public void PushGoneDoors(int x, int y)
	{
		// 重複チェック
		foreach (POINT dest in listGoneDoors) {
			if (dest.x == x && dest.y == y) {
				return;
			}
		}

		listGoneDoors.Add (new POINT (x, y));
	}
	// 完了したドアをリストに追加
	public void PushDoneDoors(int x, int y)
	{
		// 重複チェック
		foreach (POINT dest in listDoneDoors) {
			if (dest.x == x && dest.y == y) {
				return;
			}
		}

		listDoneDoors.Add (new POINT (x, y));
	}

	// プレイヤーがいる部屋内の解禁ドアリストの内、完了していないものを行き先一覧へ
	public void SetNewRoomDoors ()
	{
		 // Each door in the current room not yet marked done becomes a choice point.
		 // PushChoicePosition drops any that are already queued.
		 List<POINT> list_new_doors = GetInRoomNewDoorsByDoneDoors();
		if (list_new_doors.Count > 0) {
			foreach(POINT dest in list_new_doors){
				PushChoicePosition(dest.x, dest.y);
			}
		}
	}
	// 自動行動
	public void ActionAutoPlay()
	{
        if (ScriptMachine.IsScreenLock) return;

        // The enemy and item auto-play settings are copied from the play config before each script
        // run, so they hold the current values when the script executes.
        IsGameAutoPlayConfigEnemy = MonoSingleton<PlayConfigManager>.Instance.game_autoplay_config_enemy;
        IsGameAutoPlayConfigItem = MonoSingleton<PlayConfigManager>.Instance.game_autoplay_config_item;

        // もろもろの条件は、"ActionAutoPlay.lua"内で設置してください
        object result = ScriptMachine.Instance.Execute("ActionAutoPlay");
        if (result != null && result is bool && (bool)result) {
            return;
        }
    }

	public void OnAutoButton ()
	{
		SoundManager.PlaySE ("button_on");

		if (!IsAutoPlayFlag){
			PlayerClass player = PlayerManager.Instance.playerClass;
			
			// チュートリアルかどうか
			bool is_tutorial = RenriRia.CS.PlayerPrefs.GetBool ("in_tutorial_dungeon", true);
			// Checks run in order: not unlocked, then zero satiety, then hit points at 20% or
			// below (truncated). The first failing check shows its dialog, and auto-play stays
			// off.
			if (!is_tutorial && is_not_clear_autobutton) {
				CommonDialog.Instance.Open(StringManager.T("System:AUTOPLAY_NOT_CLEAR_TITLE"), StringManager.T("System:AUTOPLAY_NOT_CLEAR"), null, "DEFAULT_CLOSE");
			}else if (player.satiety == 0){
				CommonDialog.Instance.Open(StringManager.T("System:AUTOPLAY_NO_SATIETY_TITLE"), StringManager.T("System:AUTOPLAY_STOP_NO_SATIETY"), null, "DEFAULT_CLOSE");
			}else if (player.hitPoint <= (int)(player.maxHitPoint * 0.2f)) {
				CommonDialog.Instance.Open(StringManager.T("System:AUTOPLAY_NO_HP_TITLE"), StringManager.T("System:AUTOPLAY_STOP_NO_HP"), null, "DEFAULT_CLOSE");
			}else {
				// When auto-play starts, direction-change mode is cleared and an open active-skill
				// dialog is deactivated and hidden.
				IsAutoPlayFlag = true;
				_uiController.unsetChangeDirectionMode ();
				if (dialogActiveSKill.activeSelf) {
					dialogActiveSKill.GetComponent<ActiveSkillDialogManager>().OnDeactive();
					dialogActiveSKill.SetActive(false);
				}
			}
		}
		else 
		{
			IsAutoPlayFlag = false;
		}

		// The button is refreshed on every press, even when a dialog refused the change.
		updateAutoButton();
	}
	
	public void DisableAuto (){
		// Refreshes the button only if auto-play was on, so repeated calls do nothing.
		if (IsAutoPlayFlag) {
			IsAutoPlayFlag = false;
			updateAutoButton();
		}
	}

	private void updateAutoButton ()
	{
		// 自動行動
		// 解禁されていない場合は何も行わない.
		if (is_not_clear_autobutton) {
			// While auto-play is locked, the overlay, filter, auto button and fairy auto button
			// are all hidden, whatever the flag says.
			objAutoPlayDisp.SetActive(false);
			objAutoPlayFilter.SetActive(false);
			buttonAuto.gameObject.SetActive(false);
			fairyAutoButton.gameObject.SetActive(false);
		} else {
			if (!IsAutoPlayFlag){
				objAutoPlayDisp.SetActive(false);
				objAutoPlayFilter.SetActive(false);
				buttonAuto.normalSprite = "button_autoplay";
				buttonAuto.pressedSprite = "button_autoplay_press";
				if (!is_not_clear_autobutton) {
					buttonAuto.defaultColor = new Color(1, 1, 1);
				}else{
					buttonAuto.defaultColor = new Color(0.55f, 0.5f, 0.5f);
				}
			}else{
				// While active, the button shows the stop sprites and the overlay and filter are
				// visible.
				buttonAuto.normalSprite = "button_autostop";
				buttonAuto.pressedSprite = "button_autostop_press";
				objAutoPlayDisp.SetActive(true);
				objAutoPlayFilter.SetActive(true);
				buttonAuto.defaultColor = new Color(1, 1, 1);
			}
		}

	}

	#region ヘルヘイム
	public void SelectSacrificeFang()
	{
		// All frames are cleared, a dummy frame is pushed first, and then the fang change frame is
		// pushed on top. The returned observable is subscribed with no handlers, so its result is
		// ignored.
		WindowManager.ClearAllFrame();
		WindowManager.PushDummyFrame("Dummy");
		WindowManager.PushFrame("HelheimChangeFang", null).Subscribe();
	}
	#endregion
}
