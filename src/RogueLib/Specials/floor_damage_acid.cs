/*
 * Acid floor: after a light effect, each target is passed to ExecuteFloorDamageAndStatus with a
 * fresh Rust special, which supplies the status part.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// ダメージ床効果変更（プレイヤーが立っているマスのみ｜酸）
	/// </summary>
	[SpecialID("floor_damage_acid")]
	class floor_damage_acid : Special
	{
		public floor_damage_acid() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ExecuteFloorDamageAndStatus(this, new Rust(), target);
		}
	}
}
