/*
 * Rebuilds a saved run from the contents of readBuffer into the RogueEngine, ExcelDataManager,
 * MapManager, PlayerManager and EnemyManager singletons. Load works through a fixed sequence of
 * stages: engine header state, the item identification table, stage and room data, per-cell floor
 * data, delayed and trigger events, map generation, floor items, the player, and finally the
 * enemies. Each stage sits in its own try/catch that logs through DebugPrint and returns false.
 * Stages already applied are not undone when a later one fails. Only after every stage succeeds is
 * readBuffer reset and, when isAutoStartFlag is set, the stage started.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RogueLib;
using RogueLib.LOADSAVE;
using RenriRia.CS;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{
		public bool Load()
		{
			// Cleared on every call so that no message from an earlier load is still present.
			this.ErrorMessage = string.Empty;
			// When LoadBuffer reports failure, Load returns false before any manager is touched.
			// Every later step reads readBuffer, so it must hold the saved state once LoadBuffer
			// returns true.
			if (!this.LoadBuffer())
			{
				return false;
			}
			// The four singleton instances are fetched once here and then used across all the try
			// blocks below.
			RogueEngine rogueEngine = RogueEngine.Instance;
			MapManager mapManager = MapManager.Instance;
			PlayerManager playerManager = PlayerManager.Instance;
			EnemyManager enemyManager = EnemyManager.Instance;
			// bitValue and count are declared outside the try blocks so that the map, event, item,
			// player and enemy stages can reuse them as scratch values.
			int bitValue;
			int count;
			try
			{
				// All engine-level values come from the game header first and then the stage
				// header, passed as one call. An exception here stops the load before any map or
				// actor state is replaced.
				rogueEngine.StateLoadReset(this.readBuffer.gameHeaderData.gameSeed, this.readBuffer.gameHeaderData.stageDropFangs, this.readBuffer.gameHeaderData.bgmAfterContinue, this.readBuffer.gameHeaderData.playGuid, this.readBuffer.gameHeaderData.playTime, this.readBuffer.gameHeaderData.continueCount, this.readBuffer.gameHeaderData.stageStepCount, this.readBuffer.gameHeaderData.floorStepCount, this.readBuffer.gameHeaderData.isClear, this.readBuffer.stageHeaderData.dungeonId, this.readBuffer.stageHeaderData.stageId, this.readBuffer.stageHeaderData.stageSeed, this.readBuffer.stageHeaderData.randomCounter, this.readBuffer.stageHeaderData.isTeleportReadyFlag);
			}
			catch (Exception ex)
			{
				// The exception text is added to the log line. The caller only sees the false
				// return.
				this.DebugPrint("load展開中 rogueEngine error:" + ex);
				return false;
			}
			try
			{
				// The table is keyed by itemCode. Dictionary.Add throws on a repeated itemCode,
				// and that exception lands in the catch below and fails the load.
				Dictionary<string, Master.JudgeData> dictionary = new Dictionary<string, Master.JudgeData>();
				foreach (ItemName itemName in this.readBuffer.itemNameCache)
				{
					// A nonzero isJudge byte becomes true. For example, 1 or 255 gives true and 0
					// gives false.
					dictionary.Add(itemName.itemCode, new Master.JudgeData(itemName.id, itemName.isJudge != 0));
				}
				// The finished dictionary replaces DummyItemNoDict in one assignment. A failure
				// partway through the loop leaves the previous table in place.
				ExcelDataManager.Instance.DummyItemNoDict = dictionary;
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 dummyItemData error:" + ex);
				return false;
			}
			try
			{
				// Reset runs before LoadExcelStage. The StageData read just below is the one for
				// the saved stageId.
				mapManager.Reset();
				mapManager.LoadExcelStage(this.readBuffer.stageHeaderData.stageId);
				// A saved nextStageId of -1 means no value was stored. In that case it is worked
				// out from the stage's NextStageParam.
				if (this.readBuffer.stageHeaderData.nextStageId == -1)
				{
					int nextStageId = 0;
					if (mapManager.StageData.NextStageParam != string.Empty)
					{
						// NextStageParam is split on commas, every piece is parsed as an int, and
						// element [1] is taken. For example, "3,12" gives [3, 12] and so 12. A
						// parameter with a single piece, or a piece that is not a number, throws
						// and ends the load through the catch below.
						nextStageId = Array.ConvertAll<string, int>(mapManager.StageData.NextStageParam.Split(new char[]
						{
							','
						}), (string value) => int.Parse(value))[1];
					}
					// The worked-out value is written back into readBuffer, so the assignment that
					// follows uses one path for both cases. An empty NextStageParam gives 0.
					this.readBuffer.stageHeaderData.nextStageId = nextStageId;
				}
				mapManager.NextStageId = this.readBuffer.stageHeaderData.nextStageId;
				// startPointList gets a new list built from the saved entries. Only when that list
				// has at least one entry is startPoint set, from its first element. With no saved
				// start points, startPoint keeps whatever value it had after Reset.
				mapManager.startPointList = new List<POINT>(this.readBuffer.startPointList);
				if (mapManager.startPointList.Count > 0)
				{
					mapManager.startPoint = new POINT(mapManager.startPointList[0].x, mapManager.startPointList[0].y);
				}
				mapManager.teleportPointList = new List<POINT>(this.readBuffer.teleportPointList);
				mapManager.goalPointList = new List<POINTINT>(this.readBuffer.goalPointList);
				mapManager.maxRoomNo = this.readBuffer.maxRoomNo;
				// roomDict is replaced by a new dictionary filled with every saved room under its
				// own room number. The saved keys come from a dictionary, so Add cannot meet a
				// duplicate.
				mapManager.roomDict = new Dictionary<int, MAP.ROOM.DATA>();
				foreach (int roomNo in this.readBuffer.roomDict.Keys)
				{
					mapManager.roomDict.Add(roomNo, this.readBuffer.roomDict[roomNo]);
				}
				// Both null and empty strings skip this block. The saved value is a
				// comma-separated list of item codes.
				if (this.readBuffer.stageHeaderData.floorAvailableItems != null && this.readBuffer.stageHeaderData.floorAvailableItems != string.Empty)
				{
					string[] array = this.readBuffer.stageHeaderData.floorAvailableItems.Split(new string[]
					{
						","
					}, StringSplitOptions.None);
					for (int i = 0; i < array.Length; i++)
					{
						// Each code is looked up in the master data. Codes with no match come back
						// as null and are dropped without an error. Matching items are appended to
						// floorAvailableItems as it stands after Reset.
						Master.Item itemFromItemCode = ExcelDataManager.Instance.GetItemFromItemCode(array[i]);
						if (itemFromItemCode != null)
						{
							mapManager.floorAvailableItems.Add(itemFromItemCode);
						}
					}
				}
				mapManager.enemyPointDictList = this.readBuffer.enemyTypeDict;
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 map,iten,trap,event error:" + ex);
				return false;
			}
			try
			{
				// The outer loop runs j from 0 to 67 and the inner loop runs k from 0 to 41. Both
				// arrays are indexed [k, j], so the first dimension must hold at least 42 entries
				// and the second at least 68, which is 2856 cells. A smaller array throws
				// IndexOutOfRangeException, which the catch turns into a false return.
				for (int j = 0; j < 68; j++)
				{
					for (int k = 0; k < 42; k++)
					{
						// Each field of the saved cell is copied onto the live cell one at a time.
						mapManager.mapArray[k, j].eventCommand = this.readBuffer.floorData[k, j].eventCommand;
						mapManager.mapArray[k, j].goalCommand = this.readBuffer.floorData[k, j].goalCommand;
						mapManager.mapArray[k, j].damageCommand = this.readBuffer.floorData[k, j].damageCommand;
						mapManager.mapArray[k, j].baseMapChipId = this.readBuffer.floorData[k, j].baseMapChipId;
						mapManager.mapArray[k, j].backMapChipId = this.readBuffer.floorData[k, j].backMapChipId;
						mapManager.mapArray[k, j].backFrontMapChipId = this.readBuffer.floorData[k, j].backFrontMapChipId;
						mapManager.mapArray[k, j].frontMapChipId = this.readBuffer.floorData[k, j].frontMapChipId;
						mapManager.mapArray[k, j].roomNo = this.readBuffer.floorData[k, j].roomNo;
						mapManager.mapArray[k, j].enemyNo = this.readBuffer.floorData[k, j].enemyNo;
						mapManager.mapArray[k, j].itemNo = this.readBuffer.floorData[k, j].itemNo;
						mapManager.mapArray[k, j].trapExcelId = this.readBuffer.floorData[k, j].trapExcelId;
						mapManager.mapArray[k, j].floorBit = this.readBuffer.floorData[k, j].floorBit;
						mapManager.mapArray[k, j].elementPositiveBit = this.readBuffer.floorData[k, j].elementPositiveBit;
						mapManager.mapArray[k, j].elementNegativeBit = this.readBuffer.floorData[k, j].elementNegativeBit;
						mapManager.mapArray[k, j].walkMoveBit = this.readBuffer.floorData[k, j].walkMoveBit;
						mapManager.mapArray[k, j].flyMoveBit = this.readBuffer.floorData[k, j].flyMoveBit;
						mapManager.mapArray[k, j].directAttackBit = this.readBuffer.floorData[k, j].directAttackBit;
						mapManager.mapArray[k, j].rangeAttackBit = this.readBuffer.floorData[k, j].rangeAttackBit;
						// The saved direction is a plain number and is cast to DIRECTION. The
						// value is not checked against the enum.
						mapManager.mapArray[k, j].enemyDirection = (DIRECTION)this.readBuffer.floorData[k, j].enemyDirection;
						mapManager.mapArray[k, j].isObstacles = this.readBuffer.floorData[k, j].isObstacles;
						mapManager.mapArray[k, j].isSlantProtection = this.readBuffer.floorData[k, j].isSlantProtection;
						mapManager.mapArray[k, j].isDoorBit = this.readBuffer.floorData[k, j].isDoorBit;
						mapManager.mapArray[k, j].isWalkBit = this.readBuffer.floorData[k, j].isWalkBit;
						mapManager.mapArray[k, j].isTeleportBit = this.readBuffer.floorData[k, j].isTeleportBit;
						mapManager.mapArray[k, j].isHazeBit = this.readBuffer.floorData[k, j].isHazeBit;
						mapManager.mapArray[k, j].isFogBit = this.readBuffer.floorData[k, j].isFogBit;
						mapManager.mapArray[k, j].isMistBit = this.readBuffer.floorData[k, j].isMistBit;
						mapManager.mapArray[k, j].isMonsterHouseBit = this.readBuffer.floorData[k, j].isMonsterHouseBit;
						mapManager.mapArray[k, j].isBossHouseBit = this.readBuffer.floorData[k, j].isBossHouseBit;
						mapManager.mapArray[k, j].isViewTrapBit = this.readBuffer.floorData[k, j].isViewTrapBit;
						mapManager.mapArray[k, j].isWalkmapBit = this.readBuffer.floorData[k, j].isWalkmapBit;
						mapManager.mapArray[k, j].isViewmapBit = this.readBuffer.floorData[k, j].isViewmapBit;
						mapManager.mapArray[k, j].isMinimapBit = this.readBuffer.floorData[k, j].isMinimapBit;
						mapManager.mapArray[k, j].isPlusTurnBit = this.readBuffer.floorData[k, j].isPlusTurnBit;
					}
				}
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 map error:" + ex);
				return false;
			}
			try
			{
				count = this.readBuffer.delayEventList.Count;
				// The delay event list is replaced rather than appended to, so events from before
				// the load do not remain.
				mapManager.delayEventList = new List<MAP.DELAYEVENT.DelayEvent>();
				for (int l = 0; l < count; l++)
				{
					DelayEvent delayEvent = this.readBuffer.delayEventList[l];
					// The saved coordinates are cast to int to build the POINT. The other fields
					// carry over unchanged.
					mapManager.delayEventList.Add(new MAP.DELAYEVENT.DelayEvent
					{
						delayTime = delayEvent.delayTime,
						function = delayEvent.function,
						param = delayEvent.param,
						point = new POINT((int)delayEvent.position_x, (int)delayEvent.position_y),
						deleteFlag = delayEvent.deleteFlag
					});
				}
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 delayEvent error:" + ex);
				return false;
			}
			try
			{
				count = this.readBuffer.triggerEventList.Count;
				// A new trigger list is created with its capacity set to the saved count, so it
				// grows no further while being filled.
				mapManager.triggerEventList = new List<MAP.TRIGGEREVENT.TriggerEvent>(count);
				for (int m = 0; m < count; m++)
				{
					TriggerEvent triggerEvent = this.readBuffer.triggerEventList[m];
					mapManager.triggerEventList.Add(new MAP.TRIGGEREVENT.TriggerEvent
					{
						point = new POINT((int)triggerEvent.position_x, (int)triggerEvent.position_y),
						command = triggerEvent.command,
						goalCommand = triggerEvent.goalCommand,
						triggerType = (MAP.TRIGGEREVENT.TYPE)triggerEvent.triggerType,
						isActiveBit = triggerEvent.isActiveBit,
						TargetId = triggerEvent.targetId
					});
				}
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 triggerEvent error:" + ex);
				return false;
			}
			try
			{
				// generateFromStateLoad runs only after every cell, room, point list and event
				// list above is in place. It runs before the saved floor items are added to
				// itemDict and before the player and enemies are rebuilt.
				mapManager.generateFromStateLoad();
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 MAP初期化 error:" + ex);
				return false;
			}
			try
			{
				count = this.readBuffer.itemList.Count;
				// Each saved floor item becomes a new MAP.ITEM.DATA. Reset runs first, so any
				// field not copied below keeps its reset value.
				for (int n = 0; n < count; n++)
				{
					LOADSAVE.Item item = this.readBuffer.itemList[n];
					MAP.ITEM.DATA itemData = new MAP.ITEM.DATA();
					itemData.Reset();
					itemData.itemNo = item.itemNo;
					itemData.parentNo = item.parentNo;
					itemData.excelId = item.excelId;
					itemData.durability = item.durability;
					// attackAdjust and defenseAdjust are stored as bytes and widened through
					// Calculation.ByteToInt. The other numeric fields are copied directly.
					itemData.attackAdjust = Calculation.ByteToInt(ref item.attackAdjust);
					itemData.defenseAdjust = Calculation.ByteToInt(ref item.defenseAdjust);
					itemData.attackPercent = item.attackPercent;
					itemData.defensePercent = item.defensePercent;
					itemData.stackCount = item.stackCount;
					itemData.param = item.param;
					itemData.isGetNotificationBit = item.isGetNotificationBit;
					itemData.isFloorBit = item.isFloorBit;
					itemData.isJudgeBit = item.isJudgeBit;
					itemData.isCurseBit = item.isCurseBit;
					itemData.isCoatingBit = item.isCoatingBit;
					itemData.isPickupedBit = item.isPickupedBit;
					itemData.isShowBit = item.isShowBit;
					// Items are keyed by itemNo. A repeated itemNo makes Add throw, and the load
					// then fails through the catch.
					mapManager.itemDict.Add(itemData.itemNo, itemData);
				}
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 item error:" + ex);
				return false;
			}
			try
			{
				// Reset and then GenerateFromStateLoad run before playerClass is read. Every
				// assignment that follows overwrites fields of the player object held after those
				// two calls.
				playerManager.Reset();
				playerManager.GenerateFromStateLoad();
				PlayerClass playerClass = playerManager.playerClass;
				playerClass.recoveryPoint = this.readBuffer.playerData.recoveryPoint;
				playerClass.stepRate = this.readBuffer.playerData.stepRate;
				playerClass.burstRate = this.readBuffer.playerData.burstRate;
				playerClass.goldRate = this.readBuffer.playerData.goldRate;
				playerClass.expRate = this.readBuffer.playerData.expRate;
				playerClass.itemRate = this.readBuffer.playerData.itemRate;
				playerClass.armRate = this.readBuffer.playerData.armRate;
				playerClass.exStackItemRate = this.readBuffer.playerData.exStackItemRate;
				// experience, visitRoomBit and gold are narrowed to int with a plain cast. Fields
				// stored as ushort in the save go through Calculation.UShortToInt instead.
				playerClass.experience = (int)this.readBuffer.playerData.experience;
				playerClass.visitRoomBit = (int)this.readBuffer.playerData.visitRoomBit;
				playerClass.gold = (int)this.readBuffer.playerData.gold;
				playerClass.fang = Calculation.UShortToInt(ref this.readBuffer.playerData.fang);
				playerClass.hitPoint = this.readBuffer.playerData.hitPoint;
				playerClass.MaxHitPoint = this.readBuffer.playerData.maxHitPoint;
				playerClass.countSacrifice = this.readBuffer.playerData.countSacrifice;
				playerClass.tacticalPoint = Calculation.UShortToInt(ref this.readBuffer.playerData.tacticalPoint);
				playerClass.attack = Calculation.UShortToInt(ref this.readBuffer.playerData.attack);
				playerClass.defense = Calculation.UShortToInt(ref this.readBuffer.playerData.defense);
				playerClass.adjust.maxHP = Calculation.UShortToInt(ref this.readBuffer.playerData.maxHP_adjust);
				playerClass.adjust.maxHP2 = Calculation.UShortToInt(ref this.readBuffer.playerData.maxHP2_adjust);
				playerClass.adjust.satiety = Calculation.UShortToInt(ref this.readBuffer.playerData.satiety_adjust);
				playerClass.adjust.attack = Calculation.UShortToInt(ref this.readBuffer.playerData.attack_adjust);
				playerClass.adjust.attackItem = Calculation.UShortToInt(ref this.readBuffer.playerData.attackItem_adjust);
				playerClass.adjust.defense = Calculation.UShortToInt(ref this.readBuffer.playerData.defense_adjust);
				playerClass.adjust.defenseItem = Calculation.UShortToInt(ref this.readBuffer.playerData.defenseItem_adjust);
				playerClass.adjust.critical = Calculation.UShortToInt(ref this.readBuffer.playerData.critical_adjust);
				playerClass.adjust.miss = Calculation.UShortToInt(ref this.readBuffer.playerData.miss_adjust);
				playerClass.adjust.cureRate = Calculation.UShortToInt(ref this.readBuffer.playerData.cure_rate_adjust);
				playerClass.adjust.getGold = Calculation.UShortToInt(ref this.readBuffer.playerData.getgold_adjust);
				playerClass.maxCost = Calculation.UShortToInt(ref this.readBuffer.playerData.maxCost);
				playerClass.cost = Calculation.UShortToInt(ref this.readBuffer.playerData.cost);
				playerClass.satiety = Calculation.UShortToInt(ref this.readBuffer.playerData.satiety);
				playerClass.maxSatiety = Calculation.UShortToInt(ref this.readBuffer.playerData.maxSatiety);
				playerClass.name = this.readBuffer.playerData.name;
				// getFangs is stored as a JSON string and turned back into a list of DropFangs
				// with Json.NET. Malformed JSON throws, and the player stage then fails.
				playerClass.getFangs = JsonConvert.DeserializeObject<List<MAP.Spawn.Enemys.DropFangs>>(this.readBuffer.playerData.getFangs);
				// The saved coordinates are cast to int for POINT, and the saved direction is cast
				// to DIRECTION.
				playerClass.position = new POINT((int)this.readBuffer.playerData.position_x, (int)this.readBuffer.playerData.position_y);
				playerClass.direction = (DIRECTION)this.readBuffer.playerData.direction;
				playerClass.agilityCounter = this.readBuffer.playerData.agilityCounter;
				playerClass.attackPercent = this.readBuffer.playerData.attackPercent;
				playerClass.defensePercent = this.readBuffer.playerData.defensePercent;
				playerClass.strengthPercent = this.readBuffer.playerData.strengthPercent;
				playerClass.inRoomNo = this.readBuffer.playerData.inRoomNo;
				playerClass.turnCounter = this.readBuffer.playerData.turnCounter;
				playerClass.level = this.readBuffer.playerData.level;
				playerClass.agility = this.readBuffer.playerData.agility;
				playerClass.arrow = this.readBuffer.playerData.arrow;
				playerClass.sleepRateCount = this.readBuffer.playerData.sleepRateCount;
				playerClass.deepSleepRateCount = this.readBuffer.playerData.deepSleepRateCount;
				playerClass.dormantRateCount = this.readBuffer.playerData.dormantRateCount;
				playerClass.bindRateCount = this.readBuffer.playerData.bindRateCount;
				playerClass.stunRateCount = this.readBuffer.playerData.stunRateCount;
				playerClass.poisonRateCount = this.readBuffer.playerData.poisonRateCount;
				playerClass.paralysisRateCount = this.readBuffer.playerData.paralysisRateCount;
				playerClass.blindRateCount = this.readBuffer.playerData.blindRateCount;
				playerClass.hallucinatoryRateCount = this.readBuffer.playerData.hallucinatoryRateCount;
				playerClass.confuseRateCount = this.readBuffer.playerData.confuseRateCount;
				playerClass.petrificationRateCount = this.readBuffer.playerData.petrificationRateCount;
				playerClass.weakenedRateCount = this.readBuffer.playerData.weakenedRateCount;
				playerClass.powerUpRateCount = this.readBuffer.playerData.powerUpRateCount;
				playerClass.powerDownRateCount = this.readBuffer.playerData.powerDownRateCount;
				playerClass.berserkRateCount = this.readBuffer.playerData.berserkRateCount;
				playerClass.protectRateCount = this.readBuffer.playerData.protectRateCount;
				playerClass.silenceRateCount = this.readBuffer.playerData.silenceRateCount;
				playerClass.shellRateCount = this.readBuffer.playerData.shellRateCount;
				playerClass.sneakRateCount = this.readBuffer.playerData.sneakRateCount;
				playerClass.invisibleRateCount = this.readBuffer.playerData.invisibleRateCount;
				playerClass.regenRateCount = this.readBuffer.playerData.regenRateCount;
				playerClass.hasteRateCount = this.readBuffer.playerData.hasteRateCount;
				playerClass.slowRateCount = this.readBuffer.playerData.slowRateCount;
				playerClass.mapEyeRateCount = this.readBuffer.playerData.mapEyeRateCount;
				playerClass.enemyEyeRateCount = this.readBuffer.playerData.enemyEyeRateCount;
				playerClass.itemEyeRateCount = this.readBuffer.playerData.itemEyeRateCount;
				playerClass.trapEyeRateCount = this.readBuffer.playerData.trapEyeRateCount;
				playerClass.invincibleRateCount = this.readBuffer.playerData.invincibleRateCount;
				playerClass.sleepParalysisRateCount = this.readBuffer.playerData.sleepParalysisRateCount;
				playerClass.keepBraveRateCount = this.readBuffer.playerData.keepBraveRateCount;
				playerClass.damageFloorRateCount = this.readBuffer.playerData.damageFloorRateCount;
				playerClass.skillReadyRateCount = this.readBuffer.playerData.skillReadyRateCount;
				playerClass.sealRateCount = this.readBuffer.playerData.sealRateCount;
				playerClass.attributeFireRateCount = this.readBuffer.playerData.attributeFireRateCount;
				playerClass.attributeWaterRateCount = this.readBuffer.playerData.attributeWaterRateCount;
				playerClass.attributeTreeRateCount = this.readBuffer.playerData.attributeTreeRateCount;
				playerClass.attributeLightRateCount = this.readBuffer.playerData.attributeLightRateCount;
				playerClass.attributeDarkRateCount = this.readBuffer.playerData.attributeDarkRateCount;
				playerClass.amplifierDamageFloor = this.readBuffer.playerData.amplifierDamageFloor;
				playerClass.amplifierAttributeFire = this.readBuffer.playerData.amplifierAttributeFire;
				playerClass.amplifierAttributeWater = this.readBuffer.playerData.amplifierAttributeWater;
				playerClass.amplifierAttributeTree = this.readBuffer.playerData.amplifierAttributeTree;
				playerClass.amplifierAttributeLight = this.readBuffer.playerData.amplifierAttributeLight;
				playerClass.amplifierAttributeDark = this.readBuffer.playerData.amplifierAttributeDark;
				playerClass.strength = this.readBuffer.playerData.strength;
				playerClass.maxStrength = this.readBuffer.playerData.maxStrength;
				playerClass.additionalHunger = this.readBuffer.playerData.additionalHunger;
				playerClass.hungerCounter = this.readBuffer.playerData.hungerCounter;
				playerClass.nextAttackMustHit = this.readBuffer.playerData.nextAttackMustHit;
				playerClass.nextAttackMustCritical = this.readBuffer.playerData.nextAttackMustCritical;
				playerClass.IsBraveZoneSoul = this.readBuffer.playerData.isBraveZoneSoul;
				playerClass.IsSatietyZeroTurn = this.readBuffer.playerData.isSatietyZeroTurn;
				playerClass.braveChainInTurn = this.readBuffer.playerData.braveChainInTurn;
				playerClass.braveSkillInTurn = this.readBuffer.playerData.braveSkillInTurn;
				// The save holds fifteen separate flag fields, Bit0 to Bit14, and each one fills
				// the matching slot 0 to 14 of braveSkillsInTurn. A nonzero value means true.
				// braveSkillsInTurn must already have at least fifteen slots.
				playerClass.braveSkillsInTurn[0] = (this.readBuffer.playerData.braveSkillsInTurnBit0 != 0);
				playerClass.braveSkillsInTurn[1] = (this.readBuffer.playerData.braveSkillsInTurnBit1 != 0);
				playerClass.braveSkillsInTurn[2] = (this.readBuffer.playerData.braveSkillsInTurnBit2 != 0);
				playerClass.braveSkillsInTurn[3] = (this.readBuffer.playerData.braveSkillsInTurnBit3 != 0);
				playerClass.braveSkillsInTurn[4] = (this.readBuffer.playerData.braveSkillsInTurnBit4 != 0);
				playerClass.braveSkillsInTurn[5] = (this.readBuffer.playerData.braveSkillsInTurnBit5 != 0);
				playerClass.braveSkillsInTurn[6] = (this.readBuffer.playerData.braveSkillsInTurnBit6 != 0);
				playerClass.braveSkillsInTurn[7] = (this.readBuffer.playerData.braveSkillsInTurnBit7 != 0);
				playerClass.braveSkillsInTurn[8] = (this.readBuffer.playerData.braveSkillsInTurnBit8 != 0);
				playerClass.braveSkillsInTurn[9] = (this.readBuffer.playerData.braveSkillsInTurnBit9 != 0);
				playerClass.braveSkillsInTurn[10] = (this.readBuffer.playerData.braveSkillsInTurnBit10 != 0);
				playerClass.braveSkillsInTurn[11] = (this.readBuffer.playerData.braveSkillsInTurnBit11 != 0);
				playerClass.braveSkillsInTurn[12] = (this.readBuffer.playerData.braveSkillsInTurnBit12 != 0);
				playerClass.braveSkillsInTurn[13] = (this.readBuffer.playerData.braveSkillsInTurnBit13 != 0);
				playerClass.braveSkillsInTurn[14] = (this.readBuffer.playerData.braveSkillsInTurnBit14 != 0);
				playerClass.killCountInTurn = this.readBuffer.playerData.killCountInTurn;
				playerClass.killChainCount = this.readBuffer.playerData.killChainCount;
				playerClass.overkillCount = this.readBuffer.playerData.overkillCount;
				playerClass.killType = (PLAYER.DATA.KILLTYPE)this.readBuffer.playerData.killType;
				playerClass.killTypeParam = this.readBuffer.playerData.killTypeParam;
				playerClass.braveChainCount = this.readBuffer.playerData.braveChainCount;
				// The five turn flags below follow the same rule: a nonzero byte becomes true.
				playerClass.IsActiveTurn = (this.readBuffer.playerData.isActiveTurnBit != 0);
				playerClass.IsNightEye = (this.readBuffer.playerData.isNightEyeBit != 0);
				playerClass.IsCompulsionTurnRecovery = (this.readBuffer.playerData.isCompulsionTurnRecoveryBit != 0);
				playerClass.IsUsedItem = (this.readBuffer.playerData.isUsedItemBit != 0);
				playerClass.IsUsedSkill = (this.readBuffer.playerData.isUsedSkillBit != 0);
				playerClass.countKilledEnemy = this.readBuffer.playerData.countKilledEnemy;
				playerClass.countSwingStaff = this.readBuffer.playerData.countSwingStaff;
				playerClass.countShotArrow = this.readBuffer.playerData.countShotArrow;
				playerClass.countReadScrool = this.readBuffer.playerData.countReadScrool;
				playerClass.countDrinkPotion = this.readBuffer.playerData.countDrinkPotion;
				playerClass.countUseSkill = this.readBuffer.playerData.countUseSkill;
				playerClass.countBootedTrap = this.readBuffer.playerData.countBootedTrap;
				playerClass.countMaxCombo = this.readBuffer.playerData.countMaxCombo;
				playerClass.countMaxHitPoint = this.readBuffer.playerData.countMaxHitPoint;
				// There are three fang slots. A saved id of 0 marks an empty slot, which keeps
				// whatever GenerateFromStateLoad left there. For any other id, the fang object is
				// looked up through UserData.FindFangById, and its burst and cooldown values are
				// restored from the arrays at the same index.
				for (int fangIndex = 0; fangIndex < 3; fangIndex++)
				{
					if (this.readBuffer.playerData.fangId[fangIndex] != 0L)
					{
						playerClass.equippedFangs[fangIndex].fang = Singleton<UserData>.Instance.FindFangById(this.readBuffer.playerData.fangId[fangIndex]);
						playerClass.equippedFangs[fangIndex].burstCost = this.readBuffer.playerData.fangBurstCost[fangIndex];
						playerClass.equippedFangs[fangIndex].bursted = this.readBuffer.playerData.fangBursted[fangIndex];
						playerClass.equippedFangs[fangIndex].burstPoint = this.readBuffer.playerData.fangBurstPoint[fangIndex];
						playerClass.equippedFangs[fangIndex].skillCooldown = this.readBuffer.playerData.fangSkillCooldown[fangIndex];
					}
				}
				// The list is cleared before refilling, so the used-fang ids match the save
				// exactly and are not appended to earlier ones.
				playerClass.usedFangIds.Clear();
				for (int usedIndex = 0; usedIndex < this.readBuffer.playerData.usedFangIds.Length; usedIndex++)
				{
					playerClass.usedFangIds.Add(this.readBuffer.playerData.usedFangIds[usedIndex]);
				}
				// equippedArmament is rebuilt at the saved size, and every slot gets a fresh
				// PLAYER.ARMAMENT. A saved Id of 0 leaves that slot's armament unset. Any other Id
				// creates a new Armament and copies its stats and up to four soul id and level
				// pairs.
				playerClass.equippedArmament = new PLAYER.ARMAMENT[this.readBuffer.playerData.armamentCount];
				for (int armIndex = 0; armIndex < this.readBuffer.playerData.armamentCount; armIndex++)
				{
					playerClass.equippedArmament[armIndex] = new PLAYER.ARMAMENT();
					if (this.readBuffer.playerData.armament[armIndex].Id != 0L)
					{
						playerClass.equippedArmament[armIndex].armament = new Armament();
						playerClass.equippedArmament[armIndex].armament.Id = this.readBuffer.playerData.armament[armIndex].Id;
						playerClass.equippedArmament[armIndex].armament.ArmId = this.readBuffer.playerData.armament[armIndex].ArmId;
						playerClass.equippedArmament[armIndex].armament.Level = this.readBuffer.playerData.armament[armIndex].Level;
						// The saved Hp, Attack and Defense values go into the Fixed properties of
						// the restored Armament.
						playerClass.equippedArmament[armIndex].armament.FixedHp = this.readBuffer.playerData.armament[armIndex].Hp;
						playerClass.equippedArmament[armIndex].armament.FixedAttack = this.readBuffer.playerData.armament[armIndex].Attack;
						playerClass.equippedArmament[armIndex].armament.FixedDefense = this.readBuffer.playerData.armament[armIndex].Defense;
						playerClass.equippedArmament[armIndex].armament.SlotNum = this.readBuffer.playerData.armament[armIndex].SlotNum;
						playerClass.equippedArmament[armIndex].armament.SoulId0 = this.readBuffer.playerData.armament[armIndex].Id0;
						playerClass.equippedArmament[armIndex].armament.SoulLevel0 = this.readBuffer.playerData.armament[armIndex].Level0;
						playerClass.equippedArmament[armIndex].armament.SoulId1 = this.readBuffer.playerData.armament[armIndex].Id1;
						playerClass.equippedArmament[armIndex].armament.SoulLevel1 = this.readBuffer.playerData.armament[armIndex].Level1;
						playerClass.equippedArmament[armIndex].armament.SoulId2 = this.readBuffer.playerData.armament[armIndex].Id2;
						playerClass.equippedArmament[armIndex].armament.SoulLevel2 = this.readBuffer.playerData.armament[armIndex].Level2;
						playerClass.equippedArmament[armIndex].armament.SoulId3 = this.readBuffer.playerData.armament[armIndex].Id3;
						playerClass.equippedArmament[armIndex].armament.SoulLevel3 = this.readBuffer.playerData.armament[armIndex].Level3;
					}
				}
				// Eight element values are copied for attack and for defense. Both player arrays
				// and both saved arrays must have at least eight entries.
				for (int elementIndex = 0; elementIndex < 8; elementIndex++)
				{
					playerClass.elementAttack[elementIndex] = this.readBuffer.playerData.elementAttack[elementIndex];
					playerClass.elementDefense[elementIndex] = this.readBuffer.playerData.elementDefense[elementIndex];
				}
				count = this.readBuffer.playerBagList.Count;
				// Saved bag entries are written into existing bag slots by position, and no new
				// slots are created. The bag must already hold at least as many slots as there are
				// saved entries. Slots after the last saved entry are not touched here.
				for (int bagIndex = 0; bagIndex < count; bagIndex++)
				{
					PlayerBag playerBag = this.readBuffer.playerBagList[bagIndex];
					playerClass.bag[bagIndex].sortValue = playerBag.sortValue;
					playerClass.bag[bagIndex].excelId = playerBag.excelId;
					playerClass.bag[bagIndex].itemNo = playerBag.itemNo;
					playerClass.bag[bagIndex].parentNo = playerBag.parentNo;
					playerClass.bag[bagIndex].durability = playerBag.durability;
					// The same byte-to-int widening as for floor items applies to the bag's adjust
					// fields.
					playerClass.bag[bagIndex].attackAdjust = Calculation.ByteToInt(ref playerBag.attackAdjust);
					playerClass.bag[bagIndex].defenseAdjust = Calculation.ByteToInt(ref playerBag.defenseAdjust);
					playerClass.bag[bagIndex].attackPercent = playerBag.attackPercent;
					playerClass.bag[bagIndex].defensePercent = playerBag.defensePercent;
					playerClass.bag[bagIndex].stackCount = playerBag.stackCount;
					playerClass.bag[bagIndex].param = playerBag.param;
					playerClass.bag[bagIndex].fitted = playerBag.fitted;
					playerClass.bag[bagIndex].isGetNotificationBit = playerBag.isGetNotificationBit;
					playerClass.bag[bagIndex].isEquipmentBit = playerBag.isEquipmentBit;
					playerClass.bag[bagIndex].isJudgeBit = playerBag.isJudgeBit;
					playerClass.bag[bagIndex].isCurseBit = playerBag.isCurseBit;
					playerClass.bag[bagIndex].isCoatingBit = playerBag.isCoatingBit;
					playerClass.bag[bagIndex].isPickupedBit = playerBag.isPickupedBit;
				}
				count = this.readBuffer.playerExBagList.Count;
				// The extra bag is replaced with a new list, and an EXBAG is built for each saved
				// id and count pair.
				playerClass.exbag = new List<PLAYER.EXBAG>();
				for (int exBagIndex = 0; exBagIndex < count; exBagIndex++)
				{
					LOADSAVE.PlayerExBag playerExBag = this.readBuffer.playerExBagList[exBagIndex];
					playerClass.exbag.Add(new PLAYER.EXBAG(playerExBag.itemId, playerExBag.itemNum));
				}
				// CheckFromStateLoad runs only after every player field, fang, armament and bag
				// entry is restored.
				playerManager.CheckFromStateLoad();
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 player error:" + ex);
				return false;
			}
			try
			{
				// Reset and GenerateFromStateLoad prepare the enemy pool. Saved enemies are then
				// written into the pool entries picked by their saved enemyNo. An enemyNo outside
				// enemyClasses throws and fails the load.
				enemyManager.Reset();
				enemyManager.GenerateFromStateLoad();
				count = this.readBuffer.enemyList.Count;
				for (int enemyIndex = 0; enemyIndex < count; enemyIndex++)
				{
					LOADSAVE.Enemy enemy = this.readBuffer.enemyList[enemyIndex];
					EnemyClass enemyClass = enemyManager.enemyClasses[(int)enemy.enemyNo];
					// Each pooled enemy is reset before its saved values are applied, so no state
					// from an earlier run carries over.
					enemyClass.Reset();
					enemyClass.powerUpValue = enemy.powerUpValue;
					enemyClass.floatParam1 = enemy.param1Float;
					enemyClass.floatParam2 = enemy.param2Float;
					enemyClass.floatParam3 = enemy.param3Float;
					enemyClass.floatParam4 = enemy.param4Float;
					enemyClass.intParam1 = enemy.param1Int;
					enemyClass.intParam2 = enemy.param2Int;
					enemyClass.intParam3 = enemy.param3Int;
					enemyClass.intParam4 = enemy.param4Int;
					enemyClass.hitPoint = enemy.hitPoint;
					enemyClass.MaxHitPoint = enemy.maxHitPoint;
					// Ushort stats are widened with UShortToInt, as for the player.
					enemyClass.tacticalPoint = Calculation.UShortToInt(ref enemy.tacticalPoint);
					enemyClass.attack = Calculation.UShortToInt(ref enemy.attack);
					enemyClass.defense = Calculation.UShortToInt(ref enemy.defense);
					enemyClass.haveExperience = enemy.haveExperience;
					enemyClass.gold = enemy.haveGold;
					enemyClass.excelId = enemy.excelId;
					enemyClass.mimeticExcelId = enemy.mimeticExcelId;
					enemyClass.prefabId = enemy.prefabId;
					enemyClass.haveFangNo = enemy.haveFangNo;
					enemyClass.haveFangLevel = enemy.haveFangLevel;
					enemyClass.haveFangPlusHp = enemy.haveFangPlusHp;
					enemyClass.haveFangPlusAttack = enemy.haveFangPlusAttack;
					enemyClass.haveFangPlusDefense = enemy.haveFangPlusDefense;
					// Position and target position are set one coordinate at a time on the
					// existing objects.
					enemyClass.position.x = enemy.position_x;
					enemyClass.position.y = enemy.position_y;
					enemyClass.targetPosition.x = enemy.targetPosition_x;
					enemyClass.targetPosition.y = enemy.targetPosition_y;
					enemyClass.direction = (DIRECTION)enemy.direction;
					enemyClass.level = enemy.level;
					enemyClass.agility = enemy.agility;
					enemyClass.agilityCounter = enemy.agilityCounter;
					enemyClass.moveWaitCounter = enemy.moveWaitCounter;
					enemyClass.sleepRateCount = enemy.sleepRateCount;
					enemyClass.deepSleepRateCount = enemy.deepSleepRateCount;
					enemyClass.dormantRateCount = enemy.dormantRateCount;
					enemyClass.bindRateCount = enemy.bindRateCount;
					enemyClass.bind2RateCount = enemy.bind2RateCount;
					enemyClass.stunRateCount = enemy.stunRateCount;
					enemyClass.poisonRateCount = enemy.poisonRateCount;
					enemyClass.paralysisRateCount = enemy.paralysisRateCount;
					enemyClass.blindRateCount = enemy.blindRateCount;
					enemyClass.hallucinatoryRateCount = enemy.hallucinatoryRateCount;
					enemyClass.confuseRateCount = enemy.confuseRateCount;
					enemyClass.petrificationRateCount = enemy.petrificationRateCount;
					enemyClass.weakenedRateCount = enemy.weakenedRateCount;
					enemyClass.powerUpRateCount = enemy.powerUpRateCount;
					enemyClass.powerDownRateCount = enemy.powerDownRateCount;
					enemyClass.berserkRateCount = enemy.berserkRateCount;
					enemyClass.protectRateCount = enemy.protectRateCount;
					enemyClass.silenceRateCount = enemy.silenceRateCount;
					enemyClass.silence2RateCount = enemy.silence2RateCount;
					enemyClass.shellRateCount = enemy.shellRateCount;
					enemyClass.sneakRateCount = enemy.sneakRateCount;
					enemyClass.invisibleRateCount = enemy.invisibleRateCount;
					enemyClass.regenRateCount = enemy.regenRateCount;
					enemyClass.hasteRateCount = enemy.hasteRateCount;
					enemyClass.slowRateCount = enemy.slowRateCount;
					enemyClass.invincibleRateCount = enemy.invincibleRateCount;
					enemyClass.sleepParalysisRateCount = enemy.sleepParalysisRateCount;
					enemyClass.skillReadyRateCount = enemy.skillReadyRateCount;
					enemyClass.sealRateCount = enemy.sealRateCount;
					enemyClass.haveItemNo = enemy.haveItemNo;
					enemyClass.inRoomNo = enemy.inRoomNo;
					enemyClass.turnCounter = enemy.turnCounter;
					enemyClass.elementType = enemy.elementType;
					enemyClass.actionMode = (ENEMY.ACTION_MODE)enemy.actionMode;
					// moveStopCounter is stored as a byte and widened through ByteToInt.
					enemyClass.moveStopCounter = Calculation.ByteToInt(ref enemy.moveStopCounter);
					// Each flag byte becomes a bool, with nonzero meaning true.
					enemyClass.IsActiveTurn = (enemy.isActiveTurnBit != 0);
					enemyClass.IsViewPlayer = (enemy.isViewPlayerBit != 0);
					enemyClass.IsAttackedPlayer = (enemy.isAttackedPlayerBit != 0);
					enemyClass.IsMinimap = (enemy.isMinimapBit != 0);
					enemyClass.IsEscapePlayer = (enemy.isEscapePlayerBit != 0);
					enemyClass.IsDangerEscape = (enemy.isEscapePlayerBit != 0);
					// paramBit packs eight flags. Each one is taken out by masking a fresh copy
					// with 1, 2, 4 and so on up to 128. For example, a paramBit of 5 (binary 101)
					// sets IsBitParam1 and IsBitParam3 to true and the other six to false.
					bitValue = (int)enemy.paramBit;
					bitValue &= 1;
					enemyClass.IsBitParam1 = (bitValue != 0);
					bitValue = (int)enemy.paramBit;
					bitValue &= 2;
					enemyClass.IsBitParam2 = (bitValue != 0);
					bitValue = (int)enemy.paramBit;
					bitValue &= 4;
					enemyClass.IsBitParam3 = (bitValue != 0);
					bitValue = (int)enemy.paramBit;
					bitValue &= 8;
					enemyClass.IsBitParam4 = (bitValue != 0);
					bitValue = (int)enemy.paramBit;
					bitValue &= 16;
					enemyClass.IsBitParam5 = (bitValue != 0);
					bitValue = (int)enemy.paramBit;
					bitValue &= 32;
					enemyClass.IsBitParam6 = (bitValue != 0);
					bitValue = (int)enemy.paramBit;
					bitValue &= 64;
					enemyClass.IsBitParam7 = (bitValue != 0);
					bitValue = (int)enemy.paramBit;
					bitValue &= 128;
					enemyClass.IsBitParam8 = (bitValue != 0);
					// SetEnemyCommonProcessing is called with the saved driverParam, null, and two
					// false flags. If it returns false, the load stops inside the loop, so enemies
					// after this one are not restored.
					if (!enemyClass.SetEnemyCommonProcessing(null, enemy.driverParam, false, false))
					{
						this.DebugPrint("load展開中 enemy create error");
						return false;
					}
					// An enemy joins the active list only after its common processing succeeds.
					EnemyManager.Instance.AddActiveList(enemyClass);
				}
			}
			catch (Exception ex)
			{
				this.DebugPrint("load展開中 enemy error:" + ex);
				return false;
			}
			// readBuffer is reset only on full success. Any earlier return false leaves its
			// contents in place.
			this.readBuffer.Reset();
			// When isAutoStartFlag is clear, Load only restores state, and starting the stage is
			// left to the caller.
			if (this.isAutoStartFlag)
			{
				rogueEngine.StartStage();
			}
			return true;
		}
	}
}
