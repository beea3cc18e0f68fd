/*
 * Shows a charge effect and message for each target. For a player, it then lowers the skill
 * cooldown of each equipped fang in the three slots by amount, or only of fangs matching
 * targetFang when targetFang is set. Cooldowns are floored at zero.
 */
namespace RogueLib.Specials
{
	using RogueLib.PLAYER;
	using RenriRia.CS;
	using UnityEngine;

	[SpecialID("fang_charge_skill")]
	class FangChargeSkill : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{
            SpecialUtil.ShowEffect(target.position, GetEffectName("Effect237_AbilityCharge"), null, 0.2f, StringManager.Format ("P177", new object[] {
                target.Name,
                (targetFang == null ? string.Empty : targetFang.Name),
                amount
            }));

			if (target.Type == CharacterType.Player)
			{
				PlayerClass player = target as PlayerClass;

				for (int i = 0; i < 3; ++i)
				{
					FANG fang = player.equippedFangs[i];

					// 対象の牙を指定されている場合、違ったら回避
					if (targetFang != null && fang != null && fang.fang != targetFang)
					{
						continue;
					}

					if (fang == null || fang.fang == null || fang.fang.Skill == null)
					{
						continue;
					}

					// Only fangs already on cooldown are changed. A cooldown of 3 with an amount
					// of 5 becomes -2, which is clamped to 0.
					if (fang.skillCooldown > 0)
					{
						// 牙分
						fang.skillCooldown -= amount;
						if (fang.skillCooldown < 0)
						{
							fang.skillCooldown = 0;
						}
					}
				}
			}
		}
	}
}
