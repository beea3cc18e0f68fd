/*
 * Plays a floor flash over the scope and uses its return value as the delay. It then passes each
 * target to the inherited ExecuteBraveStatus, together with new Slow and slow_force instances.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	/// <summary>
	/// 力の数に応じてスロウ
	/// </summary>
	[SpecialID("brave_slow")]
	class BraveSlow : Special
	{
		public override void ShowEffect()
		{
			this.Delay = SpecialUtil.TestEffect(Scope, "23_EffectFloorFlash", -1, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			ExecuteBraveStatus(new Slow(), new slow_force(), target);
					
		}
	}
}
