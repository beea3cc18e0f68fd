/*
 * Rebuilds a saved game in the shared readBuffer from a binary stream in the 2.0 layout. The
 * stream is read strictly in order: a game header, then sections that each begin with a marker
 * string that must match exactly. Record counts read in the stage header set how many records the
 * later delay-event, trigger-event, bag, extended-bag, enemy and item sections hold. Packed flag
 * bytes are stored as read and also split into 0/1 fields. Any missing marker or thrown exception
 * ends the read with false, and whatever was filled into readBuffer before that point stays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using UnityEngine;
using RogueLib.LOADSAVE;
using RogueLib.MAP.ROOM;

namespace RogueLib {
	/// <summary>
	/// データのロード・セーブを行うクラス
	/// </summary>
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager> {
		/// <summary>
		/// ver.2.0形式のセーブデータを読み込みます。
		/// </summary>
		/// <param name="reader">Reader.</param>
		private bool LoadBufferVersion20(BinaryReader reader) {
			// Every BinaryReader call below can throw, for example EndOfStreamException on a
			// truncated file. The single catch at the end turns any of them into a logged false
			// return, so no section needs its own error handling.
			try{
				//ゲームデータ読み込み
				readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
				// Fields are read in the exact order and width they sit in the stream. Reordering
				// or changing the type of any read shifts every later byte and garbles the rest of
				// the load.
				readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
				// ReadString takes a length-prefixed string, so a string field can be any length
				// without padding.
				readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
				readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
				readBuffer.gameHeaderData.playGuid = reader.ReadString();
				readBuffer.gameHeaderData.exParam = reader.ReadString();
				readBuffer.gameHeaderData.playTime = reader.ReadSingle();
				readBuffer.gameHeaderData.continueCount = reader.ReadUInt16();
				readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
				readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
				readBuffer.gameHeaderData.isBit1 = reader.ReadByte();
				// DataInt is a scratch int reused for every flag extraction in this method. Each
				// use first reassigns it from the source byte, so no earlier value leaks into the
				// next test.
				int DataInt = readBuffer.gameHeaderData.isBit1;
				DataInt &= 0x01;
				// Only bit 0x01 of the header flag byte is used here. For example, isBit1 = 0x03
				// masks to 0x01, so isClear becomes true; isBit1 = 0x02 masks to 0, so it becomes
				// false. The raw byte is still kept in isBit1.
				readBuffer.gameHeaderData.isClear = DataInt != 0 ? true : false;
				
				//ステージデータ読み込み
				if(reader.ReadString() != "stage") {
					// The marker string is consumed before the check, so on a match the reader
					// sits at the first field of the section. A mismatch means the stream is not
					// aligned with this layout, and the method stops instead of reading misplaced
					// bytes.
					DebugPrint("v20 read中 header not found stage");
					return false;
				}
				readBuffer.stageHeaderData.exParam = reader.ReadString();
				readBuffer.stageHeaderData.floorAvailableItems = reader.ReadString();
				// The stage seed and random counter are restored together with the rest of the
				// stage header, so the caller gets both values as saved.
				readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
				readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
				readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
				readBuffer.stageHeaderData.stageId = reader.ReadInt32();
				readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
				readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
				// These six counts are single bytes, so each list they control holds at most 255
				// records. They are only stored here; the matching sections further down use them
				// as their loop bounds.
				readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
				readBuffer.stageHeaderData.playerExBagCount = reader.ReadByte();
				readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
				readBuffer.stageHeaderData.itemCount = reader.ReadByte();
				
				//フロアデータ読み込み
				if(reader.ReadString() != "floor") {
					DebugPrint("v20 read中 header not found floor");
					return false;
				}
				// The grid is walked with y as the outer loop and x as the inner loop, 68 rows of
				// 42 cells, indexed [x, y]. The stream therefore holds cells row by row, and the
				// same order is used again for mapdata1. The floorData array must already have at
				// least these dimensions, because it is indexed and not created here.
				for(byte y = 0; y<68;y++) {
					for(byte x = 0; x<42; x++) {
						// The three command strings come first for each cell, then four 16-bit map
						// chip ids, then single-byte fields. This per-cell order is fixed by the
						// stream.
						readBuffer.floorData[x, y].eventCommand = reader.ReadString();
						readBuffer.floorData[x, y].goalCommand = reader.ReadString();
						readBuffer.floorData[x, y].damageCommand = reader.ReadString();
						readBuffer.floorData[x, y].baseMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].backMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].backFrontMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].frontMapChipId = reader.ReadUInt16();
						readBuffer.floorData[x, y].roomNo = reader.ReadByte();
						readBuffer.floorData[x, y].enemyNo = reader.ReadByte();
						readBuffer.floorData[x, y].itemNo = reader.ReadByte();
						readBuffer.floorData[x, y].trapExcelId = reader.ReadByte();
						readBuffer.floorData[x, y].floorBit = reader.ReadByte();
						readBuffer.floorData[x, y].elementPositiveBit = reader.ReadByte();
						readBuffer.floorData[x, y].elementNegativeBit = reader.ReadByte();
						readBuffer.floorData[x, y].walkMoveBit = reader.ReadByte();
						readBuffer.floorData[x, y].flyMoveBit = reader.ReadByte();
						readBuffer.floorData[x, y].directAttackBit = reader.ReadByte();
						readBuffer.floorData[x, y].rangeAttackBit = reader.ReadByte();
						readBuffer.floorData[x, y].enemyDirection = reader.ReadByte();
						readBuffer.floorData[x, y].isObstacles = reader.ReadByte();
						readBuffer.floorData[x, y].isSlantProtection = reader.ReadByte();
						readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
						readBuffer.floorData[x, y].isBit2 = reader.ReadByte();
						// isBit1 and isBit2 are kept raw and also split into 0/1 byte flags.
						// isBit1 supplies 0x80, 0x40, 0x20, 0x01, 0x02 and 0x04, while 0x08 and
						// 0x10 are not unpacked. For example, isBit1 = 0xA1 gives door 1, walk 0,
						// teleport 1, haze 1, fog 0, mist 0.
						DataInt = readBuffer.floorData[x, y].isBit1;
						DataInt &= 0x80;
						// The ternary turns any nonzero masked value into exactly 1, so a flag
						// stored at 0x80 becomes 1 and not 128.
						readBuffer.floorData[x, y].isDoorBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit1;
						DataInt &= 0x40;
						readBuffer.floorData[x, y].isWalkBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit1;
						DataInt &= 0x20;
						readBuffer.floorData[x, y].isTeleportBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit1;
						DataInt &= 0x01;
						readBuffer.floorData[x, y].isHazeBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit1;
						DataInt &= 0x02;
						readBuffer.floorData[x, y].isFogBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit1;
						DataInt &= 0x04;
						readBuffer.floorData[x, y].isMistBit = (byte)(DataInt != 0 ? 1 : 0);
						// From isBit2 the bits 0x02 through 0x80 each map to one flag, and 0x01 is
						// not unpacked. For example, isBit2 = 0x52 gives monster house 1, view map
						// 1, minimap 1 and all others 0.
						DataInt = readBuffer.floorData[x, y].isBit2;
						DataInt &= 0x02;
						readBuffer.floorData[x, y].isMonsterHouseBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit2;
						DataInt &= 0x04;
						readBuffer.floorData[x, y].isViewTrapBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit2;
						DataInt &= 0x08;
						readBuffer.floorData[x, y].isBossHouseBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit2;
						DataInt &= 0x10;
						readBuffer.floorData[x, y].isWalkmapBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit2;
						DataInt &= 0x20;
						readBuffer.floorData[x, y].isViewmapBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit2;
						DataInt &= 0x40;
						readBuffer.floorData[x, y].isMinimapBit = (byte)(DataInt != 0 ? 1 : 0);
						DataInt = readBuffer.floorData[x, y].isBit2;
						DataInt &= 0x80;
						readBuffer.floorData[x, y].isPlusTurnBit = (byte)(DataInt != 0 ? 1 : 0);
					}
				}
				
				//ディレイイベントデータ
				if(reader.ReadString() != "delayEvent") {
					DebugPrint("v20 read中 header not found delayEvent");
					return false;
				}
				// The loop bound is the delayEventCount read in the stage header. When it is 0, no
				// records are read, but the delayEvent marker above must still be present. Each
				// record is appended with Add, so entries already in the list stay ahead of these.
				for(int i=0;i<readBuffer.stageHeaderData.delayEventCount;i++) {
					var DataDelayEvent = new DelayEvent();
					DataDelayEvent.function = reader.ReadString();
					DataDelayEvent.param = reader.ReadString();
					DataDelayEvent.delayTime = reader.ReadSingle();
					DataDelayEvent.deleteFlag = reader.ReadBoolean();
					// Positions are single bytes, which is enough for the 42 by 68 grid used by
					// floorData.
					DataDelayEvent.position_x = reader.ReadByte();
					DataDelayEvent.position_y = reader.ReadByte();
					readBuffer.delayEventList.Add(DataDelayEvent);
				}
				
				//トリガーイベントデータ
				if(reader.ReadString() != "triggerEvent") {
					DebugPrint("v20 read中 header not found triggerEvent");
					return false;
				}
				// This works like the delay-event section. The count comes from the stage header,
				// and each record is appended in stream order.
				for(int i=0;i<readBuffer.stageHeaderData.triggerEventCount;i++) {
					var DataTriggerEvent = new TriggerEvent();
					DataTriggerEvent.targetId = reader.ReadString();
					DataTriggerEvent.command = reader.ReadString();
					DataTriggerEvent.goalCommand = reader.ReadString();
					DataTriggerEvent.position_x = reader.ReadByte();
					DataTriggerEvent.position_y = reader.ReadByte();
					// triggerType and isActiveBit are stored as raw bytes; this reader does not
					// unpack isActiveBit.
					DataTriggerEvent.triggerType = reader.ReadByte();
					DataTriggerEvent.isActiveBit = reader.ReadByte();
					readBuffer.triggerEventList.Add(DataTriggerEvent);
				}
				
				//プレイヤー読み込み
				if(reader.ReadString() != "player") {
					DebugPrint("v20 read中 header not found player");
					return false;
				}
				// Reset is called before any player field is assigned. Player fields that this
				// method does not read keep whatever state Reset leaves them in, and the fields
				// read below overwrite it.
				readBuffer.playerData.Reset();
				readBuffer.playerData.exParam = reader.ReadString();
				readBuffer.playerData.recoveryPoint = reader.ReadSingle();
				readBuffer.playerData.stepRate = reader.ReadSingle();
				readBuffer.playerData.burstRate = reader.ReadSingle();
				readBuffer.playerData.goldRate = reader.ReadSingle();
				readBuffer.playerData.expRate = reader.ReadSingle();
				readBuffer.playerData.itemRate = reader.ReadSingle();
				readBuffer.playerData.armRate = reader.ReadSingle();
				readBuffer.playerData.exStackItemRate = reader.ReadSingle();
				readBuffer.playerData.experience = reader.ReadUInt32();
				readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
				readBuffer.playerData.gold = reader.ReadUInt32();
				readBuffer.playerData.fang = reader.ReadUInt16();
				// Hit points are signed 32-bit, while attack, defense and the adjust values are
				// unsigned 16-bit. The widths must match the stream byte for byte.
				readBuffer.playerData.hitPoint= reader.ReadInt32();
				readBuffer.playerData.maxHitPoint = reader.ReadInt32();
				readBuffer.playerData.countSacrifice = reader.ReadInt32();
				readBuffer.playerData.tacticalPoint = reader.ReadUInt16();
				readBuffer.playerData.attack = reader.ReadUInt16();
				readBuffer.playerData.defense = reader.ReadUInt16();
				readBuffer.playerData.maxHP_adjust = reader.ReadUInt16();
				readBuffer.playerData.maxHP2_adjust = reader.ReadUInt16();
				readBuffer.playerData.attack_adjust = reader.ReadUInt16();
				readBuffer.playerData.attackItem_adjust = reader.ReadUInt16();
				readBuffer.playerData.defense_adjust = reader.ReadUInt16();
				readBuffer.playerData.defenseItem_adjust = reader.ReadUInt16();
				readBuffer.playerData.critical_adjust = reader.ReadUInt16();
				readBuffer.playerData.miss_adjust = reader.ReadUInt16();
				readBuffer.playerData.sneak_adjust = reader.ReadUInt16();
				readBuffer.playerData.cure_rate_adjust = reader.ReadUInt16();
				readBuffer.playerData.getgold_adjust = reader.ReadUInt16();
				readBuffer.playerData.maxCost = reader.ReadUInt16();
				readBuffer.playerData.cost = reader.ReadUInt16();
				readBuffer.playerData.playerFangCount = reader.ReadUInt16();
				readBuffer.playerData.satiety = reader.ReadUInt16();
				readBuffer.playerData.satiety_adjust = reader.ReadUInt16();
				readBuffer.playerData.maxSatiety = reader.ReadUInt16();
				readBuffer.playerData.agilityCounter = reader.ReadInt16();
				readBuffer.playerData.agility = reader.ReadInt16();
				readBuffer.playerData.name = reader.ReadString();
				readBuffer.playerData.getFangs = reader.ReadString();
				readBuffer.playerData.position_x = reader.ReadByte();
				readBuffer.playerData.position_y = reader.ReadByte();
				readBuffer.playerData.direction = reader.ReadByte();
				readBuffer.playerData.attackPercent = reader.ReadByte();
				readBuffer.playerData.defensePercent = reader.ReadByte();
				readBuffer.playerData.strengthPercent = reader.ReadByte();
				readBuffer.playerData.inRoomNo = reader.ReadByte();
				// The long run of single bytes below holds one status-effect counter per field.
				// Their order is part of the format, and the enemy section uses a similar but not
				// identical list.
				readBuffer.playerData.turnCounter = reader.ReadByte();
				readBuffer.playerData.level = reader.ReadByte();
				readBuffer.playerData.arrow = reader.ReadByte();
				readBuffer.playerData.sleepRateCount = reader.ReadByte();
				readBuffer.playerData.deepSleepRateCount = reader.ReadByte();
				readBuffer.playerData.dormantRateCount = reader.ReadByte();
				readBuffer.playerData.bindRateCount = reader.ReadByte();
				readBuffer.playerData.stunRateCount = reader.ReadByte();
				readBuffer.playerData.poisonRateCount = reader.ReadByte();
				readBuffer.playerData.paralysisRateCount = reader.ReadByte();
				readBuffer.playerData.blindRateCount = reader.ReadByte();
				readBuffer.playerData.hallucinatoryRateCount = reader.ReadByte();
				readBuffer.playerData.confuseRateCount = reader.ReadByte();
				readBuffer.playerData.petrificationRateCount = reader.ReadByte();
				readBuffer.playerData.weakenedRateCount = reader.ReadByte();
				readBuffer.playerData.powerUpRateCount = reader.ReadByte();
				readBuffer.playerData.powerDownRateCount = reader.ReadByte();
				readBuffer.playerData.berserkRateCount = reader.ReadByte();
				readBuffer.playerData.protectRateCount = reader.ReadByte();
				readBuffer.playerData.silenceRateCount = reader.ReadByte();
				readBuffer.playerData.shellRateCount = reader.ReadByte();
				readBuffer.playerData.sneakRateCount = reader.ReadByte();
				readBuffer.playerData.invisibleRateCount = reader.ReadByte();
				readBuffer.playerData.regenRateCount = reader.ReadByte();
				readBuffer.playerData.hasteRateCount = reader.ReadByte();
				readBuffer.playerData.slowRateCount = reader.ReadByte();
				readBuffer.playerData.mapEyeRateCount = reader.ReadByte();
				readBuffer.playerData.enemyEyeRateCount = reader.ReadByte();
				readBuffer.playerData.itemEyeRateCount = reader.ReadByte();
				readBuffer.playerData.trapEyeRateCount = reader.ReadByte();
				readBuffer.playerData.invincibleRateCount = reader.ReadByte();
				readBuffer.playerData.sleepParalysisRateCount = reader.ReadByte();
				readBuffer.playerData.keepBraveRateCount = reader.ReadByte();
				readBuffer.playerData.damageFloorRateCount = reader.ReadByte();
				readBuffer.playerData.skillReadyRateCount = reader.ReadByte();
				readBuffer.playerData.sealRateCount = reader.ReadByte();
				readBuffer.playerData.attributeFireRateCount = reader.ReadByte();
				readBuffer.playerData.attributeWaterRateCount = reader.ReadByte();
				readBuffer.playerData.attributeTreeRateCount = reader.ReadByte();
				readBuffer.playerData.attributeLightRateCount = reader.ReadByte();
				readBuffer.playerData.attributeDarkRateCount = reader.ReadByte();
				// The six amplifiers are 32-bit floats and follow directly after the last status
				// counter byte.
				readBuffer.playerData.amplifierDamageFloor = reader.ReadSingle();
				readBuffer.playerData.amplifierAttributeFire = reader.ReadSingle();
				readBuffer.playerData.amplifierAttributeWater = reader.ReadSingle();
				readBuffer.playerData.amplifierAttributeTree = reader.ReadSingle();
				readBuffer.playerData.amplifierAttributeLight = reader.ReadSingle();
				readBuffer.playerData.amplifierAttributeDark = reader.ReadSingle();
				readBuffer.playerData.strength = reader.ReadByte();
				readBuffer.playerData.maxStrength = reader.ReadByte();
				readBuffer.playerData.additionalHunger = reader.ReadByte();
				readBuffer.playerData.hungerCounter = reader.ReadByte();
				// Each ReadBoolean consumes one byte, and any nonzero byte reads as true.
				readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
				readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
				readBuffer.playerData.isBraveZoneSoul = reader.ReadBoolean();
				readBuffer.playerData.isSatietyZeroTurn = reader.ReadBoolean();
				readBuffer.playerData.braveChainInTurn = reader.ReadBoolean();
				readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean();
				// Three consecutive bytes hold fifteen per-turn skill flags, five per byte. Each
				// byte uses bits 0x01, 0x10, 0x20, 0x40 and 0x80, while 0x02, 0x04 and 0x08 are
				// ignored. For example, a first byte of 0x31 sets Bit0, Bit1 and Bit2 to 1 and
				// Bit3 and Bit4 to 0.
				byte DataByte = reader.ReadByte();
				DataInt = DataByte;
				DataInt &= 0x01;
				readBuffer.playerData.braveSkillsInTurnBit0 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x10;
				readBuffer.playerData.braveSkillsInTurnBit1 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x20;
				readBuffer.playerData.braveSkillsInTurnBit2 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x40;
				readBuffer.playerData.braveSkillsInTurnBit3 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x80;
				readBuffer.playerData.braveSkillsInTurnBit4 = (byte)(DataInt != 0 ? 1 : 0);
				// The second byte uses the same mask pattern for flags 5 through 9.
				DataByte = reader.ReadByte();
				DataInt = DataByte;
				DataInt &= 0x01;
				readBuffer.playerData.braveSkillsInTurnBit5 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x10;
				readBuffer.playerData.braveSkillsInTurnBit6 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x20;
				readBuffer.playerData.braveSkillsInTurnBit7 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x40;
				readBuffer.playerData.braveSkillsInTurnBit8 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x80;
				readBuffer.playerData.braveSkillsInTurnBit9 = (byte)(DataInt != 0 ? 1 : 0);
				// The third byte uses the same mask pattern for flags 10 through 14.
				DataByte = reader.ReadByte();
				DataInt = DataByte;
				DataInt &= 0x01;
				readBuffer.playerData.braveSkillsInTurnBit10 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x10;
				readBuffer.playerData.braveSkillsInTurnBit11 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x20;
				readBuffer.playerData.braveSkillsInTurnBit12 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x40;
				readBuffer.playerData.braveSkillsInTurnBit13 = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = DataByte;
				DataInt &= 0x80;
				readBuffer.playerData.braveSkillsInTurnBit14 = (byte)(DataInt != 0 ? 1 : 0);
				readBuffer.playerData.killCountInTurn = reader.ReadInt32();
				readBuffer.playerData.killChainCount = reader.ReadInt32();
				readBuffer.playerData.overkillCount = reader.ReadInt32();
				readBuffer.playerData.killType = reader.ReadInt32();
				readBuffer.playerData.killTypeParam = reader.ReadInt32();
				readBuffer.playerData.braveChainCount = reader.ReadInt32();
				// These two flag bytes are read here in stream order but unpacked only after the
				// fang, armament and element data, because the unpacking works from the stored
				// fields and not from the stream.
				readBuffer.playerData.isBit1 = reader.ReadByte();
				readBuffer.playerData.isBit2 = reader.ReadByte();
				readBuffer.playerData.countKilledEnemy = reader.ReadInt32();
				readBuffer.playerData.countSwingStaff = reader.ReadInt32();
				readBuffer.playerData.countShotArrow = reader.ReadInt32();
				readBuffer.playerData.countReadScrool = reader.ReadInt32();
				readBuffer.playerData.countDrinkPotion = reader.ReadInt32();
				readBuffer.playerData.countUseSkill = reader.ReadInt32();
				readBuffer.playerData.countBootedTrap = reader.ReadInt32();
				readBuffer.playerData.countMaxCombo = reader.ReadInt32();
				readBuffer.playerData.countMaxHitPoint = reader.ReadInt32();
				readBuffer.playerData.count9 = reader.ReadInt32();
				// There are three fang slots. The six per-slot arrays are indexed, not created
				// here, so each must already hold at least three elements; a shorter array throws,
				// and the catch turns that into a false return.
				for(int i=0;i<3;i++) {
					readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
					readBuffer.playerData.fangId[i] = reader.ReadInt64();
					readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
					readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
					readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
					readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
				}
				// The used-fang count is a signed 32-bit value from the stream, and the array is
				// sized to it. A count of 0 gives an empty array, and a negative count makes the
				// allocation throw, which ends the load with false.
				int Count = reader.ReadInt32();
				readBuffer.playerData.usedFangIds = new long[Count];
				for(int i=0;i<Count;i++) {
					readBuffer.playerData.usedFangIds[i] = reader.ReadInt64();
				}
				// Unlike the other lists, the armament list is replaced with a new one on each
				// load, so earlier entries never carry over. A negative stored count leaves the
				// list empty while armamentCount keeps the negative value.
				readBuffer.playerData.armamentCount = reader.ReadInt32();
				readBuffer.playerData.armament = new List<Player.ARMAMENT>();
				for(int i=0;i<readBuffer.playerData.armamentCount;i++) {
					var DataArmament = new Player.ARMAMENT();
					// Each armament record is a 64-bit Id followed by fourteen 32-bit ints: base
					// stats, a slot count and four fixed id/level pairs. All four pairs are read
					// regardless of SlotNum.
					DataArmament.Id = reader.ReadInt64();
					DataArmament.ArmId = reader.ReadInt32();
					DataArmament.Level = reader.ReadInt32();
					DataArmament.Hp = reader.ReadInt32();
					DataArmament.Attack = reader.ReadInt32();
					DataArmament.Defense = reader.ReadInt32();
					DataArmament.SlotNum = reader.ReadInt32();
					DataArmament.Id0 = reader.ReadInt32();
					DataArmament.Level0 = reader.ReadInt32();
					DataArmament.Id1 = reader.ReadInt32();
					DataArmament.Level1 = reader.ReadInt32();
					DataArmament.Id2 = reader.ReadInt32();
					DataArmament.Level2 = reader.ReadInt32();
					DataArmament.Id3 = reader.ReadInt32();
					DataArmament.Level3 = reader.ReadInt32();
					readBuffer.playerData.armament.Add(DataArmament);
				}
				// Eight attack/defense element pairs are interleaved in the stream, attack first.
				// Both arrays must already have at least eight elements.
				for(int i=0;i<8; i++) {
					readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
					readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
				}
				DataInt = readBuffer.playerData.isBit1;
				DataInt &= 0x01;
				// isBit1 contributes only bit 0x01 here, while isBit2 contributes bits 0x01
				// through 0x08.
				readBuffer.playerData.isActiveTurnBit = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = readBuffer.playerData.isBit2;
				DataInt &= 0x01;
				readBuffer.playerData.isNightEyeBit = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = readBuffer.playerData.isBit2;
				DataInt &= 0x02;
				readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = readBuffer.playerData.isBit2;
				DataInt &= 0x04;
				readBuffer.playerData.isUsedItemBit = (byte)(DataInt != 0 ? 1 : 0);
				DataInt = readBuffer.playerData.isBit2;
				DataInt &= 0x08;
				readBuffer.playerData.isUsedSkillBit = (byte)(DataInt != 0 ? 1 : 0);
				
				//個人バッグ
				if(reader.ReadString() != "playerBag") {
					DebugPrint("v20 read中 header not found playerBag");
					return false;
				}
				// The loop bound is playerBagCount from the stage header, and each bag entry is
				// appended after any already in playerBagList.
				for(int i=0;i<readBuffer.stageHeaderData.playerBagCount;i++) {
					var DataPlayerBag = new PlayerBag();
					DataPlayerBag.param = reader.ReadString();
					// sortValue is stored as read; this reader does not reorder the list by it, so
					// entries keep stream order.
					DataPlayerBag.sortValue = reader.ReadInt64();
					DataPlayerBag.excelId = reader.ReadUInt16();
					DataPlayerBag.itemNo = reader.ReadByte();
					DataPlayerBag.parentNo = reader.ReadByte();
					DataPlayerBag.durability = reader.ReadByte();
					DataPlayerBag.attackAdjust = reader.ReadByte();
					DataPlayerBag.defenseAdjust = reader.ReadByte();
					DataPlayerBag.attackPercent = reader.ReadByte();
					DataPlayerBag.defensePercent = reader.ReadByte();
					DataPlayerBag.stackCount = reader.ReadByte();
					DataPlayerBag.fitted = reader.ReadByte();
					DataPlayerBag.isBit = reader.ReadByte();
					// The bag flag byte uses bits 0x01 through 0x20, one flag each; 0x40 and 0x80
					// are not unpacked. For example, isBit = 0x0A gives equipment 1 and curse 1,
					// with all others 0.
					DataInt = DataPlayerBag.isBit;
					DataInt &= 0x01;
					DataPlayerBag.isGetNotificationBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataPlayerBag.isBit;
					DataInt &= 0x02;
					DataPlayerBag.isEquipmentBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataPlayerBag.isBit;
					DataInt &= 0x04;
					DataPlayerBag.isJudgeBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataPlayerBag.isBit;
					DataInt &= 0x08;
					DataPlayerBag.isCurseBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataPlayerBag.isBit;
					DataInt &= 0x10;
					DataPlayerBag.isCoatingBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataPlayerBag.isBit;
					DataInt &= 0x20;
					DataPlayerBag.isPickupedBit = (byte)(DataInt != 0 ? 1 : 0);
					readBuffer.playerBagList.Add(DataPlayerBag);
				}
				
				//個人拡張バッグ
				if(reader.ReadString() != "playerExBag") {
					DebugPrint("v20 read中 header not found playerExBag");
					return false;
				}
				// Each extended-bag record is just two 32-bit ints, and the count comes from
				// playerExBagCount in the stage header.
				for(int i=0;i<readBuffer.stageHeaderData.playerExBagCount;i++) {
					var DataPlayerExBag = new PlayerExBag();
					DataPlayerExBag.itemId = reader.ReadInt32();
					DataPlayerExBag.itemNum = reader.ReadInt32();
					readBuffer.playerExBagList.Add(DataPlayerExBag);
				}
				
				//エネミー
				if(reader.ReadString() != "enemy") {
					DebugPrint("v20 read中 header not found enemy");
					return false;
				}
				// The loop bound is enemyCount from the stage header. Each enemy is a fixed-size
				// block apart from its two leading strings, so a wrong field width here misaligns
				// every later enemy and section.
				for(int i=0;i<readBuffer.stageHeaderData.enemyCount;i++) {
					var DataEnemy = new Enemy();
					DataEnemy.exParam = reader.ReadString();
					DataEnemy.driverParam = reader.ReadString();
					DataEnemy.powerUpValue = reader.ReadSingle();
					DataEnemy.param1Float = reader.ReadSingle();
					DataEnemy.param2Float = reader.ReadSingle();
					DataEnemy.param3Float = reader.ReadSingle();
					DataEnemy.param4Float = reader.ReadSingle();
					DataEnemy.param1Int = reader.ReadInt32();
					DataEnemy.param2Int = reader.ReadInt32();
					DataEnemy.param3Int = reader.ReadInt32();
					DataEnemy.param4Int = reader.ReadInt32();
					DataEnemy.excelId = reader.ReadInt32();
					DataEnemy.mimeticExcelId = reader.ReadInt32();
					DataEnemy.prefabId = reader.ReadInt32();
					DataEnemy.hitPoint = reader.ReadInt32();
					DataEnemy.maxHitPoint = reader.ReadInt32();
					DataEnemy.tacticalPoint = reader.ReadUInt16();
					DataEnemy.attack = reader.ReadUInt16();
					DataEnemy.defense = reader.ReadUInt16();
					DataEnemy.haveExperience = reader.ReadUInt16();
					DataEnemy.haveGold = reader.ReadUInt16();
					DataEnemy.haveFangNo = reader.ReadUInt16();
					DataEnemy.haveFangLevel = reader.ReadUInt16();
					DataEnemy.haveFangPlusHp = reader.ReadUInt16();
					DataEnemy.haveFangPlusAttack= reader.ReadUInt16();
					DataEnemy.haveFangPlusDefense = reader.ReadUInt16();
					DataEnemy.agilityCounter = reader.ReadInt16();
					DataEnemy.agility = reader.ReadInt16();
					DataEnemy.enemyNo = reader.ReadByte();
					DataEnemy.position_x = reader.ReadByte();
					DataEnemy.position_y = reader.ReadByte();
					DataEnemy.targetPosition_x = reader.ReadByte();
					DataEnemy.targetPosition_y = reader.ReadByte();
					DataEnemy.direction = reader.ReadByte();
					DataEnemy.level = reader.ReadByte();
					DataEnemy.moveWaitCounter = reader.ReadByte();
					DataEnemy.sleepRateCount = reader.ReadByte();
					DataEnemy.deepSleepRateCount = reader.ReadByte();
					DataEnemy.dormantRateCount = reader.ReadByte();
					DataEnemy.bindRateCount = reader.ReadByte();
					// The enemy status list includes bind2 and silence2 counters that the player
					// block does not have. It also lacks some of the player's counters, so the two
					// lists cannot share one read routine as written.
					DataEnemy.bind2RateCount = reader.ReadByte();
					DataEnemy.stunRateCount = reader.ReadByte();
					DataEnemy.poisonRateCount = reader.ReadByte();
					DataEnemy.paralysisRateCount = reader.ReadByte();
					DataEnemy.blindRateCount = reader.ReadByte();
					DataEnemy.hallucinatoryRateCount = reader.ReadByte();
					DataEnemy.confuseRateCount = reader.ReadByte();
					DataEnemy.petrificationRateCount = reader.ReadByte();
					DataEnemy.weakenedRateCount = reader.ReadByte();
					DataEnemy.powerUpRateCount = reader.ReadByte();
					DataEnemy.powerDownRateCount = reader.ReadByte();
					DataEnemy.berserkRateCount = reader.ReadByte();
					DataEnemy.protectRateCount = reader.ReadByte();
					DataEnemy.silenceRateCount = reader.ReadByte();
					DataEnemy.silence2RateCount = reader.ReadByte();
					DataEnemy.shellRateCount = reader.ReadByte();
					DataEnemy.sneakRateCount = reader.ReadByte();
					DataEnemy.invisibleRateCount = reader.ReadByte();
					DataEnemy.regenRateCount = reader.ReadByte();
					DataEnemy.hasteRateCount = reader.ReadByte();
					DataEnemy.slowRateCount = reader.ReadByte();
					DataEnemy.invincibleRateCount = reader.ReadByte();
					DataEnemy.sleepParalysisRateCount = reader.ReadByte();
					DataEnemy.skillReadyRateCount = reader.ReadByte();
					DataEnemy.sealRateCount = reader.ReadByte();
					DataEnemy.haveItemNo = reader.ReadByte();
					DataEnemy.inRoomNo = reader.ReadByte();
					DataEnemy.turnCounter = reader.ReadByte();
					DataEnemy.elementType = reader.ReadByte();
					DataEnemy.actionMode = reader.ReadByte();
					DataEnemy.moveStopCounter = reader.ReadByte();
					DataEnemy.isBit1 = reader.ReadByte();
					DataEnemy.isBit2 = reader.ReadByte();
					// paramBit is stored raw and not unpacked.
					DataEnemy.paramBit = reader.ReadByte();
					// isBit1 supplies only 0x01. isBit2 supplies 0x01 through 0x10 as five flags,
					// and its higher bits are ignored.
					DataInt = DataEnemy.isBit1;
					DataInt &= 0x01;
					DataEnemy.isActiveTurnBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataEnemy.isBit2;
					DataInt &= 0x01;
					DataEnemy.isViewPlayerBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataEnemy.isBit2;
					DataInt &= 0x02;
					DataEnemy.isAttackedPlayerBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataEnemy.isBit2;
					DataInt &= 0x04;
					DataEnemy.isMinimapBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataEnemy.isBit2;
					DataInt &= 0x08;
					DataEnemy.isEscapePlayerBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataEnemy.isBit2;
					DataInt &= 0x10;
					DataEnemy.isDangerEscapeBit = (byte)(DataInt != 0 ? 1 : 0);
					readBuffer.enemyList.Add(DataEnemy);
				}
				
				//フロア上のアイテム
				if(reader.ReadString() != "item") {
					DebugPrint("v20 read中 header not found item");
					return false;
				}
				// The item count comes from the stage header. Unlike bag entries, floor items
				// store stackCount as 16 bits and have no sortValue or fitted byte.
				for(int i=0;i<readBuffer.stageHeaderData.itemCount;i++) {
					var DataItem = new Item();
					DataItem.param = reader.ReadString();
					DataItem.excelId = reader.ReadUInt16();
					DataItem.stackCount = reader.ReadUInt16();
					DataItem.itemNo = reader.ReadByte();
					DataItem.parentNo = reader.ReadByte();
					DataItem.durability = reader.ReadByte();
					DataItem.attackAdjust = reader.ReadByte();
					DataItem.defenseAdjust = reader.ReadByte();
					DataItem.attackPercent = reader.ReadByte();
					DataItem.defensePercent = reader.ReadByte();
					DataItem.isBit = reader.ReadByte();
					// Item flags use bits 0x01 through 0x20 plus 0x80; bit 0x40 is skipped. For
					// example, isBit = 0x82 gives floor 1 and show 1, with all others 0.
					DataInt = DataItem.isBit;
					DataInt &= 0x01;
					DataItem.isGetNotificationBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataItem.isBit;
					DataInt &= 0x02;
					DataItem.isFloorBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataItem.isBit;
					DataInt &= 0x04;
					DataItem.isJudgeBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataItem.isBit;
					DataInt &= 0x08;
					DataItem.isCurseBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataItem.isBit;
					DataInt &= 0x10;
					DataItem.isCoatingBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataItem.isBit;
					DataInt &= 0x20;
					DataItem.isPickupedBit = (byte)(DataInt != 0 ? 1 : 0);
					DataInt = DataItem.isBit;
					DataInt &= 0x80;
					DataItem.isShowBit = (byte)(DataInt != 0 ? 1 : 0);
					readBuffer.itemList.Add(DataItem);
				}
				
				//マップデータ
				if(reader.ReadString() != "mapdata1") {
					DebugPrint("v20 read中 header not found mapdata1");
					return false;
				}
				// One byte per cell, in the same y-outer, x-inner order as the floor grid. A
				// single cell can land in several lists at once.
				for(int y=0; y<68;y++) {
					for(int x=0; x<42; x++) {
						// Bit 0x10 marks a start point and bit 0x20 a teleport point. The low four
						// bits, if nonzero, give a goal value from 1 to 15. For example, a byte of
						// 0x23 adds a teleport point and a goal with value 3, but no start point.
						// Bits 0x40 and 0x80 are ignored.
						DataInt = reader.ReadByte();
						if((DataInt & 0x10) != 0) {
							readBuffer.startPointList.Add(new POINT(x,y));
						}
						if((DataInt & 0x20) != 0) {
							readBuffer.teleportPointList.Add(new POINT(x,y));
						}
						DataInt = (byte)(DataInt & 0x0F);
						if(DataInt != 0) {
							readBuffer.goalPointList.Add(new POINTINT(x,y,DataInt));
						}
					}
				}
				
				//マップ&ルーム情報
				if(reader.ReadString() != "mapdata2") {
					DebugPrint("v20 read中 header not found mapdata2");
					return false;
				}
				// Rooms are keyed from 1 up to and including maxRoomNo, so 0 means no room records
				// follow. Each room is added to roomDict under its loop index.
				readBuffer.maxRoomNo = reader.ReadUInt16();
				for(int i=1;i<=readBuffer.maxRoomNo;i++) {
					var DataRoomData = new RogueLib.MAP.ROOM.DATA();
					// Each room record is: an event command string, an area count, that many
					// 16-bit x/y pairs, then a mask count followed by 16-bit key/mask pairs.
					DataRoomData.eventCommand = reader.ReadString();
					int DataMaxAreaCount = reader.ReadUInt16();
					// The count is used as a countdown, so a stored 0 reads nothing. The same
					// variable is then reused for the mask count.
					for(; DataMaxAreaCount > 0; DataMaxAreaCount--) {
						var DataArea = new POINT();
						DataArea.x = reader.ReadUInt16();
						DataArea.y = reader.ReadUInt16();
						DataRoomData.position.Add(DataArea);
					}
					DataMaxAreaCount = reader.ReadUInt16();
					for(; DataMaxAreaCount > 0;  DataMaxAreaCount--) {
						int Keypos = reader.ReadUInt16();
						int DataMask = reader.ReadUInt16();
						// maskPattern receives each key with its mask value in stream order.
						DataRoomData.maskPattern.Add(Keypos, DataMask);
					}
					readBuffer.roomDict.Add(i, DataRoomData);
				}
				
				//マップ&エネミー情報
				if(reader.ReadString() != "mapdata3") {
					DebugPrint("v20 read中 header not found mapdata3");
					return false;
				}
				// The number of enemy-type groups is one byte, so there are at most 255 groups.
				// Each group is a 16-bit excel id, a 16-bit point count, then per point two
				// position bytes and a 32-bit value.
				int DataEnemyTypePernetCount = reader.ReadByte();
				for(int e=0;e<DataEnemyTypePernetCount; e++) {
					int DataEnemyExcelId = reader.ReadUInt16();
					int DataEnemyTypePernetChip = reader.ReadUInt16();
					// The list is created with the stored point count as its capacity, so filling
					// it does not need to grow the list.
					var DataEnemyTypeList = new List<POINTINT>(DataEnemyTypePernetChip);
					for(;DataEnemyTypePernetChip>0;DataEnemyTypePernetChip--) {
						var DataPoint = new POINTINT();
						DataPoint.x = reader.ReadByte();
						DataPoint.y = reader.ReadByte();
						DataPoint.Value = reader.ReadInt32();
						DataEnemyTypeList.Add(DataPoint);
					}
					// Each group's list is stored in enemyTypeDict under its excel id.
					readBuffer.enemyTypeDict.Add(DataEnemyExcelId, DataEnemyTypeList);
				}
				
				//鑑定名
				if(reader.ReadString() != "itemNameCache") {
					DebugPrint("v20 read中 header not found itemNameCache");
					return false;
				}
				// The name-cache count is 16 bits, and each entry is a code string, a 16-bit id
				// and a judged byte, appended in stream order.
				int DataItemNameCount = reader.ReadUInt16();
				for(int i=0; i<DataItemNameCount; i++) {
					var DataItemName = new ItemName();
					DataItemName.itemCode = reader.ReadString();
					DataItemName.id = reader.ReadUInt16();
					DataItemName.isJudge = reader.ReadByte();
					readBuffer.itemNameCache.Add(DataItemName);
				}
				// True is returned only after every section has been read. Nothing checks that the
				// stream is exhausted, so trailing bytes are left unread without error.
				return true;
			}catch(Exception ex) {
				// The exception text is logged and control falls through to the false return
				// below. readBuffer keeps whatever was assigned before the throw.
				DebugPrint("v20 read中 error:" + ex);
			}
			return false;
		}
	}
}
