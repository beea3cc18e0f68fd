/*
 * Defines silence specials: the plain one skips sleeping players and is stopped by SILENCE
 * protection, the forced one applies on a passing rate roll or when unprotected, and the brave one
 * passes both to ExecuteBraveStatus. A hit plays the skill seal effect with message P123 and
 * silences the target for the skill's turn count.
 */
using System;
using RenriRia.CS;

namespace RogueLib.Specials
{
	[SpecialID("silence")]
	class Silence : Special
	{
		public Silence() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.SILENCE; } }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// 睡眠中はスキルステータス異常を受けない
			if (target is PlayerClass && target.IsSleep)
			{
				// Sleeping players are exempt only in this class; silence_force has no such check.
				return;
			}

			if (!target.IsProtected("SILENCE"))
			{
				// 通知用の文
				string notification = StringManager.Format("P123", target.Name);
				// エフェクト再生
				SpecialUtil.ShowEffect(target.position, GetEffectName("86_EffectSkillSeal"), GetSoundName("bindAttack"), 0.2f, notification);
				// 状態異常
				target.UpdateSilence(turn);
			}
		}
	}

	[SpecialID("silence_force")]
	class silence_force : Special
	{
		public silence_force() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.SILENCE; } }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// A passing roll overrides SILENCE protection, and with no protection the effect
			// always lands.
			if ((RogueDataManager.Random.Probability(param.GetOrDefault<int>("rate", 50))) || (!target.IsProtected("SILENCE")))
			{
				// 通知用の文
				string notification = StringManager.Format("P123", target.Name);
				// エフェクト再生
				SpecialUtil.ShowEffect(target.position, GetEffectName("86_EffectSkillSeal"), GetSoundName("bindAttack"), 0.2f, notification);
				// 状態異常
				target.UpdateSilence(turn);
			}
		}
	}

	[SpecialID("brave_silence")]
	class BraveSilence : Special
	{
		public BraveSilence() : base()
		{
		}

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			ExecuteBraveStatus(new Silence(), new silence_force(), target);
		}
	}
}
