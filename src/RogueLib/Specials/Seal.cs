/*
 * Seals a target for turn turns with an effect and message, unless it is seal-protected or is a
 * sleeping player.
 */
namespace RogueLib.Specials
{
	using RogueLib.MAP;
	using RogueLib.MESSAGE;
	using RenriRia.CS;
	using UnityEngine;

	/// <summary>
	/// 封印
	/// </summary>
	[SpecialID("seal")]
	class Seal : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{
            //眠っているプレイヤーには無効
            if ((target as PlayerClass != null) && target.IsSleep) {
                return;
            }

			if (!target.IsProtected("SEAL", true))
            {
				string msg = StringManager.Format("P193", new object[] { target.Name });
				SpecialUtil.ShowEffect(target.position, GetEffectName("86_EffectSkillSeal"), GetSoundName ("bindAttack"),
					0.2f, msg);
				target.UpdateSeal(turn);
			}
		}
	}
}
