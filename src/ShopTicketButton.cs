/*
 * Drives one exchange button in the emerald shop list. SetData stores a master shop item and fills
 * the labels, sprite, owned count and home-level lock through UpdateUI. A click checks the
 * player's emeralds and asks for confirmation, and only a yes calls BuyTicket. BuyTicket posts the
 * item id, applies the returned present result to UserData, opens a completion dialog whose first
 * button jumps to a screen picked from the item id, and redraws the button with the new owned
 * count. shopItem is the only state these methods share, so SetData must run before any click.
 */
using UnityEngine;
using System;
using FiveRocksUnity;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

#pragma warning disable 414, 219

/// <summary>
/// 宝石ショップ用交換ボタン
/// </summary>
public class ShopTicketButton : MonoBehaviour {

    /// <summary>
    // 各種ラベルUI
    /// </summary>
    public UILabel nameLabel;
    public UILabel desLabel;
    public UISprite itemSprite;
    public UILabel itemNum;
    public UILabel itemCost;

    /// <summary>
    /// 施設レベル不足
    /// </summary>
    public GameObject limitObject;
    public UILabel limitTxt;

    /// <summary>
    /// Set only by SetData; ClickButton, BuyTicket and UpdateUI all read it without a null check.
    /// </summary>
    private Master.EmeraldShopItem shopItem;

    public BoxCollider collider;

    public UIPanel buttonPanel;

    /// <summary>
    /// データを設定
    /// </summary>
    public void SetData(Master.EmeraldShopItem shopItem)
    {
        this.shopItem = shopItem;

        // Redraws at once, so a button given a different item shows the new data immediately.
        UpdateUI();
    }

    /// <summary>
    /// ボタンをクリック
    /// </summary>
    public void ClickButton()
    {
        // 宝石不足
        if (!UserData.Instance.HasEmerald(shopItem.Price))
        {
            // The message gets the deficit, e.g. a price of 50 with 30 emeralds passes 20. The
            // early return skips the button sound, which plays only on the confirm path.
            CommonDialog.Instance.Open(
                StringManager.T("System:SHORTTAGE_EMERALD_TITLE"),
                StringManager.T("System:SHORTTAGE_EMERALD", shopItem.Price - UserData.Instance.Emerald),
                null,
                "DEFAULT_CLOSE"
                );
            return;
        }
        // 購入確認ダイアログ
        else
        {
            CommonDialog.Instance.Open2(
                StringManager.T("System:BUY_TICKET_EXCHANGE_CONFIRM_TITLE"),
                StringManager.T("System:BUY_TICKET_EXCHANGE_CONFIRM", shopItem.Price, shopItem.Name),
                (n) =>
                {
                    // はい
                    if (n == 0)
                    {
                        // Index 0 is the first button, YES; any other index closes the dialog
                        // without buying.
                        BuyTicket();
                    }
                },
                StringManager.T("System:YES"),
                StringManager.T("System:NO"),
                null
                );
        }
        SoundManager.PlaySE("button_on");
    }

