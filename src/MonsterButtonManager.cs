/*
 * Fills one row of five MonsterButton tiles from the user's fang list and passes per-column
 * commands on to them. SetMonster looks up a fang by its absolute list index, and SetMonsterFang
 * sets up the tile in column index % 5. It then picks the stat the tile's label shows from the
 * last sort key. Each fang's cost is kept per column for SetCostLimit. The other methods take the
 * column index 0–4 directly, not the absolute index.
 */
using UnityEngine;
using System.Collections.Generic;
using RenriRia.CS;

public class MonsterButtonManager : MonoBehaviour
{
    private MonsterFang fang;
    /// <summary>
    /// Both arrays hold one entry per column of the row.
    /// </summary>
    public MonsterButton[] monsterButton = new MonsterButton[5];
    private int[] monsterCost = new int[5];

    public void SetMonsterFang(MonsterFang _fang, int button_no)
    {
        fang = _fang;
        // Maps an absolute list index to a column of a five-wide row, e.g. 7 becomes column 2.
        int bn = button_no % 5;
        
        if (fang != null)
        {
            monsterButton[bn].SetMonster(button_no, fang);
            monsterCost[bn] = fang.Cost;
            // The level is shown first; the switch then replaces it for most sort keys, while
            // RANK, PROPERTY and any key not listed keep the level.
            monsterButton[bn].SetParamLevel();

            SortOption option = UserData.Instance.GetLastSortOption();
            switch (option.SortKey)
            {
                case SortKey.RANK: monsterButton[bn].SetParamLevel(); break;
                case SortKey.ATTACK: monsterButton[bn].SetParamAttack(); break;
                case SortKey.DEFENSE: monsterButton[bn].SetParamDefense(); break;
                case SortKey.COST: monsterButton[bn].SetParamCost(); break;
                case SortKey.GOLD: monsterButton[bn].SetParamGold(); break;
                case SortKey.PROPERTY: monsterButton[bn].SetParamLevel(); break;
                case SortKey.HP: monsterButton[bn].SetParamHp(); break;
                case SortKey.PLUS: monsterButton[bn].SetParamPlus(); break;
                case SortKey.LIMIT_BREAK: monsterButton[bn].SetParamLimitBreak(); break;
                case SortKey.WEAPON_ABILITY: monsterButton[bn].SetParamWeaponAblity(); break;
                case SortKey.SHIELD_ABILITY: monsterButton[bn].SetParamShieldAbility(); break;
            }
        }
        else
        {
            monsterCost[bn] = 0;
            monsterButton[bn].ClearMonster();
        }
    }

    public void SetMonster(int no, int button_no)
    {
        List<MonsterFang> fangList = UserData.Instance.Fangs;
        try
        {
            // An index past the end of the list, e.g. 13 with 12 fangs, throws, and the column is
            // cleared to an empty slot.
            fang = fangList[button_no];
            SetMonsterFang(fang, button_no);
        }
        catch (System.ArgumentOutOfRangeException)
        {
            SetMonsterFang(null, button_no);
        }
    }

    public void SetSelected(int no, int mark_no, bool selectable = true)
    {
        monsterButton[no].SetSelected(mark_no, selectable);
    }

    public void UnsetSelected(int no)
    {
        monsterButton[no].UnsetSelected();
    }

    public void SetEnable(int no)
    {
        monsterButton[no].SetEnable();
    }

    public void SetDisable(int no)
    {
        monsterButton[no].SetDisable();
    }

    /// <summary>
    /// Marks cost over only when the stored cost of the column exceeds cost: 12 against a limit of
    /// 10 is marked, 10 against 10 is not; cleared columns store 0.
    /// </summary>
    public void SetCostLimit(int no, int cost)
    {
        if (monsterCost[no] <= cost)
        {
            return;
        }
        monsterButton[no].SetCostOver();
    }

    public void SetProtect(int no)
    {
        monsterButton[no].SetProtect();
    }

    public void SetEquip(int no)
    {
        monsterButton[no].SetEquip();
    }

    public void SetAttribute(int no)
    {
        monsterButton[no].SetAttribute();
    }

    public void SetBusy(int no)
    {
        monsterButton[no].SetBusy();
    }

    public void SetBusyPVP(int no)
    {
        monsterButton[no].SetBusyPVP();
    }

    public void SetBaseMonster(int no, bool is_main = false)
    {
        monsterButton[no].SetBaseMonster(is_main);
    }

    public void SetLimitBreakAvailable(int no)
    {
        monsterButton[no].SetLimitBreakAvailable();
    }

    public void SetLimitBreakFeeds(int no, MonsterFang target_fang)
    {
        monsterButton[no].SetLimitBreakFeeds(target_fang);
    }

    public void SetLimitBreakItem(int no)
    {
        monsterButton[no].SetLimitBreakItem();
    }

    public void SetAbilityUpMark(int no, Armament base_anim)
    {
        monsterButton[no].SetAbilityUpMark(base_anim);
    }

    /// <summary>
    /// Shows the weapon or shield ability short name; any other ArmKind changes nothing.
    /// </summary>
    public void ShowAbility(int no, ArmKind armKind)
    {
        switch (armKind)
        {
            case ArmKind.Weapon:
                monsterButton[no].SetParamWeaponAblity();
                break;
            case ArmKind.Shield:
                monsterButton[no].SetParamShieldAbility();
                break;
        }
    }

}
