/*
 * Runs the in-game item menu. It slides a panel in and out with DOTween, fills the item list from
 * the player's bag and from the map tile under the player, shows the equipped fang icons with
 * their burst gauges, and passes use, throw, drop, shot, swap and put actions to the rogue engine.
 * Update polls the bag size and the floor item and rebuilds the list when either changes. Most
 * actions schedule UpdateItemData 0.05 seconds later through a DOTween sequence. Fang slot data is
 * cached by getEnemyNoEquip during updateFangData, and later reads depend on that cache, so
 * updateFangData must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Master;

using SLua;

/// <summary>
/// SLua generates Lua bindings for classes marked with this attribute, so Lua scripts can call
/// these public members.
/// </summary>
[CustomLuaClass]
public class ItemMenuManager : MonoSingleton<ItemMenuManager>
{

	public GameObject itemCloseButton;
	public GameObject itemSortButton;
	public GameObject itemShotButton;

	/// <summary>
	/// CloseItem's OnComplete and OnKill callbacks turn this back on whenever the menu finishes
	/// closing.
	/// </summary>
	public GameObject uiController;// AWSEの解除用

	public UILabel itemUseLabel;// ラベル、アイテムを使う
	public UILabel itemTargetLabel;// ラベル、ターゲットを選ぶ

	/// <summary>
	/// UpdateItemData compares this against the number of rows it filled. An index past the last
	/// row forces the selection to be reset.
	/// </summary>
	public int selectedItem = -1;
    /// <summary>
    /// Holds the bag item number that the action methods look up with item.itemNo. A value of -1
    /// means nothing is selected.
    /// </summary>
    private int selectedItemNo = -1;
    /// <summary>
    /// Is 0 or 1, set by the page buttons, and is passed as the page to GetInventory in
    /// OpenFairyDialog.
    /// </summary>
    private int selectedPageNo = 0;

    public UILabel itemDescriptionLabel;

    public FairyDialogManager fairyDialog;

	/// <summary>
	/// Sets the target folder for both branches of PutItem.
	/// </summary>
	public int selectedFolderItemNo = -1;

	/// <summary>
	/// Set by UseItem for item codes S09 and S12. While it is set, OpenItemMenu shows the target
	/// label and hides the sort button. CloseItemMenu clears it.
	/// </summary>
	private bool isTargetMode;

	public bool isOpen{ get; private set;}
	public GameManager _gameManager;

	public GameObject panelItem;

	public GameObject panelFang;
	/// <summary>
	/// Holds a 1-based slot number parsed from the tapped button's name in OpenFangStatus.
	/// </summary>
	private int useFangNo = 0;


	/// <summary>
	/// These arrays are all indexed by fang slot, with index 0 for slot 1. updateFangData loops
	/// over fangObject.Length, so the arrays must stay the same length.
	/// </summary>
	public UISprite[] spriteMonster = new UISprite[3];
	public UISprite[] spriteFang = new UISprite[3];
	public GameObject[] fangObject = new GameObject[3];
    public UIProgressBar[] gaugeObject = new UIProgressBar[3];
    /// <summary>
    /// getEnemyNoEquip fills this. A cost of 0 marks an empty slot, and OpenFangStatus ignores such
    /// slots.
    /// </summary>
    private int[] fangCost = new int[3];

	/// <summary>
	/// A card id above 0 is what updateFangData treats as an occupied slot.
	/// </summary>
	private int[] fangCardID = new int[3];
	private string[] fangProperty = new string[3];

	public ItemListManager itemListManager;

    public FairyGuideManager fairyGuide;

    public VaseItemListManager vaseItemListManager;

	/// <summary>
	/// Blanks every icon and parks the panel at x = 1100, the same x that CloseItem slides to.
	/// OpenItem later moves it to 800.
	/// </summary>
	void Start()
	{
		for (int i = 0; i < spriteMonster.Length; i++) {

			spriteMonster[i].spriteName = string.Empty;

			// Keeps the UIButton's normal-state sprite equal to the icon's sprite, so a button
			// state change does not bring back an old icon.
			spriteMonster[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteMonster[i].spriteName;
			spriteMonster[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
		}

		isOpen = false;
		panelItem.transform.localPosition = new Vector3(1100, panelItem.transform.localPosition.y, panelItem.transform.localPosition.z);
	}

	/// <summary>
	/// Each slot is first blanked, then refilled from the caches that getEnemyNoEquip refreshes.
	/// Occupied slots get an icon, a back sprite, a property base and a gauge, and empty slots are
	/// hidden.
	/// </summary>
	void updateFangData()
	{
		var fangs = RogueLib.PlayerManager.Instance.playerClass.equippedFangs;

		for (int i = 0; i < this.fangObject.Length; i++) 
		{
			spriteMonster[i].spriteName = string.Empty;
			spriteMonster[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteMonster[i].spriteName;
			spriteMonster[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;

			// The call is needed for its side effect: it rewrites fangCardID, fangCost and
			// fangProperty for this slot before they are read below.
			int fang_no = getEnemyNoEquip(i + 1);
            int card_id = this.fangCardID[i];

            if (card_id > 0) 
			{
                // The 1.0f factor makes the division floating point when both values are integers,
                // so 30 points of a 120 cost give 0.25 instead of 0.
                gaugeObject[i].value = 1.0f * fangs[i].burstPoint / fangs[i].burstCost;
				spriteMonster[i].gameObject.SetActive(true);

                // For example, card 25 gives "fang_icon_25", which is used both to find the atlas
                // and as the sprite name. If no atlas is found, the icon stays blank.
                var atlas_name = "fang_icon_" + card_id;
                var atlas = FangIconManager.Instance.GetAtlas(atlas_name);
                if (atlas != null) {
                    spriteMonster[i].atlas = atlas;

                    spriteMonster[i].spriteName = atlas_name;

                    spriteMonster[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteMonster[i].spriteName;
                }

                spriteMonster[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(fangs[i].fang.Property, fangs[i].fang.Rarity);

                spriteFang[i].spriteName = this.getFangKindName(this.fangProperty[i]);

                this.fangObject[i].SetActive(true);
			}

			else 
			{
				spriteMonster[i].gameObject.SetActive(false);
				this.fangObject[i].SetActive(false);
			}
		}
        
        // The armament panel is optional. When it is assigned, the two current armament icons, the
        // set number and the five elemental values are refreshed.
        if (this.armPanel != null) {
            var arm = RenriRia.CS.Singleton<UserData>.Instance.UserArms;

            this.armIcons[0].item = arm.GetCurrentArmamentSet()[0];
            this.armIcons[1].item = arm.GetCurrentArmamentSet()[1];

            // The stored set index starts at 0, so set 0 is shown as "No.1".
            this.labelArmamentSetNo.text = "No." + (arm.CurrentEquipArmSet + 1);

            var elements = Master.PlayerElementInfo.Create();
            
            this.labelElementalDamage[0].text = "" + elements.fire;
            this.labelElementalDamage[1].text = "" + elements.water;
            this.labelElementalDamage[2].text = "" + elements.tree;
            this.labelElementalDamage[3].text = "" + elements.light;
            this.labelElementalDamage[4].text = "" + elements.dark;
        }
	}

    /// <summary>
    /// Maps a property string to a base sprite name. Any other value, including null, falls to the
    /// default and returns an empty name.
    /// </summary>
    string getFangKindName(string property)
    {
        switch(property) {
        case "NONE":
            return "fang_base_none";
        case "FIRE":
            return "fang_base_red";
        case "WATER":
            return "fang_base_blue";
        case "TREE":
            return "fang_base_green";
        case "LIGHT":
            return "fang_base_light";
        case "DARK":
            return "fang_base_dark";
        default:
            return string.Empty;
        }
    }

    /// <summary>
    /// These hold the bag size and floor item id seen last time, so Update rebuilds only on change.
    /// Setting lastItemNumber to -1 forces one rebuild.
    /// </summary>
    private int lastItemNumber = -1;
    private int lastFootItem = -1;
	void Update()
	{
        var bag = RogueLib.PlayerManager.Instance.FindItemInBagAll();
        if (bag == null) {
            return;
        }

        if (this.lastItemNumber != bag.Length) {
            this.UpdateItemData();
            this.lastItemNumber = bag.Length;
        }

        var player = RogueLib.PlayerManager.Instance.playerClass;
        int posX = player.position.x;
        int posY = player.position.y;
        // The tile's itemNo is the floor item id. UpdateItemData treats values of 0 and below as
        // no item.
        int floorItemID = RogueLib.MapManager.Instance.mapArray[posX, posY].itemNo;
        if (floorItemID != this.lastFootItem) {
            this.UpdateItemData();
            this.lastFootItem = floorItemID;
        }
	}

	/// <summary>
	/// Takes a 1-based slot number. When a card is equipped it caches that card's id, cost and
	/// property at index slot - 1. When the slot is empty the cache for that slot is cleared and 0
	/// is returned.
	/// </summary>
	int getEnemyNoEquip(int fang_no)
	{
		// Slot 1 maps to index 0, so only slot numbers within the equippedFangs range are valid.
		int fangIndex = fang_no - 1;
		MonsterFang fang = RogueLib.PlayerManager.Instance.playerClass.equippedFangs[fangIndex].fang;

		if (fang != null)
		{
			int enemy_no = fang.EnemyNo;
			this.fangCardID[fangIndex] = fang.CardId;
			this.fangCost[fangIndex] = fang.Cost;
			this.fangProperty[fangIndex] = fang.Property;

			return enemy_no;
		}

		this.fangCardID[fangIndex] = 0;
		this.fangCost[fangIndex] = 0;
		this.fangProperty[fangIndex] = null;
		return 0;
	}

	/// <summary>
	/// Shows an item description in the fairy guide. When item_no is -1, or item_pos is past the
	/// bag rows, the floor item's description is shown instead.
	/// </summary>
	public void OpenFairyDialog(int item_no = -1, int item_pos = 0) {
		SoundManager.PlaySE("button_on");
		if (item_no > -1) {
			selectedItemNo = item_no;
		}

		int pageNo = selectedPageNo;
		int invType = 10;
		bool isEquip = false;

		var dataManager = ExcelDataManager.Instance;
		// The literal 8 matches the default maxBagSize, so positions 8 and up refer to the floor
		// row.
		if (item_no == -1 || item_pos >= 8) {
            var floorItemID = RogueLib.MapManager.Instance.mapArray[RogueLib.PlayerManager.Instance.playerClass.position.x, RogueLib.PlayerManager.Instance.playerClass.position.y].itemNo;
			// With no matching floor item, nothing is shown, but the method still returns without
			// searching the bag.
			if (RogueLib.MapManager.Instance.itemDict.ContainsKey(floorItemID)) {
				RogueLib.MAP.ITEM.DATA item = RogueLib.MapManager.Instance.itemDict[floorItemID];
                var item_excel = dataManager.GetItemData(item.excelId);

                fairyGuide.SetText(item_excel.Description);
                fairyGuide.Show();
			}
            return;
		}
        
        var inventory = RogueLib.RogueEngine.Instance.GetInventory(pageNo, invType, isEquip);
		foreach (RogueLib.STRUCT.INVENTORY item in inventory) {
			if (item.itemNo == item_no) {
                RogueLib.PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
                // The bag is indexed by itemNo - 1, so item numbers are 1-based positions in
                // player.bag. The loop does not break, so a repeated number would set the text
                // again.
                var item_excel = dataManager.GetItemData(player.bag[item.itemNo - 1].excelId);
                if (item_excel != null) {
                    fairyGuide.SetText(item_excel.Description);
                    fairyGuide.Show();
                }
            }
		}
	}

    public void CloseFairyDialog() {
        SoundManager.PlaySE("button_on");

        this.fairyGuide.Hide();
	}

	/// <summary>
	/// OpenItemMenu toggles, so calling it while the menu is open closes it after sorting.
	/// </summary>
	public void SortItemMenu() {
        SoundManager.PlaySE("button_on");

        RogueLib.RogueEngine.Instance.SortInventory();
        OpenItemMenu();
    }

	public void OpenItemMenuPage1() {
		SoundManager.PlaySE("button_on");
        selectedPageNo = 0;
        OpenItemMenu(true, false);
	}

	public void OpenItemMenuPage2() {
		SoundManager.PlaySE("button_on");
        selectedPageNo = 1;
        OpenItemMenu(true, false);
	}

	/// <summary>
	/// There is only one slide tween. Each open or close kills the previous one first, so the two
	/// slides never run at once.
	/// </summary>
	Tween slideTween;

	void OpenItem(bool skip = false) {
		if (slideTween != null) {
			slideTween.Kill();
		}

		// A skip value of true gives a zero-length tween. The panel is activated when the tween
		// starts, not when it is created.
		slideTween = panelItem.transform.DOLocalMoveX(800f, skip ? 0 : 0.3f).OnStart(() => {
			panelItem.gameObject.SetActive(true);
		});
	}

	/// <summary>
	/// Both OnComplete and OnKill hide the panel, disable this object and re-enable uiController.
	/// The state ends the same whether the slide finishes or is killed by a later OpenItem.
	/// </summary>
	void CloseItem(bool skip = false) {
		if (slideTween != null) {
			slideTween.Kill();
		}

		slideTween = panelItem.transform.DOLocalMoveX(1100, skip ? 0 : 0.3f).OnStart(() => {
			if (this.fairyGuide.IsActive) {
				this.CloseFairyDialog();
			}

			if (this.vaseItemListManager.dialogManager.isActiveAndEnabled) {
				this.vaseItemListManager.dialogManager.OnClose();	
			}
		}).OnComplete(() => {
			panelItem.gameObject.SetActive(false);
			this.gameObject.SetActive(false);
			uiController.gameObject.SetActive(true);
		}).OnKill(() => {
			panelItem.gameObject.SetActive(false);
			this.gameObject.SetActive(false);
			uiController.gameObject.SetActive(true);
		});
	}

	public void OpenItemMenuItem(bool time_scale_zero = true)
	{
        OpenItemMenu(time_scale_zero);
    }

	public void OpenItemMenuFang()
	{
        OpenItemMenu();
    }

	public void ChangeItemMenuItem()
	{	
        SoundManager.PlaySE("button_on");
    }

	public void ChangeItemMenuFang()
	{
		SoundManager.PlaySE("button_on");
	}

	/// <summary>
	/// MaxItem counts the bag rows filled by the last UpdateItemData. FloorItem is 0 or 1.
	/// </summary>
	public int MaxItem{ get; private set; }
	public int FloorItem{ get; private set; }

	public bool IsPutMode{ get; private set; }

	/// <summary>
	/// Clears the foot row and the first maxBagSize rows, refills rows in bag order, then adds the
	/// floor item and swap buttons. When resetSelect is false, the current selection is restored
	/// after a short delay.
	/// </summary>
	public void UpdateItemData(bool is_put_mode = false, bool resetSelect = true)
	{
        itemListManager.ClearFootItem();
        if (resetSelect) {
            itemListManager.SelectItem(-1);
        }

        for (int i = 0; i < maxBagSize; i++) {
        	itemListManager.ClearItem (i);
        }

        this.IsPutMode = is_put_mode;

		var bag = RogueLib.PlayerManager.Instance.FindItemInBagAll();
		int itempos = 0;
		this.MaxItem = 0;
		this.FloorItem = 0;
        if (bag != null) {
            foreach (var item in bag) {
                string itemName = item.JudgedName;

                // A swing item with 3 uses left shows as "Name[3]". At 0 uses, the NGUI color tags
                // turn the name red and then back to white. Folders show their remaining count
                // instead.
                if (item.ExcelData.IsSwing) {
                    if (item.durability > 0) {
                        itemName += string.Format("[{0}]", item.durability);
                    } else {
                        itemName = "[FF0000]" + itemName + "[FFFFFF]";
                    }
                } else if (item.ExcelData.IsFolder) {
                    itemName += string.Format("[{0}]", RogueLib.RogueEngine.Instance.playerManager.RemainFolderCount(item.itemNo));
                }

                this.itemListManager.SetItem(itempos, item.itemNo, itemName , item.ExcelData.Mapchip, item.ExcelData.Price, 0, is_put_mode, false);
                this.MaxItem++;
                itempos++;
            }
        }

		var player = RogueLib.PlayerManager.Instance.playerClass;
		int posX = player.position.x;
		int posY = player.position.y;
		int floorItemID = RogueLib.MapManager.Instance.mapArray[posX, posY].itemNo;

		if (floorItemID > 0) {
			this.FloorItem++;
			var item_data = RogueLib.MapManager.Instance.itemDict[floorItemID];
			var item = ExcelDataManager.Instance.GetItemData(item_data.excelId);
			string itemName = item_data.JudgedName;

			if (item.IsSwing) {
				if (item_data.durability > 0) {
					itemName += string.Format("[{0}]", item_data.durability);
				} else {
					itemName = "[FF0000]" + itemName + "[FFFFFF]";
				}
			}

			// Categories are matched by substring of FittingType, so a type that merely contains
			// "arrow" also counts as an arrow.
			var isFolder = item.FittingType.Contains ("folder");
			var isExItem = item.FittingType.Contains ("ex_stack_item");
			var isArrow = item.FittingType.Contains ("arrow");
			var isMoney = item.FittingType.Contains ("money");

			bool showExButton = !isFolder && !isExItem && (is_put_mode ? (!isArrow && !isMoney) : true);

            itemListManager.SetFootItem (floorItemID, itemName , item.Mapchip, item.Price, 0, is_put_mode, false, false);

            // A swap button goes on every bag row only outside put mode, and only when the floor
            // item is not an ex stack item.
            if (!is_put_mode && !isExItem && bag != null) {
                for (int i = 0; i < bag.Length; i++) {
                    itemListManager.SetChangeButton(i);
                }
            }
        }

        // アイテムのカーソルがあらぬ方向を向く問題の修正
        if (this.selectedItem >= itempos)
            resetSelect = true;

		// The selection is cleared now and set again 0.05 seconds later. The index is copied into
		// select first, so later changes to selectedItem do not move it.
		if (!resetSelect) {
			var select = selectedItem;

			var sq = DOTween.Sequence();
			sq.AppendInterval(0.05f);
			sq.AppendCallback(() => {
				this.itemListManager.SelectItem(select);
			});

			this.itemListManager.SelectItem(-1);
		}
        
	}

    /// <summary>
    /// Calling this while open closes the menu, except in put mode, where it refreshes the open
    /// menu instead.
    /// </summary>
    public void OpenItemMenu(bool time_scale_zero = true, bool is_put_mode = false) {
        if (this.isOpen && !is_put_mode) {
            this.CloseItemMenu();
            return;
        }

        this.OpenItem();

        isOpen = true;
        SoundManager.PlaySE("button_on");
        this.updateFangData();
        // This must come after OpenItem. Killing a running close tween fires its OnKill, which
        // disables this object.
        this.gameObject.SetActive(true);



        if (_gameManager != null) {
			_gameManager.buttonLogView.SetActive(false);
			_gameManager.buttonAuto.gameObject.SetActive(false);
		}

        if (this.isTargetMode) {
            this.itemTargetLabel.gameObject.SetActive(true);
            itemSortButton.gameObject.SetActive(false);
        } else {
            this.itemTargetLabel.gameObject.SetActive(false);
            itemSortButton.gameObject.SetActive(true);
        }

        this.UpdateItemData(is_put_mode, true);
    }

	public void PutMode(bool mode, int item_no)
	{
		this.IsPutMode = mode;
		itemListManager.SetPutMode(mode, item_no);
	}

	public void Pickup()
	{
        RogueLib.PlayerManager.Instance.setItemPickUp();
	}

	/// <summary>
	/// Does nothing when the menu is already closed. Otherwise it starts the slide out, clears
	/// target mode, hides the fang detail, restores the game buttons and leaves put mode in the
	/// list.
	/// </summary>
	public void CloseItemMenu()
	{
        if (!isOpen) {
            return;
        }

        this.CloseItem();

        isOpen = false;
        this.isTargetMode = false;
        SoundManager.PlaySE("button_on");
        if (this._detailManager != null) {
            this._detailManager.gameObject.SetActive(false);
        }

		if (_gameManager != null) {
			_gameManager.buttonLogView.SetActive(true);
			_gameManager.buttonAuto.gameObject.SetActive(true);
		}

        this.itemListManager.UnsetCurrent();
        this.itemListManager.SetPutMode(false, -1);
    }

	public void SelectItemNo(int item_no)
	{
		selectedItemNo = item_no;
		OpenFairyDialog(item_no);
	}

	/// <summary>
	/// If the item is neither a swing item nor usable, the use label keeps its previous text. The
	/// shot button appears only when FittingType is exactly "arrow".
	/// </summary>
	public void SelectItem(int button_no, int item_no)
	{
		SoundManager.PlaySE("button_on");
        
        var bag = RogueLib.PlayerManager.Instance.FindItemInBagAll();
        if (bag != null) {
            foreach (var item in bag) {
                if (item_no == item.itemNo) {
                    if (_gameManager != null) {
                        _gameManager.OpenItemDetailDialog();
                    }
                    if (item.ExcelData.IsSwing) {
                        itemUseLabel.text = StringManager.T("System:ITEM_BUTTON_USE_WAND");
                    } else if (item.IsUse) {
                        itemUseLabel.text = StringManager.T("System:ITEM_BUTTON_USE");
                    }
                    this.itemShotButton.SetActive(item.ExcelData.FittingType == "arrow");

                    break;
                }
            }
        }

        this.selectedItemNo = item_no;
    }
    
    /// <summary>
    /// Fires only if the selected number is still in the bag. The menu closes at once, and the list
    /// rebuild runs 0.05 seconds later.
    /// </summary>
    public void ShotItem() {
		SoundManager.PlaySE("button_on");

        var bag = RogueLib.PlayerManager.Instance.FindItemInBagAll();
        if (bag != null) {
            foreach (var item in bag) {
                if (item.itemNo == this.selectedItemNo) {
                    RogueLib.RogueEngine.Instance.ItemShot(this.selectedItemNo);
                }
            }
        }

		var sq = DOTween.Sequence();
		sq.AppendInterval(0.05f);
		sq.AppendCallback(() => {
			this.UpdateItemData(false, true);
		});

        this.CloseItemMenu();
    }
    
	/// <summary>
	/// A value of -1 means the floor item. A folder opens the vase dialog and returns early,
	/// skipping the delayed rebuild below.
	/// </summary>
	public void UseItem(int select_item_no = -1)
	{
		SoundManager.PlaySE("button_on");
		if (select_item_no > -1) {
			selectedItemNo = select_item_no;
		}

        if (select_item_no == -1) {
            RogueLib.RogueEngine.Instance.FloorItemUse();
            this.CloseFairyDialog();
        } else {
            var bag = RogueLib.PlayerManager.Instance.FindItemInBagAll();
            if (bag != null) {
                foreach (var item in bag) {
                    if (item.itemNo == this.selectedItemNo) {
                        if (item.ExcelData.FittingType.Contains ("folder")) {
                            this.vaseItemListManager.SetVaseItem(item.itemNo);
                            this.vaseItemListManager.gameObject.transform.parent.gameObject.GetComponent<GeneralDialogManager>().OnOpen();
                            return;
                        }

						if (item.ExcelData.IsSwing) {
                            RogueLib.RogueEngine.Instance.ItemSwing(this.selectedItemNo);
                        } else if (item.ExcelData.ItemCode == "S09") {
                            this.isTargetMode = true;
                        } else if(item.ExcelData.ItemCode == "S12") {
                            this.isTargetMode = true;
                        } else {
                            RogueLib.RogueEngine.Instance.ItemUse(this.selectedItemNo);
                        }

                        break;
                    }
				}
            }
        }

		if (isTargetMode) {
			// Clearing isOpen first keeps OpenItemMenu from treating the call as a toggle and
			// closing the menu.
			this.isOpen = false;
			this.OpenItemMenu(true, false);
		}

		// The rebuild keeps the selection. Resetting lastItemNumber makes Update rebuild once
		// more, and an empty bag closes the menu.
		var sq = DOTween.Sequence();
		sq.AppendInterval(0.05f);
		sq.AppendCallback(() => {
			this.UpdateItemData(false, false);

			lastItemNumber = -1;

			if (MaxItem == 0) {
				CloseItemMenu();
			}
		});
	}

	/// <summary>
	/// There is no floor branch here. With -1, the previously selected number is dropped.
	/// </summary>
	public void DropItem(int select_item_no = -1)
	{
		SoundManager.PlaySE("button_on");
		if (select_item_no > -1) {
			selectedItemNo = select_item_no;
		}
        RogueLib.RogueEngine.Instance.ItemDrop(selectedItemNo);

		var sq = DOTween.Sequence();
		sq.AppendInterval(0.05f);
		sq.AppendCallback(() => {
			this.UpdateItemData();        
			lastItemNumber = -1;
		});

		CloseItemMenu();
	}

	public void ThrowItem(int select_item_no = -1)
	{
		if (select_item_no > -1) {
			selectedItemNo = select_item_no;
		}

		SoundManager.PlaySE("button_on");
		if (select_item_no == -1) {
			RogueLib.RogueEngine.Instance.FloorItemThrow();
			this.CloseFairyDialog();
		} else {
			RogueLib.RogueEngine.Instance.ItemThrow(selectedItemNo);
		}

        // A throw from inside the vase dialog also closes that dialog.
        if (this.vaseItemListManager.dialogManager.isActiveAndEnabled) {
            this.vaseItemListManager.dialogManager.OnClose();	
        }

		var sq = DOTween.Sequence();
		sq.AppendInterval(0.05f);
		sq.AppendCallback(() => {
			this.UpdateItemData(false, false);        
			lastItemNumber = -1;

			if (MaxItem == 0) {
				CloseItemMenu();
			}
		});
	}

	/// <summary>
	/// Swaps the floor item with the selected bag item, then closes the menu. The list rebuild runs
	/// after the close.
	/// </summary>
	public void ChangeItem(int select_item_no = -1)
	{
		if (select_item_no > -1) {
			selectedItemNo = select_item_no;
		}

		SoundManager.PlaySE("button_on");
        RogueLib.RogueEngine.Instance.FloorItemPickupAndPutDownBagItem(selectedItemNo);
		var sq = DOTween.Sequence();
		sq.AppendInterval(0.05f);
		sq.AppendCallback(() => {
			this.UpdateItemData(false, false);
		});

		CloseItemMenu();
	}

	/// <summary>
	/// After a delay, put mode ends and the list is rebuilt. The vase list then closes, and the
	/// menu is reopened in put mode, which skips the open/close toggle.
	/// </summary>
	public void PutItem(int select_item_no = -1)
	{
		if (select_item_no > -1) {
			selectedItemNo = select_item_no;
		}

		SoundManager.PlaySE("button_on");
		if (select_item_no == -1) {
			RogueLib.RogueEngine.Instance.FloorItemPlayerFolderItem (this.selectedFolderItemNo);
		} else {
			RogueLib.RogueEngine.Instance.ItemPlayerFolderItem (this.selectedItemNo, this.selectedFolderItemNo);
		}

		var sq = DOTween.Sequence();
		sq.AppendInterval(0.05f);
		sq.AppendCallback(() => {
			this.PutMode(false, -1);
			this.UpdateItemData();
			this.vaseItemListManager.OnClose();
			this.OpenItemMenu(true, true);
			this.itemListManager.RepositionItem(false);
		});
	}

	public void CloseItemDialog()
	{
		SoundManager.PlaySE("button_on");
		_detailManager.gameObject.SetActive(false);
	}


	public void SwitchFangMode()
	{
		SoundManager.PlaySE("button_on");
	}


	public void SwitchItemMode()
	{
		SoundManager.PlaySE("button_on");
	}

	/// <summary>
	/// Sets the number of list rows cleared on each rebuild. GetItemMaxCount reports this value.
	/// </summary>
	public int maxBagSize = 8;


    /// <summary>
    /// Reflects the menu dialog's active state, not isOpen.
    /// </summary>
    public bool isMenuOpen
    {
        get
        {
            return this.dialogMenu.activeSelf;
        }
    }
    
    public void OpenMenuDialog() {
        SoundManager.PlaySE("button_on");
        this.dialogMenu.SetActive(true);
        if (this._detailManager != null) {
            if (this._detailManager.gameObject.activeSelf) {
                this._detailManager.gameObject.SetActive(false);
            }
        }
    }

	public int GetItemCount()
	{
		return RogueLib.PlayerManager.Instance.GetItemNum();
	}

    public int GetItemMaxCount() {
        return maxBagSize;
    }

    public GameObject footerButtonInGame;
	public GameObject footerButtonInItem;
	public GameObject footerButtonMenu;
	public GameObject dialogMenu;
    public FangDetailManager _detailManager;


    /// <summary>
    /// Reads the slot from the last two characters of the button name, so "Fang02" gives slot 2 and
    /// index 1. int.Parse throws if those characters are not digits. The cost check depends on
    /// caches filled by updateFangData.
    /// </summary>
    public void OpenFangStatus() {
		string object_name = UIButton.current.name;
		useFangNo = int.Parse(object_name.Substring(object_name.Length - 2, 2));

		if (fangCost[useFangNo - 1] == 0) {
			return;
		}

        var player = RogueLib.PlayerManager.Instance.playerClass;
        this._detailManager.is_burst = player.equippedFangs[useFangNo - 1].bursted;
        this._detailManager.Open(player.equippedFangs[useFangNo - 1].fang, 2, false, null);
        this._detailManager.gameObject.SetActive(true);

        SoundManager.PlaySE("button_on");
	}

    public GameObject armPanel;
    public ArmamentIconManager[] armIcons;
    public UILabel labelArmamentSetNo;
    /// <summary>
    /// Filled in order: fire, water, tree, light, dark.
    /// </summary>
    public UILabel[] labelElementalDamage = new UILabel[5];

    static Dictionary<string, int> bri;
}
