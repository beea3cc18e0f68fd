/*
 * Defines three blind specials that give characters the blind status for the skill's turn count.
 * The plain one skips sleeping players and is stopped by BLIND protection. The forced one applies
 * when its rate roll passes or the target is unprotected. The brave one hands both to
 * ExecuteBraveStatus.
 */
using System;
using RenriRia.CS;

namespace RogueLib.Specials
{
	[SpecialID("blind")]
	class Blind : Special
	{
		public Blind() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.BLIND; } }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			CharacterData chara = target;

			// 睡眠中はスキルステータス異常を受けない
			if (target is PlayerClass && target.IsSleep)
			{
				return;
			}

			// Only a target without BLIND protection gets the effect, message P128 with its name,
			// and blind for turn turns.
			if (!target.IsProtected("BLIND"))
			{
				// エフェクト再生
				SpecialUtil.ShowEffect(chara.position, GetEffectName("33_EffectSilence"), this.GetSoundName("enemySkill2"), 0.2f, StringManager.Format("P128", target.Name));
				//状態異常
				chara.UpdateBlind(turn);
			}
		}
	}

	[SpecialID("blind_force")]
	class blind_force : Special
	{
		public blind_force() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.BLIND; } }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			CharacterData chara = target;

			// Either condition is enough: a protected target still goes blind when the roll
			// passes, with rate 50 when unset, and an unprotected one always does. This variant
			// has no sleeping-player check.
			if ((RogueDataManager.Random.Probability(param.GetOrDefault<int>("rate", 50))) || (!target.IsProtected("BLIND")))
			{
				// エフェクト再生
				SpecialUtil.ShowEffect(chara.position, GetEffectName("33_EffectSilence"), this.GetSoundName("enemySkill2"), 0.2f, StringManager.Format("P128", target.Name));
				// 状態異常
				chara.UpdateBlind(turn);
			}
		}
	}

	[SpecialID("brave_blind")]
	class Bravesleep : Special
	{
		public Bravesleep() : base()
		{
		}

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			ExecuteBraveStatus(new Blind(), new blind_force(), target);
		}
	}
}
