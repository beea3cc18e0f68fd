using UnityEngine;

/// <summary>
/// Manages the bag list: eight WarehouseButton rows plus one footer row for the item underfoot.
/// Awake builds the rows from a prefab and hides the footer. SelectItem marks one row (index 0 to
/// 7, 100 for the footer, -1 for none), moves the rows and opens or closes the fairy dialog through
/// itemMenu. The Use, Throw, Change and Put methods pass the selected row's item number to
/// ItemMenuManager.
/// </summary>
public class ItemListManager : MonoBehaviour {
	private const int maxBagSize = 8; //< アイテム欄の最大数
	private WarehouseButton _footItemButtonManager;                                  //< フッティング用

	/// <summary>
	/// Awake fills only the first maxBagSize entries.
	/// </summary>
	public WarehouseButton[] _warehouseButtonManager = new WarehouseButton[20];     //< ボタンマネージャの配列
	public GameObject _warehouseButtonsPrefab;                                       //< ボタンプレハブ（複製用）
	public WarehouseButton Current {get;private set;}
	
	
	public ItemMenuManager itemMenu;
	public UIScrollView scrollView;
	
	void Awake()
	{

		// アイテム１行分のボタンを実体化
		// アイテムの大きさの分だけ配置していく
		
		for(int i = 0; i < maxBagSize; i++){
			Vector3 pos = new Vector3(0,0,0);
			
			// ボタンプレハブのインスタンス化
			GameObject obj = (GameObject)Instantiate(_warehouseButtonsPrefab, pos, Quaternion.identity);
			
			// ゲームオブジェクト名を設定
			obj.name = "ItemButtonLine"+i;
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = pos;
			obj.transform.localScale = new Vector3(1,1,1);
			
			// ボタンマネージャ配列へ格納
			_warehouseButtonManager[i] = obj.GetComponent<WarehouseButton>();
			
			// ボタン情報をクリア
			_warehouseButtonManager[i].ClearItem();
		}

		// Rows are placed once here, with nothing selected yet.
		RepositionItem ();

		// フッティングアイテム（所持）
		Vector3 fpos = new Vector3(0,700,0);
		
		// ボタンプレハブのインスタンス化
		GameObject fobj = (GameObject)Instantiate(_warehouseButtonsPrefab, fpos, Quaternion.identity);
		
		// ゲームオブジェクト名を設定
		fobj.name = "FootItemButtonLine";
		fobj.transform.parent = gameObject.transform;
		fobj.transform.localPosition = fpos;
		fobj.transform.localScale = Vector3.one;
		
		// ボタンマネージャ配列へ格納
		_footItemButtonManager = fobj.GetComponent<WarehouseButton>();
		// The green frame marks the footer apart from the bag rows.
		_footItemButtonManager.spriteBase.spriteName = "item_name_frame_green";
		
		// ボタン情報をクリア
		_footItemButtonManager.ClearItem();
		_footItemButtonManager.SetSelected (0, true);
		_footItemButtonManager.isFooter = true;
		// The footer stays hidden until SetFootItem shows it.
		fobj.SetActive (false);
	}

	public void SetItem(int button_no, int item_no, string strText, string mapchip, int price, int ins_count, bool is_put_mode, bool is_useable)
	{
		_warehouseButtonManager [button_no].isGame = true;
		_warehouseButtonManager[button_no].SetItem(button_no, item_no, strText, mapchip, price, ins_count, false, false, is_put_mode, is_useable ,is_useable);
	}

	public void ClearItem(int button_no)
	{
		_warehouseButtonManager[button_no].ClearItem();
	}
	
	public void SetSelectedItemMark(int no,int button_no){
		_warehouseButtonManager[button_no].SetSelected(no, false);
	}
	
	public void UnsetSelectedItemMark(int button_no){
		_warehouseButtonManager[button_no].UnsetSelected();
	}

	public void SortItem()
	{
		SoundManager.PlaySE ("button_on");
	}

