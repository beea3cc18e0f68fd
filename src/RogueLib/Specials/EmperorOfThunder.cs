/*
 * Runs a thunder-emperor special cast by an enemy. Each target gets two messages and a defense-up
 * effect, and an enemy target stores the current turn in the caster's intParam2. AfterExecute then
 * gives the caster another turn, continuous haste, invincibility and power-up, adds random
 * movement, and refreshes items and traps.
 */
using Newtonsoft.Json.Linq;


namespace RogueLib.Specials
{
	/// <summary>
	/// 雷帝の間専用
	/// </summary>
	[SpecialID("emperor_of_thunder")]
	class EmperorOfThunder : Special
	{
		public EmperorOfThunder() { }


		public override void ShowEffect()
		{
			effect.CreateEffectOnMapRoot("73_EffectEmperorOfThunder", from.x, from.y);
			SoundManager.PlaySE("emperor_of_thunder");
			Delay = 1;

		}

		public override void AfterExecute()
		{
			var enemy = fromCharacter as EnemyClass;
			// fromCharacter must be an EnemyClass; all of these calls act on the caster, not on
			// the targets.
			enemy.RetryTurn(true);
			enemy.UpdateHaste(Calculation.ContinuousState);
			enemy.UpdateInvincible(Calculation.ContinuousState);
			enemy.UpdatePowerUp(Calculation.ContinuousState);
			enemy.AddDriverParam("MOVERANDOM50");
			MonoSingleton<GameManager>.instance.updateItemTrap();
		}

		public override void EffectToCharacter(CharacterData target)
		{
			var thunder = fromCharacter as EnemyClass;

			SpecialUtil.ShowMessage("P153", target.Name);
			SpecialUtil.ShowMessage("P134", target.Name);


			SpecialUtil.ShowEffect(target.position, "19_EffectDefenseUp", "defenseUp", 0.8f);
			if (target is EnemyClass)
			{
				//敵ステータスのturnにはターン経過ごとに+1されそれがDriverParamで参照される
				thunder.intParam2 = turn;
			}


		}

	}
}
