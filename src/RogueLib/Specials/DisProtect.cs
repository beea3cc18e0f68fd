/*
 * Strips one protection, named by the driver_param parameter, from an enemy that is not
 * invincible. FLY removes flight by setting walkflyType to zero. PROTECT_STATUS removes the
 * umbrella protection together with every single-status one. Any other name is removed only if the
 * enemy has it.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using RenriRia.CS;
using UnityEngine;

namespace RogueLib.Specials
{
	/// <summary>
	/// 指定回避系の効力を無くす（カケラ人格向け）
	/// </summary>
	[SpecialID("disprotect")]
	class DisProtect : Special
	{
		public DisProtect()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if (target.Type != CharacterType.Enemy || target.IsStatus("INVINCIBLE")) {
				return;
			}

			var row = new string[] { "ACID", "BIND", "BLIND", "CONFUSE", "HALLUCINATORY", "POISON", "SILENCE", "SLEEP_PARALYSIS", "SLEEP", "SLOW" };
			var list = new List<string>(row);

			string driverParam = param.GetOrDefault<string>("driver_param", string.Empty);
			EnemyClass targetEnemy = target as EnemyClass;
			if (driverParam != "PROTECT_STATUS")
			{
				// Take an enemy that has the umbrella PROTECT_STATUS and a request for one status,
				// such as PROTECT_POISON, whose Substring(8) is POISON. The umbrella is first
				// expanded into ten PROTECT_ entries, so only PROTECT_POISON is removed below and
				// the other nine stay.
				if (targetEnemy.IsDriverParam("PROTECT_STATUS") && driverParam.StartsWith("PROTECT") && list.Contains(driverParam.Substring(8))) {
					targetEnemy.RemoveDriverParam("PROTECT_STATUS");
					foreach (var d in list) {
						targetEnemy.AddDriverParam($"PROTECT_{d}");
					}
				}

				if (targetEnemy.IsDriverParam(driverParam) == false)
				{
					return;
				}
			}

			if (driverParam == "FLY")
			{
				targetEnemy.walkflyType = 0;
				SpecialUtil.ShowEffect(targetEnemy.position, GetEffectName("Effect131_AmaterasuLight"), GetSoundName("banish"), 1.0f, StringManager.Format("P214", targetEnemy.Name));
			}
			else if(driverParam != "PROTECT_STATUS" ||
				(driverParam == "PROTECT_STATUS" && targetEnemy.IsDriverParam("PROTECT_STATUS")))
			{
				// For PROTECT_STATUS the message shows only when the enemy actually has it,
				// because the presence check above is skipped for that name.
				string message = $"[FF00FF]{ELEMENT.Element.GetStatusName(driverParam)}[FFFFFF]";
				SpecialUtil.ShowEffect(targetEnemy.position, GetEffectName("Effect131_AmaterasuLight"), GetSoundName("banish"), 1.0f, StringManager.Format("P202", targetEnemy.Name, message));
			}

			targetEnemy.RemoveDriverParam(driverParam);
			// Removing PROTECT_STATUS also clears any single-status entries, including ones
			// created by an earlier expansion.
			if (driverParam == "PROTECT_STATUS") {
				foreach (var d in list) {
					targetEnemy.RemoveDriverParam($"PROTECT_{d}");
				}
			}
		}
	}
}
