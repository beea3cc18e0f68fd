/*
 * Runs the context button under the player's feet. SetGoalButton, SetTrapButton and SetItemButton
 * each show it with a matching sprite, and only SetItemButton turns on pickup mode. A click
 * outside demo mode either picks up the tile's item or, when the bag cannot take it, saves and
 * opens the item menu; outside pickup mode it runs the player's underfoot action.
 */
using UnityEngine;
using RogueLib;
using System;
using SLua;

public class FootOnButtonManager : MonoBehaviour
{
	bool IsDropItem;
	public UISprite spriteButton;

	//--------------
	// MonoBehavior
	//--------------
	void Start ()
	{
	}

	//--------
	// Update
	//--------
	void Update ()
	{
	}

	//-----------
	// ボタン押下
	//-----------
	void OnClick ()
	{
		// デモ？
		if (GameManager.instance.IsCheckDemo ()) {
			return;
		}

		// アイテム拾う状態？
		if (IsDropItem) {
			// アイテムを拾う
			int itemNo = MapManager.Instance.mapArray [PlayerManager.Instance.playerClass.position.x, PlayerManager.Instance.playerClass.position.y].itemNo;
			// The bag counts as full when the item count equals its maximum.
			bool is_full = GameManager.Instance._itemManager.GetItemCount () == GameManager.Instance._itemManager.GetItemMaxCount ();

			RogueLib.MAP.ITEM.DATA itemData = MapManager.Instance.itemDict [itemNo];
			Master.Item masterItem = ExcelDataManager.Instance.GetItemData (itemData.excelId);
					
			// Money and arrows still fit while their own caps are not reached, and ex_stack_item
			// types always fit.
			if (is_full) {	// 持ち物がいっぱい
				if (masterItem.FittingType.Contains ("money")) {
					if (PlayerManager.Instance.playerClass.IsMaxGold () == false) {
						is_full = false;
					}
				} else if (masterItem.FittingType.Contains ("arrow")) {
					if (PlayerManager.Instance.playerClass.IsMaxArrow () == false) {	// アロウが上限未満
						is_full = false;
					}
				} else if (masterItem.FittingType.Contains ("ex_stack_item")) {
					is_full = false;
				}
			}
			
			if (is_full) {
				// セーブ
				if (GameManager.Instance.waitFromLuaCoroutine == false) {
					RogueEngine.Instance.StateSaveWaitTimes ();
				}
							
				GameManager.Instance.OpenItemMenu(false);
			} else {
				// 持ち物に空きがあれば拾う
				PlayerManager.Instance.setItemPickUp ();
			}
		} else {
			PlayerManager.Instance.setUnderFoot ();
		}
	}

	//---------------------
	// ゴールフロア階段設定
	//---------------------
	public void SetGoalButton ()
	{
		gameObject.SetActive(true);
		IsDropItem = false;
		string spriteName = "button_stair";
		
		spriteButton.spriteName = spriteName;
		// normalSprite is updated too, so UIButton shows this sprite again after hover or press.
		spriteButton.gameObject.GetComponent<UIButton>().normalSprite = spriteName;
	}
	
	//---------------
	// トラップ設定
	//---------------
	public void SetTrapButton ()
	{
		gameObject.SetActive(true);
		IsDropItem = false;
		string spriteName = "button_trap";
		
		spriteButton.spriteName = spriteName;
		spriteButton.gameObject.GetComponent<UIButton>().normalSprite = spriteName;
	}
	
	//----------------
	// アイテム設定
	// is_full 持ち物がいっぱい
	//----------------
	public void SetItemButton (bool is_full)
	{
		gameObject.SetActive(true);
		IsDropItem = true;
		string spriteName = "button_pickup";

		// 持ち物がいっぱいだよ的な表示を出す
		if ( is_full ) {
			spriteName = "button_bag";
		}
		
		spriteButton.spriteName = spriteName;
		spriteButton.gameObject.GetComponent<UIButton>().normalSprite = spriteName;
	}
}
