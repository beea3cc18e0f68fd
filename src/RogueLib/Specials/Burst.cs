/*
 * Adds burst points to the player when this special hits them; any other target only gets an idle
 * command queued.
 */
using Newtonsoft.Json.Linq;
using RenriRia.CS;

namespace RogueLib.Specials
{
	/// <summary>
	/// ターゲットをバーストさせます（カケラ人格用）
	/// </summary>
	[SpecialID("burst")]
	class Burst : Special
	{
		public Burst() { }

		public override void EffectToCharacter(CharacterData target)
		{
			if (target.Type == CharacterType.Player)
			{
				SpecialUtil.ShowEffect(target.position, GetEffectName("Effect237_AbilityCharge"), null, 0.2f, StringManager.Format("P185", target.Name, amount));
				int burstCost = 0;
				foreach (PLAYER.FANG fang in PlayerManager.Instance.playerClass.equippedFangs) {
					burstCost += fang.burstCost;
				}

				int rate = param.GetOrDefault<int>("rate", 0);
				// The math is integer: fang burst costs 30, 40 and 30 with rate 10 and amount 5
				// give 100*10/100+5 = 15. When the caster is dead the result is multiplied by the
				// kill chain count, so a chain of 3 makes it 45.
				int burstPoint = ((burstCost * rate / 100) + amount);
				int magnification = fromCharacter.IsDead ? PlayerManager.Instance.playerClass.killChainCount : 1; // キルチェインによる倍率
				burstPoint *= magnification;
				PlayerManager.Instance.AddBurstPoint(burstPoint);
			}

			COMMAND.Helper.Add(COMMAND.ACTION.IDLE);
		}
	}
}
