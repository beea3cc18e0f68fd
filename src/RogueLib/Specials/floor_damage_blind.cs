/*
 * Blind floor: after a light effect, each target is passed to ExecuteFloorDamageAndStatus with a
 * fresh Blind special, which supplies the status part.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// ダメージ床効果変更（プレイヤーが立っているマスのみ｜暗闇）
	/// </summary>
	[SpecialID("floor_damage_blind")]
	class floor_damage_blind : Special
	{
		public floor_damage_blind() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ExecuteFloorDamageAndStatus(this, new Blind(), target);
		}
	}
}
