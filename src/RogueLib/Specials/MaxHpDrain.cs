/*
 * Permanently lowers a player's max HP by amount plus maxHpRate percent of the current maximum. It
 * then recalculates equipment and refreshes the status display. The reduction is always applied to
 * PlayerManager's player, and only when the target is a player that is not drain-protected.
 */
namespace RogueLib.Specials
{
    using RenriRia.CS;
    using UnityEngine;

    [SpecialID("maxhpdrain")]
    class MaxHpDrain : Special
    {
        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("HPDRAIN", true) && target.Type == CharacterType.Player)
            {
                int hpMax = PlayerManager.Instance.playerClass.maxHitPoint;
                // An amount of 5 with a max HP of 100 and a maxHpRate of 10 gives a reduction of 5
                // + 10 = 15.
                int num = this.amount + hpMax * this.maxHpRate / 100;
                // The reduction is capped at hpMax - 1; a max of 100 can lose at most 99.
                if (num >= hpMax)
                {
                    num = hpMax - 1;
                }
                PlayerManager.Instance.playerClass.adjust.maxHP -= num;
                PlayerManager.Instance.calcEquipPlayer();
                MonoSingleton<GameManager>.instance.UpdateStatusAll();
                SpecialUtil.ShowEffect(target.position, GetEffectName("83_EffectStatusDown"), GetSoundName("trapPitfall"), 0.8f, StringManager.Format("P139", new object[] { target.Name,  num }));
            }
        }
    }
}
