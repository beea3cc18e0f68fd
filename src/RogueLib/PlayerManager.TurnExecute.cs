/*
 * Runs one turn of the player's actions: the melee attack on the tile in front, the enchant effect
 * on an enemy that was hit, the move, HP drain or regeneration, the countdown of status effects,
 * and checks of the tile the player lands on. Each step reads state that an earlier phase stored
 * in playerClass (saveNewPosition, saveNewDirection, saveAttackPosition) and the flags isMoveFlag
 * and isSkipFlag. Steps queue their animations, sounds and messages through Helper instead of
 * playing them at once. calcKillBonus turns a kill's burst amount into a chain-scaled value, and
 * AddBurstPoint spreads that value over the fang slots. ResetCombo closes out the per-turn kill
 * and brave state at the end of a move turn.
 */
using System;
using System.Linq;
using UnityEngine;
using RogueLib.COMMAND;
using AnimationOrTween;
using RenriRia.CS;
using MiniJSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Master;
using RogueLib.MAP;
using RogueLib.ELEMENT;
using RogueLib.PLAYER;

using CollectSkillsResult = RogueLib.PlayerManager.CollectSkillsResult;
using SpecialFangPair = RogueLib.PlayerManager.SpecialFangPair;
using DATA = RogueLib.COMMAND.DATA;

