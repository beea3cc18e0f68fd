/*
 * Holds three bind specials. Bind applies the bind status for the special's turn count unless the
 * target is a sleeping player or is protected against "BIND". bind_force applies it when a
 * probability roll succeeds or the target is not protected. BraveBind hands one new instance of
 * each to ExecuteBraveStatus.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("bind")]
    class Bind : Special {
        public Bind() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.BIND;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlashWood", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 睡眠中のプレーヤーには効果なし
            if (target is PlayerClass && target.IsSleep) {
                return;
            }
            // 拘束無効化チェック
            if (target.IsProtected("BIND", true)) {
                return;
            }

            string message = StringManager.Format("P161", target.Name);
            SpecialUtil.ShowEffect(target.position, GetEffectName("Effect194_NewTrapBind"), GetSoundName(null), 0.2f, message);
            target.UpdateBind(turn);
            target.UpdateStatusIcon();
        }
    }

    [RogueLib.SpecialID("bind_force")]
    class bind_force : Special {
        public bind_force() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.BIND;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlashWood", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // 拘束状態の強制付与があった場合の処理
            // 確率に当たるか、拘束無効でなければ付与する
            if (RogueDataManager.Random.Probability(param.GetOrDefault("rate", 50)) || ! target.IsProtected("BIND", true)) {
                string message = StringManager.Format("P161", target.Name);
                SpecialUtil.ShowEffect(target.position, GetEffectName("Effect194_NewTrapBind"), GetSoundName(null), 0.2f, message);
                target.UpdateBind(turn);
                target.UpdateStatusIcon();
            }
        }
    }

    // 拘束状態である確率が高く拘束以外の状態異常も付与する拘束攻撃
    [RogueLib.SpecialID("brave_bind")]
    class BraveBind : Special {
        public BraveBind() {}

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlashWood", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            ExecuteBraveStatus(new Bind(), new bind_force(), target);
        }
    }
}
