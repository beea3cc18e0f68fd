/*
 * Satiety floor: after a light effect, each target goes to ExecuteFloorDamageAndStatus with a new
 * DisSatiety special, which lowers satiety by amount plus a percentage.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// ダメージ床効果変更（プレイヤーが立っているマスのみ｜満腹度減少）
	/// </summary>
	[SpecialID("floor_damage_satiety")]
	class floor_damage_satiety : Special
	{
		public floor_damage_satiety() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ExecuteFloorDamageAndStatus(this, new DisSatiety(), target);
		}
	}
}
