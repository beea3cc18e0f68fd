/*
 * Decides each enemy turn's movement bookkeeping, facing and attack choice, and records the
 * results in the shared map grid, the command queue and the enemy's decision object. UpdateMapData
 * moves the enemy's number in MapManager's grid from position to saveNewPosition and queues a move
 * or turn command. IsExecuteAttack runs a long chain of early exits, then fills decision with a
 * direct-attack direction and a skill choice; it calls CalcSkillAttackToPlayer and
 * CheckKeepDistance, which may cancel or force the skill. In PVP scenes,
 * CheckPVPExecuteCoverAttack stores a skill decision in coverDecision, and
 * BootPVPExecuteCoverAttack later plays it and resets both decisions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RoguePVP;
using RenriRia.CS;

namespace RogueLib {
	public partial class EnemyClass : ENEMY.DATA {

		/// <summary>
		/// Commits the move planned in saveNewPosition/saveNewDirection. The grid stores enemy
		/// numbers as bytes and treats 0 as an empty cell, so enemyNo must fit in 0..255. If the
		/// enemy stays put, only a turn command is queued, and only when it was attacked or its
		/// facing changes.
		/// </summary>
		public void UpdateMapData(bool isAttacked) {
			MapManager map = MapManager.Instance;
			if (position.Equals (saveNewPosition) == false) {
				// Consistency checks are handed to Configure.Condition under "Dev". Any problem
				// found is logged in one message and thrown, so the throw happens before the grid
				// is changed.
				Configure.Condition ("Dev", ()=>{
					System.Text.StringBuilder sb = new System.Text.StringBuilder ();
					if (map.mapArray [position.x, position.y].enemyNo != enemyNo) {
						sb.Append ("移動元が無い :").Append (enemyNo).Append (" ID=").Append (excelId).Append (" XY=").Append (position.ToString ()).AppendLine ();
					}
					if (map.mapArray [position.x, position.y].floorBit == 16 || map.mapArray [position.x, position.y].floorBit == 48 || map.mapArray [position.x, position.y].floorBit == 0) {
						sb.Append ("移動元が移動不可 :").Append (enemyNo).Append (" ID=").Append (excelId).Append (" XY=").Append (position.ToString ()).Append (" TYPE=").Append (map.mapArray [position.x, position.y].floorBit).AppendLine ();
					}
					if (map.mapArray [saveNewPosition.x, saveNewPosition.y].floorBit == 16 || map.mapArray [saveNewPosition.x, saveNewPosition.y].floorBit == 48 || map.mapArray [saveNewPosition.x, saveNewPosition.y].floorBit == 0) {
						sb.Append ("移動先が移動不可 :").Append (enemyNo).Append (" ID=").Append (excelId).Append (" XY=").Append (saveNewPosition.ToString ()).Append (" TYPE=").Append (map.mapArray [saveNewPosition.x, saveNewPosition.y].floorBit).AppendLine ();
					}
					if (map.mapArray [saveNewPosition.x, saveNewPosition.y].enemyNo != 0) {
						sb.Append ("移動先に敵 :").Append (enemyNo).Append (" ID=").Append (excelId).Append (" oldXY=").Append (position.ToString ()).Append (" newXY=").Append (saveNewPosition.ToString ()).AppendLine ();
					}
					if (PlayerData.position.Equals (saveNewPosition) == true) {
						sb.Append ("移動先にプレイヤー :").Append (enemyNo).Append (" ID=").Append (excelId).Append (" XY=").Append (saveNewPosition.ToString ()).AppendLine ();
					}
					if (sb.Length > 0) {
						UnityEngine.Debug.LogError (sb.ToString ());
						throw new System.Exception ("ENEMY UpdateMapData ERROR!");
					}
				});
				// The old cell is cleared even for a dead enemy, so a dead enemy leaves the grid
				// without being written to the new cell.
				map.mapArray [position.x, position.y].enemyNo = 0;
				if (IsDead == false) {
					map.mapArray [saveNewPosition.x, saveNewPosition.y].enemyNo = (byte)enemyNo;

					if (IsBind == true) {
						if (position.Equals (saveNewPosition) == false) {
							ClearBind ();
						}
					}

					if (position.Equals (saveNewPosition) == false) {
						moveStopCounter = 0;
					}

					// Without NotDIRECTION the enemy takes the planned facing, with NONE becoming
					// SOUTH. With NotDIRECTION it keeps its current facing, unless the planned
					// facing is NONE, in which case it also becomes SOUTH.
					if ( !IsDriverParam("NotDIRECTION") ) {
						if (saveNewDirection != DIRECTION.NONE) {
							direction = saveNewDirection;
						} else {
							direction = DIRECTION.SOUTH;
						}
					} else if (saveNewDirection == DIRECTION.NONE) {
						direction = DIRECTION.SOUTH;
					}

					// The copy is taken first because position.Set overwrites position, and the
					// move command needs the starting cell.
					POINT oldPoint = new POINT(position);
					position.Set (saveNewPosition);
					// The room number is re-read from the new cell so later same-room checks in
					// IsExecuteAttack see the new room.
					inRoomNo = MapManager.Instance.mapArray [position.x, position.y].roomNo;

					COMMAND.DATA move = new COMMAND.DATA(COMMAND.ACTION.MOVEENEMY);
					move.targetNo = enemyNo;
					move.FromToDirection(oldPoint, saveNewPosition, direction);
					COMMAND.Helper.Add(move);
				}
			} else {
				if (isAttacked == true || saveNewDirection != direction) {
					// 移動しない場合は、敵の向きだけ変更する
					if (!IsDriverParam("NotDIRECTION")) {
						if (saveNewDirection != DIRECTION.NONE) {
							direction = saveNewDirection;
						} else {
							direction = DIRECTION.SOUTH;
						}
					} else if (saveNewDirection == DIRECTION.NONE) {
						direction = DIRECTION.SOUTH;
					}
					COMMAND.DATA dir = new COMMAND.DATA(COMMAND.ACTION.DIRECTIONENEMY);
					dir.targetNo = enemyNo;
					dir.FromDirection(position, direction);
					COMMAND.Helper.Add(dir);
				}
			}
		}

		/// <summary>
		/// Turns an angry enemy to face a player in any of the 8 surrounding cells. A SYSTEM "S08"
		/// command is queued only when the facing actually changes, so repeated calls don't queue
		/// duplicates.
		/// </summary>
		public void UpdateDirection() {
			if (IsDriverParam("NotDIRECTION"))
				return;
			if (IsDriverParam("NotLOOKPLAYER"))
				return;
			if (actionMode == ENEMY.ACTION_MODE.ANGER) {
				if (IsPlayerNeighbor8Around () == true) {
					DIRECTION dir = DirectionHelper.CalcHeadToward (position, PlayerData.position);
					if (dir != DIRECTION.NONE && direction != dir) {
						direction = dir;

						COMMAND.DATA attack = new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S08");
						attack.targetNo = enemyNo;
						attack.FromDirection(position, direction);
						COMMAND.Helper.Add(attack);
					}
				}
			}
		}

		/// <summary>PVPカバー攻撃判定</summary>
		public bool CheckPVPExecuteCoverAttack() {
			// Runs only outside the "03_Game" scene. In overkill mode an enemy without a PVP skill
			// never qualifies, and an enemy listed in OverKillNoList is removed from it, so each
			// listed enemy is consumed once.
			if (DfangUtil.GetSceneName() != "03_Game") {
				bool isOverKillTarget = false;
				if (PVPEngine.Instance.IsOverKillMode) {
					if (pvpData.fang.PvpSkill == null) {
						return false;
					}
					if (PVPEngine.Instance.OverKillNoList.Contains(enemyNo)) {
						PVPEngine.Instance.OverKillNoList.Remove(enemyNo);
						isOverKillTarget = true;
					}
				}

				if (isOverKillTarget || this.IsProvidedPvpSkill()) {
					// IsUsedPvpSkill is set before the script runs, so it stays true even if
					// OverridePvpSkillCommand cancels the skill.
					PVPEngine.Instance.IsUsedPvpSkill = true;
					decision.GatherInformation(this, PlayerData);
					decision.isSpecialBootSkill = true;
					decision.bootSkillCommand = JsonConvert.SerializeObject(pvpData.fang.PvpSkill.ParamJson);
					decision.bootSkillRate = 100;
					// The script can clear isSpecialBootSkill to veto the skill. The veto resets
					// the three skill fields, and coverDecision is left unchanged.
					ExecuteScript("OverridePvpSkillCommand", this, PlayerData);
					if (decision.isSpecialBootSkill) {
						coverDecision = decision;
						return true;
					}
					decision.isSpecialBootSkill = false;
					decision.bootSkillCommand = string.Empty;
					decision.bootSkillRate = 0;
				}
			}

			return false;
		}

		public bool IsPVPExecuteCoverAttack() {
			return coverDecision.isSpecialBootSkill;
		}

		/// <summary>
		/// Must follow a true CheckPVPExecuteCoverAttack. The stored decision is swapped in for
		/// TurnAttack(false). Both decisions are then replaced with fresh objects, so the cover
		/// attack fires once and IsPVPExecuteCoverAttack reads false afterwards.
		/// </summary>
		public void BootPVPExecuteCoverAttack() {
			decision = coverDecision;
			TurnAttack(false);
			decision = new EnemyDecisionData();
			coverDecision = new EnemyDecisionData();

			pvpData.IsUsePvpSkill = true;		// この敵がスキル発動したこと
			pvpData.resetSkillTurn();	// スキルを発動したらkmowCountをリセット(ターン数で発動するスキル)
		}

		/// <summary>
		/// Returns true when the enemy should act offensively this turn, leaving the details in
		/// decision. The checks run in order, and the first one that fails returns false. PVP
		/// skills are checked first, then SUICIDE, BOMB dormancy, the turn counter, status effects,
		/// escape rules and driver parameters, and finally the attack flag, skill choice and
		/// keep-distance.
		/// </summary>
		public bool IsExecuteAttack ( bool isCounterAttack ) {
			if (DfangUtil.GetSceneName() != "03_Game") {
				bool isOverKillTarget = false;
				// Unlike the cover-attack check, overkill mode here rejects every enemy not in
				// OverKillNoList and zeroes its turnCounter as well.
				if (PVPEngine.Instance.IsOverKillMode) {
					if (pvpData.fang.PvpSkill == null) {
						turnCounter = 0;
						return false;
					}
					if (PVPEngine.Instance.OverKillNoList.Contains(enemyNo)) {
						PVPEngine.Instance.OverKillNoList.Remove(enemyNo);
						isOverKillTarget = true;
					} else {
						turnCounter = 0;
						return false;
					}
				}

				if (isOverKillTarget || this.IsProvidedPvpSkill()) {
					PVPEngine.Instance.IsUsedPvpSkill = true;
					decision.GatherInformation(this, PlayerData);
					decision.isSpecialBootSkill = true;
					decision.bootSkillCommand = JsonConvert.SerializeObject(pvpData.fang.PvpSkill.ParamJson);
					decision.bootSkillRate = 100;
					// Every other member of this enemy's party gains GiveAmount skill charge and
					// this enemy's own charge is cleared. Both happen before the override script
					// runs, so they still apply if the script vetoes the skill.
					List<Character> partyList = PVPEngine.characters.FindInParty(pvpData.partyNo);
					int giveAmount = pvpData.fang.PvpSkill.GiveAmount;
					foreach (Character item in partyList) {
						if (item.enemyNo != this.enemyNo) {
							item.enemyClass.pvpData.skillPowerCharge(giveAmount);
						}
					}

					pvpData.clearChargedSkillPower();	// 使用したのでスキル発動チャージを0にするのね
					ExecuteScript("OverridePvpSkillCommand", this, PlayerData);
					if (decision.isSpecialBootSkill) {
						return true;
					}
					decision.isSpecialBootSkill = false;
					decision.bootSkillCommand = string.Empty;
					decision.bootSkillRate = 0;
				}
			}

			if ( IsDriverParam("SUICIDE") ) {
				Dictionary<string, string> item = GetDriverParam ("SUICIDE");
				// A missing or unparsable "turn" leaves turn at 0, because int.TryParse writes 0
				// on failure, so the suicide fires. With turn=3 it does not fire here.
				int turn = 0;
				if( item.ContainsKey ("turn") == true )
					int.TryParse (item ["turn"], out turn);
				if ( turn <= 0 ) {
					decision.GatherInformation(this, PlayerData);
					decision.isSpecialBootSkill = true;
					decision.bootSkillCommand = "SUICIDE";
					decision.bootSkillRate = 100;
					return (true);
				}
			}

			bool flag = false;
			if ( IsDriverParam("BOMB") ) {
				// At half health or less, a BOMB enemy that is awake queues notification "E47" and
				// goes dormant. For example, 10/20 gives 0.5 and triggers, while 11/20 does not.
				float rate = (float)hitPoint / (float)maxHitPoint;
				if( IsDormant == false && rate <= 0.5f ) {
					COMMAND.DATA dat = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47"); /* 変な音を聞いた */
					dat.targetNo = enemyNo;
					dat.FromDirection(position, direction);
					COMMAND.Helper.Add(dat);
					UpdateDormant(Calculation.ContinuousState);
				}
			}

			if (turnCounter < 1)
				return (false);

			// An enemy that may sleep, or that is stunned, paralysed, hallucinating or confused,
			// does not attack. BOMB enemies are the exception and continue.
			if (DoNotSleep == false || IsStun || IsParalysis || IsHallucinatory || IsConfuse) {
				if (IsDriverParam("BOMB") == false)
					return (false);
			}

			bool isEscape = false;
			// An escaping enemy only continues if it has MOVEGOLD or STEALGOLD. isEscape then
			// forces its skill to be cancelled near the end.
			if (IsEscapePlayer == true) {
				if (IsDriverParam("MOVEGOLD") == false && IsDriverParam("STEALGOLD") == false) {
					return (false);
				} else {
					isEscape = true;
				}
			}
			
			// Once IsDangerEscape is set, nothing in the code shown clears it, so every later call
			// returns false here.
			if (IsDangerEscape == true) {
				decision.CancelBootSkill(false);
				decision.directionAttackDirect = DIRECTION.NONE;
				return (false);
			}
			if (!IsDangerEscape && IsDriverParam("DANGER_ESCAPE")) {
				UnityEngine.Debug.Log ("DANGER_ESCAPE");
				// The parameter must carry "req", "type" and "rate", because the dictionary
				// indexer throws on a missing key. When hit points fall to or below the threshold
				// from Calculation.CalcPercent, the enemy switches to danger-escape permanently.
				Dictionary<string, string> dirs = GetDriverParam ("DANGER_ESCAPE");
				// リクエスト:hp  条件:lessthan
				if (dirs ["req"] == "hp" && dirs ["type"] == "lessthan") {
					// パーセンテージを計算
					int rate = 0;
					int.TryParse (dirs ["rate"], out rate);
					int escapeHP = Calculation.CalcPercent (this.maxHitPoint, rate);
					if (this.hitPoint <= escapeHP) {
						decision.CancelBootSkill (false);
						decision.directionAttackDirect = DIRECTION.NONE;
						IsDangerEscape = true;
						return (false);
					}
				}
			}
			
			if (IsDriverParam("TRAPGOLD") == true && ! IsRevelation )
				return (false);
			if ( IsDriverParam("NotATTACK") )
				return (false);
			// ATTACKANGER enemies ignore the player until they counter-attack. The first counter
			// removes ATTACKANGER, MOVERANDOM, MOVERANDOM50 and ESCAPE, so later turns fall
			// through to normal attacking.
			if (IsDriverParam ("ATTACKANGER") == true) {
				if (isCounterAttack == false)
					return (false);
				RemoveDriverParam ("ATTACKANGER");
				RemoveDriverParam ("MOVERANDOM");
				RemoveDriverParam ("MOVERANDOM50");
				RemoveDriverParam ("ESCAPE");
				IsEscapePlayer = false;
			}
			if ( IsDriverParam("OnlyCOUNTERATTACK") ) {
				if (isCounterAttack == false)
					return (false);
			}

			decision.GatherInformation(this, PlayerData);
			decision.directionAttackDirect = CalcDirectAttackToPlayer ();
			if( IsDriverParam("BOMB") && DoNotSleep == false )
				decision.directionAttackDirect = DIRECTION.NONE;

			// Room 0 never counts as a shared room. Being within range 5, or having BOMB, also
			// enables the attack. Only when none of these apply does the "UpdateAttackFlag" script
			// decide.
			if (inRoomNo != 0 && inRoomNo == PlayerData.inRoomNo) {
				decision.isCheckAttackFlag = true;
			} else if (decision.rangeToPlayer <= 5) {
				decision.isCheckAttackFlag = true;
			} else if (IsDriverParam ("BOMB")) {
				decision.isCheckAttackFlag = true;
			} else {
				ExecuteScript ("UpdateAttackFlag", this, PlayerData);
			}

			if( decision.isCheckAttackFlag == false )
				return(false);

			// The skill starts from the enemy's table data. The combo watcher, the test JSON from
			// configuration and the override script may each replace it, in that order, before
			// CalcSkillAttackToPlayer checks it.
			decision.bootSkillCommand = excelEnemyData.SkillAttackCommand.Trim ();
			decision.bootSkillName = excelEnemyData.SkillAttackName;
			decision.bootSkillSound = excelEnemyData.SkillAttackSoundName;
			decision.bootSkillRate = excelEnemyData.SkillAttackRate;

			if (IsContainsDriverParam ("COMBO_WATCHER") && DfangUtil.GetSceneName () == "03_Game"
				&& inRoomNo > 0 && inRoomNo == PlayerData.inRoomNo) {
				Dictionary<string, string> dic = GetDriverParam ("COMBO_WATCHER");
				// int.Parse throws if the COMBO_WATCHER value is not an integer. When the player's
				// braveChainCount reaches that value, the skill becomes certain.
				int num = int.Parse(dic ["COMBO_WATCHER"]);
				if (PlayerManager.Instance.playerClass.braveChainCount >= num) {
					decision.bootSkillRate = 100;
				}
			}

			if (Configure.Get ("devtest.TestEnemySkillJson", null) != null && Configure.Get ("devtest.TestEnemySkillJson", null).StartsWith ("{")) {
				decision.bootSkillName = "の[00FF00]<テスト>[FFFFFF]！";
				decision.bootSkillSound = "monsterSkillAttack";
				decision.bootSkillCommand = Configure.Get ("devtest.TestEnemySkillJson", null);
				decision.bootSkillRate = 100;
			}

			ExecuteScript("OverrideAttackSkillCommand", this, PlayerData);
			decision.directionAttackSkill = CalcSkillAttackToPlayer ();

			// A dormant enemy acts only when the chosen skill is "BOMB". The legacy BOMB branch of
			// CalcSkillAttackToPlayer sets that once health is at or below 0.3.
			if (IsDormant == true) {
				if (decision.bootSkillCommand != "BOMB") {
					decision.CancelBootSkill (false);
					decision.directionAttackDirect = DIRECTION.NONE;
					decision.isAttack = false;
					return false;
				}
			} else {
				if (IsStun || IsParalysis || IsHallucinatory || IsConfuse) {
					if (IsDriverParam("BOMB")) {
						return false;
					}
				}
				// A failed "CheckAttack" script cancels the attack only when the skill isn't
				// certain and the player isn't in view.
				if (ExecuteScript("CheckAttack", this, PlayerData) == false && decision.bootSkillRate != 100) {
					if (decision.isTargetViewFlag == false) {
						decision.isAttack = false;
					}
				}
				CheckKeepDistance();
			}

			if (decision.bootSkillRate == 0 || isEscape == true) {
				decision.CancelBootSkill (false);
			}

			// A chosen skill or an out-of-view player removes the direct attack, so the enemy
			// never both casts and strikes in one turn.
			if (decision.isBootSkill == true || decision.isTargetViewFlag == false) {
				decision.directionAttackDirect = DIRECTION.NONE;
			}
			if( decision.isAttack == true ) {
				flag = true;
			}
			return ( flag );
		}

		private DIRECTION CalcDirectAttackToPlayer () {
			return(IsAttackPlayerDirection());
		}

		/// <summary>
		/// Returns the direction in which to fire decision's skill, or NONE after cancelling it.
		/// Silence, lack of view, the room and range driver rules and adjacency are checked first.
		/// A JSON command is then tested against its target scope, while other commands use the
		/// legacy driver parameters.
		/// </summary>
		private DIRECTION CalcSkillAttackToPlayer() {
			MapManager map = MapManager.Instance;
			if (IsSilence == true || IsSilence2 == true) {
				decision.CancelBootSkill(false);
				return DIRECTION.NONE;
			}
			if ( decision.bootSkillHaveNothingToDoWithPlayerView == false && decision.isTargetViewFlag == false ) {
				decision.CancelBootSkill(false);
				return DIRECTION.NONE;
			}
			if ( IsDriverParam("NotSKILL_OUT_OF_SIGHT") ) {
				PlayerClass player = PlayerManager.Instance.playerClass;
				// Both enemy and player must be in room 0, since inRoomNo is 0 here. In that case
				// the skill is allowed only at range 1.
				if (inRoomNo == 0 && player.inRoomNo == inRoomNo) {
					if (decision.rangeToPlayer > 1) {
						decision.CancelBootSkill(false);
						return DIRECTION.NONE;
					}
				}
				if (inRoomNo != player.inRoomNo) {
					decision.CancelBootSkill(false);
					return DIRECTION.NONE;
				}
			}
			// プレイヤーが一定範囲以内にいるとスキルを使う
			if ( IsContainsDriverParam ("SKILL_PLAYER_AROUND") ) {
				Dictionary<string, string> item = GetDriverParam ("SKILL_PLAYER_AROUND");
				int dataValue = int.Parse (item ["SKILL_PLAYER_AROUND"]);
				if ( (inRoomNo != PlayerData.inRoomNo) || (dataValue < decision.rangeToPlayer) ) {
					decision.CancelBootSkill (false);
					return DIRECTION.NONE;
				}
			}
			// 隣接時はスキルを使わない
			if (decision.bootSkillHaveNothingToDoWithPlayerAdjoin == false && decision.distanceToPlayer == 1) {
				// Cancels with true rather than false, unlike the other cancellations here, so an
				// adjacent player is handled differently by CancelBootSkill.
				decision.CancelBootSkill (true);
				return DIRECTION.NONE;
			}
			
			if (decision.bootSkillCommand.StartsWith ("{")) {
				//----If Enemy have skill attack command json.----

				DIRECTION calcDirection = DirectionHelper.CalcHeadToward (position, PlayerData.position);
				// The facing is pointed at the player only while the skill scope is built and
				// searched, then restored. Evaluating a skill therefore never turns the enemy.
				DIRECTION oldDirection = direction;
				direction = calcDirection;
				JObject skillJson = JsonConvert.DeserializeObject<JObject> (decision.bootSkillCommand);
				// Skills pierce by default, and NotPIERCE turns that off. FIX_DIR_SATTACK replaces
				// the default 0xff mask with one converted from a 10-key direction string.
				skillJson["pierce"] = true;
				if (IsDriverParam("NotPIERCE")) {
					skillJson["pierce"] = false;
				}
				
				Special skill = SpecialUtil.CreateSpecialFromSkillJson (skillJson, map, SpecialScope.TargetType.BOTH, null, AttackType.SKILL);
				byte dirbit = 0xff;
				if (IsDriverParam ("FIX_DIR_SATTACK")) {
					Dictionary<string, string> dirs = GetDriverParam ("FIX_DIR_SATTACK");
					dirbit = DirectionHelper.Conv10KeyStringToBit (dirs ["FIX_DIR_SATTACK"]);
				}
				List<POINT> points = skill.Scope.FindTargets (position, calcDirection, dirbit);
				direction = oldDirection;
				
				if (skill.Scope.Scope == SpecialScope.ScopeType.NONE) {
					return calcDirection;
				} else {
					// Skills aimed at "ENEMY" or "pvp_player" need any point in scope. Other
					// skills need the player's own cell among the points. Find returns null when
					// it is missing, and zero points are also rejected.
					if (skillJson.GetOrDefault("target", string.Empty) == "ENEMY" || skillJson.GetOrDefault("target", string.Empty) == "pvp_player") {
						if (points.Count > 0) {
							return calcDirection;
						}
					} else {									
						POINT point = points.Find ((POINT d) => {
							return (d == PlayerData.position);
						});
						
						if (point != null && !point.IsZero) {
							// Under the "DF-3570" setting in "05_Pvp", a magic-circle skill
							// proceeds only if some cell in scope holds a split child, or a
							// non-STONES enemy of another party, since && binds tighter than ||.
							// Otherwise the skill is cancelled.
							if (Configure.GetBool ("DF-3570", false)
								&& DfangUtil.GetSceneName() == "05_Pvp" && skill.IsMagicCircle) {
								foreach(POINT checkP in points) {
									byte targetNo = map.mapArray [checkP.x, checkP.y].enemyNo;
									EnemyClass enemyClass = PVPEngine.enemyManager.enemyClasses[targetNo];
									// 分身が含まれているか、対象が混石のみではない場合、表示だけを行うことでMAGICCIRCLE成立時にターゲット詳細のスキル情報表示を可能にする。
									if (enemyClass.IsSplitAdoptedChild ()
										|| enemyClass.IsRaceType ("STONES") == false
										&& PVPEngine.characters.Get (targetNo).partyNo != PVPEngine.characters.Get (enemyNo).partyNo) {
										return calcDirection;
									}
								}
								decision.CancelBootSkill (false);
								return DIRECTION.NONE;
							}
							return calcDirection;
						}
					}
				}
				
				decision.CancelBootSkill (false);
				return DIRECTION.NONE;
				
			} else {
				//----If Enemy haven't skill attack command json, LEGACY.----

				if ( IsDriverParam("DRAGON") ) {
					// DRAGON and ARCHER fire whenever IsLineOfFireTarget, called with 5, true and
					// true, finds a direction. The skill is then made certain; otherwise it is
					// cancelled.
					DIRECTION dir = IsLineOfFireTarget(PlayerData, 5, true, true);
					if ( dir != DIRECTION.NONE ) {
						decision.bootSkillCommand = "DRAGON";
						decision.bootSkillRate = 100;
						return(dir);
					}
					decision.CancelBootSkill(false);
					return(DIRECTION.NONE);
				}
				if ( IsDriverParam("ARCHER") ) {
					DIRECTION dir = IsLineOfFireTarget(PlayerData, 5, true, true);
					if ( dir != DIRECTION.NONE ) {
						decision.bootSkillCommand = "ARCHER";
						decision.bootSkillRate = 100;
						return(dir);
					}
					decision.CancelBootSkill(false);
					return(DIRECTION.NONE);
				}
				if ( IsDriverParam("BOMB") ) {
					// At 0.3 or below the bomb is locked in and fires in the current facing.
					// Between 0.3 and 0.5 the enemy goes dormant, and above 0.5 it wakes up. For
					// example, 6/20 is 0.3 and bombs, 9/20 is 0.45 and sleeps, and 12/20 is 0.6
					// and wakes.
					float rate = (float)hitPoint / (float)maxHitPoint;
					if( rate <= 0.3f ) {
						decision.bootSkillCommand = "BOMB";
						decision.bootSkillRate = 100;
						decision.isLockBootSkill = true;
						return(direction);
					} else if( rate <= 0.5f ) {
						if( IsDormant == false ) {
							COMMAND.DATA dat = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47"); /* 変な音を聞いた */
							dat.targetNo = enemyNo;
							dat.FromDirection(position, direction);
							COMMAND.Helper.Add(dat);
							UpdateDormant(Calculation.ContinuousState);
						}
					} else {
						if( IsDormant == true ) {
							COMMAND.DATA dat = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47"); /* 変な音を聞いた */
							dat.targetNo = enemyNo;
							dat.FromDirection(position, direction);
							COMMAND.Helper.Add(dat);
							ClearDormant();
						}
					}
					decision.CancelBootSkill(false);
					return(DIRECTION.NONE);
				}
				// Theft is rolled only in "03_Game" with the player in direct-attack reach. Each
				// theft succeeds with 40% probability, and a failed roll cancels the skill for
				// this turn.
				DIRECTION dir2 = IsAttackPlayerDirection();
				if( DfangUtil.GetSceneName() == "03_Game" && dir2 != DIRECTION.NONE ) {
					if( IsDriverParam("STEALITEM") && haveItemNo == 0 && PlayerManager.Instance.IsHaveItem() ) {
						if( RogueDataManager.Random.Probability(40) ) {
							decision.bootSkillCommand = "STEALITEM";
							decision.bootSkillRate = 100;
							return(dir2);
						} else {
							decision.CancelBootSkill(false);
							return(DIRECTION.NONE);
						}
					} else if( decision.bootSkillCommand.Contains ("STEALGOLD") && IsSteal == false && PlayerManager.Instance.IsHaveGold() ) {
						if( haveItemNo == 0 && RogueDataManager.Random.Probability(40) ) {
							decision.SetOption("STEALGOLD");
							decision.bootSkillCommand = "STEALGOLD";
							decision.bootSkillRate = 100;
							return(dir2);
						} else {
							decision.CancelBootSkill(false);
							return(DIRECTION.NONE);
						}
					}
				}
				return(dir2);
			}
		}
		
		/// <summary>
		/// When the player is within min range, either keeps the skill with a fresh roll or cancels
		/// it and sets a keep-distance mode. Defaults are min 3 and rate 75; "d" and "p" from
		/// KEEP_DISTANCE_ANYTIME and then KEEP_DISTANCE override them, with the later one winning.
		/// </summary>
		private void CheckKeepDistance () {
			if ( IsContainsDriverParam("KEEP_DISTANCE") == false )
				return;
			
			int min = 3;
			int rate = 75;
			if (IsDriverParam ("KEEP_DISTANCE_ANYTIME")) {
				Dictionary<string, string> item = GetDriverParam ("KEEP_DISTANCE_ANYTIME");
				foreach (KeyValuePair<string, string> pair in item) {
					if (pair.Key == "d") {
						// An unparsable value becomes 0, because of int.TryParse. Only min is then
						// clamped, to 0..100.
						int.TryParse (pair.Value, out min);
					} else if (pair.Key == "p") {
						int.TryParse (pair.Value, out rate);
					}
				}
			}
			if ( IsDriverParam ("KEEP_DISTANCE") ) {
				Dictionary<string, string> item = GetDriverParam ("KEEP_DISTANCE");
				foreach (KeyValuePair<string,string> pair in item) {
					if ( pair.Key == "d" ) {
						int.TryParse (pair.Value, out min);
					} else if ( pair.Key == "p" ) {
						int.TryParse (pair.Value, out rate);
					}
				}
			}
			if ( min < 0 ) {
				min = 0;
			} else if ( min > 100 ) {
				min = 100;
			}
			int reverseRate = 100 - rate;
			if ( min < decision.rangeToPlayer )
				return;
			
			
			if( decision.bootSkillCommand != String.Empty ) {
				if( decision.bootSkillCommand == "ARCHER" ) {
					// ARCHER rolls AttackAdditionalTacticalPoint instead of its own skill rate. A
					// successful roll makes the skill certain and skips the keep-distance mode.
					if( RogueDataManager.Random.Probability ( excelEnemyData.AttackAdditionalTacticalPoint ) ) {
						decision.bootSkillRate = 100;
						return;
					}
				} else if( RogueDataManager.Random.Probability ( decision.bootSkillRate ) ) {
					decision.bootSkillRate = 100;
					return;
				}
			}
			decision.CancelBootSkill ( true );
			isTurnCompletedAttackCheckFlag = true;
			// With KEEP_DISTANCE_ANYTIME and an adjacent player, rate% gives mode 2 and drops the
			// attack. Otherwise the current values are kept, and mode 1 is never chosen.
			if ( IsDriverParam ("KEEP_DISTANCE_ANYTIME") && decision.distanceToPlayer == 1 ) {
				if ( RogueDataManager.Random.Probability (rate) ) {
					decision.isKeepDistanceMode = 2;
					decision.isAttack = false;
				}
				return;
			}
			
			// With rate 75, reverseRate is 25, so mode 1 has a 25% chance and mode 2 a 75% chance.
			// isAttack is left unchanged on this path.
			if ( RogueDataManager.Random.Probability ( reverseRate ) ) {
				decision.isKeepDistanceMode = 1;
			} else {
				decision.isKeepDistanceMode = 2;
			}
		}		
	}
}
