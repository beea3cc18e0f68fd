/*
 * Decides the player's next step by turning the current input and status effects into a target
 * cell, a facing and an attack cell stored on playerClass, and then setting
 * RogueEngine.Instance.phase. turnDecision first resets the per-turn flags. It then handles, in
 * order, death, an empty turn counter, forced idling, stun or paralysis, a pending command
 * parameter and confusion. Otherwise it walks a priority chain of input checks in which the first
 * match wins. Actions that use up the turn set commandCheck, and the final block maps isAttackFlag
 * and isMoveFlag to the attack, action or enemy-decision phase; menu and system inputs only queue
 * COMMAND entries and leave the phase as it was. searchDirection and StopDashMode are small
 * helpers that share the same InputManager emulation and COMMAND queue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RogueLib
{
	public partial class PlayerManager
	{
		/// <summary>
		/// プレイヤーの行動処理を決定する
		/// </summary>
		public void turnDecision()
		{
			// The four managers are singletons fetched once per call; map supplies walkability and
			// occupancy for the movement branches, and enemyManager is only used to call Ramming
			// on a bumped enemy.
			RogueEngine engine = RogueEngine.Instance;
            InputManager input = InputManager.Instance;
			MapManager map = MapManager.Instance;
			EnemyManager enemyManager = EnemyManager.Instance;

			//プレイヤーが死んでいたら何もせず進める
			if(playerClass.IsDead)
			{
				// The two death commands are queued only once, guarded by isSendDeadCommandFlag,
				// while the phase is forced to PLAYER_ALLDEAD on every call, so nothing below runs
				// for a dead player.
				if(!isSendDeadCommandFlag)
				{
					isSendDeadCommandFlag = true;
					{
						// Both death commands are aimed from the current position along the
						// current facing, and P13 is queued before KNOCKOUT.
						COMMAND.DATA data = new COMMAND.DATA("P13");
						data.FromDirection(playerClass.position, playerClass.direction);
						COMMAND.Helper.Add(data);
					}
					{
						COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.KNOCKOUT);
						data.FromDirection(playerClass.position, playerClass.direction);
						COMMAND.Helper.Add(data);
					}
				}
				engine.phase = PHASE.PLAYER_ALLDEAD;
				return;
			}
			// Emulated input left over from a pass-till-next-turn request is discarded before that
			// flag is cleared below.
			if(isPassTillNextTurnFlag)
			{
				input.ClearEmurate();
			}

			// Every call starts from a clean slate: the flags are cleared and the attack cell,
			// move target and new facing are reset to the current position and direction, so a
			// branch that changes none of them yields a turn in place. For example, at (5,5)
			// facing EAST, a plain attack later only adds 1 to saveAttackPosition.x, giving (6,5).
			isAttackFlag = false;
			isMoveFlag = false;
			isSkipFlag = false;
			isPassTillNextTurnFlag = false;
			playerClass.saveAttackPosition.Set(playerClass.position);
			playerClass.saveNewPosition.Set(playerClass.position);
			playerClass.saveNewDirection = playerClass.direction;
			// With no turns left the player idles: an IDLE command is queued and control goes
			// straight to enemy decision without reading any input.
			if(playerClass.turnCounter < 1)
			{
				engine.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
				COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.IDLE);
				data.FromDirection(playerClass.position, playerClass.direction);
				COMMAND.Helper.Add(data);
				return;
			}
			// Input is polled only after the turn counter check, so no input is consumed on a turn
			// the player cannot act.
			input.OnUpdate();
			// After a reset request the method waits until every input is released. While anything
			// is held it returns without changing the phase, and only a call with nothing pushed
			// clears isResetInputWaitFlag.
			if(isResetInputWaitFlag)
			{
				input.ClearEmurate();
				if(input.isPushAny())
				{
					return;
				}
				isResetInputWaitFlag = false;
			}

			// Set only by branches whose input uses up the turn; while it stays false the final
			// dispatch block is skipped and the phase is left untouched.
			bool commandCheck = false;

			// Stage-start passive skills fire once: the event variable is 0 until this block sets
			// it to 1, the block also needs IsMainLoop, and the trigger name depends on whether
			// stageStepCount is still 0.
			if(MapManager.GetEventCommandVariable("BOOTSTAGESTARTSKILL") == 0 && RogueEngine.Instance.IsMainLoop)
			{
				if(RogueEngine.Instance.SystemData.stageStepCount == 0)
				{
					CollectInvokePskills("on_start2");
				}
				else
				{
					CollectInvokePskills("on_start3");
				}
				MapManager.SetEventCommandVariable("BOOTSTAGESTARTSKILL", 1);
			}

			// When DoNotSleep is false the player idles: emulated input is dropped, an IDLE
			// command is queued, turnCounter is zeroed, and the method returns before the final
			// dispatch, so the phase is not set here.
			if(!playerClass.DoNotSleep)
			{
				if(input.IsEmurateing())
				{
					input.ClearEmurate();
				}
				commandCheck = true;
				isMoveFlag = true;
				isSkipFlag = true;

				COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.IDLE);
				data.FromDirection(playerClass.position, playerClass.direction);
				COMMAND.Helper.Add(data);

				playerClass.turnCounter = 0;
				return;
			}
			// 睡眠、麻痺確認
			else if(playerClass.stunRateCount != 0 || playerClass.paralysisRateCount != 0)
			{
				if(input.IsEmurateing())
				{
					input.ClearEmurate();
				}
				engine.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
				COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.IDLE);
				data.FromDirection(playerClass.position, playerClass.direction);
				COMMAND.Helper.Add(data);

				playerClass.turnCounter = 0;
			}
			else if(commandParams[0] != 0)
			{
				input.ClearEmurate();
				engine.phase = PHASE.PLAYER_ACTION;
			}
			//混乱の処理
			else if(playerClass.IsConfuse)
			{
				if(input.isPushSkip())
				{
					commandCheck = true;
					isMoveFlag = true;
					isSkipFlag = true;
					input.SetSkipWait();
				}
				else if(input.isPushShot())
				{
					setItemShot();
					commandCheck = true;
				}
				else if(input.isPushStatus())
				{
					COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S02");
				}
				else if(input.isPushLogs())
				{
					COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S23");
				}
				else if(input.isPushMap())
				{
					COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S34");
				}
				else if(input.isPushDirection())
				{
					if(input.isDirectionNORTHWEST())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.NORTHWEST;
					}
					else if(input.isDirectionNORTHEAST())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.NORTHEAST;
					}
					else if(input.isDirectionSOUTHWEST())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
					}
					else if(input.isDirectionSOUTHEAST())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
					}
					else if(input.isDirectionNORTH())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.NORTH;
					}
					else if(input.isDirectionSOUTH())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.SOUTH;
					}
					else if(input.isDirectionEAST())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.EAST;
					}
					else if(input.isDirectionWEST())
					{
						commandCheck = true;
						playerClass.saveNewDirection = DIRECTION.WEST;
					}
				}
				else if(input.isPushAttack())
				{
					// The attack direction is a random entry from DirectionHelper.dir8, and the
					// cell offset follows from it; for NORTHEAST at (5,5) the target becomes
					// (6,4). The final else covers SOUTH.
					playerClass.saveNewDirection = DirectionHelper.dir8[RogueDataManager.Random.RangeInt(0, 8)];
					commandCheck = true;
					isAttackFlag = true;
					if(playerClass.saveNewDirection == DIRECTION.EAST)
					{
						playerClass.saveAttackPosition.x += 1;
					}
					else if(playerClass.saveNewDirection == DIRECTION.WEST)
					{
						playerClass.saveAttackPosition.x -= 1;
					}
					else if(playerClass.saveNewDirection == DIRECTION.NORTH)
					{
						playerClass.saveAttackPosition.y -= 1;
					}
					else if(playerClass.saveNewDirection == DIRECTION.NORTHWEST)
					{
						playerClass.saveAttackPosition.x -= 1;
						playerClass.saveAttackPosition.y -= 1;
					}
					else if(playerClass.saveNewDirection == DIRECTION.SOUTHWEST)
					{
						playerClass.saveAttackPosition.x -= 1;
						playerClass.saveAttackPosition.y += 1;
					}
					else if(playerClass.saveNewDirection == DIRECTION.NORTHEAST)
					{
						playerClass.saveAttackPosition.x += 1;
						playerClass.saveAttackPosition.y -= 1;
					}
					else if(playerClass.saveNewDirection == DIRECTION.SOUTHEAST)
					{
						playerClass.saveAttackPosition.x += 1;
						playerClass.saveAttackPosition.y += 1;
					}
					else
					{
						playerClass.saveAttackPosition.y += 1;
					}
				}
				else if(input.isPushMove())
				{
					// A move input is ignored while the UI skip button reports a press;
					// commandCheck stays false, so the phase is unchanged.
					bool isSkipButton = false;
					GameObject skipButton = GameObject.Find("UIController");
					if(skipButton != null)
					{
						UIController uiscript = skipButton.GetComponent<UIController>();
						if(uiscript != null)
						{
							isSkipButton = uiscript.IsSkipButtonPress();
						}
					}
					if(!isSkipButton)
					{
						// moveList collects a code for every neighbour the player may enter. Codes
						// 0 to 3 are the diagonals NW, SW, NE and SE, and each also needs its bit
						// (4, 128, 1, 32) set in the current cell's walkMoveBit. Codes 4 to 7 are
						// W, N, E and S and need only isMovablePlayer. A bound player, with
						// bindRateCount not 0, gets an empty list.
						List<int> moveList = new List<int>();
						if(playerClass.bindRateCount == 0)
						{
							if(map.isMovablePlayer(playerClass.position.x - 1, playerClass.position.y - 1) == true
								&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 4) != 0))
							{
								moveList.Add(0);
							}
							if(map.isMovablePlayer(playerClass.position.x - 1, playerClass.position.y + 1) == true
								&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 128) != 0))
							{
								moveList.Add(1);
							}
							if(map.isMovablePlayer(playerClass.position.x + 1, playerClass.position.y - 1) == true
								&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 1) != 0))
							{
								moveList.Add(2);
							}
							if(map.isMovablePlayer(playerClass.position.x + 1, playerClass.position.y + 1) == true
								&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 32) != 0))
							{
								moveList.Add(3);
							}
							if(map.isMovablePlayer(playerClass.position.x - 1, playerClass.position.y) == true)
							{
								moveList.Add(4);
							}
							if(map.isMovablePlayer(playerClass.position.x, playerClass.position.y - 1) == true)
							{
								moveList.Add(5);
							}
							if(map.isMovablePlayer(playerClass.position.x + 1, playerClass.position.y) == true)
							{
								moveList.Add(6);
							}
							if(map.isMovablePlayer(playerClass.position.x, playerClass.position.y + 1) == true)
							{
								moveList.Add(7);
							}
						}
						if(moveList.Count > 0)
						{
							// One code is picked at random and applied to saveNewPosition and
							// saveNewDirection; for example, code 2 from (5,5) targets (6,4)
							// facing NORTHEAST.
							int hitNumber = moveList[RogueDataManager.Random.RangeInt(0, moveList.Count)];
							if(hitNumber == 0)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.NORTHWEST;
								isMoveFlag = true;
								playerClass.saveNewPosition.x -= 1;
								playerClass.saveNewPosition.y -= 1;
							}
							else if(hitNumber == 1)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
								isMoveFlag = true;
								playerClass.saveNewPosition.x -= 1;
								playerClass.saveNewPosition.y += 1;
							}
							else if(hitNumber == 2)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.NORTHEAST;
								isMoveFlag = true;
								playerClass.saveNewPosition.x += 1;
								playerClass.saveNewPosition.y -= 1;
							}
							else if(hitNumber == 3)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
								isMoveFlag = true;
								playerClass.saveNewPosition.x += 1;
								playerClass.saveNewPosition.y += 1;
							}
							else if(hitNumber == 4)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.WEST;
								isMoveFlag = true;
								playerClass.saveNewPosition.x -= 1;
							}
							else if(hitNumber == 5)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.NORTH;
								isMoveFlag = true;
								playerClass.saveNewPosition.y -= 1;
							}
							else if(hitNumber == 6)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.EAST;
								isMoveFlag = true;
								playerClass.saveNewPosition.x += 1;
							}
							else if(hitNumber == 7)
							{
								commandCheck = true;
								playerClass.saveNewDirection = DIRECTION.SOUTH;
								isMoveFlag = true;
								playerClass.saveNewPosition.y += 1;
							}
						}
						else
						{
							// With nowhere to go, or while bound, the confused move becomes a skip
							// that still uses up the turn and leaves the position unchanged.
							commandCheck = true;
							isMoveFlag = true;
							isSkipFlag = true;
						}
					}
				}
			}
			//ツノ左隊列
			else if(input.SelectFangLeft())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S24");
                return;
			}
			//ツノ右隊列
			else if(input.SelectFangRight())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S25");
                return;
			}
			else if(input.isPushSkip())
			{
				commandCheck = true;
				isMoveFlag = true;
				isSkipFlag = true;
				input.SetSkipWait();
			}
			else if(input.isPushShot())
			{
				setItemShot();
				commandCheck = true;
			}
			else if(input.isPushUpPickup())
			{
				setItemPickUp();
				commandCheck = true;
			}
			else if(input.isPushUse())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S38");
			}
			else if(input.isPushStatus())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S02");
			}
			else if(input.isPushLogs())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S23");
			}
			else if(input.isPushMap())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S34");
			}
			else if(input.SelectCloseSkillDiaLog())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S27");
			}
			else if(input.SelectOkSkillDiaLog())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S28");
			}
			else if(input.SelectInventoryUp())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S30");
			}
			else if(input.SelectInventoryDown())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S31");
			}
			else if(input.SelectInventoryLeft())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S32");
			}
			else if(input.SelectInventoryRight())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S33");
			}
			else if(input.isUseItem())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S35");
			}
			else if(input.isThrowItem())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S36");
			}
			else if(input.isFairyAuto())
			{
				COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S37");
			}
			else if(input.isPushAttack())
			{
				commandCheck = true;
				isAttackFlag = true;
				if(playerClass.saveNewDirection == DIRECTION.EAST)
				{
					playerClass.saveAttackPosition.x += 1;
				}
				else if(playerClass.saveNewDirection == DIRECTION.WEST)
				{
					playerClass.saveAttackPosition.x -= 1;
				}
				else if(playerClass.saveNewDirection == DIRECTION.NORTH)
				{
					playerClass.saveAttackPosition.y -= 1;
				}
				else if(playerClass.saveNewDirection == DIRECTION.NORTHWEST)
				{
					playerClass.saveAttackPosition.x -= 1;
					playerClass.saveAttackPosition.y -= 1;
				}
				else if(playerClass.saveNewDirection == DIRECTION.SOUTHWEST)
				{
					playerClass.saveAttackPosition.x -= 1;
					playerClass.saveAttackPosition.y += 1;
				}
				else if(playerClass.saveNewDirection == DIRECTION.NORTHEAST)
				{
					playerClass.saveAttackPosition.x += 1;
					playerClass.saveAttackPosition.y -= 1;
				}
				else if(playerClass.saveNewDirection == DIRECTION.SOUTHEAST)
				{
					playerClass.saveAttackPosition.x += 1;
					playerClass.saveAttackPosition.y += 1;
				}
				else
				{
					playerClass.saveAttackPosition.y += 1;
				}
			}
			else if(input.isPushLook())
			{
				commandCheck = true;
				if(input.isLookNORTHEAST())
				{
					playerClass.saveNewDirection = DIRECTION.NORTHEAST;
				}
				else if(input.isLookNORTHWEST())
				{
					playerClass.saveNewDirection = DIRECTION.NORTHWEST;
				}
				else if(input.isLookSOUTHEAST())
				{
					playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
				}
				else if(input.isLookSOUTHWEST())
				{
					playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
				}
				else if(input.isLookNORTH())
				{
					playerClass.saveNewDirection = DIRECTION.NORTH;
				}
				else if(input.isLookSOUTH())
				{
					playerClass.saveNewDirection = DIRECTION.SOUTH;
				}
				else if(input.isLookEAST())
				{
					playerClass.saveNewDirection = DIRECTION.EAST;
				}
				else if(input.isLookWEST())
				{
					playerClass.saveNewDirection = DIRECTION.WEST;
				}
			}
			else if(input.isPushDirection())
			{
				if(input.isDirectionNORTHWEST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.NORTHWEST;
				}
				else if(input.isDirectionNORTHEAST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.NORTHEAST;
				}
				else if(input.isDirectionSOUTHWEST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
				}
				else if(input.isDirectionSOUTHEAST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
				}
				else if(input.isDirectionNORTH())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.NORTH;
				}
				else if(input.isDirectionSOUTH())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.SOUTH;
				}
				else if(input.isDirectionEAST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.EAST;
				}
				else if(input.isDirectionWEST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.WEST;
				}
			}
			else
			{
				// With no other input matched, a pressed direction means a step. Each case sets
				// the facing and moves saveNewPosition one cell when the target is walkable, with
				// diagonals also needing their walkMoveBit bit. When bindRateCount is not 0 it
				// marks bind instead of moving.
				bool bind = false;

				if(input.isDirectionNORTHWEST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.NORTHWEST;
					if(map.isMovablePlayer(playerClass.position.x - 1, playerClass.position.y - 1) == true
						&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 4) != 0))
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.x -= 1;
							playerClass.saveNewPosition.y -= 1;
						}
						else
						{
							bind = true;
						}
					}

					// If the step did not happen and an enemy occupies the target cell, emulated
					// input is cleared and Ramming is called. A true result turns the bump into a
					// move, so enemies act next; false leaves a turn that goes to PLAYER_ACTION.
					int enemyNo = map.mapArray[playerClass.position.x - 1, playerClass.position.y - 1].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}
				else if(input.isDirectionSOUTHWEST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.SOUTHWEST;
					if(map.isMovablePlayer(playerClass.position.x - 1, playerClass.position.y + 1) == true
						&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 128) != 0))
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.x -= 1;
							playerClass.saveNewPosition.y += 1;
						}
						else
						{
							bind = true;
						}
					}

					int enemyNo = map.mapArray[playerClass.position.x - 1, playerClass.position.y + 1].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}
				else if(input.isDirectionNORTHEAST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.NORTHEAST;
					if(map.isMovablePlayer(playerClass.position.x + 1, playerClass.position.y - 1) == true
						&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 1) != 0))
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.x += 1;
							playerClass.saveNewPosition.y -= 1;
						}
						else
						{
							bind = true;
						}
					}

					int enemyNo = map.mapArray[playerClass.position.x + 1, playerClass.position.y - 1].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}
				else if(input.isDirectionSOUTHEAST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.SOUTHEAST;
					if(map.isMovablePlayer(playerClass.position.x + 1, playerClass.position.y + 1) == true
						&& ((map.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit & 32) != 0))
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.x += 1;
							playerClass.saveNewPosition.y += 1;
						}
						else
						{
							bind = true;
						}
					}

					int enemyNo = map.mapArray[playerClass.position.x + 1, playerClass.position.y + 1].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}
				else if(input.isDirectionWEST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.WEST;
					if(map.isMovablePlayer(playerClass.position.x - 1, playerClass.position.y) == true)
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.x -= 1;
						}
						else
						{
							bind = true;
						}
					}

					int enemyNo = map.mapArray[playerClass.position.x - 1, playerClass.position.y].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}
				else if(input.isDirectionNORTH())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.NORTH;
					if(map.isMovablePlayer(playerClass.position.x, playerClass.position.y - 1) == true)
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.y -= 1;
						}
						else
						{
							bind = true;
						}
					}

					int enemyNo = map.mapArray[playerClass.position.x, playerClass.position.y - 1].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}
				else if(input.isDirectionEAST())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.EAST;
					if(map.isMovablePlayer(playerClass.position.x + 1, playerClass.position.y) == true)
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.x += 1;
						}
						else
						{
							bind = true;
						}
					}

					int enemyNo = map.mapArray[playerClass.position.x + 1, playerClass.position.y].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}
				else if(input.isDirectionSOUTH())
				{
					commandCheck = true;
					playerClass.saveNewDirection = DIRECTION.SOUTH;
					if(map.isMovablePlayer(playerClass.position.x, playerClass.position.y + 1) == true)
					{
						if(playerClass.bindRateCount == 0)
						{
							isMoveFlag = true;
							playerClass.saveNewPosition.y += 1;
						}
						else
						{
							bind = true;
						}
					}

					int enemyNo = map.mapArray[playerClass.position.x, playerClass.position.y + 1].enemyNo;
					if(!isMoveFlag && enemyNo != 0)
					{
						input.ClearEmurate();
						if(enemyManager.enemyClasses[enemyNo].Ramming())
						{
							isMoveFlag = true;
						}
					}
				}

				// A bound step still uses up the turn as a skip: the position is unchanged, and a
				// P105 command is queued with playerClass.Name inside a JSON object under key "0".
				if(bind)
				{
					isMoveFlag = true;
					isSkipFlag = true;
					COMMAND.Helper.Add("P105", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
				}
			}

			// Attack takes precedence over move, and a turn that does neither goes to
			// PLAYER_ACTION; for example, a confused skip sets isMoveFlag and lands on
			// ATTACK_ENEMY_ACTION_DECISION. NextEmurate is advanced only for inputs that use up
			// the turn.
			if(commandCheck)
			{
				input.NextEmurate();
				if(isAttackFlag)
				{
					RogueEngine.Instance.phase = PHASE.PLAYER_ATTACK;
				}
				else if(!isMoveFlag)
				{
					RogueEngine.Instance.phase = PHASE.PLAYER_ACTION;
				}
				else
				{
					RogueEngine.Instance.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
				}
			}
		}

		/// <summary>
		/// プレイヤーのダッシュ状態を止める
		/// </summary>
		public void StopDashMode()
		{
			// Stopping the dash only clears the InputManager's emulated input; no player state is
			// changed here.
			InputManager.Instance.ClearEmurate();
		}

		/// <summary>
		/// 方向を調べる
		/// </summary>
		/// <param name="autoFlag">見つけた方向へ自動で向くか</param>
		public DIRECTION searchDirection(bool autoFlag)
		{
			// A locked facing short-circuits the search and returns the current direction without
			// queuing anything.
			if(playerClass.isLockDirectionFlag)
			{
				return playerClass.direction;
			}

			// When a direction is found and autoFlag is true, setPlayerDirection turns the player
			// and an S04 SYSTEM command is queued with the direction it returned. The searched
			// value is what gets returned, and NONE passes through unchanged when nothing is
			// found.
			DIRECTION length = getSearchDirection();
			if(length != DIRECTION.NONE && autoFlag)
			{
				DIRECTION dir = setPlayerDirection(length, false);
				COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S04");
				data.FromDirection(playerClass.position, dir);
				COMMAND.Helper.Add(data);
			}

			return length;
		}
	}
}
