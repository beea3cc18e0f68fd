/*
 * Revives a target even if it may be dead, setting its HP to amount plus maxHpRate percent of its
 * max HP, capped at the max. For a player, it also queues a clear of the continue buffer.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;
	using UnityEngine;

	[SpecialID("resurrection")]
	class Resurrection : Special
	{
		// 生死不明に効果
		protected override bool CanExecuteDeadOrAlive
		{
			// Lets this special reach targets whether or not they are alive.
			get
			{
				return true;
			}
		}

		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ShowEffect(target.position, GetEffectName("Effect131_AmaterasuLight"), GetSoundName("22_EffectHpUp"), 1.5f, StringManager.Format("P192", new object[] { target.Name }));
			// HP is overwritten, not added to. An amount of 10 with a max HP of 200 and a
			// maxHpRate of 50 gives 110.
			target.hitPoint = this.amount + target.maxHitPoint * this.maxHpRate / 100;
			if (target.hitPoint > target.maxHitPoint)
			{
				target.hitPoint = target.maxHitPoint;
			}

			// 死の訪れエフェクトを消しておく
			if (target.Type == CharacterType.Player)
			{
				COMMAND.Helper.Do(() => {
					COMMAND.Helper.ClearContinueBuffer();
					return 0f;
				});
			}
		}
	}
}
