/*
 * Lengthens the skill cooldowns of the player's first three equipped fangs by amount, unless the
 * player is protected against CHARGE. Each cooldown is capped at the skill's turn count for its
 * level.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace RogueLib.Specials
{
	/// <summary>
	/// ターゲットのスキルのカウントを増やす
	/// 設定されているスキルのカウントより多くなる場合は、設定されているスキルのカウントになります（カケラ人格用）
	/// </summary>
	[SpecialID("discharge_skill")]
	class DischargeSkill : Special
	{
		public DischargeSkill() { }

		public override void EffectToCharacter(CharacterData target)
		{
			if (target.Type == CharacterType.Player && !target.IsProtected("CHARGE", true))
			{
				SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("trapPitfall"), 0.2f, StringManager.Format("P184", target.Name, amount));
				var playerClass = target as PlayerClass;

				for (int i = 0; i < 3; ++i)
				{
					var fang = playerClass.equippedFangs[i];
					if (fang == null || fang.fang == null || fang.fang.Skill == null)
					{
						continue;
					}

					fang.skillCooldown += amount;
					// Example: cooldown 2, amount 3 and a 4-turn skill give 5, which is capped to
					// 4. Fangs whose cooldown is 0 are raised too.
					if (fang.skillCooldown > fang.fang.Skill.GetTurn(fang.fang.SkillLevel))
					{
						fang.skillCooldown = fang.fang.Skill.GetTurn(fang.fang.SkillLevel);
					}
				}

				COMMAND.Helper.Add(COMMAND.ACTION.IDLE);
			}
		}
	}
}
