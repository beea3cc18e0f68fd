/*
 * Fires one arrow effect along each straight path from the caster to the path's end. Each
 * character hit takes the basic skill damage, with no protection check.
 */
using System;
using Newtonsoft.Json.Linq;

namespace RogueLib.Specials
{
	[SpecialID("bow")]
	class Bow : Special
	{
		public Bow() : base()
		{
		}

		public override void ShowEffect()
		{
			Scope.StraightPaths.ForEach(path =>
			{
				// エフェクト再生部分
				var effName = this.GetEffectName("84_EffectNormalArrow");
				// The effect parameter "normal" replaces the looked-up name with a fixed small
				// arrow.
				if ((string)param["effect"] == "normal")
				{
					effName = "Effect160_SmallArrow";
				}
				// 矢が飛んでいく部分のエフェクト再生
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(effName, from.x, from.y, effect =>
				{
					var pos = new UnityEngine.Vector3(MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.x, -MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.y);
					// Flight time is 0.1 s per tile of the larger axis distance, so from (2,3) to
					// (6,5) is 4 tiles and 0.4 s. Delay keeps the longest flight.
					int time = Math.Max(Math.Abs(path.To.x - path.From.x), Math.Abs(path.To.y - path.From.y));
					var dir = DirectionHelper.CalcDirectionLong(path.From, path.To);
					effect.transform.Rotate(0f, 0f, (-180f - dir.ToNumber() * 45f));
					TweenPosition.Begin(effect, time * 0.1f, pos);

					// 待ち時間を加算
					Delay = Math.Max(Delay, time * 0.1f);
					MonoSingleton<GameEffectCreator>.instance.Delay(time * 0.1f, () => UnityEngine.Object.Destroy(effect));
					SoundManager.PlaySE(this.GetSoundName("slash"));
				});
			});
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// 威力引き継がない
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}
	}
}
