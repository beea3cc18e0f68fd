/*
 * Carries out the player action chosen in the decision phase. The command code in commandParams[0]
 * selects the action, and commandParams[1] (plus commandParams[2] for code 13) names the bag slot,
 * floor item or fang it works on. Each branch stops dash mode, resets the code to 0, and then
 * checks and changes state through MapManager, EnemyManager and the master item data. Its
 * messages, sounds and system entries go to Helper in the order they should play. Afterwards the
 * facing is set from saveNewDirection, and the engine moves to enemy decision if the action used
 * the turn, or back to player decision if it did not.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using RogueLib;
using RogueLib.MENU;
using RogueLib.SAVE;
using RogueLib.COMMAND;
using DATA = RogueLib.COMMAND.DATA;
using RogueLib.RESULT;
using RogueLib.MAP;
using RogueLib.PLAYER;
using RogueLib.ENEMY;
using RogueLib.STATUS;
using static RogueLib.DIRECTION;
using RogueLib.INSPECT;
using RogueLib.NETWORK;
using CodeStage.AntiCheat.ObscuredTypes;
using Pellevo.Stepper.RogueCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pellevo.Stepper.Modules;
using RenriRia.CS;
using Pellevo.Stepper;
using Crosstales.FB;
using Random = UnityEngine.Random;

namespace RogueLib
{
	public partial class PlayerManager
	{
		/******************************************************************/
		/*!
		@brief 行動決定フェーズで決定したプレイヤーの行動を行う
		@param void
		@return void
		*/
		/******************************************************************/
		public void turnAction() {
			// Becomes true when the command used up the turn. At the end it sends the engine to
			// ATTACK_ENEMY_ACTION_DECISION; while false the player is asked for another action.
			bool actionGood = false;
			// Only the underfoot check (code 4) sets this, when a goal command runs. It keeps the
			// phase that branch chose instead of overwriting it at the end.
			bool actionGoodDontNextPhase = false;

			// Code 1 swings a staff from the bag. commandParams[1] is a 1-based bag slot; 0 means
			// use the equipped swing item. Codes with no branch here (0, 5, above 13) do nothing
			// and return to player decision.
			if( this.commandParams[0] == 1 ) {
				this.StopDashMode();
				// Resetting the code means a later call does nothing unless a new command is
				// written into commandParams.
				this.commandParams[0] = 0;

				int inventoryNo = this.commandParams[1];
				// With no slot given, the first eight bag entries are scanned for an equipped item
				// whose master data has IsSwing. Its itemNo becomes the slot, which is used
				// 1-based below: itemNo 3 selects bag[2].
				if( inventoryNo == 0 ) {
					for( int i = 0; i < 8; ++i ) {
						if( playerClass.bag[i].isEquipmentBit != 0 ) {
							Master.Item excelParam = ExcelDataManager.Instance.GetItemData(playerClass.bag[i].excelId);
							if( excelParam.IsSwing ) {
								inventoryNo = playerClass.bag[i].itemNo;
								break;
							}
						}
					}
				}

				// If nothing was found, inventoryNo stays 0, no action runs and actionGood stays
				// false.
				if( inventoryNo != 0 ) {
					Master.Item itemParam = ExcelDataManager.Instance.GetItemData(playerClass.bag[inventoryNo-1].excelId);
					// Only swing items whose FittingType is exactly "staff" act. Any other slot
					// leaves the turn unused.
					if( itemParam.IsSwing && itemParam.FittingType == ("staff") ) {
						// Using an unidentified staff identifies it and queues an S21 system entry
						// carrying the item code.
						if( !playerClass.bag[inventoryNo - 1].IsJudge ) {
							playerClass.bag[inventoryNo - 1].IsJudge = true;
							DATA pData1 = new DATA( ACTION.SYSTEM, "S21" );
							pData1.dataYml = "{\"itemCode\":\""+playerClass.bag[inventoryNo - 1].ExcelData.ItemCode+"\"}";
							Helper.Add( pData1 );
						}
						string itemName = this.getInventoryName(inventoryNo);
						if(playerClass.bag[inventoryNo - 1].durability > 0 ) {
							Helper.AddSE(itemParam.SoundName);
							this.playerClass.IsUsedItem = true;
							var attackNoEffect = new DATA("P37", "{\"0\":\""+this.playerClass.Name+"\",\"1\":\""+itemName+"\"}");
							attackNoEffect.itemNo = itemParam.Id;
							attackNoEffect.FromToDirection(playerClass.position, playerClass.position, playerClass.direction);
							Helper.Add( attackNoEffect );
							// The effect is queued after the P37 entry so that the entry comes
							// first in Helper's queue.
							if( itemParam.IsSpecialSkill ) {
								this.executeSpecialItem(itemParam);
							}
							// The cost starts at 1. The 50% roll runs first, and only when it
							// passes is the WAND_S fang count checked; both passing makes the cost
							// 0 and plays a sound. WandCheck can still change the cost. Example:
							// roll passes with the fang equipped, cost becomes 0, and durability
							// stays at, say, 4.
							int durageCost = 1;
							if( RogueDataManager.Random.Probability(50) && this.fangAppendCheck("WAND_S", true)>0 ) {
								RogueLib.COMMAND.Helper.AddSE("monsterSkillAttack");
								durageCost = 0;
							}
							durageCost = this.WandCheck( durageCost );
							this.playerClass.bag[inventoryNo - 1].durability -= durageCost;
							// P126 is queued whenever the final cost is 0, whether that came from
							// the fang roll or from WandCheck.
							if( durageCost == 0 ) {
								var dData = new DATA("P126", "{\"0\":\""+itemName+"\"}");
								dData.itemNo = itemParam.Id;
								Helper.Add(dData);
							}
							this.playerClass.CountupSwingStaff();
						}
						else {
							Helper.AddSE(itemParam.SoundName);
							var attackNoDurage = new DATA("P39", "{\"0\":\""+this.playerClass.name+"\",\"1\":\""+itemName+"\"}");
							attackNoDurage.itemNo = itemParam.Id;
							attackNoDurage.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add( attackNoDurage );
						}
						actionGood = true;
					}
				}
			}
			else if (this.commandParams[0] == 2) {
				// Code 2 shoots an arrow.
				this.StopDashMode();
				this.commandParams[0] = 0;
				//キャンセルした時に向きを向かないように
				this.playerClass.isLockDirectionFlag = true;

				// The direction lock set above stays on even when there are no arrows and the
				// action fails.
				if(this.playerClass.IsHaveArrow) {
					this.shotArrow();
					actionGood = true;
				}
			}
			else if (this.commandParams[0] == 3) {
				// Code 3 picks up whatever lies on the player's tile. A tile itemNo of 0 means the
				// tile is empty, so nothing happens.
				this.StopDashMode();
				this.commandParams[0] = 0;
				int itemNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].itemNo;
				if( itemNo != 0 ) {
					MAP.ITEM.DATA[] mapItemData = MapManager.Instance.FindItem(itemNo);
					if( MapManager.Instance.IsPickupItem(mapItemData) ) {
						// -----------------------------------------------------------------
						// フォルダ系(gold,矢,デッキ積みアイテム)
						// -----------------------------------------------------------------
						if( mapItemData.Count() > 1 ) {
							if( this.IsAddItem(mapItemData) ) {
								MapManager.Instance.RemoveItem(mapItemData); // 床からアイテムを削除
								MapManager.Instance.RemoveItemMap(this.playerClass.position); //位置情報から削除
								mapItemData = this.AddItem(mapItemData);
								if( 0 < mapItemData.Length ) {
									MapManager.Instance.ReleaseItem(mapItemData, this.playerClass.position, this.playerClass.position, true);
								}
								actionGood = true;
							}
						}
						// -----------------------------------------------------------------
						// 単一アイテム(金を除く)
						// -----------------------------------------------------------------
						else {
							// A single item is dispatched on substrings of its FittingType,
							// checked in this order. The money, arrow and stack helpers use the
							// turn only if they return true.
							MAP.ITEM.DATA mapItem = MapManager.Instance.itemDict[itemNo];
							Master.Item itemParam = ExcelDataManager.Instance.GetItemData(mapItem.excelId);
							//---
							if( itemParam.FittingType.Contains("money") ) {
								if( this.pickupGold(itemNo, mapItem, itemParam, true, false) ) {
									actionGood = true;
								}
							}
							else if( itemParam.FittingType.Contains("arrow") ) {
								if( this.pickupArrow(itemNo, mapItem, itemParam,true) ) {
									actionGood = true;
								}
							}
							else if ( itemParam.FittingType.Contains("ex_stack_item") ) {
								if( this.pickupStackItem(itemNo, mapItem, itemParam, true ) ) {
									actionGood = true;
								}
							}
							else if( itemParam.FittingType.Contains("fang") ) {
							}
							else {
								// A staff never picked up before, with a free bag slot
								// (FindNewItemNoForBag not -1), gains bonus durability: WAND fang
								// + WAND_S fang + GetAppendWandNum. Example: 1 + 0 + 2 adds 3 and
								// queues P125 with "3". IsPickuped keeps the bonus from applying
								// twice to the same staff.
								if( itemParam.FittingType.Contains("staff") && !mapItem.IsPickuped ) {
									int invNo = this.FindNewItemNoForBag();
									if( invNo != -1 ) {
										//追加回数を加える
										int AddDurability = this.fangAppendCheck("WAND",true);
										AddDurability += this.fangAppendCheck("WAND_S",true);
										AddDurability += this.GetAppendWandNum(itemParam);
										if( 0 < AddDurability ) {
											mapItem.AddDurability(AddDurability);
											Helper.Add("P125", "{\"0\":\""+AddDurability.ToString()+"\"}");
										}
									}
								}
								// pickupItem's result is not checked, so this path always uses the
								// turn. Equipment stats are recomputed only when the
								// ITEM.PROPERTY.STATUS setting is on.
								this.pickupItem(itemNo, mapItem, itemParam,true);
								if( Configure.GetBool("ITEM.PROPERTY.STATUS", false) ) {
									calcEquipPlayer();
								}
								actionGood = true;
							}
						}
					}
				}
			}
			else if (this.commandParams[0] == 4) {
				// Code 4 checks the tile underfoot. The item check runs first, then the trap
				// check, then the goal command; the first that returns true ends the chain.
				this.StopDashMode();
				this.commandParams[0] = 0;
				if( this.CheckUnderfootForItem() ) {
					actionGood = true;
				}
				else if( this.CheckUnderfootForTrap() ) {
					actionGood = true;
				}
				//イベントトラップのチェック
				else if( MapManager.Instance.ExecuteGoalCommandForPlayerPosition(true) ) {
					// When a goal command runs, the player decides again and the phase switch at
					// the end is skipped.
					RogueEngine.Instance.phase = PHASE.PLAYER_ACTION_DECISION;
					//---
					actionGoodDontNextPhase = true;
				}
				else {
					// Finding nothing underfoot still uses the turn.
					actionGood = true;
				}
			}
			else if( this.commandParams[0] == 6 ) {
				// Code 6 throws an item from the bag. The slot must be above 0, filled (excelId
				// not 0) and not equipped.
				this.StopDashMode();
				int inventoryNo = this.commandParams[1];
				this.commandParams[0] = 0;
				if( 0 < inventoryNo && this.playerClass.bag[inventoryNo-1].excelId != 0 && this.playerClass.bag[inventoryNo-1].isEquipmentBit == 0) {
					POINTINT throwTargetPosition, throwTargetIndexPosition;
					// The throw is traced from the player's tile in the facing direction.
					// throwTargetPosition.Value is the number of the enemy hit, with 0 meaning
					// none. throwTargetIndexPosition is where the item lands. Both are filled
					// before IsThrowItem decides whether the throw happens.
					MapManager.Instance.throwPlayer( this.playerClass.position.x, this.playerClass.position.y, this.playerClass.direction, 0, out throwTargetPosition, out throwTargetIndexPosition );
					BAG[] bag = this.FindItemInBag( inventoryNo );
					if( this.IsThrowItem( bag ) ) {
						RogueLib.COMMAND.Helper.AddSE("item_throw");
						BAG bag1 = ItemFirst( bag );
						// A group or folder item leaves the bag as a whole. It is either released
						// at the landing point or used against the hit enemy.
						if( bag.Count() > 1 || bag1.ExcelData.IsFolder ) {
							//1マスに複数置けるからここでは削除しない
							this.RemoveItemInBag( bag );
							// 敵が居ない場所に置く
							if( throwTargetPosition.Value == 0 ) {
								var throwData = new DATA( "P27", "{\"0\":\""+bag1.JudgedName+"\"}");
								throwData.itemNo = bag1.excelId;
								throwData.FromToDirection(playerClass.position, throwTargetPosition, playerClass.direction);
								throwData.exPosition = new POINT(throwTargetIndexPosition);
								Helper.Add( throwData );
								MapManager.Instance.ReleaseItem(bag, throwTargetPosition, false, throwTargetIndexPosition);
							}
							// 敵に当てる
							else {
								int enemyNo = throwTargetPosition.Value;
								// Hitting an enemy identifies an unidentified item.
								if( bag1.IsJudge == false ) {
									bag1.IsJudge = true;
									DATA pData1 = new DATA( ACTION.SYSTEM, "S21" );
									pData1.dataYml = "{\"itemCode\":\""+bag1.ExcelData.ItemCode+"\"}";
									Helper.Add( pData1 );
								}
								this.playerClass.IsUsedItem = true;
								EnemyClass enemyInst = EnemyManager.Instance.enemyClasses[enemyNo];
								// Special-skill items apply their effect to the enemy through
								// executeSpecialItem, and this path does not check for death.
								// Other items go through WasAttackedEatItem, and KilledEnemy
								// follows if the enemy died. Folders add P204 after P27 on both
								// paths.
								if( bag1.ExcelData.IsSpecialSkill ) {
									var throwData = new DATA( "P27", "{\"0\":\""+bag1.JudgedName+"\"}");
									throwData.targetNo = enemyNo;
									throwData.itemNo = bag1.ExcelData.Id;
									throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
									throwData.exPosition = new POINT(enemyInst.position);
									Helper.Add( throwData );
									if( bag1.ExcelData.IsFolder ) {
										throwData = new DATA( "P204", "{\"0\":\""+bag1.JudgedName+"\"}");
										throwData.targetNo = enemyNo;
										throwData.itemNo = bag1.ExcelData.Id;
										throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
										throwData.exPosition = new POINT(enemyInst.position);
										Helper.Add( throwData );
									}
									this.executeSpecialItem( bag1.ExcelData, enemyInst );
								}
								else {
									var throwData = new DATA( "P27", "{\"0\":\""+bag1.JudgedName+"\"}");
									throwData.targetNo = enemyNo;
									throwData.itemNo = bag1.ExcelData.Id;
									throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
									throwData.exPosition = new POINT(enemyInst.position);
									Helper.Add( throwData );
									enemyInst.IsLastAttackedPlayer = true;
									enemyInst.WasAttackedEatItem( bag, bag1, true, 1 );
									if( bag1.ExcelData.IsFolder ) {
										throwData = new DATA( "P204", "{\"0\":\""+bag1.JudgedName+"\"}");
										throwData.targetNo = enemyNo;
										throwData.itemNo = bag1.ExcelData.Id;
										throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
										throwData.exPosition = new POINT(enemyInst.position);
										Helper.Add( throwData );
									}
									if( enemyInst.IsDead ) {
										this.KilledEnemy( enemyNo, true, true );
									}
								}
							}
						}
						else {
							var itemData = this.playerClass.bag[inventoryNo-1].ExcelData;
							if( itemData.IsDrop ) {
								//--- throwの最後に消去していたのを先に行うように修正暫定対処
								var backupBag = new PLAYER.BAG();
								// The copy is taken before deleteInventory so the name, stack
								// count and data are still available after the slot is emptied.
								// cnt is at least 1: stackCount 0 removes 1, stackCount 4 removes
								// 4.
								backupBag.Copy( this.playerClass.bag[inventoryNo-1] );
								// The copy is identified only when an enemy is hit.
								if( throwTargetPosition.Value != 0 && !backupBag.IsJudge ) {
									backupBag.IsJudge = true;
									DATA pData1 = new DATA( ACTION.SYSTEM, "S21" );
									pData1.dataYml = "{\"itemCode\":\""+backupBag.ExcelData.ItemCode+"\"}";
									Helper.Add( pData1 );
								}
								string name = backupBag.JudgedName;
								var cnt = Mathf.Max( 1, backupBag.stackCount );
								this.deleteInventory( inventoryNo, cnt, false ); //実際に捨てない

								if( throwTargetPosition.Value == 0 ) {
									// With "blowup" in the param JSON, the landing index is moved
									// one step in the facing direction and the item's skill is
									// used there, and the item is still thrown to the floor. With
									// "lostThrow", the target position is cleared before it is
									// passed to throwItemToFloor.
									if( itemData.ParamJson.GetOrDefault<bool>("blowup", false) ) {
										throwTargetIndexPosition.AddDirectionVec8( DirectionHelper.ConvDirectionToIndex(this.playerClass.direction) );
										this.UseSkill( itemData.Param, throwTargetIndexPosition );
									}
									else if( itemData.ParamJson.GetOrDefault<bool>("lostThrow", false) ) {
										throwTargetPosition.Clear();
									}
									this.throwItemToFloor( backupBag, name, throwTargetPosition.Point, throwTargetIndexPosition.Point );
								}
								else {
									// The hit-enemy path here mirrors the group path, using the
									// saved name and the slot's master data.
									int enemyNo = throwTargetPosition.Value;
									this.playerClass.IsUsedItem = true;
									EnemyClass enemyInst = EnemyManager.Instance.enemyClasses[enemyNo];
									if( itemData.IsSpecialSkill ) {
										var throwData = new DATA( "P27", "{\"0\":\""+name+"\"}");
										throwData.targetNo = enemyNo;
										throwData.itemNo = itemData.Id;
										throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
										throwData.exPosition = new POINT(enemyInst.position);
										Helper.Add( throwData );
										//DF-2776 フォルダアイテムを投げて特別スキルを発動【解決】
										if (itemData.IsFolder) {
											throwData = new DATA( "P204", "{\"0\":\""+name+"\"}");
											throwData.targetNo = enemyNo;
											throwData.itemNo = itemData.Id;
											throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
											throwData.exPosition = new POINT(enemyInst.position);
											Helper.Add( throwData );
										}
										this.executeSpecialItem( itemData, enemyInst );
									}
									else {
										var throwData = new DATA( "P27", "{\"0\":\""+name+"\"}");
										throwData.targetNo = enemyNo;
										throwData.itemNo = itemData.Id;
										throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
										throwData.exPosition = new POINT(enemyInst.position);
										Helper.Add( throwData );
										enemyInst.IsLastAttackedPlayer = true;
										enemyInst.WasAttackedEatItem( bag, bag1, true, 1 );
										//DF-2776
										if (itemData.IsFolder) {
											throwData = new DATA( "P204", "{\"0\":\""+name+"\"}");
											throwData.targetNo = enemyNo;
											throwData.itemNo = itemData.Id;
											throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
											throwData.exPosition = new POINT(enemyInst.position);
											Helper.Add( throwData );
										}
										if( enemyInst.IsDead ) {
											this.KilledEnemy( enemyNo, true, true );
										}
									}
								}
							}
						}
						// Stats are recomputed after any throw that passed IsThrowItem, when the
						// ITEM.PROPERTY.STATUS setting is on.
						if( Configure.GetBool("ITEM.PROPERTY.STATUS",false) ) {
							this.calcEquipPlayer();
						}
						actionGood = true;
					}
				}
			}
			else if( this.commandParams[0] == 7 ) {
				// アイテムを使う
				this.StopDashMode();
				// The slot must be above 0 and filled, and IsUseItem must accept it.
				int inventoryNo = this.commandParams[1];
				this.commandParams[0] = 0;
				if( 0 < inventoryNo && this.playerClass.bag[inventoryNo-1].excelId != 0 ) {
					BAG[] bag = this.FindItemInBag( inventoryNo );
					if( this.IsUseItem(bag) ) {
						Master.Item excelItemData = ExcelDataManager.Instance.GetItemData(this.playerClass.bag[inventoryNo-1].excelId);
						//---
						if( this.playerClass.bag[inventoryNo-1].IsJudge == false ) {
							this.playerClass.bag[inventoryNo-1].IsJudge = true;
							DATA pData1 = new DATA(ACTION.SYSTEM, "S21");
							pData1.dataYml = "{\"itemCode\":\""+this.playerClass.bag[inventoryNo-1].ExcelData.ItemCode+"\"}";
							Helper.Add(pData1);
						}
						//---
						this.playerClass.IsUsedItem = true;
						Helper.AddSE( excelItemData.SoundName );
						// actionType records the kind: 1 when FittingType contains "potion" or
						// "posion", 2 for "scrool", 0 otherwise. Kinds 1 and 2 raise their usage
						// counters only after the effect runs.
						int actionType = 0;
						if( excelItemData.FittingType.Contains("potion") || excelItemData.FittingType.Contains("posion") ) {
							var potionData = new DATA("P25", "{\"0\":\""+this.playerClass.Name+"\",\"1\":\""+this.getInventoryName(inventoryNo)+"\"}");
							potionData.itemNo = excelItemData.Id;
							potionData.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(potionData);
							actionType = 1;
						}
						else if( excelItemData.FittingType.Contains("scrool") ) {
							var scrollData = new DATA("P28", "{\"0\":\""+this.playerClass.Name+"\",\"1\":\""+this.getInventoryName(inventoryNo)+"\"}");
							scrollData.itemNo = excelItemData.Id;
							scrollData.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(scrollData);
							actionType = 2;
						}
						else {
							var itemData = new DATA("P28", "{\"0\":\""+this.playerClass.Name+"\",\"1\":\""+this.getInventoryName(inventoryNo)+"\"}");
							itemData.itemNo = excelItemData.Id;
							itemData.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(itemData);
						}
						// 封印状態？
						if( this.IsUnavailableItem(excelItemData) ) {
							var sealData = new DATA("P138", "{\"0\":\""+this.playerClass.Name+"\",\"1\":\""+this.getInventoryName(inventoryNo)+"\"}");
							sealData.itemNo = excelItemData.Id;
							sealData.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add(sealData);
						}
						else {
							// One unit is consumed when IsUse is set and Param lacks the exact
							// text "type":"serif". The search is plain text, so it matches only
							// that spelling with no spaces. Consumption happens before the effect.
							if( excelItemData.IsUse && excelItemData.Param.IndexOf("\"type\":\"serif\"") == -1 ) {
								this.deleteInventory(inventoryNo,1, false);
							}

							if( excelItemData.IsSpecialSkill ) {
								this.executeSpecialItem(excelItemData);
							}
							//ここの処理が先だとドレインの表示がおかしくなる
							if(actionType == 1) {
								this.playerClass.CountupDrinkPotion();
							}
							else if(actionType == 2) {
								this.playerClass.CountupReadScrool();
							}
						}
						// スキルリスナー評価
						Predicate<CollectSkillsResult> subFilter = (kv) => ( excelItemData.FittingType == ("posion") || excelItemData.FittingType == ("potion") );
						this.CollectInvokePskills( "on_drink", -1, subFilter );

						actionGood = true;
					}
				}
			}
			else if( this.commandParams[0] == 8 ) {
				// スキル発動
				this.StopDashMode();
				// Code 8 fires the skill of an equipped fang. commandParams[1] indexes
				// equippedFangs directly, with no 1-based shift. A fang without a skill leaves the
				// turn unused.
				this.commandParams[0] = 0;
				int fangSurt = this.commandParams[1];
				Master.ActionSkill pmc_skill = playerClass.equippedFangs[fangSurt].fang.Skill;
				if( pmc_skill != null ) {
					// A bursted fang uses the skill's BurstParam JSON; otherwise it uses Param.
					string pmc_param = playerClass.equippedFangs[fangSurt].bursted ? pmc_skill.BurstParam : pmc_skill.Param;
					var sp = SpecialUtil.CreateSpecialFromSkillJson(
						JsonConvert.DeserializeObject<JObject> (pmc_param), 
						MapManager.Instance, SpecialScope.TargetType.ENEMY, 
						playerClass.equippedFangs[fangSurt].fang, AttackType.SKILL);
					// Targets are found from the player's tile and facing, with 255 as the range
					// argument. A STRAIGHT skill locks the facing only if some target lies off the
					// player's own tile.
					var sps_tpos = sp.Scope.FindTargets(playerClass.position, playerClass.direction, 255);
					if ( sp.Scope.Scope == SpecialScope.ScopeType.STRAIGHT ) {
						for ( int x = 0; x < sps_tpos.Count; x++ ) {
							if ( ! playerClass.position.Equals(sps_tpos[x]) ) {
								playerClass.isLockDirectionFlag = true;
								break;
							}
						}
					}

					//--- 
					this.playerClass.IsUsedSkill = true;
					var skillData = new DATA("P72", "{\"0\":\""+pmc_skill.Name+"\"}");
					skillData.itemNo = pmc_skill.Id;
					skillData.FromDirection(playerClass.position, playerClass.direction);
					Helper.Add(skillData);
					// The path is shown only when both configuration flags are true.
					if( Configure.GetBool("DF-1973", false) && Configure.GetBool("FloorFlash.PlayerSkill", false) ) {
						sp.ShowPath();
					}
					// Execute runs after the P72 entry is queued, so that entry comes before the
					// skill's own results.
					sp.Execute( playerClass.position, sps_tpos, playerClass.direction );
					actionGood = true;
					this.playerClass.CountupUseSkill();
				}
			}
			else if (this.commandParams[0] == 9) {
				// Code 9 throws the item lying on the floor; commandParams[1] is its floor item
				// number.
				this.StopDashMode();
				int itemNo = this.commandParams[1];
				this.commandParams[0] = 0;
				if( itemNo != 0 ) {
					POINTINT throwTargetPosition, throwTargetIndexPosition;
					MapManager.Instance.throwPlayer( playerClass.position.x, playerClass.position.y, playerClass.direction, 0, out throwTargetPosition, out throwTargetIndexPosition );
					MAP.ITEM.DATA[] mapItem = MapManager.Instance.FindItem(itemNo);
					if( MapManager.Instance.IsThrowItem(mapItem) ) {
						Helper.AddSE("item_throw");
						MAP.ITEM.DATA mapItem1 = MapManager.Instance.ItemFirst(mapItem);
						// The configuration flag picks P228 with the item name or P171 with no
						// arguments. Both carry the pickup option.
						if( Configure.GetBool("DF-3437", false) ) {
							Helper.Add( ACTION.MESSAGE, "P228", "{\"0\":\""+mapItem1.ExcelData.Name+"\"}", "{\"pickup\":true}" );
						}
						else {
							Helper.Add( ACTION.MESSAGE, "P171", string.Empty, "{\"pickup\":true}" );
						}
						// A group or folder is removed from the floor and tile map, then released
						// at the landing point or used on the enemy. Unlike bag throws, this enemy
						// path skips the special-skill check and passes false as
						// WasAttackedEatItem's third argument.
						if( mapItem.Count() > 1 || mapItem1.ExcelData.IsFolder ) {
							MapManager.Instance.RemoveItem(mapItem);
							MapManager.Instance.RemoveItemMap(playerClass.position);
							if( throwTargetPosition.Value == 0 ) {
								var throwData = new DATA( "P27", "{\"0\":\""+mapItem1.JudgedName+"\"}");
								throwData.itemNo = mapItem1.excelId;
								throwData.FromToDirection(playerClass.position, throwTargetPosition, playerClass.direction);
								throwData.exPosition = new POINT(throwTargetIndexPosition);
								Helper.Add( throwData );
								MapManager.Instance.ReleaseItem(mapItem, throwTargetPosition, throwTargetIndexPosition, false);
							}
							else {
								int enemyNo = throwTargetPosition.Value;
								if( mapItem1.IsJudge == false ) {
									mapItem1.IsJudge = true;
									DATA pData1 = new DATA( ACTION.SYSTEM, "S21" );
									pData1.dataYml = "{\"itemCode\":\""+mapItem1.ExcelData.ItemCode+"\"}";
									Helper.Add( pData1 );
								}
								this.playerClass.IsUsedItem = true;
								EnemyClass enemyInst = EnemyManager.Instance.enemyClasses[enemyNo];
								var throwData = new DATA( "P27", "{\"0\":\""+mapItem1.JudgedName+"\"}");
								throwData.targetNo = enemyNo;
								throwData.itemNo = mapItem1.ExcelData.Id;
								throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
								throwData.exPosition = new POINT(enemyInst.position);
								Helper.Add( throwData );
								enemyInst.IsLastAttackedPlayer = true;
								enemyInst.WasAttackedEatItem( mapItem, mapItem1, false, 1 );
								if( mapItem1.ExcelData.IsFolder ) {
									throwData = new DATA( "P204", "{\"0\":\""+mapItem1.JudgedName+"\"}");
									throwData.targetNo = enemyNo;
									throwData.itemNo = mapItem1.ExcelData.Id;
									throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
									throwData.exPosition = new POINT(enemyInst.position);
									Helper.Add( throwData );
								}
								if( enemyInst.IsDead ) {
									this.KilledEnemy( enemyNo, true, true );
								}
							}
						}
						else {
							// The name and master data are read before the entry leaves itemDict.
							var itemData = new MAP.ITEM.DATA(MapManager.Instance.itemDict[itemNo]);
							var excelItemData = ExcelDataManager.Instance.GetItemData(itemData.excelId);
							var itemName = itemData.JudgedName;
							// When nothing is hit, the tile is cleared and the item is thrown to
							// the floor before its itemDict entry is removed. When an enemy is
							// hit, removal comes first.
							if( throwTargetPosition.Value == 0 ) {
								MapManager.Instance.clearItem(this.playerClass.position.x, this.playerClass.position.y);
								if( excelItemData.ParamJson.GetOrDefault<bool>("lostThrow", false) ) {
									throwTargetPosition.Clear();
								}
								this.throwItemToFloor( itemData, itemName, throwTargetPosition.Point, throwTargetIndexPosition.Point );
								MapManager.Instance.itemDict.Remove(itemNo);
							}
							else {
								MapManager.Instance.itemDict.Remove(itemNo);
								MapManager.Instance.clearItem(this.playerClass.position.x, this.playerClass.position.y);
								//---
								this.playerClass.IsUsedItem = true;
								int enemyNo = throwTargetPosition.Value;
								EnemyClass enemyInst = EnemyManager.Instance.enemyClasses[enemyNo];
								// This path uses the "@" variants of the P27 and P204 entries.
								var throwData = new DATA( "P27@", "{\"0\":\""+itemName+"\"}");
								throwData.targetNo = enemyNo;
								throwData.itemNo = excelItemData.Id;
								throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
								throwData.exPosition = new POINT(enemyInst.position);
								Helper.Add( throwData );
								if( excelItemData.IsSpecialSkill ) {
									//1/7 同一アイテムへの連続投てきでエフェクト無しに対処
									if (excelItemData.IsFolder) {
										throwData = new DATA( "P204@", "{\"0\":\""+itemName+"\"}");
										throwData.targetNo = enemyNo;
										throwData.itemNo = excelItemData.Id;
										throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
										throwData.exPosition = new POINT(enemyInst.position);
										Helper.Add( throwData );
									}
									this.executeSpecialItem( excelItemData, enemyInst );
								}
								else {
									enemyInst.IsLastAttackedPlayer = true;
									enemyInst.WasAttackedEatItem( mapItem, mapItem1, false, 1 );
									//1/7 同一アイテムへの連続投てきで消かに対処
									if (excelItemData.IsFolder) {
										throwData = new DATA( "P204@", "{\"0\":\""+itemName+"\"}");
										throwData.targetNo = enemyNo;
										throwData.itemNo = excelItemData.Id;
										throwData.FromToDirection(playerClass.position, enemyInst.position, playerClass.direction);
										throwData.exPosition = new POINT(enemyInst.position);
										Helper.Add( throwData );
									}
									if( enemyInst.IsDead ) {
										this.KilledEnemy( enemyNo, true, true );
									}
								}
							}
						}
						// Every throw that passes IsThrowItem uses the turn.
						actionGood = true;
					}
				}
			}
			else if (this.commandParams[0] == 10) {
				// 床上のアイテムを使用
				this.StopDashMode();
				// Code 10 uses the item lying on the floor; commandParams[1] is its floor item
				// number.
				int itemNo = this.commandParams[1];
				this.commandParams[0] = 0;
				if( itemNo != 0 ) {
					MAP.ITEM.DATA[] mapItemData = MapManager.Instance.FindItem(itemNo);
					if( MapManager.Instance.IsUseItem(mapItemData) ) {
						if( mapItemData.Count() <= 1 ) { // 積んでる時は使えないよ
							MAP.ITEM.DATA mapItemData1 = MapManager.Instance.itemDict[itemNo];
							Master.Item excelItemData = ExcelDataManager.Instance.GetItemData(mapItemData1.excelId);
							if( excelItemData.IsSwing ) {
								// A floor staff follows the same durability rules as code 1, but
								// the cost is taken from the floor entry's durability.
								if( excelItemData.FittingType == ("staff") ) {
									//----
									string itemName = mapItemData1.JudgedName;
									if( mapItemData1.durability > 0 ) {
										this.playerClass.IsUsedItem = true;
										Helper.AddSE(excelItemData.SoundName);
										if( Configure.GetBool("DF-3437", false) ) {
											Helper.Add( ACTION.MESSAGE, "P229", "{\"0\":\""+excelItemData.Name+"\"}", "{\"pickup\":true}" );
										}
										else {
											Helper.Add( ACTION.MESSAGE, "P172", string.Empty, "{\"pickup\":true}" );
										}
										if( excelItemData.IsSpecialSkill ) {
											this.executeSpecialItem(excelItemData);
										}
										int durageCost = 1;
										if( RogueDataManager.Random.Probability(50) && this.fangAppendCheck("WAND_S", true)>0 ) {
											RogueLib.COMMAND.Helper.AddSE("monsterSkillAttack");
											durageCost = 0;
										}
										durageCost = this.WandCheck( durageCost );
										mapItemData1.durability -= durageCost;
										if( durageCost == 0 ) {
											var dData = new DATA("P126", "{\"0\":\""+itemName+"\"}");
											dData.itemNo = excelItemData.Id;
											Helper.Add(dData);
										}
										this.playerClass.CountupSwingStaff();
									}
									else {
										Helper.AddSE(excelItemData.SoundName);
										var attackNoDurage = new DATA("P39", "{\"0\":\""+this.playerClass.name+"\",\"1\":\""+itemName+"\"}");
										attackNoDurage.itemNo = excelItemData.Id;
										attackNoDurage.FromDirection(playerClass.position, playerClass.direction);
										Helper.Add( attackNoDurage );
									}
								}
								else {
									if( Configure.GetBool("DF-3437", false) ) {
										Helper.Add( ACTION.MESSAGE, "P229", "{\"0\":\""+excelItemData.Name+"\"}", "{\"pickup\":true}" );
									}
									else {
										Helper.Add( ACTION.MESSAGE, "P172", string.Empty, "{\"pickup\":true}" );
									}
								}
							}
							else {
								this.playerClass.IsUsedItem = true;
								Helper.AddSE(excelItemData.SoundName);
								if( Configure.GetBool("DF-3437", false) ) {
									Helper.Add( ACTION.MESSAGE, "P229", "{\"0\":\""+excelItemData.Name+"\"}", "{\"pickup\":true}" );
								}
								else {
									Helper.Add( ACTION.MESSAGE, "P172", string.Empty, "{\"pickup\":true}" );
								}
								// A sealed floor item queues P138 and is neither removed nor
								// applied.
								if( this.IsUnavailableItem(excelItemData) ) {
									var sealData = new DATA("P138", "{\"0\":\""+this.playerClass.Name+"\",\"1\":\""+mapItemData1.JudgedName+"\"}");
									sealData.itemNo = excelItemData.Id;
									sealData.FromDirection(playerClass.position, playerClass.direction);
									Helper.Add(sealData);
								}
								else {
									// A consumable is removed from itemDict and its tile by the
									// same serif text test as in code 7.
									if( excelItemData.IsUse && excelItemData.Param.IndexOf("\"type\":\"serif\"") == -1 ) {
										MapManager.Instance.itemDict.Remove(itemNo);
										MapManager.Instance.clearItem(this.playerClass.position.x, this.playerClass.position.y);
									}
									//---
									if( excelItemData.FittingType.Contains("potion") || excelItemData.FittingType.Contains("posion") ) {
										this.playerClass.CountupDrinkPotion();
									}
									else if( excelItemData.FittingType.Contains("scrool") ) {
										this.playerClass.CountupReadScrool();
									}
									if( excelItemData.IsSpecialSkill ) {
										this.executeSpecialItem(excelItemData);
									}
								}
							}
							// スキルリスナー評価
							Predicate<CollectSkillsResult> subFilter = (kv) => ( excelItemData.FittingType == ("posion") || excelItemData.FittingType == ("potion") );
							this.CollectInvokePskills( "on_drink", -1, subFilter );
							actionGood = true;
						}
					}
				}
			}
			else if (this.commandParams[0] == 11) {
				// Code 11 puts a bag item down on the player's tile. The turn is used whenever
				// commandParams[1] is not 0, even if IsPutOnItem rejects the item.
				this.StopDashMode();
				int inventoryNo = this.commandParams[1];
				this.commandParams[0] = 0;
				if( inventoryNo != 0 ) {
					BAG[] bag = this.FindItemInBag( inventoryNo );
					if( this.IsPutOnItem(bag) ) {
						BAG bag1 = ItemFirst(bag);
						// A group or folder is released as a whole. For a single item, a copy is
						// taken before deleteInventory, as in the throw path, and then placed by
						// putoffItemToFloor. Either way inventoryNo is reassigned to the returned
						// floor item number.
						if( bag.Count() > 1 || bag1.ExcelData.IsFolder ) {
							this.RemoveItemInBag( bag );
							inventoryNo = MapManager.Instance.ReleaseItem( bag, playerClass.position, true, playerClass.position );
						}
						else {
							var backupBag = new PLAYER.BAG();
							backupBag.Copy( this.playerClass.bag[inventoryNo-1] );
							var name = backupBag.JudgedName;
							//道具系ならカウントを積んでいるもとして消すが最低１
							var cnt = Mathf.Max( 1, backupBag.stackCount );
							this.deleteInventory( inventoryNo, cnt, false ); //実際に捨てない
							inventoryNo = this.putoffItemToFloor( backupBag, name, playerClass.position );
						}
						// The returned floor item number goes straight into the pickup logic
						// below, with the flags that differ from code 3 passed as false.
						if( inventoryNo != 0 ) {
							MAP.ITEM.DATA[] mapItem = MapManager.Instance.FindItem(inventoryNo);
							if( MapManager.Instance.IsPickupItem(mapItem) ) {
								MAP.ITEM.DATA mapItem1 = MapManager.Instance.ItemFirst(mapItem);
								if( mapItem.Count() > 1 || mapItem1.ExcelData.IsFolder ) {
									MapManager.Instance.RemoveItem(mapItem);
									this.AddItem(mapItem);
								}
								else {
									MAP.ITEM.DATA mapItem2 = MapManager.Instance.itemDict[inventoryNo];
									Master.Item itemParam = ExcelDataManager.Instance.GetItemData(mapItem2.excelId);
									//---
									if( itemParam.FittingType.Contains("money") ) {
										this.pickupGold( inventoryNo, mapItem2, itemParam, false, true );
									}
									else if( itemParam.FittingType.Contains("arrow") ) {
										this.pickupArrow( inventoryNo, mapItem2, itemParam, false );
									}
									else if( itemParam.FittingType.Contains("ex_stack_item")  ) {
										this.pickupStackItem( inventoryNo, mapItem2, itemParam, true );
									}
									else {
										// Here the staff bonus uses the on_get_wand passive sum in
										// place of GetAppendWandNum, but is otherwise computed as
										// in code 3.
										if( itemParam.FittingType.Contains("staff") && !mapItem2.IsPickuped ) {
											int invNo = this.FindNewItemNoForBag();
											if( invNo != -1 ) {
												int AddDurability = this.fangAppendCheck("WAND",true);
												AddDurability += this.fangAppendCheck("WAND_S",true);
												AddDurability += (int)this.CollectPassiveSkillSum("on_get_wand", false, true);
												if( 0 < AddDurability ) {
													mapItem2.AddDurability(AddDurability);
													Helper.Add("P125", "{\"0\":\""+ AddDurability.ToString() + "\"}" );
												}
											}
										}
										this.pickupItem( inventoryNo, mapItem2, itemParam, false );
									}
								}
							}
						}
					}
					if( Configure.GetBool("ITEM.PROPERTY.STATUS",false) ) {
						this.calcEquipPlayer();
					}
					actionGood = true;
				}
			}
			else if( this.commandParams[0] == 12 ) {
				// Code 12 puts the single floor item on the player's tile into the bag folder at
				// commandParams[1]. FindItemInBagFolder returns null when that slot is not usable
				// as a folder.
				this.StopDashMode();
				int inventoryNo = this.commandParams[1];
				this.commandParams[0] = 0;
				if( inventoryNo != 0 ) {
					BAG bag = this.FindItemInBagFolder( inventoryNo );
					if( bag != null ) {
						int itemNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].itemNo;
						MAP.ITEM.DATA[] mapItemData = MapManager.Instance.FindItem( itemNo );
						// Only exactly one pickable floor entry is accepted. It leaves the floor
						// and tile map before AddItemAndIntoFolder.
						if( mapItemData.Count() == 1 && MapManager.Instance.IsPickupItem(mapItemData) ) {
							MapManager.Instance.RemoveItem(mapItemData); // 床からアイテムを削除
							MapManager.Instance.RemoveItemMap(playerClass.position); //位置情報から削除
							this.AddItemAndIntoFolder( mapItemData, bag );
							// P203 carries the folder name and the item name, and uses the floor
							// entry's itemNo.
							var pData1 = new DATA( "P203", "{\"0\":\""+bag.JudgedName+"\",\"1\":\""+mapItemData[0].JudgedName+"\"}");
							pData1.itemNo = mapItemData[0].itemNo;
							pData1.FromDirection(playerClass.position, playerClass.direction);
							Helper.Add( pData1 );
							//スキルを装備していると状態が変わる対処
							if( Configure.GetBool("ITEM.PROPERTY.STATUS",false) ) {
								this.calcEquipPlayer();
							}
							actionGood = true;
						}
					}
				}
			}
			else if( this.commandParams[0] == 13 ) {
				// Code 13 puts one bag item into another.
				this.StopDashMode();
				this.commandParams[0] = 0;
				// commandParams[1] is the target slot and commandParams[2] the item to put into
				// it.
				BAG[] bag = this.FindItemInBag( this.commandParams[1] ); //taregetInventoryNo
				if( bag != null ) {
					if( bag.Length == 1 ) {
						// The target slot must be a single entry that is ready both to contain and
						// to receive items.
						if( bag[0].IsInReadyItem && bag[0].IsIntoReadyItem ) { //interventoryNo
							//これも true でアイテム一覧出すようにしてました
							if( this.IntoItem( this.commandParams[1], this.commandParams[2], true ) ) {
							}
						}
					}
					// IntoItem's result is not used. The turn is used whenever the target lookup
					// is not null, even if nothing was moved.
					if( Configure.GetBool("ITEM.PROPERTY.STATUS",false) ) {
						this.calcEquipPlayer();
					}
					actionGood = true;
				}
			}

			// The facing is restored from saveNewDirection after every code, including codes with
			// no branch.
			playerClass.direction = playerClass.saveNewDirection;
			// When the goal command already set the phase, the phase is left as it is; otherwise
			// actionGood picks between enemy decision and another player decision.
			if(!actionGoodDontNextPhase) {
				if(actionGood) {
					RogueEngine.Instance.phase = PHASE.ATTACK_ENEMY_ACTION_DECISION;
				}
				else {
					RogueEngine.Instance.phase = PHASE.PLAYER_ACTION_DECISION;
				}
			}
		}
	}
}
