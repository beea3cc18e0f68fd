/*
 * Reads one version-15 save stream, field by field, into readBuffer and returns true only when
 * every section parses. The stream is a fixed sequence of sections, and each section opens with a
 * marker string ("stage", "floor", "delayEvent" and so on up to "itemNameCache") that must match
 * exactly; a mismatch is logged through DebugPrint and stops the load. Counts read in the stage
 * header set how many records the later delay event, trigger event, bag, ex bag, enemy and item
 * sections read, so the read order must mirror the stream byte for byte. Packed flag bytes are
 * kept raw and also unpacked into one 0/1 field per flag, and fields this layout lacks get fixed
 * defaults.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.IO;
using Ionic.Zlib;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{

		#region GameMain
		#region LoadBuffer
		#region Version15
		/// <summary>
		/// Fills readBuffer from the reader's current position and returns false on a wrong marker
		/// or on any exception. Lists and dictionaries in readBuffer are only appended to here,
		/// never cleared, so the caller must pass an emptied buffer; leftover rooms or enemy types
		/// would also make the dictionary Add calls below throw. On failure, whatever sections were
		/// read before the failure stay in readBuffer.
		/// </summary>
		private bool LoadBufferVersion15( BinaryReader reader )
		{
			// Any exception inside, such as EndOfStreamException from a truncated stream or
			// ArgumentException from a duplicate dictionary key, is caught below and becomes a
			// false return instead of propagating.
			try
			{
				// GameHeaderData
				readBuffer.gameHeaderData.isStartBit = reader.ReadByte ();
				// The game header has no marker string of its own, so the reader must already sit
				// at its first byte when this method is called.
				readBuffer.gameHeaderData.gameSeed = reader.ReadInt32 ();
				// BinaryReader.ReadString reads a 7-bit encoded length prefix and then that many
				// UTF-8 bytes, so each string field costs at least one byte even when empty.
				readBuffer.gameHeaderData.stageDropFangs = reader.ReadString ();
				readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString ();
				readBuffer.gameHeaderData.playGuid = reader.ReadString ();
				readBuffer.gameHeaderData.exParam = reader.ReadString ();
				// playTime is a 4-byte float; the three UInt16 counters that follow it cap at
				// 65535.
				readBuffer.gameHeaderData.playTime = reader.ReadSingle ();
				readBuffer.gameHeaderData.continueCount = reader.ReadUInt16 ();
				readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16 ();
				readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16 ();
				readBuffer.gameHeaderData.isBit1 = reader.ReadByte ();
				// Only bit 0x01 of the header's isBit1 is unpacked; for example isBit1 = 0x03
				// gives isClear true, and the 0x02 bit survives only in the raw isBit1.
				byte work = readBuffer.gameHeaderData.isBit1;
				work &= (0x01);
				readBuffer.gameHeaderData.isClear = ( work == 0x00 ) ? false : true;

				// StageHeaderData
				if ( reader.ReadString() != "stage" )
				{
					// The marker is compared by exact string equality, so a read that drifted
					// because an earlier field had the wrong width also ends the load here.
					DebugPrint( "v15 read中 header not found stage" );
					return false;
				}
                readBuffer.stageHeaderData.exParam = reader.ReadString();
				// floorAvailableItems has no bytes in this layout and is set to empty rather than
				// read, so the next read is stageSeed.
				readBuffer.stageHeaderData.floorAvailableItems = string.Empty;
				readBuffer.stageHeaderData.stageSeed = reader.ReadInt32 ();
				readBuffer.stageHeaderData.randomCounter = reader.ReadInt32 ();
				readBuffer.stageHeaderData.dungeonId = reader.ReadInt32 ();
				readBuffer.stageHeaderData.stageId = reader.ReadInt32 ();
				readBuffer.stageHeaderData.nextStageId = reader.ReadInt32 ();
				readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean ();
				// These six byte counts fix the record counts of the later sections, so each of
				// those sections holds at most 255 records; for example enemyCount 4 makes the
				// enemy loop read exactly four records.
				readBuffer.stageHeaderData.delayEventCount = reader.ReadByte ();
				readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte ();
				readBuffer.stageHeaderData.playerBagCount = reader.ReadByte ();
				readBuffer.stageHeaderData.playerExBagCount = reader.ReadByte ();
				readBuffer.stageHeaderData.enemyCount = reader.ReadByte ();
				readBuffer.stageHeaderData.itemCount = reader.ReadByte ();

				// FloorData
				if ( reader.ReadString() != "floor" )
				{
					// A missing floor marker fails the load before any cell is touched.
					DebugPrint( "v15 read中 header not found floor" );
					return false;
				}
				// The floor grid is read row by row, with y from 0 to 67 in the outer loop and x
				// from 0 to 41 in the inner loop, so cell (1,0) follows cell (0,0), and floorData
				// must be at least 42 by 68. Every cell has the same variable-length layout, three
				// strings and then fixed fields, so one bad length prefix shifts every later cell.
				for( int y=0 ; y<68 ; ++y )
				for( int x=0 ; x<42 ; ++x )
				{
					// The three command strings come first in each cell; an empty string costs
					// only its one-byte zero length prefix.
					readBuffer.floorData[x,y].eventCommand = reader.ReadString ();
					readBuffer.floorData[x,y].goalCommand = reader.ReadString ();
                    readBuffer.floorData[x, y].damageCommand = reader.ReadString();

                    // The four map chip ids are 2-byte unsigned values; every field after them up
                    // to isBit2 is a single byte.
                    readBuffer.floorData[x,y].baseMapChipId = reader.ReadUInt16 ();
					readBuffer.floorData[x,y].backMapChipId = reader.ReadUInt16 ();
					readBuffer.floorData[x,y].backFrontMapChipId = reader.ReadUInt16 ();
					readBuffer.floorData[x,y].frontMapChipId = reader.ReadUInt16 ();
					readBuffer.floorData[x,y].roomNo = reader.ReadByte ();
					readBuffer.floorData[x,y].enemyNo = reader.ReadByte ();
					readBuffer.floorData[x,y].itemNo = reader.ReadByte ();
					readBuffer.floorData[x,y].trapExcelId = reader.ReadByte ();
					readBuffer.floorData[x,y].floorBit = reader.ReadByte ();
					readBuffer.floorData[x,y].elementPositiveBit = reader.ReadByte ();
					readBuffer.floorData[x,y].elementNegativeBit = reader.ReadByte ();
					readBuffer.floorData[x,y].walkMoveBit = reader.ReadByte ();
					readBuffer.floorData[x,y].flyMoveBit = reader.ReadByte ();
					readBuffer.floorData[x,y].directAttackBit = reader.ReadByte ();
					readBuffer.floorData[x,y].rangeAttackBit = reader.ReadByte ();
					readBuffer.floorData[x,y].enemyDirection = reader.ReadByte ();
					readBuffer.floorData[x,y].isObstacles = reader.ReadByte ();
					readBuffer.floorData[x,y].isSlantProtection = reader.ReadByte ();
					readBuffer.floorData[x,y].isBit1 = reader.ReadByte ();
					readBuffer.floorData[x,y].isBit2 = reader.ReadByte ();
					// Each flag is isolated by masking a copy of the raw byte and collapsing the
					// result to 0 or 1. For example isBit1 = 0xA1 gives isDoorBit 1 (0x80),
					// isWalkBit 0 (0x40), isTeleportBit 1 (0x20) and isHazeBit 1 (0x01); bits 0x08
					// and 0x10 of isBit1 are not unpacked.
					work = readBuffer.floorData[x,y].isBit1;
					work &= ( 0x80 );
					readBuffer.floorData[x,y].isDoorBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit1;
					work &= ( 0x40 );
					readBuffer.floorData[x,y].isWalkBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit1;
					work &= ( 0x20 );
					readBuffer.floorData[x,y].isTeleportBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit1;
					work &= ( 0x01 );
					readBuffer.floorData[x,y].isHazeBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit1;
					work &= ( 0x02 );
					readBuffer.floorData[x,y].isFogBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit1;
					work &= ( 0x04 );
					readBuffer.floorData[x,y].isMistBit = (byte)((work==0x00)?0:1);
					// From isBit2 the masks 0x02 through 0x80 are unpacked; the 0x01 bit stays
					// only in the raw isBit2.
					work = readBuffer.floorData[x,y].isBit2;
					work &= ( 0x02 );
					readBuffer.floorData[x,y].isMonsterHouseBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit2;
					work &= ( 0x04 );
					readBuffer.floorData[x,y].isViewTrapBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit2;
					work &= ( 0x08 );
					readBuffer.floorData[x,y].isBossHouseBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit2;
					work &= ( 0x10 );
					readBuffer.floorData[x,y].isWalkmapBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit2;
					work &= ( 0x20 );
					readBuffer.floorData[x,y].isViewmapBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit2;
					work &= ( 0x40 );
					readBuffer.floorData[x,y].isMinimapBit = (byte)((work==0x00)?0:1);
					work = readBuffer.floorData[x,y].isBit2;
					work &= ( 0x80 );
					readBuffer.floorData[x,y].isPlusTurnBit = (byte)((work==0x00)?0:1);
				}

				// DelayEvent
				if ( reader.ReadString() != "delayEvent" )
				{
					DebugPrint( "v15 read中 header not found delayEvent" );
					return false;
				}
				// The loop count comes from delayEventCount in the stage header, so a count of
				// zero still needs the marker but reads no records; each record is a new object
				// appended to delayEventList.
				for( int i=0 ; i<readBuffer.stageHeaderData.delayEventCount ; ++i )
				{
					LOADSAVE.DelayEvent delayEvent = new LOADSAVE.DelayEvent();
					delayEvent.function = reader.ReadString ();
					delayEvent.param = reader.ReadString ();
					// delayTime is a 4-byte float and the position fields are single bytes, so
					// coordinates range from 0 to 255.
					delayEvent.delayTime = reader.ReadSingle ();
					delayEvent.deleteFlag = reader.ReadBoolean ();
					delayEvent.position_x = reader.ReadByte ();
					delayEvent.position_y = reader.ReadByte ();
					readBuffer.delayEventList.Add( delayEvent );
				}

				// TriggerEvent
				if ( reader.ReadString() != "triggerEvent" )
				{
					DebugPrint( "v15 read中 header not found triggerEvent" );
					return false;
				}
				// Trigger events follow the same count-driven pattern with triggerEventCount;
				// triggerType and isActiveBit are kept as raw bytes and are not unpacked.
				for( int i=0 ; i<readBuffer.stageHeaderData.triggerEventCount ; ++i )
				{
					LOADSAVE.TriggerEvent triggerEvent = new LOADSAVE.TriggerEvent();
					triggerEvent.targetId = reader.ReadString ();
					triggerEvent.command = reader.ReadString ();
                    triggerEvent.goalCommand = reader.ReadString ();
                    triggerEvent.position_x = reader.ReadByte ();
					triggerEvent.position_y = reader.ReadByte ();
					triggerEvent.triggerType = reader.ReadByte ();
					triggerEvent.isActiveBit = reader.ReadByte ();
					readBuffer.triggerEventList.Add( triggerEvent );
				}

				// PlayerData
				if ( reader.ReadString() != "player" )
				{
					DebugPrint( "v15 read中 header not found player" );
					return false;
				}
				// Reset runs before any player field is read, so a field that this version does
				// not read keeps whatever value Reset leaves in it.
				readBuffer.playerData.Reset ();
				readBuffer.playerData.exParam = reader.ReadString ();
				readBuffer.playerData.recoveryPoint = reader.ReadSingle ();
				readBuffer.playerData.stepRate = reader.ReadSingle ();
				readBuffer.playerData.burstRate = reader.ReadSingle ();
				readBuffer.playerData.goldRate = reader.ReadSingle ();
				// itemRate and exStackItemRate have no bytes in this layout; they are fixed at 1f
				// and the next read is expRate.
				readBuffer.playerData.itemRate = 1f;
				readBuffer.playerData.exStackItemRate = 1f;
				readBuffer.playerData.expRate = reader.ReadSingle ();
				readBuffer.playerData.experience = reader.ReadUInt32 ();
				readBuffer.playerData.visitRoomBit = reader.ReadUInt32 ();
				readBuffer.playerData.gold = reader.ReadUInt32 ();
				readBuffer.playerData.fang = reader.ReadUInt16 ();
				// hitPoint, maxHitPoint and countSacrifice are signed 32-bit values while the
				// stats after them are unsigned 16-bit, so the stream must hold exactly these
				// widths in this order.
				readBuffer.playerData.hitPoint = reader.ReadInt32 ();
				readBuffer.playerData.maxHitPoint = reader.ReadInt32 ();
				readBuffer.playerData.countSacrifice = reader.ReadInt32 ();
				readBuffer.playerData.tacticalPoint = reader.ReadUInt16 ();
				readBuffer.playerData.attack = reader.ReadUInt16 ();
				readBuffer.playerData.defense = reader.ReadUInt16 ();
				readBuffer.playerData.maxHP_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.maxHP2_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.attack_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.defense_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.critical_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.miss_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.sneak_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.cure_rate_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.getgold_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.maxCost = reader.ReadUInt16 ();
				readBuffer.playerData.cost = reader.ReadUInt16 ();
				readBuffer.playerData.playerFangCount = reader.ReadUInt16 ();
				readBuffer.playerData.satiety = reader.ReadUInt16 ();
				readBuffer.playerData.satiety_adjust = reader.ReadUInt16 ();
				readBuffer.playerData.maxSatiety = reader.ReadUInt16 ();
				// agilityCounter and agility are the only signed 16-bit player values.
				readBuffer.playerData.agilityCounter = reader.ReadInt16 ();
				readBuffer.playerData.agility = reader.ReadInt16 ();

				// name and getFangs sit between the numeric blocks, so their length prefixes fall
				// in the middle of the player record.
				readBuffer.playerData.name = reader.ReadString ();
				readBuffer.playerData.getFangs = reader.ReadString ();

				readBuffer.playerData.position_x = reader.ReadByte ();
				readBuffer.playerData.position_y = reader.ReadByte ();
				readBuffer.playerData.direction = reader.ReadByte ();
				readBuffer.playerData.attackPercent = reader.ReadByte ();
				readBuffer.playerData.defensePercent = reader.ReadByte ();
				readBuffer.playerData.strengthPercent = reader.ReadByte ();
				readBuffer.playerData.inRoomNo = reader.ReadByte ();
				readBuffer.playerData.turnCounter = reader.ReadByte ();
				readBuffer.playerData.level = reader.ReadByte ();
				readBuffer.playerData.arrow = reader.ReadByte ();
				readBuffer.playerData.sleepRateCount = reader.ReadByte ();
				readBuffer.playerData.deepSleepRateCount = reader.ReadByte ();
				readBuffer.playerData.dormantRateCount = reader.ReadByte ();
				readBuffer.playerData.bindRateCount = reader.ReadByte ();
				readBuffer.playerData.stunRateCount = reader.ReadByte ();
				readBuffer.playerData.poisonRateCount = reader.ReadByte ();
				readBuffer.playerData.paralysisRateCount = reader.ReadByte ();
				readBuffer.playerData.blindRateCount = reader.ReadByte ();
				readBuffer.playerData.hallucinatoryRateCount = reader.ReadByte ();
				readBuffer.playerData.confuseRateCount = reader.ReadByte ();
				readBuffer.playerData.petrificationRateCount = reader.ReadByte ();
				readBuffer.playerData.weakenedRateCount = reader.ReadByte ();
				readBuffer.playerData.powerUpRateCount = reader.ReadByte ();
				readBuffer.playerData.powerDownRateCount = reader.ReadByte ();
				readBuffer.playerData.berserkRateCount = reader.ReadByte ();
				readBuffer.playerData.protectRateCount = reader.ReadByte ();
				readBuffer.playerData.silenceRateCount = reader.ReadByte ();
				readBuffer.playerData.shellRateCount = reader.ReadByte ();
				readBuffer.playerData.sneakRateCount = reader.ReadByte ();
				readBuffer.playerData.invisibleRateCount = reader.ReadByte ();
				readBuffer.playerData.regenRateCount = reader.ReadByte ();
				readBuffer.playerData.hasteRateCount = reader.ReadByte ();
				readBuffer.playerData.slowRateCount = reader.ReadByte ();
				readBuffer.playerData.mapEyeRateCount = reader.ReadByte ();
				readBuffer.playerData.enemyEyeRateCount = reader.ReadByte ();
				readBuffer.playerData.itemEyeRateCount = reader.ReadByte ();
				readBuffer.playerData.trapEyeRateCount = reader.ReadByte ();
				readBuffer.playerData.invincibleRateCount = reader.ReadByte ();
				readBuffer.playerData.sleepParalysisRateCount = reader.ReadByte ();
				readBuffer.playerData.keepBraveRateCount = reader.ReadByte ();
				readBuffer.playerData.damageFloorRateCount = reader.ReadByte ();
				// skillReadyRateCount and sealRateCount are not in the stream; they are zeroed,
				// and the next byte read belongs to attributeFireRateCount.
				readBuffer.playerData.skillReadyRateCount = 0;
				readBuffer.playerData.sealRateCount = 0;
				readBuffer.playerData.attributeFireRateCount = reader.ReadByte ();
				readBuffer.playerData.attributeWaterRateCount = reader.ReadByte ();
				readBuffer.playerData.attributeTreeRateCount = reader.ReadByte ();
				readBuffer.playerData.attributeLightRateCount = reader.ReadByte ();
				readBuffer.playerData.attributeDarkRateCount = reader.ReadByte ();
				// Six 4-byte floats follow the attribute counts, starting with
				// amplifierDamageFloor.
				readBuffer.playerData.amplifierDamageFloor = reader.ReadSingle ();
				readBuffer.playerData.amplifierAttributeFire = reader.ReadSingle ();
				readBuffer.playerData.amplifierAttributeWater = reader.ReadSingle ();
				readBuffer.playerData.amplifierAttributeTree = reader.ReadSingle ();
				readBuffer.playerData.amplifierAttributeLight = reader.ReadSingle ();
				readBuffer.playerData.amplifierAttributeDark = reader.ReadSingle ();
				readBuffer.playerData.strength = reader.ReadByte ();
				readBuffer.playerData.maxStrength = reader.ReadByte ();
				readBuffer.playerData.additionalHunger = reader.ReadByte ();
				readBuffer.playerData.hungerCounter = reader.ReadByte ();
				readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean ();
				readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean ();
				// isBraveZoneSoul and isSatietyZeroTurn also take no bytes and are set to false.
				readBuffer.playerData.isBraveZoneSoul = false;
				readBuffer.playerData.isSatietyZeroTurn = false;
				readBuffer.playerData.braveChainInTurn = reader.ReadBoolean ();
				readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean ();
				// One byte packs three flags, which land in Bit0, Bit5 and Bit10; the other twelve
				// braveSkillsInTurn bits have no stored value and are zeroed. For example 0x05
				// yields Bit0 = 1, Bit5 = 0 and Bit10 = 1; masks above 0x04 are not read.
				byte readByte = reader.ReadByte ();
				work = readByte;
				work &= (0x01);
				readBuffer.playerData.braveSkillsInTurnBit0 = (byte)((work==0x00)?0:1);
				readBuffer.playerData.braveSkillsInTurnBit1 = 0;
				readBuffer.playerData.braveSkillsInTurnBit2 = 0;
				readBuffer.playerData.braveSkillsInTurnBit3 = 0;
				readBuffer.playerData.braveSkillsInTurnBit4 = 0;
				work = readByte;
				work &= (0x02);
				readBuffer.playerData.braveSkillsInTurnBit5 = (byte)((work==0x00)?0:1);
				readBuffer.playerData.braveSkillsInTurnBit6 = 0;
				readBuffer.playerData.braveSkillsInTurnBit7 = 0;
				readBuffer.playerData.braveSkillsInTurnBit8 = 0;
				readBuffer.playerData.braveSkillsInTurnBit9 = 0;
				work = readByte;
				work &= (0x04);
				readBuffer.playerData.braveSkillsInTurnBit10 = (byte)((work==0x00)?0:1);
				readBuffer.playerData.braveSkillsInTurnBit11 = 0;
				readBuffer.playerData.braveSkillsInTurnBit12 = 0;
				readBuffer.playerData.braveSkillsInTurnBit13 = 0;
				readBuffer.playerData.braveSkillsInTurnBit14 = 0;
				readBuffer.playerData.killCountInTurn = reader.ReadInt32 ();
				readBuffer.playerData.killChainCount = reader.ReadInt32 ();
				readBuffer.playerData.overkillCount = reader.ReadInt32 ();
				readBuffer.playerData.killType = reader.ReadInt32 ();
				readBuffer.playerData.killTypeParam = reader.ReadInt32 ();
				readBuffer.playerData.braveChainCount = reader.ReadInt32 ();
				// The raw isBit1 and isBit2 bytes are stored here but unpacked only after the fang
				// and element arrays below; those reads do not touch them, so the delay does not
				// change the result.
				readBuffer.playerData.isBit1 = reader.ReadByte ();
				readBuffer.playerData.isBit2 = reader.ReadByte ();
				readBuffer.playerData.countKilledEnemy = reader.ReadInt32 ();
				readBuffer.playerData.countSwingStaff = reader.ReadInt32 ();
				readBuffer.playerData.countShotArrow = reader.ReadInt32 ();
				readBuffer.playerData.countReadScrool = reader.ReadInt32 ();
				readBuffer.playerData.countDrinkPotion = reader.ReadInt32 ();
				readBuffer.playerData.countUseSkill = reader.ReadInt32 ();
				readBuffer.playerData.countBootedTrap = reader.ReadInt32 ();
				readBuffer.playerData.countMaxCombo = reader.ReadInt32 ();
				readBuffer.playerData.countMaxHitPoint = reader.ReadInt32 ();
				readBuffer.playerData.count9 = reader.ReadInt32 ();
                // Three fang slots are read one slot at a time, each as a string, an Int64, three
                // Int32 values and a bool. The six fang arrays must already hold at least three
                // entries, or the index throws and the load returns false.
                for ( int i=0 ; i<3 ; ++i )
                {
                    readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
                    readBuffer.playerData.fangId[i] = reader.ReadInt64();
                    readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
                    readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
                    readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
                }
                // The used-fang list is prefixed with an Int32 length and allocated fresh; 0 gives
                // an empty array, and a negative count makes the allocation throw and the load
                // fail.
                int usedFangCount = reader.ReadInt32();
                readBuffer.playerData.usedFangIds = new long[usedFangCount];
                for ( int i=0 ; i<usedFangCount ; ++i )
                {
                    readBuffer.playerData.usedFangIds[i] = reader.ReadInt64();
                }

                // Eight pairs are interleaved, attack then defense for each index, so
                // elementAttack and elementDefense must each hold at least eight entries.
                for ( int i=0 ; i<8 ; ++i )
                {
                    readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
                    readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
                }

				// Only bit 0x01 of isBit1 and the low four bits of isBit2 are unpacked; for
				// example isBit2 = 0x09 sets isNightEyeBit and isUsedSkillBit.
				work = readBuffer.playerData.isBit1;
				work &= (0x01);
				readBuffer.playerData.isActiveTurnBit = (byte)((work==0x00)?0:1);
				work = readBuffer.playerData.isBit2;
				work &= (0x01);
				readBuffer.playerData.isNightEyeBit = (byte)((work==0x00)?0:1);
				work = readBuffer.playerData.isBit2;
				work &= (0x02);
				readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)((work==0x00)?0:1);
				work = readBuffer.playerData.isBit2;
				work &= (0x04);
				readBuffer.playerData.isUsedItemBit = (byte)((work==0x00)?0:1);
				work = readBuffer.playerData.isBit2;
				work &= (0x08);
				readBuffer.playerData.isUsedSkillBit = (byte)((work==0x00)?0:1);
				
				// PlayerBag
				if ( reader.ReadString() != "playerBag" )
				{
					DebugPrint( "v15 read中 header not found playerBag" );
					return false;
				}
				// Bag records are read playerBagCount times, each starting with its param string
				// and an Int64 sortValue before the 2-byte excelId and ten single bytes.
				for ( int i=0 ; i<readBuffer.stageHeaderData.playerBagCount ; ++i )
				{
					LOADSAVE.PlayerBag playerBag = new LOADSAVE.PlayerBag();
					playerBag.param = reader.ReadString();
					playerBag.sortValue = reader.ReadInt64 ();
					playerBag.excelId = reader.ReadUInt16 ();
					playerBag.itemNo = reader.ReadByte ();
					playerBag.parentNo = reader.ReadByte ();
					playerBag.durability = reader.ReadByte ();
					playerBag.attackAdjust = reader.ReadByte ();
					playerBag.defenseAdjust = reader.ReadByte ();
					playerBag.attackPercent = reader.ReadByte ();
					playerBag.defensePercent = reader.ReadByte ();
					playerBag.stackCount = reader.ReadByte ();
					playerBag.fitted = reader.ReadByte ();
					// The masks 0x01 through 0x20 of isBit are unpacked; for example 0x0A sets
					// isEquipmentBit and isCurseBit, and the 0x40 and 0x80 bits stay only in the
					// raw byte.
					playerBag.isBit = reader.ReadByte ();
					work = playerBag.isBit;
					work &= (0x01);
					playerBag.isGetNotificationBit = (byte)((work==0x00)?0:1);
					work = playerBag.isBit;
					work &= (0x02);
					playerBag.isEquipmentBit = (byte)((work==0x00)?0:1);
					work = playerBag.isBit;
					work &= (0x04);
					playerBag.isJudgeBit = (byte)((work==0x00)?0:1);
					work = playerBag.isBit;
					work &= (0x08);
					playerBag.isCurseBit = (byte)((work==0x00)?0:1);
					work = playerBag.isBit;
					work &= (0x10);
					playerBag.isCoatingBit = (byte)((work==0x00)?0:1);
					work = playerBag.isBit;
					work &= (0x20);
					playerBag.isPickupedBit = (byte)((work==0x00)?0:1);
					readBuffer.playerBagList.Add( playerBag );
				}

				// PlayerExBag
				if ( reader.ReadString() != "playerExBag" )
				{
					DebugPrint( "v15 read中 header not found playerExBag" );
					return false;
				}
				// Each ex bag record is two Int32 values, eight bytes, and there are
				// playerExBagCount of them.
				for ( int i=0; i<readBuffer.stageHeaderData.playerExBagCount ; ++i )
				{
					LOADSAVE.PlayerExBag playerExBag = new LOADSAVE.PlayerExBag();
					playerExBag.itemId = reader.ReadInt32();
					playerExBag.itemNum = reader.ReadInt32();
					readBuffer.playerExBagList.Add( playerExBag );
				}

				// Enemy
				if ( reader.ReadString() != "enemy" )
				{
					DebugPrint( "v15 read中 header not found enemy" );
					return false;
				}
				// Enemy records are read enemyCount times, and each one is a new object appended
				// to enemyList.
				for( int i=0 ; i<readBuffer.stageHeaderData.enemyCount ; ++i )
				{
					LOADSAVE.Enemy enemy = new LOADSAVE.Enemy ();
					enemy.exParam = reader.ReadString ();
					enemy.driverParam = reader.ReadString ();
					// Five floats come before the four Int32 params, so a missing or extra float
					// shifts every field after it.
					enemy.powerUpValue = reader.ReadSingle ();
					enemy.param1Float = reader.ReadSingle ();
					enemy.param2Float = reader.ReadSingle ();
					enemy.param3Float = reader.ReadSingle ();
					enemy.param4Float = reader.ReadSingle ();
					enemy.param1Int = reader.ReadInt32 ();
					enemy.param2Int = reader.ReadInt32 ();
					enemy.param3Int = reader.ReadInt32 ();
					enemy.param4Int = reader.ReadInt32 ();
					enemy.excelId = reader.ReadInt32 ();
					enemy.mimeticExcelId = reader.ReadInt32 ();
					// prefabId is not stored and is set to 0; mimeticExcelId before it and
					// hitPoint after it are both read.
					enemy.prefabId = 0;
					enemy.hitPoint = reader.ReadInt32 ();
					enemy.maxHitPoint = reader.ReadInt32 ();
					enemy.tacticalPoint = reader.ReadUInt16 ();
					enemy.attack = reader.ReadUInt16 ();
					enemy.defense = reader.ReadUInt16 ();
					enemy.haveExperience = reader.ReadUInt16 ();
					enemy.haveGold = reader.ReadUInt16 ();
					enemy.haveFangNo = reader.ReadUInt16 ();
					enemy.haveFangLevel = reader.ReadUInt16 ();
					enemy.haveFangPlusHp = reader.ReadUInt16 ();
					enemy.haveFangPlusAttack = reader.ReadUInt16 ();
					enemy.haveFangPlusDefense = reader.ReadUInt16 ();
					enemy.agilityCounter = reader.ReadInt16 ();
					enemy.agility = reader.ReadInt16 ();
					enemy.enemyNo = reader.ReadByte ();
					// Enemy positions and target positions are single bytes, unlike the UInt16
					// room coordinates in mapdata2.
					enemy.position_x = reader.ReadByte ();
					enemy.position_y = reader.ReadByte ();
					enemy.targetPosition_x = reader.ReadByte ();
					enemy.targetPosition_y = reader.ReadByte ();
					enemy.direction = reader.ReadByte ();
					enemy.level = reader.ReadByte ();
					enemy.moveWaitCounter = reader.ReadByte ();
					enemy.sleepRateCount = reader.ReadByte ();
					enemy.deepSleepRateCount = reader.ReadByte ();
					enemy.dormantRateCount = reader.ReadByte ();
					enemy.bindRateCount = reader.ReadByte ();
					enemy.bind2RateCount = reader.ReadByte ();
					enemy.stunRateCount = reader.ReadByte ();
					enemy.poisonRateCount = reader.ReadByte ();
					enemy.paralysisRateCount = reader.ReadByte ();
					enemy.blindRateCount = reader.ReadByte ();
					enemy.hallucinatoryRateCount = reader.ReadByte ();
					enemy.confuseRateCount = reader.ReadByte ();
					enemy.petrificationRateCount = reader.ReadByte ();
					enemy.weakenedRateCount = reader.ReadByte ();
					enemy.powerUpRateCount = reader.ReadByte ();
					enemy.powerDownRateCount = reader.ReadByte ();
					enemy.berserkRateCount = reader.ReadByte ();
					enemy.protectRateCount = reader.ReadByte ();
					enemy.silenceRateCount = reader.ReadByte ();
					enemy.silence2RateCount = reader.ReadByte ();
					enemy.shellRateCount = reader.ReadByte ();
					enemy.sneakRateCount = reader.ReadByte ();
					enemy.invisibleRateCount = reader.ReadByte ();
					enemy.regenRateCount = reader.ReadByte ();
					enemy.hasteRateCount = reader.ReadByte ();
					enemy.slowRateCount = reader.ReadByte ();
					enemy.invincibleRateCount = reader.ReadByte ();
					enemy.sleepParalysisRateCount = reader.ReadByte ();
					// As in the player record, skillReadyRateCount and sealRateCount are zeroed
					// without a read; the enemy record also carries bind2 and silence2 counts that
					// the player record lacks.
					enemy.skillReadyRateCount = 0;
					enemy.sealRateCount = 0;
					enemy.haveItemNo = reader.ReadByte ();
					enemy.inRoomNo = reader.ReadByte ();
					enemy.turnCounter = reader.ReadByte ();
					enemy.elementType = reader.ReadByte ();
					enemy.actionMode = reader.ReadByte ();
					enemy.moveStopCounter = reader.ReadByte ();
					enemy.isBit1 = reader.ReadByte ();
					enemy.isBit2 = reader.ReadByte ();
					enemy.paramBit = reader.ReadByte ();
					// paramBit is kept raw only; isBit1 gives isActiveTurnBit from 0x01, and
					// isBit2 gives five flags from the masks 0x01 through 0x10.
					work = enemy.isBit1;
					work &= (0x01);
					enemy.isActiveTurnBit = (byte)((work==0x00)?0:1);
					work = enemy.isBit2;
					work &= (0x01);
					enemy.isViewPlayerBit = (byte)((work==0x00)?0:1);
					work = enemy.isBit2;
					work &= (0x02);
					enemy.isAttackedPlayerBit = (byte)((work==0x00)?0:1);
					work = enemy.isBit2;
					work &= (0x04);
					enemy.isMinimapBit = (byte)((work==0x00)?0:1);
					work = enemy.isBit2;
					work &= (0x08);
					enemy.isEscapePlayerBit = (byte)((work==0x00)?0:1);
					work = enemy.isBit2;
					work &= (0x10);
					enemy.isDangerEscapeBit = (byte)((work==0x00)?0:1);
					readBuffer.enemyList.Add( enemy );
				}

				// Item
				if ( reader.ReadString() != "item" )
				{
					DebugPrint( "v15 read中 header not found item" );
					return false;
				}
				// Items are read itemCount times; stackCount here is a UInt16 while the bag record
				// stores it as one byte, so the two record layouts cannot be swapped.
				for( int i=0 ; i<readBuffer.stageHeaderData.itemCount ; ++i )
				{
					LOADSAVE.Item item = new LOADSAVE.Item();
					item.param = reader.ReadString();
					item.excelId = reader.ReadUInt16 ();
					item.stackCount = reader.ReadUInt16 ();
					item.itemNo = reader.ReadByte ();
					item.parentNo = reader.ReadByte ();
					item.durability = reader.ReadByte ();
					item.attackAdjust = reader.ReadByte ();
					item.defenseAdjust = reader.ReadByte ();
					item.attackPercent = reader.ReadByte ();
					item.defensePercent = reader.ReadByte ();
					item.isBit = reader.ReadByte ();
					// The masks 0x01 through 0x20 and 0x80 are unpacked, and 0x40 is skipped; the
					// 0x02 bit becomes isFloorBit here, where the bag record uses it for
					// isEquipmentBit.
					work = item.isBit;
					work &= (0x01);
					item.isGetNotificationBit = (byte)((work==0x00)?0:1);
					work = item.isBit;
					work &= (0x02);
					item.isFloorBit = (byte)((work==0x00)?0:1);
					work = item.isBit;
					work &= (0x04);
					item.isJudgeBit = (byte)((work==0x00)?0:1);
					work = item.isBit;
					work &= (0x08);
					item.isCurseBit = (byte)((work==0x00)?0:1);
					work = item.isBit;
					work &= (0x10);
					item.isCoatingBit = (byte)((work==0x00)?0:1);
					work = item.isBit;
					work &= (0x20);
					item.isPickupedBit = (byte)((work==0x00)?0:1);
					work = item.isBit;
					work &= (0x80);
					item.isShowBit = (byte)((work==0x00)?0:1);
					readBuffer.itemList.Add( item );
				}

				// MapData1
				if ( reader.ReadString() != "mapdata1" )
				{
					DebugPrint( "v15 read中 header not found mapdata1" );
					return false;
				}
				// A second 42 by 68 pass in the same order, y outer and x inner, reads one byte
				// per cell; the cells are not stored in floorData but turned into point lists, so
				// only cells with a set bit produce entries.
				for( int y=0 ; y<68 ; ++y )
				for( int x=0 ; x<42 ; ++x )
				{
					byte buffer = reader.ReadByte();
					if (( buffer & (0x10) ) != 0 ) // 開始位置単体bit
					{
						readBuffer.startPointList.Add( new POINT(x,y) );
					}
					if (( buffer & (0x20) ) != 0 ) // テレポートポイント単体bit
					{
						readBuffer.teleportPointList.Add( new POINT(x,y) );
					}
					// After the two single-bit checks, the low nibble is kept as a goal value from
					// 1 to 15. For example 0x35 adds (x,y) to startPointList and teleportPointList
					// and adds a goal entry with value 5; bits 0x40 and 0x80 are dropped.
					buffer = (byte)( buffer & (0x0f) );
					if ( buffer != (0x00) ) // ゴールマップデータ
					{
						readBuffer.goalPointList.Add( new POINTINT(x,y,buffer) );
					}
				}

				// MapData2
				if( reader.ReadString() != "mapdata2" )
				{
					DebugPrint( "v15 read中 header not found mapdata2" );
					return false;
				}
				// Rooms are numbered from 1, so maxRoomNo 0 reads no rooms and maxRoomNo 3 reads
				// rooms keyed 1, 2 and 3 in that order.
				readBuffer.maxRoomNo = reader.ReadUInt16();
				for ( int roomNo=1 ; roomNo<=readBuffer.maxRoomNo ; ++roomNo )
				{
					MAP.ROOM.DATA data = new MAP.ROOM.DATA();
					data.eventCommand = reader.ReadString();
					// Both room lists start with a UInt16 count and the loops count down, so a
					// count of 0 reads nothing; positions here are UInt16 pairs.
					int count = reader.ReadUInt16();
					for ( ; count>0 ; --count )
					{
						POINT point = new POINT();
						point.x = reader.ReadUInt16();
						point.y = reader.ReadUInt16();
						data.position.Add(point);
					}
					count = reader.ReadUInt16();
					for ( ; count>0 ; --count )
					{
						int key = reader.ReadUInt16();
						int point = reader.ReadUInt16();
						// maskPattern.Add throws on a repeated key, and the outer catch turns that
						// into a failed load.
						data.maskPattern.Add(key,point);
					}
					// roomDict.Add also throws if the room number is already present, which is why
					// readBuffer must come in without rooms.
					readBuffer.roomDict.Add( roomNo, data );
				}

				// MapData3
				if( reader.ReadString() != "mapdata3" )
				{
					DebugPrint( "v15 read中 header not found mapdata3" );
					return false;
				}
				// The enemy type count is one byte counted down to zero. Each type reads its
				// UInt16 excelId and a UInt16 point count, then that many entries of byte x, byte
				// y and Int32 value, into a list presized to the count.
				for ( int enemyNo = reader.ReadByte() ; enemyNo>0 ; --enemyNo )
				{
					int excelId = reader.ReadUInt16();
					int pointCount = reader.ReadUInt16();
					System.Collections.Generic.List<POINTINT> list = new System.Collections.Generic.List<POINTINT>(pointCount);
					for ( ; pointCount>0 ; --pointCount )
					{
						POINTINT point = new POINTINT();
						point.x = reader.ReadByte();
						point.y = reader.ReadByte();
						point.Value = reader.ReadInt32();
						list.Add(point);
					}
					// A repeated excelId in the stream throws here and fails the load.
					readBuffer.enemyTypeDict.Add( excelId ,list );
				}

				// ItemNameCache
				if ( reader.ReadString() != "itemNameCache" )
				{
					DebugPrint( "v15 read中 header not found itemNameCache" );
					return false;
				}
				// Item name cache entries follow a UInt16 count; 0 leaves itemNameCache as it was.
				for ( int count=reader.ReadUInt16() ; count>0; --count )
				{
					LOADSAVE.ItemName itemName = new LOADSAVE.ItemName();
					itemName.itemCode = reader.ReadString();
					itemName.id = reader.ReadUInt16();
					itemName.isJudge = reader.ReadByte();
					readBuffer.itemNameCache.Add(itemName);
				}
				// Reaching here means every marker matched and every section parsed; any bytes
				// after the cache stay unread in the stream.
				return true;
			}
			catch ( Exception ex )
			{
				// The exception text is only logged, and execution falls through to the false
				// return below.
				DebugPrint( "v15 read中 error:" + ex );
			}
			return false;
		}
		#endregion
		#endregion
		#endregion
	}
}
