/*
 * Decides what happens to the player on their own square and when hit: trap triggering, the
 * end-of-turn event, goal and monster-house check, plain damage, and enemy status-skill effects.
 * Results are queued as DATA messages, sounds and callbacks through Helper. State changes are
 * written directly to playerClass, to enemies, and to MapManager's map cells. Trap and enemy-skill
 * effects first pass through invincibility, fang protection checks and, for traps, a probability
 * roll, and only then reach a per-type branch that sets ailment counts or deals damage. The phase
 * is set to PHASE.ENEMY_MOVE directly only in the event methods, not in the trap or damage code
 * here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RogueLib;
using RogueLib.COMMAND;
using DATA = RogueLib.COMMAND.DATA;
using RogueLib.MAP.TRAP;
using RogueLib.PLAYER;
using RenriRia.CS;
using System.Linq;

namespace RogueLib
{
    /// <summary>
    /// プレイヤーのクラス
    /// </summary>
    public partial class PlayerManager
    {
        /// <summary>
        /// 足元にトラップがあるかをチェックして効果を適用
        /// </summary>
        public bool CheckUnderfootForTrap()
        {
            //足元のマスを取得
            if(MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].eventCommand != string.Empty) return false;//もしイベント発動中なら踏めないように [+2019/09/30]
            // Returns false without touching anything when the square has a pending event command
            // or a trap id of 0 (no trap). Every other path returns true, including a trap
            // neutralised by the fang check.
            int trapExcelId = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].trapExcelId;
            if (trapExcelId == 0) return false;//なければ処理しない

            //トラップを取得
            Master.Trap trap = ExcelDataManager.Instance.GetTrapData(trapExcelId);
            // The driver name selects the effect branch below. DriverParameter is a comma list
            // whose first two fields are read as the min and max of a random range for the
            // landmine, rust, sleep, poison and bear-trap types; those int.Parse calls throw if a
            // field is missing or not numeric.
            TYPE trapType = Trap.getType(trap.DriverName);
            string[] trapDriver = trap.DriverParameter.Split(',');
            // notTrap starts true and stays true only while the trap is still going to fire. Each
            // blocking check sets it false, which skips every later step that depends on it.
            bool notTrap = true;
            if (trapType != TYPE.TELEPORTATIONENSURE)
            {
                // A positive "TRAP" fang result reveals the trap on the map without firing it, so
                // no dash stop, sound, count, effect or removal follows. The guaranteed teleporter
                // type skips this check entirely.
                int protect_fang = FangProtectCheck("TRAP", true, true);
                if (protect_fang > 0)
                {
                    Helper.Add("P90");//「<color=yellow>牙 </color>\nトラップは見つかった。しかしもう発動しない」
                    MapManager.Instance.findTrap(playerClass.position.x, playerClass.position.y);
                    notTrap = false;
                }
            }
            if (notTrap)
            {
                // Dash stops and the trap is marked as caught before any effect is decided, so
                // even a trap that later fizzles shows as stepped on.
                StopDashMode();
                // Built fresh from the coordinates so that the removal step at the end still
                // targets the stepped-on square if an effect such as teleport moves the player.
                POINT position = new POINT(playerClass.position.x, playerClass.position.y);
                MapManager.Instance.caughtTrap(playerClass.position.x, playerClass.position.y);
                Helper.AddSE("floorTrap");
                POINT trapPos = playerClass.position;
                Helper.Do( () => { 
                    var obj = GameManager.instance;
                    obj.updateTrap(trapPos);
                    return 0;
                });
                // The trap name goes in as parameter "0" of a JSON-style argument string; the trap
                // id and facing direction travel with the message.
                DATA exc_01 = new DATA("P51", StringBufferTemporary.Sbt.i + "{\"0\":\"" + ExcelDataManager.Instance.GetTrapName(trap.Id) + "\"}");
                exc_01.trapExcelId = trapExcelId;
                exc_01.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(exc_01);//「レッドトカゲ」の罠を踏んでしまった！」※片手下センタリングメッセージ
                //「踏」スキル入手効果
                CollectInvokePskills("on_trap");

                // Three gates, checked in order, can still cancel the effect. The first is a
                // teleporter on a stage that is not teleport-ready. The second is an active
                // invincibility count, which does not stop teleporters. The third is the
                // probability roll. Because invincibility is tested before the roll, an invincible
                // player draws no random number here. The guaranteed teleporter bypasses all
                // three.
                if (trapType != TYPE.TELEPORTATIONENSURE)
                {
                    // The same "nothing happened" message used for a failed roll is queued when
                    // teleport is not allowed on the stage.
                    if (trapType == TYPE.TELEPORTATION && !RogueEngine.Instance.Stage.isTeleportReadyFlag )
                    {
                        exc_01 = new DATA("P52");
                        exc_01.trapExcelId = trapExcelId;
                        exc_01.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(exc_01);//「しかし、　何も起こらなかった．．．」※上にあるエフェクトメッセージ
                        notTrap = false;
                    }
                    else if (playerClass.invincibleRateCount > 0 && trapType != TYPE.TELEPORTATION)
                    {
                        Helper.Add("P170", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");//「<color=yellow>ガード </color>\nRed telegaratorに吸収された/nトラップは起動するが発動しなかった．．．」
                        notTrap = false;
                    }
                    else if (!RogueDataManager.Random.Probability(trap.Probability))
                    {
                        // The roll uses trap.Probability as its chance value; a failed roll leaves
                        // the trap caught but without effect.
                        exc_01 = new DATA("P52");//「しかし、　何も起こらなかった．．．」
                        exc_01.trapExcelId = trapExcelId;
                        exc_01.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(exc_01);
                        notTrap = false;
                    }
                }

                if (notTrap)
                {
                    // Reached only when the trap actually fires. Its own sound plays and the
                    // booted-trap count rises once, before the type branch runs.
                    Helper.AddSE(trap.SoundName);
                    playerClass.CountupBootedTrap();
                    // Special traps pass DriverParameter as a skill string to
                    // GameManager.ExecuteSkill at the player's square, targeting both sides, after
                    // an effect and damage-motion callback is handed to Helper.Do.
                    if (trapType == TYPE.SPECIAL)
                    {
                        //+**201007***エフェクトーーーーーーーーーーーーーーーーーーーーーー
                        Helper.Do( () => { 
                            GameEffectCreator.instance.CreateEffectOnEffectRoot("39_EffectTrap", Vector3.one);
                            PlayerDispManager.instance.SetDamegeMotion(0);
                            return 0.5f;
                        });
                        //+**201007***ーーーーーーーーーーーーーーーーーーーーーー

                        MonoSingleton<GameManager>.instance.ExecuteSkill( trap.DriverParameter, playerClass.position, DIRECTION.NONE, SpecialScope.TargetType.BOTH, null);
                    }
                    else if (trapType == TYPE.LANDMINE)//「地雷」であれば
                    {
                        // Landmine: a direct hit worth half the current hit points, then a
                        // separate explosion whose base comes from the driver range.
                        Helper.Add("P93");//「地雷を踏んだ！！」

                        //爆風ダメージのベースを求める
                        int baseDamage = Mathf.RoundToInt(playerClass.hitPoint/2);

                        //牙「地雷耐性」を持っているか [+**20180513+]
                        int skill = fangSkillExplosionRegist();
                        // hitPoint/2 is integer division, so 15 HP gives 7 before RoundToInt. A
                        // nonzero explosion-resistance fang result zeroes only this direct hit;
                        // the explosion below still goes ahead.
                        if (skill != 0)
                        {
                            DATA exc2 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                            exc2.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc2);

                            baseDamage = 0;
                        }


                        //直撃ダメージ
                        if (baseDamage > 0)
                        {
                            // Passed with instant death allowed, so the clamp to 1 HP inside
                            // addDamage does not apply to this hit, and a damage message is
                            // requested.
                            addDamage(DAMAGESOURCE.TRAP, trap.Id, baseDamage, false, true, true);
                        }
                        
                        //爆発ダメージ
                        baseDamage = RogueDataManager.Random.RangeInt(int.Parse(trapDriver[0]), int.Parse(trapDriver[1]));//ダメージの基準値
                        // The explosion base is drawn from the first two driver fields. For
                        // example, "10,20" gives RangeInt(10, 20), independent of the fang result
                        // above.
                        explosionDamage(baseDamage, 1);
                    }
                    else if (trapType == TYPE.RUST)//「さび銅鑼」であれば
                    {
                        // In the status-trap branches, a fang result of 0 applies the effect and 1
                        // queues the nullified message. Any other value applies nothing and queues
                        // no message.
                        int nullified = FangProtectCheck("ACID", true, true);
                        if (nullified == 0)
                        {
                            //弱体上昇状態であれば、弱体上昇状態を解除する
                            if (playerClass.powerUpRateCount > 0)
                            {
                                // An active power-up is cancelled instead of applying weakening.
                                // Weakening is set only when not already weakened and not asleep,
                                // so an existing count is never extended. The message below is
                                // queued in all three cases.
                                playerClass.powerUpRateCount = 0;
                            }
                            else if (playerClass.weakenedRateCount == 0 && !playerClass.IsSleep)
                            {
                                //効果ターンを設定[201005]
                                playerClass.weakenedRateCount = RogueDataManager.Random.RangeInt(int.Parse(trapDriver[0]), int.Parse(trapDriver[1]));
                            }

                            DATA exc_02 = new DATA("P104", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);//│さびた銅鑼の効果により\n「 灰色メッセージ（ミドル）

                        }
                        else if (nullified == 1)
                        {
                            DATA exc_02 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);
                        }

                    }
                    else if (trapType == TYPE.SLEEPINGGAS)//「睡眠ガス」であれば
                    {
                        int nullified = FangProtectCheck("SLEEP", true, true);
                        if (nullified == 0)
                        {
                            //睡眠状態でなければ
                            if (playerClass.sleepRateCount == 0 && playerClass.deepSleepRateCount == 0)
                            {
                                // Other ailments are reset and sleep turns drawn only when neither
                                // sleep nor deep sleep is active, so repeated gas does not
                                // lengthen sleep. The message is queued either way.
                                playerClass.ResetStatusAilmentForSleep();

                                playerClass.sleepRateCount = RogueDataManager.Random.RangeInt(int.Parse(trapDriver[0]), int.Parse(trapDriver[1]));
                            }

                            DATA exc_02 = new DATA("P43", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);//│睡眠ガスの効果により\n「 紺メッセージ

                        }
                        else if (nullified == 1)
                        {
                            DATA exc_02 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);
                        }
                    }
                    else if (trapType == TYPE.POISON)//「毒ガス」であれば
                    {
                        int nullified = FangProtectCheck("POISON", true, true);
                        if (nullified == 0)
                        {
                            // Poison turns are drawn only when not already poisoned and not
                            // asleep; the message still appears when nothing changed.
                            if (playerClass.poisonRateCount == 0 && !playerClass.IsSleep)
                            {
                                //効果ターンを設定[201005]
                                playerClass.poisonRateCount = RogueDataManager.Random.RangeInt(int.Parse(trapDriver[0]), int.Parse(trapDriver[1]));
                            }

                            DATA exc_02 = new DATA("P42", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);//│毒ガスの効果により
                        }
                        else if (nullified == 1)
                        {
                            DATA exc_02 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);
                        }
                    }
                    else if (trapType == TYPE.TELEPORTATION)//「テレポーター」であれば
                    {
                        // Teleport-forbidden stage: only the message is queued. A teleport-ready
                        // stage goes on to the TELEPORT fang check and positionTeleport.
                        if (!RogueEngine.Instance.Stage.isTeleportReadyFlag)//効果付与したのがテレポーター以外であれば
                        {
                            //「テレポート禁止のテレポーター」
                            DATA exc_02 = new DATA("P138");
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);
                        }
                        else
                        {

                            int nullified = FangProtectCheck("TELEPORT", true, true);
                            if (nullified == 0)
                            {
                                positionTeleport(true);//現在位置テレポート 遂行メソッド
                            }
                            else if (nullified == 1)
                            {
                                DATA exc_02 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                                exc_02.FromDirection(playerClass.position, playerClass.direction);
                                Helper.Add(exc_02);
                            }
                        }
                    }
                    else if (trapType == TYPE.TELEPORTATIONENSURE)//「発掘された　テレポーター」であれば
                    {
                        // The guaranteed teleporter teleports without any fang check, stage-flag
                        // test or probability roll.
                        positionTeleport(true);//現在位置テレポート 遂行メソッド

                    }
                    else if (trapType == TYPE.PIT)//「落とし穴」であれば
                    {
                        //足元のマスを「落とし穴」フラグを立たせる
                        MapManager.Instance.SetPitfall(playerClass.position.x, playerClass.position.y);
                    }
                    else if (trapType == TYPE.BEARTRAP)//「鳴門銅鑼」
                    {
                        // Bind turns are drawn only when not already bound. Unlike poison and
                        // rust, bind is applied even while the player is asleep.
                        int nullified = FangProtectCheck("BIND", true, true);
                        if (nullified == 0)
                        {
                            //効果ターンを設定[201005]
                            if (playerClass.bindRateCount == 0)
                            {
                                playerClass.bindRateCount = RogueDataManager.Random.RangeInt(int.Parse(trapDriver[0]), int.Parse(trapDriver[1]));

                            }

                            DATA exc_02 =new DATA("P61", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);
                        }
                        else if (nullified == 1)
                        {
                            DATA exc_02 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                            exc_02.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_02);
                        }

                    }
                    else if (trapType == TYPE.EXPLOSION)//「爆裂トラップ」であれば
                    {
                        // The explosion type calls broadcastInventory(1) with no fang check of its
                        // own.
                        broadcastInventory(1);

                    }
                }

                //踏んだ場所の罠を削除するのかのチェック
                if (trap.Probability > 100)
                {
                    // A Probability above 100 marks a trap that is erased after being stepped on,
                    // whether or not its effect fired. The cell at the saved position is cleared,
                    // then a map-window refresh notice and a vanish message are queued, both
                    // carrying the trap id.
                    MapManager.Instance.mapArray[position.x, position.y].trapExcelId = 0;
                    exc_01 = new DATA(ACTION.NOTIFICATION, "S14");//マップウィンドウの更新
                    exc_01.trapExcelId = trapExcelId;
                    exc_01.fromPosition = new POINT(position);
                    Helper.Add(exc_01);
                    exc_01 = new DATA("P146");//「芸人の罠　跡形もなく消え去った！」
                    exc_01.trapExcelId = trapExcelId;
                    exc_01.FromDirection(position, playerClass.direction);
                    Helper.Add(exc_01);
                }
            }

            return true;
        }

        /// <summary>
        /// プレイヤーの動作が終了した時に呼ばれイベントの確認をして敵が動く
        /// </summary>
        public void turnExecuteEvent()
        {
            //移動ターンが0以下であれば、プレイヤーのイベント処理はしない
            if (playerClass.turnCounter < 1)
            {
                // With no movement turn counted, event checks are skipped and enemies move right
                // away.
                RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;
                return;
            }

            // Passing true makes CheckExecuteEvent hand over to enemies at every exit except a
            // goal that fires.
            CheckExecuteEvent(true);
        }

        /// <summary>
        /// プレイヤーのフェイズが終了したのでイベントやゴールの判定をする
        /// </summary>
        /// <param name="changePhaseFlag"></param>
        public void CheckExecuteEvent(bool changePhaseFlag)
        {
            //判定を行う部屋
            int judge_room = playerClass.inRoomNo;

            //移動した先が部屋の出入り口であるのか
            if (MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isDoorBit != 0)
            {
                // A doorway square is judged with room 0 instead of the room number the player is
                // counted in.
                judge_room = 0;
            }

            //移動した場所がイベント発動マス、出口、モンスターハウスでなくイベントトリガーもなければ敵のターンに移行
            if (!MapManager.Instance.CheckTriggerEventForRoom(judge_room) &&
                MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].eventCommand == string.Empty &&
                MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].goalCommand == string.Empty &&
                MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isMonsterHouseBit == 0)
            {
                // Nothing to run on this square or room: the phase advances only if the caller
                // asked, and the goal, event and monster-house steps are all skipped.
                if (changePhaseFlag)
                    RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;

                return;
            }

            //移動してゴールに辿りついたのであれば
            if (isMoveFlag)
            {
                //足元ゴールの検索[20160306]
                if (MapManager.Instance.ExecuteGoalCommandForPlayerPosition(false))
                {
                    // A goal that fires returns before events and before any phase change. Goal
                    // lookup happens only when isMoveFlag is set, so staying in place never
                    // reaches a goal here.
                    return;
                }
            }

            //待機フラグ
            bool isWaitFlag = false;
            //引数フラグの反転[+2019/09/19]
            bool isInverseFlag = false;

            //イベントが行われる場所にいたら部屋のイベントを検索
            if (!MapManager.Instance.ExecuteEventCommandForRoom(judge_room, out isInverseFlag))
            {
                //足元マスにイベントがあれば実行
                MapManager.Instance.ExecuteEventCommandForPlayerPosition(playerClass.isMoved);
            }


            //モンスターハウスであればイベントを実行する(既にイベントが実行されていたら実行しない
            if (MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isMonsterHouseBit != 0)
            {
                // Room events take precedence; the square's own event runs only when
                // ExecuteEventCommandForRoom reports none. The isInverseFlag it outputs suppresses
                // the monster-house music and message, but not the enemy warning or the reset
                // below.
                if (!isInverseFlag)
                {
                    //BGMを変更
                    Helper.AddBGM("monsterhouse");
                    //モンスターハウスのメッセージを表示
                    DATA exc02 = new DATA("R01");
                    exc02.eventNo = 192;//スキルセットを変更して192 [+2019/08/06]
                    exc02.FromDirection(playerClass.position, playerClass.direction);
                    Helper.Add(exc02);
                }

                //モンスターハウスに入ったら敵の一覧を表示する
                int inRoomNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].roomNo;
                // RoomWarning receives the room number stored on the current square, not
                // judge_room, so a doorway square still passes its own room.
                EnemyManager.Instance.RoomWarning(inRoomNo);

                //モンスターハウスをOFFにし発生してきたので通常モンスター出現抑制
                for (int i = MapManager.Instance.roomDict[inRoomNo].position.Count, j = 0; j < i; j++)
                {
                    // Clearing the bit on every position listed for the room lets the monster
                    // house fire only once. The loop caches the count in i and walks j from 0.
                    MapManager.Instance.mapArray[MapManager.Instance.roomDict[inRoomNo].position[j].x, MapManager.Instance.roomDict[inRoomNo].position[j].y].isMonsterHouseBit = 0;
                }
                // This flag is set only on the monster-house path.
                isPassTillNextTurnFlag = true;
            }



            //敵の動作開始
            if (changePhaseFlag)
                RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;
        }


        /// <summary>
        /// プレイヤーの動作が終了した時に呼ばれイベント「移動」を待つ [+2019/09/30]
        /// </summary>
        public void turnExecuteEventWait()
        {
            // While isEventWaltFlag is set, the phase is left unchanged. removeEventWait clears
            // the flag, and the next call here then moves the phase to enemy movement.
            if (isEventWaltFlag) return;

            //敵の動作開始
            RogueEngine.Instance.phase = PHASE.ENEMY_MOVE;
        }

        /// <summary>
        /// EventSkillWaltFlag をオフ [+2019/09/30]
        /// </summary>
        public void removeEventWait()
        {
            isEventWaltFlag = false;
        }

        /// <summary>
        /// プレイヤーにダメージ
        /// </summary>
        public void addDamage(DAMAGESOURCE damageSource, int excelid, int damage, bool damageItemFlag, bool instantDeathFlag = false, bool damageMessageFlag = false)
        {
            // Wraps the raw number as a DamageInfo with amplifier 1, no element and the given
            // instant-death flag, then defers to the overload below.
            addDamage(new DamageInfo(damage, 1f, ELEMENT.TYPE.NONE, instantDeathFlag, false), damageMessageFlag);
        }

        /// <summary>
        /// プレイヤーにダメージを与える
        /// </summary>
        public void addDamage(DamageInfo damage, bool damageMessageFlag = false)
        {
            // Every call stops dashing and resets the input wait first, even when invincibility
            // then cancels the damage.
            StopDashMode();
            SetResetInputWait();

            //無敵マツキのガードがしてあれば
            if (playerClass.IsInvincible)
            {
                // An invincible player loses no HP, gets no damage message and runs no on_dead or
                // on_damage skills; only the protected effect is shown.
                SpecialUtil.ShowEffect(playerClass.position, null, "protected", message: StringManager.Format("P170", playerClass.Name));
                return;
            }

            var amount = damage.Num;

            playerClass.hitPoint -= amount;

            if (!damage.InstantDeathFlag && playerClass.hitPoint <= 0)
            {    //不意打ちでない時に死んでしまう様であれば
                // Non-instant damage cannot kill. For example, HP 5 hit for 8 falls to -3; amount
                // becomes 8 - (1 - -3) = 4 and HP is set to 1, so amount equals the HP actually
                // lost.
                amount -= (1 - playerClass.hitPoint);                //与えられるダメージは自分のHPが１になるまで
                playerClass.hitPoint = 1;
            }

            // The check uses the requested damage.Num, while the message shows the clamped amount.
            // BaseNum and Amplifier are rewritten so the attached DamageInfo describes the clamped
            // hit.
            if (damageMessageFlag && damage.Num > 0)
            {
                DATA exc_01 = new DATA("P57", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\",\"1\":\"" + amount + "\"}");//敵の名前、ダメージ
                damage.BaseNum = amount;
                damage.Amplifier = 1f;
                exc_01.obj = damage;
                Helper.Add(exc_01);
            }

            Predicate<CollectSkillsResult> filter;

            //プレイヤーが死んだのであれば
            filter = r => playerClass.IsDead;
            // on_dead passive skills run before the IsDead test below, and their filter reads
            // IsDead when evaluated, so the branch sees whatever state those skills leave.
            CollectInvokePskills("on_dead", filter: filter);

            if (playerClass.IsDead)
            {
                // Only the dead branch sets isSendDeadCommandFlag and queues the death message.
                // The invisibility fang and on_damage skills run only for a survivor.
                isSendDeadCommandFlag = true;
                DATA exc_01 = new DATA("P13");
                exc_01.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(exc_01);
            }
            else
            {
                var protect_fang = FangProtectCheck("INVISIBLE", true, true);
                if (protect_fang > 0)
                {
                    // The INVISIBLE fang result is used directly as the invisibility turn count.
                    playerClass.invisibleRateCount = protect_fang;
                    SpecialUtil.ShowMessage("P111", playerClass.Name);//「<color=yellow>牙 </color>\n{0}は消えた．．．」※目立たないマツキ
                }
                // Selects on_damage skills whose below_hp percentage threshold is reached, and
                // only when HP was actually lost. For example, max 120 with below_hp 25 gives
                // 120*25/100 = 30, so HP 30 or less qualifies. A missing below_hp gives a
                // threshold of 0.
                filter = r => playerClass.hitPoint <= playerClass.maxHitPoint * r.Param.GetOrDefault<int>("below_hp", 0) / 100 && amount > 0;
                CollectInvokePskills("on_damage", filter: filter);
            }
        }

        /// <summary>
        /// プレイヤーにノンストップダメージを与える 202011更新
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="isFloor"></param>
        /// <param name="damageMessageFlag"></param>
        public void addDamageNonStop(DamageInfo damage, bool isFloor = false, bool damageMessageFlag = false, float waitTime = -1)
        {
            //指定されたデータが floor で無く、庇護や絶対守護の牙を所持していれば
            if (!isFloor && playerClass.IsInvincible)
            {
                // Floor damage passes through invincibility. Unlike addDamage, this method neither
                // stops dashing nor resets the input wait.
                SpecialUtil.ShowEffect(playerClass.position, null, "protected", message: StringManager.Format("P170", playerClass.Name));
                return;
            }

            var amount = damage.Num;

            // Protect halves the damage with integer division before subtraction, so 7 becomes 3
            // and 1 becomes 0.
            if (playerClass.IsProtect)
                amount /= 2;

            playerClass.hitPoint -= amount;

            if (!damage.InstantDeathFlag && playerClass.hitPoint <= 0)
            {    //不意打ちでない時に死んでしまう様であれば
                // Same clamp as addDamage: amount is reduced to the HP actually lost and HP stays
                // at 1.
                amount -= (1 - playerClass.hitPoint);                //与えられるダメージは自分のHPが１になるまで
                playerClass.hitPoint = 1;
            }

            if (damageMessageFlag && damage.Num > 0)
            {
                // Also sends waitTime in the argument string; the default -1 is sent as written.
                DATA exc_01 = new DATA("P57", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\", \"1\":\"" + amount + "\",\"WaitTime\":\"" + waitTime + "\"}");//敵の名前、ダメージ
                damage.BaseNum = amount;
                damage.Amplifier = 1f;
                exc_01.obj = damage;
                Helper.Add(exc_01);
            }

            Predicate<CollectSkillsResult> filter;

            //プレイヤーが死んだのであれば
            filter = r => playerClass.IsDead;
            CollectInvokePskills("on_dead", filter: filter);


            if (playerClass.IsDead)
            {
                isSendDeadCommandFlag = true;
                DATA exc_01 = new DATA("P13");
                exc_01.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(exc_01);
            }
            else
            {
                var protect_fang = FangProtectCheck("INVISIBLE", true, true);
                if (protect_fang > 0)
                {
                    playerClass.invisibleRateCount = protect_fang;
                    SpecialUtil.ShowMessage("P111", playerClass.Name);//「<color=yellow>牙 </color>\n{0}は消えた．．．」※目立たないマツキ
                }

                //ダメージ系スキル[+2019/09/14]
                filter = r => playerClass.hitPoint <= playerClass.maxHitPoint * r.Param.GetOrDefault<int>("below_hp", 0) / 100 && amount > 0;
                // Same threshold rule as addDamage, using the possibly halved and clamped amount.
                CollectInvokePskills("on_damage", filter: filter);
            }
        }


        /// <summary>
        /// 敵のスキル攻撃
        /// </summary>
        public void EnemySkillAttackCommand(EnemyClass enemyObject, string skillAttackCommand)
        {
            StopDashMode();

            // The command is parsed into key/value entries, where each key names an effect. For
            // every key except TELEPORT the value is read with int.Parse, which throws on
            // non-numeric text.
            Dictionary<string, string> skillAttackCategory = StringToDictionary.Parse(skillAttackCommand, ",");

            // An empty parse result does nothing beyond the dash stop.
            if (skillAttackCategory.Count > 0)
            {
                bool invincible_flag = false;
                bool soul_flag = false;

                //古い魂のBIT値を求める
                string oldSoul;
                string soul;
                // FangProtectAllCheck fills oldSoul and soul and reports whether soul protection
                // applies. It is evaluated once for the whole command, not per entry.
                bool damage_soul = FangProtectAllCheck(out oldSoul, out soul);

                foreach (KeyValuePair<string, string> entry in skillAttackCategory)
                {
                    //レッドテレグラフの発動（ダメージであればガード出来る）
                    if (entry.Key != "TELEPORT" && playerClass.invincibleRateCount > 0)
                    {
                        // While invincibility is counting, every entry except TELEPORT is
                        // absorbed. invincible_flag makes the protected effect appear once,
                        // however many entries are absorbed.
                        if (!invincible_flag)
                        {
                            invincible_flag = true;
                            SpecialUtil.ShowEffect(playerClass.position, null, "protected", message: StringManager.Format("P170", playerClass.Name));//「ガード レッドテレグラフに吸収された」
                        }
                    }
                    else
                    {    //レッドテレグラフではなく確定ダメージであれば
                        //古い魂チェック
                        if (damage_soul)
                        {
                            //睡眠 混乱 毒 さびた銅鑼
                            if (entry.Key == "SLEEP" || entry.Key == "CONFUSE" || entry.Key == "POISON" || entry.Key == "ACID")
                            {
                                // Soul protection swallows sleep, confuse, poison and acid
                                // entries. soulInvoke and the nullified message happen only for
                                // the first such entry; later ones are skipped silently.
                                if (!soul_flag)
                                {
                                    soulInvoke(oldSoul, soul);
                                    soul_flag = true;

                                    DATA exc_01 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                                    exc_01.FromDirection(playerClass.position, playerClass.direction);
                                    Helper.Add(exc_01);
                                }

                                continue;
                            }



                        }

                        //保護チェック [+**20180513+]
                        int result = FangProtectCheck(entry.Key, false, true);
                        // Here the fang check's second argument is false, unlike the trap code.
                        // Results of 1 or above 2 show the nullified message, 2 skips the entry
                        // with no message, and 0 falls through to the effect.
                        if (result == 1 || result > 2)//絶対保護
                        {
                            DATA exc_01 = new DATA("P76");//「│絶対守護の牙　の効果により効いていない」
                            exc_01.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_01);
                        }
                        else if (result == 2)//盗賊「アイテム奪取無効」
                        {
                            continue;
                        }
                        else if (entry.Key == "TELEPORT")//足元へテレポート
                        {
                            // Teleport needs a teleport-ready stage; otherwise only the forbidden
                            // message appears.
                            if (!RogueEngine.Instance.Stage.isTeleportReadyFlag)
                            {
                                //「テレポート禁止のテレポーター」
                                DATA exc_01 = new DATA("P138");
                                exc_01.FromDirection(playerClass.position, playerClass.direction);
                                Helper.Add(exc_01);
                            }
                            else
                            {
                                positionTeleport(true);//現在位置テレポート 遂行メソッド
                            }

                        }
                        else if (entry.Key == "SLEEP")//睡眠状態にさせる
                        {
                            // The entry value becomes the sleep turn count only when not already
                            // asleep or in deep sleep, and other ailments are cleared first. The
                            // sound and message come either way.
                            if (playerClass.sleepRateCount == 0 && playerClass.deepSleepRateCount == 0)
                            {
                                playerClass.ResetStatusAilmentForSleep();
                                playerClass.sleepRateCount = int.Parse(entry.Value);
                            }

                            Helper.AddSE("effectDamage");
                            DATA exc_01 = new DATA("P43", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.name + "\"}");
                            exc_01.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_01);
                        }
                        else if (entry.Key == "POISON")//毒状態にさせる
                        {
                            // The entry value becomes the poison turn count only when not poisoned
                            // and not asleep; the sound and message come either way.
                            if (playerClass.poisonRateCount == 0 && !playerClass.IsSleep)
                            {
                                playerClass.poisonRateCount = int.Parse(entry.Value);
                            }

                            Helper.AddSE("effectDamage");
                            DATA exc_01 = new DATA("P42", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_01.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_01);
                        }
                        else if (entry.Key == "BIND")//拘束状態にさせる
                        {
                            // Bind is set only from zero, is not blocked by sleep, and queues no
                            // sound effect here.
                            if (playerClass.bindRateCount == 0)
                            {
                                playerClass.bindRateCount = int.Parse(entry.Value);
                            }

                            DATA exc_01 = new DATA("P61", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_01.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_01);
                        }
                        else if (entry.Key == "ACID")//さびた銅鑼
                        {
                            //弱体上昇状態であれば、弱体上昇状態を解除する
                            if (playerClass.powerUpRateCount > 0)
                            {
                                // Same priority as the rust trap: a power-up is cancelled first;
                                // otherwise weakening starts only when not weakened and not
                                // asleep.
                                playerClass.powerUpRateCount = 0;
                            }
                            else if (playerClass.weakenedRateCount == 0 && !playerClass.IsSleep)
                            {
                                playerClass.weakenedRateCount = int.Parse(entry.Value);
                            }

                            Helper.AddSE("effectDamage");
                            DATA exc_01 = new DATA("P104", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_01.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_01);
                        }
                        else if (entry.Key == "CONFUSE")//混乱状態にさせる
                        {
                            // Confuse and blind follow the poison rule: set only from zero and
                            // never while asleep.
                            if (playerClass.confuseRateCount == 0 && !playerClass.IsSleep)
                            {
                                playerClass.confuseRateCount = int.Parse(entry.Value);
                            }

                            DATA exc_01 = new DATA("P62", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_01.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_01);
                        }
                        else if (entry.Key == "BLIND")//暗闇状態にさせる
                        {
                            if (playerClass.blindRateCount == 0 && !playerClass.IsSleep)
                            {
                                playerClass.blindRateCount = int.Parse(entry.Value);
                            }

                            Helper.AddSE("effectDamage");
                            DATA exc_01 = new DATA("P128", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\"}");
                            exc_01.FromDirection(playerClass.position, playerClass.direction);
                            Helper.Add(exc_01);
                        }
                        else if (entry.Key == "HPDRAIN")//HP_DRAIN
                        {
                            int value = int.Parse(entry.Value);

                            //マツキのHPを減らす
                            playerClass.hitPoint -= value;

                            if (playerClass.hitPoint < 1)
                            {
                                // The drain cannot drop HP below 1, and the enemy gains only what
                                // was lost. For example, HP 5 drained 8 reaches -3; value becomes
                                // 8 + (-3 - 1) = 4 and HP is set to 1.
                                value += (playerClass.hitPoint - 1);
                                playerClass.hitPoint = 1;
                            }
                            if (value > 0)
                            {
                                //敵のHPを増やす
                                enemyObject.hitPoint += value;

                                // Enemy healing is capped at its maximum. The message reports the
                                // HP the player lost, not what the enemy kept after the cap.
                                if (enemyObject.hitPoint > enemyObject.maxHitPoint)
                                {
                                    enemyObject.hitPoint = enemyObject.maxHitPoint;
                                }

                                DATA exc_01 = new DATA("P143", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\",\"1\":\"" + value.ToString() + "\"}");
                                exc_01.FromDirection(playerClass.position, playerClass.direction);
                                Helper.Add(exc_01);
                            }
                        }
                        else if (entry.Key == "MAXHPDRAIN")//MAXHP_DRAIN
                        {
                            int value = int.Parse(entry.Value);

                            if (playerClass.maxHitPoint <= value)
                            {
                                // Max HP never drops below 1: max 10 drained 15 gives value 9 and
                                // a new max of 1. A value of 0 or less changes nothing and queues
                                // no message.
                                value = playerClass.maxHitPoint - 1;
                            }
                            if (value > 0)
                            {
                                //マツキのMaxHPを減らす
                                playerClass.MaxHitPoint = playerClass.maxHitPoint - value;
                                // Both the MaxHitPoint setter and adjust.maxHP are lowered by the
                                // same amount, then current HP is cut down to the new maximum.
                                playerClass.adjust.maxHP -= value;

                                if (playerClass.hitPoint > playerClass.maxHitPoint)
                                {
                                    playerClass.hitPoint = playerClass.maxHitPoint;
                                }

                                DATA exc_01 = new DATA("P139", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.Name + "\",\"1\":\"" + value.ToString() + "\"}");
                                exc_01.FromDirection(playerClass.position, playerClass.direction);
                                Helper.Add(exc_01);
                            }
                        }
                        else if (entry.Key == "STEALGOLD")//STEAL_GOLD
                        {
                            // Stolen gold is the lesser of the wallet and the entry value. An
                            // entry of exactly 0 with gold in hand takes the whole wallet: with
                            // 300 gold, "0" takes 300 while "100" takes 100.
                            int value = Mathf.Min(playerClass.gold, int.Parse(entry.Value));

                            if ((value == 0 && playerClass.gold > 0) || playerClass.gold < value)
                            {
                                value = playerClass.gold;
                            }

                            //スティールで落とさないように
                            if (enemyObject.IsSteal)
                            {
                                // An enemy whose IsSteal is already true gets this message and
                                // takes nothing.
                                Helper.Add("E50", StringBufferTemporary.Sbt.i + "{\"0\":\"" + enemyObject.Name + "\"}");
                            }
                            else if (value > 0)
                            {
                                //スティールフラグを立てる
                                enemyObject.StealFlag = true;

                                //財布から減らす
                                playerClass.AddGold(-value);

                                //敵のお財布にお金を入れる
                                enemyObject.AddGold(value);

                                //敵を逃走モードにする
                                enemyObject.IsEscapePlayer = true;
                                // After a theft, the enemy switches to escaping the player, its
                                // stored target positions are cleared and its haste is recomputed.
                                // targetNo ties the message to this enemy.
                                enemyObject.targetPosition.Clear();

                                //加速状態を更新 [202005]
                                enemyObject.UpdateHaste(Calculation.ContinuousState); 

                                DATA exc_01 = new DATA("E44", StringBufferTemporary.Sbt.i + "{\"0\":\"" + enemyObject.Name + "\",\"1\":\"" + value + "\"}");//敵の名前、盗んだゴールド
                                exc_01.targetNo = enemyObject.enemyNo;
                                exc_01.FromDirection(playerClass.position, playerClass.direction);
                                Helper.Add(exc_01);
                                //所持金表示を更新
                                Helper.Add(ACTION.NOTIFICATION, "S13");
                            }
                            else
                            {
                                //ゴールドが足りないor持っていないので盗めませんでした
                                DATA exc_01 = new DATA("E45", StringBufferTemporary.Sbt.i + "{\"0\":\"" + enemyObject.Name + "\"}");
                                // With nothing to take, the enemy's state is left as is and only
                                // the failure message is queued.
                                exc_01.targetNo = enemyObject.enemyNo;
                                exc_01.FromDirection(playerClass.position, playerClass.direction);
                                Helper.Add(exc_01);
                            }
                        }




                    }//レッドテレグラフチェック終了

                }//開始ループ終了

            }//スキル攻撃BIT計算が0以外おわり
        }

    }
}
