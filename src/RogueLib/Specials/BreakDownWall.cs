/*
 * Removes walls in the cast direction out to the scope range, but only in the 03_Game scene. It
 * never calls base Execute, so no character is affected.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

namespace RogueLib.Specials
{
	[SpecialID("breakdownwall")]
	class BreakDownWall : Special
	{
		public BreakDownWall() : base()
		{
		}

		public override void ShowEffect()
		{
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("66_EffectMine", from.x, from.y, new UnityEngine.Vector3(Scope.Range * 0.8f, Scope.Range * 0.8f), null);
			SoundManager.PlaySE("trapExplosion");
			Delay = 1f;
		}

		public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
		{
			SetFrom(_from);

			//5.0r28 壁情報の取り替え（リリースゲームから）
			//ゲームシーン以外からの発動用（例：PVP）
			if (DfangUtil.GetSceneName() == "03_Game")
			{
				//5.0r28 オリジナルゲームで取り替えないマップ番号がドライバーパラメータから指定されているか判定
				bool isSkillRemove = true;
				try
				{
					// A stage whose driver parameter is a JSON object can set skill_removewall to
					// false to keep its walls. Any failure while reading or parsing leaves removal
					// on.
					if (RogueEngine.Instance.mapManager.StageData.DriverParam[0] == '{')
					{
						var jsonDriverParam = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(RogueEngine.Instance.mapManager.StageData.DriverParam);
						isSkillRemove = jsonDriverParam.GetOrDefault<bool>("skill_removewall", true);
					}
				}
				catch
				{
					//何もしない
				}
				if (isSkillRemove)
				{
					MapManager.Instance.RemoveWall(_from.x, _from.y, dir, Scope.Range);
				}
			}
		}
	}
}
