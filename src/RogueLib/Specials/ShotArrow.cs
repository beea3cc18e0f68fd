/*
 * Handles an arrow hit fired by the player in the adventure scene; for other casters or scenes it
 * does nothing. Damage starts from the basic damage and may trigger soul invocations for attribute
 * and bow bonuses. It is then scaled by the bow factors found by GetAmplify before being applied.
 * Each hit counts as item use and counts one shot, and the first hit handled by an instance also
 * lowers equipped fang skill cooldowns by one.
 */
using RenriRia.CS;
using RogueLib.UTIL.Json;
using System;

namespace RogueLib.Specials {

    [RogueLib.SpecialID("shot_arrow")]
    class ShotArrow : Special {
        // スキルクールダウンの短縮を一度だけ行うためのフラグ
        private bool charged = false;

        public ShotArrow() {}

        public override void EffectToCharacter(CharacterData target) {
            if (fromCharacter.Type != CharacterType.Player) {
                return;
            }

            // 冒険モード
            if (DfangUtil.GetSceneName() == "03_Game") {
                DamageInfo damage = CalcBasicDamage(target);
                // 属性弱点特効称号かどうかをチェック
                if (damage.IsAmplifiedByAttribute && targetFang != null) {
                    // Any parameter entry whose string form begins with a quoted amplify key other
                    // than amplify_area triggers a single soul invocation for the target fang.
                    foreach (object o in param) {
                        if (o.ToString().StartsWith("\"amplify") && ! o.ToString().StartsWith("\"amplify_area")) {
                            PlayerManager.Instance.SoulInvoke(targetFang.Name, targetFang.PSkill.Name);
                            break;
                        }
                    }
                }
                // 弓のパワーアップ称号をチェック
                AmplifyInfo amplifyInfo = new AmplifyInfo(string.Empty, string.Empty, 0.60f, 0.00f);
                amplifyInfo = GetAmplify("on_bow_power", amplifyInfo, target);
                if (amplifyInfo.amplifyRate > 0.00f) {
                    PlayerManager.Instance.SoulInvoke(amplifyInfo.fangName, amplifyInfo.pSkillName);
                }
                // 最終的なダメージ量 = 基本ダメージ * 基本倍率 * (1 + 弓のパワーアップ称号の増幅率)
                damage.BaseNum *= amplifyInfo.baseRate * (1.00f + amplifyInfo.amplifyRate);

                // ダメージ
                target.AddDamage(fromCharacter, damage);

                // アイテム使用扱いにし、矢の発射回数をカウント
                PlayerClass player = fromCharacter as PlayerClass;
                player.IsUsedItem = true;
                player.CountupShotArrow();
                if (!charged) {
                    charged = true;  // 装備ファングのスキルクールダウンを一度だけ短縮する
                    if (!player.IsInvisible && !player.IsInvincible) {
                        // Each of the three slots with a skill and a positive cooldown drops by 1,
                        // and one idle command is queued per slot lowered. An invisible or
                        // invincible player gets no reduction, and since the flag is already set,
                        // this instance gives no later chance.
                        for (int i = 0; i < 3; ++i) {
                            var fang = player.equippedFangs[i];
                            if (fang == null || fang.fang == null || (object)fang.fang.Skill == null)
                                continue;
                            if (fang.skillCooldown <= 0)
                                continue;
                            --fang.skillCooldown;

                            COMMAND.Helper.Add(COMMAND.ACTION.IDLE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the highest base rate and the highest amplifier among the event's passive skills.
        /// From the default 0.6 and 0, a skill with pow 80 and amplifier 0.25 gives 0.8 and 0.25,
        /// so damage is multiplied by 0.8 × 1.25 = 1.0. The fang and skill names change only when a
        /// larger amplifier also asks for a flash.
        /// </summary>
        private AmplifyInfo GetAmplify(string eventName, AmplifyInfo amplifyInfo, CharacterData target) {
            var passiveSkills = PlayerManager.Instance.CollectPassiveSkills(eventName);
            foreach (var pair in passiveSkills) {
                if (amplifyInfo.baseRate < pair.Special.pow / 100.0f) {
                    amplifyInfo.baseRate = pair.Special.pow / 100.0f;
                }
                var info = pair.Special.AmplifyDamage(target);
                if (amplifyInfo.amplifyRate < info.Amplifier) {
                    amplifyInfo.amplifyRate = info.Amplifier;
                    if (info.ShowFlash == true) {
                        amplifyInfo.fangName = pair.Fang.Name;
                        amplifyInfo.pSkillName = pair.PSkill.Name;
                    }
                }
            }
            return amplifyInfo;
        }

        // ダメージ増幅情報を保持する（弓のパワーアップ称号）
        struct AmplifyInfo {
            public AmplifyInfo(string _fangName, string _pSkillName, float _baseRate, float _amplifyRate) {
                fangName = _fangName;
                pSkillName = _pSkillName;
                baseRate = _baseRate;
                amplifyRate = _amplifyRate;
            }
            public string fangName { get; set; }
            public string pSkillName { get; set; }
            public float baseRate { get; set; }
            public float amplifyRate { get; set; }
        }
    }
}
