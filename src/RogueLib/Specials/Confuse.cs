/*
 * Holds three confusion specials that share one apply sequence. A "strong" effect parameter
 * selects a dedicated effect, and the message key depends on GameManager.IsUnity. A player target
 * also loses its turn; then confusion is set for the special's turn count and the status icon is
 * refreshed. Confuse skips sleeping players and targets protected against "CONFUSE". confuse_force
 * applies on a successful "rate" roll or when the target is unprotected, and BraveConfuse passes
 * one of each to ExecuteBraveStatus.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("confuse")]
    class Confuse : Special {
        public Confuse() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.CONFUSE;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlashWood");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 睡眠中のプレーヤーには効果なし
            if (target is PlayerClass && target.IsSleep) {
                return;
            }
            // 混乱無効化チェック
            if (target.IsProtected("CONFUSE", true)) {
                return;
            }

            string effectName;
            // Only the exact value "strong" changes the effect, and that name is used as written
            // rather than through GetEffectName. Any other value, or none, uses the regular
            // confusion effect.
            if (param["effect"] != null && (string)param["effect"] == "strong") {
                effectName = "78_EffectConfuseStrong";
            } else {
                effectName = GetEffectName("37_EffectConfuse");
            }
            string message;
            if (MonoSingleton<GameManager>.instance.IsUnity) {
                message = StringManager.Format("P179", target.Name);
            } else {
                message = StringManager.Format("P62", target.Name);
            }
            SpecialUtil.ShowEffect(target.position, effectName, GetSoundName("trapPitfall"), 0.2f, message);
            // Only player targets skip a turn here; other characters just receive the confusion
            // status.
            if (target is PlayerClass) {
                target.SkipTurn();
            }
            target.UpdateConfuse(turn);
            target.UpdateStatusIcon();
        }
    }

    [RogueLib.SpecialID("confuse_force")]
    class confuse_force : Special {
        public confuse_force() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.CONFUSE;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlashWood");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 混乱状態の強制付与があった場合の処理
            // 確率に当たるか、混乱無効でなければ付与する
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || ! target.IsProtected("CONFUSE", true)) {
                string effectName;
                if (param["effect"] != null && (string)param["effect"] == "strong") {
                    effectName = "78_EffectConfuseStrong";
                } else {
                    effectName = GetEffectName("37_EffectConfuse");
                }
                string message;
                if (MonoSingleton<GameManager>.instance.IsUnity) {
                    message = StringManager.Format("P179", target.Name);
                } else {
                    message = StringManager.Format("P62", target.Name);
                }
                SpecialUtil.ShowEffect(target.position, effectName, GetSoundName("trapPitfall"), 0.2f, message);
                if (target is PlayerClass) {
                    target.SkipTurn();
                }
                target.UpdateConfuse(turn);
                target.UpdateStatusIcon();
            }
        }
    }

    // 混乱状態である確率が高く混乱以外の状態異常も付与する混乱攻撃
    [RogueLib.SpecialID("brave_confuse")]
    class BraveConfuse : Special {
        public BraveConfuse() {}

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlashWood");
        }

        public override void EffectToCharacter(CharacterData target) {
            ExecuteBraveStatus(new Confuse(), new confuse_force(), target);
        }
    }
}
