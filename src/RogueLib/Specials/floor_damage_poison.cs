/*
 * Poison floor: after a light effect, each target is passed to ExecuteFloorDamageAndStatus with a
 * fresh Poison special, which supplies the status part.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// ダメージ床効果変更（ランダムなマスに出現し、詠唱されたマスにいるキャラを『毒』の状態にするダメージ床）
	/// </summary>
	[SpecialID("floor_damage_poison")]
	class floor_damage_poison : Special
	{
		public floor_damage_poison() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ExecuteFloorDamageAndStatus(this, new Poison(), target);
		}
	}
}
