/*
 * Shows a boss blowback effect centred on the first scope tile. It then has a chance to confuse
 * each target for turn turns, with a second roll that lets enemies resist. Sleeping players are
 * never affected.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;
	using UnityEngine;

	[SpecialID("jabber_punch")]
	class JabberPunch : Special
	{
		public override void ShowEffect()
		{
			// The delay TestEffect returns is discarded, and Delay is fixed at 1 second below.
			SpecialUtil.TestEffect(this.Scope, null, -1, "23_EffectFloorFlash");
			// Path[0] is used as the center, so the scope path must not be empty.
			POINT center = this.Scope.Path[0];
			GameEffectCreator.instance.CreateEffectOnMapRoot("58_EffectBlowbackBoss", center.x, center.y, Vector3.one, null);
			SoundManager.PlaySE("plusGauge");
			SoundManager.PlaySEdeley("thunder", 0.7f);
			this.Delay = 1f;
		}

		public override void EffectToCharacter(CharacterData target)
		{
            //眠っているプレイヤーには無効
            if ((target as PlayerClass != null) && target.IsSleep) {
                return;
            }

            // For example, with a confuse_rate of 40 and an unprotect_rate of 30, 40% of hits
            // proceed. Of those, 30% confuse any target outright, and the other 70% confuse an
            // enemy only if it is not confuse-protected.
            int rate = (int)this.param["confuse_rate"];
            if (RogueDataManager.Random.Probability(rate)) {
                //耐性解除込みの確率を作る
                int unprotrate = (int)this.param["unprotect_rate"];
                bool isProt = false;

                //耐性を突破出来るか判定（解除率）
                if (!RogueDataManager.Random.Probability(unprotrate)) {
                    // Only enemy targets are checked for resistance when the unprotect roll misses.
                    EnemyClass enemy = target as EnemyClass;
                    isProt = enemy != null && enemy.IsProtectedForElementType(RogueLib.ELEMENT.TYPE.CONFUSE, null);
                }

                if (!isProt) {
                    target.UpdateConfuse(turn);
                }


            }

		}
	}
}
