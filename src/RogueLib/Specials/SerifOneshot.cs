/*
 * Shows a dialogue line only the first time a given code is spoken by the casting enemy. Each code
 * is tracked in the enemy's SERIFONESHOT driver params as a use count. A source that is not an
 * enemy always speaks.
 */
namespace RogueLib.Specials
{
	using System.Collections.Generic;
	using RenriRia.CS;

	/// <summary>
	/// セリフを一度しか言わないスペシャル化
	/// </summary>
	[SpecialID("serif_oneshot")]
	class SerifOneshot : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{
			string code = this.GetParamStringFromLua("code");

			EnemyClass enemy = this.fromCharacter as EnemyClass;
			if (!this.FindSerif(enemy, code))
			{
				// Fade is on only when the stored string is exactly True.
				bool fade = this.GetParamStringFromLua("fade") != null && this.GetParamStringFromLua("fade") == "True";

				string msg = StringManager.T(code);
				ScriptMachine.MessageInGameSceneWithOptions(fade, new[] { msg });
			}
		}

		/// <summary>
		/// 指定セリフが見つかったらカウント+1 戻り値はTRUE
		/// 見つからない場合、追加 値は「1」
		/// </summary>
		/// <param name="enemy"></param>
		/// <param name="code"></param>
		/// <returns></returns>
		private bool FindSerif(EnemyClass enemy, string code)
		{
			if (enemy == null)
			{
				return false;
			}

			Dictionary<string, string> hash = enemy.GetDriverParam("SERIFONESHOT");
			// The count for code is stored as a string value keyed by the code.
			foreach (var pair in hash)
			{
				// 存在すればカウント追加
				if (pair.Key == code)
				{
					int count;
					// An unparsable value resets to 1, and counts above 1000 wrap back to 1. The
					// code stays present either way, so the line is never shown again.
					if (int.TryParse(pair.Value, out count))
					{
						++count;
						if (count > 1000)
						{
							count = 1;
						}
					}
					else
					{
						count = 1;
					}

					hash[code] = count.ToString();
					enemy.UpdateDriverParam("SERIFONESHOT", hash);
					// The return immediately after the write keeps the loop from iterating over
					// the changed dictionary.
					return true;
				}
			}

			// 見つからない場合、追加
			hash.Add(code, "1");
			// A first sighting records a count of 1 and returns false, so the caller shows the
			// line.
			enemy.UpdateDriverParam("SERIFONESHOT", hash);
			return false;
		}
	}
}
