/*
 * Reads one saved game in the version 17 binary layout from a BinaryReader into the shared
 * readBuffer, field by field in the exact order the bytes appear, so changing the order or width
 * of any read shifts every field after it. The data comes in sections: game header, stage header,
 * floor grid, delayed and trigger events, player, bag, extra bag, enemies, floor items, three map
 * blocks and an item name cache. Each section except the game header is preceded by a
 * length-prefixed tag string that must match, or the load stops with false. Byte counts taken from
 * the stage header decide how many records the event, bag, enemy and item loops read. Packed flag
 * bytes are stored as read and also split into one field per bit. The method returns true once the
 * last section is read, and false with a DebugPrint message on a tag mismatch or any exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LOADSAVE = RogueLib.LOADSAVE;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{
		// 一時作業用

		private bool LoadBufferVersion17(BinaryReader reader)
		{
			// Every read sits inside this try, so a truncated or malformed stream ends in the
			// catch below and yields false instead of propagating. Examples are an
			// EndOfStreamException from a short file, or an exception from indexing or array
			// allocation. Whatever was already written into readBuffer before the failure stays
			// there; nothing here rolls it back.
			try {
				// Scratch byte reused throughout to isolate one bit of a packed flag byte: copy
				// the byte, AND it with a single-bit mask, then test the result for zero.
				byte a;
				//---------------
				// header
				this.readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
				// ReadString expects a 7-bit-encoded length prefix before the characters, so each
				// of the four header strings takes at least one byte even when empty.
				this.readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
				this.readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
				this.readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
				this.readBuffer.gameHeaderData.playGuid = reader.ReadString();
				this.readBuffer.gameHeaderData.exParam = reader.ReadString();
				// playTime is a 4-byte float, and the continue and step counters are 2-byte
				// unsigned values, each ranging from 0 to 65535.
				this.readBuffer.gameHeaderData.playTime = reader.ReadSingle();
				this.readBuffer.gameHeaderData.continueCount = reader.ReadUInt16();
				this.readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
				this.readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
				// Bit0
				this.readBuffer.gameHeaderData.isBit1 = reader.ReadByte();
				// Only bit 0 of the header flag byte is interpreted; for example isBit1 = 0x03
				// gives isClear true, and bit 1 is kept only in the raw isBit1 field.
				a = this.readBuffer.gameHeaderData.isBit1;
				a &= (1 << (0));
				this.readBuffer.gameHeaderData.isClear = a == 0 ? false : true;

				// ReadString consumes the tag, so the check also moves the stream past it. A field
				// above read at a different width than it was written shifts the stream, and that
				// surfaces here as a mismatch or as an exception.
				if (reader.ReadString() != "stage") {
					DebugPrint("v17 read中 header not found stage");
					return false;
				}

				//---------------
				// stage header
				this.readBuffer.stageHeaderData.exParam = reader.ReadString();
				this.readBuffer.stageHeaderData.floorAvailableItems = reader.ReadString();
				this.readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
				this.readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
				this.readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
				this.readBuffer.stageHeaderData.stageId = reader.ReadInt32();
				this.readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
				// ReadBoolean consumes one byte and treats any nonzero value as true.
				this.readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
				// 比較用
				this.readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.playerExBagCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.itemCount = reader.ReadByte();

				if (reader.ReadString() != "floor") {
					DebugPrint("v17 read中 header not found floor");
					return false;
				}

				//---------------
				// floor
				for (int y = 0; y < 68; y++) {
					for (int x = 0; x < 42; x++) {
						this.readBuffer.floorData[x, y].eventCommand = reader.ReadString();
						this.readBuffer.floorData[x, y].goalCommand = reader.ReadString();
						this.readBuffer.floorData[x, y].damageCommand = reader.ReadString();
						this.readBuffer.floorData[x, y].baseMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[x, y].backMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[x, y].backFrontMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[x, y].frontMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[x, y].roomNo = reader.ReadByte();
						this.readBuffer.floorData[x, y].enemyNo = reader.ReadByte();
						this.readBuffer.floorData[x, y].itemNo = reader.ReadByte();
						this.readBuffer.floorData[x, y].trapExcelId = reader.ReadByte();
						this.readBuffer.floorData[x, y].floorBit = reader.ReadByte();
						this.readBuffer.floorData[x, y].elementPositiveBit = reader.ReadByte();
						this.readBuffer.floorData[x, y].elementNegativeBit = reader.ReadByte();
						this.readBuffer.floorData[x, y].walkMoveBit = reader.ReadByte();
						this.readBuffer.floorData[x, y].flyMoveBit = reader.ReadByte();
						this.readBuffer.floorData[x, y].directAttackBit = reader.ReadByte();
						this.readBuffer.floorData[x, y].rangeAttackBit = reader.ReadByte();
						this.readBuffer.floorData[x, y].enemyDirection = reader.ReadByte();
						this.readBuffer.floorData[x, y].isObstacles = reader.ReadByte();
						this.readBuffer.floorData[x, y].isSlantProtection = reader.ReadByte();
						this.readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
						this.readBuffer.floorData[x, y].isBit2 = reader.ReadByte();

						// The raw isBit1 and isBit2 bytes are kept, and selected bits are copied
						// into separate 0/1 fields. From isBit1, bit 7 is door, bit 6 walk, bit 5
						// teleport, bit 0 haze, bit 1 fog and bit 2 mist; bits 3 and 4 are not
						// decoded. For example 0xC1 gives door 1, walk 1, teleport 0, haze 1, fog
						// 0 and mist 0.
						a = this.readBuffer.floorData[x, y].isBit1;
						a &= (1 << (7));
						this.readBuffer.floorData[x, y].isDoorBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit1;
						a &= (1 << (6));
						this.readBuffer.floorData[x, y].isWalkBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit1;
						a &= (1 << (5));
						this.readBuffer.floorData[x, y].isTeleportBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit1;
						a &= (1 << (0));
						this.readBuffer.floorData[x, y].isHazeBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit1;
						a &= (1 << (1));
						this.readBuffer.floorData[x, y].isFogBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit1;
						a &= (1 << (2));
						this.readBuffer.floorData[x, y].isMistBit = (byte)(a == 0 ? 0 : 1);
						// From isBit2, bits 1 through 7 map to monster house, view trap, boss
						// house, walk map, view map, minimap and plus turn, and bit 0 is not
						// decoded. So 0x82 yields monster house 1 and plus turn 1, with the rest
						// 0.
						a = this.readBuffer.floorData[x, y].isBit2;
						a &= (1 << (1));
						this.readBuffer.floorData[x, y].isMonsterHouseBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit2;
						a &= (1 << (2));
						this.readBuffer.floorData[x, y].isViewTrapBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit2;
						a &= (1 << (3));
						this.readBuffer.floorData[x, y].isBossHouseBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit2;
						a &= (1 << (4));
						this.readBuffer.floorData[x, y].isWalkmapBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit2;
						a &= (1 << (5));
						this.readBuffer.floorData[x, y].isViewmapBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit2;
						a &= (1 << (6));
						this.readBuffer.floorData[x, y].isMinimapBit = (byte)(a == 0 ? 0 : 1);
						a = this.readBuffer.floorData[x, y].isBit2;
						a &= (1 << (7));
						this.readBuffer.floorData[x, y].isPlusTurnBit = (byte)(a == 0 ? 0 : 1);
					}
				}

				if (reader.ReadString() != "delayEvent") {
					DebugPrint("v17 read中 header not found delayEvent");
					return false;
				}

				//---------------
				// delayEvent
				for (int i=0; i<readBuffer.stageHeaderData.delayEventCount; i++) {
					LOADSAVE.DelayEvent delayEvent = new LOADSAVE.DelayEvent();
					delayEvent.function = reader.ReadString();
					delayEvent.param = reader.ReadString();
					delayEvent.delayTime = reader.ReadSingle();
					delayEvent.deleteFlag = reader.ReadBoolean();
					// Positions are single bytes, so each coordinate is 0 to 255, which covers the
					// 42 by 68 grid.
					delayEvent.position_x = reader.ReadByte();
					delayEvent.position_y = reader.ReadByte();
					// 格納
					this.readBuffer.delayEventList.Add(delayEvent);
				}
				
				if (reader.ReadString() != "triggerEvent") {
					DebugPrint("v17 read中 header not found triggerEvent");
					return false;
				}

				//---------------
				// triggerEvent
				for (int i=0; i<readBuffer.stageHeaderData.triggerEventCount; i++) {
					LOADSAVE.TriggerEvent triggerEvent = new LOADSAVE.TriggerEvent();
					triggerEvent.targetId = reader.ReadString();
					triggerEvent.command = reader.ReadString();
					triggerEvent.goalCommand = reader.ReadString();
					triggerEvent.position_x = reader.ReadByte();
					triggerEvent.position_y = reader.ReadByte();
					triggerEvent.triggerType = reader.ReadByte();
					triggerEvent.isActiveBit = reader.ReadByte();
					// 格納
					this.readBuffer.triggerEventList.Add(triggerEvent);
				}

				if (reader.ReadString() != "player") {
					DebugPrint("v17 read中 header not found player");
					return false;
				}

				//---------------
				// player
				this.readBuffer.playerData.Reset();	// 初期化
				this.readBuffer.playerData.exParam = reader.ReadString();

				this.readBuffer.playerData.recoveryPoint = reader.ReadSingle();
				this.readBuffer.playerData.stepRate = reader.ReadSingle();
				this.readBuffer.playerData.burstRate = reader.ReadSingle();
				this.readBuffer.playerData.goldRate = reader.ReadSingle();
				this.readBuffer.playerData.expRate = reader.ReadSingle();
				this.readBuffer.playerData.itemRate = reader.ReadSingle();
				this.readBuffer.playerData.exStackItemRate = reader.ReadSingle();
				// experience, visitRoomBit and gold are unsigned 32-bit values and fang is 2
				// bytes. hitPoint, maxHitPoint and countSacrifice are signed 32-bit, so negative
				// values load unchanged.
				this.readBuffer.playerData.experience = reader.ReadUInt32();
				this.readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
				this.readBuffer.playerData.gold = reader.ReadUInt32();
				this.readBuffer.playerData.fang = reader.ReadUInt16();
				this.readBuffer.playerData.hitPoint = reader.ReadInt32();
				this.readBuffer.playerData.maxHitPoint = reader.ReadInt32();
				this.readBuffer.playerData.countSacrifice = reader.ReadInt32();	// 生贄カウンター
				// The stats and adjust values from here to maxSatiety are unsigned 16-bit, 0 to
				// 65535. agilityCounter and agility after them are signed 16-bit.
				this.readBuffer.playerData.tacticalPoint = reader.ReadUInt16();
				this.readBuffer.playerData.attack = reader.ReadUInt16();
				this.readBuffer.playerData.defense = reader.ReadUInt16();
				this.readBuffer.playerData.maxHP_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.maxHP2_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.attack_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.attackItem_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.defense_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.defenseItem_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.critical_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.miss_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.sneak_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.cure_rate_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.getgold_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.maxCost = reader.ReadUInt16();
				this.readBuffer.playerData.cost = reader.ReadUInt16();
				this.readBuffer.playerData.playerFangCount = reader.ReadUInt16();
				this.readBuffer.playerData.satiety = reader.ReadUInt16();
				this.readBuffer.playerData.satiety_adjust = reader.ReadUInt16();
				this.readBuffer.playerData.maxSatiety = reader.ReadUInt16();
				this.readBuffer.playerData.agilityCounter = reader.ReadInt16();
				this.readBuffer.playerData.agility = reader.ReadInt16();
				this.readBuffer.playerData.name = reader.ReadString();
				this.readBuffer.playerData.getFangs = reader.ReadString();
			
				// From here most player fields are single bytes limited to 0 to 255; the position
				// bytes index the same 42 by 68 grid as floorData.
				this.readBuffer.playerData.position_x = reader.ReadByte();
				this.readBuffer.playerData.position_y = reader.ReadByte();
				this.readBuffer.playerData.direction = reader.ReadByte();
				this.readBuffer.playerData.attackPercent = reader.ReadByte();
				this.readBuffer.playerData.defensePercent = reader.ReadByte();
				this.readBuffer.playerData.strengthPercent = reader.ReadByte();
				this.readBuffer.playerData.inRoomNo = reader.ReadByte();
				this.readBuffer.playerData.turnCounter = reader.ReadByte();	// ゲージカウンター
				this.readBuffer.playerData.level = reader.ReadByte();
				this.readBuffer.playerData.arrow = reader.ReadByte();	// 手裏剣
				this.readBuffer.playerData.sleepRateCount = reader.ReadByte();
				this.readBuffer.playerData.deepSleepRateCount = reader.ReadByte();
				this.readBuffer.playerData.dormantRateCount = reader.ReadByte();
				this.readBuffer.playerData.bindRateCount = reader.ReadByte();
				this.readBuffer.playerData.stunRateCount = reader.ReadByte();
				this.readBuffer.playerData.poisonRateCount = reader.ReadByte();
				this.readBuffer.playerData.paralysisRateCount = reader.ReadByte();
				this.readBuffer.playerData.blindRateCount = reader.ReadByte();
				this.readBuffer.playerData.hallucinatoryRateCount = reader.ReadByte();
				this.readBuffer.playerData.confuseRateCount = reader.ReadByte();
				this.readBuffer.playerData.petrificationRateCount = reader.ReadByte();
				this.readBuffer.playerData.weakenedRateCount = reader.ReadByte();
				this.readBuffer.playerData.powerUpRateCount = reader.ReadByte();
				this.readBuffer.playerData.powerDownRateCount = reader.ReadByte();
				this.readBuffer.playerData.berserkRateCount = reader.ReadByte();
				this.readBuffer.playerData.protectRateCount = reader.ReadByte();
				this.readBuffer.playerData.silenceRateCount = reader.ReadByte();
				this.readBuffer.playerData.shellRateCount = reader.ReadByte();
				this.readBuffer.playerData.sneakRateCount = reader.ReadByte();
				this.readBuffer.playerData.invisibleRateCount = reader.ReadByte();
				this.readBuffer.playerData.regenRateCount = reader.ReadByte();
				this.readBuffer.playerData.hasteRateCount = reader.ReadByte();
				this.readBuffer.playerData.slowRateCount = reader.ReadByte();
				this.readBuffer.playerData.mapEyeRateCount = reader.ReadByte();
				this.readBuffer.playerData.enemyEyeRateCount = reader.ReadByte();
				this.readBuffer.playerData.itemEyeRateCount = reader.ReadByte();
				this.readBuffer.playerData.trapEyeRateCount = reader.ReadByte();
				this.readBuffer.playerData.invincibleRateCount = reader.ReadByte();
				this.readBuffer.playerData.sleepParalysisRateCount = reader.ReadByte();
				this.readBuffer.playerData.keepBraveRateCount = reader.ReadByte();
				this.readBuffer.playerData.damageFloorRateCount = reader.ReadByte();
				// No bytes are consumed for skillReadyRateCount and sealRateCount; they are set to
				// 0, and the next byte read goes to attributeFireRateCount.
				this.readBuffer.playerData.skillReadyRateCount = 0;
				this.readBuffer.playerData.sealRateCount = 0;
				this.readBuffer.playerData.attributeFireRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeWaterRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeTreeRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeLightRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeDarkRateCount = reader.ReadByte();
				// Six 4-byte floats follow the five attribute counters, in the order damage floor,
				// fire, water, tree, light, dark.
				this.readBuffer.playerData.amplifierDamageFloor = reader.ReadSingle();
				this.readBuffer.playerData.amplifierAttributeFire = reader.ReadSingle();
				this.readBuffer.playerData.amplifierAttributeWater = reader.ReadSingle();
				this.readBuffer.playerData.amplifierAttributeTree = reader.ReadSingle();
				this.readBuffer.playerData.amplifierAttributeLight = reader.ReadSingle();
				this.readBuffer.playerData.amplifierAttributeDark = reader.ReadSingle();
				this.readBuffer.playerData.strength = reader.ReadByte();
				this.readBuffer.playerData.maxStrength = reader.ReadByte();
				this.readBuffer.playerData.additionalHunger = reader.ReadByte();
				this.readBuffer.playerData.hungerCounter = reader.ReadByte();
				this.readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
				this.readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
				// isBraveZoneSoul and isSatietyZeroTurn are not in the stream and are set to
				// false; the two booleans read next are braveChainInTurn and then
				// braveSkillInTurn.
				this.readBuffer.playerData.isBraveZoneSoul = false;
				this.readBuffer.playerData.isSatietyZeroTurn = false;
				this.readBuffer.playerData.braveChainInTurn = reader.ReadBoolean();
				this.readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean();

				// All fifteen brave skill flags are cleared first because the stream supplies only
				// three of them.
				this.readBuffer.playerData.braveSkillsInTurnBit0 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit1 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit2 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit3 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit4 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit5 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit6 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit7 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit8 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit9 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit10 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit11 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit12 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit13 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit14 = 0;
				// This single byte carries three flags: bit 0 sets Bit0, bit 1 sets Bit5 and bit 2
				// sets Bit10. For example b = 0x05 gives Bit0 1, Bit5 0 and Bit10 1, and the other
				// twelve stay 0.
				byte b = reader.ReadByte();	// braveSkillsInTurnBit 0,5,10
					a = b;
					a &= (1 << (0));
					this.readBuffer.playerData.braveSkillsInTurnBit0 = (byte)(a == 0 ? 0 : 1);
					a = b;
					a &= (1 << (1));
					this.readBuffer.playerData.braveSkillsInTurnBit5 = (byte)(a == 0 ? 0 : 1);
					a = b;
					a &= (1 << (2));
					this.readBuffer.playerData.braveSkillsInTurnBit10 = (byte)(a == 0 ? 0 : 1);

				this.readBuffer.playerData.killCountInTurn = reader.ReadInt32();
				this.readBuffer.playerData.killChainCount = reader.ReadInt32();
				this.readBuffer.playerData.overkillCount = reader.ReadInt32();
				this.readBuffer.playerData.killType = reader.ReadInt32();
				this.readBuffer.playerData.killTypeParam = reader.ReadInt32();
				this.readBuffer.playerData.braveChainCount = reader.ReadInt32();
				// The two raw flag bytes are read here but decoded only after the fang and element
				// arrays below. Decoding does not touch the stream, so where the bit extraction
				// happens does not affect the byte layout.
				this.readBuffer.playerData.isBit1 = reader.ReadByte();
				this.readBuffer.playerData.isBit2 = reader.ReadByte();
				this.readBuffer.playerData.countKilledEnemy = reader.ReadInt32();
				this.readBuffer.playerData.countSwingStaff = reader.ReadInt32();
				this.readBuffer.playerData.countShotArrow = reader.ReadInt32();
				this.readBuffer.playerData.countReadScrool = reader.ReadInt32();
				this.readBuffer.playerData.countDrinkPotion = reader.ReadInt32();
				this.readBuffer.playerData.countUseSkill = reader.ReadInt32();
				this.readBuffer.playerData.countBootedTrap = reader.ReadInt32();
				this.readBuffer.playerData.countMaxCombo = reader.ReadInt32();
				this.readBuffer.playerData.countMaxHitPoint = reader.ReadInt32();
				this.readBuffer.playerData.count9 = reader.ReadInt32();

				// Three fang slots are read slot by slot rather than field by field: a string, an
				// 8-byte id, three 4-byte ints and a boolean each. The arrays must already have at
				// least three elements, otherwise indexing throws and the catch returns false.
				for (int i = 0; i < 3; i++) {
					this.readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
					this.readBuffer.playerData.fangId[i] = reader.ReadInt64();
					this.readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
					this.readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
					this.readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
					this.readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
				}
				int j;
				// The used-fang list is prefixed with a signed 32-bit count, followed by that many
				// 8-byte ids. A count of 0 produces an empty array, and a negative count makes the
				// allocation throw, which the catch turns into false.
				j = reader.ReadInt32();
				this.readBuffer.playerData.usedFangIds = new long[j];
				for (int i = 0; i < j; i++) {
					this.readBuffer.playerData.usedFangIds[i] = reader.ReadInt64();
				}
				// Eight element pairs are read interleaved, attack then defense for each index,
				// not all attacks followed by all defenses; each value is a signed 16-bit integer.
				for (int i = 0; i < 8; i++) {
					this.readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
					this.readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
				}

				// Bit0
				a = this.readBuffer.playerData.isBit1;
				a &= (1 << (0));
				this.readBuffer.playerData.isActiveTurnBit = (byte)(a == 0 ? 0 : 1);
				// Bit0
				a = this.readBuffer.playerData.isBit2;
				a &= (1 << (0));
				this.readBuffer.playerData.isNightEyeBit = (byte)(a == 0 ? 0 : 1);
				// Bit1
				a = this.readBuffer.playerData.isBit2;
				a &= (1 << (1));
				this.readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)(a == 0 ? 0 : 1);
				// Bit2
				a = this.readBuffer.playerData.isBit2;
				a &= (1 << (2));
				this.readBuffer.playerData.isUsedItemBit = (byte)(a == 0 ? 0 : 1);
				// Bit3
				a = this.readBuffer.playerData.isBit2;
				a &= (1 << (3));
				this.readBuffer.playerData.isUsedSkillBit = (byte)(a == 0 ? 0 : 1);

				//---------------
				// playerBag
				if (reader.ReadString() != "playerBag") {
					DebugPrint("v17 read中 header not found playerBag");
					return false;
				}
				// playerBagCount entries, each a string, an 8-byte sort value, a 2-byte excel id
				// and ten single bytes ending with the flag byte.
				for (int i=0; i<readBuffer.stageHeaderData.playerBagCount; i++) {
					var playerBag = new LOADSAVE.PlayerBag();
					playerBag.param = reader.ReadString();
					playerBag.sortValue = reader.ReadInt64();
					playerBag.excelId = reader.ReadUInt16();
					playerBag.itemNo = reader.ReadByte();
					playerBag.parentNo = reader.ReadByte();
					playerBag.durability = reader.ReadByte();
					playerBag.attackAdjust = reader.ReadByte();
					playerBag.defenseAdjust = reader.ReadByte();
					playerBag.attackPercent = reader.ReadByte();
					playerBag.defensePercent = reader.ReadByte();
					playerBag.stackCount = reader.ReadByte();
					playerBag.fitted = reader.ReadByte();
					playerBag.isBit = reader.ReadByte();
					
					// Bit0
					a = playerBag.isBit;
					a &= (1 << (0));
					playerBag.isGetNotificationBit = (byte)(a == 0 ? 0 : 1);
					// Bit1
					a = playerBag.isBit;
					a &= (1 << (1));
					playerBag.isEquipmentBit = (byte)(a == 0 ? 0 : 1);
					// Bit2
					a = playerBag.isBit;
					a &= (1 << (2));
					playerBag.isJudgeBit = (byte)(a == 0 ? 0 : 1);
					// Bit3
					a = playerBag.isBit;
					a &= (1 << (3));
					playerBag.isCurseBit = (byte)(a == 0 ? 0 : 1);
					// Bit4
					a = playerBag.isBit;
					a &= (1 << (4));
					playerBag.isCoatingBit = (byte)(a == 0 ? 0 : 1);
					// Bit5
					a = playerBag.isBit;
					a &= (1 << (5));
					playerBag.isPickupedBit = (byte)(a == 0 ? 0 : 1);

					readBuffer.playerBagList.Add(playerBag);
				}

				//---------------
				// playerExBag
				if (reader.ReadString() != "playerExBag") {
					DebugPrint("v17 read中 header not found playerExBag");
					return false;
				}
				// Each extra bag record is two signed 32-bit values with no separator, so after
				// its tag this section is exactly 8 × playerExBagCount bytes.
				for (int i=0; i<readBuffer.stageHeaderData.playerExBagCount; i++) {
					var playerExBag = new LOADSAVE.PlayerExBag();
					playerExBag.itemId = reader.ReadInt32();
					playerExBag.itemNum = reader.ReadInt32();
					readBuffer.playerExBagList.Add(playerExBag);
				}

				//---------------
				// enemy
				if (reader.ReadString() != "enemy") {
					DebugPrint("v17 read中 header not found enemy");
					return false;
				}
				// Each enemy record is read in full before the next begins, and enemyCount from
				// the stage header sets how many there are.
				for (int i=0; i<readBuffer.stageHeaderData.enemyCount; i++) {
					var enemy = new LOADSAVE.Enemy();
					enemy.exParam = reader.ReadString();
					enemy.driverParam = reader.ReadString();
					enemy.powerUpValue = reader.ReadSingle();
					enemy.param1Float = reader.ReadSingle();
					enemy.param2Float = reader.ReadSingle();
					enemy.param3Float = reader.ReadSingle();
					enemy.param4Float = reader.ReadSingle();
					enemy.param1Int = reader.ReadInt32();
					enemy.param2Int = reader.ReadInt32();
					enemy.param3Int = reader.ReadInt32();
					enemy.param4Int = reader.ReadInt32();
					enemy.excelId = reader.ReadInt32();
					enemy.mimeticExcelId = reader.ReadInt32();
					// prefabId is not read from the stream and is set to 0.
					enemy.prefabId = 0;
					enemy.hitPoint = reader.ReadInt32();
					enemy.maxHitPoint = reader.ReadInt32();
					enemy.tacticalPoint = reader.ReadUInt16();
					enemy.attack = reader.ReadUInt16();
					enemy.defense = reader.ReadUInt16();
					enemy.haveExperience = reader.ReadUInt16();
					enemy.haveGold = reader.ReadUInt16();
					enemy.haveFangNo = reader.ReadUInt16();
					enemy.haveFangLevel = reader.ReadUInt16();
					enemy.haveFangPlusHp = reader.ReadUInt16();
					enemy.haveFangPlusAttack = reader.ReadUInt16();
					enemy.haveFangPlusDefense = reader.ReadUInt16();
					enemy.agilityCounter = reader.ReadInt16();
					enemy.agility = reader.ReadInt16();
					enemy.enemyNo = reader.ReadByte();
					enemy.position_x = reader.ReadByte();
					enemy.position_y = reader.ReadByte();
					enemy.targetPosition_x = reader.ReadByte();
					enemy.targetPosition_y = reader.ReadByte();
					enemy.direction = reader.ReadByte();
					enemy.level = reader.ReadByte();
					enemy.moveWaitCounter = reader.ReadByte();
					enemy.sleepRateCount = reader.ReadByte();
					enemy.deepSleepRateCount = reader.ReadByte();
					enemy.dormantRateCount = reader.ReadByte();
					enemy.bindRateCount = reader.ReadByte();
					enemy.bind2RateCount = reader.ReadByte();
					enemy.stunRateCount = reader.ReadByte();
					enemy.poisonRateCount = reader.ReadByte();
					enemy.paralysisRateCount = reader.ReadByte();
					enemy.blindRateCount = reader.ReadByte();
					enemy.hallucinatoryRateCount = reader.ReadByte();
					enemy.confuseRateCount = reader.ReadByte();
					enemy.petrificationRateCount = reader.ReadByte();
					enemy.weakenedRateCount = reader.ReadByte();
					enemy.powerUpRateCount = reader.ReadByte();
					enemy.powerDownRateCount = reader.ReadByte();
					enemy.berserkRateCount = reader.ReadByte();
					enemy.protectRateCount = reader.ReadByte();
					enemy.silenceRateCount = reader.ReadByte();
					enemy.silence2RateCount = reader.ReadByte();
					enemy.shellRateCount = reader.ReadByte();
					enemy.sneakRateCount = reader.ReadByte();
					enemy.invisibleRateCount = reader.ReadByte();
					enemy.regenRateCount = reader.ReadByte();
					enemy.hasteRateCount = reader.ReadByte();
					enemy.slowRateCount = reader.ReadByte();
					enemy.invincibleRateCount = reader.ReadByte();
					enemy.sleepParalysisRateCount = reader.ReadByte();
					// As for the player, no bytes are consumed for skillReadyRateCount and
					// sealRateCount; both are set to 0, and the next byte goes to haveItemNo.
					enemy.skillReadyRateCount = 0;
					enemy.sealRateCount = 0;
					enemy.haveItemNo = reader.ReadByte();
					enemy.inRoomNo = reader.ReadByte();
					enemy.turnCounter = reader.ReadByte();	// ゲージカウンター
					enemy.elementType = reader.ReadByte();
					enemy.actionMode = reader.ReadByte();
					enemy.moveStopCounter = reader.ReadByte();
					// Three flag bytes are read here; paramBit is stored raw and not decoded in
					// this method.
					enemy.isBit1 = reader.ReadByte();
					enemy.isBit2 = reader.ReadByte();
					enemy.paramBit = reader.ReadByte();

					// Bit0
					a = enemy.isBit1;
					a &= (1 << (0));
					enemy.isActiveTurnBit = (byte)(a == 0 ? 0 : 1);
					// Bit0
					a = enemy.isBit2;
					a &= (1 << (0));
					enemy.isViewPlayerBit = (byte)(a == 0 ? 0 : 1);
					// Bit1
					a = enemy.isBit2;
					a &= (1 << (1));
					enemy.isAttackedPlayerBit = (byte)(a == 0 ? 0 : 1);
					// Bit2
					a = enemy.isBit2;
					a &= (1 << (2));
					enemy.isMinimapBit = (byte)(a == 0 ? 0 : 1);
					// Bit3
					a = enemy.isBit2;
					a &= (1 << (3));
					enemy.isEscapePlayerBit = (byte)(a == 0 ? 0 : 1);
					// Bit4
					a = enemy.isBit2;
					a &= (1 << (4));
					enemy.isDangerEscapeBit = (byte)(a == 0 ? 0 : 1);

					readBuffer.enemyList.Add(enemy);
				}


				//---------------
				// item
				if (reader.ReadString() != "item") {
					DebugPrint("v17 read中 header not found item");
					return false;
				}
				// Floor items use a different layout from bag entries. excelId and stackCount are
				// both 2 bytes and come before the single bytes, and there is no sort value or
				// fitted byte.
				for (int i=0; i<readBuffer.stageHeaderData.itemCount; i++) {
					var item = new LOADSAVE.Item();
					item.param = reader.ReadString();
					item.excelId = reader.ReadUInt16();
					item.stackCount = reader.ReadUInt16();
					item.itemNo = reader.ReadByte();
					item.parentNo = reader.ReadByte();
					item.durability = reader.ReadByte();
					item.attackAdjust = reader.ReadByte();
					item.defenseAdjust = reader.ReadByte();
					item.attackPercent = reader.ReadByte();
					item.defensePercent = reader.ReadByte();
					item.isBit = reader.ReadByte();

					// Bit0
					a = item.isBit;
					a &= (1 << (0));
					item.isGetNotificationBit = (byte)(a == 0 ? 0 : 1);
					// Bit1
					a = item.isBit;
					a &= (1 << (1));
					item.isFloorBit = (byte)(a == 0 ? 0 : 1);
					// Bit2
					a = item.isBit;
					a &= (1 << (2));
					item.isJudgeBit = (byte)(a == 0 ? 0 : 1);
					// Bit3
					a = item.isBit;
					a &= (1 << (3));
					item.isCurseBit = (byte)(a == 0 ? 0 : 1);
					// Bit4
					a = item.isBit;
					a &= (1 << (4));
					item.isCoatingBit = (byte)(a == 0 ? 0 : 1);
					// Bit5
					a = item.isBit;
					a &= (1 << (5));
					item.isPickupedBit = (byte)(a == 0 ? 0 : 1);
					// Bit7
					a = item.isBit;
					a &= (1 << (7));
					item.isShowBit = (byte)(a == 0 ? 0 : 1);

					readBuffer.itemList.Add(item);
				}

				//---------------
				// mapdata1
				if (reader.ReadString() != "mapdata1") {
					DebugPrint("v17 read中 header not found mapdata1");
					return false;
				}
				// One byte per cell, in the same row-by-row order as the floor section, 2856 bytes
				// in all. Bit 4 marks a start point, bit 5 a teleport point, and the low four bits
				// give a goal value from 1 to 15, with 0 meaning no goal; bits 6 and 7 are
				// ignored. For example 0x23 adds (x, y) to the teleport list and a goal with value
				// 3, but no start point.
				for (int y = 0; y < 68; y++) {
					for (int x = 0; x < 42; x++) {
						a = reader.ReadByte();
						if ((a & (1 << 4)) != 0) readBuffer.startPointList.Add(new POINT(x,y));
						if ((a & (1 << 5)) != 0) readBuffer.teleportPointList.Add(new POINT(x,y));
						// Masking with 0x0F has to come after the bit 4 and bit 5 tests, because
						// it clears those bits from a.
						a = (byte)(a & 0x0F);
						if (a != 0) readBuffer.goalPointList.Add(new POINTINT(x,y,a));
					}
				}

				//---------------
				// mapdata2
				if (reader.ReadString() != "mapdata2") {
					DebugPrint("v17 read中 header not found mapdata2");
					return false;
				}
				// Rooms are numbered from 1 up to and including maxRoomNo, so 0 reads no rooms,
				// and each room number becomes its key in roomDict.
				readBuffer.maxRoomNo = reader.ReadUInt16();
				for (int i=1; i<=readBuffer.maxRoomNo; i++) {
					var roomData = new MAP.ROOM.DATA();
					roomData.eventCommand = reader.ReadString();
					// The point count is read once when n is initialised, then that many
					// coordinate pairs follow. Unlike mapdata3, coordinates here are 2 bytes each.
					for (int n=reader.ReadUInt16(); n>0 ; n--) {
						POINT point = new POINT();
						point.x = reader.ReadUInt16();
						point.y = reader.ReadUInt16();
						roomData.position.Add(point);
					}
					// A second UInt16 count follows, then that many key/value pairs of two UInt16
					// values each for the mask pattern.
					for (int n=reader.ReadUInt16(); n>0 ; n--) {
						int key = reader.ReadUInt16();
						int value = reader.ReadUInt16();
						roomData.maskPattern.Add(key, value);
					}
					readBuffer.roomDict.Add(i, roomData);
				}

				//---------------
				// mapdata3
				if (reader.ReadString() != "mapdata3") {
					DebugPrint("v17 read中 header not found mapdata3");
					return false;
				}
				// The group count is a single byte, so at most 255 groups. Each group is a UInt16
				// key, a UInt16 count and that many records of two coordinate bytes and a signed
				// 32-bit value.
				for (int i=reader.ReadByte(); i>0; i--) {
					int key = reader.ReadUInt16();
					int count = reader.ReadUInt16();
					// The list is created at its final capacity because count is known before its
					// elements are read; count is then decremented to zero as the records are
					// consumed.
					var value = new List<POINTINT>(count);
					for(; count > 0; count--) {
						POINTINT point = new POINTINT();
						point.x = reader.ReadByte();
						point.y = reader.ReadByte();
						point.Value = reader.ReadInt32();
						value.Add(point);
					}
					readBuffer.enemyTypeDict.Add(key, value);
				}

				//---------------
				// itemNameCache
				if (reader.ReadString() != "itemNameCache") {
					DebugPrint("v17 read中 header not found itemNameCache");
					return false;
				}
				// The cache length is a UInt16, 0 to 65535 entries, each a string code, a UInt16
				// id and a one-byte isJudge value. This is the last section, and no end tag is
				// checked after it.
				for (int i=reader.ReadUInt16(); i>0; i--) {
					LOADSAVE.ItemName itemName = new LOADSAVE.ItemName();
					itemName.itemCode = reader.ReadString();
					itemName.id = reader.ReadUInt16();
					itemName.isJudge = reader.ReadByte();
					readBuffer.itemNameCache.Add(itemName);
				}

				//---------------
				// finish
				return true;
			} catch (Exception e) {
				// Concatenating the exception uses its ToString, so the log gets the type, message
				// and stack trace; execution then falls through to return false.
				DebugPrint("v17 read中 error:" + e);
			}
			// Reached only from the catch, since the try itself returns false at a tag mismatch or
			// true after the last section.
			return false;
		}
	}
}
