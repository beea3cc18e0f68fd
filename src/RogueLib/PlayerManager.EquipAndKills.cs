/*
 * Recomputes the player's equipment-derived stats and handles everything that follows an enemy's
 * death. calcEquipPlayer rebuilds HP, attack, defense, item bonuses and element multipliers from
 * base values and the bag, then derives the brave gauge maximum from the equipped fangs and pushes
 * all of it to the gauge and armament display. KilledEnemy runs once per defeated enemy: it queues
 * messages, awards experience, gold, fangs and items, applies kill-drain healing, and fires
 * on-kill, on-die and brave-chain skills. The brave helpers share playerClass.braveChainCount,
 * maxBraveGuage and braveSkillsInTurn. AddBraveChain clamps against the maximum that
 * calcEquipPlayer last set, so calcEquipPlayer has to run before chains are added.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using Master;
using UnityEngine;
using ItemAction = RenriRia.CS.EnumItemAction;
using DATA = RogueLib.COMMAND.DATA;
using ItemData = RogueLib.MAP.ITEM.DATA;
using RogueLib.COMMAND;
using RogueLib.MAP;
using static RogueLib.MAP.Spawn.Enemys;
using RogueLib.MAP.CELL;
using RogueLib.PLAYER;

namespace RogueLib {
    public partial class PlayerManager {

        /// <summary>
        /// Builds stats in two passes. The base pass sums the fang and arm values. The optional
        /// item pass walks the bag and accumulates flat attack and defense bonuses into
        /// playerClass.adjust, plus additive element multipliers. Brave gauge values are derived
        /// last.
        /// </summary>
        public void calcEquipPlayer() {
            int maxHitPoint = 0;
            int attack = 0;
            int defense = 0;
            // Both bonuses are accumulated with += in the bag loop, so they must start at zero on
            // every call or repeated recalculations would stack them.
            playerClass.adjust.attackItem = 0;
            playerClass.adjust.defenseItem = 0;

            // All eight element slots reset to 100, but the bag pass below scales only the first
            // six, so slots 6 and 7 stay at 100 after each call.
            for (int i = 0; i < 8; i++) {
                playerClass.elementAttack[i] = 100;
                playerClass.elementDefense[i] = 100;
            }

            // Base attack, defense and HP come only from the fang and arm fields of the
            // PlayerElementInfo created here.
            Master.PlayerElementInfo pei = Master.PlayerElementInfo.Create();
            maxHitPoint += pei.fang_hp;
            attack += pei.fang_attack;
            defense += pei.fang_defense;
            maxHitPoint += pei.arm_hp;
            attack += pei.arm_attack;
            defense += pei.arm_defense;

            // Example: fang_hp 30, arm_hp 20, adjust.maxHP 5 and adjust.maxHP2 0 give a maximum of
            // 55.
            playerClass.MaxHitPoint = maxHitPoint + playerClass.adjust.maxHP + playerClass.adjust.maxHP2;
            playerClass.attack = attack;
            playerClass.defense = defense;
            // Pulls current HP down when the new maximum is lower, such as after losing equipment.
            // HP below the maximum is never raised here.
            if (playerClass.hitPoint >= playerClass.maxHitPoint) {
                playerClass.hitPoint = playerClass.maxHitPoint;
            }

            // When this configuration flag is off, the item bonuses stay at zero and element
            // values stay at 100.
            if (Configure.GetBool("ITEM.PROPERTY.STATUS", false)) {
                // Each source adds its deviation (value*rate - 1) to a multiplier that starts at
                // 1, so bonuses combine additively. Sources of 1.2 and 1.1 give 1 + 0.2 + 0.1 =
                // 1.3, not 1.32.
                float[] elAtk = { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };
                float[] elDef = { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };
                foreach (RogueLib.PLAYER.BAG itemData in playerClass.bag) {
                    // Skips empty slots, items without a property block, and items with neither
                    // status nor folder_status.
                    if (itemData.itemNo == 0 || itemData.excelId == 0) continue;
                    if (itemData.ExcelData.ParamJson["property"] == null) continue;
                    if (itemData.ExcelData.ParamJson["property"]["status"] == null && itemData.ExcelData.ParamJson["property"]["folder_status"] == null) continue;

                    // Finds the bag entry whose itemNo equals this item's parentNo. The result is
                    // only used on paths where parentNo is nonzero.
                    RogueLib.PLAYER.BAG folder = playerClass.bag.FirstOrDefault((RogueLib.PLAYER.BAG d) => d.itemNo == itemData.parentNo);

                    // ビンの個数補正
                    float rate = 1f;
                    // An item inside a folder is scaled by its own folder_status_rate (default 1),
                    // but only if the containing folder is in the bag. A rate of 0 drops the item
                    // entirely. Top-level items keep rate 1.
                    if (itemData.parentNo != 0) {
                        if (folder != null && itemData.ExcelData.ParamJson["property"] != null) {
                            rate = itemData.ExcelData.ParamJson["property"].GetOrDefault<float>("folder_status_rate", 1);
                        }
                        if (rate == 0) continue;
                    }
                    // The same rate currently scales attack, defense and element. They are kept as
                    // three variables, so each can be used separately.
                    float rateAtk = rate;
                    float rateDef = rate;
                    float rateRes = rate;

                    // This branch covers items that grant status just by being carried
                    // (have_status) or only while equipped (equip_status with IsEquipment). Other
                    // items inside a folder go to the else branch.
                    if (
                        itemData.ExcelData.ParamJson["property"].GetOrDefault<bool>("have_status", false)
                        || (itemData.ExcelData.ParamJson["property"].GetOrDefault<bool>("equip_status", false) && itemData.IsEquipment)
                    ) {
                        // 装備する or もっている
                        // 一個あたりの数
                        int count = 1;
                        // For a folder, the multiplier is folder_status_count, plus the number of
                        // its contents when in_item_status_count is set. Example: count 1 with 3
                        // items inside gives 4, so attack 2 adds 8.
                        if (itemData.ExcelData.IsFolder) {
                            count = itemData.ExcelData.ParamJson["property"].GetOrDefault<int>("folder_status_count", 1);
                            if (itemData.ExcelData.ParamJson["property"].GetOrDefault<bool>("in_item_status_count", false)) {
                                count += FolderCount(itemData.itemNo);
                            }
                        }
                        // A zero count adds nothing, so the item is skipped.
                        if (count == 0) continue;

                        // 攻撃/防御
                        try { playerClass.adjust.attackItem += Mathf.FloorToInt(count * itemData.ExcelData.ParamJson["property"]["status"].GetOrDefault<int>("attack", 0) * rateAtk); } catch { }
                        // Defense follows the same formula as attack, with its own swallowed
                        // exceptions.
                        try { playerClass.adjust.defenseItem += Mathf.FloorToInt(count * itemData.ExcelData.ParamJson["property"]["status"].GetOrDefault<int>("defense", 0) * rateDef); } catch { }
                        // Moves straight to the next bag item when there is no element block and
                        // the rate is 1.
                        if (itemData.ExcelData.ParamJson["property"]["status"]["element"] == null && rateRes == 1) continue;

                        // 属性
                        if (itemData.ExcelData.ParamJson["property"]["status"]["element"] != null) {
                            try {
                                if (itemData.ExcelData.ParamJson["property"]["status"]["element"]["attack"] != null) {
                                    // Each of the six attack slots adds count*(value*rate - 1).
                                    // Example: value 1.5, rate 1, count 2 adds 1.0, so a slot of
                                    // 100 later becomes 200. A value of 0.8 subtracts 0.2 instead.
                                    elAtk[0] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["attack"][0]) * rateRes - 1f);
                                    elAtk[1] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["attack"][1]) * rateRes - 1f);
                                    elAtk[2] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["attack"][2]) * rateRes - 1f);
                                    elAtk[3] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["attack"][3]) * rateRes - 1f);
                                    elAtk[4] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["attack"][4]) * rateRes - 1f);
                                    elAtk[5] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["attack"][5]) * rateRes - 1f);
                                }
                            } catch { }
                            try {
                                if (itemData.ExcelData.ParamJson["property"]["status"]["element"]["defense"] != null) {
                                    // Defense element slots use the same count-scaled deviation
                                    // formula as attack.
                                    elDef[0] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["defense"][0]) * rateRes - 1f);
                                    elDef[1] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["defense"][1]) * rateRes - 1f);
                                    elDef[2] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["defense"][2]) * rateRes - 1f);
                                    elDef[3] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["defense"][3]) * rateRes - 1f);
                                    elDef[4] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["defense"][4]) * rateRes - 1f);
                                    elDef[5] += count * (((float)itemData.ExcelData.ParamJson["property"]["status"]["element"]["defense"][5]) * rateRes - 1f);
                                }
                            } catch { }
                        }
                    } else if (itemData.parentNo != 0) {
                        // フォルダ内アイテムの勘定なし
                        if (folder != null && folder.ExcelData.ParamJson["property"].GetOrDefault<bool>("in_item_status_count", false)) continue;

                        // フォルダのステータス
                        if (itemData.ExcelData.ParamJson["property"]["folder_status"] == null) continue;

                        // Reached for items inside a folder that grant no direct status. They are
                        // skipped when their folder sets in_item_status_count, because that folder
                        // already folds its content count into its own multiplier. They are also
                        // skipped when they lack folder_status. The folder's tag chooses which
                        // entries apply.
                        string tag = string.Empty;
                        if (folder != null && folder.ExcelData.ParamJson["property"] != null) {
                            tag = folder.ExcelData.ParamJson["property"].GetOrDefault<string>("tag", string.Empty);
                        }
                        // An entry contributes only when its folder_status_tag equals the
                        // containing folder's tag. Several matching entries each add their share.
                        foreach (JToken childData in itemData.ExcelData.ParamJson["property"]["folder_status"]) {
                            string folder_tag = childData.GetOrDefault<string>("folder_status_tag", string.Empty);
                            if (folder_tag != tag) continue;

                            // 攻撃/防御
                            try { playerClass.adjust.attackItem += Mathf.FloorToInt(childData["status"].GetOrDefault<int>("attack", 0) * rateAtk); } catch { }
                            try { playerClass.adjust.defenseItem += Mathf.FloorToInt(childData["status"].GetOrDefault<int>("defense", 0) * rateDef); } catch { }
                            // Moves to the next folder_status entry when this one has no element
                            // block and the rate is 1.
                            if (childData["status"]["element"] == null && rateRes == 1) continue;

                            // 属性
                            if (childData["status"]["element"] != null) {
                                try {
                                    if (childData["status"]["element"]["attack"] != null) {
                                        // Same deviation formula as above, with no count
                                        // multiplier, applied once per matching entry.
                                        elAtk[0] += (((float)childData["status"]["element"]["attack"][0]) * rateRes - 1f);
                                        elAtk[1] += (((float)childData["status"]["element"]["attack"][1]) * rateRes - 1f);
                                        elAtk[2] += (((float)childData["status"]["element"]["attack"][2]) * rateRes - 1f);
                                        elAtk[3] += (((float)childData["status"]["element"]["attack"][3]) * rateRes - 1f);
                                        elAtk[4] += (((float)childData["status"]["element"]["attack"][4]) * rateRes - 1f);
                                        elAtk[5] += (((float)childData["status"]["element"]["attack"][5]) * rateRes - 1f);
                                    }
                                } catch { }
                                try {
                                    if (childData["status"]["element"]["defense"] != null) {
                                        elDef[0] += (((float)childData["status"]["element"]["defense"][0]) * rateRes - 1f);
                                        elDef[1] += (((float)childData["status"]["element"]["defense"][1]) * rateRes - 1f);
                                        elDef[2] += (((float)childData["status"]["element"]["defense"][2]) * rateRes - 1f);
                                        elDef[3] += (((float)childData["status"]["element"]["defense"][3]) * rateRes - 1f);
                                        elDef[4] += (((float)childData["status"]["element"]["defense"][4]) * rateRes - 1f);
                                        elDef[5] += (((float)childData["status"]["element"]["defense"][5]) * rateRes - 1f);
                                    }
                                } catch { }
                            }
                        }
                    }
                }
                // Turns the multipliers into integers on a base of 100. A multiplier of 1.3 gives
                // round(130) = 130, and 0.75 gives 75.
                for (int i = 0; i < 6; i++) {
                    playerClass.elementAttack[i] = Mathf.RoundToInt(playerClass.elementAttack[i] * elAtk[i]);
                    playerClass.elementDefense[i] = Mathf.RoundToInt(playerClass.elementDefense[i] * elDef[i]);
                }
            }


            // Runs after both passes so it sees the final element values, whether or not the item
            // pass ran.
            playerClass.UpdateElement();

            // Refreshes the armament display with the newly computed values.
            MonoSingleton<PlayerDispManager>.instance.UpdateArmament();


            // 武芸を使うインターフェース的な所
            int braveMax = 0;
            // The brave maximum is the sum of BraveGuage over equipped slots that hold a fang, so
            // fangs of 2 and 3 give 5. The configuration key below can replace that sum outright.
            foreach (RogueLib.PLAYER.FANG curFang in playerClass.equippedFangs) {
                if (curFang.fang != null) {
                    braveMax += curFang.fang.BraveGuage;
                }
            }
            braveMax = Configure.GetInt("ralnerex.DebugBraveMax", braveMax);
            playerClass.maxBraveGuage = braveMax;
            // A smaller maximum, such as after unequipping a fang, must not leave the stored chain
            // count above it.
            if (playerClass.braveChainCount > playerClass.maxBraveGuage) {
                playerClass.braveChainCount = playerClass.maxBraveGuage;
            }

            // The gauge is pushed after clamping, so it never shows more charge than its maximum.
            BraveChainGuage bcg = MonoSingleton<BraveChainGuage>.instance;
            bcg.MaxGuage = playerClass.maxBraveGuage;
            bcg.Guage = playerClass.braveChainCount;
            bcg.AttackBonus = playerClass.braveChainBonus();
        }

        /// <summary>
        /// Lua entry point. It always treats the kill as a normal kill, so fang and gold rewards
        /// apply.
        /// </summary>
        public void KilledEnemyFromLua(int enemyNo) {
            KilledEnemy(enemyNo, true);
        }

        /// <summary>
        /// Handles one enemy death. A self-scoped on-die skill may run first and can cancel the
        /// death. After that the enemy is marked dead, rock-type enemies take a short path, and all
        /// others go through messages, experience, gold, fang and item rewards, kill drain, the map
        /// death event, the on-die skill and the brave skill check.
        /// </summary>
        public void KilledEnemy(int enemyNo, bool normalFlag = true, bool killByPlayer = true) {
            EnemyClass target = EnemyManager.Instance.enemyClasses[enemyNo];
            bool alreadyDead = false;

            // The enchant command is searched with spaces stripped, so "scope" : "self" also
            // matches. A self-scoped skill runs before Dead so a revive can stop everything below.
            // alreadyDead then stops CheckSkillOnDie from running a second time.
            if (!playerClass.IsDead && target.ExcelData.EnchantAttackCommand.Replace(" ", string.Empty).Contains("\"scope\":\"self\"")) {
                CheckSkillOnDie(target);
                if (!target.IsDead) {
                    // 蘇生を受けた場合
                    return;
                }
                alreadyDead = true;
            }
            // Past this point the death is final, so the enemy is removed from EnemyManager's live
            // state before any rewards.
            EnemyManager.Instance.Dead(enemyNo);

            playerClass.isLockDirectionFlag = false;


            // The death sound is chosen per enemy from its data, and is played for every kill that
            // gets this far.
            Helper.AddSE(target.ExcelData.DeadSoundName);

            // A samurai gains one brave chain per kill, before any rewards are processed.
            if (isSamurai()) {
                AddBraveChain();
            }

            int num;
            // flag3 gates the experience message and flag2 gates the gold message and coin sound.
            // NotREWORD turns off both messages, but the experience and gold are still added.
            bool flag2 = true;
            bool flag3 = true;
            string messageId = "P04";
            if (target.IsDriverParam("NotREWORD")) {
                flag2 = false;
                flag3 = false;
            }
            // A Destroy entry in the Message driver parameters replaces the message id written
            // into dataYml. It also stops the killed-enemy counter below.
            var driverParams = target.GetDriverParam("Message");
            if (driverParams.ContainsKey("Destroy")) {
                messageId = driverParams["Destroy"];
            }

            // Rock-type enemies post only their own message. They still count toward kills in the
            // turn, kill bonus, on-kill and on-die skills, but get no experience, gold, fang, item
            // drop, drain or map death event.
            if (target.IsContainsDriverParam("ROCK")) {
                Helper.Add(new DATA("P117", StringBufferTemporary.Sbt.i + "{\"0\":\"" + target.Name + "\"}") {
                    targetNo = enemyNo
                });
                playerClass.killCountInTurn++;
                calcKillBonus(target.haveExperience);
                if (target.IsLastAttackedPlayer) {
                    CollectInvokePskills("on_kill", target: target);
                }
                if (!playerClass.IsDead && !alreadyDead) {
                    CheckSkillOnDie(target);
                }
                CheckBraveSkill();
                return;
            }



            // The message id is carried in dataYml with a fixed addTime of 3000, and the display
            // name comes from ExcelDataManager rather than target.Name.
            DATA data = new DATA(ACTION.NONE, "P04", StringBufferTemporary.Sbt.i + "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(target.excelId) + "\"}", string.Empty);
            data.dataYml = "{\"messageId\":\"" + messageId + "\",\"addTime\":3000}";
            data.targetNo = enemyNo;


            // On a normal kill of a fang holder, the fang number and its plus flag ride on the
            // same death message.
            if (normalFlag && target.haveFangNo > 0) {
                data.itemNo = target.haveFangNo;
                data.eventNo = target.IsFangHasPlusValue ? 1 : 0;

            }
            data.FromToDirection(playerClass.position, target.position, playerClass.direction);
            Helper.Add(data);


            // Counting happens only when no Destroy override changed the message id.
            if (messageId == "P04") {
                playerClass.CountupKilledEnemy();
            }



            // Fangs count as all bursted when every one of the first three slots holding a fang is
            // bursted. Empty slots don't block this, so with no fangs equipped the bonus applies.
            bool _allBursted = true;
            for (int _ibf = 0; _ibf < 3; _ibf++) {
                if (!playerClass.equippedFangs[_ibf].bursted
                    && playerClass.equippedFangs[_ibf].fang != null
                    ) {
                    _allBursted = false;
                }
            }


            // The bonus multiplier comes from configuration, defaulting to 1.5 when all fangs are
            // bursted and fixed at 1.0 otherwise.
            float allBurstedExpBonus = _allBursted ? Configure.GetFloat("Game.AllBurstedExpBonus", 1.5f) : 1.0f;

            // Experience is truncated to an int. Example: 7 * 1.5 * 1.0 = 10.5 becomes 10. The
            // amount AddExperience returns, not the requested one, is what gets shown.
            int num2 = playerClass.AddExperience((int)((float)target.haveExperience * allBurstedExpBonus * playerClass.expRate));
            if (num2 > 0 && flag3) {
                DATA data2 = new DATA(ACTION.NONE, "P05", StringBufferTemporary.Sbt.i + "{\"0\":\"" + num2 + "\"}", string.Empty);
                data2.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(data2);
            }


            // Gold is paid only on normal kills, and the amount AddGold reports is the one
            // displayed.
            if (normalFlag && target.gold > 0) {
                int num3 = playerClass.AddGold(target.gold);
                if (num3 > 0) {
                    if (flag2) {
                        Helper.AddSE("getCoin");
                        DATA data3 = new DATA("P15", StringBufferTemporary.Sbt.i + "{\"0\":\"" + num3 + "\"}");
                        data3.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(data3);
                    }
                    Helper.Add(ACTION.NOTIFICATION, "S13");
                }
            }
            // In this mode every kill adds one gold, normal or not, with a notification but no
            // message.
            if (isHellHeim) {
                playerClass.AddGold(1);
                Helper.Add(ACTION.NOTIFICATION, "S13");
            }
            // Records the dropped fang with its level and plus stats and raises the fang counter.
            // Non-normal kills get no fang.
            if (normalFlag && target.haveFangNo > 0) {
                playerClass.fang++;
                playerClass.getFangs.Add(new DropFangs {
                    EnemyId = target.haveFangNo,
                    Level = target.haveFangLevel,
                    PlusHp = target.haveFangPlusHp,
                    PlusAttack = target.haveFangPlusAttack,
                    PlusDefense = target.haveFangPlusDefense
                });
                DATA data4 = new DATA("P71");
                data4.itemNo = target.haveFangNo;
                data4.FromDirection(playerClass.position, playerClass.direction);
                Helper.Add(data4);
                Helper.Add(ACTION.NOTIFICATION, "S13");
            }
            // A held item is resolved by dropEnemyItem, either into the player's inventory or onto
            // the enemy's cell.
            num = target.haveItemNo;
            if (num != 0) {
                dropEnemyItem(target.position, num, normalFlag);
            }
            // Both the rock branch and this one count the kill and apply the kill bonus from the
            // enemy's experience value.
            playerClass.killCountInTurn++;
            calcKillBonus(target.haveExperience);

            if (!playerClass.IsDead) {
                if (target.IsLastAttackedPlayer) {
                    CollectInvokePskills("on_kill", target: target);
                }
                // Kill drain needs a player kill, an enemy without NotDrain, and the player below
                // maximum HP.
                if (!target.IsContainsDriverParam("NotDrain") && target.IsLastAttackedPlayer && playerClass.hitPoint < playerClass.maxHitPoint) {
                    // 命吸収を発動するかどうか
                    int percent = 0;
                    string fangName = string.Empty;
                    string skillName = string.Empty;

                    // Percentages from every equipped KILLDRAIN fang are added up, using BurstPow
                    // for bursted fangs. The message names only the last matching fang.
                    foreach (PLAYER.FANG pf in playerClass.equippedFangs) {
                        if (pf != null && pf.fang != null && pf.fang.PSkill != null
                            && pf.fang.PSkill.Param == "KILLDRAIN") {
                            if (pf.bursted) {
                                percent += pf.fang.PSkill.BurstPow;
                            } else {
                                percent += pf.fang.PSkill.Pow;
                            }
                            fangName = pf.fang.Name;
                            skillName = pf.fang.PSkill.Name;
                        }
                    }

                    if (percent > 0) {
                        // Integer heal, capped at the missing HP. Example: maximum 200 at 15%
                        // gives 30, but at 185 HP it is capped to 15.
                        int num4 = playerClass.maxHitPoint * percent / 100;
                        if (playerClass.hitPoint + num4 > playerClass.maxHitPoint) {
                            num4 = playerClass.maxHitPoint - playerClass.hitPoint;
                        }
                        playerClass.hitPoint += num4;
                        soulInvoke(fangName, skillName);
                        Helper.Add("P147", StringBufferTemporary.Sbt.i + "{\"0\":\"" + playerClass.name + "\",\"1\":\"" + num4.ToString() + "\"}");
                    }
                }
            }

            // Runs map event commands tied to this enemy's death at its cell.
            MapManager.Instance.ExecuteEventCommandForEnemyDead(target.position.x, target.position.y, target.excelId);

            // Skipped when the early self-scoped path already ran the on-die skill.
            if (!playerClass.IsDead && !alreadyDead) {
                CheckSkillOnDie(target);
            }
            // Runs last, so brave skills see the chain count already raised for this kill.
            CheckBraveSkill();
        }

        //マップに入った際にゾーン255のチェック
        public void CheckBraveZoneSoul() {
            // Only samurai use zone souls. Each on_brave_zone skill needs enough brave chain, then
            // rolls its probability separately for every cell its scope finds within range 255.
            // Enemy cells that pass get the special executed on them.
            if (isSamurai()) {
                bool showedMessage = false;

                // ゾーン牙ソウル発動
                foreach (var result in CollectSkills("on_brave_zone")) {
                    // Reset per skill, so each skill shows its message and effect once, on its
                    // first affected enemy.
                    showedMessage = false;
                    Special sp = result.Special;
                    if (playerClass.braveChainCount < result.Param.GetOrDefault("need_brave", 0)) continue;

                    MapManager mm = MapManager.Instance;
                    foreach (POINT p in sp.Scope.FindTargets(playerClass.position, playerClass.direction, 255)) {
                        // The debug configuration flag bypasses the probability roll so every
                        // target is hit.
                        if (!RogueDataManager.Random.Probability(sp.Prob) && !Configure.GetBool("Game.DebugAlwaysInvokeSoul", false)) {
                            continue;
                        }

                        // An enemy number of 0 marks a cell with no enemy, and a missing game
                        // object is skipped as well.
                        byte enemyno = mm.mapArray[p.x, p.y].enemyNo;

                        if (enemyno == 0) continue;
                        GameObject go = MonoSingleton<GameManager>.instance.enemyObjectArray[enemyno];
                        if (go == null) continue;

                        if (!showedMessage) {
                            showedMessage = true;
                            SpecialUtil.ShowMessage("P181", result.Fang.Name, result.Fang.PSkill.Name);
                            Helper.Do(() => {
                                SoundManager.PlaySE("zone_soul");
                                MonoSingleton<PlayerDispManager>.instance.SkillSquarePlayer();
                                return 0f;
                            });
                        }

                        // The path is drawn only when both configuration flags are on. The special
                        // still executes either way.
                        if (Configure.GetBool("DF-1973", false) && Configure.GetBool("FloorFlash.PlayerSkill", false)) {
                            sp.ShowPath();
                        }
                        // Executes against this one cell from the player's position and facing.
                        sp.Execute(playerClass.position, new List<POINT> { p }, playerClass.direction);
                    }
                }
            }
        }

        /// <summary>
        /// Each on_brave_chain skill fires at most once per turn per seqID, and only once the chain
        /// count reaches its need_brave (default 0). The flag is set in beforeAction, so the filter
        /// rejects that skill again for the rest of the turn.
        /// </summary>
        private void CheckBraveSkill() {
            if (isSamurai()) {
                Predicate<CollectSkillsResult> filter = r => {
                    if (playerClass.braveSkillsInTurn[r.seqID]) return false;
                    return playerClass.braveChainCount >= r.Param.GetOrDefault("need_brave", 0);
                };
                CollectInvokePskills("on_brave_chain", filter: filter, beforeAction: r => {
                    playerClass.braveSkillsInTurn[r.seqID] = true;

                    SpecialUtil.ShowMessage("P180", r.Fang.Name, r.PassiveSkill.Name);
                    Helper.Do(delegate {
                        SoundManager.PlaySE("brave_skill");
                        MonoSingleton<PlayerDispManager>.instance.SetSlash(0);
                        MonoSingleton<PlayerDispManager>.instance.ZoneSoulSquarePlayer();
                        return 0f;
                    });
                });
            }
        }

        /// <summary>
        /// Raises the chain count by n, capped at the maximum. With maximum 5, count 4 and n 3 the
        /// result is 5. The count and bonus are captured now for the delayed animation, which may
        /// run after later changes.
        /// </summary>
        public void AddBraveChain(int n = 1) {
            playerClass.braveChainInTurn = true;
            playerClass.braveChainCount = Math.Min(playerClass.maxBraveGuage, playerClass.braveChainCount + n);
            int chainCount = playerClass.braveChainCount;
            float chainBonus = playerClass.braveChainBonus();

            Helper.Do(delegate {
                MonoSingleton<PlayerDispManager>.instance.AttackSquarePlayer();
                SoundManager.PlaySE("brave_charging");
                MonoSingleton<BraveChainGuage>.instance.Show();

                // Stamps the frame so a late-finishing animation from an older charge cannot
                // overwrite a newer gauge value.
                int now = Time.frameCount;

                GameObject flyingBraveCharge = MonoSingleton<PlayerDispManager>.instance.flyingBraveCharge;

                // After 0.3 seconds a copy of the charge sprite flies from above the player to the
                // ball for this chain count (index chainCount - 1).
                MonoSingleton<GameEffectCreator>.instance.Delay(0.3f, () => {
                    GameObject sprite = GameObject.Instantiate(flyingBraveCharge.gameObject);
                    var from = MonoSingleton<PlayerDispManager>.instance.transform.TransformPoint(new Vector3(0, 80));
                    var to = MonoSingleton<BraveChainGuage>.instance.Balls[chainCount - 1].transform.position;

                    sprite.transform.parent = MonoSingleton<GameManager>.instance._UIEffectRoot.transform;
                    sprite.transform.localScale = Vector3.one;
                    sprite.transform.position = from;

                    sprite.SetActive(true);

                    var tp = sprite.GetComponent<TweenPosition>();
                    tp.worldSpace = true;
                    tp.from = from;
                    tp.to = to;
                    tp.onFinished.Add(new EventDelegate(() => {
                        SoundManager.PlaySE("brave_charged");
                        MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("Effect162_ChargeBrave", MonoSingleton<BraveChainGuage>.instance.gameObject, (s) => {
                            s.transform.position = to;
                        });
                        // The copy exists only for the flight and is destroyed once the tween
                        // finishes.
                        GameObject.DestroyObject(sprite);
                        var g = MonoSingleton<BraveChainGuage>.instance;
                        // The gauge updates only if no later change stamped it, which keeps the
                        // newest count and bonus on screen.
                        if (g.LastChangedAt < now) {
                            g.Guage = chainCount;
                            g.AttackBonus = chainBonus;
                            g.LastChangedAt = now;
                        }
                    }));

                    // The gear lock is activated once the flight has started.
                    MonoSingleton<GameManager>.instance._playerManager.gearLock.SetActive(true);
                });

                return 0f;
            });
        }

        /// <summary>
        /// Fires an enemy's on-die skill when it has SKILL_ON_DIE, is not silenced by either flag,
        /// and passes a roll at EnchantAttackStatusRate. STONES enemies skip EnchantInvoke but
        /// still use the skill.
        /// </summary>
        private void CheckSkillOnDie(EnemyClass target) {
            if (target.IsDriverParam("SKILL_ON_DIE") && !target.IsSilence && !target.IsSilence2 && RogueDataManager.Random.Probability(target.ExcelData.EnchantAttackStatusRate)) {
                if (!target.HasAttribute("STONES")) {
                    target.EnchantInvoke();
                }
                if (target.ExcelData.EnchantAttackName != string.Empty) {
                    // Names containing "@" go through an E05 message. Other names are used as a
                    // format string with the enemy name as {0}.
                    if (target.ExcelData.EnchantAttackName.Contains("@")) {
                        DATA data = new DATA("E05", StringBufferTemporary.Sbt.i + "{\"0\":\"" + target.Name + "\",\"1\":\"" + target.ExcelData.EnchantAttackName + "\"}");
                        data.targetNo = target.enemyNo;
                        data.FromToDirection(target.position, target.position, target.direction);
                        Helper.Add(data);
                    } else {
                        Helper.Do(delegate {
                            MonoSingleton<GameManager>.instance.AddMessage(string.Format(target.ExcelData.EnchantAttackName, target.Name));
                            return 0f;
                        });
                    }
                }
                target.UseSkill(target.ExcelData.EnchantAttackCommand, null);
            }
        }

        /// <summary>
        /// Resolves an enemy's held item. On normal kills, money becomes gold, arrows go to the
        /// quiver while under 99, and any other non-fang item is offered to the bag. Whatever is
        /// not taken, including every item from non-normal kills, is placed on the enemy's cell if
        /// that cell is ready.
        /// </summary>
        private void dropEnemyItem(POINT dropPosition, int itemNo, bool normalFlag) {
            MAP.ITEM.DATA[] array = RogueEngine.Instance.mapManager.FindItem(itemNo);
            ItemData itm = RogueEngine.Instance.mapManager.ItemFirst(array);
            if (normalFlag) {
                // The money item is removed from the map even when AddGold reports zero.
                if (itm.ExcelData.FittingType == "money") {
                    int num = playerClass.AddGold(itm.stackCount);
                    if (num != 0) {
                        Helper.AddSE("getCoin");
                        DATA data = new DATA("P07", StringBufferTemporary.Sbt.i + "{\"0\":\"" + itm.JudgedName + "\"}");
                        data.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(data);
                        Helper.Add(ACTION.NOTIFICATION, "S13");
                    }
                    MapManager.Instance.RemoveItem(array);
                    return;
                }
                if (itm.ExcelData.FittingType.Contains("arrow")) {
                    // At 99 or more arrows, the arrow falls through to the map-drop step below.
                    if (playerClass.arrow < 99) {
                        playerClass.AddArrow(itm.stackCount);
                        Helper.AddSE("getItem");
                        DATA data2 = new DATA("P07", StringBufferTemporary.Sbt.i + "{\"0\":\"" + itm.JudgedName + "\"}");
                        data2.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(data2);
                        data2 = new DATA("P26", StringBufferTemporary.Sbt.i + "{\"0\":\"" + itm.JudgedName + "\"}");
                        data2.FromDirection(playerClass.position, playerClass.direction);
                        Helper.Add(data2);
                        Helper.Add(ACTION.NOTIFICATION, "S13");
                        MapManager.Instance.RemoveItem(array);
                        return;
                    }
                }
                else if (!itm.ExcelData.FittingType.Contains("fang") && AddItemFromEnemy(array)) {
                    // Only items that AddItemFromEnemy accepted are removed here. Rejected ones
                    // drop to the map.
                    MapManager.Instance.RemoveItem(array);
                    return;
                }
            }
            // If the cell cannot take an item, nothing is released here.
            if (MapManager.Instance.IsItemPutDownReady(dropPosition.x, dropPosition.y)) {
                MapManager.Instance.ReleaseItemFromEnemy(array, dropPosition, dropPosition);
            }
        }

        /// <summary>
        /// Lua entry point. It always calls positionTeleport with false.
        /// </summary>
        public void positionTeleportFromLua() {
            positionTeleport(false);
        }
    }
}
