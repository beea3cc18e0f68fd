/*
 * Adds amount to a player's satiety, raises it to at_least when that is set, and caps it at
 * maxSatiety. Unless no_effect is set, it shows the change actually applied. Non-player targets
 * are ignored.
 */
using RenriRia.CS;

namespace RogueLib.Specials
{
    [SpecialID("satiety")]
    class Satiety : Special
    {
        public override void EffectToCharacter(CharacterData target)
        {
            if (target is PlayerClass) {
                // プレイヤー
                PlayerClass player = (target as PlayerClass);

                // 至少
                int atLeast = param.GetOrDefault<int>("at_least", 0);

                int n = player.satiety;
                player.satiety += amount;
                // A satiety of 5 with an amount of 10 and an at_least of 50 becomes 50, so the
                // floor can raise satiety beyond amount.
                if (atLeast > 0)
                {
                    if (player.satiety < atLeast)
                    {
                        player.satiety = atLeast;
                    }
                }
                // The cap is applied after the floor, so maxSatiety wins if at_least exceeds it.
                if (player.satiety > player.maxSatiety)
                {
                    player.satiety = player.maxSatiety;
                }
                // Satiety 90 plus amount 30 with a max of 100 caps at 100, so the reported actual
                // is 10, not 30.
                int actual = player.satiety - n;

                // 満腹度非表示
                if (!param.GetOrDefault<bool>("no_effect", false))
                {
						SpecialUtil.ShowMessage("P154", new string[] { target.Name, "" + actual});
						SpecialUtil.ShowEffect(target.position, GetEffectName("45_EffectSatiety"), GetSoundName("recoveryHp"), 0.4f, null);
                }
            }
        }
    }
}
