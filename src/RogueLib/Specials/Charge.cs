/*
 * Plays a charge effect that turns to face the skill direction and slides out to the end of the
 * range, then deals basic damage with no element to each character hit.
 */
using UnityEngine;


namespace RogueLib.Specials
{
	/// <summary>
	/// 指定先に突進し、その途中にいるキャラクターにダメージを与えます
	/// </summary>
	[SpecialID("charge")]
	internal class Charge : Special
	{
		public Charge() { }
		public override void ShowEffect()
		{
			//エフェクトを横に伸ばす
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("31_EffectCharge", Vector3.one, (effect) =>
			{

				// Each tile of range is 20 units of effect travel, so Range 3 moves the effect 60
				// units along the direction, with y negated for the effect's axis. The rotation is
				// -180 minus 45 for each direction step.
				int r = Scope.Range * 20;
				POINT pos = Scope.Dir.ToPos();
				effect.transform.Rotate(0, 0, (-180 - Scope.Dir.ToNumber() * 45));

				TweenPosition.Begin(effect, 0.3f, new Vector3(pos.x * r, -pos.y * r));

            });



			Delay = 0.5f;

			// This overwrites the 0.5 set above, so Delay ends up as the value TestEffect returns.
			Delay = SpecialUtil.TestEffect(Scope, null, -1);
		}
		public override void EffectToCharacter(CharacterData target)
		{
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}

		public override void SetElement()
		{
			SetElementForDamageSkill("NONE");
		}
	}
}
