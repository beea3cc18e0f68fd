/*
 * Strikes each target turn times with basic damage. A sound command is queued for every strike,
 * and after-damage checks are deferred until all hits are done.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	/// <summary>
	/// スラッシュの複数回攻撃
	/// </summary>
	[SpecialID("multislash")]
	class MultiSlash : Special
	{
		public override void ShowEffect()
		{
			this.Delay = SpecialUtil.TestEffect(Scope, null, -1, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			bool damaged = false;
			// turn is used as the hit count here, not as a duration.
			for (int i = 0; i < turn; ++i)
			{
				// まずコマンド（SE）を発行
				var command = new COMMAND.DATA("P124");
				command.fromPosition = new POINT(target.position);
				// Hits landing on a dead target still queue the command, but with eventNo 1, so no
				// attack sound plays.
				if (target.IsDead)
				{
					// 死んでいたら攻撃SEを鳴らさない
					command.eventNo = 1;
				}
				COMMAND.Helper.Add(command);

				if (!target.IsDead)
				{
					// Post-damage checks are skipped per hit and run once below, and only if the
					// target survived at least one hit.
					target.AddDamageNoAfterCheck(fromCharacter, CalcBasicDamage(target));
					damaged = true;
				}
			}
			if (damaged && !target.IsDead) {
				target.AddDamageAfterCheck(fromCharacter);
			}
		}

		// 属性無し
		public override void SetElement()
		{
			this.SetElementForDamageSkill("NONE");
		}

	}
}
