/*
 * Clears only the status types listed in the target parameter. It shows one message for each type
 * actually cleared and one shared effect at the end. Clear maps each name to a Clear method on the
 * character, using reflection for names that have no explicit case.
 */
using Newtonsoft.Json.Linq;
using static RogueLib.RogueEngine;
using System;
using System.Linq;
using System.Reflection;
using RenriRia.CS;
using UnityEngine;

namespace RogueLib.Specials
{
	/// <summary>
	/// 指定したキャラのステータス異常のみを解除する
	/// </summary>
	[SpecialID("clear_status_only")]
	class ClearStatusOnly : Special
	{
        public override void EffectToCharacter(CharacterData target)
		{
			if(param["target"] == null)
			{
				Debugger.LogWarning("targetが指定されていません");
				return;
			}

			bool clear = false;
			foreach(string type in param["target"].ToJArray().Select(v=>v.ToString()))
			{
				// A name whose Clear returns false adds no message and does not count toward the
				// final effect.
				if (Clear(target, type) == false) { continue; }

				clear = true;
				SpecialUtil.ShowMessage("P233", target.Name, ELEMENT.Element.GetStatusName(type.ToUpper()));
			}

			if (clear == false) { return; }
            SpecialUtil.ShowEffect(target.position, "33_EffectSilence", "heal_damage", 0.5f);
        }

		private bool Clear(CharacterData target, string type)
		{

			switch (type.ToLower())
			{
				case "keepbrave":
					return target.ClearKeepBrave();
				case "powerup":
					return target.ClearPowerUp();
				default:
					// The name is rebuilt with the first letter upper and the rest lower, so
					// poison and POISON both look up ClearPoison. GetMethod is case-sensitive,
					// which is why keepbrave and powerup, whose methods have inner capitals, need
					// their own cases. The method found is called with no arguments and its result
					// is cast to bool.
					string typeName = type[0].ToString().ToUpper() + type.Substring(1).ToLower();
					MethodInfo method = target.GetType().GetMethod($"Clear{typeName}");
					if (method == null)
					{
						Debug.LogError($"メソッド：Clear{typeName}は存在しません");
						return false;
					}

					return (bool)method.Invoke(target, null);
			}
		}
	}
}
