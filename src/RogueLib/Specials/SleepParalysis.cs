/*
 * Defines sleep paralysis specials registered under two IDs, a forced variant, and a brave one
 * that passes both to ExecuteBraveStatus. Only non-player targets are affected. A hit shows the
 * sleep effect with message P175, sets sleep paralysis for the skill's turn count, calls SkipTurn
 * with -1 and refreshes the status icon.
 */
using System;
using RenriRia.CS;

namespace RogueLib.Specials
{
	[SpecialID("sleep_paralysis", "sleep_paralysis2")]
	class SleepParalysis : Special
	{
		public SleepParalysis() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.SLEEP_PARALYSIS; } }

		public override void EffectToCharacter(CharacterData target)
		{
			//睡眠中は睡眠麻痺状態にすることが出来ない
			if (target is PlayerClass && target.IsSleep)
			{
				return;
			}

			if (!target.IsProtected("SLEEP_PARALYSIS"))
			{
				// Player targets never enter this branch, even without protection, so the special
				// does nothing to them.
				if (target.Type != CharacterType.Player)
				{
					// 通知用の文
					string notification = StringManager.Format("P175", target.Name);
					// エフェクト再生
					SpecialUtil.ShowEffect(target.position, GetEffectName("Effect210_NewDamageSleep"), GetSoundName("bindAttack"), 0.2f, notification);
					// 睡眠麻痺状態異常
					target.UpdateSleepParalysis(turn);
					target.SkipTurn(-1);
					// ステータス更新
					target.UpdateStatusIcon();
				}
			}
		}
	}

	[SpecialID("sleep_paralysis_force")]
	class sleepparalysis_force : Special
	{
		public sleepparalysis_force() : base()
		{
		}

		public override ELEMENT.TYPE elementType { get { return ELEMENT.TYPE.SLEEP_PARALYSIS; } }

		public override void EffectToCharacter(CharacterData target)
		{
			// A passing rate roll, 50 when unset, overrides SLEEP_PARALYSIS protection, but
			// players are still excluded by the inner check.
			if ((RogueDataManager.Random.Probability(param.GetOrDefault<int>("rate", 50))) || (!target.IsProtected("SLEEP_PARALYSIS")))
			{
				if (target.Type != CharacterType.Player)
				{
					// 通知用の文
					string notification = StringManager.Format("P175", target.Name);
					// エフェクト再生
					SpecialUtil.ShowEffect(target.position, GetEffectName("Effect210_NewDamageSleep"), GetSoundName("bindAttack"), 0.2f, notification);
					// 睡眠麻痺状態異常
					target.UpdateSleepParalysis(turn);
					target.SkipTurn(-1);
					// ステータス更新
					target.UpdateStatusIcon();
				}
			}
		}
	}

	[SpecialID("brave_sleep_paralysis")]
	class BaveSleepparalysis : Special
	{
		public BaveSleepparalysis() : base()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			ExecuteBraveStatus(new SleepParalysis(), new sleepparalysis_force(), target);
		}
	}
}
