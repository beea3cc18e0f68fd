using UnityEngine;

/// <summary>
/// Fills and shows an item detail dialog: the name, an optional name button and, for a positive
/// data id, the icon, a type-dependent stat line and the price with a G suffix.
/// </summary>
public class ItemDialogManager : MonoBehaviour {

	public UILabel labelItemName;
	public UISprite spriteItem;
	public GameObject buttonName;
	public UILabel labelItemValue;
	public UILabel labelItemPrice;

	public void SetItemDialog(string item_name, int excel_id,bool name_button = false){
		
		gameObject.SetActive (true);
		
		buttonName.SetActive(name_button);
		labelItemName.text = item_name;
		
		// With a data id of zero or less, the icon, value and price keep whatever the last item
		// set.
		if(excel_id > 0){
			spriteItem.spriteName = string.Empty;
			var excel = ExcelDataManager.Instance;
			
			var item = excel.GetItemData(excel_id);

			spriteItem.spriteName = item.Mapchip;
			
			// WEAPON shows attack, ARMOR shows defense, and any other type blanks the line.
			if(item.Type == "WEAPON"){
				labelItemValue.text = StringManager.T("System:ARMAMENT_ATTACK") + item.AttackAdjust;
			}
			else if(item.Type == "ARMOR"){
				labelItemValue.text = StringManager.T ("System:ARMAMENT_DEFENSE") + item.DefenseAdjust;
			}
			else labelItemValue.text = string.Empty;
			
			
			labelItemPrice.text = StringManager.T("System:ARMAMENT_PRICE") + item.Price + "G";
		}
	}

	public void CloseItemDialog(){
		gameObject.SetActive (false);
	}
}
