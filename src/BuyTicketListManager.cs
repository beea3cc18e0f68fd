/*
 * Builds one purchase row per emerald shop item and handles buying it. Start finds the hidden row
 * template and fills the list, and each later enable rebuilds it; Unity calls OnEnable before
 * Start, so is_ready skips that first call. Each row is named with its item id, which lets
 * BuyTicketConfirm map a tapped button back to its item. BuyTicket then asks the server, applies
 * the returned items to the user data, opens a completion dialog chosen by item id and refreshes
 * that row's held count.
 */
using UnityEngine;
using RenriRia.CS;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;
using Master;

public class BuyTicketListManager : MonoBehaviour
{
	private GameObject ticketButtonBase;
	private List<GameObject> ticketButtons = new List<GameObject> ();
	private bool is_ready=false;
	void Start ()
	{
		ticketButtonBase = this.transform.FindChild ("TicketButtonBase").gameObject;

		this.refreshButtons ();
		this.is_ready = true;
	}

	void OnEnable(){
		if (!this.is_ready) {
			return;
		}
		this.refreshButtons ();
	}

	private void refreshButtons(){
		// Old rows are destroyed and the list emptied before the new ones are built, so a rebuild
		// does not double the rows.
		if (this.ticketButtons.Count > 0) {
			foreach (var obj in this.ticketButtons) {
				Destroy(obj);
			}
		}
		this.ticketButtons.Clear ();

		int i = 0;
		foreach (var emeraldShopItem in EmeraldShopItem.List) {
			this.makeTikcetButton (i, emeraldShopItem.Id, emeraldShopItem.Name, emeraldShopItem.Desc, emeraldShopItem.StackItemId, 
			                       emeraldShopItem.Price, emeraldShopItem.RequireHomeLevel);
			i++;
		}
		//基礎となるパネルのサイズを変化させる(でないとリスト内スクロールができなくなる)
		this.transform.parent.gameObject.GetComponent<UIScrollView> ().RestrictWithinBounds (true);
		// Puts the scroll view back at its start after the rows change.
		this.transform.parent.gameObject.GetComponent<UIScrollView> ().ResetPosition ();
	}
	private void makeTikcetButton(int counter, string id, string name, string desc, int stack_item_id, int price, int req_lv){

		var button = Object.Instantiate (ticketButtonBase) as GameObject;
		button.SetActive (true);
		// BuyTicketConfirm and BuyTicket find the row by this name, so it must stay the item id.
		button.name = id;
		button.transform.parent = gameObject.transform;
		// Rows stack 120 units apart from the top: the third item (counter 2) sits at -240.
		button.transform.localPosition = new Vector3 (0f, -120 * counter, 0);
		button.transform.localScale = UnityEngine.Vector3.one;
		
		var nameLabel = button.transform.FindChild ("Sprite(Base)/Label(Name)").gameObject.GetComponent<UILabel> ();
		nameLabel.text = name;
		var descLabel = button.transform.FindChild ("Sprite(Base)/Label(Desc)").gameObject.GetComponent<UILabel> ();
		descLabel.text = desc;
		var priceLabel = button.transform.FindChild ("Sprite(Base)/Button(Change)/Sprite(Emerald)/Label").gameObject.GetComponent<UILabel> ();
		priceLabel.text = StringManager.T ("System:ITEM_UNIT", price);
		
		UISprite stackItemSprite = button.transform.FindChild ("Sprite(Base)/Sprite(Icon)").gameObject.GetComponent<UISprite> ();
		// The sprite name is the prefix plus the stack item id, so id 7 gives mc_stack_item7; the
		// atlas is swapped only when the icon manager has one for that name.
		stackItemSprite.spriteName = "mc_stack_item" + stack_item_id;
		
		var atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas (stackItemSprite.spriteName);
		if (atlas != null) {
			stackItemSprite.atlas = atlas;
		}

		var userData = RenriRia.CS.Singleton<UserData>.Instance;
		var stackItem = userData.FindStackItemById (stack_item_id);
		var stackItemNum = button.transform.FindChild ("Sprite(Base)/Sprite(Icon)/Label(Num)").gameObject.GetComponent<UILabel> ();
		// Shows zero if the user has no stack item with this id.
		stackItemNum.text = StringManager.T ("System:BUY_TICKET_HAS_ITEM", stackItem.Num);

		//レベル
		if(RenriRia.CS.Singleton<UserData>.Instance.HouseLevel < req_lv)
		{
			// The limit overlay covers rows whose required home level is above the user's house
			// level, and it shows the level needed.
			button.transform.FindChild ("Sprite(Base)/Sprite(Limit)").gameObject.SetActive (true);
			var limitLabel = button.transform.FindChild ("Sprite(Base)/Sprite(Limit)/Label").gameObject.GetComponent<UILabel> ();
			limitLabel.text = StringManager.T ("System:BUY_TICKET_NOT_ENOUGH_HOME_LEVEL", req_lv);
		}else{
			button.transform.FindChild ("Sprite(Base)/Sprite(Limit)").gameObject.SetActive (false);
		}		

		this.ticketButtons.Add (button);
	}

