/*
 * Deals basic damage with no element to each character in scope after a cutoff effect, and the
 * effect's duration becomes the Delay.
 */
namespace RogueLib.Specials
{
	/// <summary>
	/// 範囲内のキャラクターにダメージを与えます
	/// </summary>
	[SpecialID("cutoff")]
	class Cutoff : Special
	{
		public Cutoff() { }

		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "42_EffectCutoff");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}
		public override void SetElement()
		{
			SetElementForDamageSkill("NONE");
		}
	}
}
