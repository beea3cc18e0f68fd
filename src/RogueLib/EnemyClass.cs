/*
 * Defines an enemy used in both the dungeon scene and the duel arena, built from a master data
 * record plus named behaviour flags that can carry key/value settings (driver params).
 * SetEnemyCommonProcessing or SplitCopy load the record, copy its stats, rebuild the flag cache
 * and finally run the CreateAfter script hook. Each turn, TurnStart (dungeon) or PVPTurnStart
 * (arena) clears the per-turn flags, counts down turn-limited flags, resolves sleep and works out
 * the enemy's number of actions from effective agility. TurnBeforeDecision, AfterAttacked and
 * AfterDamaged react to zero-satiety turns and to being hit. The saved start and planned positions
 * are reset at each turn start and compared by CheckMovedPosition to fire a movement hook.
 */
namespace RogueLib {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using ProtocolBuffers;
	using UnityEngine;
	using RogueLib.Algorithm.AStar;
	using RogueLib.Algorithm.FovLos;
	using RogueLib.COMMAND;
	using DfangIO;
	using Master;
	using RoguePVP;
	using System.Linq;

	/// <summary>
	/// ダンジョンまたは闘技場に現れるエネミーのクラス
	/// 
	/// リソース参照名
	///  0　名前
	/// 
	/// DriverParam
	///  0　NORMAL　　　　　通常の行動
	/// 
	///  1　SPECIAL_ESCAPE　階段を使って逃げる
	///  2　SPECIAL_ESCAPE　レインボータイルを使って逃げる（ダンジョンのみ有効）
	///
	///  3　HAVE_ITEM	　所有アイテム持ち
	///  4　DROP_ITEM_**　pt時のアイテムドロップ
	///
	///  5　WIND  　　　　移動後にドアを開けて元の座標へ戻る
	///  6　SETEX　　　　　戦闘終了で経験値を得る。pve:吸収なし　pvp:システム経験値
	///  7　SETEX_HALF　　経験値を得る。（戦闘終了ではなく、敵の死亡時点で経験値を加算する。pvp:システム経験値 ）
	///  8　SETEXDIE　　　戦闘終了で経験値を得て、戦闘終了直後にスライム分裂。pvp:システム経験値
	///  9　SETEXDIEDEBUFF　戦闘終了で経験値を得て、戦闘終了直後にスライム分裂後ステータス異常。pvp:システム経験値
	/// 10　SLEEP		睡眠。起きていると通常の行動。
	/// 11　DEEPSLEEP	熟睡。起きているとき睡眠効果。起きる動作はプレイヤー次第。
	/// 12　BEGGAR		足元アイテムを拾って、所有アイテムに変更する。重さは0になる。所有アイテムがなくなればTRUE
	/// 13  HP_REGENE	毎ターンの最大HPの5％または装備効果で回復するHPの量が少ない場合は装備効果分を回復する
	/// 14　EPO_REGENE	毎ターンに最大HPの10％回復する
	///
	/// 15　ESCAPE　プレイヤーから逃げる
	/// 16　BERSERK　パワーアップ　部屋に入ったときから。
	/// 17　DANGER　３秒？
	/// 18　ATTACKANGER　敵から直接攻撃を受けると怒る
	///
	/// 19　NOT_SPATK　おまかせはしない
	/// 20　DUMMY	ノーダメージ
	/// 21	HELP		誰かが呼びかけたら助けに行く
	///
	/// 22　NOT_DIE　ＨＰゼロでも倒れない
	/// 23　BIND2  　満腹度が減少したときにずっとバインドさせる
	/// 24　SILENCE2 満腹度が回復したときにずっとサイレスさせる
	/// 
	/// 25　UNUSED
	/// 
	/// 25　INVISIBLE   透明化出来る。（攻撃するまで透明）
	/// 26　FIND_INVIS  透明プレイヤーがわかる。10マス以内
	/// 27　SPEED		MaxAGIの50%の素早さを得る
	/// 28　LOST		非発動
	/// 29　LEAVE		非発動
	/// 30　NOTEXPLOIT　経験値上昇状態にできない
	/// 31　USE_STAIRS　オフ/オンで階段を使用／未使用
	/// 32　WISE        知恵。非発動
	/// 33　STRENGTH    腕力。非発動
	/// 34　BORN_RANDOM_DIR　生成時、ランダム向き。
	/// 35　INVINCIBLE   無敵付き
	/// 
	/// 36　CAN_TALK   可能なら会話(不可能ならカオス)
	/// 37　NPC_FRIEND 敵対化
	/// 38　NPC_COVIP  通常会話
	/// 
	/// 39　CONF2ATK		変身して最初に見えた相手に攻撃するよう変更
	/// 40　NOT_ESCAPE 逃げない
	/// 41　AWAKE       寝ない
	/// 42　SPECIAL_ESCAPE ブラウンリトル専用
	/// 43　ESCAPE_USE_ITEM   誰かに話しかけられたアイテムを返す？
	///
	///	44  CAPTIVE		捕虜を振りかける
	///	45	MERCHANT	行商人
	///	46	ATTACKESCAPE	一度攻撃されると逃げる
	///	47	SPECIAL_SEARCH　訓練所で一番近く優先で攻撃　他の部屋へドアを蹴破って侵入する
	///	48	BOWL		目の前で足踏みする。
	///	49	SPEAR		目の前に燃え叉を落とす
	/// </summary>
	public partial class EnemyClass : RogueLib.ENEMY.DATA {

		/// <summary>
		/// Master record this enemy was built from; set by SetEnemyCommonProcessing, Copy and
		/// SplitCopy, and read by ExcelData, ToString and the BOMB branch of AfterDamaged. ToString
		/// dereferences it, so it needs a loaded record.
		/// </summary>
		Master.Enemy excelEnemyData;

		public int walkflyType;             // 1:飛ぶ
		public EnemyDecisionData decision;  // 敵思考データ
		EnemyDecisionData coverDecision;    // 対戦相手の思考データを予測して作成
		/// <summary>
		/// These four per-turn flags are cleared together by Reset, TurnStart, PVPTurnStart and,
		/// when resetFlag is set, SetEnemyCommonProcessing; Dead sets isTurnEndedFlag to true.
		/// </summary>
		public bool isTurnEndedFlag;                // ターン中に行動を終えたらtrue。消滅時も
		public bool isTurnAttackedFromPlayerFlag;   // ターン中に君から攻撃を受けたらtrue
		public bool isTurnCompletedAttackFlag;		// 実際に攻撃した場合にtrue
        public bool isTurnCompletedAttackCheckFlag; // 攻撃完了チェックフラグ
		/// <summary>
		/// Both turn-start methods set the three saved fields to the current position and
		/// direction; CheckMovedPosition compares saveTurnStartPosition with position and then
		/// re-bases it.
		/// </summary>
		public POINT saveNewPosition;				// 今ターンで　進む予定の座標位置
		public DIRECTION saveNewDirection;			// 今ターンで　進む予定の向き
		public POINT saveTurnStartPosition;			// ターン開始時、位置情報の変更検知用
		public bool movingOnlyFlag;					// 移動して消滅する場合
		List<RogueLib.Algorithm.AStar.PathFinderNode> routePath;     // 経路探索用
		public PVPData pvpData;						// 決闘場での特殊データ

