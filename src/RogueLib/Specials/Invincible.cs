/*
 * Shows a message and a defense-up effect on the target, then makes it invincible for turn turns.
 * The element type reported is INVINCIBLE.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	[SpecialID("invincible")]
    class Invincible : Special
    {
		public override ELEMENT.TYPE elementType
		{
			get
			{
				return ELEMENT.TYPE.INVINCIBLE;
			}
		}

		public override void EffectToCharacter(CharacterData target)
        {
            SpecialUtil.ShowMessage("P153", new[] { target.Name });
			SpecialUtil.ShowEffect(target.position, GetEffectName("19_EffectDefenseUp"), GetSoundName("defenseUp"), 0.4f, null);
			target.UpdateInvincible(turn);
        }
    }
}
