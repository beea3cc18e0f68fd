/*
 * Defines acid specials registered as rust and acid, a forced variant, and a brave one that passes
 * both to ExecuteBraveStatus. A hit removes the target's power-up if it has one and otherwise
 * weakens it for the skill's turn count. The status icon is refreshed either way.
 */
using System;
using RenriRia.CS;

namespace RogueLib.Specials
{
	[SpecialID("rust", "acid")]
	class Rust : Special
	{
		public Rust() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.ACID; } }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlashWater");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// Any one of the ACID, RUST or WEAKENDED protections blocks the whole effect.
			if ((!target.IsProtected("ACID")) &&
				(!target.IsProtected("RUST")) &&
				(!target.IsProtected("WEAKENDED")))
			{
				SpecialUtil.ShowEffect(target.position, GetEffectName("Effect198_NewTrapCleaning"), GetSoundName(null), 0.2f, StringManager.Format("P104", target.Name));
				// Power-up removal takes precedence over weakening, so one hit never does both. A
				// powered-up target needs a second hit to become weakened.
				if (target.IsPowerUp)
				{
					// 0.6.2 効果2倍解除（現状、弱体化より優先する事にしている）
					target.ClearPowerUp();
				}
				else
				{
					// 0.4.2 弱体化を入れるようにした（本番と違うかもしれない）
					target.UpdateWeakened(turn);
				}
				target.UpdateStatusIcon();
			}
		}
	}

	[SpecialID("acid_force")]
	class acid_force : Special
	{
		public acid_force() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.ACID; } }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlashWater");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// A passing rate roll, 50 when unset, bypasses all three protections. An unprotected
			// target is always hit.
			if ((RogueDataManager.Random.Probability(param.GetOrDefault<int>("rate", 50))) ||
				((!target.IsProtected("ACID")) && (!target.IsProtected("RUST")) && (!target.IsProtected("WEAKENDED"))))
			{
				SpecialUtil.ShowEffect(target.position, GetEffectName("Effect198_NewTrapCleaning"), this.GetSoundName("trapPitfall"), 0.2f, StringManager.Format("P104", target.Name));
				if (target.IsPowerUp)
				{
					// 0.6.2 効果2倍解除（現状、弱体化より優先する事にしている）
					target.ClearPowerUp();
				}
				else
				{
					// 0.4.2 弱体化を入れるようにした（本番と違うかもしれない）
					target.UpdateWeakened(turn);
				}
				target.UpdateStatusIcon();
			}
		}
	}

	[SpecialID("brave_acid")]
	class BraveAcid : Special
	{
		public BraveAcid() : base()
		{
		}

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			ExecuteBraveStatus(new Rust(), new acid_force(), target);
		}
	}
}
