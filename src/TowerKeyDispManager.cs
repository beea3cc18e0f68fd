/*
 * Shows the user's tower key count against a configured recovery maximum, refreshed every frame
 * once Start has set the icon. Offers buying a key with emeralds through a yes/no confirmation.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerKeyDispManager : MonoBehaviour {

	const int towerkey_id = 1013;

	public UISprite iconTowerKey; 	// タワーキーアイコン

	// 起動後最初のUpdateが呼ばれるまでtrueにして、それ以降は呼ばれるようにする
	bool is_not_ready = true;

	// Use this for initialization
	void Start()
	{
		// アイコンをセット
		iconTowerKey.spriteName = "mc_stack_item1013";
		iconTowerKey.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(iconTowerKey.spriteName);
		is_not_ready = false;
	}

	// Update is called once per frame
	void Update()
	{
		// Skips updates until Start has set the icon sprite and atlas.
		if( is_not_ready ){ return; }

		UpdateTowerKeyNum();
	}

	//--------------------------------------------------------
	public UILabel	labelTowerKeyNum; // タワーキー所有数
	void UpdateTowerKeyNum()
	{
		int towerKeyNum = 0;
		UserData.StackItem stack = UserData.Instance.StackItems.Get( towerkey_id );
		if( stack != null ) towerKeyNum = stack.Num;

		// The maximum comes from config with a default of 10. Counts above it get color tags, for
		// example 12 with max 10 gives "[FF88FF]12[FFFFFF]/10".
		int towerKeyRecoverMax = Configure.GetInt("TowerTicketRecoverMax", 10);

		if (towerKeyNum > towerKeyRecoverMax)
		{
			labelTowerKeyNum.text = "[FF88FF]" + towerKeyNum + "[FFFFFF]/" + towerKeyRecoverMax;
		}
		else
		{
			labelTowerKeyNum.text = "" + towerKeyNum + "/" + towerKeyRecoverMax;
		}
	}

	//--------------------------------------------------------
	public void OnPlusTowerKey()
	{
		BuyTicketListManager obj = Util.UIFindName("BuyTicketListManager").GetComponent<BuyTicketListManager>();

		Master.EmeraldShopItem shopTowerKey = null;

		// The loop keeps the last shop item whose StackItemId matches the tower key.
		foreach( Master.EmeraldShopItem it in Master.EmeraldShopItem.List ){
			if (it.StackItemId == towerkey_id) shopTowerKey = it;
		}

		if (shopTowerKey.ActionCommand == null) {
			Debug.LogException(new System.Exception("shopTowerKey.ActionCommand is NULL"));
			return;
		}

		CommonDialog.Instance.Open2(StringManager.T("System:USE_TOWER_KEY_CONFIRM_TITLE")
		                            , StringManager.T("System:USE_TOWER_KEY_CONFIRM",shopTowerKey.Price,shopTowerKey.Name),
		                            (int result)=>{
			
			if(result == 0){	// はい
				// The balance is checked when the user answers, not when the dialog opens; result
				// 0 is the yes button.
				if(UserData.Instance.Emerald >= shopTowerKey.Price){
					obj.BuyTicket( shopTowerKey.Id, false );	// 追加項目の場合はis_add_heroにfalse
				} else {
					// 足りない
					HomeManager.instance.OpenNoEmeraldDialog();
				}
			}
		}, StringManager.T("System:YES"), StringManager.T("System:NO") );
		SoundManager.PlaySE( "button_on" );
	}
}
