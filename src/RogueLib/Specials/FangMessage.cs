/*
 * Shows a message built from the code param (P178 by default), filled with the target's name and
 * the name of targetFang.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	/// <summary>
    /// 牙使用時にメッセージを出す
	/// </summary>
	[SpecialID("fang_message")]
	class FangMessage : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{
            SpecialUtil.ShowMessage(
                this.param.GetOrDefault<string>("code", "P178"),
                new string[] { target.Name, targetFang.Name });
		}
	}
}
