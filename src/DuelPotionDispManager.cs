/*
 * Shows an icon and the owned count for one fixed stack item. Start builds the sprite name from
 * the item id and takes its atlas; after that, Update refreshes the count each frame.
 */
using UnityEngine;
using RenriRia.CS;

public class DuelPotionDispManager : MonoBehaviour {
	private const int dpotion_id = 2003;
	public UISprite iconDuelPotion;
	public UILabel	labelDPotionNum;

	private bool is_not_ready = true;

	private void Start () {
		is_not_ready = true;
		iconDuelPotion.spriteName = "mc_stack_item" + dpotion_id;
		iconDuelPotion.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas (iconDuelPotion.spriteName);
		is_not_ready = false;
	}

	private void Update () {
		// Blocks Update from running before Start has set up the icon.
		if(is_not_ready) {
			return;
		}
		UpdateDuelPotionNum ();
	}

	private void UpdateDuelPotionNum() {
		int num = 0;

		UserData.StackItem item = Singleton<UserData>.Instance.StackItems.Get(dpotion_id, null);
		// A missing stack entry shows as "×0".
		if(item != null) {
			num = item.Num;
		}

		labelDPotionNum.text = "×" + num;
	}
}
