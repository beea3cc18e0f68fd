/*
 * Raises a target's power by the "rate" percentage for one turn more than the special's turn
 * count, with 255 kept as is. A weakened target only loses its weakness instead.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {
    [RogueLib.SpecialID("powerup")]
    class Powerup : Special {
        public Powerup() {}

        public override ELEMENT.TYPE elementType {
            get {
                return ELEMENT.TYPE.POWERUP;
            }
        }

        public override void ShowEffect() {
            SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            int powerup = param.GetOrDefault("rate", 0);
            SpecialUtil.ShowEffect(target.position, GetEffectName("40_EffectPowerup"), GetSoundName("equipItem"), 0.2f, StringManager.Format("P115", target.Name));

            if (target.IsWeakened) {
                target.ClearWeakened();
            } else if (turn == 255) {
                // A rate of 50 becomes a factor of 0.5; with turn 3, the power-up receives 4
                // turns.
                target.UpdatePowerUp(255, powerup / 100f);
            } else {
                target.UpdatePowerUp(turn + 1, powerup / 100f);
            }

            target.UpdateStatusIcon();
        }
    }
}
