/*
 * Rebuilds a grid of item icons each time the object is enabled. It deletes the old icons, then
 * clones a sibling template sprite once for each player bag entry and places each clone by its
 * index. The open and close methods play a button sound and show or hide the object two levels up.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExItemListManager : MonoBehaviour {

    private GameObject baseObject;

	// Use this for initialization
	void Awake () {
        if (baseObject == null)
        {
            // Awake runs before OnEnable, so the template is found before icons are cloned from
            // it.
            baseObject = transform.parent.FindChild("SpriteExItemBase").gameObject;
        }  
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        List<RogueLib.PLAYER.EXBAG> d = RogueLib.PlayerManager.Instance.playerClass.exbag;

        foreach (Transform list in transform)
        {
            Destroy(list.gameObject);
        }

        int cnt = 0;
        foreach (RogueLib.PLAYER.EXBAG exbag in d)
        {
            Master.Item itemData = ExcelDataManager.Instance.GetItemData(exbag.itemId);
            // The icon and count come from the entry's master item data, not from the bag entry
            // itself.
            AddItemList(itemData.StackItemId, itemData.StackItemNum, cnt);
            cnt++;
        }
    }

    public void AddItemList(int item_id, int item_num, int count)
    {
        // Four icons per row, 100 units apart; index 5 lands at (100, -100).
        Vector3 position = new Vector3((count % 4) * 100, (count / 4) * -100, 0);

        GameObject bg = Instantiate(baseObject);

        bg.transform.parent = transform;
        bg.transform.localPosition = position;
        bg.transform.localScale = Vector3.one;

        UISprite uisprite = bg.GetComponent<UISprite>();

        uisprite.spriteName = "mc_stack_item" + item_id;
        uisprite.atlas = MapChipsIconManager.Instance.GetAtlas(uisprite.spriteName);

        bg.transform.FindChild("Label(ItemNum)").gameObject.GetComponent<UILabel>().text = "x" + item_num;
        bg.SetActive(true);
    }

    public void OpenDialog()
    {
        SoundManager.PlaySE("button_on");
        transform.parent.parent.gameObject.SetActive(true);
    }

    public void CloseDialog()
    {
        SoundManager.PlaySE("button_on");
        transform.parent.parent.gameObject.SetActive(false);
    }
}