		/// <summary>
		/// Cleared just before AddDriverParam is called with a new driver-param string, so flags
		/// from an earlier record or an earlier enemy do not carry over.
		/// </summary>
		private Dictionary<string, string> cachedDriverParamDict = new Dictionary<string, string>();
		private string[] keysCache = new string[0];

		/// <summary>
		/// Allocates the decision data and position objects but does not call Reset, unlike the
		/// numbered constructor.
		/// </summary>
		public EnemyClass() {
			this.decision = new EnemyDecisionData();
			this.coverDecision = new EnemyDecisionData();
			this.saveNewPosition = new POINT();
			this.saveTurnStartPosition = new POINT();
		}

		/// <summary>
		/// Same allocations as the parameterless constructor, then stores the enemy number and
		/// calls Reset, which also creates pvpData and replaces coverDecision.
		/// </summary>
		public EnemyClass( int enemyNo ) {
			this.decision = new EnemyDecisionData();
			this.coverDecision = new EnemyDecisionData();
			this.saveNewPosition = new POINT();
			this.saveTurnStartPosition = new POINT();
			this.enemyNo = enemyNo;
			this.Reset();
		}

		/// <summary>
		/// EnemyExcelデータアクセス
		/// </summary>
		public Master.Enemy ExcelData {
			get {
				return this.excelEnemyData;
			}
		}

		/// <summary>
		/// EnemyExcelデータアクセス（旧方式）
		/// </summary>
		/// <returns></returns>
		public Master.Enemy GetExcelData() {
			return this.excelEnemyData;
		}

		public override string ToString() {
			return string.Format( "Name={0} No:{1} ID:{2} Card:{3} Prefab:{4} HP:{5}/{6}", 
				this.Name,
				this.enemyNo,
				this.ExcelData.Id,
				this.ExcelData.CardId,
				this.ExcelData.PrefabId,
				this.hitPoint,
				this.maxHitPoint
				);
		}

		/// <summary>
		/// タイプ　地上、空中1
		/// </summary>
		public override WALKFLY WalkFlyType {
			get { 
				// The field is cast as is; SetEnemyCommonProcessing and SplitCopy only ever store
				// 0 or 1, taken from the FLY driver param.
				return ( WALKFLY )this.walkflyType;
			}
		}

		/// <summary>
		/// 決闘場では敵ごとにHPなどの値がいろいろ違う。それを反映する。
		/// </summary>
		/// <param name="param"></param>
		public void SetSoloDuelParam ( SoloDuel param ) {
			// A zero field in the duel record means keep the current value; a nonzero value is
			// clamped at 0, so an Hp of -5 gives a maximum of 0. Setting Hp also refills hitPoint
			// to the new maximum.
			if ( param.Hp != 0 ) {
				this.MaxHitPoint = Mathf.Max ( 0, param.Hp );
				this.hitPoint = this.maxHitPoint;
			}
			if ( param.Attack != 0 ) {
				this.attack = Mathf.Max ( 0, param.Attack );
			}
			if ( param.Defense != 0 ) {
				this.defense = Mathf.Max ( 0, param.Defense );
			}
			if ( param.Level != 0 ) {
				this.level = Mathf.Max ( 0, param.Level );
				// The level is mirrored into pvpData.fang, so pvpData must already exist, as it
				// does after Reset.
				this.pvpData.fang.Level = this.level;
			}
			if ( param.Exp != 0 ) {
				this.haveExperience = Mathf.Max ( 0, param.Exp );
			}
		}

		public void DebugPrintThinking ( string message ) {
			// Thinking logs need both this config switch and the Dev condition checked inside
			// DebugPrint.
			if ( Configure.GetBool("Game.DebugEnemy.ThinkingLog",false) == false ) {
				return;
			}
			DebugPrint ( message );
		}

		public void DebugPrint ( string message ) {
			// The text is only built inside the Dev condition, in the form enemyNo:Name:message.
			Configure.Condition ( "Dev" , () => {
				var sb = new StringBuilder();
				sb.Append ( this.enemyNo );
				sb.Append ( ":" );
				sb.Append ( this.Name );
				sb.Append ( ":" );
				sb.Append ( message );
				Debug.Log ( sb.ToString() );
			});
		}

		public string StatusToString() {
			// Lists each active status as a label after the HP pair, each followed by a space
			// except the last two labels.
			var sb = new StringBuilder();
			sb.AppendFormat ( "HP={0}/{1} ", new object[]{hitPoint,maxHitPoint} );
			if ( this.IsSleep ) {
				sb.Append ( "睡眠 " );
			}
			if ( this.IsDeepSleep ) {
				sb.Append ( "熟睡 " );
			}
			if ( this.IsDormant ) {
				sb.Append ( "休眠 " );
			}
			if ( this.IsBind ) {
				sb.Append ( "バインド " );
			}
			if ( this.IsBind2 ) {
				sb.Append ( "バインド２ " );
			}
			if ( this.IsStun ) {
				sb.Append ( "スタン " );
			}
			if ( this.IsPoison ) {
				sb.Append ( "ポイズン " );
			}
			if ( this.IsParalysis ) {
				sb.Append ( "パライズ " );
			}
			if ( this.IsBlind ) {
				sb.Append ( "ブライン " );
			}
			if ( this.IsHallucinatory ) {
				sb.Append ( "幻覚 " );
			}
			if ( this.IsConfuse ) {
				sb.Append ( "混乱 " );
			}
			if ( this.IsPetrification ) {
				sb.Append ( "石化 " );
			}
			if ( this.IsWeakened ) {
				sb.Append ( "衰弱 " );
			}
			if ( this.IsPowerUp ) {
				sb.Append ( "パワーアップ " );
			}
			if ( this.IsPowerDown ) {
				sb.Append ( "パワーダウン " );
			}
			if ( this.IsBerserk ) {
				sb.Append ( "バーサク " );
			}
			if ( this.IsProtect ) {
				sb.Append ( "プロテス " );
			}
			if ( this.IsSilence ) {
				sb.Append ( "サイレス " );
			}
			if ( this.IsSilence2 ) {
				sb.Append ( "サイレス２ " );
			}
			if ( this.IsShell ) {
				sb.Append ( "シェル " );
			}
			if ( this.IsSneak ) {
				sb.Append ( "スニーク " );
			}
			if ( this.IsInvisible ) {
				sb.Append ( "インビジ " );
			}
			if ( this.IsRegen ) {
				sb.Append ( "リジェネ " );
			}
			if ( this.IsHaste ) {
				sb.Append ( "ヘイスト " );
			}
			if ( this.IsSlow ) {
				sb.Append ( "スロウ " );
			}
			if ( this.IsInvincible ) {
				sb.Append ( "無敵 " );
			}
			if ( this.IsSleepParalysis ) {
				sb.Append ( "かなしばり " );
			}
			if ( this.IsKeepBrave ) {
				sb.Append ( "キープブレイブ " );
			}
			if ( this.IsSeal ) {
				sb.Append ( "ソウル封印" );
			}
			if ( this.IsSkillReady ) {
				sb.Append ( "スキルチャージ" );
			}
			return sb.ToString();
		}

