/*
 * Guards the player against damage floors for a number of turns by setting to zero the damage
 * floor multiplier that the floor damage specials check and multiply by.
 */
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// 床を踏むと、一定ターンの間ダメージ床の被ダメージが無効になる
	/// </summary>
	[SpecialID("guard_damage_floor")]
	class guard_damage_floor : Special
	{
		public guard_damage_floor() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if (DfangUtil.GetSceneName() != "03_Game") { return; }
			if (target.Type != CharacterType.Player) { return; }

			PlayerClass player = target as PlayerClass;

			// The counter is set one past turn, so turn 3 stores 4.
			player.damageFloorRateCount = turn + 1;
			player.amplifierDamageFloor = 0f;

			// The effect and the message play only when messageId is given.
			if (param["messageId"] != null)
			{

				SpecialUtil.ShowEffect(target.position, GetEffectName("19_EffectDefenseUp"), GetSoundName("defenseUp"), 0.2f);
				SpecialUtil.ShowMessage(param.GetOrDefault<string>("messageId", string.Empty), player.Name);
			}
		}
	}
}
