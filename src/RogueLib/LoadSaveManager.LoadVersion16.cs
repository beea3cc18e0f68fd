/*
 * Reads a save stream in the version-16 layout into the shared readBuffer, one section at a time,
 * in the exact order the bytes were written. Every section after the game header starts with a
 * marker string; if the marker does not match, the method logs through DebugPrint and returns
 * false. Counts read in the stage header set how many delay events, trigger events, bag entries,
 * ex-bag entries, enemies and items are read later, so that header must be parsed before those
 * loops run. Packed flag bytes are stored raw and also split into one-byte 0/1 fields. Values this
 * layout does not carry get fixed defaults, and any exception returns false with readBuffer left
 * partly filled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using Ionic.Zlib;
using RogueLib.LOADSAVE;

namespace RogueLib {
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager> {
        // Read Buffer 読み込みしたものを保持

        private bool LoadBufferVersion16(BinaryReader reader) {
            // Every read goes through this try block. If the stream ends early, BinaryReader
            // throws EndOfStreamException; that exception, and any other, reaches the catch at the
            // end and turns into a false result instead of propagating. Lists in readBuffer are
            // only appended to here, never cleared, so what they hold afterwards also depends on
            // their contents before the call.
            try {
                // The game header has no marker string, so the stream must be positioned at its
                // first byte when this method is called. The fields are read back to back in a
                // fixed order and with fixed widths: byte, Int32, four strings, a single, then
                // three UInt16 values.
                readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
                readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
                readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
                readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
                readBuffer.gameHeaderData.playGuid = reader.ReadString();
                readBuffer.gameHeaderData.exParam = reader.ReadString();
                readBuffer.gameHeaderData.playTime = reader.ReadSingle();
                readBuffer.gameHeaderData.continueCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
                readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
                {
                    // The chained assignment keeps the whole byte in isBit1 and copies it into
                    // temp. Only bit 0 is then tested for isClear. For example, a byte of 0x03
                    // gives temp = 1, so isClear is true, and isBit1 still holds 3.
                    var temp = readBuffer.gameHeaderData.isBit1 = reader.ReadByte();
                    temp &= 1;
                    readBuffer.gameHeaderData.isClear = (temp == 0) ? false : true;
                }

                // BinaryReader.ReadString reads a length-prefixed UTF-8 string, so a misaligned
                // stream normally produces a different string here or throws. Either way the
                // method fails at the first section boundary it reaches instead of quietly loading
                // shifted data.
                if (reader.ReadString() != "stage") {
                    DebugPrint("v16 read中 header not found stage");
                    return false;
                }
                readBuffer.stageHeaderData.exParam = reader.ReadString();
                // This layout does not store floorAvailableItems, so it is set to an empty string
                // rather than being left at whatever value the buffer held before.
                readBuffer.stageHeaderData.floorAvailableItems = string.Empty;
                readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
                readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
                readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
                readBuffer.stageHeaderData.stageId = reader.ReadInt32();
                readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
                readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
                // These six counts are stored as single bytes, so each matching list can hold at
                // most 255 entries in this layout. The loops further down use them as exact
                // iteration counts, which means the sections must contain exactly that many
                // records.
                readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
                readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
                readBuffer.stageHeaderData.playerExBagCount = reader.ReadByte();
                readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
                readBuffer.stageHeaderData.itemCount = reader.ReadByte();

                if (reader.ReadString() != "floor") {
                    DebugPrint("v16 read中 header not found floor");
                    return false;
                }
                // The floor grid is read row by row, y from 0 to 67 in the outer loop and x from 0
                // to 41 in the inner loop, which gives 2856 cells. The array is indexed [x, y],
                // but the stream is ordered by y first, so swapping the loops would scramble every
                // cell.
                for (int y = 0; y < 68; y++) {
                    for (int x = 0; x < 42; x++) {
                        // Each cell record holds, in this order, three strings, four UInt16 map
                        // chip ids, then seventeen bytes. The last two of those bytes, isBit1 and
                        // isBit2, are packed flag bytes that are decoded just below.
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
                        {
                            // The two flag bytes are split into separate 0/1 fields. isBit1 gives
                            // door (128), walk (64), teleport (32), haze (1), fog (2) and mist
                            // (4). isBit2 gives monster house (2), view trap (4), boss house (8),
                            // walkmap (16), viewmap (32), minimap (64) and plus turn (128). For
                            // example, isBit1 = 0xC1 gives door 1, walk 1, teleport 0, haze 1, fog
                            // 0 and mist 0. Bits 8 and 16 of isBit1 and bit 1 of isBit2 are kept
                            // only in the raw bytes.
                            var temp = readBuffer.floorData[x, y].isBit1;
                            temp &= 128;
                            readBuffer.floorData[x, y].isDoorBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit1;
                            temp &= 64;
                            readBuffer.floorData[x, y].isWalkBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit1;
                            temp &= 32;
                            readBuffer.floorData[x, y].isTeleportBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit1;
                            temp &= 1;
                            readBuffer.floorData[x, y].isHazeBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit1;
                            temp &= 2;
                            readBuffer.floorData[x, y].isFogBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit1;
                            temp &= 4;
                            readBuffer.floorData[x, y].isMistBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit2;
                            temp &= 2;
                            readBuffer.floorData[x, y].isMonsterHouseBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit2;
                            temp &= 4;
                            readBuffer.floorData[x, y].isViewTrapBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit2;
                            temp &= 8;
                            readBuffer.floorData[x, y].isBossHouseBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit2;
                            temp &= 16;
                            readBuffer.floorData[x, y].isWalkmapBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit2;
                            temp &= 32;
                            readBuffer.floorData[x, y].isViewmapBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit2;
                            temp &= 64;
                            readBuffer.floorData[x, y].isMinimapBit = (byte)((temp == 0) ? 0 : 1);
                            temp = readBuffer.floorData[x, y].isBit2;
                            temp &= 128;
                            readBuffer.floorData[x, y].isPlusTurnBit = (byte)((temp == 0) ? 0 : 1);
                        }
                    }
                }

                if (reader.ReadString() != "delayEvent") {
                    DebugPrint("v16 read中 header not found delayEvent");
                    return false;
                }
                // The loop runs exactly delayEventCount times, so a count of 0 reads no records
                // but still needs the triggerEvent marker that follows. Each record is a fresh
                // object made of two strings, a single, a bool and a byte position.
                for (int i = 0; i < readBuffer.stageHeaderData.delayEventCount; ++i) {
                    LOADSAVE.DelayEvent data;
                    data = new LOADSAVE.DelayEvent();
                    data.function = reader.ReadString();
                    data.param = reader.ReadString();
                    data.delayTime = reader.ReadSingle();
                    data.deleteFlag = reader.ReadBoolean();
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();
                    readBuffer.delayEventList.Add(data);
                }

                if (reader.ReadString() != "triggerEvent") {
                    DebugPrint("v16 read中 header not found triggerEvent");
                    return false;
                }
                // Each trigger record is three strings followed by four bytes. The isActiveBit
                // byte is stored as read and is not split further here.
                for (int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; ++i) {
                    LOADSAVE.TriggerEvent data;
                    data = new LOADSAVE.TriggerEvent();
                    data.targetId = reader.ReadString();
                    data.command = reader.ReadString();
                    data.goalCommand = reader.ReadString();
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();
                    data.triggerType = reader.ReadByte();
                    data.isActiveBit = reader.ReadByte();
                    readBuffer.triggerEventList.Add(data);
                }

                if (reader.ReadString() != "player") {
                    DebugPrint("v16 read中 header not found player");
                    return false;
                }
                // Reset is called before any player field is read. Fields that this version does
                // not assign below therefore keep whatever Reset leaves in them, not values from
                // an earlier load.
                readBuffer.playerData.Reset();
                readBuffer.playerData.exParam = reader.ReadString();
                readBuffer.playerData.recoveryPoint = reader.ReadSingle();
                readBuffer.playerData.stepRate = reader.ReadSingle();
                readBuffer.playerData.burstRate = reader.ReadSingle();
                readBuffer.playerData.goldRate = reader.ReadSingle();
                // itemRate and exStackItemRate are not in the v16 stream; they are set to 1.0f
                // between goldRate and expRate, and no bytes are consumed for them.
                readBuffer.playerData.itemRate = 1.0f;
                readBuffer.playerData.exStackItemRate = 1.0f;
                readBuffer.playerData.expRate = reader.ReadSingle();
                readBuffer.playerData.experience = reader.ReadUInt32();
                readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
                readBuffer.playerData.gold = reader.ReadUInt32();
                readBuffer.playerData.fang = reader.ReadUInt16();
                readBuffer.playerData.hitPoint = reader.ReadInt32();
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
                // agilityCounter and agility are signed Int16 values, unlike the UInt16 stat
                // fields above, so negative values come back as written.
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
                // skillReadyRateCount and sealRateCount have no bytes in this layout. They are set
                // to 0, and the next byte in the stream belongs to attributeFireRateCount.
                readBuffer.playerData.skillReadyRateCount = 0;
                readBuffer.playerData.sealRateCount = 0;
                readBuffer.playerData.attributeFireRateCount = reader.ReadByte();
                readBuffer.playerData.attributeWaterRateCount = reader.ReadByte();
                readBuffer.playerData.attributeTreeRateCount = reader.ReadByte();
                readBuffer.playerData.attributeLightRateCount = reader.ReadByte();
                readBuffer.playerData.attributeDarkRateCount = reader.ReadByte();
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
                readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
                readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
                // isBraveZoneSoul and isSatietyZeroTurn are not stored in v16 and are forced to
                // false. The next stream value read is the braveChainInTurn bool.
                readBuffer.playerData.isBraveZoneSoul = false;
                readBuffer.playerData.isSatietyZeroTurn = false; // 満腹度0経過残り通算ターン
                readBuffer.playerData.braveChainInTurn = reader.ReadBoolean();
                readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean();

                {
                    // A single byte carries three flags that are spread across fifteen fields. Bit
                    // 0 goes to Bit0, bit 1 to Bit5 and bit 2 to Bit10, and every other
                    // braveSkillsInTurn field is set to 0. For example, temp = 5 gives Bit0 = 1,
                    // Bit5 = 0 and Bit10 = 1.
                    var temp = reader.ReadByte();
                    {
                        var a = temp;
                        a &= 1;
                        readBuffer.playerData.braveSkillsInTurnBit0 = (byte)((a == 0) ? 0 : 1);
                        readBuffer.playerData.braveSkillsInTurnBit1 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit2 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit3 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit4 = 0;
                    }
                    {
                        var a = temp;
                        a &= 2;
                        readBuffer.playerData.braveSkillsInTurnBit5 = (byte)((a == 0) ? 0 : 1);
                        readBuffer.playerData.braveSkillsInTurnBit6 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit7 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit8 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit9 = 0;
                    }
                    {
                        var a = temp;
                        a &= 4;
                        readBuffer.playerData.braveSkillsInTurnBit10 = (byte)((a == 0) ? 0 : 1);
                        readBuffer.playerData.braveSkillsInTurnBit11 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit12 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit13 = 0;
                        readBuffer.playerData.braveSkillsInTurnBit14 = 0;
                    }
                }
                readBuffer.playerData.killCountInTurn = reader.ReadInt32();
                readBuffer.playerData.killChainCount = reader.ReadInt32();
                readBuffer.playerData.overkillCount = reader.ReadInt32();
                readBuffer.playerData.killType = reader.ReadInt32();
                readBuffer.playerData.killTypeParam = reader.ReadInt32();
                readBuffer.playerData.braveChainCount = reader.ReadInt32();
                // isBit1 and isBit2 are stored raw here, and their flags are decoded only after
                // the fang and element arrays have been read.
                readBuffer.playerData.isBit1 = reader.ReadByte();
                readBuffer.playerData.isBit2 = reader.ReadByte();
                readBuffer.playerData.countKilledEnemy = reader.ReadInt32(); // 倒した敵の数
                readBuffer.playerData.countSwingStaff = reader.ReadInt32(); // 短杖を振った回数
                readBuffer.playerData.countShotArrow = reader.ReadInt32(); // 矢を発射した回数
                readBuffer.playerData.countReadScrool = reader.ReadInt32(); // 巻物を読んだ回数
                readBuffer.playerData.countDrinkPotion = reader.ReadInt32(); // 薬を飲んだ回数
                readBuffer.playerData.countUseSkill = reader.ReadInt32(); // 技使用回数
                readBuffer.playerData.countBootedTrap = reader.ReadInt32(); // 罠を作動させた回数
                readBuffer.playerData.countMaxCombo = reader.ReadInt32();
                readBuffer.playerData.countMaxHitPoint = reader.ReadInt32();
                readBuffer.playerData.count9 = reader.ReadInt32();
                // 牙毎の
                for (int i = 0; i < 3; i++) {
                    readBuffer.playerData.fangSkillparam[i] = reader.ReadString(); // 技パラメータ
                    readBuffer.playerData.fangId[i] = reader.ReadInt64(); // 牙No
                    readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();  // 解放ポイント
                    readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();  // 解放済みポイント
                    readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32(); // 技クールダウン カウント
                    readBuffer.playerData.fangBursted[i] = reader.ReadBoolean(); // 解放済みフラグ

                }
                {
                    // An Int32 count comes first, and usedFangIds is replaced with a new array of
                    // that length. A count of 0 gives an empty array. A negative count makes the
                    // array allocation throw OverflowException, which the catch turns into false.
                    var temp = reader.ReadInt32();
                    readBuffer.playerData.usedFangIds = new long[temp];
                    for (int i = 0; i < temp; i++) {
                        readBuffer.playerData.usedFangIds[i] = reader.ReadInt64();
                    }
                }

                // The eight element entries are interleaved: attack[i] is read first, then
                // defense[i], for each i. The target arrays must hold at least eight values.
                for (int i = 0; i < 8; i++) {
                    readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
                    readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
                }
                {
                    // Player flags are decoded as follows: isBit1 bit 0 gives isActiveTurnBit, and
                    // isBit2 bits 1, 2, 4 and 8 give night eye, compulsion turn recovery, used
                    // item and used skill.
                    var temp = readBuffer.playerData.isBit1;
                    temp &= 1;
                    readBuffer.playerData.isActiveTurnBit = (byte)((temp == 0) ? 0 : 1);
                    temp = readBuffer.playerData.isBit2;
                    temp &= 1;
                    readBuffer.playerData.isNightEyeBit = (byte)((temp == 0) ? 0 : 1);
                    temp = readBuffer.playerData.isBit2;
                    temp &= 2;
                    readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)((temp == 0) ? 0 : 1);
                    temp = readBuffer.playerData.isBit2;
                    temp &= 4;
                    readBuffer.playerData.isUsedItemBit = (byte)((temp == 0) ? 0 : 1);
                    temp = readBuffer.playerData.isBit2;
                    temp &= 8;
                    readBuffer.playerData.isUsedSkillBit = (byte)((temp == 0) ? 0 : 1);
                }

                if (reader.ReadString() != "playerBag") {
                    DebugPrint("v16 read中 header not found playerBag");
                    return false;
                }
                // Each bag entry reads a string, an Int64 sortValue, a UInt16 excelId, then ten
                // bytes. Note that stackCount is a byte here, while floor items store it as a
                // UInt16.
                for (int i = 0; i < readBuffer.stageHeaderData.playerBagCount; ++i) {
                    LOADSAVE.PlayerBag item;
                    item = new LOADSAVE.PlayerBag();
                    item.param = reader.ReadString();
                    item.sortValue = reader.ReadInt64();
                    item.excelId = reader.ReadUInt16();
                    item.itemNo = reader.ReadByte();
                    item.parentNo = reader.ReadByte();
                    item.durability = reader.ReadByte();
                    item.attackAdjust = reader.ReadByte();
                    item.defenseAdjust = reader.ReadByte();
                    item.attackPercent = reader.ReadByte();
                    item.defensePercent = reader.ReadByte();
                    item.stackCount = reader.ReadByte();
                    item.fitted = reader.ReadByte();
                    item.isBit = reader.ReadByte();
                    {
                        // The bag flag byte is split as notification (1), equipment (2), judge
                        // (4), curse (8), coating (16) and picked up (32). Bits 64 and 128 stay
                        // only in isBit.
                        var temp = item.isBit;
                        temp &= 1;
                        item.isGetNotificationBit = (byte)((temp == 0) ? 0 : 1);
                        temp = item.isBit;
                        temp &= 2;
                        item.isEquipmentBit = (byte)((temp == 0) ? 0 : 1);
                        temp = item.isBit;
                        temp &= 4;
                        item.isJudgeBit = (byte)((temp == 0) ? 0 : 1);
                        temp = item.isBit;
                        temp &= 8;
                        item.isCurseBit = (byte)((temp == 0) ? 0 : 1);
                        temp = item.isBit;
                        temp &= 16;
                        item.isCoatingBit = (byte)((temp == 0) ? 0 : 1);
                        temp = item.isBit;
                        temp &= 32;
                        item.isPickupedBit = (byte)((temp == 0) ? 0 : 1);
                    }
                    readBuffer.playerBagList.Add(item);
                }

                if (reader.ReadString() != "playerExBag") {
                    DebugPrint("v16 read中 header not found playerExBag");
                    return false;
                }
                for (int i = 0; i < readBuffer.stageHeaderData.playerExBagCount; ++i) {
                    LOADSAVE.PlayerExBag data;
                    data = new LOADSAVE.PlayerExBag();
                    // Each ex-bag record is exactly two Int32 values, an item id and a number,
                    // with no flag byte.
                    data.itemId = reader.ReadInt32();
                    data.itemNum = reader.ReadInt32();
                    readBuffer.playerExBagList.Add(data);
                }

                if (reader.ReadString() != "enemy") {
                    DebugPrint("v16 read中 header not found enemy");
                    return false;
                }
                // Each enemy record is long and fixed-width: two strings, five singles, seven
                // Int32 values, ten UInt16 values, two Int16 values, many single bytes and three
                // flag bytes. A single width mismatch would shift every later enemy and the item
                // marker.
                for (int i = 0; i < readBuffer.stageHeaderData.enemyCount; ++i) {
                    LOADSAVE.Enemy data;
                    data = new LOADSAVE.Enemy();
                    data.exParam = reader.ReadString();
                    data.driverParam = reader.ReadString();
                    data.powerUpValue = reader.ReadSingle();
                    data.param1Float = reader.ReadSingle();
                    data.param2Float = reader.ReadSingle();
                    data.param3Float = reader.ReadSingle();
                    data.param4Float = reader.ReadSingle();
                    data.param1Int = reader.ReadInt32();
                    data.param2Int = reader.ReadInt32();
                    data.param3Int = reader.ReadInt32();
                    data.param4Int = reader.ReadInt32();
                    data.excelId = reader.ReadInt32();
                    data.mimeticExcelId = reader.ReadInt32();
                    // prefabId is not stored in this layout. It is set to 0 between mimeticExcelId
                    // and hitPoint, and no bytes are read for it.
                    data.prefabId = 0;
                    data.hitPoint = reader.ReadInt32();
                    data.maxHitPoint = reader.ReadInt32();
                    data.tacticalPoint = reader.ReadUInt16();
                    data.attack = reader.ReadUInt16();
                    data.defense = reader.ReadUInt16();
                    data.haveExperience = reader.ReadUInt16();
                    data.haveGold = reader.ReadUInt16();
                    data.haveFangNo = reader.ReadUInt16();
                    data.haveFangLevel = reader.ReadUInt16();
                    data.haveFangPlusHp = reader.ReadUInt16();
                    data.haveFangPlusAttack = reader.ReadUInt16();
                    data.haveFangPlusDefense = reader.ReadUInt16();
                    data.agilityCounter = reader.ReadInt16();
                    data.agility = reader.ReadInt16();
                    data.enemyNo = reader.ReadByte();
                    data.position_x = reader.ReadByte();
                    data.position_y = reader.ReadByte();
                    data.targetPosition_x = reader.ReadByte();
                    data.targetPosition_y = reader.ReadByte();
                    data.direction = reader.ReadByte();
                    data.level = reader.ReadByte();
                    data.moveWaitCounter = reader.ReadByte();
                    data.sleepRateCount = reader.ReadByte();
                    data.deepSleepRateCount = reader.ReadByte();
                    data.dormantRateCount = reader.ReadByte();
                    data.bindRateCount = reader.ReadByte();
                    data.bind2RateCount = reader.ReadByte();
                    data.stunRateCount = reader.ReadByte();
                    data.poisonRateCount = reader.ReadByte();
                    data.paralysisRateCount = reader.ReadByte();
                    data.blindRateCount = reader.ReadByte();
                    data.hallucinatoryRateCount = reader.ReadByte();
                    data.confuseRateCount = reader.ReadByte();
                    data.petrificationRateCount = reader.ReadByte();
                    data.weakenedRateCount = reader.ReadByte();
                    data.powerUpRateCount = reader.ReadByte();
                    data.powerDownRateCount = reader.ReadByte();
                    data.berserkRateCount = reader.ReadByte();
                    data.protectRateCount = reader.ReadByte();
                    data.silenceRateCount = reader.ReadByte();
                    data.silence2RateCount = reader.ReadByte();
                    data.shellRateCount = reader.ReadByte();
                    data.sneakRateCount = reader.ReadByte();
                    data.invisibleRateCount = reader.ReadByte();
                    data.regenRateCount = reader.ReadByte();
                    data.hasteRateCount = reader.ReadByte();
                    data.slowRateCount = reader.ReadByte();
                    data.invincibleRateCount = reader.ReadByte();
                    data.sleepParalysisRateCount = reader.ReadByte();
                    // The enemy's skillReadyRateCount and sealRateCount are set to 0 without
                    // reading, so the next byte read is haveItemNo.
                    data.skillReadyRateCount = 0;
                    data.sealRateCount = 0;
                    data.haveItemNo = reader.ReadByte();
                    data.inRoomNo = reader.ReadByte();
                    data.turnCounter = reader.ReadByte();
                    data.elementType = reader.ReadByte();
                    data.actionMode = reader.ReadByte();
                    data.moveStopCounter = reader.ReadByte();
                    data.isBit1 = reader.ReadByte();
                    data.isBit2 = reader.ReadByte();
                    data.paramBit = reader.ReadByte();
                    {
                        // Enemy flags are decoded as follows: isBit1 bit 0 gives isActiveTurnBit,
                        // and isBit2 bits 1, 2, 4, 8 and 16 give view player, attacked player,
                        // minimap, escape player and danger escape. paramBit is kept raw.
                        var temp = data.isBit1;
                        temp &= 1;
                        data.isActiveTurnBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit2;
                        temp &= 1;
                        data.isViewPlayerBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit2;
                        temp &= 2;
                        data.isAttackedPlayerBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit2;
                        temp &= 4;
                        data.isMinimapBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit2;
                        temp &= 8;
                        data.isEscapePlayerBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit2;
                        temp &= 16;
                        data.isDangerEscapeBit = (byte)((temp == 0) ? 0 : 1);
                    }
                    readBuffer.enemyList.Add(data);
                }

                if (reader.ReadString() != "item") {
                    DebugPrint("v16 read中 header not found item");
                    return false;
                }
                // Floor items are read the same way as bag entries but with no sortValue or fitted
                // field, and stackCount is read as a UInt16.
                for (int i = 0; i < readBuffer.stageHeaderData.itemCount; ++i) {
                    LOADSAVE.Item data;
                    data = new LOADSAVE.Item();
                    data.param = reader.ReadString();
                    data.excelId = reader.ReadUInt16();
                    data.stackCount = reader.ReadUInt16();
                    data.itemNo = reader.ReadByte();
                    data.parentNo = reader.ReadByte();
                    data.durability = reader.ReadByte();
                    data.attackAdjust = reader.ReadByte();
                    data.defenseAdjust = reader.ReadByte();
                    data.attackPercent = reader.ReadByte();
                    data.defensePercent = reader.ReadByte();
                    data.isBit = reader.ReadByte();
                    {
                        // The item flag byte uses the same bit positions as the bag, except that
                        // bit 2 means isFloorBit here and bit 128 gives isShowBit. Bit 64 is not
                        // decoded.
                        var temp = data.isBit;
                        temp &= 1;
                        data.isGetNotificationBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit;
                        temp &= 2;
                        data.isFloorBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit;
                        temp &= 4;
                        data.isJudgeBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit;
                        temp &= 8;
                        data.isCurseBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit;
                        temp &= 16;
                        data.isCoatingBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit;
                        temp &= 32;
                        data.isPickupedBit = (byte)((temp == 0) ? 0 : 1);
                        temp = data.isBit;
                        temp &= 128;
                        data.isShowBit = (byte)((temp == 0) ? 0 : 1);
                    }
                    readBuffer.itemList.Add(data);
                }

                if (reader.ReadString() != "mapdata1") {
                    DebugPrint("v16 read中 header not found mapdata1");
                    return false;
                }
                // Each cell gets one byte, in the same y-major 68 by 42 order as the floor grid.
                // Bit 16 adds a start point, bit 32 adds a teleport point, and the low four bits,
                // if not zero, add a goal point carrying that value from 1 to 15. For example,
                // 0x23 adds a teleport point and a goal with value 3; bits 64 and 128 are ignored.
                for (int y = 0; y < 68; ++y) {
                    for (int x = 0; x < 42; ++x) {
                        var temp = reader.ReadByte();
                        if ((temp & 16) != 0) {
                            readBuffer.startPointList.Add(new POINT(x, y));
                        }
                        if ((temp & 32) != 0) {
                            readBuffer.teleportPointList.Add(new POINT(x, y));
                        }
                        temp &= 0x0F;
                        if (temp != 0) {
                            readBuffer.goalPointList.Add(new POINTINT(x, y, temp));
                        }
                    }
                }

                if (reader.ReadString() != "mapdata2") {
                    DebugPrint("v16 read中 header not found mapdata2");
                    return false;
                }
                // Rooms are keyed from 1 up to maxRoomNo inclusive, so a value of 0 reads no
                // rooms. Each room has an event string, a UInt16 count of positions followed by
                // that many UInt16 x/y pairs, then a UInt16 count of mask pattern pairs.
                readBuffer.maxRoomNo = reader.ReadUInt16();
                for (int i = 1; i <= readBuffer.maxRoomNo; ++i) {
                    MAP.ROOM.DATA roomData = new MAP.ROOM.DATA();

                    roomData.eventCommand = reader.ReadString();
                    int loop = reader.ReadUInt16();
                    for (; loop > 0; --loop) {
                        POINT pt = new POINT();
                        // Room coordinates are UInt16 here, even though cell and actor positions
                        // elsewhere in the stream are single bytes.
                        pt.x = reader.ReadUInt16();
                        pt.y = reader.ReadUInt16();
                        roomData.position.Add(pt);
                    }
                    loop = reader.ReadUInt16();
                    for (; loop > 0; --loop) {
                        int j = reader.ReadUInt16();
                        int t = reader.ReadUInt16();
                        roomData.maskPattern.Add(j, t);
                    }
                    readBuffer.roomDict.Add(i, roomData);
                }

                if (reader.ReadString() != "mapdata3") {
                    DebugPrint("v16 read中 header not found mapdata3");
                    return false;
                }
                // A byte count of enemy types comes first. Each type then gives a UInt16 id, a
                // UInt16 point count, and that many records of byte x, byte y and an Int32 value.
                // The list is created with capacity z, so it does not grow while it is filled.
                for (int loop2 = reader.ReadByte(); loop2 > 0; --loop2) {
                    int enemyTypeId = reader.ReadUInt16();
                    int z = reader.ReadUInt16();
                    List<POINTINT> list = new List<POINTINT>(z);
                    for (; z > 0; --z) {
                        POINTINT pt = new POINTINT();
                        pt.x = reader.ReadByte();
                        pt.y = reader.ReadByte();
                        pt.Value = reader.ReadInt32();
                        list.Add(pt);
                    }
                    // enemyTypeDict.Add is called with the id read from the stream, so the stream
                    // and the buffer's prior contents decide whether that key is new.
                    readBuffer.enemyTypeDict.Add(enemyTypeId, list);
                }

                if (reader.ReadString() != "itemNameCache") {
                    DebugPrint("v16 read中 header not found itemNameCache");
                    return false;
                }
                // The item name cache count is a UInt16. Each entry is a string code, a UInt16 id
                // and a judge byte, and entries are appended in stream order.
                for (int loop3 = reader.ReadUInt16(); loop3 > 0; --loop3) {
                    LOADSAVE.ItemName data;
                    data = new LOADSAVE.ItemName();
                    data.itemCode = reader.ReadString();
                    data.id = reader.ReadUInt16();
                    data.isJudge = reader.ReadByte();
                    readBuffer.itemNameCache.Add(data);
                }
            } catch (Exception e) {
                DebugPrint("v16 read中 error:" + e);
                return false;
            }

            // true is returned only after all sections have been parsed in order. Any bytes left
            // after itemNameCache are not read or checked.
            return true;
        }
    }
}
