/*
 * Decides and carries out an enemy's movement for each turn, and resolves the player's melee
 * attack on it. IsExecuteMove refreshes the decision data and the enemy's view of the player, then
 * stores a mode chosen by CalcActionMode in actionMode. TurnMove later reads that stored mode,
 * picks a target tile when none is set, and moves toward it, writing the result into
 * saveNewPosition and saveNewDirection. WasAttacked rolls the hit, combines per-fang amplifiers
 * into the four DamageInfo entries, subtracts the total from hitPoint, and queues attack commands
 * and sound effects. CheckSkillOnDie fires a configured skill when an enemy dies.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RogueLib.ENEMY;
using RogueLib.Algorithm.AStar;
using RogueLib.Algorithm.JumpPointSearch;
using RogueLib.COMMAND;
using RogueLib.MAP_NODE;
using RogueLib.PLAYER;
using MoonSharp.Interpreter;
using Object = UnityEngine.Object;

//=============================================
namespace RogueLib
{
	//-------------------------------------------------
	public partial class EnemyClass : ENEMY.DATA
	{
		//-------------------------------------------------
		// 敵が死んだ時に持っている敵が使う「死んだ時に使う技」
		public void CheckSkillOnDie(EnemyClass target)
		{
			// Every condition must hold: the SKILL_ON_DIE driver flag, neither silence state, and
			// a successful random roll against the enchant rate; otherwise nothing happens.
			if (target.IsDriverParam("SKILL_ON_DIE") && !target.IsSilence && !target.IsSilence2 && RogueDataManager.Random.Probability(target.ExcelData.EnchantAttackStatusRate))
			{
				target.EnchantInvoke();
				// The message is optional: an empty EnchantAttackName skips the message, but the
				// skill is still used.
				if (target.ExcelData.EnchantAttackName != string.Empty)
				{
					// The configured name is used as a format string, so any {0} placeholder
					// receives this enemy's name.
					string str = string.Format(target.ExcelData.EnchantAttackName, target.Name);
					// The message is wrapped in a queued command step, so it is shown in sequence
					// with the other queued commands.
					COMMAND.Helper.Do(() => { GameManager.instance.AddMessage(str); return 0f; });
				}
				// The death skill is used with no extra argument and no enchant type.
				target.UseSkill(target.ExcelData.EnchantAttackCommand, null, EnchantType.NONE);
			}
		}

		//-------------------------------------------------
		public bool IsExecuteMove()
		{
			// An enemy with no turns left on its counter does not act, and false tells the caller
			// that no move decision was made.
			if (turnCounter < 1)
				return false;

			// 注目情報を集める（移動先の判定に使われます）
			decision.GatherInformation(this, PlayerData);

			// 注目ロジック的に判定してもいいのだが
			if (decision.isTargetViewFlag == false)
				IsViewPlayer = false;
			else if (decision.isSameRoomFlag)
				IsViewPlayer = true;
			else if (IsViewPlayerFront(2))
				IsViewPlayer = true;
			else if (IsViewPlayer)
			{
				// Once seen, the player stays seen only while still inside the visibility area
				// given by the enemy's current position and facing; if no branch applies,
				// IsViewPlayer keeps its previous false value.
				if (!DirectionHelper.CheckVisibilityArea(position, direction, PlayerData.position))
					IsViewPlayer = false;
			}

			// The mode is kept in actionMode for TurnMove; CalcActionMode also reads the previous
			// actionMode for the SPECIAL case, so it must run after the decision data above is
			// gathered.
			actionMode = CalcActionMode();

			// The script hook runs after the mode is chosen and receives this enemy and the
			// player.
			ExecuteScript("OverrideMoveAction", this, PlayerData);

			return true;
		}

		// 次にどういう移動を行うか判定
		ACTION_MODE CalcActionMode()
		{
			// Checks run in priority order and the first match wins: immobility, sleep, bomb
			// dormancy, hiding, binding states, fixed-direction moves, hallucination, confusion,
			// escape, keep-distance and gold seeking, invisibility, random moves, and finally
			// anger or active pursuit.
			MapManager mapMgr = MapManager.Instance;

			// 「動かない」
			if (IsDriverParam("NotMOVE"))
				return ACTION_MODE.WAIT;

			// 「寝てる」
			if (DoNotSleep == false)
				return ACTION_MODE.SLEEP;

			// 「爆弾」
			if (IsDriverParam("BOMB"))
			{
				// Bomb enemies go dormant at half HP or below; for example 40 of 80 gives 0.5 and
				// triggers it, while 41 of 80 does not.
				float rate = (float)hitPoint / (float)maxHitPoint;

				if (rate <= 0.5f)
				{
					// 「じっとしてる」
					if (IsDormant == false)
					{
						// 状態変更通知：メッセージにする
						COMMAND.DATA data = new COMMAND.DATA(ACTION.NOTIFICATION, "E47");
						// The notification is addressed to this enemy and placed at its position
						// and facing before being queued.
						data.targetNo = enemyNo;
						data.FromDirection(position, direction);
						COMMAND.Helper.Add(data);

						// The IsDormant check above means dormancy and its notification happen
						// once, not on every turn while HP stays low.
						UpdateDormant(Calculation.ContinuousState);
					}
				}
				else
				{
					// 解除のチェックは？
					if (IsDormant)
					{
						// 状態解除通知
						COMMAND.DATA data = new COMMAND.DATA(ACTION.NOTIFICATION, "E47");
						data.targetNo = enemyNo;
						data.FromDirection(position, direction);
						COMMAND.Helper.Add(data);

						// Recovering above half HP clears dormancy and sends the same notification
						// key as entering it.
						ClearDormant();
					}
				}
			}

			// －－移動不能－－
			if (IsDormant)
				return ACTION_MODE.SLEEP;

			// A TRAPGOLD enemy stays hidden until it has been revealed.
			if (IsDriverParam("TRAPGOLD"))
			{
				if (IsRevelation == false)
					return ACTION_MODE.HIDE;
			}

			// Any binding, stun or paralysis state keeps the enemy in place this turn.
			if (IsBind || IsBind2 || IsStun || IsParalysis)
				return ACTION_MODE.WAIT;
			//---------------------------------------------------
			if (IsDriverParam("FIX_DIR_MOVE"))
				return ACTION_MODE.ACTIVEMOVE;
			//---------------------------------------------------
			// プレイヤー位置不明なら
			if (IsHallucinatory)
			{
				// While hallucinating, an invisible player counts as unknown: only MOVEAROUND or
				// MOVEPLAYER enemies keep pursuing, and the rest wander.
				if (PlayerData.IsInvisible)
				{
					if (IsDriverParam("MOVEAROUND") || IsDriverParam("MOVEPLAYER"))
					{
						// A target on the player's tile is dropped so that TurnMove picks a fresh
						// target suited to the new mode; the same pattern recurs below.
						if (targetPosition.Equals(PlayerData.position))
							targetPosition.Clear();
						return ACTION_MODE.ACTIVE;
					}

					targetPosition.Clear();
					return ACTION_MODE.RANDOM;
				}

				if (targetPosition.Equals(PlayerData.position))
					targetPosition.Clear();
				// A hallucinating enemy that can still locate the player flees from it.
				return ACTION_MODE.ESCAPE;
			}

			// 混乱状態なら
			if (IsConfuse)
			{
				targetPosition.Clear();
				// Confusion uses RANDOM8, which TurnMove handles with SetTargetToRandom alone,
				// skipping SetTargetToRandom5.
				return ACTION_MODE.RANDOM8;
			}

			// 危険察知発動の判定（どっかで注目情報はとれているという前提＆目標に向かう移動パターンは発動しない）
			if (IsDangerEscape == false)
			{
				if (IsDriverParam("DANGER_ESCAPE"))
				{
					UnityEngine.Debug.Log("DANGER_ESCAPE");
					Dictionary<string, string> param = GetDriverParam("DANGER_ESCAPE");
					if (param["req"] == "hp" && param["type"] == "lessthan")
					{
						// パラメータから割合を取得する
						int rate = 0;
						// A non-numeric rate leaves rate at 0, and the threshold then becomes
						// CalcPercent(maxHitPoint, 0).
						int.TryParse(param["rate"], out rate);

						// この敵のHPの割合を取得する
						int ok = Calculation.CalcPercent(maxHitPoint, rate);

						// This block only runs while IsDangerEscape is false and never clears it,
						// so once set the escape stays on in later turns.
						if (hitPoint <= ok)
							IsDangerEscape = true;
					}
				}
			}

			// プレイヤー位置が判っていれば
			if (IsEscapePlayer || IsDangerEscape)
			{
				// A danger escape always discards the previous target so that a fresh escape
				// target is chosen.
				if (IsDangerEscape)
					targetPosition.Clear();

				// Fleeing enemies escape directly when they share a room with the player and see
				// it; otherwise they head for an exit or into a room, flee when adjacent, and
				// wander in any other case.
				if (decision.isSameRoomFlag && decision.isTargetViewFlag)
				{
					if (targetPosition.Equals(PlayerData.position))
						targetPosition.Clear();
					return ACTION_MODE.ESCAPE;
				}

				// The SetTarget methods set targetPosition as a side effect and return whether one
				// was found, so ACTIVE is returned here only when a destination exists.
				if (IsDoorExitPosition() && SetTargetToExitPathway())
					return ACTION_MODE.ACTIVE;

				if (IsDoorEnterPosition() && SetTargetToInRoom())
					return ACTION_MODE.ACTIVE;

				if (decision.distanceToPlayer == 1)
				{
					if (targetPosition.Equals(PlayerData.position))
						targetPosition.Clear();
					return ACTION_MODE.ESCAPE;
				}

				return ACTION_MODE.RANDOM;
			}
			//---------------------------------------------------
			if (decision.isKeepDistanceMode == 2)
			{
				// Keep-distance mode 2 means leaving; the current target is reset only when the
				// enemy stands on a tile with a nonzero room number.
				if (MapManager.Instance.mapArray[position.x, position.y].roomNo != 0)
					targetPosition.Clear();
				return ACTION_MODE.LEAVE;
			}
			else if (decision.isKeepDistanceMode == 0 && IsDriverParam("MOVEGOLD"))
			{
				// A MOVEGOLD enemy standing on gold targets its own tile and hides there.
				if (mapMgr.IsItemGold(position.x, position.y))
				{
					targetPosition.Set(position);
					return ACTION_MODE.HIDE;
				}

				// 盗んだら逃げる
				if (IsSteal)
				{
					if (targetPosition.Equals(PlayerData.position))
						targetPosition.Clear();
					return ACTION_MODE.ESCAPE;
				}

				// 持ちもののの取られた「目標位置を自分のゴールドがあった場所のままにしておきたい」
				if (mapMgr.IsCheckCleanGold(targetPosition))
					return ACTION_MODE.ACTIVE;

				// 直近のゴールドを探した目標位置にする
				POINT resultPoint = FindTargetNearFloorGoldPoint();
				// A zero point from FindTargetNearFloorGoldPoint means no gold was found.
				if (resultPoint.IsZero == false)
				{
					targetPosition.Set(resultPoint);
					return ACTION_MODE.ACTIVE;
				}

				//----------------------------------
				// 「何かあった時に見に行くためにそこに立つ」としたいのだが
				// 意味なく徘徊するスクリプトを用意してそちらに移動させる形にしておこう
				if (actionMode != ACTION_MODE.SPECIAL)
				{
					// On first entering SPECIAL a new target is chosen: the player if visible in
					// the same room, an exit pathway from a door or outside a room, otherwise a
					// door. Once already in SPECIAL, the target is kept unless the player is
					// visible or the target sits on the player's tile.
					targetPosition.Clear();
					if (decision.isSameRoomFlag && decision.isTargetViewFlag)
					{
						SetTargetToPlayer();
					}
					else if (IsDoorExitPosition() || mapMgr.IsInRoom(position) == 0)
					{
						SetTargetToExitPathway();
					}
					else
					{
						SetTargetToDoor();
					}
				}
				else if (decision.isSameRoomFlag && decision.isTargetViewFlag)
				{
					SetTargetToPlayer();
				}
				else if (targetPosition.Equals(PlayerData.position))
				{
					targetPosition.Clear();
					if (decision.isSameRoomFlag && decision.isTargetViewFlag)
					{
						SetTargetToPlayer();
					}
					else if (IsDoorExitPosition() || mapMgr.IsInRoom(position) == 0)
					{
						SetTargetToExitPathway();
					}
					else
					{
						SetTargetToDoor();
					}
				}
				// SPECIAL is returned even when no target could be set, and TurnMove then retries
				// target selection.
				return ACTION_MODE.SPECIAL;
			}
			//---------------------------------------------------
			// プレイヤー位置が判らない && プレイヤーが透明
			if (PlayerData.IsInvisible)
			{
				// 透明でもプレイヤーに移動するなら 透明で得た座標情報に従う
				if (IsDriverParam("MOVEAROUND") || IsDriverParam("MOVEPLAYER"))
				{
					if (targetPosition.Equals(PlayerData.position))
						targetPosition.Clear();
					return ACTION_MODE.ACTIVE;
				}

				// 素直にランダム移動しましょう
				targetPosition.Clear();
				// Enemies that do not track an invisible player drop their target and wander.
				return ACTION_MODE.RANDOM;
			}

			// プレイヤー位置が判っていれば
			if (decision.isKeepDistanceMode == 0)
			{
				// ランダム行動把握
				if (IsDriverParam("MOVERANDOM") || (IsDriverParam("MOVERANDOM50") && RogueDataManager.Random.Probability(25)))
				{
					// MOVERANDOM always wanders; MOVERANDOM50 wanders only on a successful
					// probability roll.
					targetPosition.Clear();
					return ACTION_MODE.RANDOM;
				}
				else if (IsDriverParam("MOVERANDOM50") && RogueDataManager.Random.Probability(25))
				{
					targetPosition.Clear();
					return ACTION_MODE.RANDOM;
				}
			}

			// この時点でどの行動も無理だったので、はち合わせる
			if (IsSameRoomTarget(PlayerData))
			{
				// With no other mode applying, an enemy in the player's room or currently seeing
				// it becomes ANGER; otherwise it is ACTIVE.
				return ACTION_MODE.ANGER;//激怒（部屋の中で攻撃
			}

			if (IsViewPlayer)
			{
				return ACTION_MODE.ANGER;
			}

			return ACTION_MODE.ACTIVE;
		}

		//-------------------------------------------------
		public bool TurnMove()
		{
			// Nothing moves once the player is dead; true still reports the turn as handled.
			if (PlayerData.IsDead)
				return true;

			// 次の座標が設定されていない || 今の位置と次の位置が一緒
			if (targetPosition.IsZero || targetPosition.Equals(position))
			{
				// A new target is chosen only when there is none or the enemy already stands on
				// it; otherwise the existing target is kept across turns.
				switch (actionMode)
				{
					case ACTION_MODE.WAIT: break;
					case ACTION_MODE.ACTIVE:
						{
							if (IsDriverParam("MOVEAROUND"))
							{
								// These fallback chains rely on each SetTarget method returning
								// false when it finds nothing, so the next option is tried in
								// order.
								if (!SetTargetToExitPathway() && !SetTargetToDoor())
									SetTargetToInRoom();
							}
							else if (IsDriverParam("MOVEPLAYER"))
							{
								if (!SetTargetToPlayer())
									SetTargetToInRoom();
							}
							else if (IsDriverParam("MOVEROOM"))
							{
								SetTargetToInRoom();
							}
							else
							{
								if (!SetTargetToExitPathway())
									SetTargetToInRoom();
							}
						}
						break;
					case ACTION_MODE.ANGER: SetTargetToPlayer(); break;
					case ACTION_MODE.ATTACK: SetTargetToPlayer(); break;
					case ACTION_MODE.ESCAPE:
						{
							// Escape tries an exit pathway, then SetTargetToFeel, then moving away
							// from the player, then SetTargetToRandom5, and finally
							// SetTargetToRandom.
							if (!SetTargetToExitPathway() &&
								!SetTargetToFeel() &&
								!SetTargetToLeavePlayer() &&
								!SetTargetToRandom5())
							{
								SetTargetToRandom();
							}
						}
						break;
					case ACTION_MODE.LEAVE:
						{
							// LEAVE uses the escape chain without SetTargetToFeel.
							if (!SetTargetToExitPathway() &&
								!SetTargetToLeavePlayer() &&
								!SetTargetToRandom5())
							{
								SetTargetToRandom();
							}
						}
						break;
					case ACTION_MODE.RANDOM:
						{
							if (!SetTargetToRandom5())
								SetTargetToRandom();
						}
						break;
					case ACTION_MODE.RANDOM8:
						{
							SetTargetToRandom();
						}
						break;
					case ACTION_MODE.SPECIAL:
						{
							// 何かしたいふりをする：GOLDが無くなった時にハンターが出入り口を守ろうとつぶやく動きをする
							if (!SetTargetToExitPathway())
							{
								if (decision.isSameRoomFlag && decision.isTargetViewFlag)
								{
									SetTargetToPlayer();
								}
								else if (!SetTargetToDoor())
								{
									SetTargetToInRoom();
								}
							}
						}
						break;
					case ACTION_MODE.HIDE: break;
					case ACTION_MODE.SLEEP: break;
					case ACTION_MODE.ACTIVEMOVE: SetTargetToStraight(); break;
				}
			}
			// 敵の激怒行動（ただちにプレイヤーへの移動がセットされる）
			else if (actionMode == ACTION_MODE.ANGER)
			{
				// An angry enemy retargets the player every turn, even when it already has a
				// target.
				SetTargetToPlayer();

				// 激怒によって経路変更されるので挙動修正を目指す
				if (DfangUtil.GetSceneName() == "03_Game")
				{
					// Clearing routePath makes the route follow the new target; in the 03_Game
					// scene this happens only on an enemy-kill turn, and in other scenes always.
					if (EnemyManager.Instance.IsKillEnemyTurn)
						this.routePath = null;
				}
				else
				{
					this.routePath = null;
				}
			}

			//-------------------------------
			// 移動はしない行動
			if (actionMode == ACTION_MODE.SLEEP || actionMode == ACTION_MODE.WAIT)
			{
				// Non-moving modes still fill saveNewPosition and saveNewDirection, which hold the
				// move result, with the current position and facing.
				saveNewPosition.Set(position);
				saveNewDirection = direction;
				return true;
			}
			else if (actionMode == ACTION_MODE.HIDE)
			{
				saveNewPosition.Set(position);
				// Hiding enemies are set to face south.
				saveNewDirection = DIRECTION.SOUTH;
				return true;
			}

			//----------------------------------
			if (MoveToTarget() == false)
			{
				// If moving toward the target fails, an angry enemy falls back to
				// MoveToTargetForPlayerDistance.
				if (actionMode == ACTION_MODE.ANGER)
					MoveToTargetForPlayerDistance();
			}

			//----------------------------------
			// 移動した結果プレイヤーを目視可（部屋）座標にいるのならそちらを向く
			if (IsDriverParam("NotDIRECTION") == false && IsDriverParam("NotLOOKPLAYER") == false)
			{
				// This applies only outside a room (inRoomNo 0), after a real change of tile, with
				// unchanged facing; if the player is then orthogonally adjacent to the new tile,
				// the enemy turns toward it. For example, new tile (5,5) and player at (5,6) turn
				// it toward the player.
				if (inRoomNo == 0 && position.Equals(saveNewPosition) == false && direction == saveNewDirection)
				{
					if (PlayerData.position.Equals(saveNewPosition.x - 1, saveNewPosition.y) ||
						PlayerData.position.Equals(saveNewPosition.x + 1, saveNewPosition.y) ||
						PlayerData.position.Equals(saveNewPosition.x, saveNewPosition.y - 1) ||
						PlayerData.position.Equals(saveNewPosition.x, saveNewPosition.y + 1))
					{
						saveNewDirection = DirectionHelper.CalcHeadToward(saveNewPosition, PlayerData.position);
					}
				}
			}

			return true;
		}

		//-------------------------------------------------
		/// <summary>
		/// 攻撃され始めた時の戦闘処理
		/// </summary>
		public bool WasAttacked(bool isDirectAttack)
		{
			// ターン開始前に行われていたかどうかをチェック
			bool isBeforeXXX = IsBeforeWasAttacked();

			// The flag is set before any early return, so even an attack blocked by invincibility
			// or by the turn-start check records that the player attacked.
			IsAttackedPlayer = true;

			// The sleep-paralysis check runs before IsBeforeWasAttackedSleep and before
			// IsSleepParalysis is read below.
			IsBeforeWasAttackedSleepParalysis();
			bool isBeforeSleep = IsBeforeWasAttackedSleep();

			if (DoNotSleep && !IsSleepParalysis)
				isTurnAttackedFromPlayerFlag = true;

			// ダイレクトアタック時は、プレイヤーはエネミーを攻撃するときは、
			// プレイヤー→エネミーの方向が敵の向き
			// 眠ってる・睡眠麻痺してる時はこの挙動を行わない
			if (!IsDriverParam("NotDIRECTION") &&
				!IsSleep &&
				!IsDeepSleep &&
				!IsDormant &&
				!IsParalysis &&
				!IsStun &&
				!IsPetrification &&
				!IsSleepParalysis)
			{
				// The facing goes to saveNewDirection, the pending direction, not to direction
				// itself.
				saveNewDirection = DirectionHelper.CalcHeadToward(position, PlayerData.position);
			}

			// ターン開始時に起きていた場合は抜ける
			if (isBeforeXXX)
				return false;

			// 無敵「相手に無敵で攻撃の効果が発生しなかった」
			int percent = 100;

			// An invincible enemy takes no damage: a miss sound and a protected effect are shown,
			// and false is returned.
			if (IsInvincible)
			{
				Helper.AddSE("playerAttackMiss");

				string msg = StringManager.Format("P170", Name);
				SpecialUtil.ShowEffect(position, null, "protected", -1, msg);
				return false;
			}

			// A blind player's hit chance drops to CalcPercent(100, 20).
			if (PlayerData.IsBlind) percent = Calculation.CalcPercent(percent, 20);

			// 命中フラグ算出
			if (RogueDataManager.Random.Probability(percent) || PlayerData.nextAttackMustHit)
			{
				// nextAttackMustHit forces a hit whatever the roll, and the hit consumes it.
				PlayerData.nextAttackMustHit = false;

				int damageMulti = 1;
				bool isCriticalFlag = false;

				// プレイヤー攻撃側判定
				if (DfangUtil.GetSceneName() == "03_Game")
				{
					// Only in the 03_Game scene does the critical roll come from the player
					// manager, and the Game.CriticalFlag setting makes every hit there critical;
					// elsewhere no critical occurs.
					isCriticalFlag = PlayerManager.Instance.IfAttackCriticalHit(ref damageMulti, excelId);
					if (Configure.GetBool("Game.CriticalFlag", false))
						isCriticalFlag = true;
				}

				// ダメージ量を求める
				DamageInfo[] damageInfo = CalculationBattle.CalcDamagesToEnemy(this, isCriticalFlag);

				// この攻撃で発揮された補正
				float[] amplifiers = { 1.0f, 1.0f, 1.0f, 1.0f };

				// Entry 0 is the base hit and entries 1 to 3 map to equipped fang slots 0 to 2;
				// the final value of entry 0 becomes amplifiers[0] times this saved amplifier.
				float save1st = damageInfo[0].Amplifier;

				if (isDirectAttack)
				{
					// focus 吐息等で1/8ダメージを発生させた後にforcus計算が差し込まれるのは不味い
					int saveSleepCount = sleepRateCount;
					// While the corrections are computed, a target that was asleep gets
					// sleepRateCount 1, and the saved count is restored afterward.
					if (isBeforeSleep)
						sleepRateCount = 1;

					if (DfangUtil.GetSceneName() == "03_Game")
					{
						// 「敵キャラに対して正面から攻撃を当てた時の補正」
						int save = PlayerManager.Instance.FangDirectAttackCorrection(100, this, isBeforeSleep);

						// 「敵キャラに攻撃を当てた時の補正」
						for (int fangNo = 0; fangNo < 4; fangNo++)
						{
							// The direct-attack correction is a percentage; for example 150
							// multiplies each amplifier by 1.5.
							damageInfo[fangNo].Amplifier *= (float)save / 100.0f;

							//-----------
							if (fangNo == 0) continue;

							int fangAmpNo = fangNo - 1;

							// Each on_attack passive of a fang adds its amplifier in full to that
							// fang's entry and one third of it to the base; for example +0.3 on
							// fang entry 1 adds 0.1 to amplifiers[0].
							List<PlayerManager.SpecialFangPair> pairs = PlayerManager.Instance.CollectPassiveSkills("on_attack", fangAmpNo);
							foreach (PlayerManager.SpecialFangPair pair in pairs)
							{
								AmplifyDamageInfo amp = pair.Special.AmplifyDamage(this);
								if (amp.ShowFlash)
									PlayerManager.Instance.SoulInvoke(pair.Fang.Name, pair.Fang.PSkill.Name, null);
								amplifiers[fangNo] += amp.Amplifier;
								amplifiers[0] += amp.Amplifier / 3.0f;

								if (amp.Amplifier > 0.0f)
								{
									damageInfo[fangNo].IsAmplifiedByAttribute = true;
									damageInfo[0].IsAmplifiedByAttribute = true;
								}
							}

							var fang = PlayerManager.Instance.playerClass.equippedFangs[fangAmpNo].fang;

							if (fang != null && !string.IsNullOrEmpty(fang.Amplify))
							{
								// A fang's own attribute amplify is added the same way, in full to
								// its entry and one third to the base.
								var amplify = AmplifyUtil.GetAmplify(fang, AttackType.ATTACK);
								if (amplify > 0.0f)
								{
									amplifiers[fangNo] += amplify;
									amplifiers[0] += amplify / 3;
									damageInfo[fangNo].IsAmplifiedByAttribute = true;
									damageInfo[0].IsAmplifiedByAttribute = true;
								}
							}

							// Fang entries multiply in their accumulated amplifier here, while the
							// base entry waits for the final step after the loop.
							damageInfo[fangNo].Amplifier *= amplifiers[fangNo];
						}

						if (isCriticalFlag)
						{
							List<PlayerManager.SpecialFangPair> pairs = PlayerManager.Instance.CollectPassiveSkills("on_critical", -1);
							foreach (PlayerManager.SpecialFangPair pair in pairs)
							{
								JToken amp = pair.Special.OnEvent(null);
								if (amp != null)
								{
									// on_critical handlers return a percentage; 150 becomes +0.5,
									// added to the base accumulator and directly to each fang
									// entry's amplifier.
									amplifiers[0] += ((float)amp - 100.0f) / 100.0f;
									damageInfo[0].IsAmplifiedByAttribute = true;

									for (int fangNo = 0; fangNo < PlayerManager.Instance.playerClass.equippedFangs.Length; fangNo++)
									{
										damageInfo[fangNo + 1].Amplifier += ((float)amp - 100.0f) / 100.0f;
										damageInfo[fangNo + 1].IsAmplifiedByAttribute = true;
									}
								}
							}
						}
					}
					sleepRateCount = saveSleepCount;
				}

				damageInfo[0].Amplifier = amplifiers[0] * save1st;

				// Total damage is the sum of Num over all four entries.
				int finalTotalDamage = (damageInfo[0].Num + damageInfo[1].Num + damageInfo[2].Num + damageInfo[3].Num);

				int before = hitPoint;

				AddHitPoint(-finalTotalDamage);

				// オーバーキル計算
				if (DfangUtil.GetSceneName() != "03_Game")
				{
					int overkill = Math.Abs(before - finalTotalDamage);
					if (overkill > 0)
						UnityEngine.Debug.Log("overkill:" + overkill);
				}

				// 暴走しているフォースを数える
				int burstCount = 0;
				// Bursted fangs are counted only for the burstCount value in the attack command's
				// data.
				if (DfangUtil.GetSceneName() == "03_Game")
				{
					FANG[] equippedFangs = PlayerManager.Instance.playerClass.equippedFangs;
					foreach (FANG fang in equippedFangs)
					{
						if (fang != null && fang.bursted)
							burstCount++;
					}
				}

				// メッセージ内に置かれる数値
				int attackValue = finalTotalDamage;

				if (IsDead)
				{
					// On a kill, overkillCount grows by Math.Abs(before - total) * 5 / maxHitPoint
					// with integer division; for example before 20, total 60 and max 100 give 40 *
					// 5 / 100 = 2.
					int overkill = Math.Abs(before - finalTotalDamage) * 5 / maxHitPoint;
					if (overkill > 0 && DfangUtil.GetSceneName() == "03_Game")
					{
						PlayerManager.Instance.playerClass.overkillCount += overkill;
					}
				}

				//----------------------
				// ダメージの数値表示の前に「悲鳴」
				if (isCriticalFlag && attackValue > 0)
				{
					// The scream command is queued before the attack command, so it plays before
					// the damage number.
					COMMAND.DATA screamData = new COMMAND.DATA("P33");
					screamData.targetNo = enemyNo;
					screamData.FromDirection(PlayerData.position,
						DirectionHelper.InvertDirection(PlayerData.direction));
					COMMAND.Helper.Add(screamData);
				}

				//----------------------
				if (isCriticalFlag)
				{
					Helper.AddSE("criticalHit");
					List<PlayerManager.SpecialFangPair> pairs = PlayerManager.Instance.CollectPassiveSkills("on_critical", -1);
					bool isFirstEffect = false;

					foreach (PlayerManager.SpecialFangPair pair in pairs)
					{
						JToken amp = pair.Special.OnEvent(null);
						if (amp != null)
						{
							if (!isFirstEffect)
							{
								// The first responding on_critical handler queues a 0.3 delay step
								// before any soul effect is shown.
								Helper.Do(() => { return 0.3f; });

								isFirstEffect = true;
							}
							PlayerManager.Instance.SoulInvoke(pair.Fang.Name, pair.PSkill.Name, null);
						}
					}
				}
				else if (PlayerData.attack > 0)
				{
					// SEを鳴らす
					Helper.AddSE("playerAttackWeapon");
				}
				else
				{
					// SEを鳴らす
					Helper.AddSE("playerAttackPhysics");
				}

				//----------------------
				POINT effectPos = PlayerData.position + PlayerData.direction;

				// 攻撃実行
				COMMAND.DATA data = new COMMAND.DATA(ACTION.ATTACK, "P01");
				// paramYml fills message placeholders 0 to 2 with the player name, enemy name and
				// damage, and dataYml carries HP values, the burst count and the effect position,
				// both built as JSON by string concatenation.
				data.paramYml =
					"{" +
						"\"0\":\"" + PlayerData.Name + "\"," +
						"\"1\":\"" + Name + "\"," +
						"\"2\":\"" + attackValue + "\"" +
					"}";
				data.dataYml =
					"{" +
						"\"playerHitPoint\":" + PlayerData.hitPoint + "," +
						"\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + "," +
						"\"enemyHitPoint\":" + hitPoint + "," +
						"\"burstCount\":" + burstCount + "," +
						"\"ATKPOSX\":" + effectPos.x + "," +
						"\"ATKPOSY\":" + effectPos.y +
					"}";
				// The damage entries travel with the command in obj.
				data.obj = damageInfo;
				data.targetNo = enemyNo;
				data.FromDirection(PlayerData.position,
					DirectionHelper.InvertDirection(PlayerData.direction));
				COMMAND.Helper.Add(data);

				// 攻撃したので、技クールタイムを進める
				if (DfangUtil.GetSceneName() == "03_Game" && !PlayerManager.Instance.playerClass.IsInvisible && !PlayerManager.Instance.playerClass.IsInvincible)
				{
					// Each of the first three slots whose fang has a skill loses one cooldown,
					// never going below zero, and only while the player is neither invisible nor
					// invincible.
					for (int i = 0; i < 3; i++)
					{
						FANG fang = PlayerManager.Instance.playerClass.equippedFangs[i];
						if (fang == null || fang.fang == null || fang.fang.Skill == null)
							continue;

						if (fang.skillCooldown > 0)
							fang.skillCooldown--;
					}
				}

				//----------------------
				// 被ダメージ後の処理
				AfterDamaged(true, true);

				// True means a hit landed and AfterDamaged has already run.
				return true;
			}

			// サウンド
			Helper.AddSE("playerAttackMiss");

			// info だけ送る
			COMMAND.DATA missData = new COMMAND.DATA(
				ACTION.ATTACK,
				"P02",
				"{\"0\":\"" + PlayerData.Name + "\"}",
				string.Empty
			);
			// A miss queues an attack command with message key P02 and damage 0, then returns
			// false.
			missData.dataYml =
				"{" +
					"\"playerHitPoint\":" + PlayerData.hitPoint + "," +
					"\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + "," +
					"\"enemyHitPoint\":" + hitPoint + "," +
					"\"damage\":" + 0 +
				"}";
			missData.targetNo = enemyNo;
			missData.FromDirection(PlayerData.position,
				DirectionHelper.InvertDirection(PlayerData.direction));
			COMMAND.Helper.Add(missData);

			return false;
		}
	} // class
} // namespace
