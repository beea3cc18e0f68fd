/*
 * Raises a player's max HP through the adjust.maxHP offset, by amount plus maxHpRate percent of
 * the current maximum. It then recalculates equipment and refreshes the status display.
 */
namespace RogueLib.Specials
{
    using RenriRia.CS;
    using UnityEngine;

    [SpecialID("maxhpup")]
    class MaxHpUp : Special
    {
        public override void EffectToCharacter(CharacterData target)
        {
            if (target.Type == CharacterType.Player)
            {
                int hpMax = PlayerManager.Instance.playerClass.maxHitPoint;
                // An amount of 10 with a max HP of 120 and a maxHpRate of 25 gives 10 + 30 = 40,
                // with no upper cap.
                int num = this.amount + hpMax * this.maxHpRate / 100;
                PlayerManager.Instance.playerClass.adjust.maxHP += num;
                // calcEquipPlayer must run after the adjust change for the new maximum to take
                // effect.
                PlayerManager.Instance.calcEquipPlayer();
                MonoSingleton<GameManager>.instance.UpdateStatusAll();
                SpecialUtil.ShowEffect(target.position, GetEffectName("40_EffectPowerup"), GetSoundName("charge"), 0.5f, StringManager.Format("P187", new object[] { target.Name, num }));
            }
        }
    }
}
