/*
 * Shows a message and effect, then makes the target invisible for turn turns. It also queues a
 * command that calls target.Update, so the display reflects the new state.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	[SpecialID("invisible")]
	class Invisible : Special
	{
		public override ELEMENT.TYPE elementType
		{
			get
			{
				return ELEMENT.TYPE.INVISIBLE;
			}
		}

		public override void EffectToCharacter(CharacterData target)
		{
            SpecialUtil.ShowMessage("P111", new string[] { target.Name });
			SpecialUtil.ShowEffect(target.position, GetEffectName("33_EffectSilence"), GetSoundName("defenseUp"), 0.4f, null);

			target.UpdateInvisible(turn);

			// 表示用に更新
			// 敵実体はあるため(CombinePixel等)、共通のUpdateで色々できるはず
			COMMAND.Helper.Do(() => {
				target.Update();
				return 0f;
			});
		}
	}
}
