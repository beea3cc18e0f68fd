/*
 * Extends the player's brave chain by the skill's turn count and shows an effect, a sound and
 * message P183 with that count. Non-player targets are left unchanged.
 */
using System;

namespace RogueLib.Specials
{
	[SpecialID("brave_up")]
	class BraveUp : Special
	{
		public BraveUp() : base()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if (target.Type == CharacterType.Player)
			{
				// ステータス上昇の持続更新部分
				PlayerManager.Instance.AddBraveChain(turn);
				SpecialUtil.ShowEffect(target.position, GetEffectName("54_EffectLight"), GetSoundName("defenseUp"), 0.5f, StringManager.Format("P183", turn.ToString()));
			}
		}
	}
}
