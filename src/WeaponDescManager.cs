using UnityEngine;

/*
 * 武器の説明部品(アイコン、名前、ステータス)
 */
public class WeaponDescManager : MonoBehaviour {

	public WeaponIconManager icon;
	public UILabel nameLabel;
	public UISprite statusIconSprite;
	public UILabel statusLabel;

	private Armament _item;
	private bool dirty = true;

	public Armament item {
		get {
			return _item;
		}
		set {
			// Setting the same reference again does nothing. The icon gets the new item at once,
			// but the labels wait for LateUpdate.
			if (value != _item) {
				dirty = true;
				icon.item = value;
				_item = value;
			}
		}
	}

	void LateUpdate() {
		if (!dirty) {
			return;
		}
		dirty = false;
		// With no item, the labels are blanked but the status sprite keeps its last name.
		if (item == null) {
			if (nameLabel != null) nameLabel.text = string.Empty;
			if (statusLabel != null) statusLabel.text = string.Empty;
			return;
		}
		if (nameLabel != null) nameLabel.text = item.GetNameWithLevel();
		if (statusLabel != null) statusLabel.text = item.StatusStr;
		if (statusIconSprite != null) statusIconSprite.spriteName = item.StatusIcon;
	}
}
