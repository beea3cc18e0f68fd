/*
 * Bind floor: after a light effect, each target is passed to ExecuteFloorDamageAndStatus with a
 * fresh Bind special, which supplies the status part.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// ダメージ床効果変更（プレイヤーが立っているマスのみ｜麻痺）
	/// </summary>
	[SpecialID("floor_damage_bind")]
	class floor_damage_bind : Special
	{
		public floor_damage_bind() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ExecuteFloorDamageAndStatus(this, new Bind(), target);
		}
	}
}
