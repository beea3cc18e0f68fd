/*
 * Hits each target that is not gold-protected with basic damage while its gold is hidden. If the
 * hit landed and the target lacks the ROCK driver param, it awards the source a percentage of the
 * target's gold. A message is queued whenever gold was actually added.
 */
namespace RogueLib.Specials
{
	using RenriRia.CS;

	/// <summary>
	/// ゴールドUP
	/// </summary>
	[SpecialID("goldup")]
	class Goldup : Special
	{
		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "32_EffectGoldup", -1, "23_EffectFloorFlash");
		}

		public override void EffectToCharacter(CharacterData target)
		{
            if (!target.IsProtected("GOLDUP", true))
            {
                // Gold is zeroed for the AddDamage call and restored right after, so the damage
                // step never sees the target's gold.
                int gold = target.gold;
                target.gold = 0;

                // ダメージ中はゴールドを0にしておき、後で戻す
                bool damaged = target.AddDamage(this.fromCharacter, this.CalcBasicDamage(target));

                target.gold = gold;

                if (damaged && !target.IsContainsDriverParam("ROCK"))
                {
                    // A target holding 200 gold with a rate of 50 yields 100. AddGold's return
                    // value replaces num, so the message reports what was really added.
                    int num = target.gold * (int)this.param["rate"] / 100;

                    num = this.fromCharacter.AddGold(num);

                    if (num > 0)
                    {
                        COMMAND.Helper.Add("P99", "{\"0\":\"" + num + "\"}");
                    }
                }
            }
		}

		public override void SetElement()
		{
			this.SetElementForDamageSkill("NONE");
		}
	}
}
