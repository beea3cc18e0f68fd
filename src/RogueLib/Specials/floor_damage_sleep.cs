/*
 * Sleep floor: after a light effect, each target is passed to ExecuteFloorDamageAndStatus with a
 * fresh Sleep special, which supplies the status part.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// ダメージ床効果変更（プレイヤーが立っているマスのみ｜睡眠）
	/// </summary>
	[SpecialID("floor_damage_sleep")]
	class floor_damage_sleep : Special
	{
		public floor_damage_sleep() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ExecuteFloorDamageAndStatus(this, new Sleep(), target);
		}
	}
}
