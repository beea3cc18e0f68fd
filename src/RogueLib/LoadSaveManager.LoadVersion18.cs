/*
 * Rebuilds one saved game from a binary stream in save format 18, filling the shared readBuffer in
 * one forward pass. The stream is a fixed sequence of sections: game header, stage header, floor
 * grid, delay events, trigger events, player, bag, extra bag, enemies, floor items, three map
 * tables and an item-name cache. Each section after the game header starts with a marker string
 * that must match exactly. Several sections get their record counts from bytes in the stage
 * header, so the stage header must be read before them. Packed flag bytes are kept as read and
 * also split into separate 0/1 fields.
 */
namespace RogueLib
{
	using RogueLib.LOADSAVE;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using UnityEngine;

	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{

		/// <summary>
		/// Returns true only when every section and marker has been read in order. Any marker
		/// mismatch or exception returns false. Values are written straight into readBuffer as they
		/// are read, so a failed load can leave it partly filled. Records are added to its lists
		/// and tables with Add, and nothing here empties them first. The caller picks this method
		/// by format version, and the read order below has to match the byte order of a version-18
		/// save exactly.
		/// </summary>
		private bool LoadBufferVersion18(BinaryReader reader)
		{
			// Any exception in the sequence is caught below, so a save that ends too early
			// (EndOfStreamException) or holds an impossible length gives false instead of
			// throwing.
			try {
				// Game header fields are read back to back with no marker, so the stream must
				// already be positioned just after any version information.
				this.readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
				this.readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
				// BinaryReader.ReadString reads a length-prefixed string, so the empty strings in
				// the save still take at least one byte each.
				this.readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
				this.readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
				this.readBuffer.gameHeaderData.playGuid = reader.ReadString();
				this.readBuffer.gameHeaderData.exParam = reader.ReadString();
				this.readBuffer.gameHeaderData.playTime = reader.ReadSingle();
				this.readBuffer.gameHeaderData.continueCount = reader.ReadUInt16();
				this.readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
				this.readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
				// The raw flag byte is stored, and bit 0 alone gives isClear. For example 0x05
				// gives 5 & 1 = 1, so isClear is true, while 0x04 gives 0 and false.
				this.readBuffer.gameHeaderData.isBit1 = reader.ReadByte();
				int value = this.readBuffer.gameHeaderData.isBit1;
				value &= 1;
				this.readBuffer.gameHeaderData.isClear = value == 0 ? false : true;
				// "stage"と比較したくないが暫定的に
				if (reader.ReadString() != "stage") {
					// A mismatched marker means the stream is not where this layout expects,
					// usually because an earlier field was a different size. Reading on would put
					// wrong values into every later field, so the load stops here.
					this.DebugPrint("v18 read中 header not found stage");
					return (false);
				}
				// The stage header also carries the record counts for the delay-event,
				// trigger-event, bag, extra-bag, enemy and item sections. Each count is one byte,
				// so no section can hold more than 255 records.
				this.readBuffer.stageHeaderData.exParam = reader.ReadString();
				this.readBuffer.stageHeaderData.floorAvailableItems = reader.ReadString();
				this.readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
				this.readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
				this.readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
				this.readBuffer.stageHeaderData.stageId = reader.ReadInt32();
				this.readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
				this.readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
				this.readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.playerExBagCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
				this.readBuffer.stageHeaderData.itemCount = reader.ReadByte();
				// "floor"と比較したくないが暫定的に
				if (reader.ReadString() != "floor") {
					this.DebugPrint("v18 read中 header not found floor");
					return (false);
				}
				// The floor is read row by row: y runs 0 to 67 in the outer loop and x runs 0 to
				// 41 in the inner loop, while floorData is indexed [x, y]. That gives 68 × 42 =
				// 2856 fixed-size cell records with no count in the stream, so changing either
				// bound breaks every later section.
				for (int yCounter = 0; yCounter < 0x44; yCounter++) {
					for (int xCounter = 0; xCounter < 0x2a; xCounter++) {
						// Each cell starts with three length-prefixed command strings, then four
						// UInt16 map-chip ids, then a run of single bytes.
						this.readBuffer.floorData[xCounter, yCounter].eventCommand = reader.ReadString();
						this.readBuffer.floorData[xCounter, yCounter].goalCommand = reader.ReadString();
						this.readBuffer.floorData[xCounter, yCounter].damageCommand = reader.ReadString();
						this.readBuffer.floorData[xCounter, yCounter].baseMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[xCounter, yCounter].backMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[xCounter, yCounter].backFrontMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[xCounter, yCounter].frontMapChipId = reader.ReadUInt16();
						this.readBuffer.floorData[xCounter, yCounter].roomNo = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].enemyNo = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].itemNo = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].trapExcelId = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].floorBit = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].elementPositiveBit = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].elementNegativeBit = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].walkMoveBit = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].flyMoveBit = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].directAttackBit = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].rangeAttackBit = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].enemyDirection = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].isObstacles = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].isSlantProtection = reader.ReadByte();
						// isBit1 and isBit2 are stored raw and are also unpacked into separate 0/1
						// fields below. Anything that reads the raw bytes will still see the bits
						// that are not unpacked.
						this.readBuffer.floorData[xCounter, yCounter].isBit1 = reader.ReadByte();
						this.readBuffer.floorData[xCounter, yCounter].isBit2 = reader.ReadByte();

						// Bits 7, 6 and 5 of isBit1 are door, walk and teleport. For example
						// isBit1 = 0xC1 (193) sets door (128) and walk (64) to 1 and teleport (32)
						// to 0.
						value = this.readBuffer.floorData[xCounter, yCounter].isBit1;
						value &= 128;
						this.readBuffer.floorData[xCounter, yCounter].isDoorBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit1;
						value &= 64;
						this.readBuffer.floorData[xCounter, yCounter].isWalkBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit1;
						value &= 32;
						this.readBuffer.floorData[xCounter, yCounter].isTeleportBit = (byte)(value == 0 ? 0 : 1);

						// Bits 0, 1 and 2 of isBit1 are haze, fog and mist. Bits 3 and 4 have no
						// field of their own. With 0xC1, haze is 1 and fog and mist are 0.
						value = this.readBuffer.floorData[xCounter, yCounter].isBit1;
						value &= 1;
						this.readBuffer.floorData[xCounter, yCounter].isHazeBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit1;
						value &= 2;
						this.readBuffer.floorData[xCounter, yCounter].isFogBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit1;
						value &= 4;
						this.readBuffer.floorData[xCounter, yCounter].isMistBit = (byte)(value == 0 ? 0 : 1);

						// For isBit2 only bits 1 to 7 are unpacked, into monster house, view trap,
						// boss house, walk map, view map, minimap and plus turn. Bit 0 stays only
						// in the raw byte.
						value = this.readBuffer.floorData[xCounter, yCounter].isBit2;
						value &= 2;
						this.readBuffer.floorData[xCounter, yCounter].isMonsterHouseBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit2;
						value &= 4;
						this.readBuffer.floorData[xCounter, yCounter].isViewTrapBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit2;
						value &= 8;
						this.readBuffer.floorData[xCounter, yCounter].isBossHouseBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit2;
						value &= 16;
						this.readBuffer.floorData[xCounter, yCounter].isWalkmapBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit2;
						value &= 32;
						this.readBuffer.floorData[xCounter, yCounter].isViewmapBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit2;
						value &= 64;
						this.readBuffer.floorData[xCounter, yCounter].isMinimapBit = (byte)(value == 0 ? 0 : 1);

						value = this.readBuffer.floorData[xCounter, yCounter].isBit2;
						value &= 128;
						this.readBuffer.floorData[xCounter, yCounter].isPlusTurnBit = (byte)(value == 0 ? 0 : 1);
					}
				}
				// "delayEvent"と比較したくないが暫定的に
				if (reader.ReadString() != "delayEvent") {
					this.DebugPrint("v18 read中 header not found delayEvent");
					return (false);
				}
				// Exactly delayEventCount records follow the marker, each with two strings, a
				// Single delay, a Boolean and a one-byte x and y position. A count of 0 reads
				// nothing and goes straight to the next marker.
				for (int counter = 0; counter < this.readBuffer.stageHeaderData.delayEventCount; counter++) {
					LOADSAVE.DelayEvent e = new LOADSAVE.DelayEvent();
					e.function = reader.ReadString();
					e.param = reader.ReadString();
					e.delayTime = reader.ReadSingle();
					e.deleteFlag = reader.ReadBoolean();
					e.position_x = reader.ReadByte();
					e.position_y = reader.ReadByte();
					this.readBuffer.delayEventList.Add(e);
				}
				// "triggerEvent"と比較したくないが暫定的に
				if (reader.ReadString() != "triggerEvent") {
					this.DebugPrint("v18 read中 header not found triggerEvent");
					return (false);
				}
				// Trigger events follow the same pattern: triggerEventCount records of three
				// strings and four bytes, appended in stream order.
				for (int counter = 0; counter < this.readBuffer.stageHeaderData.triggerEventCount; counter++) {
					LOADSAVE.TriggerEvent t = new LOADSAVE.TriggerEvent();
					t.targetId = reader.ReadString();
					t.command = reader.ReadString();
					t.goalCommand = reader.ReadString();
					t.position_x = reader.ReadByte();
					t.position_y = reader.ReadByte();
					t.triggerType = reader.ReadByte();
					t.isActiveBit = reader.ReadByte();
					this.readBuffer.triggerEventList.Add(t);
				}
				// "player"と比較したくないが暫定的に
				if (reader.ReadString() != "player") {
					this.DebugPrint("v18 read中 header not found player");
					return (false);
				}
				// playerData is reset before it is filled, so fields this format does not store
				// keep whatever values Reset gives them rather than values from an earlier load.
				this.readBuffer.playerData.Reset();
				this.readBuffer.playerData.exParam = reader.ReadString();
				this.readBuffer.playerData.recoveryPoint = reader.ReadSingle();
				this.readBuffer.playerData.stepRate = reader.ReadSingle();
				this.readBuffer.playerData.burstRate = reader.ReadSingle();
				this.readBuffer.playerData.goldRate = reader.ReadSingle();
				this.readBuffer.playerData.expRate = reader.ReadSingle();
				this.readBuffer.playerData.itemRate = reader.ReadSingle();
				this.readBuffer.playerData.armRate = reader.ReadSingle();
				this.readBuffer.playerData.exStackItemRate = reader.ReadSingle();
				this.readBuffer.playerData.experience = reader.ReadUInt32();
				this.readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
				this.readBuffer.playerData.gold = reader.ReadUInt32();
				this.readBuffer.playerData.fang = reader.ReadUInt16();
				this.readBuffer.playerData.hitPoint = reader.ReadInt32();
				this.readBuffer.playerData.maxHitPoint = reader.ReadInt32();
				this.readBuffer.playerData.countSacrifice = reader.ReadInt32();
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
				// The player name and the fang string sit between the Int16 agility pair and the
				// byte fields, and their positions in the stream must not move.
				this.readBuffer.playerData.name = reader.ReadString();
				this.readBuffer.playerData.getFangs = reader.ReadString();
				this.readBuffer.playerData.position_x = reader.ReadByte();
				this.readBuffer.playerData.position_y = reader.ReadByte();
				this.readBuffer.playerData.direction = reader.ReadByte();
				this.readBuffer.playerData.attackPercent = reader.ReadByte();
				this.readBuffer.playerData.defensePercent = reader.ReadByte();
				this.readBuffer.playerData.strengthPercent = reader.ReadByte();
				this.readBuffer.playerData.inRoomNo = reader.ReadByte();
				this.readBuffer.playerData.turnCounter = reader.ReadByte();
				this.readBuffer.playerData.level = reader.ReadByte();
				this.readBuffer.playerData.arrow = reader.ReadByte();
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
				// These two counters are not in the version-18 stream. They are set to 0 here and
				// no byte is read for them, so the next ReadByte belongs to the fire attribute
				// count.
				this.readBuffer.playerData.skillReadyRateCount = 0;
				this.readBuffer.playerData.sealRateCount = 0;

				// Five attribute status counters are stored as bytes. They are followed by six
				// Single multipliers, the damage-floor multiplier first and then the same five
				// attributes in the same order.
				this.readBuffer.playerData.attributeFireRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeWaterRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeTreeRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeLightRateCount = reader.ReadByte();
				this.readBuffer.playerData.attributeDarkRateCount = reader.ReadByte();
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
				this.readBuffer.playerData.isBraveZoneSoul = reader.ReadBoolean();
				// isSatietyZeroTurn is not stored in this format and always loads as false. It
				// sits between two Boolean reads, but no byte is read for it.
				this.readBuffer.playerData.isSatietyZeroTurn = false;
				this.readBuffer.playerData.braveChainInTurn = reader.ReadBoolean();
				this.readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean();
				// One byte holds only three of the fifteen brave-skill flags: bit 0 goes to Bit0,
				// bit 1 to Bit5 and bit 2 to Bit10. All other BitN fields are set to 0. For
				// example bits = 0x06 gives Bit0 = 0, Bit5 = 1 and Bit10 = 1.
				byte bits = reader.ReadByte();
				value = bits;
				value &= 1;
				this.readBuffer.playerData.braveSkillsInTurnBit0 = (byte)(value == 0 ? 0 : 1);
				this.readBuffer.playerData.braveSkillsInTurnBit1 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit2 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit3 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit4 = 0;
				value = bits;
				value &= 2;
				this.readBuffer.playerData.braveSkillsInTurnBit5 = (byte)(value == 0 ? 0 : 1);
				this.readBuffer.playerData.braveSkillsInTurnBit6 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit7 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit8 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit9 = 0;
				value = bits;
				value &= 4;
				this.readBuffer.playerData.braveSkillsInTurnBit10 = (byte)(value == 0 ? 0 : 1);
				this.readBuffer.playerData.braveSkillsInTurnBit11 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit12 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit13 = 0;
				this.readBuffer.playerData.braveSkillsInTurnBit14 = 0;

				// Six Int32 kill and chain counters follow the brave flags in this fixed order.
				this.readBuffer.playerData.killCountInTurn = reader.ReadInt32();
				this.readBuffer.playerData.killChainCount = reader.ReadInt32();
				this.readBuffer.playerData.overkillCount = reader.ReadInt32();
				this.readBuffer.playerData.killType = reader.ReadInt32();
				this.readBuffer.playerData.killTypeParam = reader.ReadInt32();
				this.readBuffer.playerData.braveChainCount = reader.ReadInt32();

				// Both player flag bytes are read here but are split into separate fields only
				// after the armament and element blocks. Splitting them later does not change the
				// stream position.
				this.readBuffer.playerData.isBit1 = reader.ReadByte();
				this.readBuffer.playerData.isBit2 = reader.ReadByte();

				// Ten Int32 statistics counters are read in a fixed order, and count9 is the last
				// of them.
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

				// There are always exactly three fang slots, and each is read as string, Int64,
				// three Int32 values and a Boolean. The arrays are written in place, so each must
				// already have at least three elements. A shorter array throws, and the load
				// returns false.
				for (int counter = 0; counter < 3; counter++) {
					this.readBuffer.playerData.fangSkillparam[counter] = reader.ReadString();
					this.readBuffer.playerData.fangId[counter] = reader.ReadInt64();
					this.readBuffer.playerData.fangBurstCost[counter] = reader.ReadInt32();
					this.readBuffer.playerData.fangBurstPoint[counter] = reader.ReadInt32();
					this.readBuffer.playerData.fangSkillCooldown[counter] = reader.ReadInt32();
					this.readBuffer.playerData.fangBursted[counter] = reader.ReadBoolean();
				}

				// The used-fang array is sized from an Int32 in the stream. A count of 0 gives an
				// empty array. A negative count makes the array allocation throw
				// OverflowException, which is caught, so the load fails.
				int usedFangIdLength = reader.ReadInt32();
				this.readBuffer.playerData.usedFangIds = new long[usedFangIdLength];
				for (int i = 0; i < usedFangIdLength; i++) {
					this.readBuffer.playerData.usedFangIds[i] = reader.ReadInt64();
				}

				// 武具の処理
				this.readBuffer.playerData.armamentCount = reader.ReadInt32();
				// A new armament list replaces the old one, and armamentCount records are added to
				// it. Each record is one Int64 id followed by fourteen Int32 values: six stats and
				// slot count, then four id/level pairs.
				this.readBuffer.playerData.armament = new List<LOADSAVE.Player.ARMAMENT>() { };
				for (int counter = 0; counter < this.readBuffer.playerData.armamentCount; counter++) {
					LOADSAVE.Player.ARMAMENT armament = new LOADSAVE.Player.ARMAMENT();
					armament.Id = reader.ReadInt64();
					armament.ArmId = reader.ReadInt32();
					armament.Level = reader.ReadInt32();
					armament.Hp = reader.ReadInt32();
					armament.Attack = reader.ReadInt32();
					armament.Defense = reader.ReadInt32();
					armament.SlotNum = reader.ReadInt32();
					armament.Id0 = reader.ReadInt32();
					armament.Level0 = reader.ReadInt32();
					armament.Id1 = reader.ReadInt32();
					armament.Level1 = reader.ReadInt32();
					armament.Id2 = reader.ReadInt32();
					armament.Level2 = reader.ReadInt32();
					armament.Id3 = reader.ReadInt32();
					armament.Level3 = reader.ReadInt32();
					this.readBuffer.playerData.armament.Add(armament);
				}

				// The element values are interleaved. For each of the 8 indexes an attack Int16 is
				// read and then a defense Int16, so the stream order is attack[0], defense[0],
				// attack[1], and so on.
				for (int counter = 0; counter < 8; counter++) {
					this.readBuffer.playerData.elementAttack[counter] = reader.ReadInt16();
					this.readBuffer.playerData.elementDefense[counter] = reader.ReadInt16();
				}

				// Only bit 0 of the player's isBit1 is unpacked, into the active-turn flag. Bits 0
				// to 3 of isBit2 become night eye, compulsory turn recovery, used item and used
				// skill.
				value = this.readBuffer.playerData.isBit1;
				value &= 1;
				this.readBuffer.playerData.isActiveTurnBit = (byte)(value == 0 ? 0 : 1);

				value = this.readBuffer.playerData.isBit2;
				value &= 1;
				this.readBuffer.playerData.isNightEyeBit = (byte)(value == 0 ? 0 : 1);

				value = this.readBuffer.playerData.isBit2;
				value &= 2;
				this.readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)(value == 0 ? 0 : 1);

				value = this.readBuffer.playerData.isBit2;
				value &= 4;
				this.readBuffer.playerData.isUsedItemBit = (byte)(value == 0 ? 0 : 1);

				value = this.readBuffer.playerData.isBit2;
				value &= 8;
				this.readBuffer.playerData.isUsedSkillBit = (byte)(value == 0 ? 0 : 1);

				// "playerBag"と比較したくないが暫定的に
				if (reader.ReadString() != "playerBag") {
					this.DebugPrint("v18 read中 header not found playerBag");
					return (false);
				}
				// Each bag record starts with a string and an Int64 sort value, then a UInt16
				// excel id, then ten single bytes, the last of which is the flag byte.
				for (int counter = 0; counter < this.readBuffer.stageHeaderData.playerBagCount; counter++) {
					LOADSAVE.PlayerBag p;
					p = new LOADSAVE.PlayerBag();
					p.param = reader.ReadString();
					p.sortValue = reader.ReadInt64();
					p.excelId = reader.ReadUInt16();
					p.itemNo = reader.ReadByte();
					p.parentNo = reader.ReadByte();
					p.durability = reader.ReadByte();
					p.attackAdjust = reader.ReadByte();
					p.defenseAdjust = reader.ReadByte();
					p.attackPercent = reader.ReadByte();
					p.defensePercent = reader.ReadByte();
					p.stackCount = reader.ReadByte();
					p.fitted = reader.ReadByte();
					p.isBit = reader.ReadByte();
					// Bag flag bits 0 to 5 map in order to get-notification, equipment, judge,
					// curse, coating and picked-up. Bits 6 and 7 are kept only in isBit. For
					// example isBit = 0x0A (10) sets equipment (2) and curse (8).
					value = p.isBit;
					value &= 1;
					p.isGetNotificationBit = (byte)(value == 0 ? 0 : 1);

					value = p.isBit;
					value &= 2;
					p.isEquipmentBit = (byte)(value == 0 ? 0 : 1);

					value = p.isBit;
					value &= 4;
					p.isJudgeBit = (byte)(value == 0 ? 0 : 1);

					value = p.isBit;
					value &= 8;
					p.isCurseBit = (byte)(value == 0 ? 0 : 1);

					value = p.isBit;
					value &= 16;
					p.isCoatingBit = (byte)(value == 0 ? 0 : 1);

					value = p.isBit;
					value &= 32;
					p.isPickupedBit = (byte)(value == 0 ? 0 : 1);
					this.readBuffer.playerBagList.Add(p);
				}

				// "playerExBag"と比較したくないが暫定的に
				if (reader.ReadString() != "playerExBag") {
					this.DebugPrint("v18 read中 header not found playerExBag");
					return (false);
				}
				// Extra-bag records are just two Int32 values each, an item id and a count, read
				// playerExBagCount times.
				for (int counter = 0; counter < this.readBuffer.stageHeaderData.playerExBagCount; counter++) {
					LOADSAVE.PlayerExBag p;
					p = new LOADSAVE.PlayerExBag();
					p.itemId = reader.ReadInt32();
					p.itemNum = reader.ReadInt32();
					this.readBuffer.playerExBagList.Add(p);
				}

				// "enemy"と比較したくないが暫定的に
				if (reader.ReadString() != "enemy") {
					this.DebugPrint("v18 read中 header not found enemy");
					return (false);
				}
				// Enemy records are fixed in shape. They hold two strings, five Singles, six Int32
				// values (four parameters, the excel id and the mimetic id), two Int32 hit-point
				// values, eleven UInt16 and Int16 stats, and then a long run of bytes.
				for (int counter = 0; counter < this.readBuffer.stageHeaderData.enemyCount; counter++) {
					LOADSAVE.Enemy e;
					e = new LOADSAVE.Enemy();
					e.exParam = reader.ReadString();
					e.driverParam = reader.ReadString();
					e.powerUpValue = reader.ReadSingle();
					e.param1Float = reader.ReadSingle();
					e.param2Float = reader.ReadSingle();
					e.param3Float = reader.ReadSingle();
					e.param4Float = reader.ReadSingle();
					e.param1Int = reader.ReadInt32();
					e.param2Int = reader.ReadInt32();
					e.param3Int = reader.ReadInt32();
					e.param4Int = reader.ReadInt32();
					e.excelId = reader.ReadInt32();
					e.mimeticExcelId = reader.ReadInt32();

					// prefabId is not stored in this format. It is set to 0 without reading, so
					// the next read is the enemy's hitPoint.
					e.prefabId = 0;
					e.hitPoint = reader.ReadInt32();
					e.maxHitPoint = reader.ReadInt32();
					e.tacticalPoint = reader.ReadUInt16();
					e.attack = reader.ReadUInt16();
					e.defense = reader.ReadUInt16();
					e.haveExperience = reader.ReadUInt16();
					e.haveGold = reader.ReadUInt16();
					e.haveFangNo = reader.ReadUInt16();
					e.haveFangLevel = reader.ReadUInt16();
					e.haveFangPlusHp = reader.ReadUInt16();
					e.haveFangPlusAttack = reader.ReadUInt16();
					e.haveFangPlusDefense = reader.ReadUInt16();
					e.agilityCounter = reader.ReadInt16();
					e.agility = reader.ReadInt16();
					e.enemyNo = reader.ReadByte();
					e.position_x = reader.ReadByte();
					e.position_y = reader.ReadByte();
					e.targetPosition_x = reader.ReadByte();
					e.targetPosition_y = reader.ReadByte();
					e.direction = reader.ReadByte();
					e.level = reader.ReadByte();
					e.moveWaitCounter = reader.ReadByte();
					e.sleepRateCount = reader.ReadByte();
					e.deepSleepRateCount = reader.ReadByte();
					e.dormantRateCount = reader.ReadByte();
					e.bindRateCount = reader.ReadByte();
					e.bind2RateCount = reader.ReadByte();
					e.stunRateCount = reader.ReadByte();
					e.poisonRateCount = reader.ReadByte();
					e.paralysisRateCount = reader.ReadByte();
					e.blindRateCount = reader.ReadByte();
					e.hallucinatoryRateCount = reader.ReadByte();
					e.confuseRateCount = reader.ReadByte();
					e.petrificationRateCount = reader.ReadByte();
					e.weakenedRateCount = reader.ReadByte();
					e.powerUpRateCount = reader.ReadByte();
					e.powerDownRateCount = reader.ReadByte();
					e.berserkRateCount = reader.ReadByte();
					e.protectRateCount = reader.ReadByte();
					e.silenceRateCount = reader.ReadByte();
					e.silence2RateCount = reader.ReadByte();
					e.shellRateCount = reader.ReadByte();
					e.sneakRateCount = reader.ReadByte();
					e.invisibleRateCount = reader.ReadByte();
					e.regenRateCount = reader.ReadByte();
					e.hasteRateCount = reader.ReadByte();
					e.slowRateCount = reader.ReadByte();
					e.invincibleRateCount = reader.ReadByte();
					e.sleepParalysisRateCount = reader.ReadByte();
					// As with the player, the skill-ready and seal counters are not stored for
					// enemies and are set to 0 without consuming bytes.
					e.skillReadyRateCount = 0;
					e.sealRateCount = 0;
					e.haveItemNo = reader.ReadByte();
					e.inRoomNo = reader.ReadByte();
					e.turnCounter = reader.ReadByte();
					e.elementType = reader.ReadByte();
					e.actionMode = reader.ReadByte();
					e.moveStopCounter = reader.ReadByte();
					// Three flag bytes end each enemy record. paramBit is kept only in raw form.
					e.isBit1 = reader.ReadByte();
					e.isBit2 = reader.ReadByte();
					e.paramBit = reader.ReadByte();
					// For enemies, bit 0 of isBit1 is the active-turn flag, and bits 0 to 4 of
					// isBit2 are view player, attacked player, minimap, escape player and danger
					// escape. Bits 5 to 7 of isBit2 are not unpacked.
					value = e.isBit1;
					value &= 1;
					e.isActiveTurnBit = (byte)(value == 0 ? 0 : 1);
					value = e.isBit2;
					value &= 1;
					e.isViewPlayerBit = (byte)(value == 0 ? 0 : 1);
					value = e.isBit2;
					value &= 2;
					e.isAttackedPlayerBit = (byte)(value == 0 ? 0 : 1);
					value = e.isBit2;
					value &= 4;
					e.isMinimapBit = (byte)(value == 0 ? 0 : 1);
					value = e.isBit2;
					value &= 8;
					e.isEscapePlayerBit = (byte)(value == 0 ? 0 : 1);
					value = e.isBit2;
					value &= 16;
					e.isDangerEscapeBit = (byte)(value == 0 ? 0 : 1);
					this.readBuffer.enemyList.Add(e);
				}

				// "item"と比較したくないが暫定的に
				if (reader.ReadString() != "item") {
					this.DebugPrint("v18 read中 header not found item");
					return (false);
				}
				// Floor item records are a string, two UInt16 values (excel id, then stack count)
				// and eight bytes, ending in the flag byte. The stack count is wider here than in
				// the bag, where it is a single byte.
				for (int counter = 0; counter < this.readBuffer.stageHeaderData.itemCount; counter++) {
					LOADSAVE.Item i;
					i = new LOADSAVE.Item();
					i.param = reader.ReadString();
					i.excelId = reader.ReadUInt16();
					i.stackCount = reader.ReadUInt16();
					i.itemNo = reader.ReadByte();
					i.parentNo = reader.ReadByte();
					i.durability = reader.ReadByte();
					i.attackAdjust = reader.ReadByte();
					i.defenseAdjust = reader.ReadByte();
					i.attackPercent = reader.ReadByte();
					i.defensePercent = reader.ReadByte();

					// Item flag bits 0 to 5 mirror the bag layout, except that bit 1 is the
					// on-floor flag instead of equipment. Bit 7 is the show flag, and bit 6 is not
					// unpacked.
					i.isBit = reader.ReadByte();
					value = i.isBit;
					value &= 1;
					i.isGetNotificationBit = (byte)(value == 0 ? 0 : 1);

					value = i.isBit;
					value &= 2;
					i.isFloorBit = (byte)(value == 0 ? 0 : 1);

					value = i.isBit;
					value &= 4;
					i.isJudgeBit = (byte)(value == 0 ? 0 : 1);

					value = i.isBit;
					value &= 8;
					i.isCurseBit = (byte)(value == 0 ? 0 : 1);

					value = i.isBit;
					value &= 16;
					i.isCoatingBit = (byte)(value == 0 ? 0 : 1);

					value = i.isBit;
					value &= 32;
					i.isPickupedBit = (byte)(value == 0 ? 0 : 1);

					value = i.isBit;
					value &= 128;
					i.isShowBit = (byte)(value == 0 ? 0 : 1);
					this.readBuffer.itemList.Add(i);
				}

				// "mapdata1"と比較したくないが暫定的に
				if (reader.ReadString() != "mapdata1") {
					this.DebugPrint("v18 read中 header not found mapdata1");
					return (false);
				}
				// The second grid uses the same y-outer, x-inner order and the same 68 × 42 size
				// as the floor section, with one byte per cell. Bit 4 adds the cell to
				// startPointList and bit 5 adds it to teleportPointList.
				for (int yCounter = 0; yCounter < 0x44; yCounter++) {
					for (int xCounter = 0; xCounter < 0x2a; xCounter++) {
						value = (int)reader.ReadByte();
						if (((value & 16) != 0)) {
							this.readBuffer.startPointList.Add(new POINT(xCounter, yCounter));
						}
						if (((value & 32) != 0)) {
							this.readBuffer.teleportPointList.Add(new POINT(xCounter, yCounter));
						}
						// A nonzero low nibble adds a goal point that carries that nibble. For
						// example the byte 0x23 (35) adds a teleport point (bit 5), no start
						// point, and a goal point with value 3. Bits 6 and 7 are ignored.
						value = (byte)(value & 0x0F);
						if (value != 0) {
							this.readBuffer.goalPointList.Add(new POINTINT(xCounter, yCounter, (int)(RogueLib.MAP.ROOM.GOAL_BIT)value));
						}
					}
				}

				// "mapdata2"と比較したくないが暫定的に
				if (reader.ReadString() != "mapdata2") {
					this.DebugPrint("v18 read中 header not found mapdata2");
					return (false);
				}
				// Rooms are numbered from 1 to maxRoomNo inclusive, and each is added under its
				// own number. A maxRoomNo of 0 reads no room records.
				this.readBuffer.maxRoomNo = reader.ReadUInt16();
				for (int roomCounter = 1; roomCounter <= this.readBuffer.maxRoomNo; roomCounter++) {
					RogueLib.MAP.ROOM.DATA data = new RogueLib.MAP.ROOM.DATA();
					data.eventCommand = reader.ReadString();
					// The UInt16 count comes first, and the loop counts it down to 0 while reading
					// UInt16 x and y pairs into the room's position list. The same variable is
					// reused below for the mask count.
					int positionLength = reader.ReadUInt16();
					for (; positionLength > 0; positionLength--) {
						POINT position = new POINT();
						position.x = reader.ReadUInt16();
						position.y = reader.ReadUInt16();
						data.position.Add(position);
					}

					// Mask entries are UInt16 key/value pairs. A count of 0 leaves the room's
					// maskPattern untouched.
					positionLength = reader.ReadUInt16();
					for (; positionLength > 0; positionLength--) {
						int key = reader.ReadUInt16();
						int value2 = reader.ReadUInt16();
						data.maskPattern.Add(key, value2);
					}
					this.readBuffer.roomDict.Add(roomCounter, data);
				}

				// "mapdata3"と比較したくないが暫定的に
				if (reader.ReadString() != "mapdata3") {
					this.DebugPrint("v18 read中 header not found mapdata3");
					return (false);
				}
				// This table's entry count is a single byte, so it holds at most 255 keys. Each
				// entry has a UInt16 key, a UInt16 point count, and then that many points.
				int mapData3Length = reader.ReadByte();
				for (int mapData3Counter = 0; mapData3Counter < mapData3Length; mapData3Counter++) {
					int key = reader.ReadUInt16();
					int value2 = reader.ReadUInt16();
					// The list is pre-sized from the stored count, and value2 is then counted down
					// as the loop counter. Each point here uses one byte per coordinate plus an
					// Int32 Value, unlike the UInt16 coordinates in the room table.
					List<POINTINT> list = new List<POINTINT>((int)value2);
					for (; value2 > 0; value2--) {
						POINTINT position = new POINTINT();
						position.x = reader.ReadByte();
						position.y = reader.ReadByte();
						position.Value = reader.ReadInt32();
						list.Add(position);
					}
					this.readBuffer.enemyTypeDict.Add(key, list);
				}

				// "itemNameCache"と比較したくないが暫定的に
				if (reader.ReadString() != "itemNameCache") {
					this.DebugPrint("v18 read中 header not found itemNameCache");
					return (false);
				}
				// The item-name cache has a UInt16 count, and each entry is read as code string,
				// UInt16 id and judge byte, then appended in stream order.
				int itemNameCacheLength = reader.ReadUInt16();
				for (int cacheCounter = 0; cacheCounter < itemNameCacheLength; cacheCounter++) {
					LOADSAVE.ItemName itemname = new LOADSAVE.ItemName();
					itemname.itemCode = reader.ReadString();
					itemname.id = reader.ReadUInt16();
					itemname.isJudge = reader.ReadByte();
					this.readBuffer.itemNameCache.Add(itemname);
				}

				// Success means every marker matched and every section was read. Bytes left after
				// the cache are never looked at.
				return (true);
			}
			catch (Exception ex) {
				// The exception text goes to the debug log. Whatever was already written into
				// readBuffer is not undone.
				this.DebugPrint("v18 read中 error:" + ex);
			}
			// This is reached only through the catch block. Each marker failure returns false
			// directly inside the try.
			return (false);
		}
	}
}
