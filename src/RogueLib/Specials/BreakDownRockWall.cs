/*
 * Breaks rock walls starting from the caster's tile. ShowEffect plays a mine effect sized by the
 * scope range, plus a sound. Execute removes walls through MapManager, but only in the 03_Game
 * scene and only when the stage's JSON driver parameter does not turn it off. Execute replaces the
 * base Execute and never calls it.
 */
using Newtonsoft.Json.Linq;
using static RogueLib.RogueEngine;
using System.Collections.Generic;
using RenriRia.CS;


namespace RogueLib.Specials
{
	/// <summary>
	/// 岩壁を破壊します。
	/// </summary>
	[SpecialID("breakdownrockwall")]
	class BreakDownRockWall : Special
	{
		public BreakDownRockWall() { }

		public override void ShowEffect()
		{
			// The effect scale follows the range, so Range 5 gives a 4 by 4 scale.
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("66_EffectMine", from.x, from.y, new UnityEngine.Vector3(Scope.Range * 0.8f, Scope.Range * 0.8f));

			SoundManager.PlaySE("trapExplosion"); 
			Delay = 1;

		}
		public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{
			SetFrom(_from);

			if (DfangUtil.GetSceneName() == "03_Game")
			{
				//ステージの場合

				/// デフォルトはtrue
				bool remove = true;
				try
				{
					// Only parameters that start with '{' are parsed as JSON. An empty or null
					// DriverParam throws here, the catch swallows it, and remove stays true; a
					// failed parse ends the same way.
					if (RogueEngine.Instance.mapManager.StageData.DriverParam[0] == '{')
					{

						JObject driverParam = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(RogueEngine.Instance.mapManager.StageData.DriverParam);
						remove = driverParam.GetOrDefault<bool>("skill_removewall", true);
					}
				}
				catch { /* {なんか変換できずに死んでも気にしない} */ }



				if (remove)
				{
					MapManager.Instance.RemoveRockWall(_from.x, _from.y, dir, Scope.Range);
				}

			}
		}
	}
}
