/*
 * Defines fire, ice and wood projectile specials that share one flow. ShowEffect launches one
 * projectile per straight path and sets Delay to the longest flight. EffectToCharacter applies the
 * basic skill damage unless the target holds the FIRE, WATER or TREE protection, and SetElement
 * fixes the matching element.
 */
using System;
using UnityEngine;

namespace RogueLib.Specials
{
	[SpecialID("fireball")]
	class Fireball : Special
	{
		public Fireball() : base()
		{
		}

		public override void ShowEffect()
		{
			Scope.StraightPaths.ForEach(path =>
			{
				var effName = this.GetEffectName("Effect119_NormalFireRed");
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(effName, from.x, from.y, effect =>
				{
					// World position is the tile times MC_WIDTH, with y negated so that higher row
					// numbers sit lower on screen.
					var pos = new Vector3(MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.x, -MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.y);
					// Flight time uses the larger axis distance at 0.1 s per tile, so diagonal
					// paths take no longer. From (1,1) to (4,5) gives 4 tiles and 0.4 s.
					int time = Math.Max(Math.Abs(path.To.x - path.From.x), Math.Abs(path.To.y - path.From.y));
					var dir = DirectionHelper.CalcDirectionLong(path.From, path.To);
					// Turns the sprite by -180 minus 45 degrees per direction step from ToNumber,
					// so each of the eight directions gets its own heading.
					effect.transform.Rotate(0f, 0f, (-180f - dir.ToNumber() * 45f));
					TweenPosition.Begin(effect, time * 0.1f, pos);

					// Delay only grows, so with several paths the caller waits for the longest
					// flight. The projectile is destroyed when its flight time ends.
					Delay = Math.Max(Delay, time * 0.1f);
					MonoSingleton<GameEffectCreator>.instance.Delay(time * 0.1f, () => UnityEngine.Object.Destroy(effect));
					SoundManager.PlaySE(this.GetSoundName("enemySkill2"));
				});
			});
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if (!target.IsProtected("FIRE"))
			{
				target.AddDamage(fromCharacter, CalcBasicDamage(target));
			}
		}

		public override void SetElement()
		{
			SetElementForDamageSkill("FIRE");
		}
	}

	[SpecialID("iceball")]
	class Iceball : Special
	{
		public Iceball() : base()
		{
		}

		public override void ShowEffect()
		{
			Scope.StraightPaths.ForEach(path =>
			{
				var effName = this.GetEffectName("Effect117_NormalFireBlue");
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(effName, from.x, from.y, effect =>
				{
					var pos = new Vector3(MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.x, -MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.y);
					int time = Math.Max(Math.Abs(path.To.x - path.From.x), Math.Abs(path.To.y - path.From.y));
					var dir = DirectionHelper.CalcDirectionLong(path.From, path.To);
					effect.transform.Rotate(0f, 0f, (-180f - dir.ToNumber() * 45f));
					TweenPosition.Begin(effect, time * 0.1f, pos);

					Delay = Math.Max(Delay, time * 0.1f);
					MonoSingleton<GameEffectCreator>.instance.Delay(time * 0.1f, () => UnityEngine.Object.Destroy(effect));
					SoundManager.PlaySE(this.GetSoundName("enemySkill2"));
				});
			});
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// Ice uses the WATER protection key and element.
			if (!target.IsProtected("WATER"))
			{
				target.AddDamage(fromCharacter, CalcBasicDamage(target));
			}
		}

		public override void SetElement()
		{
			SetElementForDamageSkill("WATER");
		}
	}

	[SpecialID("woodball")]
	class Woodball : Special
	{
		public Woodball() : base()
		{
		}

		public override void ShowEffect()
		{
			Scope.StraightPaths.ForEach(path =>
			{
				var effName = this.GetEffectName("Effect118_NormalFireGreen");

				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(effName, from.x, from.y, effect =>
				{
					var pos = new Vector3(MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.x, -MonoSingleton<GameManager>.instance.MC_WIDTH * path.To.y);
					int time = Math.Max(Math.Abs(path.To.x - path.From.x), Math.Abs(path.To.y - path.From.y));
					var dir = DirectionHelper.CalcDirectionLong(path.From, path.To);
					effect.transform.Rotate(0f, 0f, (-180f - dir.ToNumber() * 45f));
					TweenPosition.Begin(effect, time * 0.1f, pos);

					Delay = Math.Max(Delay, time * 0.1f);
					MonoSingleton<GameEffectCreator>.instance.Delay(time * 0.1f, () => UnityEngine.Object.Destroy(effect));
					SoundManager.PlaySE(this.GetSoundName("enemySkill2"));
				});
			});
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// Wood uses the TREE key and element.
			if (!target.IsProtected("TREE"))
			{
				target.AddDamage(fromCharacter, CalcBasicDamage(target));
			}
		}

		public override void SetElement()
		{
			SetElementForDamageSkill("TREE");
		}
	}
}
