/*
 * Holds three hallucination specials. Hallucinatory never affects a player: a sleeping player is
 * skipped silently and an awake one only gets message P127. Other targets, unless protected
 * against "HALLUCINATORY", get the effect, message P162 and the status for the special's turn
 * count. hallucinatory_force applies the status on a successful "rate" roll or to an unprotected
 * target, and BraveHallucinatory passes one of each to ExecuteBraveStatus.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("hallucinatory")]
    class Hallucinatory : Special {
        public Hallucinatory() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.HALLUCINATORY;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 睡眠中のプレーヤーには効果なし
            if (target is PlayerClass && target.IsSleep) {
                return;
            }
            if (target is PlayerClass) {
                SpecialUtil.ShowMessage("P127");
                return;
            }
            // 幻惑無効化チェック
            if (target.IsProtected("HALLUCINATORY", true)) {
                return;
            }

            string message = StringManager.Format("P162", target.Name);
            SpecialUtil.ShowEffect(target.position, GetEffectName("25_EffectHallucinatory"), GetSoundName("trapPitfall"), 0.2f, message);
            target.UpdateHallucinatory(turn);
            target.UpdateStatusIcon();
        }
    }

    [RogueLib.SpecialID("hallucinatory_force")]
    class hallucinatory_force : Special {
        public hallucinatory_force() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.HALLUCINATORY;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 幻惑状態の強制付与があった場合の処理
            // 確率に当たるか、幻惑無効でなければ付与する
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || ! target.IsProtected("HALLUCINATORY", true)) {
                string message = StringManager.Format("P162", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("25_EffectHallucinatory"), GetSoundName("trapPitfall"), 0.2f, message);
                target.UpdateHallucinatory(turn);
                target.UpdateStatusIcon();
            }
        }
    }

    // 幻惑状態である確率が高く幻惑以外の状態異常も付与する幻惑攻撃
    [RogueLib.SpecialID("brave_hallucinatory")]
    class BraveHallucinatory : Special {
        public BraveHallucinatory() {}

        public override void ShowEffect() {
            // This variant passes the floor flash for both effect arguments, where the other two
            // use the light effect first.
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlash", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            ExecuteBraveStatus(new Hallucinatory(), new hallucinatory_force(), target);
        }
    }
}
