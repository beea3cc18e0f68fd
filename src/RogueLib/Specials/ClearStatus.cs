/*
 * Removes every status ailment from the target through ResetStatusAilment, first playing an effect
 * and message unless the no_effect parameter is true.
 */
using Newtonsoft.Json.Linq;
using static RogueLib.RogueEngine;
using RenriRia.CS;

namespace RogueLib.Specials
{
	/// <summary>
	/// キャラクターの身に着けるすべての状態異常を解除する（カケラ人格用）
	/// </summary>
	[SpecialID("clear_status")]
	class ClearStatus : Special
	{
		public ClearStatus() { }

		public override void EffectToCharacter(CharacterData target)
		{
			// A target with no ailments gets no effect and no message.
			if (target.IsStatusAilment() == false)
			{
				return;
			}


			if (param.GetOrDefault<bool>("no_effect", false) == false)
			{
				SpecialUtil.ShowEffect(target.position, "33_EffectSilence", "heal_damage", 0.5f, StringManager.Format("P197", target.Name));

			}
			target.ResetStatusAilment(false);
		}
	}
}