	public void BuyTicketConfirm(){
//  自分の親Panelのオブジェクトの名前取得
		string itemId = UIButton.current.transform.parent.parent.gameObject.name;
		// The tapped button sits under Sprite(Base) in its row, so its grandparent is the row root
		// that carries the item id as its name.
		foreach (var item in EmeraldShopItem.List) {
			if (item.Id == itemId) {
				CommonDialog.Instance.Open2 (StringManager.T ("System:BUY_TICKET_EXCHANGE_CONFIRM_TITLE"), StringManager.T ("System:BUY_TICKET_EXCHANGE_CONFIRM", item.Price, item.Name), (int n) => {
					if (n == 0)
					{
						// The emerald balance is checked on the client; when it is short, the
						// dialog two levels up is closed before the no-emerald dialog opens.
						if (RenriRia.CS.Singleton<UserData>.Instance.Emerald >= item.Price) {
							this.BuyTicket (itemId);
						} else {
							this.transform.parent.parent.gameObject.GetComponent<GeneralDialogManager>().OnClose();
							MonoSingleton<HomeManager>.instance.OpenNoEmeraldDialog();
						}
					}
				}, StringManager.T ("System:YES"), StringManager.T ("System:NO"));
				// The button sound plays as the confirm dialog opens, and break stops at the first
				// item with this id.
				SoundManager.PlaySE ("button_on");

				break;
			}
		}
	}

	public void BuyTicket(string item_id, bool is_close_only = false){
		JObject req = new JObject {
			{ "id", item_id }
		};
		FiveRocksUnity.FiveRocks.TrackEvent("emerald", "buy_ticket", item_id, string.Empty, -1);
		// The server replies with a present result, which is applied to the user data before any
		// dialog opens.
		MonoAutoSingleton<WebApiManager>.instance.Request ("shop/buy_emerald_shop_item", req,(JToken res) => {
			UserData.PresentCommandResult presentResult = JsonUtil.Deserialize<UserData.PresentCommandResult>(res ["present_result"]);
			presentResult.UpdateUserData (RenriRia.CS.Singleton<UserData>.Instance);
			foreach (var item in EmeraldShopItem.List) {
				if (item.Id == item_id) {
					// Picks the completion dialog. is_close_only gives a single close button.
					// Otherwise the first button closes this panel and then opens the monster menu
					// for changejewel, does nothing more for towerkey or any id containing
					// boostitem, and opens event select for every other item. Each dialog forces a
					// full user refresh whichever button is pressed.
					if(is_close_only)
					{
						CommonDialog.Instance.Open (StringManager.T ("System:BUY_TICKET_CONPLETED_TITLE"), StringManager.T ("System:BUY_TICKET_CONPLETED", item.Price, item.Name),(n)=>{
							MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
						}, "DEFAULT_CLOSE");
					}else if(item_id == "changejewel")
					{
						CommonDialog.Instance.Open2 (StringManager.T ("System:BUY_TICKET_CONPLETED_TITLE"), StringManager.T ("System:BUY_TICKET_CONPLETED", item.Price, item.Name), (n) => {
							if (n == 0) {
								this.transform.parent.parent.gameObject.GetComponent<GeneralDialogManager> ().OnClose ();
								MonoSingleton<HomeManager>.instance.OpenMonsterMenu (null);
							}
							MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
						}
						, StringManager.T ("System:FANG"), StringManager.T ("System:CLOSE"));
					}else if(item.Id == "towerkey" || item.Id.Contains ("boostitem")){
						CommonDialog.Instance.Open2 (StringManager.T ("System:BUY_TICKET_CONPLETED_TITLE"), StringManager.T ("System:BUY_TICKET_CONPLETED", item.Price, item.Name), (n) => {
							if (n == 0) {
								this.transform.parent.parent.gameObject.GetComponent<GeneralDialogManager> ().OnClose ();
							}

							MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
						}
						, StringManager.T ("System:TOWER"), StringManager.T ("System:CLOSE"));
					} else {
						CommonDialog.Instance.Open2 (StringManager.T ("System:BUY_TICKET_CONPLETED_TITLE"), StringManager.T ("System:BUY_TICKET_CONPLETED", item.Price, item.Name), (n) => {
							if (n == 0) {
								this.transform.parent.parent.gameObject.GetComponent<GeneralDialogManager> ().OnClose ();
								MonoSingleton<HomeManager>.instance.OpenEventSelect (false);
							}

							MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
						}
						, StringManager.T ("System:EVENT"), StringManager.T ("System:CLOSE"));
					}
					// Only the bought item's row updates its held count from the refreshed user
					// data; other rows keep their text until the next rebuild.
					if (this.ticketButtons.Count > 0) {
						foreach (var obj in this.ticketButtons) {
							if(obj.name == item_id){
								var userData = RenriRia.CS.Singleton<UserData>.Instance;
								var stackItem = userData.FindStackItemById (item.StackItemId);
								var stackItemNum = obj.transform.FindChild ("Sprite(Base)/Sprite(Icon)/Label(Num)").gameObject.GetComponent<UILabel> ();
								stackItemNum.text = StringManager.T ("System:BUY_TICKET_ITEM_HAS", stackItem.Num);
								break;
							}
						}
					}

					SoundManager.PlaySE ("getItem");
					break;
				}
			}
		}, null);
	}
}