    /// <summary>
    /// 宝石アイテム購入処理
    /// </summary>
    public void BuyTicket()
    {
        // 送るデータ
        JObject reqParam = new JObject
        {
            {"id", shopItem.Id}
        };

        // FiveRocks解析用
        FiveRocks.TrackEvent("emerald", "buy_ticket", shopItem.Id, string.Empty);

        // メイン処理
        WebApiManager.instance.Request("shop/buy_emerald_shop_item", reqParam, delegate (JToken res)
        {
            // 戻り値の present_result でアイテムなどを更新する
            UserData.PresentCommandResult result = JsonUtil.Deserialize<UserData.PresentCommandResult>(res["present_result"]);

            // User data is updated before the dialogs open, so the UpdateUI call at the end reads
            // the new stack item count.
            result.UpdateUserData(UserData.Instance);

			// 完了ダイアログ
			if (shopItem.Id == "changejewel")
			{
				// モンスターメニューへ
                CommonDialog.Instance.Open2(
                    StringManager.T("System:BUY_TICKET_CONPLETED_TITLE"),
                    StringManager.T("System:BUY_TICKET_CONPLETED", shopItem.Price, shopItem.Name),
                    delegate(int n) {
                            // Either button refreshes user force through UpdateUserAllForce; only
                            // the first button also leaves the hill panel and opens the monster
                            // menu.
                            if (n == 0){
                                HomeManager.Instance.panelManager.Hill.ClickBack();
                                HomeManager.instance.OpenMonsterMenu();
                                }
                            HomeManager.instance.UpdateUserAllForce();
                    },
                    StringManager.T("System:FANG"),
                    StringManager.T("System:CLOSE"),

                    null);
			}
			else if (shopItem.Id == "towerkey" || shopItem.Id.Contains("boostitem"))
			{
				// タワー鍵・ブーストアイテム
                CommonDialog.Instance.Open2(
                    StringManager.T("System:BUY_TICKET_CONPLETED_TITLE"),
                    StringManager.T("System:BUY_TICKET_CONPLETED", shopItem.Price, shopItem.Name),
                    delegate(int n) {
							// Tower keys and any id containing "boostitem" only return from the
							// hill panel on the first button, with no further screen opened.
							if (n == 0){
								HomeManager.Instance.panelManager.Hill.ClickBack();
							}
							HomeManager.instance.UpdateUserAllForce();
                    },
                    StringManager.T("System:TOWER"),
                    StringManager.T("System:CLOSE"),

                    null);
			}
			else
			{
				// イベント選択へ
                CommonDialog.Instance.Open2(
                    StringManager.T("System:BUY_TICKET_CONPLETED_TITLE"),
                    StringManager.T("System:BUY_TICKET_CONPLETED", shopItem.Price, shopItem.Name),
                    delegate(int n) {
                            // Every other item id lands here; the first button returns from the
                            // hill panel and opens event selection with false.
                            if (n == 0){
                                HomeManager.Instance.panelManager.Hill.ClickBack();
							    HomeManager.instance.OpenEventSelect(false);
                            }
                            HomeManager.instance.UpdateUserAllForce();
                    },
                    StringManager.T("System:EVENT"),
                    StringManager.T("System:CLOSE"),

                    null);
			}

            // Runs as soon as the dialog is opened, not after it closes.
            UpdateUI();
        });
    }

    /// <summary>
    /// UI を更新
    /// </summary>
    void UpdateUI()
    {
        nameLabel.text = shopItem.Name;
        desLabel.text = shopItem.Desc;
        itemCost.text = shopItem.Price.ToString();
        // The sprite name is built from the stack item id, e.g. id 5 gives "mc_stack_item5"; the
        // atlas is then looked up by that name.
        itemSprite.spriteName = "mc_stack_item" + shopItem.StackItemId;

        UIAtlas newAtlas = MapChipsIconManager.Instance.GetAtlas(itemSprite.spriteName);
        // When no atlas is found the sprite keeps its current atlas.
        if (newAtlas != null)
        {
            // スプライトからアトラスを動的に取得する
            itemSprite.atlas = newAtlas;
        }

        // スタックアイテムを取得
        UserData.StackItem stackItem = UserData.Instance.FindStackItemById(shopItem.StackItemId);

        // 所持数は stackItem.Num で取得できる
        itemNum.text = StringManager.T("System:BUY_TICKET_HAS_ITEM", stackItem.Num);

        // 施設レベルが足りない
        if (UserData.Instance.HouseLevel < shopItem.RequireHomeLevel)
        {
            // Clicks are blocked here through the collider, not by a level check in ClickButton.
            limitObject.SetActive(true);
            limitTxt.text = StringManager.T("System:BUY_TICKET_NOT_ENOUGH_HOME_LEVEL", shopItem.RequireHomeLevel);
            // The collider is disabled while locked; the other branch enables it again, so a
            // reused button becomes clickable once the requirement is met.
            collider.enabled = false;
        }
        else
        {
            limitObject.SetActive(false);
            collider.enabled = true;
        }
    }
}
