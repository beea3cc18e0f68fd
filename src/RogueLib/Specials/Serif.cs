/*
 * Shows a dialogue line from the code param, translated through StringManager, with optional
 * fading that defaults to on.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	/// <summary>
	/// セリフを表示する
	/// </summary>
	[SpecialID("serif")]
	class Serif : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{
			string code = this.param.GetOrDefault<string>("code", string.Empty);
			bool fade = this.param.GetOrDefault<bool>("fade", true);

			string msg = StringManager.T(code);
			ScriptMachine.MessageInGameSceneWithOptions(fade, new[] { msg });
		}
	}
}
