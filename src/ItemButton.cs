using UnityEngine;

/// <summary>
/// One row in the item menu. SetItem shows the row only for a positive item number, sets its label
/// and, for a positive data id, its map-chip icon. OnClick plays a sound only while the UIButton is
/// enabled, which SetDeactive and SetActive toggle.
/// </summary>
public class ItemButton : MonoBehaviour {
	public int itemNo;
	public int buttonNo;
	public UILabel itemName;
	public UISprite mapchipSprite;

	public ItemMenuManager _itemManager;
	
	public void SetItem(int button, int item_no, string item_name, int excel_id){

		// The fields below are still written when the row is hidden.
		gameObject.SetActive (item_no > 0);

		buttonNo = button;
		itemNo = item_no;
		itemName.text = item_name;
		gameObject.GetComponent<UIButton>().enabled = true;

		if(excel_id > 0){
			var excel = ExcelDataManager.Instance;

			var item = excel.GetItemData(excel_id);

			mapchipSprite.spriteName = item.Mapchip;
			// The atlas is chosen by sprite name; if none is found, the sprite keeps its current
			// atlas.
			UIAtlas atlasResource = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(mapchipSprite.spriteName);
			if(atlasResource != null)
			{
				mapchipSprite.atlas = atlasResource;
			}
		}
	}

	void OnClick()
	{
		if(gameObject.GetComponent<UIButton>().enabled)
		{
			SoundManager.PlaySE ("button_on");
		}
	}

	public void SetDeactive()
	{
		gameObject.GetComponent<UIButton>().enabled = false;
	}

	public void SetActive()
	{
		gameObject.GetComponent<UIButton>().enabled = true;
	}
}
