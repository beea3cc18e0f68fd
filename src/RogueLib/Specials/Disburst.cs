/*
 * Removes burst points from the player's fangs unless the player is protected against BURST, then
 * updates the fang medal display.
 */
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UnityEngine;

namespace RogueLib.Specials
{
	/// <summary>
	/// ターゲットのバースト度を減らす（カケラ人格用）
	/// </summary>
	[SpecialID("disburst")]
	class Disburst : Special
	{
		public Disburst() { }

		public override void EffectToCharacter(CharacterData target)
		{
			if (target.Type == CharacterType.Player && target.IsProtected("BURST", true) == false)
			{
				SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("trapPitfall"), 1.0f, StringManager.Format("P186", target.Name, amount));
				var fangs = PlayerManager.Instance.playerClass.equippedFangs;
				int idx = 0;
				// The loop stops at the first fang that is not bursted or whose next fang has no
				// points. Example: fang 0 bursted, fang 1 at 5 points and fang 2 at 0 give idx 1.
				for (; idx < fangs.Length - 1; ++idx) {
					if (fangs[idx + 1].burstPoint == 0 || fangs[idx].bursted == false) {
						break;
					}
				}

				int rate = param.GetOrDefault<int>("rate", 0);
				// The loss is burstCost*rate/100 + amount, so cost 20, rate 50 and amount 3 remove
				// 13. The fang is marked as not bursted either way.
				fangs[idx].burstPoint -= ((fangs[idx].burstCost * rate / 100) + amount);
				fangs[idx].bursted = false;
				// A fang that falls to zero or below is held at 0, and the fang before it then
				// loses one point and its bursted flag.
				if (fangs[idx].burstPoint <= 0)
				{
					fangs[idx].burstPoint = 0;
					if (idx > 0)
					{
						fangs[idx - 1].burstPoint--;
						fangs[idx - 1].bursted = false;
					}
				}

				MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(true);
			}
		}
	}
}
