/*
 * Shows only the banish effect at the caster's position, its sound and message P158, with a fixed
 * 0.5 second delay; it does not override the per-character effect.
 */
using UnityEngine;
using RenriRia.CS;

namespace RogueLib.Specials {

	// バニッシュのエフェクトとメッセージを表示するスペシャル
    [RogueLib.SpecialID("banish")]
	class Banish : Special {
        public Banish() {}

        public override void ShowEffect() {
            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("57_EffectBanish", from.x, from.y);
            SoundManager.PlaySE("banish");
            Delay = 0.5f;

            MonoSingleton<GameManager>.instance.AddMessage(StringManager.Format("P158"));
        }
	}
}