namespace RogueLib
{
	public partial class PlayerManager
	{
		/// <summary>
		/// Resolves the attack stored for this turn against saveAttackPosition. Any pending facing
		/// change is committed first, and an S04 system command is queued so the view turns along
		/// with the state.
		/// </summary>
		public void turnExecuteAttack()
		{
			StopDashMode ();
			if (playerClass.direction != playerClass.saveNewDirection) {
				playerClass.direction = playerClass.saveNewDirection;
				Helper.Add(new DATA(ACTION.SYSTEM, "S04") { direction = playerClass.direction });
			}
			// enemyNo 0 means no enemy. It is forced to 0 when directAttackBit on the player's own
			// tile lacks the bit for the facing direction, so an enemy standing there is handled
			// as a miss.
			int enemyNo = MapManager.Instance.mapArray [playerClass.saveAttackPosition.x, playerClass.saveAttackPosition.y].enemyNo;
			if (enemyNo > 0 && (MapManager.Instance.mapArray [playerClass.position.x, playerClass.position.y].directAttackBit & (byte)playerClass.direction) == 0) {
				enemyNo = 0;
			}
			if (enemyNo > 0) {
				playerClass.lastTargetEnemyNo = enemyNo;
				EnemyClass enemyClass = EnemyManager.Instance.enemyClasses [enemyNo];
				enemyClass.IsLastAttackedPlayer = true;
				// WasAttacked reports whether the hit landed. Enchant effects and the on-attack or
				// on-kill abilities run only for a landed hit, but the death handling below runs
				// either way.
				bool attacked = enemyClass.WasAttacked (true);
				if (attacked) {
					this.InvokeEnchantSoul (enemyClass, enemyClass.IsDead);
					enemyClass.AfterAttacked ();
					if (enemyClass.IsDead) {
						this.BootAbilityOnKilledEnemy ();
					} else {
						this.BootAbilityOnAttack ();
					}
				}
				if (enemyClass.IsDead) {
					// KilledEnemy is skipped when EnemyManager reports IsDeadTurn for this enemy
					// number. lastTargetEnemyNo is cleared in both cases.
					if (!EnemyManager.Instance.IsDeadTurn (enemyNo)) {
						this.KilledEnemy (enemyNo, true, true);
					}
					playerClass.lastTargetEnemyNo = 0;
				}
			} else {
				playerClass.lastTargetEnemyNo = 0;
				// On a miss, an unseen trap on the target tile (isViewTrapBit 0) is revealed and a
				// P53 message with the player and trap names is queued. With no such trap, an IDLE
				// command is queued so the player still animates in the facing direction.
				Helper.AddSE ("playerAttackMiss");
				bool hit = false;
				int trapExcelId = MapManager.Instance.mapArray [playerClass.saveAttackPosition.x, playerClass.saveAttackPosition.y].trapExcelId;
				if (trapExcelId != 0 && MapManager.Instance.mapArray [playerClass.saveAttackPosition.x, playerClass.saveAttackPosition.y].isViewTrapBit == 0) {
					hit = true;
					MapManager.Instance.findTrap (playerClass.saveAttackPosition.x, playerClass.saveAttackPosition.y);
					DATA data = new DATA ("P53", string.Concat (new string[] {
						StringBufferTemporary.Sbt.i,
						"{\"0\":\"",
						playerClass.Name,
						"\",\"1\":\"",
						ExcelDataManager.Instance.GetTrapName (trapExcelId),
						"\"}"
					})) { trapExcelId = trapExcelId };
					data.FromToDirection (playerClass.position, playerClass.saveAttackPosition, playerClass.direction);
					RogueLib.COMMAND.Helper.Add (data);
				}
				if (!hit) {
					DATA data2 = new DATA (ACTION.IDLE);
					data2.FromDirection (playerClass.position, playerClass.direction);
					RogueLib.COMMAND.Helper.Add (data2);
				}
			}
			// CheckBraveZoneSoul runs only while IsBraveZoneSoul is false. Setting the flag keeps
			// the same guarded call in turnExecuteMove and turnExecuteTrap from repeating it.
			if (!playerClass.IsBraveZoneSoul) {
				this.CheckBraveZoneSoul ();
				playerClass.IsBraveZoneSoul = true;
			}
		}
		/// <summary>
		/// fangEnchantCheck yields a JSON object skill, a plain element name, or an empty string.
		/// An empty string does nothing. The death state used here is read from enemyObject.IsDead.
		/// </summary>
		public void InvokeEnchantSoul(EnemyClass enemyObject, bool is_dead)
		{
			if (playerClass.IsDead) {
				return;
			}
			bool isDead = enemyObject.IsDead;
			string soul = fangEnchantCheck (isDead, enemyObject);
			if (JsonUtil.StartWithJsonObjectChar (soul)) {
				JObject ojson = JsonConvert.DeserializeObject<JObject> (soul);
				// A JSON skill hits a dead enemy only when its for_dead field is true, and then
				// runs as AttackType.OTHER. Against a living enemy it runs as AttackType.SOUL.
				if (isDead) {
					if (ojson ["for_dead"] != null && (bool)ojson ["for_dead"]) {
						this.UseSkill (ojson, false, -1, AttackType.OTHER);
					}
				} else {
					this.UseSkill (ojson, false, -1, AttackType.SOUL);
				}
			} else if (!(soul == string.Empty)) {
				// A plain element applies only to a living enemy that is not protected against
				// that type. Each type sets a fixed duration.
				if (isDead) {
					return;
				}
				TYPE type = Element.GetType (soul);
				if (!enemyObject.IsProtectedForElementType (type, null)) {
					if (type == TYPE.SLEEP) {
						enemyObject.UpdateSleep (3);
					} else if (type == TYPE.POISON) {
						// Integer halving is clamped to 1, so poison never kills. For example 7
						// becomes 3, and 1 becomes 0, which is raised back to 1.
						enemyObject.hitPoint /= 2;
						if (enemyObject.hitPoint == 0) {
							enemyObject.hitPoint = 1;
						}
					} else if (type == TYPE.SLOW) {
						// RetryTurn(false) is called before the slow duration is set.
						enemyObject.RetryTurn (false);
						enemyObject.UpdateSlow (10);
					} else if (type == TYPE.ACID || type == TYPE.WEAKENDED) {
						enemyObject.UpdateWeakened (10);
					} else if (type == TYPE.BIND) {
						enemyObject.UpdateBind (6);
					} else if (type == TYPE.HALLUCINATORY) {
						enemyObject.UpdateHallucinatory (5);
					} else if (type == TYPE.BLIND) {
						enemyObject.UpdateBlind (10);
					} else if (type == TYPE.SILENCE) {
						enemyObject.UpdateSilence (10);
					} else if (type == TYPE.CONFUSE) {
						enemyObject.UpdateConfuse (5);
					}
				}
			}
		}
		/// <summary>
		/// Commits the move stored in saveNewPosition, then applies the per-step HP change and
		/// hunger. Nothing happens while turnCounter is below 1.
		/// </summary>
		public void turnExecuteMove()
		{
			MapManager instance = MapManager.Instance;
			if (playerClass.turnCounter < 1) {
				return;
			}
			// isOnStartRoomFlag is consumed by the first move after it is set, and that move keeps
			// wakeupCall. Every other move resets wakeupCall to 0.
			if (isOnStartRoomFlag) {
				isOnStartRoomFlag = false;
			} else {
				playerClass.wakeupCall = 0;
			}
			if (isMoveFlag) {
				// A nonzero walkMoveBit on the destination lets the move proceed. Otherwise dash
				// mode stops and the position is left unchanged.
				if (instance.mapArray [playerClass.saveNewPosition.x, playerClass.saveNewPosition.y].walkMoveBit != 0) {
					if (!isSkipFlag) {
						Helper.AddSE (instance.getWakeSoundName ());
					} else {
						Helper.AddSE ("skip");
					}
					DATA data = new DATA (ACTION.MOVEPLAYER);
					data.FromToDirection (playerClass.position, playerClass.saveNewPosition, playerClass.saveNewDirection);
					Helper.Add (data);
					// Actually leaving the current tile clears bindRateCount.
					if (playerClass.bindRateCount != 0 && (playerClass.position.x != playerClass.saveNewPosition.x || playerClass.position.y != playerClass.saveNewPosition.y)) {
						playerClass.bindRateCount = 0;
					}
					if (!playerClass.position.Equals (playerClass.saveNewPosition)) {
						playerClass.isMoved = true;
					}
					// The old tile's room and door bits are read before the position is
					// overwritten, so they can be compared with the new tile.
					bool wasInRoom = instance.mapArray [playerClass.position.x, playerClass.position.y].roomNo != 0;
					bool wasOnDoor = instance.mapArray [playerClass.position.x, playerClass.position.y].isDoorBit != 0;
					playerClass.position.Set (playerClass.saveNewPosition);
					playerClass.direction = playerClass.saveNewDirection;
					RogueEngine.Instance.AddStepCount ();
					if (playerClass.isMoved && !isSkipFlag) {
						bool isInRoom = instance.mapArray [playerClass.position.x, playerClass.position.y].roomNo != 0;
						bool isOnDoor = instance.mapArray [playerClass.position.x, playerClass.position.y].isDoorBit != 0;
						// Room checks need both tiles to have a room number and a non-skip move.
						// Stepping onto a door from a non-door tile calls CheckNewAisle.
						// Otherwise, landing on a non-door tile calls CheckNewRoom with the
						// monster-house bit.
						if (wasInRoom && isInRoom) {
							if (!wasOnDoor && isOnDoor) {
								this.CheckNewAisle (playerClass.position.x, playerClass.position.y);
							} else if (wasInRoom && !isOnDoor) {
								bool isMonsterHouse = instance.mapArray [playerClass.position.x, playerClass.position.y].isMonsterHouseBit != 0;
								this.CheckNewRoom (instance.mapArray [playerClass.position.x, playerClass.position.y].roomNo, isMonsterHouse);
							}
						}
						playerClass.inRoomNo = instance.mapArray [playerClass.position.x, playerClass.position.y].roomNo;
					}
				} else {
					this.StopDashMode ();
				}
				if (!playerClass.IsBraveZoneSoul) {
					this.CheckBraveZoneSoul ();
					playerClass.IsBraveZoneSoul = true;
				}
			}
			// Unless the player is invincible, zero satiety or poison drains recoveryPoint.
			// Otherwise recoveryPoint regenerates.
			if (!playerClass.IsInvincible && (playerClass.satiety == 0 || playerClass.poisonRateCount > 0)) {
				// Starvation drains only while braveChainCount is 0. An equipped fang with a
				// STATUS/HP passive skill makes the drain a flat 1 instead of 1% of max HP. For
				// example, with maxHitPoint 250 the drain is 1 instead of 2.5.
				if (playerClass.satiety == 0 && playerClass.braveChainCount == 0) {
					bool hasHpSkill = false;
					foreach (var equipped in playerClass.equippedFangs) {
						if (equipped != null && equipped.fang != null) {
							if (equipped.fang.PSkill != null && equipped.fang.PSkill.Type == "STATUS" && equipped.fang.PSkill.Param == "HP") {
								hasHpSkill = true;
								break;
							}
						}
					}
					if (hasHpSkill) {
						playerClass.recoveryPoint -= 1f;
					} else {
						playerClass.recoveryPoint -= playerClass.maxHitPoint * 0.01f;
					}
				}
				// Poison adds its own 1% of max HP, stacking with starvation.
				if (playerClass.poisonRateCount > 0) {
					playerClass.recoveryPoint -= playerClass.maxHitPoint * 0.01f;
				}
			} else {
				// Regeneration is 1% of max HP scaled by cureRate percent. Each on_walk_recover
				// bonus adds a percentage of that base, not of the running total. For example, max
				// 200 with cureRate 50 gives 3, and two bonuses of 20 give 3 + 0.6 + 0.6 = 4.2.
				float recovery = playerClass.maxHitPoint / 100f;
				if (playerClass.adjust.cureRate > 0) {
					recovery *= (float)(100 + playerClass.adjust.cureRate) / 100f;
				}
				float baseRecovery = recovery;
				foreach (var pair in CollectPassiveSkills ("on_walk_recover", -1)) {
					JToken bonus = pair.Special.OnEvent (null);
					if (bonus != null) {
						recovery += baseRecovery * (float)bonus / 100f;
					}
				}
				playerClass.recoveryPoint += recovery;
			}
			// recoveryPoint accumulates fractions and only whole points are applied. For example,
			// 2.7 heals 2 and keeps 0.7. A dead player still has the whole part removed but gains
			// no HP.
			if (playerClass.recoveryPoint >= 1f) {
				int heal = Mathf.FloorToInt (playerClass.recoveryPoint);
				playerClass.recoveryPoint -= (float)heal;
				if (!playerClass.IsDead) {
					playerClass.hitPoint += heal;
					if (playerClass.hitPoint > playerClass.maxHitPoint) {
						playerClass.hitPoint = playerClass.maxHitPoint;
					}
				}
			} else if (playerClass.recoveryPoint <= -1f) {
				// The damage path mirrors healing: -2.3 deals 2 and leaves -0.3.
				int damage = Mathf.FloorToInt (-1f * playerClass.recoveryPoint);
				playerClass.recoveryPoint += (float)damage;
				playerClass.hitPoint -= damage;
				// The on_dead passive skills get a predicate that reads playerClass.IsDead. IsDead
				// is read again afterwards, so the knockout path runs only if the player is still
				// dead after those skills.
				Predicate<CollectSkillsResult> action = delegate(CollectSkillsResult r) {
					return playerClass.IsDead;
				};
				CollectInvokePskills ("on_dead", -1, action, null, null);
				if (playerClass.IsDead) {
					// The knockout returns early, skipping hunger and ResetCombo for this turn.
					DATA data2 = new DATA (ACTION.KNOCKOUT);
					data2.eventNo = 3;
					data2.FromDirection (playerClass.position, playerClass.direction);
					Helper.Add (data2);
					this.StopDashMode ();
					MapManager.Instance.UpdatePlayer ();
					return;
				}
			}
			// Satiety drops by 1 once hungerCounter reaches 2 while braveChainCount is 0, and the
			// counter then resets. With additionalHunger 1, that is every second move. Reaching
			// zero also sets IsSatietyZeroTurn.
			playerClass.hungerCounter += playerClass.additionalHunger;
			if (playerClass.hungerCounter >= 2 && playerClass.braveChainCount == 0) {
				playerClass.hungerCounter = 0;
				if (playerClass.satiety > 0) {
					playerClass.satiety--;
					if (playerClass.satiety <= 0) {
						playerClass.satiety = 0;
						playerClass.IsSatietyZeroTurn = true;
					}
				}
			}
			ResetCombo ();
			MapManager.Instance.UpdatePlayer ();
		}
		/// <summary>
		/// With no kills this turn, killChainCount resets and P120 is queued. If a brave chain was
		/// gained this turn, braveChainInTurn is only cleared. Otherwise the chain drops by 1,
		/// except when IsKeepBrave is set or when isSamurai holds and the on_brave_down probability
		/// roll succeeds.
		/// </summary>
		public void ResetCombo()
		{
			if (playerClass.killCountInTurn == 0) {
				playerClass.killChainCount = 0;
				Helper.Add ("P120");
			}
			playerClass.killCountInTurn = 0;
			for (int i = 0; i < 15; i++) {
				playerClass.braveSkillsInTurn [i] = false;
			}
			if (playerClass.braveChainInTurn) {
				playerClass.braveChainInTurn = false;
			} else {
				if (playerClass.braveChainCount > 0) {
					if (!isSamurai () || !RogueDataManager.Random.Probability ((int)CollectPassiveSkillMax ("on_brave_down", null))) {
						if (!playerClass.IsKeepBrave) {
							playerClass.braveChainCount--;
						}
					}
				}
				// The values are copied to locals so the deferred gauge update shows them as they
				// are now, not as they are when the delegate runs. An empty gauge also hides
				// gearLock.
				int guageCount = playerClass.braveChainCount;
				float bonus = playerClass.braveChainBonus ();
				Helper.Do (delegate {
					MonoSingleton<BraveChainGuage>.instance.Guage = guageCount;
					MonoSingleton<BraveChainGuage>.instance.AttackBonus = bonus;
					if (guageCount <= 0) {
						MonoSingleton<GameManager>.instance._playerManager.gearLock.SetActive (false);
					}
					return 0f;
				});
			}
		}
		public bool isSamurai()
		{
			// The result is true only when FindAround with range 1 and the FloorIsFlyable filter
			// returns exactly 8 points.
			return MapManager.Instance.PathFinder.FindAround (playerClass.position, 1, false, new Predicate<PathFinder.P> (MapManager.Instance.FloorIsFlyable)).Count == 8;
		}
		/// <summary>
		/// Each call extends the kill chain. From the second kill on, the rate grows by
		/// Game.ChainKillBonus (default 0.5) per extra kill, capped at 19 extra kills. For example,
		/// a chain of 3 gives 2.0, and a chain of 25 gives 10.5.
		/// </summary>
		private void calcKillBonus(int burstPoint)
		{
			playerClass.killType = RogueLib.PLAYER.DATA.KILLTYPE.NONE;
			playerClass.killChainCount++;
			float point = (float)burstPoint;
			float rate = 1f;
			playerClass.killType = RogueLib.PLAYER.DATA.KILLTYPE.NORMAL;
			playerClass.UpdateCountMaxCombo (playerClass.killChainCount);
			if (playerClass.killChainCount >= 2) {
				playerClass.killType = RogueLib.PLAYER.DATA.KILLTYPE.CHAIN;
				playerClass.killTypeParam = playerClass.killChainCount;
				rate += Configure.GetFloat ("Game.ChainKillBonus", 0.5f) * (float)Math.Min (19, playerClass.killChainCount - 1);
			}
			if (playerClass.killType != RogueLib.PLAYER.DATA.KILLTYPE.NONE) {
				// P109 carries the kill type, the chain length and the rate as a percent capped at
				// 999. A chain of 3 shows 200, while 10.5 becomes 1050 and is capped to 999.
				Helper.Add (new DATA ("P109") { fromPosition = new POINT (playerClass.position), itemNo = (int)playerClass.killType, targetNo = playerClass.killChainCount, eventNo = Math.Min ((int)Math.Round ((double)(rate * 100f)), 999) });
			}
			if (!playerClass.IsDead) {
				// The burst added is burstPoint × rate × burstRate × Game.BurstRate, truncated to
				// an int. A dead player receives none.
				this.AddBurstPoint ((int)(point * rate * playerClass.burstRate * Configure.GetFloat ("Game.BurstRate", 1f)));
			}
			playerClass.overkillCount = 0;
		}
		/// <summary>
		/// n is spread over fang slots 0 to 2 in order. Each slot that has a fang and has not burst
		/// is filled up to its burstCost, and the leftover moves on. For example, n 50 with slot 0
		/// needing 30 and slot 1 needing 100 bursts slot 0 and gives slot 1 20 points.
		/// </summary>
		public void AddBurstPoint(int n)
		{
			for (int i = 0; i < 3; i++) {
				if (n <= 0) {
					return;
				}
				FANG equipped = playerClass.equippedFangs [i];
				if (!equipped.bursted && equipped.fang != null) {
					int add = Math.Min (n, equipped.burstCost - equipped.burstPoint);
					n -= add;
					equipped.burstPoint += add;
					// bursted is set before calcEquipPlayer and calcStatusByFangSkill run, so
					// those recalculations see the slot as bursted.
					if (equipped.burstPoint >= equipped.burstCost) {
						Helper.Add (new DATA ("P96", string.Concat (new string[] {
							StringBufferTemporary.Sbt.i,
							"{\"0\":\"",
							equipped.fang.Name,
							"\"}"
						})) { targetNo = i, itemNo = equipped.burstPoint });
						equipped.bursted = true;
						this.calcEquipPlayer ();
						this.calcStatusByFangSkill (false, false);
						this.checkBurstRecovery ();
						Helper.Add (ACTION.NOTIFICATION, "S13");
					} else {
						// The slot and points are copied for the deferred FangMedalManager update,
						// because i and the fang's points keep changing.
						int fang_no2 = i;
						int burstPoint = equipped.burstPoint;
						Helper.Do (delegate {
							MonoSingleton<FangMedalManager>.Instance.UpdateFangBurstPoint (fang_no2, burstPoint);
							return 0f;
						});
					}
				}
			}
		}
		/// <summary>
		/// Each status counter that is nonzero is advanced through its Digestion method. A sleeping
		/// player also has the combo reset each turn. Deep sleep is advanced in preference to
		/// normal sleep.
		/// </summary>
		public void turnExecuteStatusRecovery()
		{
			if (playerClass.sleepRateCount != 0 || playerClass.deepSleepRateCount != 0) {
				this.ResetCombo ();
				if (playerClass.deepSleepRateCount != 0) {
					playerClass.DigestionDeepSleep ();
				} else if (playerClass.sleepRateCount != 0) {
					playerClass.DigestionSleep ();
				}
				// Once both sleep counters reach zero, P36 is queued and agilityCounter resets.
				// Otherwise P82 is queued.
				if (playerClass.sleepRateCount == 0 && playerClass.deepSleepRateCount == 0) {
					Helper.AddSE ("information");
					DATA data = new DATA ("P36", string.Concat (new string[] {
						StringBufferTemporary.Sbt.i,
						"{\"0\":\"",
						playerClass.Name,
						"\"}"
					}));
					data.FromDirection (playerClass.position, playerClass.direction);
					Helper.Add (data);
					playerClass.agilityCounter = 0;
				} else {
					DATA data2 = new DATA ("P82", string.Concat (new string[] {
						StringBufferTemporary.Sbt.i,
						"{\"0\":\"",
						playerClass.Name,
						"\"}"
					}));
					data2.FromDirection (playerClass.position, playerClass.direction);
					Helper.Add (data2);
				}
			}
			// The P35 message is queued only when DigestionBind returns false. Confuse (P60) and
			// map eye follow the same pattern further down.
			if (playerClass.bindRateCount != 0 && !playerClass.DigestionBind ()) {
				Helper.AddSE ("information");
				DATA data3 = new DATA ("P35", string.Concat (new string[] {
					StringBufferTemporary.Sbt.i,
					"{\"0\":\"",
					playerClass.Name,
					"\"}"
				}));
				data3.FromDirection (playerClass.position, playerClass.direction);
				Helper.Add (data3);
			}
			if (playerClass.stunRateCount != 0) {
				playerClass.DigestionStun ();
			}
			if (playerClass.poisonRateCount != 0) {
				playerClass.DigestionPoison ();
			}
			if (playerClass.paralysisRateCount != 0) {
				playerClass.DigestionParalysis ();
			}
			if (playerClass.blindRateCount != 0) {
				playerClass.DigestionBlind ();
			}
			if (playerClass.hallucinatoryRateCount != 0) {
				playerClass.DigestionHallucinatory ();
			}
			if (playerClass.powerUpRateCount != 0) {
				playerClass.DigestionPowerUp ();
			}
			if (playerClass.keepBraveRateCount != 0) {
				playerClass.DigestionKeepBrave ();
			}
			if (playerClass.sealRateCount != 0) {
				playerClass.DigestionSeal ();
			}
			if (playerClass.confuseRateCount != 0 && !playerClass.DigestionConfuse ()) {
				DATA data4 = new DATA ("P60", string.Concat (new string[] {
					StringBufferTemporary.Sbt.i,
					"{\"0\":\"",
					playerClass.Name,
					"\"}"
				}));
				data4.FromDirection (playerClass.position, playerClass.direction);
				Helper.Add (data4);
			}
			if (playerClass.petrificationRateCount != 0) {
				playerClass.DigestionPetrification ();
			}
			if (playerClass.weakenedRateCount != 0) {
				playerClass.DigestionWeakened ();
			}
			if (playerClass.berserkRateCount != 0) {
				playerClass.DigestionBerserk ();
			}
			if (playerClass.protectRateCount != 0) {
				playerClass.DigestionProtect ();
			}
			if (playerClass.silenceRateCount != 0) {
				playerClass.DigestionSilence ();
			}
			if (playerClass.shellRateCount != 0) {
				playerClass.DigestionShell ();
			}
			if (playerClass.sneakRateCount != 0) {
				playerClass.DigestionSneak ();
			}
			if (playerClass.regenRateCount != 0) {
				playerClass.DigestionRegen ();
			}
			if (playerClass.invincibleRateCount != 0) {
				playerClass.DigestionInvincible ();
			}
			if (playerClass.invisibleRateCount != 0) {
				playerClass.DigestionInvisible ();
			}
			// When map eye ends, the map switches to UNVIEWMAP drawing and the player view is
			// refreshed.
			if (playerClass.mapEyeRateCount != 0 && !playerClass.DigestionMapEye ()) {
				MapManager.Instance.SetDrawMapMode ("UNVIEWMAP");
				MapManager.Instance.UpdatePlayer ();
			}
			if (playerClass.enemyEyeRateCount != 0) {
				playerClass.DigestionEnemyEye ();
			}
			if (playerClass.itemEyeRateCount != 0) {
				playerClass.DigestionItemEye ();
			}
			if (playerClass.trapEyeRateCount != 0) {
				playerClass.DigestionTrapEye ();
			}
			// The amplifier returns to 1 whenever its counter is zero, whether it already was or
			// just reached zero. The damage floor ending also queues P201 and stops dash mode.
			if (playerClass.damageFloorRateCount != 0) {
				playerClass.DigestionDamageFloor ();
				if (playerClass.damageFloorRateCount == 0) {
					playerClass.amplifierDamageFloor = 1f;
					Helper.Add ("P201", string.Concat (new string[] {
						StringBufferTemporary.Sbt.i,
						"{\"0\":\"",
						playerClass.Name,
						"\"}"
					}));
					this.StopDashMode ();
				}
			} else {
				playerClass.amplifierDamageFloor = 1f;
			}
			if (playerClass.attributeFireRateCount != 0) {
				playerClass.DigestionAttributeFire ();
				if (playerClass.attributeFireRateCount == 0) {
					playerClass.amplifierAttributeFire = 1f;
				}
			} else {
				playerClass.amplifierAttributeFire = 1f;
			}
			if (playerClass.attributeWaterRateCount != 0) {
				playerClass.DigestionAttributeWater ();
				if (playerClass.attributeWaterRateCount == 0) {
					playerClass.amplifierAttributeWater = 1f;
				}
			} else {
				playerClass.amplifierAttributeWater = 1f;
			}
			if (playerClass.attributeTreeRateCount != 0) {
				playerClass.DigestionAttributeTree ();
				if (playerClass.attributeTreeRateCount == 0) {
					playerClass.amplifierAttributeTree = 1f;
				}
			} else {
				playerClass.amplifierAttributeTree = 1f;
			}
			if (playerClass.attributeLightRateCount != 0) {
				playerClass.DigestionAttributeLight ();
				if (playerClass.attributeLightRateCount == 0) {
					playerClass.amplifierAttributeLight = 1f;
				}
			} else {
				playerClass.amplifierAttributeLight = 1f;
			}
			if (playerClass.attributeDarkRateCount != 0) {
				playerClass.DigestionAttributeDark ();
				if (playerClass.attributeDarkRateCount == 0) {
					playerClass.amplifierAttributeDark = 1f;
				}
			} else {
				playerClass.amplifierAttributeDark = 1f;
			}
		}
		/// <summary>
		/// Underfoot checks run only after a real, non-skip move, and never while turnCounter is
		/// below 1. The damage floor check always runs. CheckUnderfootForItem returns true for any
		/// tile holding an item, so traps are checked only on tiles without one.
		/// </summary>
		public void turnExecuteTrap()
		{
			if (playerClass.turnCounter < 1) {
				return;
			}
			if (!playerClass.IsBraveZoneSoul) {
				this.CheckBraveZoneSoul ();
				playerClass.IsBraveZoneSoul = true;
			}
			if (isMoveFlag && !isSkipFlag) {
				this.CheckUnderfootForDamageFloor ();
				if (!this.CheckUnderfootForItem ()) {
					this.CheckUnderfootForTrap ();
				}
			}
		}
        /// <summary>
        /// A damage command is run as a skill only when it starts with "{". The method returns
        /// false whenever the tile has a command and true when it has none.
        /// </summary>
        public bool CheckUnderfootForDamageFloor() {
            String damageCommand = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].damageCommand;
            if (damageCommand != string.Empty) {
                if (damageCommand != string.Empty && damageCommand.StartsWith("{")) {
                    UseSkill(damageCommand, false, -1);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns false only when the tile has no item. Otherwise it returns true, even if nothing
        /// was picked up.
        /// </summary>
        private bool CheckUnderfootForItem() {
            int itemNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].itemNo;
            if (itemNo == 0) {
                return false;
            }
            MAP.ITEM.DATA[] itemArray = MapManager.Instance.FindItem(itemNo);
            if (MapManager.Instance.IsPickupItem(itemArray)) {
                // With several items, all of them are taken off the map only if IsAddItem allows
                // it. Whatever AddItem returns is released back at the player's position.
                if (itemArray.Count() > 1) {
                    if (IsAddItem(itemArray)) {
                        MapManager.Instance.RemoveItem(itemArray);
                        MapManager.Instance.RemoveItemMap(playerClass.position);
                        itemArray = AddItem(itemArray);
                        if (itemArray.Length != 0) {
                            MapManager.Instance.ReleaseItem(itemArray, playerClass.position, playerClass.position, true);
                        }
                    }
                } else {
                    MAP.ITEM.DATA itemData = MapManager.Instance.itemDict[itemNo];
                    Master.Item itemMaster = ExcelDataManager.Instance.GetItemData(itemData.excelId);
					// The item type is chosen by FittingType in a fixed order: money, arrow, stack
					// item, fang, then general items. A fang only queues the P46 message.
					if (itemMaster.FittingType.Contains("money"))
					{
						pickupGold (itemNo, itemData, itemMaster, true, false);
					}
					else if (itemMaster.FittingType.Contains("arrow"))
					{
						pickupArrow (itemNo, itemData, itemMaster, true);
					}
					else if (itemMaster.FittingType.Contains("ex_stack_item"))
					{
						pickupStackItem (itemNo, itemData, itemMaster, true);
					}
					else if (itemMaster.FittingType.Contains("fang"))
					{
						DATA data = new DATA("P46", StringBufferTemporary.Sbt.i + "{\"0\":\"" + itemMaster.Name + "\"}");
						data.itemNo = itemMaster.Id;
						data.FromDirection(playerClass.position, playerClass.direction);
						RogueLib.COMMAND.Helper.Add(data);
					}
					else
					{
						// A staff whose IsPickuped is false gains durability from the WAND and
						// WAND_S fang checks plus GetAppendWandNum. This happens only when the bag
						// has a free slot, and P125 reports the amount added.
						if (itemMaster.FittingType.Contains ("staff") && !itemData.IsPickuped) {
							int newItemNo = FindNewItemNoForBag (); 
							if (newItemNo != -1) {
								int appendNum = 0;
								appendNum += fangAppendCheck ("WAND", true);
								appendNum += fangAppendCheck ("WAND_S", true);
								appendNum += GetAppendWandNum (itemMaster);
								if (appendNum > 0) {
									itemData.AddDurability (appendNum);
									RogueLib.COMMAND.Helper.Add ("P125", StringBufferTemporary.Sbt.i + "{\"0\":\"" + appendNum.ToString () + "\"}");
								}
							}
						}
						pickupItem (itemNo, itemData, itemMaster, true);
					}
                }
            }
            return true;
        }
	}
}
