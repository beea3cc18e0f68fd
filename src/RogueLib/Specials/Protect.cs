/*
 * Gives a target protect status, shows a defense effect, and queues a message positioned at the
 * target.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;
	using UnityEngine;

	/// <summary>
	/// プロテクト
	/// </summary>
	[SpecialID("protect")]
	class Protect : Special
	{
		public override ELEMENT.TYPE elementType
		{
			get
			{
				return ELEMENT.TYPE.PROTECT;
			}
		}

        public override void ShowEffect()
        {
			this.Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target)
        {
			// 255 means permanent and is kept as is. Any other duration gets one extra turn, so a
			// turn of 2 becomes 3.
			if (turn == 255)
			{
				// 永続
				target.UpdateProtect(255);
			}
			else
			{
				// 今回の1ターン分追加
				target.UpdateProtect(turn + 1);
			}
			SpecialUtil.ShowEffect(target.position, GetEffectName("19_EffectDefenseUp"), GetSoundName("defenseUp"), -1f, null);
			COMMAND.Helper.Add(new COMMAND.DATA("P140", "{\"0\":\"" + target.Name + "\"}")
			{
				fromPosition = new POINT(target.position),
			});
        }
	}
}