	public bool SelectItem(int item_no, bool skip = false)
	{
		if( itemMenu == null ){ return false; }

		bool is_set = false;
		// The selection resets to -1 first; for 100 or -1 no bag row matches, so every row gets
		// unselected.
		itemMenu.selectedItem = -1;
		for(int i = 0; i < maxBagSize; i++)
		{
			if(i == item_no)
			{
				// Current is replaced only when the row accepts the selection, otherwise the
				// previous Current stays.
				is_set = _warehouseButtonManager[i].SetSelected (0, false);
				itemMenu.selectedItem = i;
				if(is_set)
					Current = _warehouseButtonManager[i];
			}
			else
			{
				_warehouseButtonManager[i].UnsetSelected ();
			}
		}

		// Selecting the footer with 100 always counts as a success. Selecting -1 lets the footer
		// decide the result.
		if (item_no == 100) {
			is_set = true;
			_footItemButtonManager.SetSelected (0, true);
			Current = _footItemButtonManager;
			itemMenu.selectedItem = item_no;
		} else if (item_no == -1) {
			is_set = _footItemButtonManager.SetSelected (item_no, true);
			itemMenu.selectedItem = item_no;
		} else {
			_footItemButtonManager.UnsetSelected ();
		}

		RepositionItem (skip);

		if (is_set) {
			// For the footer, GetSelectedItem gives -1, and the raw item_no tells the dialog which
			// case applies.
			itemMenu.OpenFairyDialog (GetSelectedItem (), item_no);
		} else {
			itemMenu.CloseFairyDialog ();
		}
		return is_set;
	}

	public void RepositionItem(bool skip = false)
	{
		// Rows step 70 apart starting at 35; a selected row not in put state gets 30 extra before
		// it. With row 1 selected, rows go to 35, 135, 205, and so on, pushing it and every later
		// row down by 30.
		int id = 35;

		for(int i = 0; i < maxBagSize; ++i)
		{
			if(_warehouseButtonManager[i].IsSelected && !_warehouseButtonManager[i].isPut)
			{
				id += 30;
			}
			
			_warehouseButtonManager[i].MoveTo (id, skip);

			id += 70;
		}
	}


	
	public void SetBring(int button_no)
	{
		_warehouseButtonManager [button_no].SetBring ();
	}
	
	public void UnsetBring(int button_no)
	{
		_warehouseButtonManager [button_no].UnsetBring ();
	}

	public void SetChangeButton(int button_no)
	{
		_warehouseButtonManager [button_no].SetChangeButton ();
	}
	
	public void UnsetChangeButton(int button_no)
	{
		_warehouseButtonManager [button_no].UnsetChangeButton ();
	}

	int GetSelectedItem ()
	{
		int item_no = -1;
		// The footer (100 or more) and no selection both yield -1. Otherwise the loop returns the
		// chosen row's item number, or -1 if the index is past the last row.
		if (itemMenu.selectedItem >= 100 || itemMenu.selectedItem == -1) {
			return item_no;
		}
			for(int i = 0; i < maxBagSize; i++)
			{
				if(i == itemMenu.selectedItem)
				{
					item_no = _warehouseButtonManager [i].item_no;
				}
		}
		return item_no;
	}

	public void UseItem()
	{
		if( itemMenu == null ){ 
			return; 
		}
		itemMenu.UseItem (GetSelectedItem ());
	}

	public void ThrowItem()
	{
		if( itemMenu == null ){ 
			return; 
		}
		itemMenu.ThrowItem(GetSelectedItem ());
	}
	
	public void SetFootItem(int itemNo, string strText, string mapchip, int price, int ins_count, bool is_put_mode, bool is_useable, bool is_throwable)
	{
		_footItemButtonManager.isGame = true;
		_footItemButtonManager.SetItem (100, itemNo, strText, mapchip, price, ins_count, false, false, is_put_mode, is_useable, is_throwable);
		_footItemButtonManager.gameObject.SetActive (true);
		// Setting the footer also selects it with code 100.
		_footItemButtonManager.SetSelected (100, true);
	}
	
	public void ClearFootItem()
	{
		_footItemButtonManager.ClearItem();
		_footItemButtonManager.gameObject.SetActive (false);
	}

	public void ChangeItem()
	{
		if( itemMenu == null ){ 
			return; 
		}
		itemMenu.ChangeItem(GetSelectedItem ());
	}

	public void ChangeItem(int idx)
	{
		if( itemMenu == null ){ 
			return; 
		}
		// This overload passes idx through unchanged, without looking up a row.
		itemMenu.ChangeItem(idx);
	}


	public void PutItem()
	{
		if( itemMenu == null ){ 
			return; 
		}
		itemMenu.PutItem(GetSelectedItem ());
	}

	public void UnsetCurrent()
	{
		Current = null;
	}

	public void SetPutMode (bool mode, int item_no)
	{
		for(int i = 0; i < maxBagSize; i++)
		{
			// Put state changes the row offsets in RepositionItem, so the rows are moved again
			// afterwards.
			_warehouseButtonManager[i].Put(mode, item_no);
		}
		RepositionItem ();
	}
}
