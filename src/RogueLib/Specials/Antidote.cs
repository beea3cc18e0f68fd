/*
 * Cures poison on each target and reports the result, except that a target carrying the
 * "POISON_DAMAGE" driver parameter takes damage of the special's amount instead.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("antidote")]
	class Antidote : Special {
        public Antidote() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.ANTIDOTE;
            }
        }

        public override void ShowEffect() {
            Delay = SpecialUtil.TestEffect(Scope, "24_EffectAntidote", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
			// This check runs before the poison check, so such a target is damaged even while
			// poisoned and is never cured here.
			if (target.IsDriverParam("POISON_DAMAGE")) {
                target.AddDamage(fromCharacter, amount);
                return;
			}

            // 毒状態の場合は効果を適用
            // 毒状態にないなら、メッセージだけ表示
            if (target.IsPoison) {
                target.ClearPoison();
                COMMAND.Helper.Add("P66", "{\"0\":\"" + target.Name + "\"}");
            } else {
                COMMAND.Helper.Add("P133", "{\"0\":\"" + target.Name + "\"}");
            }
        }
    }
}
