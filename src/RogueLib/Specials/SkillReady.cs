/*
 * Puts the target into skill-ready state for Calculation.ContinuousState turns and plays a charge
 * sound with a message.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;
	
	/// <summary>
	/// スキル準備状態にする
	/// </summary>
	[SpecialID("skill_ready")]
	class SkillReady : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{
			target.UpdateSkillReady(Calculation.ContinuousState);
			SpecialUtil.ShowEffect(target.position, null, GetSoundName("charge"), 0.3f, StringManager.Format("P155", new object[] { target.Name }));
		}
	}
}
