using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using RenriRia.CS;
using RenriRia.NG;
using RogueLib;
using Master;
using static UserData;
using Random = System.Random;

public class SoloDuelItemBoxManager : MonoBehaviour {
	/// <summary>
	/// Tiles currently laid out; Redraw pushes each back into cache before rebuilding the list.
	/// </summary>
	List<ItemBoxItemManager> itemManagers = new List<ItemBoxItemManager>();
	/// <summary>
	/// Tile objects handed back by Redraw, popped before any new clone is instantiated.
	/// </summary>
	Stack<GameObject> cache = new Stack<GameObject>();

	public UIScrollView scrollView;
	public UIWidget scrollPanel;
	public ItemBoxItemManager itemBase;
	public GameObject itemNotFound;
	public SoloDuelIntermissionManager sdiManager;
	public GameObject ItemUseBaloon;

	void Start() {
		// The template tile stays hidden so only its clones appear in the grid.
		if (itemBase.gameObject.activeInHierarchy) {
			itemBase.gameObject.SetActive(false);
		}
		ReloadItems();
		scrollView.ResetPosition();
	}

	/// <summary>
	/// 画面が表示された時の処理
	/// </summary>
	void OnEnable()
	{
		if (itemBase.gameObject.activeInHierarchy)
		{
			itemBase.gameObject.SetActive(false);
		}
		ReloadItems();

		PVPManagerParam.Instance.ResetUsedItem();
	}

	/// <summary>
	/// The user's owned stack items, taken on each reload; OnUseClick searches this same sequence
	/// and changes Num on the object it finds.
	/// </summary>
	IEnumerable<StackItem> items;

	void ReloadItems()
	{
		items = UserData.Instance.StackItems.Values;
		Redraw();
	}

	void Redraw() {
		foreach(var i in itemManagers) {
			ReleaseCachedObject(i.gameObject);
		}
		itemManagers.Clear();

		int n = 0;
		int drawn = 0;

		var list = new List<StackItemTemplate>();
		foreach (var p in StackItemTemplate.Dict)
		{
			// Only soloduel templates get a tile, and each of them gets one whether or not the
			// user owns it.
			if (p.Value.Type != "soloduel") continue;
			list.Add(p.Value);
		}
		foreach(var i in list) {
			var obj = CreateCachedObject();
			obj.transform.parent = scrollPanel.transform;
			obj.transform.localScale = Vector3.one;
			// Four tiles per row, 136 apart; for n = 5 this gives column 1, row 1, so x = -210 +
			// 136 = -74 and y = -64 - 136 = -200.
			obj.transform.localPosition = new Vector3(-210 + 136 * (n % 4), -64 - (n / 4) * 136);
			obj.SetActive(true);
			var m = obj.GetComponent<ItemBoxItemManager>();

			StackItem si = null;

			// The first owned item whose StackItemId matches the template id is used.
			foreach (StackItem sitem in items)
			{
				if (sitem.StackItemId == i.Id)
				{
					si = sitem;
					break;
				}
			}

			// An unowned item still gets a tile, backed by a zero-count item so its use button is
			// disabled below.
			if (si == null)
			{
				si = new StackItem();
				si.StackItemId = i.Id;
				si.Template = i;
				si.Num = 0;
			}
			m.stackItem = si;
			itemManagers.Add(m);

			if (m.stackItem.Num <= 0)
			{
				// アイテム所持数が0以下の場合はボタンを押せなくする
				m.useButton.isEnabled = false;

			}
			else {
				m.useButton.isEnabled = true;
			}

			n++;
			drawn++;
		}

		if (drawn == 0)
		{
			// 一つも表示すべきものがなければメッセージを出す
			itemNotFound.SetActive(true);
		}
		else
		{
			itemNotFound.SetActive(false);
		}


		// Rows of 136 with a floor of 240; drawn = 5 gives (4 / 4) * 136 + 136 = 272, drawn = 2
		// gives 136 and so 240, and drawn = 0 gives (-1) / 4 = 0 in integer division, so also 240.
		int height = Math.Max((drawn - 1) / 4 * 136 + 136, 240);
		// The panel and its collider are both shifted down by half the height, so they cover the
		// same area as the rows.
		scrollPanel.transform.localPosition = new Vector3(0, -height / 2);
		scrollPanel.height = height;
		var col = scrollPanel.GetComponent<Collider>() as BoxCollider;
		col.size = new Vector3(640, height);
		col.center = new Vector3(0, -height / 2);
	}

