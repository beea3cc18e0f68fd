/*
 * Forwards the fang submenu's close, change, unequip and info buttons to the MonsterSwordManager
 * that panelBeltDialog returns. Each handler fetches the manager again on every call and does
 * nothing when it is missing.
 */
using UnityEngine;

public class DialogFangMenu : MonoBehaviour
{
    public PanelBeltDialog panelBeltDialog;

    public void OnClose()
    {
        MonsterSwordManager swordManager = panelBeltDialog.GetMonsterSwordManager();
        // Unity object truthiness: a missing or destroyed manager skips the call.
        if (swordManager) {
            swordManager.CloseSubMenu();
        }
    }

    public void OnChange()
    {
        MonsterSwordManager swordManager = panelBeltDialog.GetMonsterSwordManager();
        if (swordManager) {
            swordManager.ChangeFang();
        }
    }

    public void OnUnEquip()
    {
        MonsterSwordManager swordManager = panelBeltDialog.GetMonsterSwordManager();
        if (swordManager) {
            swordManager.UnequipFang();
        }
    }

    public void OnInfo()
    {
        MonsterSwordManager swordManager = panelBeltDialog.GetMonsterSwordManager();
        if (swordManager) {
            swordManager.OpenDetail();
        }
    }
}
