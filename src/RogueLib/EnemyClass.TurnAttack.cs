/*
 * Resolves one enemy's attack phase for a turn. Nearly every effect is queued as a COMMAND through
 * COMMAND.Helper rather than shown at once. The method first decides how many swings to make and
 * handles the SUICIDE special skill. Each swing then turns the enemy toward its target, works out
 * a hit percentage, rolls any pending boot skill and rolls the hit. A miss, block or emergency
 * evasion queues a zero-damage attack; a hit runs either the boot skill or a normal damage attack
 * followed by enchant and counter follow-ups. The "03_Game" scene drives the player through
 * PlayerManager, while other scenes treat PlayerData as an EnemyClass and use PVPPlayerManager and
 * PVPEngine.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Master;
using RogueLib;
using RenriRia.CS;
using UnityEngine;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;
namespace RogueLib
{
	public partial class EnemyClass : ENEMY.DATA
	{
		/// <summary>
		/// Returns false only when a failed boot-skill roll leaves no direct attack direction;
		/// every other path returns true. Most exits also set isTurnCompletedAttackCheckFlag.
		/// </summary>
		public bool TurnAttack(bool isCounterAttack)
		{
			// A dead target ends the attack at once, except for special boot skills, which still
			// run.
			if (!decision.isSpecialBootSkill && PlayerData.IsDead)
			{
				isTurnCompletedAttackCheckFlag = true;
				return true;
			}
			// num is the number of swings. A pending boot skill always gets one swing, even with
			// DOUBLEATTACK. Otherwise DOUBLEATTACK gives two swings and anything else gives one.
			int num = 0;
			if (decision.bootSkillCommand != string.Empty)
			{
				num = 1;
			}
			else if (IsDriverParam("DOUBLEATTACK"))
			{
				num = 2;
			}
			else
			{
				num = 1;
			}
			// SUICIDE kills this enemy through KilledEnemy and returns before any swing is made.
			// That makes the swing count above irrelevant for it.
			if (decision.isSpecialBootSkill && decision.bootSkillCommand == "SUICIDE")
			{
				IsLastAttackedPlayer = false;
				PlayerManager.Instance.KilledEnemy(enemyNo, true, true);
				return true;
			}
			if (num > 0)
			{
				// Positions are captured before the first swing. The second swing is made only if
				// neither side has moved since then.
				POINT obj = new POINT(position);
				POINT obj2 = new POINT(PlayerData.position);
				for (int i = 0; i < num; i++)
				{
					// The enemy can die during the first swing, for example from a counter, and
					// that cancels the second swing.
					if (IsDead)
					{
						isTurnCompletedAttackCheckFlag = true;
						break;
					}
					if (!decision.isSpecialBootSkill && PlayerData.IsDead)
					{
						isTurnCompletedAttackCheckFlag = true;
						break;
					}
					// These checks apply only to the second swing. It is dropped if either
					// position changed, if DoNotSleep is false or any listed ailment is active, if
					// the enemy is escaping, if it has NotATTACK, or if the player is invisible.
					if (i > 0)
					{
						if (!position.Equals(obj))
						{
							break;
						}
						if (!PlayerData.position.Equals(obj2))
						{
							break;
						}
						if (!DoNotSleep || IsStun || IsParalysis || IsHallucinatory || IsConfuse || IsSleepParalysis)
						{
							break;
						}
						if (IsEscapePlayer)
						{
							break;
						}
						if (IsDriverParam("NotATTACK"))
						{
							break;
						}
						if (PlayerData.IsInvisible)
						{
							break;
						}
					}
					// The enemy faces its target on every swing unless it has NotDIRECTION.
					// saveNewDirection keeps the same value as direction.
					if (!IsDriverParam("NotDIRECTION"))
					{
						saveNewDirection = DirectionHelper.CalcHeadToward(position, PlayerData.position);
						direction = saveNewDirection;
					}
					// num2 is the hit chance in percent. In 03_Game it is lowered by the player's
					// adjust.miss and floored at 1, so AttackRate 90 with miss 95 gives -5 and
					// then 1. In other scenes with pvpData.fang set, the ATTACK_RATE driver param
					// (default 0) is added instead.
					int num2 = excelEnemyData.AttackRate;
					if (DfangUtil.GetSceneName() == "03_Game")
					{
						if (PlayerManager.Instance.playerClass.adjust.miss > 0)
						{
							num2 -= PlayerManager.Instance.playerClass.adjust.miss;
							num2 = Mathf.Max(1, num2);
						}
					}
					else if (pvpData.fang != null)
					{
						int driverParamValue = this.GetDriverParamValue<int>("ATTACK_RATE", 0);
						num2 += driverParamValue;
					}
					// Blindness is applied after the floor above, using CalcPercent with 20.
					if (IsBlind)
					{
						num2 = Calculation.CalcPercent(num2, 20);
					}
					// A boot skill with a nonzero rate is rolled here. If the roll fails, the
					// skill is cancelled and the swing falls back to a direct attack. If
					// CalcDirectAttackToPlayer then finds no direction, the method returns false.
					// A successful roll sets the hit chance to 100 so the skill cannot miss. A
					// rate of 0 skips this roll and keeps the normal hit chance.
					if (decision.bootSkillCommand != string.Empty && decision.bootSkillRate != 0)
					{
						if (!RogueDataManager.Random.Probability(decision.bootSkillRate))
						{
							decision.CancelBootSkill();
							decision.directionAttackDirect = CalcDirectAttackToPlayer();
							if (decision.directionAttackDirect == DIRECTION.NONE)
							{
								isTurnCompletedAttackCheckFlag = true;
								return false;
							}
						}
						else
						{
							num2 = 100;
						}
					}
					// This runs before the hit roll, so dash mode is stopped and S03 is queued on
					// both hits and misses.
					if (DfangUtil.GetSceneName() == "03_Game")
					{
						PlayerManager.Instance.StopDashMode();
						PlayerManager.Instance.SetResetInputWait();
						COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S03");
					}
					// Miss path. It queues the avoid sound and an E02 attack whose dataYml reports
					// the current HP values and damage 0. Because this is an if/else and not a
					// return, the loop goes on to any second swing.
					if (!RogueDataManager.Random.Probability(num2))
					{
						isTurnCompletedAttackCheckFlag = true;
						COMMAND.Helper.AddSE("playerAvoid");
						COMMAND.DATA cOMMAND = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E02", (StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}"));
						cOMMAND.dataYml = StringBufferTemporary.Sbt.i + "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + 0 + "}";
						cOMMAND.targetNo = enemyNo;
						// Outside 03_Game, the miss also records the PVP player's enemyNo as a
						// second target.
						if (DfangUtil.GetSceneName() != "03_Game")
						{
							cOMMAND.targetNo2 = PVPPlayerManager.Instance.playerClass.enemyNo;
						}
						cOMMAND.FromToDirection(position, position, direction);
						COMMAND.Helper.Add(cOMMAND);
						// playerDamagedEnemyNo is written only while it is 0, so the first enemy
						// recorded keeps the slot. The same pattern is used for every later write
						// to it.
						if (DfangUtil.GetSceneName() == "03_Game" && PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
						{
							PlayerManager.Instance.playerClass.playerDamagedEnemyNo = enemyNo;
						}
					}
					else
					{
						// Only plain attacks, with no boot skill, are checked against the player's
						// defenses. flag means a full block and flag2 means an emergency evasion.
						if (decision.bootSkillCommand == string.Empty)
						{
							bool flag = false;
							bool flag2 = false;
							// These fang protections apply only when a direct attack direction
							// exists. "ATTACK" blocks any swing, while "DOUBLE_ATTACK" blocks only
							// the second swing (i > 0).
							if (DfangUtil.GetSceneName() == "03_Game" && CalcDirectAttackToPlayer() != DIRECTION.NONE)
							{
								if (PlayerManager.Instance.FangProtectCheck("ATTACK") > 0)
								{
									flag = true;
								}
								if (i > 0 && PlayerManager.Instance.FangProtectCheck("DOUBLE_ATTACK") > 0)
								{
									flag = true;
								}
							}
							if (!flag)
							{
								// num3 is an HP threshold in percent of max HP, and 0 disables the
								// emergency check. num4 is the chance to evade, which defaults to
								// 30.
								int num3 = 0;
								int num4 = 30;
								string arg = string.Empty;
								string arg2 = string.Empty;
								if (DfangUtil.GetSceneName() == "03_Game")
								{
									// A shield with the GUARD special blocks the swing outright
									// and skips the fang scan.
									if (PlayerManager.Instance.playerClass.IsArmamentAbility(ArmKind.Shield, AbilityTemplate.Types.Special.GUARD))
									{
										flag = true;
									}
									else
									{
										// The scan stops at the first equipped fang whose passive
										// mentions EMERGENCY. An exact "EMERGENCY" param uses Pow,
										// or BurstPow when bursted, as the threshold with a 30
										// percent chance.
										using (IEnumerator<PLAYER.FANG> enumerator = PlayerManager.Instance.playerClass.equippedFangs.AsEnumerable().GetEnumerator())
										{
											while (enumerator.MoveNext())
											{
												PLAYER.FANG current = enumerator.Current;
												if (current != null && current.fang != null && current.fang.PSkill != null)
												{
													if (current.fang.PSkill.Param == "EMERGENCY")
													{
														num3 = ((!current.bursted) ? current.fang.PSkill.Pow : current.fang.PSkill.BurstPow);
														arg = current.fang.Name;
														arg2 = current.fang.PSkill.Name;
														num4 = 30;
														break;
													}
													// Otherwise the param, or BurstParam when bursted,
													// is split on commas. An entry containing EMERGENCY
													// with exactly three colon-separated parts supplies
													// the threshold and chance; "EMERGENCY:50:40" gives
													// 50 and 40. Later matching entries overwrite
													// earlier ones. int.Parse throws on a non-numeric
													// part.
													string text = current.fang.PSkill.Param;
													if (current.bursted)
													{
														text = current.fang.PSkill.BurstParam;
													}
													if (text.Contains("EMERGENCY"))
													{
														string[] array = text.Split(',');
														for (int j = 0; j < array.Length; j++)
														{
															if (array[j].Contains("EMERGENCY"))
															{
																string[] array2 = array[j].Split(':');
																if (array2.Length == 3)
																{
																	arg = current.fang.Name;
																	arg2 = current.fang.PSkill.Name;
																	num3 = int.Parse(array2[1]);
																	num4 = int.Parse(array2[2]);
																}
															}
														}
														// The scan stops at this fang even if none of its
														// entries had three parts, in which case num3 stays
														// 0 and no emergency check happens.
														break;
													}
												}
											}
										}
									}
								}
								// The threshold uses integer math and a strict comparison. With
								// max HP 120 and threshold 50 the limit is 60, so HP 59 qualifies
								// but HP 60 does not. If it qualifies, num4 is rolled and success
								// queues P77 with the fang and skill names.
								if (num3 > 0 && PlayerData.hitPoint < PlayerData.maxHitPoint * num3 / 100)
								{
									flag2 = RogueDataManager.Random.Probability(num4);
									if (flag2)
									{
										COMMAND.Helper.AddSE("monsterSkillAttack");
										COMMAND.Helper.Add("P77", StringBufferTemporary.Sbt.i + "{\"0\":\"" + arg + "\",\"1\":\"" + arg2 + "\"}");
									}
								}
								// If the fang emergency did not fire, passive skills for
								// "on_under_attack" get a chance. The first one with type
								// "emergency", HP at or below maxHpRate percent (inclusive here,
								// unlike above) and a successful prob roll (default 30) invokes
								// SoulInvoke and stops the loop.
								if (DfangUtil.GetSceneName() == "03_Game" && !flag2)
								{
									List<PlayerManager.SpecialFangPair> list = PlayerManager.Instance.CollectPassiveSkills("on_under_attack");
									using (List<PlayerManager.SpecialFangPair>.Enumerator enumerator2 = list.GetEnumerator())
									{
										while (enumerator2.MoveNext())
										{
											PlayerManager.SpecialFangPair current2 = enumerator2.Current;
											if (Configure.GetBool("Game.Debug.PassiveSkillLog"))
											{
												Debug.Log("\"type\":\"emergency\"判定");
												Debug.Log("発動条件:HPが" + PlayerData.maxHitPoint * current2.Special.maxHpRate / 100 + "以下");
												Debug.Log("発動確率:" + JsonExtension.GetOrDefault(current2.Special.param, "prob", 30) + "%");
											}
											if (JsonExtension.GetOrDefault<string>(current2.Special.param, "type") == "emergency" && PlayerData.hitPoint <= PlayerData.maxHitPoint * current2.Special.maxHpRate / 100 && RogueDataManager.Random.Probability(JsonExtension.GetOrDefault(current2.Special.param, "prob", 30)))
											{
												PlayerManager.Instance.SoulInvoke(current2.Fang.Name, current2.Fang.PSkill.Name);
												flag2 = true;
												break;
											}
										}
									}
								}
							}
							// A block or evasion queues the same zero-damage E02 as a miss.
							// continue then skips the damage code but still lets a second swing of
							// DOUBLEATTACK happen.
							if (flag || flag2)
							{
								isTurnCompletedAttackCheckFlag = true;
								COMMAND.Helper.AddSE("playerAvoid");
								COMMAND.DATA cOMMAND2 = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E02", (StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}"));
								cOMMAND2.dataYml = StringBufferTemporary.Sbt.i + "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + 0 + "}";
								cOMMAND2.targetNo = enemyNo;
								cOMMAND2.FromToDirection(position, position, direction);
								COMMAND.Helper.Add(cOMMAND2);
								if (DfangUtil.GetSceneName() == "03_Game" && PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
								{
									PlayerManager.Instance.playerClass.playerDamagedEnemyNo = enemyNo;
								}
								continue;
							}
						}
						// Boot skill path. tacticalPoint is set to 50 rather than added to. The
						// BeforeSkillAttack script runs before anything for the skill is queued,
						// and a non-empty skill name is announced with E05 and its sound.
						if (decision.bootSkillCommand != string.Empty)
						{
							isTurnCompletedAttackCheckFlag = true;
							tacticalPoint = 50;
							ExecuteScript("BeforeSkillAttack", this, PlayerData);
							if (decision.bootSkillName != string.Empty)
							{
								COMMAND.Helper.AddSE(decision.bootSkillSound);
								COMMAND.DATA cOMMAND3 = new COMMAND.DATA("E05", (StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + decision.bootSkillName + "\"}"));
								cOMMAND3.targetNo = enemyNo;
								cOMMAND3.FromToDirection(position, position, direction);
								COMMAND.Helper.Add(cOMMAND3);
							}
							// A command starting with "{" is treated as a skill passed to
							// UseSkill. Special boot skills also queue S18 and count as a skill
							// use, while other boot skills count as a special.
							if (decision.bootSkillCommand.StartsWith("{"))
							{
								if (decision.isSpecialBootSkill)
								{
									COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S18")
									{
										targetNo = enemyNo
									});
									pvpData.useSkillCountUp();
								}
								else
								{
									pvpData.specialCountUp();
								}
								bool flag3 = false;
								// Outside 03_Game, an attacker marked outside casts from the
								// position of the first party member that is alive and not
								// outside. If no such member exists, no skill is used at all.
								if (DfangUtil.GetSceneName() != "03_Game")
								{
									RoguePVP.Character character = PVPEngine.characters.Get(enemyNo);
									if (character.outside)
									{
										List<RoguePVP.Character> list2 = PVPEngine.characters.FindInParty(character.partyNo);
										foreach (RoguePVP.Character item in list2)
										{
											if (!item.enemyClass.IsDead && !item.enemyClass.pvpData.outside)
											{
												UseSkill(decision.bootSkillCommand, item.enemyClass.position);
												flag3 = true;
												break;
											}
										}
									}
									else
									{
										UseSkill(decision.bootSkillCommand);
									}
								}
								else
								{
									UseSkill(decision.bootSkillCommand);
								}
								// When a substitute caster was used for a special boot skill,
								// ResetFangChange is queued through COMMAND.Helper.Do so it runs
								// in order with the other commands. The delegate returns 0f.
								if (flag3 && DfangUtil.GetSceneName() != "03_Game" && decision.isSpecialBootSkill)
								{
									COMMAND.Helper.Do(delegate
									{
										((PVPManager)GameManager.Instance).ResetFangChange(enemyNo);
										return 0f;
									});
								}
							}
							else
							{
								// Named commands in 03_Game record the attacker by the ray-line
								// value from the player to this enemy. A value of 1 records the
								// melee attacker, 0 records nothing, and any other value records
								// the ranged attacker together with that value. Each slot is
								// written only while it is empty.
								if (DfangUtil.GetSceneName() == "03_Game")
								{
									switch (DirectionHelper.CalcRayLine(PlayerManager.Instance.playerClass.position, position))
									{
									case 1:
										if (PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
										{
											PlayerManager.Instance.playerClass.playerDamagedEnemyNo = enemyNo;
										}
										break;
									default:
										if (PlayerManager.Instance.playerClass.playerDamagedRangeEnemyNo == 0)
										{
											PlayerManager.Instance.playerClass.playerDamagedRangeEnemyNo = enemyNo;
											PlayerManager.Instance.playerClass.playerDamagedRange = DirectionHelper.CalcRayLine(PlayerManager.Instance.playerClass.position, position);
										}
										break;
									case 0:
										break;
									}
								}
								// STEALITEM, STEALGOLD, DRAGON, BOMB and ARCHER are handled here.
								// Any other command goes to EnemySkillAttackCommand in 03_Game
								// only; in other scenes such a command only counts as a special.
								pvpData.specialCountUp();
								if (decision.bootSkillCommand == "STEALITEM")
								{
									SkillStealItem();
								}
								else if (decision.bootSkillCommand == "STEALGOLD")
								{
									SkillStealGold(decision.bootSkillOption);
								}
								else if (decision.bootSkillCommand == "DRAGON")
								{
									SkillDragonBless();
								}
								else if (decision.bootSkillCommand == "BOMB")
								{
									// BOMB sets silence2RateCount to 1 and then fires the enemy's
									// enchant attack command.
									COMMAND.Helper.Add("E41", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}");
									silence2RateCount = 1;
									UseSkill(excelEnemyData.EnchantAttackCommand);
								}
								else if (decision.bootSkillCommand == "ARCHER")
								{
									SkillShotArrow();
								}
								else if (DfangUtil.GetSceneName() == "03_Game")
								{
									PlayerManager.Instance.EnemySkillAttackCommand(this, decision.bootSkillCommand);
								}
							}
							// Entries of SILENCE2 keyed "SILENCE2" or "t" that parse as int set
							// silence2RateCount. The last one that parses wins, and it can
							// overwrite BOMB's 1, since this runs afterwards. Values that do not
							// parse are skipped.
							if (IsDriverParam("SILENCE2"))
							{
								Dictionary<string, string> driverParam = GetDriverParam("SILENCE2");
								foreach (KeyValuePair<string, string> item2 in driverParam)
								{
									if (item2.Key != "SILENCE2" && item2.Key != "t")
									{
										continue;
									}
									int result;
									if (int.TryParse(item2.Value, out result))
									{
										Configure.Condition("Game.System.DriverParam", delegate
										{
											Debug.Log("[DriverParam] SILENCE2 t発動:" + result + " enemyNo;" + enemyNo);
										});
										silence2RateCount = result;
									}
								}
							}
						}
						else
						{
							// Normal attack path. It adds the enemy's per-attack tactical point
							// instead of setting a fixed value.
							isTurnCompletedAttackCheckFlag = true;
							AddTacticalPoint(excelEnemyData.AttackAdditionalTacticalPoint);
							bool isCriticalHit = false;
							DamageInfo damageInfo;
							// In 03_Game the player's defense check decides the critical hit.
							// Elsewhere the damage is calculated against the split owner when the
							// target is an adopted split child, falling back to PlayerData, and
							// the element is copied from this enemy.
							if (DfangUtil.GetSceneName() == "03_Game")
							{
								isCriticalHit = PlayerManager.Instance.IfDefenseCriticalHit(excelId);
								damageInfo = CalculationBattle.CalcDamageEnemyToPlayer(this, isCriticalHit);
							}
							else
							{
								isCriticalHit = PVPPlayerManager.Instance.IfDefenseCriticalHit(this, excelId);
								CharacterData owner = ((PlayerData as EnemyClass).IsSplitAdoptedChild() ? PVPPlayerManager.Instance.GetSplitOwner() ?? PlayerData : PlayerData);
								damageInfo = CalculationBattle.CalcDamage(this, owner, isCriticalHit);
								damageInfo.Element = GetElement();
							}
							// Damage modifiers apply in this order: a debug fixed value if the
							// config is above 0, then zero for an invincible target, then
							// power-up, weakening and guard. Power-up and weakening truncate to
							// int before and after scaling, so a BaseNum of 25.6 with power-up 1.5
							// becomes 37, and 25 weakened becomes 7. Zero stays zero through all
							// of them.
							float @float = Configure.GetFloat("Game.DebugFixEnemyDamage");
							if (@float > 0f)
							{
								damageInfo.BaseNum = @float;
							}
							if (PlayerData.IsInvincible)
							{
								damageInfo.BaseNum = 0f;
							}
							if (IsPowerUp)
							{
								damageInfo.BaseNum = (int)((float)(int)damageInfo.BaseNum * powerUpValue);
							}
							if (IsWeakened)
							{
								damageInfo.BaseNum = (int)((float)(int)damageInfo.BaseNum * 0.3f);
							}
							// In 03_Game fang guards scale the damage without truncating it. Any
							// factor below 1 marks the hit as guarded, which is later used to
							// queue P194.
							if (DfangUtil.GetSceneName() == "03_Game")
							{
								float value = PlayerManager.Instance.FangGuardCheck(this);
								damageInfo.BaseNum *= value;
								if (value < 1f)
								{
									damageInfo.IsOnGurad = true;
								}
							}
							damageInfo.IsDirect = true;
							// Attack and critical statistics go to this enemy. Damage statistics
							// go to the enemy found by PVPPlayerManager's targetEnemyNo. A
							// critical queues E33 in 03_Game or P33 elsewhere, placed at the
							// target's position.
							if (isCriticalHit)
							{
								pvpData.attackCountUp();
								pvpData.criticalCountUp();
								EnemyClass enemyClass = PVPEngine.enemyManager.FindEnemy(PVPPlayerManager.Instance.targetEnemyNo);
								enemyClass.pvpData.damageCountUp();
								enemyClass.pvpData.criticalDamageCountUp();
								if (DfangUtil.GetSceneName() == "03_Game")
								{
									COMMAND.DATA cOMMAND4 = new COMMAND.DATA("E33");
									cOMMAND4.targetNo = enemyNo;
									cOMMAND4.FromDirection(PlayerData.position, direction);
									COMMAND.Helper.Add(cOMMAND4);
								}
								else
								{
									COMMAND.DATA cOMMAND5 = new COMMAND.DATA("P33");
									cOMMAND5.targetNo = enemyNo;
									cOMMAND5.FromDirection(PlayerData.position, direction);
									COMMAND.Helper.Add(cOMMAND5);
								}
							}
							else
							{
								pvpData.attackCountUp();
								EnemyClass enemyClass2 = PVPEngine.enemyManager.FindEnemy(PVPPlayerManager.Instance.targetEnemyNo);
								enemyClass2.pvpData.damageCountUp();
							}
							// The hit sound is queued as its own NONE-action command: the critical
							// sound for a critical hit, otherwise the enemy's attack sound.
							if (isCriticalHit)
							{
								COMMAND.DATA cOMMAND6 = new COMMAND.DATA(COMMAND.ACTION.NONE);
								cOMMAND6.SE("criticalHit");
								cOMMAND6.targetNo = enemyNo;
								COMMAND.Helper.Add(cOMMAND6);
							}
							else
							{
								COMMAND.DATA cOMMAND7 = new COMMAND.DATA(COMMAND.ACTION.NONE);
								cOMMAND7.SE(excelEnemyData.AttackSoundName);
								cOMMAND7.targetNo = enemyNo;
								COMMAND.Helper.Add(cOMMAND7);
							}
							// Zero damage to an invincible target queues E08; anything else queues
							// E01. playerHitPoint in dataYml is worked out as current HP minus
							// Num, because the damage itself is applied only after these commands
							// are queued.
							if (damageInfo.Num == 0 && PlayerData.IsInvincible)
							{
								COMMAND.DATA cOMMAND8 = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E08", (StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + damageInfo.Num + "\"}"));
								cOMMAND8.dataYml = StringBufferTemporary.Sbt.i + "{\"playerHitPoint\":" + (PlayerData.hitPoint - damageInfo.Num) + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + damageInfo.Num + "}";
								cOMMAND8.obj = damageInfo;
								cOMMAND8.targetNo = enemyNo;
								cOMMAND8.FromToDirection(position, position, direction);
								COMMAND.Helper.Add(cOMMAND8);
							}
							else
							{
								// A guarded hit that dealt no damage queues P194 ahead of the E01
								// attack.
								if (damageInfo.IsOnGurad && damageInfo.Num <= 0)
								{
									COMMAND.DATA cOMMAND9 = new COMMAND.DATA("P194");
									COMMAND.Helper.Add(cOMMAND9);
								}
								COMMAND.DATA cOMMAND10 = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E01", (StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + damageInfo.Num + "\"}"));
								cOMMAND10.dataYml = StringBufferTemporary.Sbt.i + "{\"playerHitPoint\":" + (PlayerData.hitPoint - damageInfo.Num) + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + damageInfo.Num + "}";
								cOMMAND10.obj = damageInfo;
								cOMMAND10.targetNo = enemyNo;
								cOMMAND10.FromToDirection(position, position, direction);
								COMMAND.Helper.Add(cOMMAND10);
							}
							if (DfangUtil.GetSceneName() == "03_Game")
							{
								// In 03_Game the damage is applied, the attacker is recorded and
								// on-damage abilities fire, in that order.
								PlayerManager.Instance.addDamage(damageInfo);
								if (PlayerManager.Instance.playerClass.playerDamagedEnemyNo == 0)
								{
									PlayerManager.Instance.playerClass.playerDamagedEnemyNo = enemyNo;
								}
								PlayerManager.Instance.BootAbilityOnDamage();
								bool flag4 = false;
								// If the player survives and has a burst BIND reflect, the enemy
								// is bound with UpdateBind(10), or P141 is queued if the enemy is
								// protected. A BIND reflect suppresses the enchant below.
								if (!PlayerData.IsDead && PlayerManager.Instance.GetFangProtectBurstRefrect("BIND") > 0)
								{
									flag4 = true;
									if (!IsProtected("BIND"))
									{
										UpdateBind(10);
									}
									else
									{
										COMMAND.DATA cOMMAND11 = new COMMAND.DATA("P141", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\"}");
										cOMMAND11.FromDirection(position, direction);
										COMMAND.Helper.Add(cOMMAND11);
									}
								}
								// The enchant needs USE_ENCHANT without NotENCHANT, CanInvoke and
								// a successful Prob roll. A skill starting with "{" is shown and
								// used directly. The other form queues E40 and counts only when
								// EnemyEnchantAttack reports true.
								if (!flag4 && !PlayerData.IsDead && IsDriverParam("USE_ENCHANT") && !IsDriverParam("NotENCHANT"))
								{
									SkillCommand skillCommand = new SkillCommand(this, "USE_ENCHANT");
									if (skillCommand.CanInvoke && RogueDataManager.Random.Probability(skillCommand.Prob))
									{
										bool flag5 = false;
										if (skillCommand.SkillJson.StartsWith("{"))
										{
											COMMAND.Helper.Do(delegate
											{
												GameManager.instance.AddMessage(string.Format(skillCommand.Name, Name));
												return 0f;
											});
											COMMAND.Helper.AddSE(skillCommand.Sound);
											ShowEffect("35_EffectSoulInvoke");
											EnchantType type = skillCommand.Type;
											UseSkill(skillCommand.SkillJson, null, type);
											flag5 = true;
										}
										else
										{
											COMMAND.DATA cOMMAND12 = new COMMAND.DATA("E40", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + excelEnemyData.EnchantAttackName + "\"}");
											cOMMAND12.targetNo = enemyNo;
											cOMMAND12.FromToDirection(position, position, direction);
											COMMAND.Helper.Add(cOMMAND12);
											COMMAND.Helper.AddSE(excelEnemyData.EnchantAttackSoundName);
											if (PlayerManager.Instance.EnemyEnchantAttack(this))
											{
												flag5 = true;
											}
										}
										// After a successful old-format enchant, SILENCE2 entries
										// keyed "SILENCE2" or "e" set NotENCHANT with that number
										// in its "turn" value.
										if (flag5 && IsDriverParam("SILENCE2") && !skillCommand.IsNewFormat)
										{
											Dictionary<string, string> driverParam2 = GetDriverParam("SILENCE2");
											foreach (KeyValuePair<string, string> item3 in driverParam2)
											{
												if (item3.Key != "SILENCE2" && item3.Key != "e")
												{
													continue;
												}
												int result2;
												if (int.TryParse(item3.Value, out result2))
												{
													Configure.Condition("Game.System.DriverParam", delegate
													{
														Debug.Log("[DriverParam] SILENCE2 e発動:" + result2 + " enemyNo;" + enemyNo);
													});
													Dictionary<string, string> driverParam3 = new Dictionary<string, string>
													{
														{
															"turn",
															result2.ToString()
														}
													};
													UpdateDriverParam("NotENCHANT", driverParam3);
												}
											}
										}
									}
								}
								// CheckFangCounter runs before the SILENCE2 test, so a counter
								// happens whether or not SILENCE2 is present. SILENCE2 only
								// decides whether entries keyed "SILENCE2" or "c" then set
								// NotCOUNTER for that many turns.
								if (!PlayerManager.Instance.playerClass.IsDead && !IsDriverParam("NotCOUNTER") && PlayerManager.Instance.CheckFangCounter(this) && IsDriverParam("SILENCE2"))
								{
									Dictionary<string, string> driverParam4 = GetDriverParam("SILENCE2");
									foreach (KeyValuePair<string, string> item4 in driverParam4)
									{
										if (item4.Key != "SILENCE2" && item4.Key != "c")
										{
											continue;
										}
										int result3;
										if (int.TryParse(item4.Value, out result3))
										{
											Configure.Condition("Game.System.DriverParam", delegate
											{
												Debug.Log("[DriverParam] SILENCE2 c発動:" + result3 + " enemyNo;" + enemyNo);
											});
											Dictionary<string, string> driverParam5 = new Dictionary<string, string>
											{
												{
													"turn",
													result3.ToString()
												}
											};
											UpdateDriverParam("NotCOUNTER", driverParam5);
										}
									}
								}
							}
							else
							{
								// In PVP the damage goes to the split owner when this side is not
								// the split owner, falling back to PlayerData. enemyNo2 is
								// captured before the damage is applied.
								CharacterData characterData = PlayerData;
								if (!PVPPlayerManager.Instance.IsSplitOwner())
								{
									characterData = PVPPlayerManager.Instance.GetSplitOwner() ?? PlayerData;
								}
								int enemyNo2 = ((EnemyClass)characterData).enemyNo;
								characterData.AddDamage(damageInfo);
								pvpData.yoDamageAdd(damageInfo.Num);
								((EnemyClass)characterData).pvpData.hiDamageAdd(damageInfo.Num);
								((EnemyClass)characterData).IsBeforeWasAttackedSleepParalysis();
								// This mirrors the 03_Game enchant with two differences: the skill
								// text is trimmed before the "{" check, and any success also
								// counts a special.
								if (!characterData.IsDead && IsDriverParam("USE_ENCHANT") && !IsDriverParam("NotENCHANT"))
								{
									SkillCommand skillCommand2 = new SkillCommand(this, "USE_ENCHANT");
									if (skillCommand2.CanInvoke && RogueDataManager.Random.Probability(skillCommand2.Prob))
									{
										bool flag6 = false;
										if (skillCommand2.SkillJson.Trim().StartsWith("{"))
										{
											COMMAND.Helper.Do(delegate
											{
												GameManager.instance.AddMessage(string.Format(skillCommand2.Name, Name));
												return 0f;
											});
											COMMAND.Helper.AddSE(skillCommand2.Sound);
											ShowEffect("35_EffectSoulInvoke");
											EnchantType type2 = skillCommand2.Type;
											UseSkill(skillCommand2.SkillJson, null, type2);
											flag6 = true;
										}
										else
										{
											COMMAND.DATA cOMMAND13 = new COMMAND.DATA("E40", StringBufferTemporary.Sbt.i + "{\"0\":\"" + Name + "\",\"1\":\"" + excelEnemyData.EnchantAttackName + "\"}");
											cOMMAND13.targetNo = enemyNo;
											cOMMAND13.FromToDirection(position, position, direction);
											COMMAND.Helper.Add(cOMMAND13);
											COMMAND.Helper.AddSE(excelEnemyData.EnchantAttackSoundName);
											if (PlayerManager.Instance.EnemyEnchantAttack(this))
											{
												flag6 = true;
											}
										}
										if (flag6)
										{
											pvpData.specialCountUp();
											if (IsDriverParam("SILENCE2") && !skillCommand2.IsNewFormat)
											{
												Dictionary<string, string> driverParam6 = GetDriverParam("SILENCE2");
												foreach (KeyValuePair<string, string> item5 in driverParam6)
												{
													if (item5.Key != "SILENCE2" && item5.Key != "e")
													{
														continue;
													}
													int result4;
													if (int.TryParse(item5.Value, out result4))
													{
														Configure.Condition("Game.System.DriverParam", delegate
														{
															Debug.Log("[DriverParam] SILENCE2 e発動:" + result4 + " enemyNo;" + enemyNo);
														});
														Dictionary<string, string> driverParam7 = new Dictionary<string, string>
														{
															{
																"turn",
																result4.ToString()
															}
														};
														UpdateDriverParam("NotENCHANT", driverParam7);
													}
												}
											}
										}
									}
								}
								// Because of short-circuit evaluation, AfterAttacked runs only for
								// a living target without NotCOUNTER. A true result counts a
								// special and may set NotCOUNTER from SILENCE2 "c" entries.
								if (!characterData.IsDead && !IsDriverParam("NotCOUNTER") && ((EnemyClass)characterData).AfterAttacked())
								{
									pvpData.specialCountUp();
									if (IsDriverParam("SILENCE2"))
									{
										Dictionary<string, string> driverParam8 = GetDriverParam("SILENCE2");
										foreach (KeyValuePair<string, string> item6 in driverParam8)
										{
											if (item6.Key != "SILENCE2" && item6.Key != "c")
											{
												continue;
											}
											int result5;
											if (int.TryParse(item6.Value, out result5))
											{
												Configure.Condition("Game.System.DriverParam", delegate
												{
													Debug.Log("[DriverParam] SILENCE2 c発動:" + result5 + " enemyNo;" + enemyNo);
												});
												Dictionary<string, string> driverParam9 = new Dictionary<string, string>
												{
													{
														"turn",
														result5.ToString()
													}
												};
												UpdateDriverParam("NotCOUNTER", driverParam9);
											}
										}
									}
								}
								// With cover parties, a party 2 victim at game end after a PVP
								// skill is marked as a ghost instead of being killed. The method
								// then returns at once, skipping the kill handling and any second
								// swing.
								if (characterData.IsDead)
								{
									if (((PVPManager)GameManager.Instance).IsCoverParty)
									{
										EnemyClass enemyClass3 = PVPEngine.enemyManager.FindEnemy(enemyNo2);
										if (enemyClass3.pvpData.partyNo == 2 && PVPEngine.rule.IsEndGame() && PVPEngine.Instance.IsUsedPvpSkill)
										{
											if (Configure.GetBool("Dev"))
											{
												Debug.Log("no:" + enemyClass3.enemyNo + "/not killed: " + enemyClass3.hitPoint + "/param:" + enemyClass3.DriverParamToString());
											}
											int targetNo = enemyClass3.enemyNo;
											EnemyClass enemyClass4 = PVPEnemyManager.Instance.enemyClasses[targetNo];
											// For a split child the ghost is the BIGBOSS of party
											// 2. The loop keeps the last one found, and if none is
											// found the earlier charaBossEnemyNo stays. If that
											// boss is already a ghost, the method returns with
											// nothing queued.
											if (enemyClass4.IsSplitChild())
											{
												List<RoguePVP.Character> list3 = PVPEngine.characters.FindInParty(2);
												foreach (RoguePVP.Character item7 in list3)
												{
													if (item7.enemyClass.IsDriverParam("BIGBOSS"))
													{
														PVPManager.GetPVPInstance().charaBossEnemyNo = item7.enemyNo;
													}
												}
												targetNo = PVPManager.GetPVPInstance().charaBossEnemyNo;
												EnemyClass enemyClass5 = PVPEngine.enemyManager.FindEnemy(targetNo);
												if (enemyClass5.IsGhost)
												{
													return true;
												}
												enemyClass5.IsGhost = true;
											}
											else
											{
												enemyClass3.IsGhost = true;
											}
											COMMAND.Helper.Add(new COMMAND.DATA("E187")
											{
												targetNo = targetNo
											});
											if (Configure.GetBool("Dev"))
											{
												EnemyClass enemyClass6 = PVPEngine.enemyManager.FindEnemy(targetNo);
												Debug.Log("Set Target:" + targetNo + "/ param:" + enemyClass6.DriverParamToString());
											}
											// These engine fields tell the PVP engine to skip to
											// the next turn with this target, position and
											// direction.
											PVPEngine.Instance.IsSkipTurnToNext = true;
											PVPEngine.Instance.TargetEnemyNo = targetNo;
											PVPEngine.Instance.FromPos = characterData.position;
											PVPEngine.Instance.FromDir = characterData.direction;
											return true;
										}
									}
									// Normal kill. The message id comes from the victim's Message
									// driver param "Destroy", or P04 if it has none, and is passed
									// in dataYml along with addTime 2000.
									pvpData.killCountUp();
									EnemyClass enemyClass7 = PVPEngine.enemyManager.FindEnemy(enemyNo2);
									string text2 = "P04";
									Dictionary<string, string> driverParam10 = enemyClass7.GetDriverParam("Message");
									if (driverParam10.ContainsKey("Destroy"))
									{
										text2 = driverParam10["Destroy"];
									}
									COMMAND.Helper.AddSE(enemyClass7.ExcelData.DeadSoundName);
									COMMAND.DATA cOMMAND14 = new COMMAND.DATA(COMMAND.ACTION.NONE, "P04", (StringBufferTemporary.Sbt.i + "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(enemyClass7.excelId) + "\"}"));
									cOMMAND14.dataYml = StringBufferTemporary.Sbt.i + "{\"messageId\":\"" + text2 + "\",\"addTime\":2000}";
									cOMMAND14.targetNo = enemyNo2;
									cOMMAND14.FromToDirection(position, characterData.position, characterData.direction);
									COMMAND.Helper.Add(cOMMAND14);
									CheckSkillOnDie(enemyClass7);
								}
								// This runs after the damage and kill handling, whether or not the
								// target died.
								if (((EnemyClass)characterData).IsSplitParam())
								{
									PVPPlayerManager.Instance.CopySplitAll(characterData);
								}
							}
						}
					}
				}
			}
			// Reached after all swings, on every path that did not return early.
			return true;
		}
	}
}