		CharacterData PlayerData {
			get {
				// Uses PlayerManager in the 03_Game scene and the arena engine's player manager in
				// any other scene; AfterAttacked reads it to turn towards the player.
				if ( DfangUtil.GetSceneName() == "03_Game" ) {
					return PlayerManager.Instance.playerClass;
				}
				return PVPEngine.playerManager.playerClass;
			}
		}


		/// <summary>
		/// エネミー生成時の共通処理
		/// IDからマスタデータ読み込み以下の処理
		/// </summary>
		/// <returns></returns>
		public bool SetEnemyCommonProcessing( Master.Enemy excelData , string driverParam = null , bool resetFlag = true , bool initializeFlag = true ) {
			// Returns false when neither the passed record nor a lookup by excelId yields master
			// data, leaving excelEnemyData null. With initializeFlag false it only refreshes the
			// prefab (if still 0), driver params and fly type, keeping current stats; resetFlag
			// further decides whether action state and per-turn fields are wiped.
			var excelDataManager = ExcelDataManager.Instance;
			var mapManager = MapManager.Instance;
			// 既知とするデータの設定
			if ( excelData != null ) {
				// A record passed in takes precedence over the lookup by excelId.
				this.excelEnemyData = excelData;
			} else {
				this.excelEnemyData = excelDataManager.GetEnemyData ( excelId );
			}
			if ( this.excelEnemyData == null ) {
				Configure.Condition ( "Dev" , () => {
					Debug.Log ( string.Format ( "<color=red>excelEnemyData is not found : {0}</color>", excelId ) );
				});
				return false;
			}

			// 初期化する場合
			if ( initializeFlag ) {
				// Stats are loaded from the record before any step below reads them.
				this.ResetCommonProcessing ( this.excelEnemyData , resetFlag );
			}
			// 見た目
			if ( initializeFlag || this.prefabId == 0 ) {
				this.prefabId = this.excelEnemyData.PrefabId;
			}

			// 特殊処理
			this.cachedDriverParamDict.Clear();
			// A non-empty driverParam argument replaces the record's driver-param string entirely;
			// the two are not merged.
			if ( driverParam != null && driverParam != string.Empty ) {
				// ドロップ品で渡されてきたdriverParamを使用
				this.AddDriverParam ( driverParam );
			} else {
				// エネミーマスタのdriverParamを使用
				this.AddDriverParam ( this.excelEnemyData.DriverParam );
			}

			// Recomputed on every call, even without initialisation, because the flags were just
			// rebuilt.
			this.walkflyType = this.IsDriverParam ( "FLY" ) ? 1 : 0;
			// 生成時ランダム方向
			if ( initializeFlag && this.IsDriverParam ( "BORN_RANDOM_DIR" ) ) { 
				this.direction = DIRECTIONExtension.Random();
			}

			if ( initializeFlag == false ) {
				// 初期化しない場合はここまで
				return true;
			}

			if ( resetFlag ) {
				// 守護天使の退避等が存在するので
				this.saveTurnStartPosition.Set ( this.position );
				this.saveNewPosition.Set ( this.position );
				this.saveNewDirection = DIRECTION.NONE;
				this.isTurnEndedFlag = false;
				this.isTurnAttackedFromPlayerFlag = false;
				this.isTurnCompletedAttackFlag = false;
                this.isTurnCompletedAttackCheckFlag = false;
			}

            // Drop items, gold and the mimic id are assigned only in the 03_Game scene; elsewhere
            // the mimic id stays at the 0 that ResetCommonProcessing wrote.
            if ( DfangUtil.GetSceneName() == "03_Game" ) {

				//--- ドロップアイテム設定

				EnemyManager.Instance.SetEnemydropItemCommonProcessing ( this , excelEnemyData.DropItem255 );
								
				//--- 落とすゴールドを設定
				EnemyManager.Instance.setEnemydropGoldCommonProcessing ( this , excelEnemyData.DropGold );

				//--- ミミック化

				if ( this.IsDriverParam("MIMETIC") ) {
					this.mimeticExcelId = EnemyManager.Instance.GetMimeticEnemyId(this.excelEnemyData.Id);
					Configure.Condition ( "Dev" , () => {
						Debug.Log ( "MIMETIC:"+this.mimeticExcelId );
					});
				}

			}
			
			// INVISIBLE is applied for the continuous duration in any scene, while ESCAPE only
			// sets the escape flag.
			if ( this.IsDriverParam ( "INVISIBLE" ) ) {
				this.UpdateInvisible ( Calculation.ContinuousState );
			}

			if ( this.IsDriverParam ( "ESCAPE" ) ) {
				this.IsEscapePlayer = true;
			}

			// Spawning on a cell with its monster-house bit set starts continuous deep sleep; the
			// lookup requires position to lie inside mapArray.
			if ( mapManager != null && mapManager.mapArray[position.x,position.y].isMonsterHouseBit != 0 ) {
				this.UpdateDeepSleep ( Calculation.ContinuousState );
			}
			// 生成時の覚醒処理
			if ( this.IsDriverParam ( "AWAKE" ) ||
			    ( this.IsContainsDriverParam ( "ROCK" ) && this.IsDriverParam( "PROTECT_SLEEP" ) )) { 
				// This wake-up step is ordered after the monster-house deep sleep, for AWAKE, or
				// for a param containing ROCK together with PROTECT_SLEEP.
				this.WakedUp();
			}

			//BIND2
			if ( IsDriverParam ( "BIND2" ) ) {
				// BIND2 reads its count from the value under its own key; a value that does not
				// parse as an integer leaves bind2RateCount unchanged. Example: a stored value of
				// 3 sets bind2RateCount to 3.
				var driverParamDict = GetDriverParam("BIND2");
				if ( driverParamDict.Count != 0 ) {
					int dcount;
					if ( Int32.TryParse ( driverParamDict["BIND2"] , out dcount )) {
						Configure.Condition ( "Game.System.DriverParam" , () => {
							Debug.Log ( "BIND2:" + dcount );
						});
						bind2RateCount = dcount;
					}
				}
			}

			//SILENCE2
			if ( IsDriverParam ( "SILENCE2" ) ) {
				var driverParamDict = GetDriverParam("SILENCE2");
				
				// SILENCE2 accepts its count under either the SILENCE2 key or an s key; if both
				// parse, the one enumerated last wins.
				foreach ( KeyValuePair<string,string> pair in driverParamDict ) {
					if ( pair.Key == "SILENCE2" || pair.Key == "s" ) {
						int dcount;
						if ( Int32.TryParse ( pair.Value , out dcount )) {
							Configure.Condition ( "Game.System.DriverParam" , () => {
								Debug.Log ( "[DriverParam] SILENCE2 s発動:" + dcount + " enemyNo;" + enemyNo);
							});
							silence2RateCount = dcount;
						}
					}
				}
			}

			// The CreateAfter hook runs last, after stats, flags and sleep state are settled, and
			// its result is ignored.
			this.ExecuteScript ( "CreateAfter" , this );

			return true;
		}

