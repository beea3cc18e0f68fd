/*
 * Fires one arrow effect from the caster for each straight path in the scope, each started 0.2
 * seconds after the one before, and deals basic damage with no element to each target.
 */
using UnityEngine;
using RenriRia.CS;
using RogueLib.UTIL.Json;
using DG.Tweening;

namespace RogueLib.Specials {

    [RogueLib.SpecialID("artemis_arrow")]
    class ArtemisArrow : Special {
        public ArtemisArrow() {}

        public override void ShowEffect() {
            float effectDelay = 0.0f;
            Scope.StraightPaths.ForEach(path => {
                MonoSingleton<GameEffectCreator>.instance.Delay(
                    effectDelay,
                    () => {
                        MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(GetEffectName("80_EffectArtemisArrow"), from.x, from.y, (GameObject effect) => {
                            DIRECTION direction = DirectionHelper.CalcDirectionLong(path.From, path.To);
                            // The sprite is turned 45 degrees per direction step from a base of
                            // -180; direction number 2 gives -270 degrees.
                            effect.transform.Rotate(0f, 0f, -180.0f - direction.ToNumber()*45.0f);
                            SoundManager.PlaySE(GetSoundName("slash"));
                        });
                    }
                );
                effectDelay += 0.2f;
            });
            // After the loop the delay totals 0.2 per path: three paths start at 0, 0.2 and 0.4,
            // and Delay becomes 0.6.
            Delay = effectDelay;
        }

        public override void EffectToCharacter(CharacterData target) {
            target.AddDamage(fromCharacter, CalcBasicDamage(target));
        }

        public override void SetElement() {
            SetElementForDamageSkill("NONE");
        }
    }
}
