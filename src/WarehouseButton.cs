/*
 * Drives one row of an item list, showing an item's icon, name, new mark and spare marks, plus
 * action buttons. Clicks are forwarded to the ItemListManager found among its parents. SetItem
 * fills and enables the row, and ClearItem empties and disables it. SetSelected, UnsetSelected and
 * Put switch which of the use, throw and put buttons show, with isPut choosing put mode. Every
 * action handler needs the row active and isGame set. MoveTo tweens the row vertically.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class WarehouseButton : MonoBehaviour
{
	public UISprite spriteItem;					// アイテム
	public UISprite spriteMark;					// 選択マーク
	public UISprite spriteNew;					// Newマーク
	public UISprite spriteBase;					// 空のアイテム
	public UILabel labelItemName;				// アイテム名称
	public UILabel labelInsurance;				// スペア装備

	/// <summary>
	/// Index i shows when i is below the insurance count: 0 hides all three, 2 shows the first two,
	/// and 3 or more shows all.
	/// </summary>
	public GameObject[] spriteInsurance = new GameObject[3];	// スペアアイテム

	public UILabel labelBringOK;				// 持ち込み決定

	public bool isGame;							// ゲーム中かどうか

	public bool isFooter;						// ゲーム中のフッター表示かどうか
	public GameObject changeButton;				// 手持ちのまえに挿入
	public GameObject useButton;				// 使用する
	public GameObject throwButton;				// 捨てる
	public GameObject putButton;				// 指定場所に設置する

	ItemListManager itemListManager;

	public int item_no { get; private set; }	// マスターなアイテムNo
	public int button_no { get; private set; }	// ボタン番号
	public bool isPut { get; private set; }		// 設置物だったら

	public bool IsSelected;						// 選択されているか
	DG.Tweening.Tween moveTween;				// 移動Tween
	bool isActive = true;						// アクティブ状態かどうか

	//--------------------------------------------------------
	void Start()
	{
		// Found once at Start; every action handler calls into it.
		itemListManager = transform.GetComponentInParent<ItemListManager>();

		// Use and throw start visible only on footer rows, and put always starts hidden.
		useButton.SetActive( isFooter );
		throwButton.SetActive( isFooter );
		putButton.SetActive( false );
	}

	//--------------------------------------------------------
	private void OnClick()
	{
		// ゲーム中以外は押せない
		if( isActive && isGame ){
			itemListManager.SelectItem( button_no, false );
		}
	}

	//--------------------------------------------------------
	public void SetItem( int button_no, int item_no, string name, string mapchip, int price, int insurance, bool is_new, bool is_bag, bool is_put_mode, bool is_useable, bool is_throwable )
	{
		gameObject.GetComponent<UIButton>().isEnabled = true;
		isActive = true;

		this.button_no = button_no;
		this.item_no = item_no;

		// mapchip=mc_hero001_01
		spriteItem.spriteName = mapchip;
		UIAtlas atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(spriteItem.spriteName);
		if (atlas != null) spriteItem.atlas = atlas;
		labelItemName.text = name;

		spriteMark.gameObject.SetActive( false );
		spriteNew.gameObject.SetActive( is_new );
		changeButton.gameObject.SetActive( false );

		// In put mode only the put button can show, gated by is_useable. Otherwise use and throw
		// follow their own flags.
		if( is_put_mode ){
			useButton.SetActive( false );
			throwButton.SetActive( false );
			putButton.SetActive( is_useable );
		}
		else{
			useButton.SetActive( is_useable );
			throwButton.SetActive( is_throwable );
			putButton.SetActive( false );
		}

		for( int i = 0; i < 3; i++ )
		{
			spriteInsurance[i].SetActive( i < insurance );
		}

		// EventDelegate.Set replaces existing handlers, so calling SetItem again doesn't stack
		// OnButtonChange.
		EventDelegate.Set( changeButton.GetComponent<UIButton>().onClick, OnButtonChange );
	}

	//--------------------------------------------------------
	public void ClearItem()
	{
		// Disabling the UIButton and clearing isActive together make every handler ignore input
		// until SetItem runs again.
		gameObject.GetComponent<UIButton>().isEnabled = false;
		isActive = false;

		spriteItem.spriteName = string.Empty;
		labelItemName.text = string.Empty;
		spriteMark.gameObject.SetActive( false );
		spriteNew.gameObject.SetActive( false );
		labelInsurance.gameObject.SetActive( false );

		for( int i = 0; i < 3; i++ )
		{
			spriteInsurance[i].SetActive( false );
		}

		changeButton.gameObject.SetActive( false );
		putButton.SetActive( false );
		useButton.SetActive( false );
		throwButton.SetActive( false );
		IsSelected = false;
		isPut = false;
	}

	//--------------------------------------------------------
	public bool SetSelected( int mark_no, bool force = false )
	{
		// On an already selected row this toggles selection off and returns false, unless force is
		// true, which reselects and refreshes the mark.
		if( IsSelected && !force )
		{
			UnsetSelected();
			return false;
		}

		IsSelected = true;
		// mark_no is zero-based: 0 gives "select_mark1".
		spriteMark.spriteName = "select_mark" + ( mark_no + 1 );
		spriteMark.gameObject.SetActive( true );

		if( isPut )
		{
			// 空の壺は選択できない
			if ( this.spriteItem.spriteName == "mc_item_vase" )
			{
				UnsetSelected();
				return false;
			}
			
			putButton.SetActive( true );
		}
		else
		{
			// The use button hides only when the first bag entry with this item number is a
			// swinging weapon with durability 0. A null bag result shows it anyway.
			RogueLib.PLAYER.BAG[] items = RogueLib.PlayerManager.Instance.FindItemInBagAll();
			if(items == null)
			{
				useButton.SetActive(true);
			}
			else
			{
				var item = items
					.FirstOrDefault((x)=> {return x.itemNo == item_no;});
				bool isBreakable_weapon = (item != null) && item.ExcelData.IsSwing == true && item.durability == 0; 
				useButton.SetActive( !isBreakable_weapon );
			}
			throwButton.SetActive( true );
		}
		return true;
	}

	//--------------------------------------------------------
	public void UnsetSelected()
	{
		// Returning early when not selected leaves the buttons as they are.
		if( !IsSelected )
		{
			return;
		}

		IsSelected = false;
		spriteMark.gameObject.SetActive( false );
		putButton.SetActive( false );
		useButton.SetActive( false );
		throwButton.SetActive( false );
	}

	//--------------------------------------------------------
	public void Put( bool mode, int item_no )
	{
		// Cleared rows ignore Put. Otherwise it resets selection and hides all three buttons, but
		// leaves spriteMark as it is.
		if( !isActive )
		{
			return;
		}

		isPut = mode;
		IsSelected = false;
		putButton.SetActive( false );
		useButton.SetActive( false );
		throwButton.SetActive( false );
	}

	//--------------------------------------------------------
	public void MoveTo( int positionY, bool skip = false )
	{
		// The previous tween is killed without completing, so the row stops where it is and the
		// new tween starts from there.
		if( moveTween != null )
		{
			TweenExtensions.Kill( moveTween, false );
		}

		// skip gives a duration of 0; otherwise the move takes 0.3 seconds.
		moveTween = ShortcutExtensions.DOLocalMoveY( transform, positionY, skip ? 0 : 0.3f, false );
	}

	//--------------------------------------------------------
	public void SetBring()
	{
		labelBringOK.gameObject.SetActive( true );
	}

	//--------------------------------------------------------
	public void UnsetBring()
	{
		labelBringOK.gameObject.SetActive( false );
	}

	//--------------------------------------------------------
	public void SetChangeButton()
	{
		changeButton.gameObject.SetActive( true );
	}

	//--------------------------------------------------------
	public void UnsetChangeButton()
	{
		changeButton.gameObject.SetActive( false );
	}

	//----------------------------------------
	// 使用する
	public void OnButtonUse()
	{
		// ゲーム中以外は押せない
		if( isActive && isGame ){


			itemListManager.UseItem();
		}
	}

	//----------------------------------------
	// 捨てる
	public void OnButtonThrow()
	{
		// ゲーム中以外は押せない
		if( isActive && isGame ){
			itemListManager.ThrowItem();
		}
	}

	//----------------------------------------
	// ふところにおしこむ
	public void OnButtonChange()
	{
		// ゲーム中以外は押せない
		if( isActive && isGame ){
			// Passes this row's item number, unlike use, throw and put, which act on the manager's
			// current selection.
			itemListManager.ChangeItem( item_no );
		}
	}

	//----------------------------------------
	// 設置する
	public void OnButtonPut()
	{
		// ゲーム中以外は押せない
		if( isActive && isGame ){
			itemListManager.PutItem();
		}
	}
}
