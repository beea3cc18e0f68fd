/*
 * Fills a stack-item result panel. One atlas lookup by item id sets all four icon sprites, the
 * four counts become label text, and each bonus rate is shown only when it is above 1.
 */
using UnityEngine;

public class GetStackItemManager : MonoBehaviour {
	public UISprite spriteStackItemRewardNum;
	public UISprite spriteStackItemDropNum;
	public UISprite spriteStackItemTotalBeforeNum;
	public UISprite spriteStackItemTotalAfterNum;
	public UILabel labelStackItemRewardNum;
	public UILabel labelStackItemDropNum;
	public UILabel labelStackItemTotalBeforeNum;
	public UILabel labelStackItemTotalAfterNum;
	public UILabel labelStackItemBonusRateBase;
	public UILabel labelStackItemBonusRateDrop;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetStackItem(int stack_item_id, int reward, int itemdrop, int before, int after, float rateBase, float rateDrop)
	{
		string spriteName = "mc_stack_item" + stack_item_id;
		
		// The built sprite name is also the atlas lookup key. On a null atlas the sprites keep
		// their previous atlas and name, but the labels below are still updated.
		UIAtlas atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(spriteName);

		if(atlas != null)
		{
			spriteStackItemRewardNum.atlas = atlas;
			spriteStackItemRewardNum.spriteName = spriteName;
			spriteStackItemDropNum.atlas = atlas;
			spriteStackItemDropNum.spriteName = spriteName;
			spriteStackItemTotalBeforeNum.atlas = atlas;
			spriteStackItemTotalBeforeNum.spriteName = spriteName;
			spriteStackItemTotalAfterNum.atlas = atlas;
			spriteStackItemTotalAfterNum.spriteName = spriteName;
		}

		labelStackItemRewardNum.text = "" + reward;
		labelStackItemDropNum.text = "" + itemdrop;
		labelStackItemTotalBeforeNum.text = "" + before;
		labelStackItemTotalAfterNum.text = "" + after;
		// A rate of exactly 1 or less clears the label. Otherwise at most one decimal is kept, so
		// 1.5 shows as 1.5 and 2.0 shows as 2.
		labelStackItemBonusRateBase.text = (rateBase > 1f) ? StringManager.T("System:STACK_ITEM_BONUS_RATE", string.Format("{0:0.#}", rateBase)) : string.Empty;
		labelStackItemBonusRateDrop.text = (rateDrop > 1f) ? StringManager.T("System:STACK_ITEM_BONUS_RATE", string.Format("{0:0.#}", rateDrop)) : string.Empty;
	}
}