	GameObject CreateCachedObject() {
		if (cache.Count > 0) {
			return cache.Pop();
		}
		return Instantiate(itemBase.gameObject);
	}

	void ReleaseCachedObject(GameObject obj) {
		cache.Push(obj);
	}



	public void OnUseClick() {

		SoundManager.PlaySE("button_on");

		// The id is the text after the first colon of the button name, so a name such as "Item:12"
		// yields 12.
		var id = int.Parse(UIButton.current.name.Split(':')[1]);
		StackItem item;

		try
		{
			item = items.First(i => i.Id == id);
			if (item.Num < 1)
			{
				CommonDialog.Instance.Open(StringManager.T("System:SOLE_DUEL_NO_ITEM_TITLE"), StringManager.T("System:SOLE_DUEL_NO_ITEM"), null, "DEFAULT_CLOSE");
				return;
			}
		}
		catch {
			CommonDialog.Instance.Open(StringManager.T("System:SOLE_DUEL_NO_ITEM_TITLE"), StringManager.T("System:SOLE_DUEL_NO_ITEM"), null, "DEFAULT_CLOSE");
			return;
		}



		CommonDialog.Instance.Open2(StringManager.T("System:CONFIRM"), StringManager.Format("System:USE_ITEM_CONFIRM", item.Name), n =>
		{
			// n is 0 for the first button, labelled DEFAULT_YES.
			if (n == 0)
			{
				switch (item.Type)
				{
					case "soloduel":

						// 既に同じアイテムを使用している場合は使用を弾く
						if (!PVPManagerParam.Instance.CanUseItem(item))
						{
							CommonDialog.Instance.Open(StringManager.T("System:SOLE_DUEL_ALREADY_USE_TITLE"), StringManager.T("System:SOLE_DUEL_ALREADY_USE"), null, "DEFAULT_CLOSE");
							break;
						}

						if (!PVPManagerParam.Instance.TryUseItem(item))
						{
							CommonDialog.Instance.Open(StringManager.T("System:SOLE_DUEL_NO_EFFECT_TITLE"), StringManager.T("System:SOLE_DUEL_NO_EFFECT"), null, "DEFAULT_CLOSE");
							break;
						}

						PVPEngine.partys.Get1(1).UseItem(item);

						// Num is lowered on the object inside items, so the Redraw below sees the
						// new count and disables the button once it reaches 0.
						item.Num--;

						DispItemUseBalloon(item.Desc);

						// Special picks which status sdiManager refreshes and which sound plays;
						// any other value does neither.
						switch(item.Special)
						{
							case "heal":
								sdiManager.UpdateStatus("hp", true);
								SoundManager.PlaySE("22_EffectHpUp");
								break;
							case "attack":
								sdiManager.UpdateStatus("attack");
								SoundManager.PlaySE("equipItem");
								break;
							case "defense":
								sdiManager.UpdateStatus("defense");
								SoundManager.PlaySE("equipItem");
								break;
							case "resurrect":
								sdiManager.UpdateStatus("hp", true);
								SoundManager.PlaySE("22_EffectHpUp");
								break;
							case "assist":
								sdiManager.UpdateStatus("assist");
								SoundManager.PlaySE("22_EffectHpUp");
								break;
							case "overkill":
								sdiManager.UpdateStatus("fever");
								SoundManager.PlaySE("skillLvUp");
								break;
							default:
								break;
						}
						break;

					default:
						// Any type other than soloduel throws here, inside the dialog callback, so
						// Redraw is not reached.
						throw new Exception("Invalid item type. Type=" + item.Type);
				}
				// Also runs after a refused use, since those cases only break out of the switch.
				Redraw();
			}
		}, "DEFAULT_YES", "DEFAULT_NO");
	}

	public void OnItemClick() { }

	IEnumerator HideItemUseBaloon() {
		// The balloon is hidden again three seconds after it was shown.
		yield return new WaitForSeconds(3f);
		ItemUseBaloon.SetActive(false);
	}

	public void DispItemUseBalloon(string message) {
		// Nothing happens when no balloon object is assigned.
		if (ItemUseBaloon != null) {
			ItemUseBaloon.SetActive(true);
			// Rewinding the scale tween makes it replay from its start on every display.
			ItemUseBaloon.GetComponent<TweenScale>().ResetToBeginning();
			ItemUseBaloon.GetComponent<TweenScale>().PlayForward();
			ItemUseBaloon.transform.Find("Label(ItemDesc)").gameObject.GetComponent<UILabel>().text = message;
			StartCoroutine(HideItemUseBaloon());
		}
	}
}
