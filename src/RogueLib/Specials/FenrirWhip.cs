/*
 * Resets the player's slash state and plays the whip effect before execution. Each target takes
 * basic damage, scaled by outside_rate when it is two or more tiles from the source. A target that
 * took no damage is bound for turn turns instead, unless it is bind-protected or is a sleeping
 * player.
 */
namespace RogueLib.Specials
{
	using System;
	using RenriRia.CS;

	[SpecialID("fenrir_whip")]
	class FenrirWhip : Special
    {
        public override void BeforeExecute()
		{
			// 再設定
			MonoSingleton<GameManager>.instance._playerManager.SetSlash(0);

			// フェンリルのムチエフェクトを行う
            SpecialUtil.ShowEffect(this.from, "Effect195_NewFenrirWhip", null, 0.2f, null);
		}

		public override void EffectToCharacter(CharacterData target)
		{
			POINT targetPosition = new POINT(target.position - this.from);
			// Chebyshev distance, so diagonal neighbours count as distance 1 and only the ring at
			// 2 or more uses outside_rate.
			int dist = Math.Max(Math.Abs(targetPosition.x), Math.Abs(targetPosition.y));

			// ダメージ
			float amp = 1f;
			if (dist >= 2)
			{
				// outside_rate is required here, and it multiplies the damage amplifier; a value
				// of 0.5 halves the damage to outer targets.
				amp = (float)this.param["outside_rate"];
			}

			DamageInfo dmg = this.CalcBasicDamage(target);
			dmg.Amplifier *= amp;

			// ダメージが発生したならバインドは発生しない
			bool damaged = target.AddDamage(this.fromCharacter, dmg);

            // 眠っているプレイヤーへのバインドは無効とする
            if ((target as PlayerClass != null) && target.IsSleep) {
                return;
            }

			// Bind applies only when AddDamage reported no damage, so one target never gets both.
			if (!damaged && !target.IsProtected("BIND", true))
			{
				SpecialUtil.ShowEffect(target.position, "Effect194_NewTrapBind", null,
					1f, StringManager.Format("P161", new object[] { target.Name }));
				target.UpdateBind(turn);
				target.UpdateStatusIcon();
			}
		}

		// 属性無し
		public override void SetElement()
		{
			this.SetElementForDamageSkill("NONE");
		}

	}
}