		/// <summary>
		/// 生成時の初期化。マスタの能力値を入れ、resetFlagなら前の敵が残した行動の状態を消す
		/// </summary>
		void ResetCommonProcessing ( Master.Enemy excelData , bool resetFlag ) {
			// Level is floored at 1, so a master level of 0 becomes 1, and HP is refilled to the
			// new maximum. The mimic id is always cleared here and set again later only for
			// MIMETIC enemies in the 03_Game scene.
			this.level = Mathf.Max ( 1 , excelData.Level );
			this.MaxHitPoint = excelData.Hp;
			this.hitPoint = this.maxHitPoint;
			this.attack = excelData.Attack;
			this.defense = excelData.Defense;
			this.haveExperience = excelData.Exp;
			this.elementType = (int)RogueLib.ELEMENT.Element.GetType ( excelData.Property );
			this.mimeticExcelId = 0;
			// Without resetFlag, the action mode, target, counters, item number and
			// player-relation flags survive the reinitialisation.
			if ( resetFlag ) {
				this.actionMode = ENEMY.ACTION_MODE.NONE;
				this.targetPosition.Clear();
				this.moveStopCounter = 0;
				this.moveWaitCounter = 0;
				this.IsViewPlayer = false;
				this.IsAttackedPlayer = false;
				this.IsLastAttackedPlayer = false;
				this.IsMinimap = false;
				this.IsEscapePlayer = false;
				this.IsDangerEscape = false;
				this.StealFlag = false;
				this.RevelationFlag = false;
				this.haveItemNo = 0;
			}
		}

		/// <summary>
		/// 分裂元の能力と状態を写す。見た目と行動はexcelDataのもの
		/// </summary>
		public void Copy ( EnemyClass target , Master.Enemy excelData ) {
			// base.Copy runs first, so the assignments after it take the source's experience,
			// element and action mode; prefab and driver params are left to the caller.
			base.Copy ( target );
			this.excelEnemyData = excelData;
			this.haveExperience = target.haveExperience;
			this.elementType = target.elementType;
			this.actionMode = target.actionMode;
		}

		/// <summary>
		/// ボス(DriverParamにBOSS)
		/// </summary>
		public bool IsBoss {
			get { return this.IsDriverParam ( "BOSS" ); }
		}

		/// <summary>
		/// configにある追加DriverParamを読み込む
		/// </summary>
		/// <param name="configName">configファイル中の対象キー</param>
		public void AddedConfigDriverParam ( string configName ) {
			// An empty key or an empty config value leaves the flags untouched; otherwise the
			// config string is added on top of the current flags without clearing the cache.
			if ( configName == string.Empty ) {
				return;
			}
			var driverParam = Configure.Get ( configName , string.Empty );
			if ( driverParam == string.Empty ) {
				return;
			}
			
			this.AddDriverParam ( driverParam );
			return;
		}

		/// <summary>
		/// 分裂にともなう、新しい自分を作る。
		/// </summary>
		/// <param name="fromTarget"></param>
		public void SplitCopy ( EnemyClass fromTarget ) {
			var excelDataManager = ExcelDataManager.Instance;

			// Unlike SetEnemyCommonProcessing, the record is always looked up by this instance's
			// excelId, stats come from fromTarget through Copy, and INVISIBLE and ESCAPE are
			// applied only in the 03_Game scene.
			this.excelEnemyData = excelDataManager.GetEnemyData ( excelId );

			this.Copy ( fromTarget, this.excelEnemyData );

			// 見た目
			this.prefabId = this.excelEnemyData.PrefabId;

			// 特殊処理
			this.cachedDriverParamDict.Clear();
			this.AddDriverParam ( this.excelEnemyData.DriverParam );
			this.walkflyType = this.IsDriverParam ( "FLY" ) ? 1 : 0;

			if ( DfangUtil.GetSceneName() == "03_Game" ) {
				EnemyManager.Instance.SetEnemydropItemCommonProcessing ( fromTarget , excelEnemyData.DropItem255 );
				EnemyManager.Instance.setEnemydropGoldCommonProcessing ( fromTarget , excelEnemyData.DropGold );
								
				if ( this.IsDriverParam ( "INVISIBLE" ) ) {
					this.UpdateInvisible ( Calculation.ContinuousState );
				}
				
				if ( this.IsDriverParam ( "ESCAPE" ) ) {
					this.IsEscapePlayer = true;
				}
			}
					
			// 睡眠
			this.UpdateSleep( 0 );
			// 熟睡
			this.UpdateDeepSleep( 0 );

			this.ExecuteScript ( "CreateAfter" , this );
		}

		/// <summary>
		/// エネミー情報を初期化
		/// </summary>
		public override void Reset() {
			// Runs base.Reset first, then clears per-turn flags, the driver-param cache and saved
			// positions; pvpData and coverDecision are replaced with new objects, dropping any
			// earlier duel data.
			base.Reset();
			this.walkflyType = 0;
			this.isTurnEndedFlag = false;
			this.isTurnAttackedFromPlayerFlag = false;
			this.isTurnCompletedAttackFlag = false;
            this.isTurnCompletedAttackCheckFlag = false;
			this.cachedDriverParamDict.Clear();
			this.saveTurnStartPosition.Clear();
			this.saveNewPosition.Clear();
			this.saveNewDirection = DIRECTION.NONE;
			this.pvpData = new PVPData();
			this.coverDecision = new EnemyDecisionData();
		}

