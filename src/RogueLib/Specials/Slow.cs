/*
 * Holds two slow specials. Slow affects targets that are not slow-protected, skipping sleeping
 * players. slow_force also affects protected targets when a rate roll succeeds.
 */
namespace RogueLib.Specials
{
	using System;
	using RenriRia.CS;

	[SpecialID("slow")]
	class Slow : Special
	{
		public override RogueLib.ELEMENT.TYPE elementType
		{
			get
			{
				return ELEMENT.TYPE.SLOW;
			}
		}
		
		public override void ShowEffect()
		{
			this.Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1, "23_EffectFloorFlash");
		}

        public override void EffectToCharacter(CharacterData target)
        {
			// プレイヤーかつ封食で寝た解除出来ない
			if (target is PlayerClass && target.IsSleep)
			{
				// Sleeping players are returned early, before the protection check.
				return;
			}

            if (!target.IsProtected("SLOW", true))
            {
				SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("enemySkill2"),
					0.3f, StringManager.Format("P157", new object[] { target.Name }));
				// RetryTurn is given false here, where haste passes true.
				target.RetryTurn(false);
				target.UpdateSlow(turn);
            }
		}
	}

	/// <summary>
	/// 一定確率で耐性を無視してスロウさせる
	/// </summary>
	[SpecialID("slow_force")]
	class slow_force : Special
	{
		public override RogueLib.ELEMENT.TYPE elementType
		{
			get
			{
				return ELEMENT.TYPE.SLOW;
			}
		}

		public override void ShowEffect()
		{
			this.Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// The rate defaults to 50. When the roll succeeds, IsProtected is never called; when
			// it fails, the target must be unprotected. Unlike Slow, no check for a sleeping
			// player is made.
			if (RogueDataManager.Random.Probability(param.GetOrDefault<int>("rate", 50)) || !target.IsProtected("SLOW", true))
			{
				SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("enemySkill2"),
					0.3f, StringManager.Format("P157", new object[] { target.Name }));
				target.RetryTurn(false);
				target.UpdateSlow(turn);
			}
		}
	}
}
