/*
 * Lays out item icons in a grid by cloning a template object, pointing each clone's sprite at the
 * item's icon and atlas, and writing its count into a child label.
 */
using UnityEngine;

public class ResultExItemListManager : MonoBehaviour {

	public GameObject baseObject;

	void Awake ()
	{
		if (baseObject == null) {
			baseObject = transform.FindChild ("SpriteExItemBase").gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddItemList (int item_id, int item_num, int count)
	{
		// Five columns 120 apart and rows 150 downward; e.g. count 7 gives column 2, row 1,
		// position (240, -150).
		Vector3 pos = new Vector3 (count % 5 * 120.0f, count / 5 * -150.0f, 0);
		GameObject item = (GameObject)Instantiate (baseObject);
		item.transform.parent = baseObject.transform.parent;
		item.transform.localPosition = pos;
		item.transform.localScale = Vector3.one;
		
		UISprite sprite = item.GetComponent<UISprite> ();
		sprite.spriteName = "mc_stack_item" + item_id;
		sprite.atlas = MapChipsIconManager.Instance.GetAtlas (sprite.spriteName);


		item.transform.FindChild ("Label(ItemNum)").gameObject.GetComponent<UILabel> ().text = "x" + item_num;

		// Activating shows the clone even when the template it was copied from is inactive.
		item.SetActive (true);
	}
}
