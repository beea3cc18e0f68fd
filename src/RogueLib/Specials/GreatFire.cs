/*
 * Deals fire-element basic skill damage to each target lacking FIRE protection, after a large fire
 * effect, a fire floor flash and the napalm sound.
 */
namespace RogueLib.Specials
{
	[SpecialID("great_fire")]
	class GreatFire : Special
	{
		public GreatFire() : base()
		{
		}

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "17_EffectMagicFireGreat", -1f, "23_EffectFloorFlashFire");
			SoundManager.PlaySE("napalm");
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
}
