/*
 * Rebuilds the version-19 save stream into readBuffer by reading every field in a fixed order. The
 * game header comes first. Each later section starts with a marker string ("stage", "floor",
 * "delayEvent", and so on) that must match before its data is read. The stage header supplies the
 * record counts for the delay-event, trigger, bag, extra-bag, enemy and item sections, so it must
 * be parsed before those loops run. Packed flag bytes are split into separate 0/1 fields as soon
 * as their raw byte is read. The method returns true only after the itemNameCache section is read;
 * a mismatched marker or any exception returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;
using RogueLib.Utils;
using RogueLib;
using RogueLib.LOADSAVE;

namespace RogueLib
{
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {

        //v19 read
        private bool LoadBufferVersion19(BinaryReader reader)
        {
            // All reads sit inside one try block, so a truncated stream, a bad length or a null
            // collection in readBuffer is turned into a logged false return instead of reaching
            // the caller.
            try
            {
                // Scratch value shared by every flag unpack in the method. Each unpack assigns it
                // fresh before masking, so nothing carries over from one field or record to the
                // next.
                int bit;

                //gameHeaderData
                {
                    //強制起動時は0、起動時は1
                    readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
                    //案内所に到着した時のゲームシード値
                    readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
                    //ステージで入手することができるキバ
                    readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
                    //続きからプレイした時の曲
                    readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
                    //プレイごとのGUID
                    readBuffer.gameHeaderData.playGuid = reader.ReadString();
                    //追加値
                    readBuffer.gameHeaderData.exParam = reader.ReadString();
                    //プレイ時間
                    readBuffer.gameHeaderData.playTime = reader.ReadSingle();
                    //続きからプレイを行った回数
                    readBuffer.gameHeaderData.continueCount = reader.ReadUInt16();
                    //次に入るステージ番号
                    readBuffer.gameHeaderData.stageStepCount = reader.ReadUInt16();
                    //次に降りるフロア
                    readBuffer.gameHeaderData.floorStepCount = reader.ReadUInt16();
                    //b0:ゲームクリア
                    readBuffer.gameHeaderData.isBit1 = reader.ReadByte();

                    // Only bit 0 of isBit1 is turned into isClear. For example, isBit1 = 0x03
                    // gives 0x03 & 1 = 1, so isClear becomes true; 0x02 gives 0 and false.
                    bit = readBuffer.gameHeaderData.isBit1; bit &= 1; readBuffer.gameHeaderData.isClear = bit != 0 ? true : false;
                }

                {
                    // BinaryReader.ReadString reads a length-prefixed string, so this marker only
                    // matches if the game header consumed exactly as many bytes as were written.
                    // If one field type were off, the bytes would shift and the check would fail
                    // here instead of loading shifted values.
                    if (reader.ReadString() != "stage")
                    {
                        // The message names the marker that was expected, so the log shows which
                        // section lost alignment.
                        DebugPrint("v19 read中 header not found stage");
                        // Returning here leaves the game header already written into readBuffer;
                        // this method does not undo the fields it has filled.
                        return false;
                    }
                }

                //stageHeaderData
                {
                    //追加値
                    readBuffer.stageHeaderData.exParam = reader.ReadString();
                    //入手可能なアイテム上限フラグ
                    readBuffer.stageHeaderData.floorAvailableItems = reader.ReadString();
                    //ステージシード
                    readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
                    //ダンジョンの乱数系列管理
                    readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
                    //ダンジョン番号
                    readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
                    //ステージ番号
                    readBuffer.stageHeaderData.stageId = reader.ReadInt32();
                    //次に来るステージ番号
                    readBuffer.stageHeaderData.nextStageId = reader.ReadInt32();
                    //出口が見つかったらtrue
                    readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
                    //遅延イベント数
                    readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
                    //トリガー数
                    readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
                    //持ち物数
                    readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
                    //アイテム数
                    readBuffer.stageHeaderData.playerExBagCount = reader.ReadByte();
                    //敵数
                    readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
                    //アイテム数
                    readBuffer.stageHeaderData.itemCount = reader.ReadByte();
                }

                {
                    // This check proves that the stage header, including the six count bytes the
                    // later loops depend on, used up exactly its written length.
                    if (reader.ReadString() != "floor")
                    {
                        // As with the other markers, the text identifies the section that failed,
                        // so a log line points at the section boundary where the read went wrong.
                        DebugPrint("v19 read中 header not found floor");
                        // At this point both the game and stage headers are already in readBuffer,
                        // and the method stops before touching floorData.
                        return false;
                    }
                }

                //floorData
                {
                    //floorData
                    for (int y = 0; y < 68; y++)
                    {
                        // The grid is read y-outer, x-inner (68 rows of 42 cells), while floorData
                        // is indexed [x, y], so the array must allow at least [42, 68]. Each cell
                        // holds three strings, four UInt16 values (8 bytes) and sixteen single
                        // bytes (16 bytes). With empty strings (1 length byte each), a cell is 27
                        // bytes, so the section is at least 27 × 2856 = 77,112 bytes.
                        for (int x = 0; x < 42; x++)
                        {
                            //イベント
                            readBuffer.floorData[x, y].eventCommand = reader.ReadString();
                            //ゴールイベント
                            readBuffer.floorData[x, y].goalCommand = reader.ReadString();
                            //ダメージイベント
                            readBuffer.floorData[x, y].damageCommand = reader.ReadString();
                            //ベースﾏｯﾌﾟﾁｯﾌﾟID
                            readBuffer.floorData[x, y].baseMapChipId = reader.ReadUInt16();
                            //背面ﾏｯﾌﾟﾁｯﾌﾟID
                            readBuffer.floorData[x, y].backMapChipId = reader.ReadUInt16();
                            //背面前面ﾏｯﾌﾟﾁｯﾌﾟID
                            readBuffer.floorData[x, y].backFrontMapChipId = reader.ReadUInt16();
                            //前面ﾏｯﾌﾟﾁｯﾌﾟID
                            readBuffer.floorData[x, y].frontMapChipId = reader.ReadUInt16();
                            //部屋番号
                            readBuffer.floorData[x, y].roomNo = reader.ReadByte();
                            //敵番号
                            readBuffer.floorData[x, y].enemyNo = reader.ReadByte();
                            //ｱｲﾃﾑ番号
                            readBuffer.floorData[x, y].itemNo = reader.ReadByte();
                            //罠ベースエクセルNO
                            readBuffer.floorData[x, y].trapExcelId = reader.ReadByte();
                            //ﾌﾛｱ情報ﾋﾞｯﾄ
                            readBuffer.floorData[x, y].floorBit = reader.ReadByte();
                            //属性有利ｷｬﾗﾋﾞｯﾄ
                            readBuffer.floorData[x, y].elementPositiveBit = reader.ReadByte();
                            //属性不利ｷｬﾗﾋﾞｯﾄ
                            readBuffer.floorData[x, y].elementNegativeBit = reader.ReadByte();
                            //歩く移動可能ﾋﾞｯﾄ
                            readBuffer.floorData[x, y].walkMoveBit = reader.ReadByte();
                            //飛ぶ移動可能ﾋﾞｯﾄ
                            readBuffer.floorData[x, y].flyMoveBit = reader.ReadByte();
                            //直接攻撃可能ﾋﾞｯﾄ
                            readBuffer.floorData[x, y].directAttackBit = reader.ReadByte();
                            //遠距離攻撃可能ﾋﾞｯﾄ
                            readBuffer.floorData[x, y].rangeAttackBit = reader.ReadByte();
                            //敵の向きﾋﾞｯﾄ
                            readBuffer.floorData[x, y].enemyDirection = reader.ReadByte();
                            //遮蔽物ﾋﾞｯﾄ(ﾌﾟﾚｲﾔｰの視界遮断)
                            readBuffer.floorData[x, y].isObstacles = reader.ReadByte();
                            //斜めの守りﾋﾞｯﾄ
                            readBuffer.floorData[x, y].isSlantProtection = reader.ReadByte();
                            //b7:扉のﾁｪｯｸ、b6:床のﾁｪｯｸ、b5:ﾜｰﾌ床のﾁｪｯｸ、b0:ﾍｲｽﾞﾁｪｯｸ、　b1:ﾌｫｸﾞﾁｪｯｸ、　b2:ﾐｽﾄﾁｪｯｸ
                            readBuffer.floorData[x, y].isBit1 = reader.ReadByte();
                            //b1:ﾓﾝｽﾀｰﾊｳｽﾁｪｯｸ b2:偽物ﾁｪｯｸ b3:ﾎﾞｽﾊｳｽﾁｪｯｸ b4:土台描画ﾁｪｯｸ b5:魔法陣描画ﾁｪｯｸ b6:ﾏｯﾌﾟﾁｪｯｸ b7:ｼｰﾝｴﾌｪｸﾄﾁｪｯｸ
                            readBuffer.floorData[x, y].isBit2 = reader.ReadByte();

                            // isBit1 is split into six flags: 0x80 door, 0x40 walk, 0x20 teleport,
                            // 0x01 haze, 0x02 fog and 0x04 mist. The raw byte stays in isBit1.
                            // Example: 0xA1 gives door 1, walk 0, teleport 1, haze 1, fog 0, mist
                            // 0.
                            bit = readBuffer.floorData[x, y].isBit1;
                            // Each flag is stored as a byte 0 or 1, not as the masked value, so
                            // 0x80 becomes 1 rather than 128.
                            bit &= 0x80; readBuffer.floorData[x, y].isDoorBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit1;
                            bit &= 0x40; readBuffer.floorData[x, y].isWalkBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit1;
                            bit &= 0x20; readBuffer.floorData[x, y].isTeleportBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit1;
                            bit &= 0x01; readBuffer.floorData[x, y].isHazeBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit1;
                            bit &= 0x02; readBuffer.floorData[x, y].isFogBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit1;
                            bit &= 0x04; readBuffer.floorData[x, y].isMistBit = (byte)(bit != 0 ? 1 : 0);

                            // isBit2 is unpacked from mask 0x02 up to 0x80; bit 0 of this byte is
                            // not copied to any separate field. Example: 0x82 gives
                            // isMonsterHouseBit 1 and isPlusTurnBit 1, and every other unpacked
                            // flag 0.
                            bit = readBuffer.floorData[x, y].isBit2;
                            bit &= 0x02; readBuffer.floorData[x, y].isMonsterHouseBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit2;
                            bit &= 0x04; readBuffer.floorData[x, y].isViewTrapBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit2;
                            bit &= 0x08; readBuffer.floorData[x, y].isBossHouseBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit2;
                            bit &= 0x10; readBuffer.floorData[x, y].isWalkmapBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit2;
                            bit &= 0x20; readBuffer.floorData[x, y].isViewmapBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit2;
                            bit &= 0x40; readBuffer.floorData[x, y].isMinimapBit = (byte)(bit != 0 ? 1 : 0);
                            bit = readBuffer.floorData[x, y].isBit2;
                            // The top bit 0x80 maps to isPlusTurnBit. Because bit is an int
                            // holding a byte value, the mask cannot pick up sign bits.
                            bit &= 0x80; readBuffer.floorData[x, y].isPlusTurnBit = (byte)(bit != 0 ? 1 : 0);
                        }
                    }
                }

                {
                    // This marker is required even when delayEventCount is zero. An empty section
                    // still holds its marker string and nothing else.
                    if (reader.ReadString() != "delayEvent")
                    {
                        DebugPrint("v19 read中 header not found delayEvent");
                        return false;
                    }
                }

                //delayEvent
                {
                    // The loop bound comes from stageHeaderData.delayEventCount, which was read as
                    // a single byte, so between 0 and 255 events are read. Each event is two
                    // strings, a float, a bool and two position bytes.
                    for (int i = 0; i < readBuffer.stageHeaderData.delayEventCount; i++)
                    {
                        // A new record is created for each entry, so list entries do not share one
                        // instance across iterations.
                        RogueLib.LOADSAVE.DelayEvent de = new RogueLib.LOADSAVE.DelayEvent();

                        //実行する関数
                        de.function = reader.ReadString();
                        //実行する関数のパラメータ
                        de.param = reader.ReadString();
                        //実行するまでの時間
                        de.delayTime = reader.ReadSingle();
                        //実行後に遅延イベントを削除する場合はtrue
                        de.deleteFlag = reader.ReadBoolean();
                        //EffectManager用
                        de.position_x = reader.ReadByte();
                        //EffectManager用
                        de.position_y = reader.ReadByte();

                        // Entries are appended to delayEventList. The list must already exist; a
                        // null list throws, and the catch turns that into false.
                        readBuffer.delayEventList.Add(de);
                    }
                }

                {
                    // The trigger section is only reached once every counted delay event has been
                    // read, so a wrong delay count shows up as a failed match here.
                    if (reader.ReadString() != "triggerEvent")
                    {
                        DebugPrint("v19 read中 header not found triggerEvent");
                        return false;
                    }
                }

                //triggerEvent
                {
                    // triggerEventCount is also a byte from the stage header, so at most 255
                    // triggers are read.
                    for (int i = 0; i < readBuffer.stageHeaderData.triggerEventCount; i++)
                    {
                        // Each trigger is three strings followed by four bytes: x, y, triggerType
                        // and isActiveBit.
                        RogueLib.LOADSAVE.TriggerEvent te = new RogueLib.LOADSAVE.TriggerEvent();

                        //ターゲットのID文字列
                        te.targetId = reader.ReadString();
                        //トリガーコマンド
                        te.command = reader.ReadString();
                        //トリガー起動コマンド
                        te.goalCommand = reader.ReadString();
                        //ｲﾍﾞﾝﾄが適用されるx座標
                        te.position_x = reader.ReadByte();
                        //ｲﾍﾞﾝﾄが適用されるy座標
                        te.position_y = reader.ReadByte();
                        //0:ﾌﾛｱ物、1:敵物、2:ﾌﾟﾚｲﾔｰ物
                        te.triggerType = reader.ReadByte();
                        //発動するとtrue
                        te.isActiveBit = reader.ReadByte();

                        // Appended in stream order; no deduplication by targetId or position is
                        // done here.
                        readBuffer.triggerEventList.Add(te);
                    }
                }

                {
                    // The player section holds several variable-length parts (strings, the
                    // usedFangIds array, the armament list), so this marker only confirms the
                    // boundary before it.
                    if (reader.ReadString() != "player")
                    {
                        DebugPrint("v19 read中 header not found player");
                        return false;
                    }
                }

                //playerData
                {
                    // Reset runs before any player field is read, so each assignment below
                    // overrides it. Any player field this loader does not assign keeps whatever
                    // state Reset leaves.
                    readBuffer.playerData.Reset();


                    //追加値
                    readBuffer.playerData.exParam = reader.ReadString();

                    //回復ﾎﾟｲﾝﾄ立ち止まり時
                    readBuffer.playerData.recoveryPoint = reader.ReadSingle();
                    //ステップBP
                    readBuffer.playerData.stepRate = reader.ReadSingle();
                    //ﾌﾞﾗｽﾄBP
                    readBuffer.playerData.burstRate = reader.ReadSingle();
                    //ﾄﾞﾛｯﾌﾟｺﾞｰﾙﾄﾞBP
                    readBuffer.playerData.goldRate = reader.ReadSingle();
                    //獲得経験値BP
                    readBuffer.playerData.expRate = reader.ReadSingle();
                    //射撃使用時に射撃の威力に掛け算する値
                    readBuffer.playerData.itemRate = reader.ReadSingle();
                    //使用時に武器／盾の攻撃守備に掛け算する値
                    readBuffer.playerData.armRate = reader.ReadSingle();
                    //一部のアイテムに掛け算する値
                    readBuffer.playerData.exStackItemRate = reader.ReadSingle();
                    //獲得経験値
                    readBuffer.playerData.experience = reader.ReadUInt32();
                    //訪れたことのある部屋番号ビット列
                    readBuffer.playerData.visitRoomBit = reader.ReadUInt32();
                    //得たゴールド
                    readBuffer.playerData.gold = reader.ReadUInt32();
                    //持っているキバ
                    readBuffer.playerData.fang = reader.ReadUInt16();
                    //現在のHP
                    readBuffer.playerData.hitPoint = reader.ReadInt32();
                    //最大HP
                    readBuffer.playerData.maxHitPoint = reader.ReadInt32();
                    //ルビーの失った数
                    readBuffer.playerData.countSacrifice = reader.ReadInt32();
                    //現在のTP
                    readBuffer.playerData.tacticalPoint = reader.ReadUInt16();
                    //攻撃力
                    readBuffer.playerData.attack = reader.ReadUInt16();
                    //守備力
                    readBuffer.playerData.defense = reader.ReadUInt16();
                    //最大HP上昇分
                    readBuffer.playerData.maxHP_adjust = reader.ReadUInt16();
                    //最大HP上昇分
                    readBuffer.playerData.maxHP2_adjust = reader.ReadUInt16();
                    //攻撃力加算値
                    readBuffer.playerData.attack_adjust = reader.ReadUInt16();
                    //ｱｲﾃﾑ分の攻撃加算値
                    readBuffer.playerData.attackItem_adjust = reader.ReadUInt16();
                    //守備力加算値
                    readBuffer.playerData.defense_adjust = reader.ReadUInt16();
                    //ｱｲﾃﾑ分の守備力加算値
                    readBuffer.playerData.defenseItem_adjust = reader.ReadUInt16();
                    //会心率
                    readBuffer.playerData.critical_adjust = reader.ReadUInt16();
                    //回避率
                    readBuffer.playerData.miss_adjust = reader.ReadUInt16();
                    //奇襲率
                    readBuffer.playerData.sneak_adjust = reader.ReadUInt16();
                    //腹・回復乗率
                    readBuffer.playerData.cure_rate_adjust = reader.ReadUInt16();
                    //ﾄﾞﾛｯﾌﾟｺﾞｰﾙﾄﾞ上昇値
                    readBuffer.playerData.getgold_adjust = reader.ReadUInt16();
                    //最大ブーストゲージ
                    readBuffer.playerData.maxCost = reader.ReadUInt16();
                    //ブーストゲージの消費量
                    readBuffer.playerData.cost = reader.ReadUInt16();
                    //キバをもっている立ち絵。0未満または1の時はデフォルトちゃんキバ、2以上の時はキバのExcelIndex+2。
                    readBuffer.playerData.playerFangCount = reader.ReadUInt16();
                    //満腹度
                    readBuffer.playerData.satiety = reader.ReadUInt16();
                    //満腹度下降値
                    readBuffer.playerData.satiety_adjust = reader.ReadUInt16();
                    //満腹度
                    readBuffer.playerData.maxSatiety = reader.ReadUInt16();
                    //すばやさカウンタ
                    readBuffer.playerData.agilityCounter = reader.ReadInt16();
                    //すばやさ
                    readBuffer.playerData.agility = reader.ReadInt16();
                    //名前
                    readBuffer.playerData.name = reader.ReadString();
                    //一時ステータス配列
                    readBuffer.playerData.getFangs = reader.ReadString();
                    //現在のx軸座標
                    readBuffer.playerData.position_x = reader.ReadByte();
                    //現在のy軸座標
                    readBuffer.playerData.position_y = reader.ReadByte();
                    //現在の向いている方向
                    readBuffer.playerData.direction = reader.ReadByte();
                    //強攻％威力減算値
                    readBuffer.playerData.attackPercent = reader.ReadByte();
                    //防御％威力減算値
                    readBuffer.playerData.defensePercent = reader.ReadByte();
                    //膨張％威力増幅値
                    readBuffer.playerData.strengthPercent = reader.ReadByte();
                    //プレイヤーが今いる部屋番号
                    readBuffer.playerData.inRoomNo = reader.ReadByte();
                    //進んだターン数を加算
                    readBuffer.playerData.turnCounter = reader.ReadByte();
                    //現在のプレイヤーのレベル
                    readBuffer.playerData.level = reader.ReadByte();
                    //持っている弾数
                    readBuffer.playerData.arrow = reader.ReadByte();
                    //Status４０
                    //睡眠の状態変化時間
                    readBuffer.playerData.sleepRateCount = reader.ReadByte();
                    //深い睡眠状態の効果の残りターン数
                    readBuffer.playerData.deepSleepRateCount = reader.ReadByte();
                    //休眠の残りターン数
                    readBuffer.playerData.dormantRateCount = reader.ReadByte();
                    //バインド：移動不可
                    readBuffer.playerData.bindRateCount = reader.ReadByte();
                    //スタン：素早さ－１
                    readBuffer.playerData.stunRateCount = reader.ReadByte();
                    //毒にかかっている状態の効果残り時間
                    readBuffer.playerData.poisonRateCount = reader.ReadByte();
                    //麻痺のカウンスト
                    readBuffer.playerData.paralysisRateCount = reader.ReadByte();
                    //目眩状態変化のカウンスト
                    readBuffer.playerData.blindRateCount = reader.ReadByte();
                    //hallucination
                    readBuffer.playerData.hallucinatoryRateCount = reader.ReadByte();
                    //冠状態の変化カウンスト
                    readBuffer.playerData.confuseRateCount = reader.ReadByte();
                    //石化状態変化のカウンスト
                    readBuffer.playerData.petrificationRateCount = reader.ReadByte();
                    //衰弱状態の変化カウンスト
                    readBuffer.playerData.weakenedRateCount = reader.ReadByte();
                    //上昇の効果カウント
                    readBuffer.playerData.powerUpRateCount = reader.ReadByte();
                    //低下の効果カウント
                    readBuffer.playerData.powerDownRateCount = reader.ReadByte();
                    //狂騰の効果カウント
                    readBuffer.playerData.berserkRateCount = reader.ReadByte();
                    //守護の効果カウント
                    readBuffer.playerData.protectRateCount = reader.ReadByte();
                    //沈黙の状態変化カウンスト
                    readBuffer.playerData.silenceRateCount = reader.ReadByte();
                    //殻状態の変化カウンスト
                    readBuffer.playerData.shellRateCount = reader.ReadByte();
                    //潜の効果カウント
                    readBuffer.playerData.sneakRateCount = reader.ReadByte();
                    //透の効果カウント
                    readBuffer.playerData.invisibleRateCount = reader.ReadByte();
                    //再生の効果カウント
                    readBuffer.playerData.regenRateCount = reader.ReadByte();
                    //加速の効果カウント
                    readBuffer.playerData.hasteRateCount = reader.ReadByte();
                    //減速の効果カウント
                    readBuffer.playerData.slowRateCount = reader.ReadByte();
                    //視探㌢の状態変化カウンスト
                    readBuffer.playerData.mapEyeRateCount = reader.ReadByte();
                    //脅の効果カウント
                    readBuffer.playerData.enemyEyeRateCount = reader.ReadByte();
                    //探の効果カウント
                    readBuffer.playerData.itemEyeRateCount = reader.ReadByte();
                    //罠の効果カウント
                    readBuffer.playerData.trapEyeRateCount = reader.ReadByte();
                    //無敵の効果カウント
                    readBuffer.playerData.invincibleRateCount = reader.ReadByte();
                    //寝の効果カウント
                    readBuffer.playerData.sleepParalysisRateCount = reader.ReadByte();
                    //持前の効果カウント
                    readBuffer.playerData.keepBraveRateCount = reader.ReadByte();
                    //次攻撃無効の効果カウント
                    readBuffer.playerData.damageFloorRateCount = reader.ReadByte();
                    //Zｯｷ値
                    readBuffer.playerData.skillReadyRateCount = reader.ReadByte();
                    //封の効果カウント
                    readBuffer.playerData.sealRateCount = reader.ReadByte();
                    //火の属性カウント
                    readBuffer.playerData.attributeFireRateCount = reader.ReadByte();
                    //水の属性カウント
                    readBuffer.playerData.attributeWaterRateCount = reader.ReadByte();
                    //木の属性カウント
                    readBuffer.playerData.attributeTreeRateCount = reader.ReadByte();
                    //光の属性カウント
                    readBuffer.playerData.attributeLightRateCount = reader.ReadByte();
                    //闇の属性カウント
                    readBuffer.playerData.attributeDarkRateCount = reader.ReadByte();
                    //フロアに変換する値
                    readBuffer.playerData.amplifierDamageFloor = reader.ReadSingle();
                    //火の属性に変換する値
                    readBuffer.playerData.amplifierAttributeFire = reader.ReadSingle();
                    //水の属性に変換する値
                    readBuffer.playerData.amplifierAttributeWater = reader.ReadSingle();
                    //木の属性に変換する値
                    readBuffer.playerData.amplifierAttributeTree = reader.ReadSingle();
                    //光の属性に変換する値
                    readBuffer.playerData.amplifierAttributeLight = reader.ReadSingle();
                    //闇の属性に変換する値
                    readBuffer.playerData.amplifierAttributeDark = reader.ReadSingle();
                    //強さ：物理技使用時に威力が上がる。マックスは10
                    readBuffer.playerData.strength = reader.ReadByte();
                    //強さの最大値
                    readBuffer.playerData.maxStrength = reader.ReadByte();
                    //満腹無し時間加算
                    readBuffer.playerData.additionalHunger = reader.ReadByte();
                    //空腹ｶｳﾝﾀ
                    readBuffer.playerData.hungerCounter = reader.ReadByte();
                    //フラグ1:刹那チャレンジ状態
                    readBuffer.playerData.nextAttackMustHit = reader.ReadBoolean();
                    //フラグ2:乱技チャレンジ状態
                    readBuffer.playerData.nextAttackMustCritical = reader.ReadBoolean();
                    //フラグ3:強化チャレンジ状態
                    readBuffer.playerData.isBraveZoneSoul = reader.ReadBoolean();
                    //フラグ4:節食チャレンジ状態
                    readBuffer.playerData.isSatietyZeroTurn = false;
                    //フラグ5:一定ターンごとにブーストチャレンジ状態
                    readBuffer.playerData.braveChainInTurn = reader.ReadBoolean();

                    //フラグ6:一定ターンごとにキバチャレンジ状態
                    readBuffer.playerData.braveSkillInTurn = reader.ReadBoolean();

                    // Fifteen braveSkillsInTurn flags are packed five per byte across three bytes.
                    // Each byte uses bit 0 and the top four bits (0x10, 0x20, 0x40, 0x80).
                    // Example: 0x51 gives Bit0 = 1, Bit1 = 1, Bit2 = 0, Bit3 = 1, Bit4 = 0.
                    bit = reader.ReadByte();
                    {
                        // num is a fresh copy of the raw byte for each mask. Masking it changes
                        // only this copy, so bit stays intact for the next flag.
                        int num = bit;
                        num &= 1; readBuffer.playerData.braveSkillsInTurnBit0 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x10; readBuffer.playerData.braveSkillsInTurnBit1 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x20; readBuffer.playerData.braveSkillsInTurnBit2 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x40; readBuffer.playerData.braveSkillsInTurnBit3 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x80; readBuffer.playerData.braveSkillsInTurnBit4 = (byte)(num == 0 ? 0 : 1);
                    }

                    // The second byte fills Bit5 to Bit9 with the same five masks, in the same
                    // order as the first byte.
                    bit = reader.ReadByte();
                    {
                        int num = bit;
                        num &= 1; readBuffer.playerData.braveSkillsInTurnBit5 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x10; readBuffer.playerData.braveSkillsInTurnBit6 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x20; readBuffer.playerData.braveSkillsInTurnBit7 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x40; readBuffer.playerData.braveSkillsInTurnBit8 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x80; readBuffer.playerData.braveSkillsInTurnBit9 = (byte)(num == 0 ? 0 : 1);
                    }

                    // The third byte fills Bit10 to Bit14. These three bytes must come right after
                    // braveSkillInTurn and before killCountInTurn, or every later player field is
                    // shifted.
                    bit = reader.ReadByte();
                    {
                        int num = bit;
                        num &= 1; readBuffer.playerData.braveSkillsInTurnBit10 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x10; readBuffer.playerData.braveSkillsInTurnBit11 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x20; readBuffer.playerData.braveSkillsInTurnBit12 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x40; readBuffer.playerData.braveSkillsInTurnBit13 = (byte)(num == 0 ? 0 : 1);
                        num = bit;
                        num &= 0x80; readBuffer.playerData.braveSkillsInTurnBit14 = (byte)(num == 0 ? 0 : 1);
                    }

                    //今ターンでブーストを使った回数
                    readBuffer.playerData.killCountInTurn = reader.ReadInt32();
                    //ブーストゲージが切れるまでのブースト回数
                    readBuffer.playerData.killChainCount = reader.ReadInt32();
                    //オーバーキルの数
                    readBuffer.playerData.overkillCount = reader.ReadInt32();
                    //キルチェイン時のブースト種類
                    readBuffer.playerData.killType = reader.ReadInt32();
                    //killTypeのパラメータ
                    readBuffer.playerData.killTypeParam = reader.ReadInt32();
                    //ステージ中に討伐した敵の数
                    readBuffer.playerData.braveChainCount = reader.ReadInt32();
                    //b0:ターンのチェック
                    readBuffer.playerData.isBit1 = reader.ReadByte();
                    //b0:暗視チェック
                    readBuffer.playerData.isBit2 = reader.ReadByte();
                    //倒した敵の数
                    readBuffer.playerData.countKilledEnemy = reader.ReadInt32();
                    //杖を振った回数
                    readBuffer.playerData.countSwingStaff = reader.ReadInt32();
                    //矢を撃った回数
                    readBuffer.playerData.countShotArrow = reader.ReadInt32();
                    //読んだ巻物の数
                    readBuffer.playerData.countReadScrool = reader.ReadInt32();
                    //接種したポーションの数
                    readBuffer.playerData.countDrinkPotion = reader.ReadInt32();
                    //使用した特技の数
                    readBuffer.playerData.countUseSkill = reader.ReadInt32();
                    //起動させた罠の数
                    readBuffer.playerData.countBootedTrap = reader.ReadInt32();
                    //連続ブーストの最高回数
                    readBuffer.playerData.countMaxCombo = reader.ReadInt32();
                    //最大HP最高記録
                    readBuffer.playerData.countMaxHitPoint = reader.ReadInt32();
                    //9
                    readBuffer.playerData.count9 = reader.ReadInt32();
                    //所持キバ情報
                    for (int i = 0; i < 3; i++)
                    {
                        //キバのパラメータ
                        readBuffer.playerData.fangSkillparam[i] = reader.ReadString();
                        //所持キバのExcelId
                        readBuffer.playerData.fangId[i] = reader.ReadInt64();
                        //バーストコスト
                        readBuffer.playerData.fangBurstCost[i] = reader.ReadInt32();
                        //バーストポイント
                        readBuffer.playerData.fangBurstPoint[i] = reader.ReadInt32();
                        //スキルクールダウン
                        readBuffer.playerData.fangSkillCooldown[i] = reader.ReadInt32();
                        //バーストフラグ
                        readBuffer.playerData.fangBursted[i] = reader.ReadBoolean();
                    }
                    //キバを拾った時にnewと表示するかのフラグ配列長
                    int usedFangIds_length = reader.ReadInt32();
                    // The array length is read from the stream as Int32 and the array is sized
                    // exactly to it. A length of 0 gives an empty array; a negative length throws,
                    // and the catch returns false.
                    readBuffer.playerData.usedFangIds = new long[usedFangIds_length];
                    //キバを拾った時にnewと表示するかのフラグ配列
                    for (int i = 0; i < usedFangIds_length; i++)
                    {
                        // Each entry is an 8-byte Int64, so this part takes 4 + 8 × length bytes.
                        // Example: 3 ids take 28 bytes.
                        readBuffer.playerData.usedFangIds[i] = reader.ReadInt64();
                    }
                    //装備数
                    readBuffer.playerData.armamentCount = reader.ReadInt32();
                    //装備情報
                    readBuffer.playerData.armament = new List<RogueLib.LOADSAVE.Player.ARMAMENT>();
                    // The loop runs armamentCount times, with the count read just above. A count
                    // of zero or below leaves the freshly created list empty, while armamentCount
                    // keeps the value that was read.
                    for (int i = 0; i < readBuffer.playerData.armamentCount; i++)
                    {
                        // Each armament record is one Int64 id followed by fourteen Int32 values,
                        // which is 8 + 56 = 64 bytes in fixed order.
                        RogueLib.LOADSAVE.Player.ARMAMENT ar = new RogueLib.LOADSAVE.Player.ARMAMENT();
                        ar.Id = reader.ReadInt64();
                        ar.ArmId = reader.ReadInt32();
                        ar.Level = reader.ReadInt32();
                        ar.Hp = reader.ReadInt32();
                        ar.Attack = reader.ReadInt32();
                        ar.Defense = reader.ReadInt32();
                        ar.SlotNum = reader.ReadInt32();
                        // All four slot pairs (Id0/Level0 to Id3/Level3) are read whatever SlotNum
                        // holds, so the record length does not depend on it.
                        ar.Id0 = reader.ReadInt32();
                        ar.Level0 = reader.ReadInt32();
                        ar.Id1 = reader.ReadInt32();
                        ar.Level1 = reader.ReadInt32();
                        ar.Id2 = reader.ReadInt32();
                        ar.Level2 = reader.ReadInt32();
                        ar.Id3 = reader.ReadInt32();
                        ar.Level3 = reader.ReadInt32();
                        // A new record is built per iteration before being added, so each list
                        // element holds its own values.
                        readBuffer.playerData.armament.Add(ar);
                    }
                    // Attack and defense are interleaved per element (attack0, defense0, attack1,
                    // …), eight Int16 pairs or 32 bytes. elementAttack and elementDefense must
                    // already hold at least 8 entries, and the fang arrays used above at least 3.
                    // Otherwise the index throws and the load returns false.
                    for (int i = 0; i < 8; i++)
                    {
                        //属性別攻撃力
                        readBuffer.playerData.elementAttack[i] = reader.ReadInt16();
                        //属性別防御力
                        readBuffer.playerData.elementDefense[i] = reader.ReadInt16();
                    }

                    // The player flag bytes are unpacked only after the whole player section has
                    // been read. Only bit 0 of isBit1 is used.
                    bit = readBuffer.playerData.isBit1;
                    bit &= 0x01; readBuffer.playerData.isActiveTurnBit = (byte)(bit != 0 ? 1 : 0);

                    // isBit2 bits 0 to 3 become four flags. Example: 0x05 gives isNightEyeBit 1,
                    // isCompulsionTurnRecoveryBit 0, isUsedItemBit 1, isUsedSkillBit 0.
                    bit = readBuffer.playerData.isBit2;
                    bit &= 0x01; readBuffer.playerData.isNightEyeBit = (byte)(bit != 0 ? 1 : 0);
                    bit = readBuffer.playerData.isBit2;
                    bit &= 0x02; readBuffer.playerData.isCompulsionTurnRecoveryBit = (byte)(bit != 0 ? 1 : 0);
                    bit = readBuffer.playerData.isBit2;
                    bit &= 0x04; readBuffer.playerData.isUsedItemBit = (byte)(bit != 0 ? 1 : 0);
                    bit = readBuffer.playerData.isBit2;
                    bit &= 0x08; readBuffer.playerData.isUsedSkillBit = (byte)(bit != 0 ? 1 : 0);
                }

                {
                    // The bag marker comes after the last element pair, so a wrong armament count
                    // or fang-array length is caught here.
                    if (reader.ReadString() != "playerBag")
                    {
                        DebugPrint("v19 read中 header not found playerBag");
                        return false;
                    }
                }

                //playerBag
                {
                    // playerBagCount is a byte, so at most 255 bag entries are read. Each entry is
                    // one string, an Int64, a UInt16 and eleven bytes.
                    for (int i = 0; i < readBuffer.stageHeaderData.playerBagCount; i++)
                    {
                        // PlayerBag and the later Item record share a similar layout, but a bag
                        // entry also holds sortValue and fitted. Bag stackCount is a byte, while
                        // item stackCount is a UInt16.
                        RogueLib.LOADSAVE.PlayerBag pb = new RogueLib.LOADSAVE.PlayerBag();

                        //xのparamとyの配列
                        pb.param = reader.ReadString();
                        //並び替えに使う値
                        pb.sortValue = reader.ReadInt64();
                        //ExcelのID
                        pb.excelId = reader.ReadUInt16();
                        //所持品番号
                        pb.itemNo = reader.ReadByte();
                        //親の所持品番号
                        pb.parentNo = reader.ReadByte();
                        //耐久度
                        pb.durability = reader.ReadByte();
                        //加算レベル
                        pb.attackAdjust = reader.ReadByte();
                        //防御レベル
                        pb.defenseAdjust = reader.ReadByte();
                        //威力％値
                        pb.attackPercent = reader.ReadByte();
                        //威力％値2
                        pb.defensePercent = reader.ReadByte();
                        //スタックできる数
                        pb.stackCount = reader.ReadByte();
                        //装備番鑑別
                        pb.fitted = reader.ReadByte();
                        //0:通知ﾌﾗｸﾞ、1:装備ﾌﾗｸﾞ、2:鑑定ﾌﾗｸﾞ、3:呪いﾌﾗｸﾞ、4:ｺｰﾃｨﾝｸﾞﾌﾗｸﾞ、5:拾ったﾌﾗｸﾞ
                        pb.isBit = reader.ReadByte();

                        // isBit bits 0 to 5 become six flags; bits 6 and 7 stay only in the raw
                        // isBit. Example: 0x26 gives equipment 1, judge 1 and pickuped 1, with
                        // notification, curse and coating 0.
                        bit = pb.isBit;
                        bit &= 0x01; pb.isGetNotificationBit = (byte)(bit != 0 ? 1 : 0);
                        bit = pb.isBit;
                        bit &= 0x02; pb.isEquipmentBit = (byte)(bit != 0 ? 1 : 0);
                        bit = pb.isBit;
                        bit &= 0x04; pb.isJudgeBit = (byte)(bit != 0 ? 1 : 0);
                        bit = pb.isBit;
                        bit &= 0x08; pb.isCurseBit = (byte)(bit != 0 ? 1 : 0);
                        bit = pb.isBit;
                        bit &= 0x10; pb.isCoatingBit = (byte)(bit != 0 ? 1 : 0);
                        bit = pb.isBit;
                        bit &= 0x20; pb.isPickupedBit = (byte)(bit != 0 ? 1 : 0);

                        // Each entry is added after its flags are unpacked, so the list holds both
                        // the raw isBit and the split fields.
                        readBuffer.playerBagList.Add(pb);
                    }
                }

                {
                    // Marks the boundary between the bag entries and the fixed-size extra-bag
                    // pairs.
                    if (reader.ReadString() != "playerExBag")
                    {
                        DebugPrint("v19 read中 header not found playerExBag");
                        return false;
                    }
                }

                //playerExBag
                {
                    // Each extra-bag entry is two Int32 values (8 bytes), so n entries take 8 × n
                    // bytes. Example: 10 entries take 80 bytes after the marker.
                    for (int i = 0; i < readBuffer.stageHeaderData.playerExBagCount; i++)
                    {
                        RogueLib.LOADSAVE.PlayerExBag peb = new RogueLib.LOADSAVE.PlayerExBag();

                        //アイテムExcelのインデックス
                        peb.itemId = reader.ReadInt32();
                        //アイテム数
                        peb.itemNum = reader.ReadInt32();

                        // Entries are kept in stream order; items with the same itemId are not
                        // merged here.
                        readBuffer.playerExBagList.Add(peb);
                    }
                }

                {
                    // Because enemy records are long and contain strings, this marker is the last
                    // check before a sizeable variable-length block.
                    if (reader.ReadString() != "enemy")
                    {
                        DebugPrint("v19 read中 header not found enemy");
                        return false;
                    }
                }

                //enemy
                {
                    // enemyCount is a byte from the stage header, so at most 255 enemies are read.
                    // Each record begins with two strings, then fixed-width numbers and bytes.
                    for (int i = 0; i < readBuffer.stageHeaderData.enemyCount; i++)
                    {
                        // Each enemy gets a new record; status counters and flags are read
                        // straight into it in the stream's order.
                        RogueLib.LOADSAVE.Enemy en = new RogueLib.LOADSAVE.Enemy();

                        //xのparamとyの配列
                        en.exParam = reader.ReadString();
                        //ドライバのキャラクターパラメータ
                        en.driverParam = reader.ReadString();
                        //敵ドライバ用プレイヤー上昇量
                        en.powerUpValue = reader.ReadSingle();
                        //ドライバのユーザー定義float型パラメータ１
                        en.param1Float = reader.ReadSingle();
                        //ドライバのユーザー定義float型パラメータ２
                        en.param2Float = reader.ReadSingle();
                        //ドライバのユーザー定義float型パラメータ３
                        en.param3Float = reader.ReadSingle();
                        //ドライバのユーザー定義float型パラメータ４
                        en.param4Float = reader.ReadSingle();
                        //ドライバのユーザー定義int型パラメータ１
                        en.param1Int = reader.ReadInt32();
                        //ドライバのユーザー定義int型パラメータ２
                        en.param2Int = reader.ReadInt32();
                        //ドライバのユーザー定義int型パラメータ３
                        en.param3Int = reader.ReadInt32();
                        //ドライバのユーザー定義int型パラメータ４
                        en.param4Int = reader.ReadInt32();
                        //ExcelのID
                        en.excelId = reader.ReadInt32();
                        //擬態のExcelのID
                        en.mimeticExcelId = reader.ReadInt32();
                        //プレハブID
                        en.prefabId = 0;

                        //現在のHP
                        en.hitPoint = reader.ReadInt32();
                        //最大HP
                        en.maxHitPoint = reader.ReadInt32();
                        //現在のTP
                        en.tacticalPoint = reader.ReadUInt16();
                        //攻撃力
                        en.attack = reader.ReadUInt16();
                        //守備力
                        en.defense = reader.ReadUInt16();
                        //得る経験値
                        en.haveExperience = reader.ReadUInt16();
                        //得るゴールド
                        en.haveGold = reader.ReadUInt16();
                        //得るキバ番号
                        en.haveFangNo = reader.ReadUInt16();
                        //得るキバのレベル
                        en.haveFangLevel = reader.ReadUInt16();
                        //得るキバの最大HP増強値
                        en.haveFangPlusHp = reader.ReadUInt16();
                        //得るキバの攻撃力増強値
                        en.haveFangPlusAttack = reader.ReadUInt16();
                        //得るキバの守備力増強値
                        en.haveFangPlusDefense = reader.ReadUInt16();
                        //すばやさカウンタ
                        en.agilityCounter = reader.ReadInt16();
                        //すばやさ
                        en.agility = reader.ReadInt16();
                        //敵番号
                        en.enemyNo = reader.ReadByte();
                        //今いる場所ｘ
                        en.position_x = reader.ReadByte();
                        //今いる場所ｙ
                        en.position_y = reader.ReadByte();
                        //ﾀｰｹﾞｯﾄの場所ｘ
                        en.targetPosition_x = reader.ReadByte();
                        //ﾀｰｹﾞｯﾄの場所ｙ
                        en.targetPosition_y = reader.ReadByte();
                        //現在の向きが入る
                        en.direction = reader.ReadByte();
                        //現在のレベルが入る
                        en.level = reader.ReadByte();
                        //移動時間
                        en.moveWaitCounter = reader.ReadByte();
                        //sleep 	    睡眠
                        en.sleepRateCount = reader.ReadByte();
                        //deep sleep    深い睡眠
                        en.deepSleepRateCount = reader.ReadByte();
                        //dormant 	    休眠
                        en.dormantRateCount = reader.ReadByte();
                        //bind 1 	    バインド
                        en.bindRateCount = reader.ReadByte();
                        //bind 2	    足止め
                        en.bind2RateCount = reader.ReadByte();
                        //stun 		    スタン
                        en.stunRateCount = reader.ReadByte();
                        //poison 	    毒
                        en.poisonRateCount = reader.ReadByte();
                        //paralysis 	麻痺
                        en.paralysisRateCount = reader.ReadByte();
                        //blind 		目眩
                        en.blindRateCount = reader.ReadByte();
                        //hallucinatory 幻覚
                        en.hallucinatoryRateCount = reader.ReadByte();
                        //confuse 	    混乱
                        en.confuseRateCount = reader.ReadByte();
                        //petrification 石化
                        en.petrificationRateCount = reader.ReadByte();
                        //weakened 	    衰弱
                        en.weakenedRateCount = reader.ReadByte();
                        //powerUp 	    上昇
                        en.powerUpRateCount = reader.ReadByte();
                        //power down    低下
                        en.powerDownRateCount = reader.ReadByte();
                        //berserk 	    狂騰
                        en.berserkRateCount = reader.ReadByte();
                        //protect 	    守護
                        en.protectRateCount = reader.ReadByte();
                        //silence 1     沈黙
                        en.silenceRateCount = reader.ReadByte();
                        //silence 2	    技封じ
                        en.silence2RateCount = reader.ReadByte();
                        //shell 	    殻
                        en.shellRateCount = reader.ReadByte();
                        //sneak 	    潜
                        en.sneakRateCount = reader.ReadByte();
                        //invisible     透
                        en.invisibleRateCount = reader.ReadByte();
                        //regen 	    再生
                        en.regenRateCount = reader.ReadByte();
                        //haste 	    加速
                        en.hasteRateCount = reader.ReadByte();
                        //slow 	        減速
                        en.slowRateCount = reader.ReadByte();
                        //invincible 	無敵
                        en.invincibleRateCount = reader.ReadByte();
                        //Sleep paralysis 眠
                        en.sleepParalysisRateCount = reader.ReadByte();
                        //skill ready   Z技可
                        en.skillReadyRateCount = reader.ReadByte();
                        //seal 	        封
                        en.sealRateCount = reader.ReadByte();
                        //持っているｱｲﾃﾑでﾉﾝｴのときは-1、ﾉｰﾏﾙｱｲﾃﾑならばﾛｰﾘﾝｸﾞｽﾌﾄのPlayerItemListのindexを格納
                        en.haveItemNo = reader.ReadByte();
                        //今いる部屋番号
                        en.inRoomNo = reader.ReadByte();
                        //進んだターン数を加算
                        en.turnCounter = reader.ReadByte();
                        //属性
                        en.elementType = reader.ReadByte();
                        //腹減り処理用ﾌﾗｸﾞ
                        en.actionMode = reader.ReadByte();
                        //matryoshka    連攻、連射クールタイム
                        en.moveStopCounter = reader.ReadByte();
                        //b0:ターンのﾁｪｯｸ
                        en.isBit1 = reader.ReadByte();
                        //b0:見た目 b1:攻撃される b2:ミニマップ b3: 逃生
                        en.isBit2 = reader.ReadByte();
                        //占脱の状態カウンス格納ﾋﾞｯﾄ
                        en.paramBit = reader.ReadByte();

                        // Only bit 0 of the enemy's isBit1 becomes isActiveTurnBit, matching the
                        // player's turn flag layout.
                        bit = en.isBit1;
                        bit &= 0x01; en.isActiveTurnBit = (byte)(bit != 0 ? 1 : 0);

                        // isBit2 bits 0 to 4 become five flags. Example: 0x11 gives
                        // isViewPlayerBit 1 and isDangerEscapeBit 1, with the other three 0.
                        bit = en.isBit2;
                        bit &= 0x01; en.isViewPlayerBit = (byte)(bit != 0 ? 1 : 0);
                        bit = en.isBit2;
                        bit &= 0x02; en.isAttackedPlayerBit = (byte)(bit != 0 ? 1 : 0);
                        bit = en.isBit2;
                        bit &= 0x04; en.isMinimapBit = (byte)(bit != 0 ? 1 : 0);
                        bit = en.isBit2;
                        bit &= 0x08; en.isEscapePlayerBit = (byte)(bit != 0 ? 1 : 0);
                        bit = en.isBit2;
                        bit &= 0x10; en.isDangerEscapeBit = (byte)(bit != 0 ? 1 : 0);

                        // The enemy is appended only after all its bytes and flags are read, so an
                        // exception mid-record leaves that enemy out of the list.
                        readBuffer.enemyList.Add(en);
                    }
                }

                {
                    // Checks that every counted enemy record was consumed before the floor items
                    // begin.
                    if (reader.ReadString() != "item")
                    {
                        DebugPrint("v19 read中 header not found item");
                        return false;
                    }
                }

                //item
                {
                    // itemCount is a byte from the stage header, so at most 255 floor items are
                    // read.
                    for (int i = 0; i < readBuffer.stageHeaderData.itemCount; i++)
                    {
                        // A floor item is one string, two UInt16 values and eight bytes.
                        RogueLib.LOADSAVE.Item it = new RogueLib.LOADSAVE.Item();

                        //xのparamとyの配列
                        it.param = reader.ReadString();
                        //ExcelのID
                        it.excelId = reader.ReadUInt16();
                        //スタック数
                        it.stackCount = reader.ReadUInt16();
                        //ｱｲﾃﾑ番号
                        it.itemNo = reader.ReadByte();
                        //ｱｲﾃﾑ番号
                        it.parentNo = reader.ReadByte();
                        //耐久度
                        it.durability = reader.ReadByte();
                        //加算レベル
                        it.attackAdjust = reader.ReadByte();
                        //防御レベル
                        it.defenseAdjust = reader.ReadByte();
                        //威力％値
                        it.attackPercent = reader.ReadByte();
                        //威力％値2
                        it.defensePercent = reader.ReadByte();
                        //b0:通知ﾌﾗｸﾞ、 b1:ﾌﾛｱﾌﾗｸﾞ、b2:鑑定ﾌﾗｸﾞ、 b3:呪いﾌﾗｸﾞ、 b4:ｺｰﾃｨﾝｸﾞﾌﾗｸﾞ, b5:拾ったﾌﾗｸﾞ,b7:表示フラグ
                        it.isBit = reader.ReadByte();

                        // isBit uses bits 0 to 5 and bit 7; bit 6 has no separate field. Example:
                        // 0x82 gives isFloorBit 1 and isShowBit 1, with all others 0.
                        bit = it.isBit;
                        bit &= 0x01; it.isGetNotificationBit = (byte)(bit != 0 ? 1 : 0);
                        bit = it.isBit;
                        bit &= 0x02; it.isFloorBit = (byte)(bit != 0 ? 1 : 0);
                        bit = it.isBit;
                        bit &= 0x04; it.isJudgeBit = (byte)(bit != 0 ? 1 : 0);
                        bit = it.isBit;
                        bit &= 0x08; it.isCurseBit = (byte)(bit != 0 ? 1 : 0);
                        bit = it.isBit;
                        bit &= 0x10; it.isCoatingBit = (byte)(bit != 0 ? 1 : 0);
                        bit = it.isBit;
                        bit &= 0x20; it.isPickupedBit = (byte)(bit != 0 ? 1 : 0);
                        bit = it.isBit;
                        bit &= 0x80; it.isShowBit = (byte)(bit != 0 ? 1 : 0);

                        // Items are added in stream order, after their flags are unpacked.
                        readBuffer.itemList.Add(it);
                    }
                }

                {
                    // mapdata1 is a fixed-size grid, so a match here means the variable-length
                    // sections before it lined up.
                    if (reader.ReadString() != "mapdata1")
                    {
                        DebugPrint("v19 read中 header not found mapdata1");
                        return false;
                    }
                }

                //mapdata1
                {
                    // Same y-outer, x-inner order as the floor section: one byte per cell, 68 × 42
                    // = 2856 bytes.
                    for (int y = 0; y < 68; y++)
                    {
                        for (int x = 0; x < 42; x++)
                        {
                            // In each cell byte, bit 0x10 marks a start point and bit 0x20 a
                            // teleport point, and the low nibble holds a goal value from 1 to 15.
                            // Example: 0x23 adds a teleport point and a goal with value 3, but no
                            // start point.
                            bit = reader.ReadByte();

                            // A single cell can be added to the start, teleport and goal lists all
                            // at once, since each test is independent.
                            if ((bit & 0x10) != 0) readBuffer.startPointList.Add(new POINT(x, y));
                            if ((bit & 0x20) != 0) readBuffer.teleportPointList.Add(new POINT(x, y));

                            // Masking to the low nibble drops the start and teleport bits (and
                            // bits 6 and 7) before the goal test, so those flags cannot pass for a
                            // goal value.
                            bit &= 0x0f;
                            // A low nibble of zero means no goal, so only cells with a value from
                            // 1 to 15 create a POINTINT holding that value as a byte.
                            if (bit != 0) readBuffer.goalPointList.Add(new POINTINT(x, y, (byte)bit));
                        }
                    }
                }

                {
                    // Marks the start of the room table, whose size depends on maxRoomNo and on
                    // the point and mask counts stored inside each room.
                    if (reader.ReadString() != "mapdata2")
                    {
                        DebugPrint("v19 read中 header not found mapdata2");
                        return false;
                    }
                }

                //mapdata2
                {
                    // The room count is a UInt16, so there can be 0 to 65535 rooms. When it is
                    // zero, no room records follow.
                    readBuffer.maxRoomNo = reader.ReadUInt16();

                    // Rooms are numbered from 1 up to maxRoomNo inclusive, so the loop runs
                    // maxRoomNo times and no room 0 is created.
                    for (int i = 1; i <= readBuffer.maxRoomNo; i++)
                    {
                        // Points and mask entries are added straight into room.position and
                        // room.maskPattern, so both must exist once the room is constructed.
                        RogueLib.MAP.ROOM.DATA room = new RogueLib.MAP.ROOM.DATA();

                        //roomEvent
                        room.eventCommand = reader.ReadString();

                        //position
                        int num = reader.ReadUInt16();
                        // The point count is a UInt16 and is counted down to zero. Each point
                        // takes 4 bytes, because the coordinates are UInt16 here rather than the
                        // single bytes used for floor and enemy positions.
                        for (; num > 0; num--)
                        {
                            // A fresh POINT is made for each pair before x and y are filled from
                            // two UInt16 reads.
                            POINT p = new POINT();
                            p.x = reader.ReadUInt16();
                            p.y = reader.ReadUInt16();
                            room.position.Add(p);
                        }

                        //maskPattern
                        num = reader.ReadUInt16();
                        // num is reused for the mask count. Each mask entry is a UInt16 key
                        // followed by a UInt16 value, 4 bytes in total.
                        for (; num > 0; num--)
                        {
                            int key = reader.ReadUInt16();
                            int value = reader.ReadUInt16();
                            // Key/value pairs go in the order they are read; the code does not
                            // check whether a key is already present.
                            room.maskPattern.Add(key, value);
                        }

                        // The 1-based loop index is the key, so each room is stored under the same
                        // number the loop counted it with.
                        readBuffer.roomDict.Add(i, room);
                    }
                }

                {
                    // Separates the room table from the enemy-type groups.
                    if (reader.ReadString() != "mapdata3")
                    {
                        DebugPrint("v19 read中 header not found mapdata3");
                        return false;
                    }
                }

                //mapdata3
                {
                    // The group count is a single byte, so at most 255 groups. Each group is a
                    // UInt16 key, a UInt16 entry count, then 6 bytes per entry (x byte, y byte,
                    // Int32 value). Example: a group with 2 entries takes 2 + 2 + 12 = 16 bytes.
                    int listCount = reader.ReadByte();
                    for (int i = 0; i < listCount; i++)
                    {
                        int key = reader.ReadUInt16();
                        int num = reader.ReadUInt16();
                        // The list capacity is set from num before the loop counts num down to
                        // zero, so the count is used for the capacity first.
                        List<POINTINT> va = new List<POINTINT>(num);
                        for (; num > 0; num--)
                        {

                            // A fresh POINTINT is created for each entry, and its Value is read as
                            // a full Int32, wider than the byte goal value used in mapdata1.
                            POINTINT p = new POINTINT();
                            p.x = reader.ReadByte();
                            p.y = reader.ReadByte();
                            p.Value = reader.ReadInt32();
                            va.Add(p);
                        }
                        // Each group's point list is stored under its key; the list was filled
                        // completely before being added.
                        readBuffer.enemyTypeDict.Add(key, va);
                    }

                }

                {
                    // Last marker; the item name cache follows.
                    if (reader.ReadString() != "itemNameCache")
                    {
                        DebugPrint("v19 read中 header not found itemNameCache");
                        return false;
                    }
                }

                //itemNameCache
                {
                    // The cache size is a UInt16 read from the stream itself rather than from the
                    // stage header, so it can exceed 255.
                    int num = reader.ReadUInt16();
                    for (int i = 0; i < num; i++)
                    {
                        // Each name entry is one string, a UInt16 id and a one-byte isJudge value.
                        RogueLib.LOADSAVE.ItemName name = new RogueLib.LOADSAVE.ItemName();
                        name.itemCode = reader.ReadString();
                        name.id = reader.ReadUInt16();
                        name.isJudge = reader.ReadByte();
                        readBuffer.itemNameCache.Add(name);
                    }
                }
                // Reaching this point means every marker matched and every section was read. Any
                // bytes left in the stream after the cache are not read.
                return true;

            }
            catch (System.Exception e)
            {
                // This logs failures such as end-of-stream on a truncated save, a negative array
                // length or a null collection. The exception text goes into the debug message, and
                // execution falls through to the false return.
                DebugPrint("v19 read中 error:" + e);
            }
            // Reached only through the catch block; every successful path returned true above.
            return false;
        }
    }
}
