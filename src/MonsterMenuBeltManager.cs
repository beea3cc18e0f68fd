/*
 * Keeps the equipped-fang belt in step with user data. Each frame, Update compares the cached card
 * ids with UserData's equipped fangs and asks the panel's fang component to redraw when any slot
 * differs. SetCardId writes that cache. SetMode shows the panel, and a click opens the detail view
 * for one slot.
 */
using System;
using UnityEngine;
using RenriRia.CS;

public class MonsterMenuBeltManager : MonoBehaviour
{
    public enum MODE
    {
        NONE,
        NORMAL
    }

    private MODE mode;

    public GameObject NormalPanel;

    //更新チェック
    private bool updateFlag;
    private long[] card_id = new long[5];

    void Update()
    {
        this.updateFlag = false;
        // A slot that becomes empty triggers a refresh once, which records it as -1;
        // card_id must be at least as long as objects.
        for(var i=0; i<this.NormalPanel.GetComponent<MonsterMenuBeltManagerFang>().objects.Length; ++i) {
            if(UserData.Instance.EquipFangs[i] == null) {
                if(this.card_id[i] != -1) {
                    this.updateFlag = true;
                }
                continue;
            }
            if(this.card_id[i] != UserData.Instance.EquipFangs[i].Id) {
                this.updateFlag = true;
            }
        }
        if(updateFlag) {
            this.NormalPanel.GetComponent<MonsterMenuBeltManagerFang>().UpdateFang();
        }
    }

    void OnEnable()
    {
        this.NormalPanel.SetActive(true);
    }

    public void SetMode(MODE mode)
    {
        if(this.mode == mode) {
            return;
        }
        this.mode = mode;

        if(!this.NormalPanel.activeSelf) {
            // A new array is all zeros, so on the next Update every empty slot, and every slot
            // whose fang id is not zero, differs from the cache and forces a redraw.
            this.card_id = new long[this.NormalPanel.GetComponent<MonsterMenuBeltManagerFang>().objects.Length];
        }
        this.NormalPanel.SetActive(true);
    }

    public MODE GetMode()
    {
        return this.mode;
    }

    public void SetCardId(int index, long cardNo)
    {
        // Out-of-range indexes are ignored rather than thrown.
        if(index < 0 || this.card_id.Length <= index) {
            return;
        }
        this.card_id[index] = cardNo;
    }

    //モンスター情報クリック
    public void OpenMonsterInfo()
    {
        var name = UIButton.current.name;
        // The last two characters of the button name are a 1-based slot number, so a name ending
        // in "03" opens EquipFangs[2].
        var index = int.Parse(name.Substring(name.Length - 2, 2));
        HomeManager.instance._monsterManager._detailManager.Open(
            UserData.Instance.EquipFangs[index - 1],
            3,
            false,
            null);
    }
}

[Serializable]
public class MonsterMenuBeltManagerFangObject
{
    public UISprite spriteMonster;
    public UISprite spriteFang;
}
