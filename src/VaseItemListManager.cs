/*
 * Fills a two-column list with the items stored inside a container item from the player's bag, and
 * keeps ItemMenuManager's selected container and put mode in step. SetVaseItem rebuilds the list,
 * OnPut opens the item menu to add to the selected container, and OnClose clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class VaseItemListManager : MonoBehaviour {
    public GameObject itemButtonBase;
    public GeneralDialogManager dialogManager;

    private UILabel labelHeader;
    private GameObject buttonPut;

    private List<ItemButton> items = new List<ItemButton>();

    private int vaseItemNo = -1;

    public void SetVaseItem(int item_no) {
        vaseItemNo = item_no;


        RogueLib.PLAYER.BAG[] bag_arr = RogueLib.PlayerManager.Instance.FindItemInBag(item_no);
        // Buttons are pooled. All of them are hidden first, and only as many as there are contents
        // are shown again by SetItem, growing the pool only when needed.
        if (items.Count > 0) {
            foreach (var item in items) {
                item.gameObject.SetActive(false);
            }
        }

        MonoSingleton<ItemMenuManager>.Instance.selectedFolderItemNo = vaseItemNo;
        MonoSingleton<ItemMenuManager>.Instance.PutMode(false, item_no);

        int i = 0;
        foreach (var bag in bag_arr) {
            // The entry whose parentNo is 0 supplies the header. It shows stackCount minus
            // RemainFolderCount over stackCount, so 5 and 2 read "[3/5]", and putting stays
            // enabled while RemainFolderCount is above 0.
            if (bag.parentNo == 0) {
                if (labelHeader == null) {
                    labelHeader = transform.parent.FindChild("SpriteHeader/Label(Name)").gameObject.GetComponent<UILabel>();
                }
                labelHeader.text = bag.JudgedName + string.Format("[{0}/{1}]", bag.stackCount - RogueLib.RogueEngine.Instance.playerManager.RemainFolderCount(bag.itemNo), bag.stackCount);

                if (buttonPut == null) {
                    buttonPut = transform.parent.FindChild("Button/Button(Push)").gameObject;
                }

                MonoSingleton<ItemMenuManager>.Instance.PutMode(RogueLib.RogueEngine.Instance.playerManager.RemainFolderCount(bag.itemNo) > 0, bag.itemNo);
            } else {
                string name = bag.JudgedName;
                if (bag.ExcelData.IsSwing) {
                    if (bag.durability > 0) {
                        name += string.Format("[{0}]", bag.durability);
                    } else {
                        // NGUI color codes show a swing item with no durability left in red, then
                        // switch back to white.
                        name = "[FF0000]" + name + "[FFFFFF]";
                    }
                }
                ExcelDataManager excel = ExcelDataManager.Instance;
                Master.Item itemExcel = excel.GetItemData(bag.ExcelData.Id);
                
                if (items.Count <= i) {
                    
                    GameObject itemButtonObject = (GameObject)Instantiate(itemButtonBase);
                    itemButtonObject.transform.parent = transform;
                    // Buttons alternate between x -156 and 156, and rows step down 100 from y 200.
                    // Index 3, for example, lands at (156, 100).
                    itemButtonObject.transform.localPosition = new Vector3(-156f + (i % 2) * 312f, 200 + (-100) * (i / 2), 0);
                    itemButtonObject.transform.localScale = Vector3.one;
                    itemButtonObject.SetActive(true);

                    items.Add(itemButtonObject.GetComponent<ItemButton>());
                }
                items[i].SetItem(i, bag.itemNo, name, itemExcel.Id);
                ++i;
            }
        }
    }

    public void OnPut() {
        MonoSingleton<ItemMenuManager>.Instance.selectedFolderItemNo = vaseItemNo;
        MonoSingleton<ItemMenuManager>.Instance.OpenItemMenu(true, true);
    }

    public void OnClose() {
        dialogManager.OnClose();
        MonoSingleton<ItemMenuManager>.Instance.selectedFolderItemNo = -1;
        MonoSingleton<ItemMenuManager>.Instance.PutMode(false, -1);
    }
}
