/*
 * Draws an armament icon with a slot-count badge, using the same lazy dirty-flag redraw as the
 * description view. LateUpdate first checks for a long press, then refreshes. A long press is
 * found by adding up frame time while the UIButton is pressed. Past the threshold it opens the
 * detail view, and OnLongtap fires once that view emits.
 */
using UnityEngine;
using System;
using UniRx;

public class ArmamentIconManager : MonoBehaviour {

	//必ず設定する
	public UISprite iconSprite;
	public int index;

	public bool isOpenDetail = true;	//長押しで詳細画面に飛ぶか
	public bool dontModifyInDetail = true;	// 詳細画面でアビマ強化改葬ボタンを表示しない
	public bool noLockEditable = false;	// 鍵マークを表示しない

	private UISprite slotLabel;

	private Armament _item;

	private UIButton button;

	private bool dirty = true;

	public Armament item{
		get{
			return _item;
		}
		set{
			if( value != _item ){
				dirty = true;
				_item = value;
			}
		}
	}

	/// <summary>
	/// The callback is kept out of Unity serialization and is set only from code.
	/// </summary>
	[NonSerialized]
	public Action<ArmamentIconManager> OnLongtap;

	void Awake() {
		button = gameObject.GetComponent< UIButton >();
	}

	void LateUpdate() {

		DetectLongTap();
		Refresh();
	}

	// OPEN_DETAILイベント用
	public void OnSingleTapOpen() {
		if ( isOpenDetail && item != null ) {
			SoundManager.PlaySE( "button_on" );
            ArmamentInfoManager.Open(item, false, dontModifyInDetail, noLockEditable).Subscribe( _ => { });
		}
	}

	// 手動longpress
	private float pressTime = 0.0f;
	void DetectLongTap() {
		// ドラッグ監視
		var dragView = gameObject.GetComponent< UIDragScrollView >();
		// Dragging the scroll view resets the timer, so a scroll is not taken as a long press.
		if (dragView != null && dragView.scrollView != null && dragView.scrollView.isDragging) {
			pressTime = 0.0f;
		}

		// 長押し監視

		if (button != null && button.state == UIButtonColor.State.Pressed)
		{
			pressTime += Time.deltaTime;

			// 0.36 seconds is the long-press threshold.
			if ( pressTime > 0.36f ) {
				// Armaments with ArmId 0 are skipped here, though a single tap does not check
				// this.
				if( isOpenDetail && item != null && item.ArmId != 0 ) {
					SoundManager.PlaySE( "button_on" );
					ArmamentInfoManager.Open( item, false, dontModifyInDetail, noLockEditable)
						.Subscribe(_ => {
							if( OnLongtap != null){
								OnLongtap(this);
							}
						});
				}

				// The large negative value stops the press from firing again until the button is
				// released, which resets the timer to 0.
				pressTime = -1000.0f;
			}
		}
		else
		{
			pressTime = 0.0f;
		}
	}

    // スロット番目を表すラベル（S=スキル武装のみ＝1）
	public void SetSlotLabel( int slot ) {
		if ( slotLabel == null ) {
			// The badge object is created once and reused on later calls.
			var go = new GameObject("SlotLabel");
			slotLabel = go.AddComponent<UISprite>();
			slotLabel.width = 120;
			slotLabel.height = 120;
			slotLabel.depth = 150;
			slotLabel.transform.SetParent( transform, false );
		}

		// The sprite name comes from the slot: SlotNum 2 gives "arm_icon_slot3". The atlas is
		// looked up by that name.
		slotLabel.spriteName = "arm_icon_slot" + slot;
		slotLabel.atlas = MonoImortalSingleton<FangIconManager>.instance.GetAtlas ( slotLabel.spriteName );
	}

	#region override
	public void Refresh(){
		if ( !this.dirty ) {
			return;
		}

		if (item == null) {
			iconSprite.spriteName = string.Empty;
			SetSlotLabel( 0 );
		} else {
			if ( item.ArmId == 0) {
				var info = ArmIconManager.instance.GetSpriteInfo(0);
				iconSprite.atlas = info.IconAtlas;
				iconSprite.spriteName = info.IconSprite;
				SetSlotLabel( 0 );
			} else {
				var info = ArmIconManager.instance.GetSpriteInfo ( item.ArmId );
				iconSprite.atlas = info.IconAtlas;
				iconSprite.spriteName = info.IconSprite;
				SetSlotLabel( item.SlotNum + 1 );
			}
		}

		// The button is fetched again here in case Refresh runs before Awake.
		if ( button == null ) {
			button = gameObject.GetComponent< UIButton >();
		}
		if ( button != null ) {
			// Both button states use the icon sprite so that pressing does not swap the image.
			button.normalSprite = iconSprite.spriteName;
			button.pressedSprite = iconSprite.spriteName;
		}

		this.dirty = false;
	}
	#endregion
}
