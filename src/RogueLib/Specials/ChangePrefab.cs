/*
 * Changes an enemy's look by editing the prefabid entry of its draw driver parameter, then asks
 * GameManager to rebuild the enemy's object and shows a message. Targets that are not enemies are
 * ignored.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using RenriRia.CS;

namespace RogueLib.Specials
{
	/// <summary>
	/// 登場君の見た目を変更(カケラ用)
	/// </summary>
	[SpecialID("change_prefab")]
	class ChangePrefab : Special
	{
		public ChangePrefab() { }

		public override void EffectToCharacter(CharacterData target)
		{
			if (target.Type != CharacterType.Enemy)
			{
				return;
			}

			EnemyClass enemy = target as EnemyClass;
			int prefabId = param.GetOrDefault<int>("prefabId", 0);
			// A prefabId of 0, which is also the default when the key is missing, removes the
			// whole draw tag instead of setting an id.
			if (prefabId == 0)
			{
				// DriverParamの描画タグ削除
				enemy.RemoveDriverParam("draw");
			}
			else
			{
				// 既存の描画パラメータ取得
				Dictionary<string, string> draw = enemy.GetDriverParam("draw");

				//IDを変更
				if (!draw.ContainsKey("prefabid") || draw["prefabid"] != prefabId.ToString())
				{
					if (draw.ContainsKey("prefabid"))
					{
						draw["prefabid"] = prefabId.ToString();
					}
					else
					{
						draw.Add("prefabid", prefabId.ToString());
					}
					// UpdateDriverParam runs only when the stored id differs, but the object
					// rebuild and the message below run every time.
					enemy.UpdateDriverParam("draw", draw);
				}
			}

			MonoSingleton<GameManager>.instance.changeEnemyObject(enemy.enemyNo);
			SpecialUtil.ShowMessage(StringManager.Format("P232", enemy.Name));
		}
	}
}
