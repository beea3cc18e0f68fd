/*
 * Deals basic damage to each target. An eight-way scope plays a spin-slash effect and sound with a
 * 0.5 second delay and resets the player's slash state. Any other scope uses a standard per-tile
 * slash effect.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;
	using UnityEngine;
	
	/// <summary>
	/// スラッシュ
	/// </summary>
	[SpecialID("slash")]
	class Slash : Special
	{
		public override void ShowEffect()
		{
			// かいてんエフェクト対応
			if (this.Scope.Scope == SpecialScope.ScopeType.EIGHTWAY)
			{
				// The spin effect is placed at the source, not at each tile.
				GameEffectCreator.instance.CreateEffectOnMapRoot("18_EffectKaitenSlash", this.from.x, this.from.y, Vector3.one, null);
				MonoSingleton<GameManager>.instance._playerManager.SetSlash(0);
				SoundManager.PlaySE("kaitenSlash");
				Delay = 0.5f;
				return;
			}

			// Non-spin slashes take their delay from TestEffect.
			this.Delay = SpecialUtil.TestEffect(Scope, "16_EffectSlash", -1, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			target.AddDamage(this.fromCharacter, CalcBasicDamage(target));
		}

		// 属性無し
		public override void SetElement()
		{
			this.SetElementForDamageSkill("NONE");
		}
		
	}
}
