/*
 * Lowers a player's satiety by a flat amount plus a percentage of its current value; targets that
 * are not players are ignored.
 */
using Newtonsoft.Json.Linq;
using RenriRia.CS;

namespace RogueLib.Specials
{
	/// <summary>
	/// 指定した満腹度をターゲットから減らす（カケラ人格用）
	/// </summary>
	[SpecialID("dissatiety")]
	class DisSatiety : Special
	{
		public DisSatiety() { }

		public override void EffectToCharacter(CharacterData target)
		{
			if (!(target is PlayerClass))
			{
				return;
			}

			var player = target as PlayerClass;

			// Example with the default rate 10: satiety 80 and amount 5 give 5 + 8 = 13, leaving
			// 67. The cap below keeps satiety from going under zero.
			int num = amount + player.satiety * param.GetOrDefault<int>("rate", 10) / 100;
			if (num > player.satiety)
			{
				// 現在の満腹度がnumより低いなら、満腹度は0にする
				num = player.satiety;
			}
			player.satiety -= num;

			// The damage motion plays only when no trap_sprite is given.
			if (param.GetOrDefault<string>("trap_sprite", string.Empty) == string.Empty) {
				MonoSingleton<GameManager>.instance._playerManager.SetDamegeMotion(0);
			}

			SpecialUtil.ShowEffect(target.position, GetEffectName("83_EffectStatusDown"), GetSoundName("trapPitfall"), 0.8f, StringManager.Format("P226", num));
		}
	}
}
