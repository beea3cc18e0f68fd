/*
 * Defines fire, water and wood damage specials that differ in their effect names and in the
 * protection key and element they use: FIRE, WATER and TREE. Each skips a protected target and
 * otherwise applies the basic skill damage, with SetElement fixing the damage element.
 */
using UnityEngine;

namespace RogueLib.Specials
{
	[SpecialID("fire")]
	class Fire : Special
	{
		public Fire() : base()
		{
		}

		public override void ShowEffect()
		{
			// Room scope plays three slash effects at 0, 0.5 and 1 s, scaled 1, 1.5 and 2, each
			// with a slash animation. Delay is therefore fixed at 2 s instead of being taken from
			// TestEffect.
			if (Scope.Scope == SpecialScope.ScopeType.ROOM)
			{
				effect.CreateEffectOnMapRoot("18_EffectKaitenSlash", from.x, from.y, Vector3.one, null);
				MonoSingleton<GameManager>.instance._playerManager.SetSlash(0);
				SoundManager.PlaySE("fireBreath");

				effect.Delay(0.5f, () =>
				{
					effect.CreateEffectOnMapRoot("18_EffectKaitenSlash", from.x, from.y, new Vector3(1.5f, 1.5f), null);
					MonoSingleton<GameManager>.instance._playerManager.SetSlash(0);
					SoundManager.PlaySE("fireBreath");
				});

				effect.Delay(1f, () =>
				{
					effect.CreateEffectOnMapRoot("18_EffectKaitenSlash", from.x, from.y, new Vector3(2f, 2f), null);
					MonoSingleton<GameManager>.instance._playerManager.SetSlash(0);
					SoundManager.PlaySE("fireBreath");
				});

				Delay = 2f;
			}
			else
			{
				Delay = SpecialUtil.TestEffect(Scope, this.GetEffectName("10_EffectMagicFire"), -1f, "23_EffectFloorFlashFire");
				SoundManager.PlaySE(this.GetSoundName("fireBreath"));
			}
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

	[SpecialID("water")]
	class Water : Special
	{
		public Water() : base()
		{
		}

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, this.GetEffectName("10_EffectMagicWater"), -1f, "23_EffectFloorFlashWater");
			// Water and wood reuse the fireBreath sound name through GetSoundName.
			SoundManager.PlaySE(this.GetSoundName("fireBreath"));
		}

		public override void EffectToCharacter(CharacterData target)
		{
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

	[SpecialID("wood")]
	class Wood : Special
	{
		public Wood() : base()
		{
		}

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, this.GetEffectName("10_EffectMagicWood"), -1f, "23_EffectFloorFlashWood");
			SoundManager.PlaySE(this.GetSoundName("fireBreath"));
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// Wood checks and sets the TREE key, not a WOOD one.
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
