/*
 * Restores hit points to living targets by the basic damage amount, raised for a player by
 * percentage bonuses, and queues the message, effect and sound. A target with the "HEAL_DAMAGE"
 * driver parameter is damaged by the same basic amount instead. The drain flag only switches the
 * message key from P63 to P195.
 */
using UnityEngine;
using RenriRia.CS;
using RogueLib.UTIL.Json;

namespace RogueLib.Specials {

    [RogueLib.SpecialID("heal")]
    class Heal : Special {
        public Heal() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.HEAL;
            }
        }

        public bool drain { get; set; }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        // HPが0の場合は回復しない
        public override void EffectToCharacter(CharacterData target) {
			// カースの処理
			if (target.IsDriverParam("HEAL_DAMAGE")) {
                COMMAND.Helper.Add(new COMMAND.DATA("P152") {
                    fromPosition = new POINT(target.position),
                    obj = new ShowEffectParam() {
                        EffectName = "70_EffectHealDamage",
                        SoundName = "heal_damage",
                        Delay = 0.2f
                    }
                });
                target.AddDamage(fromCharacter, CalcBasicDamageNum(target));
                return;
            }

            // 生物かどうかチェック
            if (target.hitPoint > 0) {
                int recoveryPoint = CalcBasicDamageNum(target);


                float pnum = 0f;
                var targetPlayer = target as PlayerClass;
                if (targetPlayer != null)
                {
                    pnum += targetPlayer.m.FangPowerCheck("CUREUP");
                    pnum += targetPlayer.m.CollectPassiveSkillSum("on_heal", true, true);
                }

                // The bonuses are percentages that are summed and applied once: 40 points with
                // bonuses totalling 25 gives 40 + 10 = 50, and the int cast drops any fraction.
                recoveryPoint += (int)(recoveryPoint * pnum / 100f);

                // The message shows the value AddHitPoint returns, not recoveryPoint.
                int plus_hp = target.AddHitPoint(recoveryPoint);
                string message = "P63";
                if (drain) {
                    message = "P195";
                }
                // The position is cloned so the deferred command shows the effect at the tile the
                // target stands on now, even if the target moves before the command runs.
                var position = (POINT)target.position.Clone();
                COMMAND.Helper.Do(() => {
                    MonoSingleton<GameManager>.instance.AddMessage(StringManager.Format(message, target.Name, plus_hp));
                    MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(GetEffectName("22_EffectHpUp"), position.x, position.y);

                    SoundManager.PlaySE(GetSoundName("recoveryHp"));

                    MonoSingleton<GameManager>.instance.UpdateStatus();

                    return 0.2f;
                });
            }
        }

        public override void SetElement() {
            element = "NONE";
        }
    }
}
