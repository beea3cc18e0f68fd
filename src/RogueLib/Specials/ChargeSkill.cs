/*
 * Shortens the skill cooldowns of the player's equipped fangs by amount. The effect and message
 * play for any target, but only a player's fangs change.
 */
using Newtonsoft.Json.Linq;

namespace RogueLib.Specials
{
	/// <summary>
	/// ターゲットのスキルのカウントを減らします（カケラ人格用）
	/// </summary>
	[SpecialID("charge_skill")]
	class ChargeSkill : Special
	{
		public ChargeSkill() { }

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ShowEffect(target.position, GetEffectName("Effect237_AbilityCharge"), null, 0.2f, StringManager.Format("P118", target.Name, amount));
			if (target.Type == CharacterType.Player)
			{
				PlayerClass playerClass = target as PlayerClass;

				// Only slots 0 to 2 are checked, and empty slots or fangs without a skill are
				// skipped.
				for (int i = 0; i < 3; ++i)
				{
					PLAYER.FANG fang = playerClass.equippedFangs[i];
					if (fang == null || fang.fang == null || fang.fang.Skill == null)
					{
						continue;
					}

					if (fang.skillCooldown > 0)
					{
						fang.skillCooldown -= amount;
						// Cooldowns stop at zero: cooldown 2 with amount 5 becomes 0, not -3.
						if (fang.skillCooldown < 0)
						{
							fang.skillCooldown = 0;
						}
					}
				}

				COMMAND.Helper.Add(COMMAND.ACTION.IDLE);
			}
		}
	}
}
