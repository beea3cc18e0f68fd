/*
 * Speeds up a target by granting a retry turn and a haste duration. Players are always affected,
 * while other targets are skipped if haste-protected.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	[SpecialID("haste")]
	class Haste : Special
	{
		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// The protection check is reached only for non-players, so players ignore haste
			// protection.
			if (target.Type == CharacterType.Player || !target.IsProtected("HASTE", true))
			{
                SpecialUtil.ShowEffect(target.position, GetEffectName("Effect127_SpeedUp"), GetSoundName("defenseUp"),
					0.2f, StringManager.Format("P156", new object[] { target.Name }));

				target.RetryTurn(true);

				// プレイヤーがターン開始前に発動している場合、今回ターン開始する1ターンにも影響が出るようにする
				if (target.Type == CharacterType.Player && PlayerManager.Instance.beforeTurnStartFlag)
				{
					// ターン終了後ですでに追加済みなので1ターン多めに渡す
					if (turn == 255)
					{
						// 永続
						target.UpdateHaste(255);
					}
					else
					{
						// 今回の1ターン分追加
						target.UpdateHaste(turn + 1);
					}
				}
				else
				{
					target.UpdateHaste(turn);
				}
			}
		}
	}
}