		/// <summary>
		/// 攻撃された後に
		/// </summary>
		/// <returns>True Skill成立</returns>
		public bool AfterAttacked() {
			// Returns true only when the SKILL_ON_COUNTER skill fires; a dead enemy runs nothing,
			// not even the AfterAttacked script.
			if ( this.IsDead ) {
				return false;
			}
			this.ExecuteScript ( "AfterAttacked" , this );

			// ソウルの反撃
			if ( this.IsDriverParam ( "SKILL_ON_COUNTER" ) ) {
				// The counter skill needs CanInvoke and then a passing roll against its Prob; on
				// success the enemy faces the player unless NotDIRECTION is set, then sound,
				// effect, message command and skill follow in that order.
				var skillCommand = new EnemyClass.SkillCommand ( this , "SKILL_ON_COUNTER" );
				if ( skillCommand.CanInvoke ) {
					var toward = DirectionHelper.CalcHeadToward ( this.position , this.PlayerData.position );
					if ( RogueDataManager.Random.Probability ( skillCommand.Prob ) ) {
						if ( this.IsDriverParam ( "NotDIRECTION" ) == false ) {
							this.direction = toward;
						}
						COMMAND.Helper.AddSE ( skillCommand.Sound );
						this.ShowEffect ( "35_EffectSoulInvoke" );
						// The message carries this enemy's name and the skill name as fields 0 and
						// 1 and targets this enemy's number.
						var data = new RogueLib.COMMAND.DATA( "E05" , (string)( StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + skillCommand.Name + "\"}" ) );
						data.targetNo = this.enemyNo;
						data.FromToDirection ( this.position , this.position , direction );
						COMMAND.Helper.Add ( data );
						var enchantType = skillCommand.Type;
						this.UseSkill ( skillCommand.SkillJson , null , enchantType );
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// ダメージを受けた後に
		/// </summary>
		public void AfterDamaged( bool onlyStatus , bool callAfterAddDamage = true ) {
			// A dead enemy or onlyStatus true skips the BOMB check; the flag rewrites below still
			// run either way.
			if ( this.IsDead == false && onlyStatus == false ) {
				// BOMB
				if ( this.IsDriverParam ( "BOMB" ) ) {
					// BOMB works from the HP ratio: at 30% or less it silences itself via its
					// enchant attack command unless already silenced, and above 30% up to 50% it
					// goes dormant if not already. Example: 25 of 100 HP gives 0.25, the silence
					// branch; 40 gives 0.4, the dormant branch; 60 gives neither.
					float rate = ( float )hitPoint / (float)maxHitPoint;
					if ( rate <= 0.3f ) {
						if ( IsSilence == false && IsSilence2 == false ) {
							COMMAND.Helper.Add ( "E41" , (string)( StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}" ) );
							silence2RateCount = 1; 
							this.UseSkill ( excelEnemyData.EnchantAttackCommand , null , EnemyClass.EnchantType.DISPLAY_SILENCE2 );
						}
					} else if ( IsDormant == false ) {
						if ( rate <= 0.5f ) {
							this.UpdateDormant ( Calculation.ContinuousState );
							COMMAND.Helper.Add ( new COMMAND.DATA( ACTION.SYSTEM , "S06" ) { targetNo = this.enemyNo });
						}
					}
				}
			}
			// 攻撃されると怒る
			if ( this.IsDriverParam ( "ATTACKANGER" ) ) {
				// ATTACKANGER is one-shot: the first damage removes it together with the
				// random-move and escape flags and clears the escape state.
				this.RemoveDriverParam ( "ATTACKANGER" );
				this.RemoveDriverParam ( "MOVERANDOM" );
				this.RemoveDriverParam ( "MOVERANDOM50" );
				this.RemoveDriverParam ( "ESCAPE" );
				this.IsEscapePlayer = false;
			}
			// 攻撃されると逃げる
			if ( this.IsDriverParam ( "ATTACKESCAPE" ) ) {
				// ATTACKESCAPE is also one-shot and is swapped for ESCAPE on the first damage.
				this.RemoveDriverParam ( "ATTACKESCAPE" );
				this.AddDriverParam ( "ESCAPE" );
				this.IsEscapePlayer = true;
				this.isTurnAttackedFromPlayerFlag = false;				//ターン中に君から攻撃を受けたら
			}
			if ( callAfterAddDamage ) {
				this.ExecuteScript ( "AfterAddDamage" , this );
			}
		}

		/// <summary>
		/// エネミー撃破時処理（ターンに起きる）
		///
		/// 戦闘終了後の処理ではありません。
		/// </summary>
		public void Dead() {
			// Clears this enemy's number from its map cell; if that cell holds a different number,
			// it scans cells x 2 to 38 and y 4 to 62 and clears every match. HP, remaining turn
			// count and the turn-ended flag are then set.
			MapManager mapManager = MapManager.Instance;
			if ( mapManager.mapArray[position.x,position.y].enemyNo == this.enemyNo ) {
				mapManager.mapArray[position.x,position.y].enemyNo = 0;
			} else {
				Configure.Condition ( "Dev" , () => {
					Debug.LogWarning ( "EnemyDeadで異常データ発生(mapArray所定位置に発見出来ず！)" );
				});
				for( int y = 4 ; y <= 62; y++ ) {
					for( int x = 2 ; x<= 38 ; x++ ) {
						if ( mapManager.mapArray[x,y].enemyNo ==  this.enemyNo ) {
							mapManager.mapArray[x,y].enemyNo = 0;
						}
					}
				}
			}
			this.hitPoint = 0;
			this.turnCounter = 0;
			this.isTurnEndedFlag = true;
		}

		/// <summary>
		/// PVP用
		/// </summary>
		public void PVPTurnRecovery () {
			// Counts down every status once per arena turn, including Bind2 and Silence2, which
			// TurnStart counts down only while a boss event variable is set; sleep is resolved
			// first as a turn start.
			if ( this.IsDead ) {
				return;
			}
			this.RecoverySleepStatus ( true , false );
			this.DigestionDormant();
			this.DigestionBind();
			this.DigestionBind2();
			this.DigestionStun();
			this.DigestionPoison();
			this.DigestionParalysis();
			this.DigestionBlind();
			this.DigestionHallucinatory();
			this.DigestionPowerUp();
			this.DigestionPowerDown();
			this.DigestionConfuse();
			this.DigestionPetrification();
			this.DigestionWeakened();
			this.DigestionBerserk();
			this.DigestionProtect();
			this.DigestionSilence();
			this.DigestionSilence2();
			this.DigestionShell();
			this.DigestionSneak();
			this.DigestionRegen();
			this.DigestionInvincible();
			this.DigestionInvisible();
		}
		/// <summary>
		/// PVP用
		/// </summary>
		public void PVPTurnSkillCharge() {
			if ( this.IsDead ) {
				return;
			}
			this.pvpData.skillTurnCountDown();
		}

		/// <summary>
		/// PVP用
		/// </summary>
		/// <param name="turnRecoveryFlag"></param>
		public void PVPTurnStart( bool turnRecoveryFlag ) {
			// Arena counterpart of TurnStart: DANGER_ESCAPE counts down only while IsDangerEscape
			// is set, ghosts get no active turn, sleep is resolved with isTurnStart false, there
			// is no SUICIDE step, and status countdown is left to PVPTurnRecovery.
			this.isTurnEndedFlag = false;
			this.isTurnAttackedFromPlayerFlag = false;
			this.isTurnCompletedAttackFlag = false;
            this.isTurnCompletedAttackCheckFlag = false;
			if ( this.IsDead != true && this.IsGhost != true && turnRecoveryFlag == true ) {
				if ( IsDangerEscape && this.IsDriverParam ( "DANGER_ESCAPE" ) ) {
					Debug.Log ( "DANGER_ESCAPE" );
					// Countdown shared by DANGER_ESCAPE, NotENCHANT and NotCOUNTER: a missing or
					// unparsable turn value, or one of 1 or less, removes the flag now; 127 is
					// kept unchanged; anything else drops by one. Example: turn 3 is written as 2,
					// then 1, and the flag is removed at the third turn start.
					var driverParamDict = GetDriverParam ( "DANGER_ESCAPE" );
					int ccount = 0;
					if ( driverParamDict.ContainsKey ( "turn" ) ) {
						int.TryParse ( driverParamDict["turn"] , out ccount );
						// 残り閾値
						if ( ccount <= 1 ) {
							ccount = 0;
						} else if ( ccount != 127 ) {
							driverParamDict["turn"] = ( ccount - 1 ).ToString();
							UpdateDriverParam ( "DANGER_ESCAPE" , driverParamDict );
						}
					}
					if ( ccount == 0 ) {
						RemoveDriverParam ( "DANGER_ESCAPE" );
						Debug.Log ( "remove DANGER_ESCAPE"  );
					}
				}
				if ( this.IsDriverParam ( "NotENCHANT" ) ) {
					var driverParamDict = GetDriverParam ( "NotENCHANT" );
					int ccount = 0;
					if ( driverParamDict.ContainsKey ( "turn" ) ) {
						int.TryParse ( driverParamDict["turn"] , out ccount );
						// 残り閾値
						if ( ccount <= 1 ) {
							ccount = 0;
						} else if ( ccount != 127 ) {
							driverParamDict["turn"] = ( ccount - 1 ).ToString();
							UpdateDriverParam ( "NotENCHANT" , driverParamDict );
						}
					}
					if ( ccount == 0 ) {
						RemoveDriverParam ( "NotENCHANT" );
					}
				}
				if ( this.IsDriverParam ( "NotCOUNTER" ) ) {
					var driverParamDict = GetDriverParam ( "NotCOUNTER" );
					int ccount = 0;
					if ( driverParamDict.ContainsKey ( "turn" ) ) {
						int.TryParse ( driverParamDict["turn"] , out ccount );
						// 残り閾値
						if ( ccount <= 1 ) {
							ccount = 0;
						} else if ( ccount != 127 ) {
							driverParamDict["turn"] = ( ccount - 1 ).ToString();
							UpdateDriverParam ( "NotCOUNTER" , driverParamDict );
						}
					}
					if ( ccount == 0 ) {
						RemoveDriverParam ( "NotCOUNTER" );
					}
				}
				this.IsDangerEscape = false;
				this.IsActiveTurn = true;
				// The sleep-paralysis state is read before RecoverySleepStatus, so an enemy freed
				// from it during this call still gets no actions this turn.
				bool beforeIsSleepParalysis = this.IsSleepParalysis;
				// 睡眠状態解除判定
				this.RecoverySleepStatus ( false , false );
				if ( this.IsSleepParalysis || beforeIsSleepParalysis ) {
					turnCounter = 0;
				} else {
					this.ExecuteScript ( "BeforeTurnStart" , this );
					// Haste and slow count down only while their counters are nonzero; a false
					// result from either countdown zeroes agilityCounter.
					if ( hasteRateCount != 0 ) {
						if ( DigestionHaste () == false ) {
							agilityCounter = 0;
						}
					}
					if ( slowRateCount != 0 ) {
						if ( DigestionSlow () == false ) {
							agilityCounter = 0;
						}
					}
					// Effective agility is halved under slow alone and doubled under haste alone;
					// both or neither leave it unchanged. Example: agility 30 becomes 15 slowed or
					// 60 hasted before being passed to CalculateTurnCount.
					int ag = this.agility;
					if ( IsSlow && !IsHaste ) {
						ag = Calculation.CalcPercent ( ag , 50 );
					} else if ( IsHaste && !IsSlow ) {
						ag = Calculation.CalcPercent ( ag , 200 );
					}
					CalculateTurnCount( ag );
				}
			} else {
				// A dead or ghost enemy, or a turn without recovery, is marked inactive; its turn
				// count is zeroed here only under sleep paralysis.
				this.IsActiveTurn = false;
				if ( this.IsSleepParalysis ) {
					turnCounter = 0;
				}
			}
			// Saved positions are taken after everything above, so the planned move starts from
			// the current position and direction.
			this.saveNewPosition.Set ( this.position );
			this.saveNewDirection = this.direction;
			this.saveTurnStartPosition.Set ( this.position );
		}

		/// <summary>
		/// エネミー行動ターン開始前処理
		/// </summary>
		public void TurnStart ( bool turnRecoveryFlag ) {
			// Dungeon turn start: DANGER_ESCAPE counts down whenever the flag is present, SUICIDE
			// counts down too, sleep is resolved as a turn start, and status effects are counted
			// down here rather than in a separate method.
			this.isTurnEndedFlag = false;
			this.isTurnAttackedFromPlayerFlag = false;
			this.isTurnCompletedAttackFlag = false;
            this.isTurnCompletedAttackCheckFlag = false;
			if ( this.IsDead != true && turnRecoveryFlag == true ) {
				if ( this.IsDriverParam ( "DANGER_ESCAPE" ) ) {
					Debug.Log ( "DANGER_ESCAPE" );
					var driverParamDict = GetDriverParam ( "DANGER_ESCAPE" );
					int ccount = 0;
					if ( driverParamDict.ContainsKey ( "turn" ) ) {
						int.TryParse ( driverParamDict["turn"] , out ccount );
						// 残り閾値
						if ( ccount <= 1 ) {
							ccount = 0;
						} else if ( ccount != 127 ) {
							driverParamDict["turn"] = ( ccount - 1 ).ToString();
							UpdateDriverParam ( "DANGER_ESCAPE" , driverParamDict );
						}
					}
					if ( ccount == 0 ) {
						RemoveDriverParam ( "DANGER_ESCAPE" );
						Debug.Log ( "remove DANGER_ESCAPE"  );
					}
				}
				if ( this.IsDriverParam ( "NotENCHANT" ) ) {
					var driverParamDict = GetDriverParam ( "NotENCHANT" );
					int ccount = 0;
					if ( driverParamDict.ContainsKey ( "turn" ) ) {
						int.TryParse ( driverParamDict["turn"] , out ccount );
						// 残り閾値
						if ( ccount <= 1 ) {
							ccount = 0;
						} else if ( ccount != 127 ) {
							driverParamDict["turn"] = ( ccount - 1 ).ToString();
							UpdateDriverParam ( "NotENCHANT" , driverParamDict );
						}
					}
					if ( ccount == 0 ) {
						RemoveDriverParam ( "NotENCHANT" );
					}
				}
				if ( this.IsDriverParam ( "NotCOUNTER" ) ) {
					var driverParamDict = GetDriverParam ( "NotCOUNTER" );
					int ccount = 0;
					if ( driverParamDict.ContainsKey ( "turn" ) ) {
						int.TryParse ( driverParamDict["turn"] , out ccount );
						// 残り閾値
						if ( ccount <= 1 ) {
							ccount = 0;
						} else if ( ccount != 127 ) {
							driverParamDict["turn"] = ( ccount - 1 ).ToString();
							UpdateDriverParam ( "NotCOUNTER" , driverParamDict );
						}
					}
					if ( ccount == 0 ) {
						RemoveDriverParam ( "NotCOUNTER" );
					}
				}
				// SUICIDE
				if ( this.IsDriverParam ( "SUICIDE" ) ) {
					// SUICIDE decrements with no floor and is never removed here: a missing key
					// writes 0, turn 2 becomes 1, and an unparsable value counts as 0 and becomes
					// -1.
					var driverParamDict = GetDriverParam ( "SUICIDE" );
					int ccount = 0;
					if ( driverParamDict.ContainsKey ( "turn" ) ) {
						int.TryParse ( driverParamDict["turn"] , out ccount );
						driverParamDict["turn"] = ( ccount - 1 ).ToString();
					} else {
						driverParamDict["turn"] = "0";
					}
					UpdateDriverParam ( "SUICIDE" , driverParamDict );
				}
				this.IsDangerEscape = false;
				this.IsActiveTurn = true;
				// 睡眠状態解除判定
				this.RecoverySleepStatus ( true , false );
				if ( this.IsSleepParalysis ) {
					turnCounter = 0;
				} else {
					this.ExecuteScript ( "BeforeTurnStart" , this );
					if ( hasteRateCount != 0 ) {
						if ( DigestionHaste () == false ) {
							agilityCounter = 0;
						}
					}
					if ( slowRateCount != 0 ) {
						if ( DigestionSlow () == false ) {
							agilityCounter = 0;
						}
					}
					int ag = this.agility;
					if ( IsSlow && !IsHaste ) {
						ag = Calculation.CalcPercent ( ag , 50 );
					} else if ( IsHaste && !IsSlow ) {
						ag = Calculation.CalcPercent ( ag , 200 );
					}
					// The statuses below count down only when effective agility is above 0, so an
					// enemy with 0 agility keeps them, except that a ROCK enemy still counts down
					// invincibility and invisibility.
					CalculateTurnCount( ag );
					//agility>0の時のみ
					if ( ag > 0 ) {
						//-- エンチャント系解除
						
						DigestionDormant ();
						DigestionBind ();
						DigestionStun ();
						DigestionPoison ();
						DigestionParalysis ();
						DigestionBlind ();
						DigestionHallucinatory ();
						DigestionPowerUp ();
						DigestionPowerDown ();
						DigestionConfuse ();
						DigestionPetrification ();
						DigestionWeakened ();
						DigestionBerserk ();
						DigestionProtect ();
						DigestionSilence ();
						DigestionShell ();
						DigestionSneak ();
						DigestionRegen ();						
						DigestionInvincible();
						DigestionInvisible();

						// 黒の杖
						if ( MapManager.GetEventCommandVariable ( "activeboss" ) != 0 || MapManager.GetEventCommandVariable ( "NotSpawnBoss" ) != 0 ) {
							// Bind2 and Silence2 count down only while the activeboss or
							// NotSpawnBoss event variable is nonzero; otherwise they persist
							// across turns.
							DigestionBind2 ();
							DigestionSilence2 ();
						}
					} else if ( this.IsDriverParam ( "ROCK" ) ) {
						// 無敵
						DigestionInvincible();
						// 透明化
						DigestionInvisible();
					}

				}
			} else {
				this.IsActiveTurn = false;
				if ( this.IsSleepParalysis ) {
					turnCounter = 0;
				}
			}
			this.saveNewPosition.Set ( this.position );
			this.saveNewDirection = this.direction;
			this.saveTurnStartPosition.Set ( this.position );
		}

		/// <summary>
		/// エネミー行動ターン開始前処理
		/// </summary>
		public void TurnBeforeDecision( bool IsSatietyZeroTurn ) {
			// The TurnBeforeDecision script receives this enemy and the zero-satiety flag; a true
			// result skips everything below. A zero-satiety turn uses the NotReaper settings, any
			// other turn Reaper: a function setting naming an existing script function runs
			// instead, otherwise a Die setting decides death.
			object [] args = new object [ 2 ];
			args [ 0 ] = this;
			args [ 1 ] = IsSatietyZeroTurn;
			if (this.ExecuteScript ( "TurnBeforeDecision" , args ) ) {
				return;
			}
			if ( IsSatietyZeroTurn ) {
				var driverParamDict = GetDriverParam ( "NotReaper" );
				if ( driverParamDict.Count > 0 ) {
					if ( driverParamDict.ContainsKey ( "function" ) ) {
						string funcName = driverParamDict["function"];
						if ( ScriptMachine.Instance.HasFunction ( funcName ) ) {
							ScriptMachine.Instance.Execute ( funcName , args );
							return;
						}
					}
					if ( driverParamDict.ContainsKey ( "Die" ) ) {
						// Die is compared case-insensitively: true dies with an empty message,
						// false does nothing, and any other text goes to DieMessage before dying.
						string isArrive = driverParamDict["Die"].ToLower ();
						if ( isArrive == "true" ) {
							this.DieMessage ( string.Empty );
							this.Die ();
						} else if ( isArrive == "false" ) {

						} else {
							// Configパスからメッセージ取得.
							this.DieMessage ( driverParamDict["Die"] );
							this.Die ();
						}
					}
				}
			} else {
				var driverParamDict = GetDriverParam ( "Reaper" );
				if ( driverParamDict.Count > 0 ) {
					if ( driverParamDict.ContainsKey ( "function" ) ) {
						string funcName = driverParamDict["function"];
						if ( ScriptMachine.Instance.HasFunction ( funcName ) ) {
							ScriptMachine.Instance.Execute ( funcName , args );
							return;
						}
					}
					// Reaper's Die also requires the dungeon player's satiety to be above 0, read
					// from PlayerManager whatever the scene.
					if ( driverParamDict.ContainsKey ( "Die" ) && PlayerManager.Instance.playerClass.satiety > 0 ) {
						string isArrive = driverParamDict["Die"].ToLower ();
						if ( isArrive == "true" ) {
							this.DieMessage ( string.Empty );
							this.Die ();
						} else if ( isArrive == "false" ) {

						} else {
							// Configパスからメッセージ取得.
							this.DieMessage ( driverParamDict["Die"] );
							this.Die ();
						}
					}
				}
			}
		}

		/// <summary>
		/// 消費したターンカウントをデクリメントする
		/// </summary>
		/// <param name="point"></param>
		public void ConsumptionTurnCounter ( int point ) {
			// Floors at 0, so a count of 2 consuming 3 ends at 0 rather than -1.
			turnCounter -= point;
			if ( turnCounter < 0 ) {
				turnCounter = 0;
			}
		}

		/// <summary>
		/// 強制的に残ターン０にする
		/// </summary>
		public void ForcedTurnEnd() {
			// Subtracts 99 and relies on the floor at 0 in ConsumptionTurnCounter.
			this.ConsumptionTurnCounter ( 99 );
		}

		public void CheckMovedPosition() {
			// The hook fires only when a non-zero start position was recorded and the enemy now
			// stands elsewhere; re-basing afterwards means each move is reported once.
			if ( this.saveTurnStartPosition.IsZero == false && this.saveTurnStartPosition.Equals ( this.position ) == false ) {
				this.ExecuteScript ( "AfterMovedPosition" , this );
			}
			this.saveTurnStartPosition.Set ( this.position );
		}

		/// <summary>
		/// ターン開始時の睡眠状態チェック
		/// </summary>
		bool RecoverySleepStatus ( bool isTurnStart , bool isAttacked ) {
			// 石化状態
			if ( IsPetrification ) { 
				// Petrification, like dormancy below, skips every sleep check and returns false;
				// the method returns true only when an enemy in sleep or deep sleep meets
				// DoNotSleep, which also queues a system command and zeroes agilityCounter.
				return false;
			}
			// 休眠状態
			if ( IsDormant ) {
				return false;
			}

			// かなしばり
			if ( IsSleepParalysis ) {

				// Sleep paralysis counts down first and, while it lasts, nothing else runs; when
				// it ends, a BOMB enemy at half HP or less goes dormant, a system command is
				// queued, agilityCounter is zeroed, and the ordinary sleep checks still follow.
				DigestionSleepParalysis ();
				if ( IsSleepParalysis ) {
					return false;
				}
				
				if ( this.IsDriverParam ( "BOMB" ) ) {
					float rate = ( float )hitPoint / (float)maxHitPoint;
					if ( IsDormant == false && rate <= 0.5f ) {
						UpdateDormant ( Calculation.ContinuousState );
					}
				}
				COMMAND.Helper.Add ( new COMMAND.DATA( ACTION.SYSTEM , "S06" ) { targetNo = this.enemyNo });
				agilityCounter = 0;
			}

			// 睡眠状態

			if ( IsSleep || IsDeepSleep ) {
				// 熟睡状態
				if (IsDeepSleep) {
					// Deep sleep only counts down on turn starts and has no wake roll here.
					if (isTurnStart) {
						DigestionDeepSleep();
					}
				} else if ( this.sleepRateCount == Calculation.ContinuousState ) {
					// Continuous sleep ends by chance: the value passed to the roll is 50 minus
					// the player's sneak adjustment minus the on_awake passive sum. Example: sneak
					// 10 and passive 15 give 25, rolled when a visible player is in the 8
					// surrounding cells or isAttacked is set.
					int handicap = (int)PlayerManager.Instance.CollectPassiveSkillSum("on_awake");
					if (Configure.GetBool ( "Game.Debug.ShowEnemyAwakeRate" , false ) ){
						Debug.Log ( "起こす確率" + (50- PlayerManager.Instance.playerClass.adjust.sneak - handicap));
					}
					if ( DfangUtil.GetSceneName() == "03_Game" ) {
						if ( ( IsPlayerNeighbor8Around ()
							 && PlayerManager.Instance.playerClass.IsInvisible == false )
						     || isAttacked == true ) {
								// 近接8近傍にいる
								if ( RogueDataManager.Random.Probability ( 50 - PlayerManager.Instance.playerClass.adjust.sneak -handicap) ) {
									// 起きた
									this.WakedUp ();
								}
						}
						// A second roll uses the player's wakeupCall minus the same sneak and
						// passive values, and applies only on the player's active turn, with the
						// player visible and in the same nonzero room.
						if ( PlayerManager.Instance.playerClass.IsActiveTurn 
						    && PlayerManager.Instance.playerClass.IsInvisible == false 
						    && PlayerManager.Instance.playerClass.wakeupCall > 0
						    && inRoomNo != 0
						    && PlayerManager.Instance.playerClass.inRoomNo == inRoomNo
						    && RogueDataManager.Random.Probability ( PlayerManager.Instance.playerClass.wakeupCall - PlayerManager.Instance.playerClass.adjust.sneak-handicap ) ) {
							this.WakedUp ();
						}
					} else {
						// Outside the 03_Game scene continuous sleep ends at once.
						this.WakedUp ();
					}
					// 起きていたら、睡眠カウントデクリメント
					if ( IsSleep && isTurnStart ) {
						// Counts down only if the enemy is still asleep after the wake rolls and
						// this is a turn start.
						DigestionSleep ();
					}
				} else if ( isTurnStart ) {
					// Non-continuous sleep just counts down on turn starts, with no wake roll.
					DigestionSleep ();
				}
				if ( this.DoNotSleep ) {
					// 起きていて、可能な場合はターン終了
					COMMAND.Helper.Add ( new COMMAND.DATA( ACTION.SYSTEM , "S06" ) { targetNo = this.enemyNo });
					this.agilityCounter = 0;
					return true;
				}
			}
			return false;
		}

	}
}
