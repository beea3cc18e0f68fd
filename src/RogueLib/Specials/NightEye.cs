/*
 * For a player target, cures blindness if present, grants night eye, and refreshes the night-eye,
 * invisible-view and mimic-view effects. For other targets it only clears blindness.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	/// <summary>
	/// ナイトアイ効果を与えて、盲目効果を消す
	/// </summary>
	[SpecialID("nighteye")]
	class NightEye : Special
	{
		public override void ShowEffect()
		{
			this.Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if (target is PlayerClass)
			{
				PlayerClass player = (target as PlayerClass);

				string msg;
				// P129 is shown when blindness was cured and P130 otherwise, and night eye is
				// granted in both cases.
				if (player.IsBlind)
				{
					player.ClearBlind();
					msg = "P129";
				}
				else
				{
					msg = "P130";
				}

				SpecialUtil.ShowEffect(target.position, "40_EffectPowerup", "defenseUp", 0.5f,
					StringManager.Format(msg));

				// The flag is set before the Actuate calls so that they see night eye active.
				player.IsNightEye = true;
				PlayerManager.Instance.ActuateNIGHTEYE();
				PlayerManager.Instance.ActuateVIEWINVISIBLE();
				PlayerManager.Instance.ActuateVIEWMIMIC(string.Empty, string.Empty);
			}
			else
			{
				target.ClearBlind();
			}
		}
	}
}
