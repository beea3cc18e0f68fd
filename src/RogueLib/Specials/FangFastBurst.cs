/*
 * For a player target, scales the burstCost of the equipped fangs by pow percent, limited to
 * targetFang when it is set.
 */
namespace RogueLib.Specials
{
	using RogueLib.PLAYER;
	using RenriRia.CS;

	/// <summary>
	/// 牙による短期決戦
	/// </summary>
	[SpecialID("fang_fast_burst")]
	class FangFastBurst : Special
	{
		public override void EffectToCharacter(CharacterData target)
		{
			if (target.Type == CharacterType.Player)
			{
				PlayerClass player = target as PlayerClass;

				for (int i = 0; i < 3; ++i)
				{
					FANG fang = player.equippedFangs[i];

					// 対象の牙を指定されている場合、違ったら回避
					if (targetFang != null && fang.fang != targetFang)
					{
						continue;
					}

					// Integer math truncates the result: a burstCost of 30 with a pow of 50 gives
					// 15, and with a pow of 33 gives 9.
					fang.burstCost = fang.burstCost * pow / 100;
				}
			}
		}
	}
}
