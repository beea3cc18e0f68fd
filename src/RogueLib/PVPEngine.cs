/*
 * Runs a turn-based PVP battle as a Unity component, keeping battle state in static members so any
 * caller can reach it. Reset rebuilds the static rule, party and character containers. Callers
 * fill them through SetRule, SetCharacter, SetCoverCharacter, SetFormation and SetTakeField, then
 * adjust stats with StartRule, UnificationRule, UseBootSkill and FriendBoost. StartStage sets the
 * phase to TURN_START. After that, each UpdateFrame call moves a phase state machine forward and
 * queues display commands through COMMAND.Helper. Stage loading goes through the MapManager child
 * that Start finds, so the stage methods depend on Start having run; PushInfo and PopInfo copy
 * character stats to and from SoloDuelHistory records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace RogueLib
{
	[SLua.CustomLuaClass]
	public class PVPEngine : MonoBehaviour
	{
		#region instance
		/// <summary>
		/// Set in Awake to the component that is waking, so a later Awake on a second component
		/// replaces it. It stays null until some Awake has run.
		/// </summary>
		private static PVPEngine instance = null;
		public static PVPEngine Instance {
			get {
				return instance;
			}
		}
		#endregion

		/// <summary>
		/// Static and assigned in Start from the child object named "MapManager". Every stage,
		/// seed, title and room lookup dereferences it, so calling those before Start fails.
		/// </summary>
		public static MapManager mapManager;
		/// <summary>
		/// Overwritten by CreateStage with the map's player start position after the camera spawn
		/// is generated.
		/// </summary>
		public static POINT CameraPosition = new POINT ();
		/// <summary>
		/// Holds the characters of both parties. UpdateFrame tells the sides apart through
		/// pvpData.partyNo, treating party 1 as allies when it rolls fever skills.
		/// </summary>
		public static PVPEnemyManager enemyManager = new PVPEnemyManager ();
		public static PVPPlayerManager playerManager = new PVPPlayerManager ();
		/// <summary>
		/// Reset in Awake. ResetDungeon reads gameSeed, where zero means that no seed has been
		/// chosen yet.
		/// </summary>
		private SYSTEM.Data systemData = new SYSTEM.Data ();
		private RogueLib.MAP.STAGE.Data stageData = new RogueLib.MAP.STAGE.Data ();

		#region system data
		public SYSTEM.Data SystemData {
			get {
				return systemData;
			}
		}

		public RogueLib.MAP.STAGE.Data Stage {
			get {
				return stageData;
			}
		}
		#endregion

		#region main loop
		private MAINLOOP mainloopState;

		/// <summary>
		/// メインループState
		/// </summary>
		/// <value>The mainloop.</value>
		public MAINLOOP mainloop {
			set {
				// Writes from outside are kept only while the phase is PLAYER_ACTION_DECISION and
				// are dropped silently otherwise. The class's own methods assign mainloopState
				// directly, so they bypass this gate.
				if (phase == PHASE.PLAYER_ACTION_DECISION) {
					mainloopState = value;
				}
			}
			get {
				return mainloopState;
			}
		}
		#endregion
		#region ゲーム進行
		/// <summary>
		/// Written by Reset (NONE), StartStage (TURN_START), ExitGame and every transition inside
		/// UpdateFrame.
		/// </summary>
		private PHASE _phase;

		/// <summary>
		/// フェイズ
		/// </summary>
		/// <value>The phase.</value>
		public PHASE phase {
			set {
				_phase = value;
			}
			get {
				return _phase;
			}
		}
		#endregion ゲーム進行

		#region
		/// <summary>
		/// Replaced with new objects on every Reset, including the one inside CreateStage. A
		/// reference taken before a Reset keeps pointing at the old object.
		/// </summary>
		public static RoguePVP.Rule rule{ get; private set; }

		public static RoguePVP.Partys partys{ get; private set; }

		public static RoguePVP.Characters characters{ get; private set; }

		/// <summary>
		/// Set by StartStage. It makes the first TURN_START pass that finds the turn over charge
		/// skills and announce the turn without calling rule.TurnChange.
		/// </summary>
		private bool IsFirstTurn = false;
		public bool IsOverKillMode = false;
		/// <summary>
		/// When set, the next turn change keeps calling TurnChange until the turn number moves, and
		/// then switches on overkill mode and rolls who gets a fever skill.
		/// </summary>
		public bool IsSkipTurnToNext = false;
		public int TargetEnemyNo = 0;
		public POINT FromPos = new POINT ();
		public DIRECTION FromDir = DIRECTION.NONE;
		/// <summary>
		/// Filled during the turn change after a skip with the enemyNo of each ally chosen for a
		/// fever skill.
		/// </summary>
		public List<int> OverKillNoList = new List<int> ();
		public int OverKillCombo = 0;
		/// <summary>
		/// Added to every ally's fever percentage when the skip-turn roll happens, before the cap
		/// is applied.
		/// </summary>
		public int UsedCandy = 0;
		public bool IsUsedPvpSkill = false;

		/// <summary>
		/// Puts every overkill field back to its starting value. It assigns a new POINT and a new
		/// list, so objects handed out earlier are not cleared along with them.
		/// </summary>
		public void OverKillReset()
		{
			IsOverKillMode = false;
			IsSkipTurnToNext = false;
			TargetEnemyNo = 0;
			FromPos = new POINT ();
			FromDir = DIRECTION.NONE;
			OverKillNoList = new List<int> ();
			OverKillCombo = 0;
			UsedCandy = 0;
			IsUsedPvpSkill = false;
		}
		#endregion

		#region unity func
		void Awake()
		{
			// Published first so that other components can reach the engine during their own
			// Start.
			instance = this;

			// システムデータもリセットする
			this.systemData.Reset();
		}

		void Start()
		{
			// If the child is missing, FindChild returns null and the GetComponent call on it
			// throws, so mapManager is never set.
			mapManager = transform.FindChild("MapManager").GetComponent<MapManager>();
		
			this.Reset ();

			// Assigned directly because the mainloop setter ignores writes while the phase is
			// NONE, which is the value Reset leaves.
			mainloopState = MAINLOOP.RUN;
		}
		#endregion

		#region static function
		/// <summary>
		/// PVPのみの初期化・リセット
		/// </summary>
		void Reset()
		{
			// Phase NONE makes UpdateFrame return at once until StartStage runs. Clearing the
			// command queue and creating new containers means SetRule, SetCharacter and the other
			// setters must be called after this, not before.
			this.phase = PHASE.NONE;
			this.stageData.Reset ();

			CommandQueueManager.Instance.ClearCommandQueue ();

			PVPEngine.rule = new RoguePVP.Rule ();
			PVPEngine.partys = new RoguePVP.Partys ();
			PVPEngine.characters = new RoguePVP.Characters ();
		}

		/// <summary>
		/// 全てのサブマネージャを初期化する
		/// </summary>
		public void ResetGame()
		{
			// Resets the engine's own state first, then the map, enemy and player managers, and
			// finally queues a RESET command for the display.
			this.Reset ();

			mapManager.Reset ();
			enemyManager.Reset ();
			playerManager.Reset ();

			COMMAND.Helper.Add (COMMAND.ACTION.RESET);
		}

		/// <summary>
		/// ダンジョン単位の初期化・リセット
		/// </summary>
		public void ResetDungeon()
		{
			// ダンジョンのシードが設定されていなかったら、新規生成する
			if (this.systemData.gameSeed == 0)
			{
				// Runs only while the seed is zero, so a seed that was already chosen survives
				// repeated dungeon resets.
				this.systemData.gameSeed = System.Environment.TickCount;
			}
		}

		/// <summary>
		/// マップ関連のマネージャ初期化
		/// </summary>
		public bool StageLoad( int stageId )
		{
			// Cleared before validating, so a zero stageId or a failed load leaves both ids at
			// zero.
			this.stageData.dungeonId = 0;
			this.stageData.stageId = 0;

			// ステージIDがない場合はfalse
			if (stageId == 0)
			{
				return false;
			}

			// ステージをセットする
			if (!mapManager.LoadExcelStage( stageId ))
			{
				var msg = "not found StageData\t"+"StageLoad\t"+stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog( msg );
				if ( Debug.isDebugBuild )
				{
					Debug.LogWarning(msg);
				}
				return false;
			}
			// Taken from mapManager after it loads, so the ids reflect what was actually loaded.
			this.stageData.dungeonId = mapManager.StageData.DungeonId;
			this.stageData.stageId = mapManager.LoadedStageId;

			// ステージ用データをセットする
			// seed
			{
				// The stage seed is always zeroed here. GetStageSeed treats a zero seed argument
				// as a request to pick one.
				this.stageData.seed = 0;
			}

			// ステージのランダムカウンタをリセットする
			this.stageData.randomCounter = 0;

			return true;
		}
		#endregion

		/// <summary>
		/// rule SET
		/// </summary>
		/// <param name="battleType"></param>
		/// <param name="turnType"></param>
		/// <param name="maxTurn"></param>
		public void SetRule(RoguePVP.Rule.BATTLETYPE battleType, RoguePVP.Rule.TURNTYPE turnType, int maxTurn) {
			// Works on the rule object created by the latest Reset, so a rule set before
			// CreateStage is lost.
			PVPEngine.rule.Set (battleType, turnType, maxTurn);
		}

		public RoguePVP.Character SetCharacter(int partyNo, MonsterFang fang, bool isLeader) {
			// Add1 decides whether the party accepts another member. A null result means the
			// character is not created and the method returns null.
			var party = PVPEngine.partys.Add1 (partyNo);
			if(party != null) {
				var character = PVPEngine.characters.Add (fang, partyNo, false, isLeader);
				return character;
			}
			return null;
		}
		public bool SetCoverCharacter(int partyNo, MonsterFang fang) {
			// The cover goes through Add2 and is added with the cover flag set and no leader flag.
			// On success it is placed at map position (0,0).
			var party = PVPEngine.partys.Add2 (partyNo);
			if(party != null) {
				var character = PVPEngine.characters.Add (fang, partyNo, true, false);
				if(character != null) {
					character.enemyClass.position.Set (new POINT (0, 0));
					return true;
				}
			}
			return false;
		}

		public void SetFormation(int partyNo, RoguePVP.FORMATION.TYPE type) {
			PVPEngine.partys.SetFormation(partyNo, type);
		}

		/// <summary>
		/// パーティをバトル参戦させる
		/// </summary>
		/// <returns></returns>
		public bool SetTakeField(params int[] partyNos) {
			// Stops at the first party that SetParty rejects. Parties earlier in the list stay on
			// the field and later ones are not tried.
			foreach(var partyNo in partyNos) {
				if (!partys.SetParty(partys.Get1(partyNo))) {
					return false;
				}
			}
			return true;
		}

		#region phase
		/// <summary>
		/// Advances the battle phase machine. Branches that end in return finish this call, while
		/// the others loop straight into the next phase in the same call. For example,
		/// TURN_START_3RD sends the phase start, sets ENEMY_ACTION_DECISION and loops, and that
		/// branch then returns after deciding. NONE does nothing, and the end phases set mainloop
		/// to NONE.
		/// </summary>
		public void UpdateFrame()
		{
			if (this.phase == PHASE.NONE)
			{
				return;
			}

			if (this.phase == PHASE.EXITGAME || this.phase == PHASE.GAMEOVER || this.phase == PHASE.GAMEOVERING) {
				this.mainloopState = MAINLOOP.NONE;
				return;
			}
			while (true)
			{
				// A debug option records the phase together with the party state on every loop
				// pass.
				if (Configure.GetBool("Game.DebugPvp.SimurationCheck", false))
				{
					Pellevo.CS.DuplicationChecker.Set(string.Format("{0} {1}", phase, partys.ToString()));
				}
				if (this.phase == PHASE.TURN_START) {
					this.IsUsedPvpSkill = false;
					// The early end check is skipped while a skip turn or overkill is pending.
					// Otherwise the end of the game and the overkill handling would both fire on
					// the same turn.
					if( !this.IsSkipTurnToNext && !this.IsOverKillMode && rule.IsEndGame() ) { //１ターン先取りとオーバーキルの場合と、次のターンにEndGameがはいってる場合の処理をかぶらせない
						COMMAND.DATA gameover = new COMMAND.DATA ("P13@");
						COMMAND.Helper.Add (gameover);
						this.phase = PHASE.GAMEOVER;
						return;
					}
					// While enemyManager reports the turn is not over, the next enemy's phase
					// starts without any turn change.
					if (!enemyManager.IsEndOfTurn ()) { //敵がのこっていたら
						enemyManager.TurnStart (false);
						this.SendPhaseStart (); //TurnStart
						this.phase = PHASE.ENEMY_ACTION_DECISION;
					} else { //味方がのこるだけになったら
						// The turn number is saved so that a real turn change can be told apart
						// from the first turn, which never calls TurnChange.
						int prevTurn = rule.nowTurn;
						if (this.IsFirstTurn) { //初めて
							this.IsFirstTurn = false;
							this.IsSkipTurnToNext = false;
							this.IsOverKillMode = false;

							enemyManager.TurnSkillCharge();
							this.SendNewTurnStart( true );
						} else {
							rule.TurnChange ();

							//１ターン先取り発動だったら
							if (this.IsSkipTurnToNext) {
								// Relies on TurnChange eventually giving a different nowTurn;
								// until it does, this loop keeps calling it.
								while (prevTurn == rule.nowTurn) {
									rule.TurnChange ();
								}
							} else if ( !this.IsOverKillMode && rule.IsEndGame () ) {//オーバーキルモードじゃなくて、ゲームが終わったらゲームオーバー
								COMMAND.DATA gameover = new COMMAND.DATA ("P13@");
								COMMAND.Helper.Add (gameover);
								this.phase = PHASE.GAMEOVER;
								return;
							}
						}

						// On the first turn prevTurn equals nowTurn, so control goes to the else
						// branch and reaches TURN_START_2ND within this same call.
						if (prevTurn != rule.nowTurn) { //ターンが変わったら

							if (this.IsSkipTurnToNext) { //the2とオーバーキル発動時
								if ( Configure.GetBool("Dev", false) ) UnityEngine.Debug.Log( "Calc UsedCandy:" + this.UsedCandy );
								this.IsSkipTurnToNext = false;
								// Overkill stays on even if no ally ends up in OverKillNoList.
								this.IsOverKillMode = true; //これだけあれば1人発動(味方１人ならばの処理)
								this.OverKillCombo = 0;
								this.OverKillNoList = new List<int>();

								//味方全員の確率スキル発動率(feverRate)を計算
								int alavCharas = 0;
								int sumRate = 0;

								// These defaults apply when the configuration keys are absent: a
								// 25 to 60 percent range scaled by Luck, a cap of 80, and a
								// divisor of 8 for the all-fever roll.
								float feaverSkillMin = Configure.GetFloat ("Tower.SkillFeverRateMin", 25);
								float feaverSkillMax = Configure.GetFloat ("Tower.SkillFeverRateMax", 60);
								int feaverSkillCap = Configure.GetInt ("Tower.SkillFeverRateCap", 80);
								float feaverSkillRate = Configure.GetFloat ("Tower.SkillFeverAllRate", 8.0f);
								foreach (var p in enemyManager.FindAllEnemy ()) {
									if (p.pvpData.partyNo == 1 && !p.IsDead) {
										// Example with the defaults, Luck 40 and UsedCandy 5: 25 +
										// 35*40/100 = 39, plus 5 gives 44, which is under the cap
										// of 80. This first pass sums every living ally in party
										// 1, whether or not it has a PvpSkill.
										int feaverRate = (int)(feaverSkillMin + (feaverSkillMax - feaverSkillMin) * p.pvpData.fang.Luck / 100) + this.UsedCandy;
										if (feaverRate >= feaverSkillCap) {
											feaverRate = feaverSkillCap;
										}
										sumRate += feaverRate;
										alavCharas += 1;
									}
								}

								bool isAllFeaver = false;
								if ( Configure.GetBool("Dev", false) ) UnityEngine.Debug.Log( "Calc AllFever. percent:" + (sumRate / feaverSkillRate) + "( sum_judge:"+sumRate+" / allrate_param:" + feaverSkillRate +" )");
								// Random.Range with ints returns 0 to 99. Two allies at 44 give
								// 88/8 = 11, so all of them get fever on a roll below 11, which is
								// an 11 percent chance.
								if (UnityEngine.Random.Range (0, 100) < (sumRate / feaverSkillRate)) { // = 合計判定/係数
									isAllFeaver = true;
									if ( Configure.GetBool("Dev", false) ) UnityEngine.Debug.Log( "Set AllFever: true");
								}
								if (Configure.GetBool ("SoloDuel.SkillFeverForceAllCombo", false)) {
									isAllFeaver = true;
								}

								// The same per-ally formula is used again, but only allies with a
								// PvpSkill can join the list. Each one joins either through the
								// all-fever result or through its own roll.
								foreach (var p in enemyManager.FindAllEnemy ()) {
									if (p.pvpData.partyNo == 1 && !p.IsDead) { //味方でスキル使えて死んでなければ
										if (p.pvpData.fang.PvpSkill != null ) {
											int feaverRate = (int)(feaverSkillMin + (feaverSkillMax - feaverSkillMin) * p.pvpData.fang.Luck / 100) + this.UsedCandy;
											if (feaverRate >= feaverSkillCap) {
												feaverRate = feaverSkillCap;
											}
											if ( Configure.GetBool("Dev", false) ) UnityEngine.Debug.Log( "Calc IsFever No:" + p.enemyNo + "-> judge:" + feaverRate + ", luck:" + p.pvpData.fang.Luck + ", candy:" + UsedCandy );
											if (isAllFeaver || UnityEngine.Random.Range (0, 100) < feaverRate) { //fever発動
												if ( Configure.GetBool("Dev", false) ) UnityEngine.Debug.Log( "Set Fever No:" + p.enemyNo );
												this.OverKillNoList.Add (p.enemyNo); //発動した人を入れる
											}
										}
									}
								}

								//もし発動してなかったら最速の人に
								if (OverKillNoList.Count == 0) {
									// When no roll succeeded, the first living party-1 ally with a
									// PvpSkill in FindAllEnemy's order is chosen. If none
									// qualifies, the list stays empty.
									foreach (var p in enemyManager.FindAllEnemy ()) {
										//味方であればだれでも
										if (p.pvpData.partyNo == 1 && !p.IsDead && p.pvpData.fang.PvpSkill != null) {
											if ( Configure.GetBool("Dev", false) ) UnityEngine.Debug.Log( "Set follow up fever No:" + p.enemyNo );
											this.OverKillNoList.Add (p.enemyNo);
											break;
										}
									}
								}
							}
							else if( rule.IsEndGame() ) 
							{//ゲームクリアした時
								// Reached when the turn changes without a skip and the game has
								// ended. The enemy numbered TargetEnemyNo is credited with the
								// kill, and its death sound and a message are queued before game
								// over.
								EnemyClass enemy = enemyManager.FindEnemy(TargetEnemyNo);
								enemy.pvpData.killCountUp();

								COMMAND.Helper.AddSE(enemy.ExcelData.DeadSoundName);

								//汎用メッセージ出力
								string messageId = "P04";
								// The message id defaults to P04 and is replaced when the enemy's
								// "Message" driver parameters contain a "Destroy" entry.
								var execDirverParam = enemy.GetDriverParam ("Message");
								if (execDirverParam.ContainsKey ("Destroy")) {
									messageId = execDirverParam ["Destroy"];
								}
								//メッセージ出力
								COMMAND.DATA ropemessage = new COMMAND.DATA (COMMAND.ACTION.NONE, "P04", "{\"0\":\""+ExcelDataManager.Instance.GetEnemyName(enemy.excelId)+"\"}", string.Empty);
								ropemessage.dataYml = "{\"messageId\":\"" + messageId + "\",\"addTime\":2000}";
								// The message is aimed at the target and oriented from FromPos and
								// FromDir, which the attacker's side sets before the kill.
								ropemessage.targetNo = TargetEnemyNo;
								ropemessage.FromToDirection (enemy.position, FromPos, FromDir);
								COMMAND.Helper.Add (ropemessage);

								COMMAND.DATA gameover = new COMMAND.DATA ("P13@");
								COMMAND.Helper.Add (gameover);
								this.phase = PHASE.GAMEOVER;

								return;
							}

							//ターンが変わった場合は設置系の接触ダメージ処理＆チャージ、回復処理
							enemyManager.TurnRecovery();
							// Runs after TurnRecovery once per real turn change, so recovery and
							// charging happen once per turn and not once per enemy phase.
							enemyManager.TurnSkillCharge();

							//ターンストートを送信
							if ( this.IsOverKillMode )
							{
								// In overkill mode the turn start goes out as a notification with
								// no turn number. Otherwise the new turn number is sent.
								this.SendOverKillTurnStart( false );
							}
							else
							{
								this.SendNewTurnStart( false );
							}
							// Returns so that the announcement is handled before the next frame
							// does the TURN_START_2ND setup.
							this.phase = PHASE.TURN_START_2ND;
							return;
						} else {
							this.phase = PHASE.TURN_START_2ND;
						}
					}
				} else if (this.phase == PHASE.TURN_START_2ND) {
					// Sets up the acting party: the map turn starts, and the party whose turn it
					// is gets its current character as the enemy manager's target.
					mapManager.turnStart ();
					var party = PVPEngine.partys.Get1(rule.turnPartyNo);
					// A null party for rule.turnPartyNo is treated as that side being wiped out,
					// and the game ends.
					if (party == null) { //味方が全滅してたら
						COMMAND.DATA gameover = new COMMAND.DATA ("P13@");
						COMMAND.Helper.Add (gameover);
						this.phase = PHASE.GAMEOVER;
						return;
					}
					enemyManager.targetPlayNo = party.nowCharacterNo;
					enemyManager.TurnStart (true);

					//カバー
					enemyManager.CoverTurnStart (rule.turnPartyNo);
					// The two lists are read by the same index, so the i-th flag decides whether
					// the i-th cover enemy number is booted.
					var isBootCovers = enemyManager.IsBootCover(rule.turnPartyNo);
					var coverNums = enemyManager.CoverEnemyNo(rule.turnPartyNo);
					for (int i = 0; i < isBootCovers.Count; i++) {
						if(isBootCovers[i]) enemyManager.BootCover(coverNums[i]);
					}

					this.phase = PHASE.TURN_START_3RD;
					return;
				} else if (this.phase == PHASE.TURN_START_3RD) {
					this.SendPhaseStart (); //PhaseStart
					this.phase = PHASE.ENEMY_ACTION_DECISION;
				} else if (this.phase == PHASE.ENEMY_ACTION_DECISION) {
					// party.Update runs before nowCharacterNo is read. The player manager's target
					// then becomes that character's search target.
					var party = PVPEngine.partys.Get1 (rule.turnPartyNo);
					party.Update();
					var character = PVPEngine.characters.Get (party.nowCharacterNo);
					playerManager.targetEnemyNo = character.searchTargetNo;

					// When TurnDecision returns false, attack and move are both skipped and the
					// phase goes straight to TURN_END.
					if (enemyManager.TurnDecision ()) {
						this.phase = PHASE.ENEMY_ATTACK;
					} else {
						this.phase = PHASE.TURN_END;
					}

					return;
				} else if (this.phase == PHASE.ENEMY_ATTACK) {
					// Attack and move run one after the other in the same call, because neither
					// branch returns.
					enemyManager.TurnExecuteAttack ();
					this.phase = PHASE.ENEMY_MOVE_EXECUTE;
				} else if (this.phase == PHASE.ENEMY_MOVE_EXECUTE) {
					enemyManager.TurnExecuteMove ();
					this.phase = PHASE.TURN_END;
				} else if(this.phase == PHASE.TURN_END) {
					enemyManager.TurnEnd ();
					this.phase = PHASE.TURN_END_2ND;
					// When the game has ended, the phase goes back to TURN_START and the cover
					// step of TURN_END_2ND is skipped, so the next frame handles the end.
					if (rule.IsEndGame ()) { //最後
						this.phase = PHASE.TURN_START;
					}
					return;
				} else if(this.phase == PHASE.TURN_END_2ND) {
					//カバー
					enemyManager.CoverTurnStart (rule.turnPartyNo);
					// Repeats the cover boot of TURN_START_2ND for the acting party and then loops
					// into TURN_START in the same call.
					var isBootCovers = enemyManager.IsBootCover(rule.turnPartyNo);
					var coverNums = enemyManager.CoverEnemyNo(rule.turnPartyNo);
					for (int i = 0; i < isBootCovers.Count; i++) {
						if(isBootCovers[i]) enemyManager.BootCover(coverNums[i]);
					}
					this.phase = PHASE.TURN_START;
				} else if (this.phase == PHASE.PLAYER_ALLDEAD) {
					this.phase = PHASE.GAMEOVER;
					return;
				} else {
					// Any phase not handled above, such as PLAYER_ACTION_DECISION, leaves the loop
					// and reaches the log line below.
					break;
				}
			}

			Debug.Log ("UpdateFrameから抜けちゃった");
		}
		#endregion

		public void ExitGame()
		{
			// Only sets the phase. The next UpdateFrame sees EXITGAME and sets mainloop to NONE.
			this.phase = PHASE.EXITGAME;
		}

		/// <summary>
		/// WebViewのPhaseStart部分
		/// </summary>
		private void SendPhaseStart() {
			COMMAND.Helper.Add (COMMAND.ACTION.SYSTEM, "S11");
		}
		/// <summary>
		/// WebViewのターンスタート部分
		/// </summary>
		private void SendNewTurnStart(bool first = false) {
			// targetNo carries the current turn number to the display.
			var data = new COMMAND.DATA("S19");
			data.action = COMMAND.ACTION.SYSTEM;
			data.targetNo = (int)rule.nowTurn;
			COMMAND.Helper.Add (data);
		}
		private void SendOverKillTurnStart(bool first = false) {
			// The overkill turn start goes out as a NOTIFICATION command with a fixed parameter
			// string.
			var data = new COMMAND.DATA("E100", "{\"0\":0}");
			data.action = COMMAND.ACTION.NOTIFICATION;
			COMMAND.Helper.Add (data);
		}

		#region util function
		/// <summary>
		/// ステージのシードを取得する
		/// </summary>
		/// <param name="seed"></param>
		/// <returns></returns>
		public int GetStageSeed(int stageId, int seed = 0)
		{
			// The seed argument wins when it is nonzero. Otherwise the stage is loaded into
			// mapManager, as a side effect, and one entry of its comma-separated Seeds is picked
			// at random; for example, "11,22,33" gives each value a one-in-three chance. With no
			// Seeds a new random seed is returned. A failed load returns 0, and a non-numeric
			// entry makes int.Parse throw.
			if (seed != 0)
			{
				return seed;
			}
			else if (!mapManager.LoadExcelStage( stageId ))
			{
				var msg = "not found StageData\t"+"GetStageSeed\t"+stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog( msg );
				if ( Debug.isDebugBuild )
				{
					Debug.LogWarning(msg);
				}
				return 0;
			}
			else if (mapManager.StageData.Seeds != string.Empty)
			{
				var seedStrs = mapManager.StageData.Seeds.Split( ',' );
				return int.Parse( seedStrs[UnityEngine.Random.Range(0, seedStrs.Length)] );
			}

			return RogueLib.Random.Utility.NewSeed;
		}

		/// <summary>
		/// ステージのタイトルを取得する
		/// </summary>
		/// <returns></returns>
		public string GetStageTitle()
		{
			// Reads whichever stage mapManager loaded last.
			return mapManager.StageData.StageTitle;
		}

		/// <summary>
		/// 階層数を取得する
		/// </summary>
		/// <returns></returns>
		public int GetFloorNo()
		{
			return mapManager.StageData.FloorNo;
		}

		/// <summary>
		/// ステージを更新する
		/// </summary>
		public void UpdateNextStage()
		{
			// Only the stage id moves forward. dungeonId, seed and randomCounter keep their
			// current values.
			this.stageData.stageId = mapManager.NextStageId;
		}

		/// <summary>
		/// ステージ情報からダンジョン生成
		/// </summary>
		/// <param name="stage"></param>
		public bool CreateStage( RogueLib.STRUCT.STAGE stage )
		{
			// Reset replaces rule, partys and characters, so the battle setup calls must come
			// after CreateStage.
			this.Reset ();

			this.stageData.dungeonId = stage.dungeonId;
			this.stageData.stageId = stage.stageId;
			this.stageData.seed = stage.seed;
			this.stageData.randomCounter = stage.randCounter;

			Configure.Condition( "Dev", () =>
				{
					Debug.Log("<color=white><b>" + "DungeonId:" + this.stageData.dungeonId + " StageId:" + this.stageData.stageId + " Seed:" + this.stageData.seed + " randomCounter:" + this.stageData.randomCounter + "</b></color>");
				}
			);

			// ステージをセットする
			if (!mapManager.LoadExcelStage( stageData.stageId ))
			{
				var msg = "not found StageData\t"+"CreateStage\t"+stageData.stageId;
				MonoAutoSingleton<WebApiManager>.Instance.SendLog( msg );
				if ( Debug.isDebugBuild )
				{
					Debug.LogWarning(msg);
				}
				return false;
			}

			// The shared random source is seeded with the stored seed and counter before the map
			// is built, so map creation draws from these values.
			RogueDataManager.Instance.InitializeRandom( this.stageData.seed, this.stageData.randomCounter );

			if (!mapManager.CreateStage())
			{
				return false;
			}

			// カメラのスポーン位置
			RogueLib.MAP.Spawn.PlayerCamera cameraClass = new RogueLib.MAP.Spawn.PlayerCamera ();
			// The camera spawn is generated first, and then the camera position is copied from the
			// map's player start.
			cameraClass.generate ();
			CameraPosition.Set ( mapManager.PlayerStartPosition );

			System.GC.Collect ();

			// プレイヤーの表示情報を更新
			mapManager.UpdatePlayer ();

			return true;
		}
		#endregion util function

		#region PVP進行
		/// <summary>
		/// Calls rule.GameStart and then builds the turn order for the rule's turnType. Any other
		/// turn type leaves sequentialCharacterList as it was. UpdateFirstMoveForSequential then
		/// runs in every case.
		/// </summary>
		public void StartRule() {
			rule.GameStart ();
			if (rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_COST) {
				rule.sequentialCharacterList = characters.SequentialByCost (rule.GetTurnPartyList ());
			} else if (rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMY_NO) {
				rule.sequentialCharacterList = characters.SequentialByEnemyNo (rule.GetTurnPartyList (), out rule.sequentialCharacterList1,out rule.sequentialCharacterList2);
			} else if (rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMY_LIST) {
				rule.sequentialCharacterList = characters.SequentialByEnemyList (rule.GetTurnPartyList (), out rule.sequentialCharacterList1, out rule.sequentialCharacterList2);
			} else if (rule.turnType == RoguePVP.Rule.TURNTYPE.ROUNDROBIN) {
				rule.sequentialCharacterList = characters.RoundRobin (rule.GetTurnPartyList ());
			}
			rule.UpdateFirstMoveForSequential ();
		}

		/// <summary>
		/// Applies unification souls to each party: party 1 alone in a solo duel, or every party
		/// otherwise.
		/// </summary>
		public void UnificationRule(bool isSoloDuel) {
			List<RoguePVP.Party> enemyParties;
			if (isSoloDuel) {
				enemyParties = new List<RoguePVP.Party> ();
				enemyParties.Add (partys.Get1(1));
			} else {
				enemyParties = partys.FindAllParty ();
			}
			foreach (var party in enemyParties) {
				var loadID = new List<int> ();
				var characterList = characters.FindInParty (party.partyNo);
				if (0 < Master.PvpUnificationRule.Dict.Count) {
					var ilst = Master.PvpUnificationRule.Dict.Values.ToArray ();
					var olst = ilst.OrderByDescending (dt => dt.Id);
					// Master rules are walked from the highest Id down. A rule is added when no
					// character fails its condition. For "PROPERTY:x", each character must have
					// property x, so an empty party qualifies. A Cond that does not split into two
					// parts, or has an unknown kind, never sets match, so that rule is always
					// added.
					foreach (var rule in olst) {
						bool match = false;

						var conds = rule.Cond.Split (':');
						if (conds.Length == 2) {
							if (conds [0] == "PROPERTY") { //特性条件
								foreach (var character in characterList) {
									if (!character.enemyClass.IsProperty (conds [1])) {
										match = true;
										break;
									}
								}
							} else if (conds [0] == "driverParam") { //ドライバーパラメーター
								foreach (var character in characterList) {
									if (!character.enemyClass.IsDriverParam (conds [1])) {
										match = true;
										break;
									}
								}
							} else if (conds [0] == "raceType") { //種族
								foreach (var character in characterList) {
									if (!character.enemyClass.IsRaceType (conds [1])) {
										match = true;
										break;
									}
								}
							}
						}
						if (!match) {
							loadID.Add (rule.PvpSoulNo);
						}
					}
				}

				var lst = new List<string> ();
				// partySoulNo is rebuilt from scratch and keeps only the soul ids that exist in
				// Master.PvpSoul, so ids with no data are dropped.
				party.partySoulNo.Clear ();
				foreach(var id in loadID) {
					if (Master.PvpSoul.Dict.ContainsKey (id)) {
						var data = Master.PvpSoul.Dict [id];
						lst.Add (data.Param);
						party.partySoulNo.Add (id);
					}
				}

				int num;
				var sp = new Dictionary<string, int> ();
				// Soul params are lists of "key:number" pairs that are summed across souls. For
				// example, "atk:10,def:5" and "atk:3" give atk 13 and def 5. Pairs that are not
				// two parts or are not numeric are skipped.
				foreach (var param in lst) {
					var ps = param.Split (',');
					foreach (var p in ps) {
						var pps = p.Split (':');
						if (pps.Length == 2) {
							if (int.TryParse (pps [1], out num)) {
								if (sp.ContainsKey (pps [0])) {
									sp [pps [0]] = sp [pps [0]] + num;
								} else {
									sp.Add (pps [0], num);
								}
							}
						}
					}
				}
				// Every summed modifier is applied to each party member that is still alive. Dead
				// members get nothing.
				foreach (var c in characterList) {
					foreach (var ccc in sp) {
						if (!c.enemyClass.IsDead) {
							c.enemyClass.ModifyDriverParam (ccc.Key, ccc.Value);
						}
					}
				}
			}
		}

		public void UseBootSkill(bool isSoloDuel) {
			List<RoguePVP.Party> enemyParties;
			if (isSoloDuel) {
				enemyParties = new List<RoguePVP.Party> ();
				enemyParties.Add (partys.Get1(1));
			} else {
				enemyParties = partys.FindAllParty ();
			}

			// Declared outside the party loop, so only the first outside (cover) character met in
			// the whole call is processed. Later outside characters are skipped even when they
			// belong to another party.
			int cover = 0;

			foreach (var party in enemyParties) {
				var targetParam = new Dictionary<int, List<string>>();
				var allParam = new List<string> ();
				// Each party collects two things: per-character param lists in targetParam, and
				// party-wide params in allParam. The party-wide totals are later added to every
				// character that has an entry in targetParam.
				var characterList = characters.FindInPartyforDSoul (party.partyNo);
				foreach(var character in characterList) {
					if (character.enemyClass.pvpData.fang == null) {
						continue;
					}
					if(character.enemyClass.pvpData.outside) {
						if(cover > 0 ) {
							continue;
						}
						cover++;
					}
					//空の登録
					if (!targetParam.ContainsKey (character.enemyNo)) {
						// Every character processed here gets an entry, even an empty one, so the
						// party-wide totals reach it. Characters skipped above receive bonuses
						// only if a targeted soul later adds them.
						targetParam.Add (character.enemyNo, new List<string> ());
					}
					foreach (var mod in character.enemyClass.pvpData.fang.PvpSouls) {
						if (mod == null)
							continue;
						// Jewel params go only to their holder. A leader always gets them; anyone
						// else gets them only when RogueDataManager.Random.Probability(mod.Prob)
						// returns true.
						if (mod.IsJewel) { //宝石ならプレイヤーにつける
							if(character.enemyClass.pvpData.IsLeader) { //宝石持ちがリーダーなら外部に関係なく
								targetParam [character.enemyNo].Add (mod.Param);
							} else if (RogueDataManager.Random.Probability (mod.Prob)) {
								targetParam [character.enemyNo].Add (mod.Param);
							}
						} else {
							// An outside character's soul with no target is given the target "ALL"
							// before the targeting check, so it goes down the targeted path.
							if (character.enemyClass.pvpData.outside && mod.Target == string.Empty) {
								mod.SetTarget ("ALL");
							}
							if (mod.Target != string.Empty) { //対象が指定されているもの 属性：：属性 + 種族：:は特別扱い
								// A targeted soul fires for a leader or an outside holder without
								// any roll, and otherwise on the probability roll. When it fires,
								// its param goes to each living member with the target attribute,
								// and the holder is marked enchantOn.
								if (character.enemyClass.pvpData.IsLeader || character.enemyClass.pvpData.outside || RogueDataManager.Random.Probability (mod.Prob)) {
									foreach (var c in characterList) {
										if (c.enemyClass.HasAttribute (mod.Target) && !c.enemyClass.IsDead) {
											if (!targetParam.ContainsKey (c.enemyNo)) {
												targetParam.Add (c.enemyNo, new List<string> ());
											}
											targetParam [c.enemyNo].Add (mod.Param);
										}
									}
									character.enchantOn = true;
								}
							} else { //スキルパイルはあさがお以外対象指定されているはずなのでソウル専用のところに登録
								// An untargeted soul adds to the party-wide pool: always for a
								// leader, and only on a successful roll for anyone else.
								if (character.enemyClass.pvpData.IsLeader) {
									allParam.Add (mod.Param);
									character.enchantOn = true;
								} else if (RogueDataManager.Random.Probability (mod.Prob)) {
									allParam.Add (mod.Param);
									character.enchantOn = true;
								}
							}
						}
					}
				}

				//スキルパイル、あさがおと属性:属性,種族:種族の処理を分離
				int num;
				var it = new Dictionary<string, int> ();
				foreach (var param in allParam) {
					var ps = param.Split (',');
					foreach (var p in ps) {
						var pps = p.Split (':');
						if (pps.Length == 2) {
							if (int.TryParse (pps [1], out num)) {
								if (it.ContainsKey (pps [0])) {
									it [pps [0]] = it [pps [0]] + num;
								} else {
									it.Add (pps [0], num);
								}
							}
						}
					}
				}

				// Example: target A has "atk:5" and the pool totals atk 3 and hp 10. A ends with
				// atk 8 and hp 10, and a registered character with no params of its own ends with
				// atk 3 and hp 10.
				var tc = new Dictionary<int, Dictionary<string, int>> ();
				foreach (var target in targetParam) {
					tc.Add (target.Key, new Dictionary<string, int> ());
					foreach (var param in target.Value) {
						var ps = param.Split (',');
						foreach (var p in ps) {
							var pps = p.Split (':');
							if (pps.Length == 2) {
								if (int.TryParse (pps [1], out num)) {
									if (tc [target.Key].ContainsKey (pps [0])) {
										tc [target.Key] [pps [0]] = tc [target.Key] [pps [0]] + num;
									} else {
										tc [target.Key].Add (pps [0], num);
									}
								}
							}
						}
					}
					foreach (var ccc in it) {
						if (tc [target.Key].ContainsKey (ccc.Key)) {
							tc [target.Key][ccc.Key] = tc [target.Key][ccc.Key] + ccc.Value;
						} else {
							tc [target.Key].Add (ccc.Key, ccc.Value);
						}
					}
				}
				// Totals are applied only to characters in this party's list that have an entry,
				// through ModifyDriverParam.
				foreach (var character in characterList) {
					if (tc.ContainsKey (character.enemyNo)) {
						foreach (var ccc in tc[character.enemyNo]) {
							character.enemyClass.ModifyDriverParam (ccc.Key, ccc.Value);
						}
					}
				}
			}
		}

		/// <summary>
		/// Solo duel only. The first cover character of party 1 lends part of its stats to the
		/// first living party-1 character, and nothing happens when either one is missing.
		/// </summary>
		public void FriendBoost(bool isSoloDuel) {
			if (!isSoloDuel)
				return;

			List<RoguePVP.Character> covers = characters.FindInCoverParty (1);
			if (covers.Count == 0) {
				return;
			}
			List<RoguePVP.Character> players = characters.FindAliveInParty (1);
			if (players.Count == 0) {
				return;
			}
			if (players[0].enemyClass.IsDead) {
				return;
			}

			// With the defaults and a cover with 1000 max HP, 200 attack and 80 defense, the
			// player gains 500 max and current HP, 50 attack and 20 defense. The casts to int
			// truncate fractions.
			var hitpoint = (int)((float)covers[0].enemyClass.maxHitPoint * Configure.GetFloat("SoloDuel.Correction.Friend.hitpoint", 0.5f));
			players[0].enemyClass.MaxHitPoint = players[0].enemyClass.maxHitPoint + hitpoint;
			players[0].enemyClass.hitPoint = players [0].enemyClass.hitPoint + hitpoint;
			var attack = (int)((float)covers[0].enemyClass.attack * Configure.GetFloat("SoloDuel.Correction.Friend.attack", 0.25f));
			players[0].enemyClass.attack += attack;
			var difence = (int)((float)covers[0].enemyClass.defense * Configure.GetFloat("SoloDuel.Correction.Friend.defense", 0.25f));
			players[0].enemyClass.defense += difence;
		}

		/// <summary>
		/// ステージを開始する
		/// </summary>
		public void StartStage()
		{
			// The first-turn flag makes the first TURN_START skip TurnChange, and the next
			// UpdateFrame starts the phase machine.
			this.IsFirstTurn = true;
			this.phase = PHASE.TURN_START;
		}
		public void PauseFlip()
		{
			// Toggles only between RUN and PAUSE. Any other state, such as NONE, is left as it is.
			if (this.mainloopState == MAINLOOP.RUN)
			{
				this.mainloopState = MAINLOOP.PAUSE;
			}
			else if (this.mainloopState == MAINLOOP.PAUSE)
			{
				this.mainloopState = MAINLOOP.RUN;
			}
		}
		public void Pause()
		{
			this.mainloopState = MAINLOOP.PAUSE;
		}
		public void Run()
		{
			this.mainloopState = MAINLOOP.RUN;
		}

		/// <summary>
		/// データ送信
		/// </summary>
		/// <returns></returns>
		public RogueLib.STRUCT.STAGE GetStageData()
		{
			// Packs the same four values that CreateStage reads, so passing this result back to
			// CreateStage rebuilds the stage with the same seed and random counter.
			return new RogueLib.STRUCT.STAGE
			{
				dungeonId = this.stageData.dungeonId,
				stageId = this.stageData.stageId,
				seed = this.stageData.seed,
				randCounter = this.stageData.randomCounter,
			};
		}

		public int GetMapMaskType()
		{
			return mapManager.StageData.MaskType;
		}

		public int GetRoomNo(int x, int y)
		{
			// A cell with a nonzero door bit counts as room 0 whatever its stored roomNo.
			// Coordinates outside mapArray make the array access throw.
			int roomNo = mapManager.mapArray[x, y].roomNo;
			if (mapManager.mapArray[x ,y ].isDoorBit != 0)//通路
			{
				roomNo = 0;//0 = not room
			}
			return roomNo;
		}

		public void ResetInputWait()
		{
		}
		public void RemoveEventWait( )
		{
		}

		/// <summary>
		/// Fills the three output lists from the current characters: full stats for party 1, ids
		/// only for party 1's covers, and id and HP only for party 2 characters that are split
		/// owners. The text summary is logged only when the debug key is on.
		/// </summary>
		public void PushInfo(out List<SoloDuelHistory.FangStatusData> arFangStatus, out List<SoloDuelHistory.FriendFangStatsData> arFriendFangStatuses, out List<SoloDuelHistory.BossStatusData> arBossStatusData) {
			var sb = new StringBuilder ();
			sb.AppendLine ("PushInfo");

			//眷属戦情報
			arFangStatus = new List<SoloDuelHistory.FangStatusData>();
			var fangCharacters = characters.FindInParty (1);
			sb.AppendLine (string.Format("FangStatusData:{0}", fangCharacters.Count));
			foreach (var character in fangCharacters) {
				var fang = new SoloDuelHistory.FangStatusData();
				fang.Id = character.fang.Id;
				fang.MaxHp = character.enemyClass.maxHitPoint;
				fang.Hp = character.enemyClass.hitPoint;
				fang.Attack = character.enemyClass.attack;
				fang.Defense = character.enemyClass.defense;
				arFangStatus.Add (fang);
				sb.AppendLine (fang.ToString());
			}

			//眷属戦バックアップ用の情報を収集する
			arFriendFangStatuses = new List<SoloDuelHistory.FriendFangStatsData> ();
			var coverFangCharacters = characters.FindInCoverParty (1);
			sb.AppendLine (string.Format("FriendFangStatsData:{0}", coverFangCharacters.Count));
			foreach (var character in coverFangCharacters) {
				var fang = new SoloDuelHistory.FriendFangStatsData ();
				fang.Id = character.fang.Id;
				arFriendFangStatuses.Add (fang);
				sb.AppendLine (fang.ToString());
			}

			//ボス情報
			arBossStatusData = new List<SoloDuelHistory.BossStatusData> ();
			var bossCharacters = characters.FindInParty (2);
			sb.AppendLine (string.Format("BossStatusData:{0}", bossCharacters.Count));
			foreach (var character in bossCharacters) {
				if (character.enemyClass.IsSplitOwner()) {
					var boss = new SoloDuelHistory.BossStatusData ();
					boss.Id = character.enemyClass.ExcelData.Id;
					boss.Hp = character.enemyClass.hitPoint;
					boss.MaxHp = character.enemyClass.maxHitPoint;
					arBossStatusData.Add (boss);
					sb.AppendLine (boss.ToString ());
					sb.AppendLine(character.enemyClass.ToString ());
				}
			}

			if (Configure.GetBool ("Game.DebugSoloDuel.PushPop", false)) {
				UnityEngine.Debug.Log (sb.ToString());
			}
		}

		public void PopInfo(SoloDuelHistory.FangStatusData[] arFangStatuses, SoloDuelHistory.FriendFangStatsData[] arFriendFangStatuses, SoloDuelHistory.BossStatusData[] arBossStatuses) {
			var sb = new StringBuilder ();
			sb.AppendLine ("PopInfo");

			//眷属戦情報
			if (arFangStatuses != null) {
				sb.AppendLine (string.Format ("FangStatusData:{0}", arFangStatuses.Length));
				foreach (var fangStatus in arFangStatuses) {
					sb.AppendLine (fangStatus.ToString ());
					// A zero Id or an unknown fang is skipped. For a match, a zero MaxHp, Attack
					// or Defense keeps the current value, and a nonzero one is clamped at 0. Hp is
					// always written, even when it is zero.
					if (fangStatus.Id == 0)
						continue;

					var fangCharacter = characters.GetInFangId (fangStatus.Id);
					if (fangCharacter == null)
						continue;
					if (fangStatus.MaxHp != 0) {
						fangCharacter.enemyClass.MaxHitPoint = Mathf.Max(0, fangStatus.MaxHp);
					}
					fangCharacter.enemyClass.hitPoint = fangStatus.Hp;
					if (fangStatus.Attack != 0) {
						fangCharacter.enemyClass.attack = Mathf.Max(0, fangStatus.Attack);
					}
					if (fangStatus.Defense != 0) {
						fangCharacter.enemyClass.defense = Mathf.Max(0, fangStatus.Defense);
					}
				}
			}
			//眷属戦バックアップ用の情報を設定する
			if (arFriendFangStatuses != null) {
				sb.AppendLine (string.Format ("FriendFangStatsData:{0}", arFriendFangStatuses.Length));
				// Friend records are only added to the debug text. No character is changed.
				foreach (var fangStatuses in arFriendFangStatuses) {
					if (fangStatuses != null) {
						sb.AppendLine (fangStatuses.ToString ());
					}
				}
			}

			//ボス情報
			if (arBossStatuses != null) {
				sb.AppendLine (string.Format ("BossStatusData:{0}", arBossStatuses.Length));
				foreach(var bossStatus in arBossStatuses) {
					sb.AppendLine (bossStatus.ToString ());
					if (bossStatus.Id == 0)
						continue;
					var bossCharacter = characters.GetInExcelId (bossStatus.Id);
					if (bossCharacter == null) {
						sb.AppendLine ("Pop enemy is not found");
					} else if (bossStatus.Hp != 0) {
						bossCharacter.enemyClass.hitPoint = bossStatus.Hp;
					}
				}
			}

			if (Configure.GetBool ("Game.DebugSoloDuel.PushPop", false)) {
				UnityEngine.Debug.Log (sb.ToString());
			}
		}

		public void ResetBaseHp(ref List<SoloDuelHistory.FangStatusData> arFangStatus){
			var sb = new StringBuilder ();
			sb.AppendLine ("ResetBaseHp");

			sb.AppendLine (string.Format("FangStatusData:{0}", arFangStatus.Count));
			// Recomputes each record's MaxHp from the fang's base Hp times the spawn correction,
			// and lowers Hp to fit. For example, base Hp 1200 with factor 1 and a stored Hp of
			// 1500 gives MaxHp 1200 and Hp 1200. The records are changed in place, and records
			// whose fang has no character are left untouched.
			foreach (var fang in arFangStatus) {
				var character = characters.GetInFangId (fang.Id);
				if (character == null) {
					continue;
				}
				fang.MaxHp = (int)(character.enemyClass.pvpData.fang.Hp * Configure.GetFloat("PVP.Correction.spawnHitPoint", 1f));
				if (fang.MaxHp < fang.Hp) {
					fang.Hp = fang.MaxHp;
				}
			}

			if (Configure.GetBool ("Game.DebugSoloDuel.PushPop", false)) {
				UnityEngine.Debug.Log (sb.ToString());
			}
		}
		#endregion
	}
}
