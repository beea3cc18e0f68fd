/*
 * Keeps a fixed pool of 129 enemy slots for PVP battles and runs each unit's turn. Units enter
 * free slots through Create or Generate, and their position and number are mirrored into
 * MapManager's map cells. The turn methods act on the slot in targetPlayNo, so it must be set
 * before TurnStart, TurnExecuteAttack, TurnExecuteMove and TurnEnd run. A shared A* grid and two
 * cached distance maps from the player feed path and skill checks. Reset clears slots, grid and
 * action order, and the static Instance points to the most recently constructed manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using RogueLib;
using RogueLib.ENEMY;
using RogueLib.HVTFLAG;
using RoguePVP;
using RogueLib.CHARACTER;
using RogueLib.Algorithm.AStar;
using System;


namespace RogueLib
{
	//-----------------------------------------------------------------------------
	public sealed class PVPEnemyManager
	{
		// 個別設定
		public EnemyClass[] enemyClasses;

		/// <summary>
		/// Slot at which the free-slot search starts. It begins at 1 and moves to one past each
		/// slot handed out, so searches resume where the last one stopped.
		/// </summary>
		private int			nextUnusedEnemyNo;

		// 敵の行動順リスト
		public LinkedList<int> actionList;

		// 状態異常などの耐性判定用
		public Dictionary<RogueLib.ELEMENT.TYPE, string[]> protectDict;
		
		// 今どのプレーヤーが動いているか
		public int nowTurnEnemyNo = -1;
		/// <summary>
		/// Slot number the turn methods read. A value of 0 makes IsEndOfTurn report the turn as
		/// finished without looking at any slot.
		/// </summary>
		public int targetPlayNo{ get;  set;}

		// ★<lua> 生成 / 廃棄
		public PVPEnemyManager()
		{
			// The static Instance is overwritten on every construction, so it always refers to the
			// newest manager.
			PVPEnemyManager.instance = this;
			this.actionList			= new LinkedList<int>();
			this.nextUnusedEnemyNo = 1;
			// Indexes 0 to 128. Slot 0 is what UnusedEnemyNo returns when nothing is free, so it
			// also serves as the fallback unit.
			this.enemyClasses = new EnemyClass[129];
			for(int loop = 0; loop <= 128; loop++) {
				this.enemyClasses[loop] = new EnemyClass(loop);
			}

			// プレイヤーからの距離計算だが、スキルが使用できるかの判定用途で使う。
			this.tempPlayerDistancePosition	 = new POINT();
			// Both maps are filled lazily by CreateTempObjectMapping and cached until the player's
			// position changes.
			this.tempPlayerDistance			 = new MapDistanceDistribution[2];
			this.tempPlayerDistance[0]		 = new MapDistanceDistribution();	// 0 はWALK用
			this.tempPlayerDistance[1]		 = new MapDistanceDistribution();	// 1 はFLY用

			this.RoutePathGenerator = new PathFinder ();	// Aスター法の移動ルート検索設定
			// The grid is indexed [x, y] with 42 columns and 68 rows, which is why the outer loop
			// runs over y and the inner loop over x.
			this.gridData = new GridData[42, 68];
			for (int cy = 0; cy < 68; cy++) {
				for (int cx = 0; cx < 42; cx++) {
					this.gridData [cx, cy] = new GridData ();
				}
			}

			// Each element type maps to the resistance tags that count against it, listed from the
			// type's own name out to broader groups. For example, DEEPSLEEP is matched by
			// DEEPSLEEP, SLEEP, STATUS or ALL. HASTE has no STATUS tag, and the split, transform,
			// rebirth and steal types list BOSS.
			this.protectDict = new Dictionary<RogueLib.ELEMENT.TYPE, string[]> ();
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.SLEEP, 				new string[]{ "SLEEP", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.DEEPSLEEP, 			new string[]{ "DEEPSLEEP", "SLEEP", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.BIND, 				new string[]{ "BIND", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.STUN,				new string[]{ "STUN", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.POISON, 			new string[]{ "POISON", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.PARALYSIS, 			new string[]{ "PARALYSIS", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.BLIND, 				new string[]{ "BLIND", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.HALLUCINATORY,		new string[]{ "HALLUCINATORY", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.CONFUSE, 			new string[]{ "CONFUSE", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.PETRIFICATION,		new string[]{ "PETRIFICATION", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.WEAKENDED, 			new string[]{ "WEAKENDED", "ACID", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.ACID, 				new string[]{ "ACID", "WEAKENDED", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.BERSERK, 			new string[]{ "BERSERK", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.PROTECT, 			new string[]{ "PROTECT", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.SILENCE, 			new string[]{ "SILENCE", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.SHELL, 				new string[]{ "SHELL", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.SNEAK, 				new string[]{ "SNEAK", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.INVISIBLE, 			new string[]{ "INVISIBLE", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.REGEN, 				new string[]{ "REGEN", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.HASTE, 				new string[]{ "HASTE", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.SLOW, 				new string[]{ "SLOW", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.RUST, 				new string[]{ "RUST", "STATUS", "ALL" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.EXPLOSION,			new string[]{ "EXPLOSION" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.FIRE, 				new string[]{ "FIRE" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.WATER, 				new string[]{ "WATER" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.TREE, 				new string[]{ "TREE" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.LIGHT, 				new string[]{ "LIGHT" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.DARK, 				new string[]{ "DARK" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.TELEPORT,			new string[]{ "TELEPORT" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.SPLIT, 				new string[]{ "SPLIT", "BOSS" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.TRANSFORM, 			new string[]{ "TRANSFORM", "BOSS" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.REBIRTH, 			new string[]{ "REBIRTH", "BOSS" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.STEALITEM, 			new string[]{ "STEALITEM", "STATUS", "BOSS" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.BLOWBACK, 			new string[]{ "BLOWBACK" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.SLEEP_PARALYSIS,		new string[]{ "SLEEP_PARALYSIS", "STATUS", "BOSS" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.POWERUP, 			new string[]{ "POWERUP" });
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.KEEPBRAVE, 			new string[]{ "KEEPBRAVE" });

			// PVP仕様
			this.protectDict.Add (RogueLib.ELEMENT.TYPE.INVINCIBLE, 		new string[]{ "INVINCIBLE" });
		}

		private static PVPEnemyManager instance = null;
		public static PVPEnemyManager Instance{ get{ return instance;}}

		// 次に空いているエネミー番号を返す。
		private int UnusedEnemyNo(int exclusionEnemyNo = 0)
		{
			// The first pass scans from nextUnusedEnemyNo up to 127 for a dead slot, skipping
			// exclusionEnemyNo. For example, with the counter at 5, slots 5 and 6 alive and slot 7
			// dead, it returns 7 and sets the counter to 8.
			for (int cnt = this.nextUnusedEnemyNo; cnt < 128; cnt++) {
				if (this.enemyClasses [cnt].IsDead && cnt != exclusionEnemyNo) {
					// ここから先は死んでないのが沢山あるみたい
					this.nextUnusedEnemyNo = cnt + 1;
					return cnt;
				}
			}

			// The second pass wraps around and scans slots 1 up to the old counter, so slots freed
			// behind the counter are found again.
			for (int cnt = 1; cnt < this.nextUnusedEnemyNo; cnt++) {
				if (this.enemyClasses [cnt].IsDead && cnt != exclusionEnemyNo) {
					// ここから先は死んでないのが沢山あるみたい
					this.nextUnusedEnemyNo = cnt + 1;
					return cnt;
				}
			}

			// 見つからなかった場合は、ナンバー0の敵を指定
			return 0;
		}

		public List<EnemyClass> FindAllEnemy()
		{
			// Copies the array into a list before filtering. Any slot, including 0, with a nonzero
			// excelId counts as an enemy, whether alive or dead.
			List<EnemyClass> list = new List<EnemyClass> (this.enemyClasses);
			return list.FindAll (delegate(EnemyClass dt) {
				return (dt.excelId != 0);});
		}
		public List<EnemyClass> FindAllEnemy(Predicate<EnemyClass> match)
		{
			List<EnemyClass> list = new List<EnemyClass> (this.enemyClasses);
			return list.FindAll (match);
		}

		// 指定番号の敵を返す
		public EnemyClass FindEnemy(int enemyNo) { return this.enemyClasses[enemyNo];}
		
		// fangId から enemyClass を取得
		public EnemyClass PVP_FindEnemyFromFangId(long fangId) {
			// Linear scan of slots 1 to 128 that skips slots without a fang. It returns the first
			// match, or null if none matches.
			for(int loop = 1; loop <= 128; loop++) {
                if (this.enemyClasses[loop].pvpData.fang == null) continue;
				if (this.enemyClasses[loop].pvpData.fang.Id == fangId) {
					return this.enemyClasses[loop];
				}
			}
            return null;
		}

		// cardId から enemyClass を取得
		public EnemyClass PVP_FindEnemyFromCardId(long cardId) {
			for(int loop = 1; loop <= 128; loop++) {
                if (this.enemyClasses[loop].pvpData.fang == null) continue;
				if (this.enemyClasses[loop].pvpData.fang.CardId == cardId) {
					return this.enemyClasses[loop];
				}
			}
            return null;
		}

		// ステータスのHP値を直接設定する（サイドエフェクトあり）
		public void SetHitPoint(int eno, int hp) 
		{
			// Writes the field directly, with no clamping against the maximum and no death
			// handling here.
			this.enemyClasses [eno].hitPoint = hp;
		}

		//-----------------------------------------------------------------------------
		// ★<ゲーム処理> プレイヤー情報へのアクセス
		//-----------------------------------------------------------------------------
		private CharacterData PlayerData { get {
				// Chooses the player source by the active scene name: the single-player manager in
				// that scene, the PVP engine's manager otherwise.
				if (DfangUtil.GetSceneName () == "03_Game") {
					return PlayerManager.Instance.playerClass;
				} else {
					return PVPEngine.playerManager.playerClass;
				}
			}
		}

		// ★<ゲーム処理> O ターン設定
		//-----------------------------------------------------------------------------
		// バトルを終了して 全エネミーを初期化してターン設定
		public void Reset()
		{
			// 攻撃ルートファイルの再ロード
			ScriptMachine.Instance.LoadFile("enemy.lua", false);
			// The enemy and boss scripts are reloaded before the slots are reset, so every unit's
			// setup script afterwards runs the freshly loaded code.
			ScriptMachine.Instance.LoadFile("boss.lua", false);

			this.nextUnusedEnemyNo = 1;
			// リセット
			for(int loop = 1; loop <= 128; loop++) {
				// Only slots 1 to 128 are reset. Slot 0 keeps whatever state it had.
				this.enemyClasses[loop].Reset();
			}

			// ルート検索用構造体の初期化
			for (int cy = 0; cy < 68; cy++) 
			{
				for (int cx = 0; cx < 42; cx++) 
				{
					this.gridData [cx, cy].Reset ();
				}
			}

			// 敵ターンリストの初期化
			this.actionList.Clear ();
			this.nowTurnEnemyNo = -1;
		}

		// ★<ゲーム処理> Ｓ 固定生成
		//-----------------------------------------------------------------------------
		// PVP固定生成
		public void GenerateFixedEnemy()
		{
			// Reset must come first, because the spawners below fill slots through the free-slot
			// search, which depends on dead slots and a counter back at 1.
			this.Reset ();

			// エネミーの固定生成
			//------------------------------------
			RogueLib.MAP.Spawn.Enemys enemys = new RogueLib.MAP.Spawn.Enemys ();
			enemys.GeneratePVP ();

			// オブジェクトの割り込み地点にエネミ配置する
			//------------------------------------	
			RogueLib.MAP.Spawn.Objects objs = new RogueLib.MAP.Spawn.Objects ();
			objs.generatePVP();
		}

		// ★<ゲーム処理> ● 生成
		//-----------------------------------------------------------------------------
		// 指定の位置にオブジェクトで生成する
		public bool Create(POINT targetpoint,Master.Enemy excelEnemyData)
		{
			// 敵の生成場所チェック
			int no = this.UnusedEnemyNo ();
			// When no slot is free, no error is raised: UnusedEnemyNo yields 0 and slot 0 is reset
			// and reused.
			EnemyClass ec = this.enemyClasses [no];
			
			ec.Reset ();
			
			// 敵の情報を取得
			ec.position.Set (targetpoint);
			ec.excelId = excelEnemyData.Id;
			ec.SetEnemyCommonProcessing (excelEnemyData);
			ec.AddedConfigDriverParam ("PVP.Rule.DriverParam");

			// オブジェクトの設定の向きを優先する
			if (MapManager.Instance.mapArray[targetpoint.x,targetpoint.y].enemyDirection != DIRECTION.NONE) 
			{
				// A direction stored on the map cell overrides the direction that
				// SetEnemyCommonProcessing gave the unit.
				ec.direction = MapManager.Instance.mapArray[targetpoint.x,targetpoint.y].enemyDirection;
			}

			// 行動順リストに敵NOを追加
			this.actionList.AddLast (ec.enemyNo);

			// マップに敵NOを設定
			MapManager.Instance.mapArray [ec.position.x, ec.position.y].enemyNo = (byte)ec.enemyNo;

			// スクリプト実行
			ec.ExecuteScript ("setup",ec);

			// The only return path, so callers cannot detect a failed placement from this value.
			return true;
		}

		/* エネミーを生成 
		* partyNo … 1:Aチーム/2:Bチーム
		*/
		public int Generate(MonsterFang fang, int partyNo, bool isLeader = false, bool isOutside = false)
		{
			// 敵の生成場所チェック
			int no = this.UnusedEnemyNo ();

			// Missing fang or master data returns 0 and leaves the chosen slot untouched, though
			// the free-slot counter has already moved past it.
			if (fang == null) {
				Debug.LogError ("<color=red><b>fang設定が無いのでEnemy/Generateができない</b></color>");
				return 0;
			}

			// Excel: Enemy.xls のデータを取得
			Master.Enemy excelEnemyData = ExcelDataManager.Instance.GetEnemyData (fang.CardId);
			if (excelEnemyData == null) {
				Debug.LogError ("<color=red><b>Enemy.xlsに該当するデータが無い cardId(enemy.xlsのid):"+fang.CardId+" fangName:"+fang.Name+"</b></color>");
				return 0;
			}

			// 敵の情報を取得
			EnemyClass ec = this.enemyClasses [no];
			
			ec.Reset ();

			// 共通ida
			ec.excelId = excelEnemyData.Id;

			// モンスターファング
			ec.pvpData.fang = fang;
			ec.pvpData.IsLeader = isLeader;
			ec.pvpData.partyNo = partyNo;
			ec.pvpData.outside = isOutside;

			// 最初にAが初期化される (ドライバーパラメータが初期化されるから最後に設定してくれ)
			ec.SetEnemyCommonProcessing(excelEnemyData);
			ec.elementType = (int)RogueLib.ELEMENT.Element.GetType (fang.Property);

			// PVPオリジナルドライバーパラメータを付加
			ec.AddedConfigDriverParam ("PVP.Rule.DriverParam");

			// HP is the fang's HP scaled by a config factor, which defaults to 1.0. For example,
			// Hp 1000 with factor 0.333 gives 333.0, and the int cast below truncates 333.3 to
			// 333.
			float spawn_hp = (float)fang.Hp * Configure.GetFloat("PVP.Correction.spawnHitPoint",1.0f);

			ec.MaxHitPoint = (int)spawn_hp;
			// The unit always starts at full health.
			ec.hitPoint = ec.maxHitPoint; // 初期HP
			ec.attack = fang.Attack;
			ec.defense = fang.Defense;
			ec.level = fang.Level;

			// PVP信者スキル
			if (fang.PvpSkill == null) {
				// -1 marks a unit with no PVP skill. Otherwise the counter starts at the skill's
				// charge turn.
				ec.pvpData.skillTurn = -1; // なし
			} else {
				ec.pvpData.skillTurn = fang.PvpSkill.ChargeTurn;
			}

			// The setup script runs before the party driver parameters are merged in below, so it
			// sees only the base and PVP rule parameters.
			ec.ExecuteScript ("setup", ec);

			// 信者固有ドライバーパラメータを付加
			RogueLib.MAP.Spawn.Enemys enemys = new RogueLib.MAP.Spawn.Enemys ();
			enemys.CreateStageDriverParam ();
			// Builds the stage's merged party parameters and applies the entry for this unit's
			// party, indexed directly by partyNo.
			ec.ModifyDriverParams(enemys.margedPartyDriverParams[partyNo]);

			return no;
		}
		
		//-----------------------------------------------------------------------------
		// ★<ゲーム処理> ● 移動
		//-----------------------------------------------------------------------------
		// 指定の座標に敵を移動する
		public void SetPosition(int enemyNo,POINT position)
		{
			this.enemyClasses [enemyNo].position.Set (position);
			// The room number is refreshed from the destination cell so later room-based logic
			// sees the new room.
			this.enemyClasses[enemyNo].inRoomNo = MapManager.Instance.mapArray[position.x,position.y].roomNo; 

			// Enemy numbers go into the map as bytes. Slot numbers reach at most 128, so the value
			// fits.
			MapManager.Instance.mapArray[position.x,position.y].enemyNo = (byte)enemyNo;
			if(MapManager.Instance.mapArray[position.x,position.y].enemyDirection != DIRECTION.NONE)
			{
				this.enemyClasses[enemyNo].direction = MapManager.Instance.mapArray[position.x,position.y].enemyDirection;
			}
		}
		
		//-----------------------------------------------------------------------------
		// ◆<ゲーム処理> ターン管理
		//-----------------------------------------------------------------------------
		// 移動・攻撃ともに可能かをチェック
		public bool IsEndOfTurn()
		{
			// スルーせよ
			if (this.targetPlayNo == 0) {
				// A target of 0 means no unit is playing, so the turn counts as ended.
				return true;
			}

			EnemyClass playEnemy = FindEnemy (this.targetPlayNo);

			// The turn ends when the unit has died or has no actions left.
			if ( playEnemy.IsDead || playEnemy.turnCounter <= 0) {
				return true;
			}
			return false;
		}

		// 指定プレイヤーの攻撃回数を回復
		public void TurnRecovery()
		{
			// Every slot that FindAllEnemy returns recovers, dead or alive, because that list does
			// not filter by death.
			foreach (EnemyClass item in this.FindAllEnemy()) {
				item.PVPTurnRecovery ();
			}
		}

		// 指定プレイヤーのターン
		public void TurnStart(bool turnRecoveryFlag) 
		{
			// ターン設定
			EnemyClass playEnemy = FindEnemy(targetPlayNo);
			// nowTurnEnemyNo records the active unit until Reset sets it back to -1.
			this.nowTurnEnemyNo = targetPlayNo;

			// ターン開始時のスクリプトリクエスト
			playEnemy.PVPTurnStart (turnRecoveryFlag);
		}

		#region カバー

		/// <summary>
		/// トリガー、ターン実行の開始時にカバーが実行されるかチェックする。実行されるかどうかはカバーリストのタイミングで決まる
		/// </summary>
		public List<bool> CoverTurnStart(int turnPartyNo) {
			// Flags are added in the order FindInCoverParty returns the characters, so index i
			// lines up with index i of CoverEnemyNo as long as the cover party does not change
			// between the calls.
			List<bool> covflag = new List<bool> ();
			List<RoguePVP.Character> list = PVPEngine.characters.FindInCoverParty (turnPartyNo);
			foreach (RoguePVP.Character item in list) {
				EnemyClass test = this.FindEnemy (item.enemyNo);
				covflag.Add (test.CheckPVPExecuteCoverAttack ());
			}
			return covflag;
		}

		/// <summary>
		/// トリガー、ターン実行の開始時にカバーが実行されるかチェックする。
		/// PVPExecuteCoverList フラグが立っているか
		/// </summary>
		public List<bool> IsBootCover(int turnPartyNo) {
			List<bool> covflag = new List<bool> ();
			List<RoguePVP.Character> list = PVPEngine.characters.FindInCoverParty (turnPartyNo);
			foreach (RoguePVP.Character item in list) {
				EnemyClass test = this.FindEnemy (item.enemyNo);
				covflag.Add (test.IsPVPExecuteCoverAttack ());
			}
			return covflag;
		}

		/// <summary>
		/// カバー対象パーティのエネミー番号一覧を返す。
		/// </summary>
		public List<int> CoverEnemyNo(int turnPartyNo) {
			List<int> enemyList = new List<int> ();
			List<RoguePVP.Character> list = PVPEngine.characters.FindInCoverParty (turnPartyNo);
			foreach (RoguePVP.Character item in list) {
				enemyList.Add (item.enemyNo);
			}
			return enemyList;
		}
		// カバーを起動おこす
		public void BootCover(int enemyNo)
		{
			EnemyClass covEnemy = FindEnemy (enemyNo);
			// The cover is launched only while the unit's execute-cover flag is set, so calling
			// this for a unit without the flag does nothing.
			if (covEnemy.IsPVPExecuteCoverAttack()) {
				covEnemy.BootPVPExecuteCoverAttack ();
			}
		}
		#endregion


		// 指定プレイヤーの行動ターン内処理
		public bool TurnDecision()
		{
			EnemyClass playEnemy = FindEnemy(targetPlayNo);

			// Returns false when the active unit has died mid-turn, so the caller can stop the
			// turn.
			if (playEnemy.IsDead) {
				// ターン中にシュートで死んだ場合は、TURNに中断しに行ってしまう・・・
				return false;
			}
			return true;
		}

		// 指定プレイヤーのスキルターン経過
		public void TurnSkillCharge()
		{
			foreach (EnemyClass item in this.FindAllEnemy()) {
				item.PVPTurnSkillCharge ();
			}
		}

		// 指定プレイヤーの攻撃ターン
		public void TurnExecuteAttack()
		{
			// Movement flags of all units are refreshed before attacking, so the attack logic sees
			// up-to-date positions.
			this.CheckMovedPosition ();

			EnemyClass playEnemy = FindEnemy(targetPlayNo);

			// Up to two attack attempts. A success sets isTurnCompletedAttackFlag, so the second
			// pass runs only if the first attempt failed or did not happen. Death between passes
			// ends the loop.
			for (int cnt = 0; cnt < 2; cnt++) {
				if (playEnemy.IsDead) {
					return;
				}
				if (playEnemy.isTurnCompletedAttackFlag == false && playEnemy.turnCounter > 0) {
					CreateTempObjectMapping ();
					// An attack counts only when the unit both may attack and the attack itself
					// reports success. The cached player distance maps are rebuilt first if the
					// player has moved.
					if (playEnemy.IsExecuteAttack(false) && playEnemy.TurnAttack(false) == true) {
						playEnemy.isTurnCompletedAttackFlag = true;	//移動・攻撃実験行動のどちらかを取得した
						playEnemy.UpdateMapData (true);
						// A special skill marks the PVP skill as used, clears the charged skill
						// power and drains the turn counter with 999. The consumption below then
						// still runs.
						if (playEnemy.decision.isSpecialBootSkill) {
							// 原則ターン経過</b>(IsUsePvpSkillをたてる</b>)
							// コスト消費ターン以下、行使権を持っていたら、残っていた行使権は消滅する
							playEnemy.pvpData.IsUsePvpSkill = true;
							playEnemy.pvpData.clearChargedSkillPower ();
							playEnemy.ConsumptionTurnCounter (999);
						}
						// Units carrying the notSTRIKER driver parameter lose their remaining
						// turns after one attack. Others spend one turn.
						if (playEnemy.IsDriverParam("notSTRIKER")) {
							playEnemy.ConsumptionTurnCounter (999);
						} else {
							playEnemy.ConsumptionTurnCounter (1);
						}
					}
				}
			}
		}

		// 指定プレイヤーの移動ターン
		public void TurnExecuteMove()
		{
			EnemyClass playEnemy = FindEnemy(targetPlayNo);

			// Moving is allowed only if the unit has not already attacked this turn and still has
			// turns left.
			if (	playEnemy.isTurnCompletedAttackFlag == false 
				&&	playEnemy.turnCounter > 0) {
				CreateTempObjectMapping ();
				// The distance maps are refreshed before the death check, so they may be rebuilt
				// even for a dead unit.
				if (playEnemy.IsDead) {
					return;
				}
				// After a successful move, the map data is updated as a non-attack action, one
				// turn is spent and the facing is updated.
				if (playEnemy.IsExecuteMove() && playEnemy.TurnMove() == true) {
					playEnemy.UpdateMapData (false);
					playEnemy.ConsumptionTurnCounter (1);
					playEnemy.UpdateDirection ();
				}
			}
		}

		// ターン終了時
		public void TurnEnd()
		{
			// 排他処理の意味もあり、既に死んだ敵は場所から存在をなくす(一応FindEnemyの配列も分離しているけど)
			MapManager mg = MapManager.Instance;
			// Scans x 2 to 38 and y 4 to 62 and clears any cell that still holds the number of a
			// dead enemy. Cells outside this range are not cleaned.
			for (int tmpy = 4; tmpy <= 62; tmpy ++) {
				for (int tmpx = 2; tmpx <= 38; tmpx ++) {
					int tmpEno;
					if (mg.mapArray [tmpx, tmpy].enemyNo != 0) {
						tmpEno = mg.mapArray [tmpx, tmpy].enemyNo;
						if (this.enemyClasses [tmpEno].IsDead) {
							mg.mapArray [tmpx, tmpy].enemyNo = 0;
						}
					}
				}
			}
			// -----------------------------------------

			this.CheckMovedPosition ();
		}

		// 移動したかどうか確認
		private void CheckMovedPosition() 
		{
			// Covers every slot with a nonzero excelId, dead ones included.
			foreach (EnemyClass item in this.FindAllEnemy()) {
				item.CheckMovedPosition();
			}
		}

		//-----------------------------------------------------------------------------
		// 経路探索（マップマスも兼用）
		//-----------------------------------------------------------------------------
		// エネミーITERATIONテンポラリマップ生成でテンポラリプレイヤーのスキルが参照するのに使います
		private POINT				tempPlayerDistancePosition;
		public  MapDistanceDistribution[] tempPlayerDistance;	// 0 はWALK用、1 はFLY用
		
		//-----------------------------------------------------------------------------
		private void CreateTempObjectMapping()
		{
			// プレイヤー
			if (this.tempPlayerDistancePosition.Equals (PVPEngine.playerManager.playerClass.position) == false) {
				// The distance maps are recomputed only when the player's position differs from
				// the cached one. Each map is reset, then regenerated from the player's position,
				// with 9 passed as the last argument to both.
				this.tempPlayerDistancePosition.Set (PVPEngine.playerManager.playerClass.position);

				this.tempPlayerDistance [0].Reset ();
				this.tempPlayerDistance [0].GenerateInRoomDistanceForWalk (
					PVPEngine.playerManager.playerClass.position.x,
					PVPEngine.playerManager.playerClass.position.y,
					9
				);
				this.tempPlayerDistance [1].Reset ();
				this.tempPlayerDistance [1].GenerateInRoomDistanceForFly (
					PVPEngine.playerManager.playerClass.position.x,
					PVPEngine.playerManager.playerClass.position.y,
					9
				);
			}
		}
		
		//-----------------------------------------------------------------------------
		// ★<ゲーム処理> 死亡
		//-----------------------------------------------------------------------------
		// 指定の位置に居る敵を死亡状態にする
		public void Dead(int enemyNo)
		{
			// Looks the unit up by slot number. Despite the comment above, no map position is
			// involved.
			FindEnemy(enemyNo).Dead();
		}

		
		
		//-----------------------------------------------------------------------------
		// ★<ゲーム処理> 順路作成
		//-----------------------------------------------------------------------------
		// PVPではVIEWを表示最適化の関係から行わない為
		// 敵の移動なので、そっくり元のPVPMap側の方を流用してしまう。
		private PathFinder RoutePathGenerator;
		/// <summary>
		/// The grid is allocated once in the constructor and reused by every path search. Reset
		/// clears its cells.
		/// </summary>
		public  RogueLib.Algorithm.AStar.GridData[,] gridData;		// 寿命が長いのでここで管理する。

		//-----------------------------------------------------------------------------

		// 引数指定の順路を作成
		public List<RogueLib.Algorithm.AStar.PathFinderNode> GeneratePath(int walkflyType,POINT start,POINT goal,bool goalObjectFlag = true)
		{
			this.writeGridData (walkflyType, start, goal, goalObjectFlag);
			// Writes the walk or fly costs into the shared grid, then runs A* over it with the
			// fixed arguments true and 100.
			return this.RoutePathGenerator.FindPath (ref this.gridData, start, goal, true, 100);
		}

		/// <summary>
		/// Same as GeneratePath with goalObjectFlag left at its default.
		/// </summary>
		public List<RogueLib.Algorithm.AStar.PathFinderNode> GeneratePathForFeel(int walkflyType,POINT start,POINT goal)
		{
			this.writeGridData (walkflyType, start, goal);
			return this.RoutePathGenerator.FindPath (ref this.gridData, start, goal, true, 100);
		}

		private void writeGridData(int walkflyType,POINT start,POINT goal,bool goalObjectFlag = true)
		{

			RogueLib.MAP.FLOOR[,] mapArray = MapManager.Instance.mapArray;
			Dictionary<int, RogueLib.MAP.ROOM.DATA> roomDict = MapManager.Instance.roomDict;

			// View基準で設定
			int tx,ty;
			RogueLib.FLOOR.TYPE floorType;

			// 広い部屋用 -----------
			int widthRoomNo = 1;
			// 広い部屋用 -----------

			if(walkflyType == 1)
			{
				// Only the mask pattern of room 1 is read, so only cells in that room's pattern
				// are written below. walkflyType 1 selects the fly rules, and any other value
				// selects walk.
				foreach(KeyValuePair<int,int> kp in roomDict[widthRoomNo].maskPattern)
				{
					// Each key packs a cell as y * 128 + x. For example, key 1300 gives y = 10 and
					// x = 20.
					ty = kp.Key / 128;
					tx = kp.Key % 128;

					floorType = (RogueLib.FLOOR.TYPE)mapArray[tx,ty].floorBit;

					// Flying units may cross FLOOR and WATER cells. The walk branch below accepts
					// FLOOR only.
					if(	floorType == RogueLib.FLOOR.TYPE.FLOOR
					  ||floorType == RogueLib.FLOOR.TYPE.WATER)
					{
						// ロックの上にエネミーが立っている場合、そのロックには到達できない。（ロックにまで行くための、エネミーが立っている床）
						if(	mapArray [tx, ty].enemyNo != 0) {
							// On an occupied cell, a ROCK unit or a unit that is sleeping, waiting
							// or hiding makes the loop skip the cell, so nothing is written to it
							// in this pass.
							EnemyClass targetenemyClass = this.enemyClasses [mapArray [tx, ty].enemyNo];
							// 括りでスキップ
							if (targetenemyClass.IsContainsDriverParam("ROCK")) {
								continue;
							}
							// 待機状態であれば、通路として行ける
							if (targetenemyClass.actionMode == ACTION_MODE.SLEEP || targetenemyClass.actionMode == ACTION_MODE.WAIT || targetenemyClass.actionMode == ACTION_MODE.HIDE) {
								continue;
							}
							// 動いているとき、「回路探索したんだけど、放棄してロックオン挙動を選択」してしまうことがあるので、敵エネミーがふんでいる床でもコストアップで回路探索の対象に入れてやる
							this.gridData [tx, ty].direction = mapArray [tx, ty].flyMoveBit;
							// A cell under an active enemy stays searchable, but at cost 40
							// against 1 for an empty cell. The search prefers going around, yet
							// can still route through when no other path exists.
							this.gridData [tx, ty].cost = 40;	// 時限式でデフォ1しか入らないから直接いれる
						}else{
							this.gridData [tx, ty].direction = mapArray[tx,ty].flyMoveBit;
							this.gridData [tx, ty].cost = 1;	// 時限式でデフォ1しか入らないから直接いれる
						}
					}
				}
			}else{
				foreach(KeyValuePair<int,int> kp in roomDict[widthRoomNo].maskPattern)
				{
					ty = kp.Key / 128;
					tx = kp.Key % 128;

					floorType = (RogueLib.FLOOR.TYPE)mapArray[tx,ty].floorBit;
					if(floorType != RogueLib.FLOOR.TYPE.FLOOR)
					{
						continue;
					}else{
						// ロックの上にエネミーが立っている場合、そのロックには到達できない。（ロックにまで行くための、エネミーが立っている床）
						if(	mapArray[tx,ty].enemyNo != 0)
						{
							EnemyClass targetenemyClass = this.enemyClasses[mapArray[tx,ty].enemyNo];
							// 括りでスキップ
							if(targetenemyClass.IsContainsDriverParam("ROCK")){
								continue;
							}
							// 待機状態であれば、通路として行ける
							if(	   targetenemyClass.actionMode == RogueLib.ENEMY.ACTION_MODE.SLEEP
								|| targetenemyClass.actionMode == RogueLib.ENEMY.ACTION_MODE.WAIT
							    || targetenemyClass.actionMode == RogueLib.ENEMY.ACTION_MODE.HIDE
							  )
							{
								continue;
							}
							// 動いているとき、「回路探索したんだけど、放棄してロックオン挙動を選択」してしまうことがあるので、敵エネミーがふんでいる床でもコストアップで回路探索の対象に入れてやる
							this.gridData[tx,ty].direction = mapArray[tx,ty].walkMoveBit;
							this.gridData[tx,ty].cost = 40;	// 時限式でデフォ1しか入らないから直接いれる
						}else{
							this.gridData[tx,ty].direction = mapArray[tx,ty].walkMoveBit;
							this.gridData[tx,ty].cost = 1;	// 時限式でデフォ1しか入らないから直接いれる
						}
					}
				}
			}

			// 開始地点と目標地点は常に通路にする
			if (walkflyType == 1) {
				// The start and goal cells always get their movement bits and cost 1, even when an
				// enemy stands on them, so the search can begin and end there.
				this.gridData [start.x, start.y].direction = mapArray [start.x, start.y].flyMoveBit;
				this.gridData [start.x, start.y].cost = 1;	// 時限式でデフォ1しか入らないから直接いれる
			}else{
				this.gridData [start.x, start.y].direction = mapArray[start.x,start.y].walkMoveBit;
				this.gridData [start.x, start.y].cost = 1;	// 時限式でデフォ1しか入らないから直接いれる
			}
						
			if (walkflyType == 1) {
				this.gridData [goal.x, goal.y].direction = mapArray [goal.x, goal.y].flyMoveBit;
				this.gridData [goal.x, goal.y].cost = 1;	// 時限式でデフォ1しか入らないから直接いれる
			}else{
				this.gridData [goal.x, goal.y].direction = mapArray [goal.x, goal.y].walkMoveBit;
				this.gridData [goal.x, goal.y].cost = 1;	// 時限式でデフォ1しか入らないから直接いれる
			}

			// エネミー目標位置はゴールに隣接していなければ向かってくれない。
			// 対象地点周辺移動可能性追加(注意: ここは時間をくうんだよ）
			for(ty = goal.y - 1;ty <= goal.y+ 1; ty++) {
				// For each cell in the 3x3 block around the goal that lies inside the map,
				// AddDirection updates by ref the movement bits of both that cell and the goal.
				for(tx = goal.x - 1; tx <= goal.x + 1; tx++) {
					POINT direction = new POINT(tx,ty);
					if(direction.InMapPoint()){
						MapManager.Instance.AddDirection(direction,walkflyType,goal,ref this.gridData[direction.x,direction.y].direction,ref this.gridData[goal.x,goal.y].direction);
					}
				}
			}
		}

		//-----------------------------------------------------------------------------
		public EnemyClass FindEnemyForType(string typeName)
		{
			// Iterates all 129 slots, slot 0 and dead units included. It returns the first whose
			// driver parameter type matches, or null.
			foreach (EnemyClass item in this.enemyClasses) {
				if(item.GetDriverParamType() == typeName) {
					return item;
				}
			}
			return null;
		}




		// デバッグ用
		//--------------------------------------------------------------
		// チームが健在の間、処理実行
		public void ActionForTeamAliveMembers(System.Action<EnemyClass> method,int partyNo = 1) 
		{
			// Dead members are filtered out before the action is invoked. The party defaults to 1.
			foreach (RoguePVP.Character item in PVPEngine.characters.FindInParty(partyNo).Where(e=>e.enemyClass.IsDead == false)) {
				method(item.enemyClass);
			}
		}



	}
}
