/*
 * Gives a player target keep-brave status for turn turns, with an effect and message. Other
 * targets are ignored.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

    /// <summary>
    ///  他の力ゲージ上昇によるダメージ減少無効を効果を得る
    /// </summary>
	[SpecialID("keep_brave")]
	class KeepBrave : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{

			if (target.Type == CharacterType.Player)
			{
                SpecialUtil.ShowEffect(target.position, GetEffectName("40_EffectPowerup"), GetSoundName("defenseUp"), 0.2f, StringManager.Format("P182", new object[] { target.Name }));
				target.UpdateKeepBrave(turn);
			}
		}
	}
}
