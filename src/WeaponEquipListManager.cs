/*
 * Shows the player's armaments as a four-column grid of pooled icons, filtered and sorted by a
 * sort option kept per mode, and handles picking, multi-selecting and selling them. SetData sets
 * the mode flags and selections and loads the saved sort option, which also runs CollectItems.
 * Redraw then paints the filter and sort buttons and rebuilds every icon through RedrawAllItems.
 * Sort and filter clicks change the shared SortOption, save it under the mode's name, collect the
 * items again and redraw. In Sell mode, clicks fill the multiSelectItems slots, and OnSellClick
 * passes through caution and confirm dialogs before SellItems sends the ids and removes the sold
 * armaments from UserData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenriRia.CS;
using UniRx;
using Newtonsoft.Json.Linq;
using Option = ArmamentListManager.Option;

public class WeaponEquipListManager : MonoBehaviour
{
	public PoolBehavior itemBase;
	public UIScrollView scrollView;
	public UIWidget scrollPanel;
	public UILabel sortLabel;
	public UILabel bottomLabel;
	public UILabel filterAssertLabel;
	public UILabel HeaderTxt;
	public UILabel HeaderShadowTxt;

	public GameObject sellBottomPanel;
	public UILabel sellBottomSelectLabel;
	public UILabel sellBottomGoldLabel;
	public UIButton sellBottomButton;

	public GameObject filterTopPanel;
	public GameObject filterBottomPanel;
	public GameObject SortDropDown;
	public GameObject SortPanel;

	public UILabel SelectedSortButtonArrow;
	public UILabel SelectedSortButtonLabel;

	[NonSerialized] public Mode mode;
	/// <summary>
	/// The filtered, sorted armaments now shown; OnItemClick looks up clicked ids here.
	/// </summary>
	[NonSerialized] public Armament[] items = new Armament[0];
	/// <summary>
	/// One entry per shown armament with its grid position; GameObj holds a pooled icon, or null
	/// once it has been released.
	/// </summary>
	[NonSerialized] public ScrollListItem[] listItems;
	[NonSerialized] public Armament selectedItem;
	[NonSerialized] public bool firstActivate = true;
	[NonSerialized] public ArmamentSortOption SortOption;
	
	Option option;
	string type;
	string abilityType;
	bool multiSelect;
	long[] ignoreItems;
	bool disableLockedArms;
	bool disableMaxLevel;
	bool disableMaterial;

	[NonSerialized] Subject<Armament> onItemSelect = new Subject<Armament>();
	public IObservable<Armament> OnItemSelect	{ get { return onItemSelect.AsObservable(); } }
	
	[NonSerialized] Subject<Unit> onClose = new Subject<Unit>();
	public IObservable<Unit> OnClose { get { return onClose.AsObservable(); } }

	Armament baseArm;
	
	/// <summary>
	/// Caches the sort option per mode name, so PlayerPrefs is read at most once per mode unless
	/// parsing fails.
	/// </summary>
	Dictionary<string, ArmamentSortOption> sortDict = new Dictionary<string, ArmamentSortOption>();
	public event Action<Armament> OnWeaponClicked;
	public event Action<long[]> OnMultipleWeaponUpdated;

	/// <summary>
	/// Slot array where -1 marks an empty slot; a slot's index plus one picks the select_mark
	/// sprite. An array from Option.Items replaces it by reference, so clicks write into the
	/// caller's array.
	/// </summary>
	[NonSerialized] public long[] multiSelectItems = new long[10];

	bool showDropDown;
	/// <summary>
	/// Used when no option is saved for the mode; filter_key 1023 sets every bit that Redraw tests,
	/// 1 through 512.
	/// </summary>
	string defaultSortJson = "{\"sort_key\":0,\"filter_key\":1023,\"is_desc\":true}";
	
	public void SetData(WeaponEquipListInfo info)
	{
		type = info.type;
		abilityType = info.abilityType;
		mode = info.mode; 
		disableMaxLevel = info.disableMaxLevel;
		baseArm = info.baseArm;
		selectedItem = info.selectedArm;
		// The three flags are reset before the switch, so settings from an earlier SetData call on
		// this instance do not carry over.
		disableMaterial = false;
		multiSelect = false;
		disableLockedArms = false;
		switch (mode)
		{
		case Mode.Equip:
			this.HeaderTxt.text = StringManager.T("System:ARMAMENT_LIST_TITLE");
			this.HeaderShadowTxt.text = StringManager.T("System:ARMAMENT_LIST_TITLE");
			this.disableMaterial = true;
			break;
		case Mode.Sell:
			this.HeaderTxt.text = StringManager.T("System:ARMAMENT_LIST_SELL_TITLE");
			this.HeaderShadowTxt.text = StringManager.T("System:ARMAMENT_LIST_SELL_TITLE");
			this.multiSelect = true;
			this.disableLockedArms = true;
			break;
		case Mode.MergeBase:
			// Without a base, only equipable armaments are enabled; with a base, protected or
			// equipped ones are disabled instead.
			this.disableMaterial = (baseArm == null);
			this.disableLockedArms = (baseArm != null);
			this.HeaderTxt.text = StringManager.T("System:ARMAMENT_MERGE_TITLE");
			this.HeaderShadowTxt.text = StringManager.T("System:ARMAMENT_MERGE_TITLE");
			break;
		case Mode.AppendAbility:
			this.HeaderTxt.text = StringManager.T("System:ARMAMENT_LIST_APPEND_ABILITY_TITLE");
			this.HeaderShadowTxt.text = StringManager.T("System:ARMAMENT_LIST_APPEND_ABILITY_TITLE");
			break;
		}

		// Starts with ten empty slots unless the option supplies its own items or ignore list.
		ignoreItems = new long[0];
		multiSelectItems = new long[10];
		for(int i=0; i < multiSelectItems.Length; i++) 
		{
			multiSelectItems[i] = -1;
		}

		option = info.option;
		if (option != null) {
			if (option.Items != null) {
				multiSelectItems = option.Items;
			}
			if (option.IgnoreList != null) {
				ignoreItems = option.IgnoreList;
			}
		}

		this.filterBottomPanel.SetActive(false);
		this.sellBottomPanel.SetActive(false);
		
		// SetSortOption runs CollectItems, so items and listItems are filled before Redraw uses
		// them.
		var so = LoadSortOption();
		SetSortOption(so);

		SortDropDown.SetActive(true);

		Redraw();

		// The dropdown is active while Redraw runs and is hidden afterwards, so the list opens
		// with it closed.
		showDropDown = false;
		SortDropDown.SetActive(showDropDown);
	}

	/// <summary>
	/// Checks the cache first, then PlayerPrefs keyed by the mode name, falling back to the default
	/// JSON. A parse failure is logged and a fresh option is returned without caching it, so the
	/// next call reads the prefs again.
	/// </summary>
	public ArmamentSortOption LoadSortOption()
	{
		if (sortDict.ContainsKey(this.mode.ToString())) {
			return sortDict[this.mode.ToString()];
		}
		
		var json = RenriRia.CS.PlayerPrefs.GetString(this.mode.ToString(), defaultSortJson);
		if (string.IsNullOrEmpty(json)) {
			return new ArmamentSortOption();
		}
		try {
			var so = JsonUtil.Deserialize<ArmamentSortOption>(json);

			sortDict[this.mode.ToString()] = so;

			return so;
		} catch (Exception e) {
			Debug.LogException(e);
			return new ArmamentSortOption();
		}
	}
	
	/// <summary>
	/// With withSave the option also goes to the cache and is written and flushed to PlayerPrefs.
	/// Items are always collected again, but drawing is left to the caller's Redraw.
	/// </summary>
	void SetSortOption(ArmamentSortOption so, bool withSave = false)
	{
		this.SortOption = so;

		if (withSave) {
			sortDict[this.mode.ToString()] = so;
			var json = JsonUtil.Serialize(so);
			Debug.Log("save:" + this.mode.ToString() + " " + json);
			RenriRia.CS.PlayerPrefs.SetString(this.mode.ToString(), json);
			RenriRia.CS.PlayerPrefs.Flush();
		}

		CollectItems();
	}

	public void ClickSortDropDown()
	{
		showDropDown = !showDropDown;
		SortDropDown.SetActive(showDropDown);
	}

	/// <summary>
	/// Builds items from UserData and lays them out as listItems. Pooled icons from the previous
	/// layout are released here, not recreated.
	/// </summary>
	public void CollectItems()
	{
		IEnumerable<Armament> query = Singleton<UserData>.Instance.Armaments;
		if (!string.IsNullOrEmpty(type)) {
			query = query.Where(a => a.Template.Kind == type);	
		} else if (this.mode == Mode.Equip){
			query = query.Where(a => a.Template.Kind == "W" || a.Template.Kind == "S");	
		}

		if (!string.IsNullOrEmpty(abilityType)) {
			// Only armaments with a nonzero SoulId0 whose first ability has the requested kind are
			// kept.
			query = query.Where(a => a.SoulId0 != 0 && a.Abilities[0].Template.Kind == abilityType);
		}
		
		var result = query.Where(this.SortOption.Filter)
		                  .OrderBy(x => x, this.SortOption) 
		                  ;

		// With a merge base, the type, ability and sort steps are skipped: all armaments that
		// GetPowerupInfo allows and the filter passes are listed in UserData order.
		if (this.mode == Mode.MergeBase && baseArm != null) {
			this.items = Singleton<UserData>.Instance.Armaments.Where(j => Armament.GetPowerupInfo(baseArm, j).Enable)
				.Where(j => this.SortOption.Filter(j)).ToArray();
		} else {
			this.items = result.ToArray();
		}

		if (listItems != null)
		{
			foreach (var listItem in listItems)
			{
				if (listItem.GameObj == null)
				{
					continue;
				}
				// The icon's item is cleared before the object goes back to the pool.
				listItem.GameObj.GetComponent<WeaponIconManager>().item = null;
				itemBase.Release(listItem.GameObj);
				listItem.GameObj = null;
			}
		}

		// Rows hold four icons: row = index / 4, column = index % 4, x = (column - 2) * 300, y =
		// -row * 165. Index 5 gives row 1, column 1, so the position is (-300, -165). OrderBy on y
		// puts lower rows first, and the stable sort keeps the order within each row.
		int space = 165;
		int index = 0;
		int posY = 0;
		this.listItems = items.Select(item =>
		{
			int rank = index / 4;
			int listIndex = index % 4;
			posY = -rank * space;
			index += 1;
			return new ScrollListItem()
			{
				Obj = item,
				Position = new Vector3((listIndex - 2) * 300, posY)
			};
		}).OrderBy(item => item.Position.y).ToArray();

		string maxSamnmntext = string.Empty;
		// The count is tagged red when more armaments are owned than the box holds.
		if (Singleton<UserData>.Instance.Armaments.Count() > Singleton<UserData>.Instance.UserArms.ArmamentBox)
		{
			maxSamnmntext = "[FF0000]";
		} 

		// Material lists in AppendAbility show the filtered count, merge lists show the mergeable
		// count, and all other lists show owned/capacity.
		if (mode == Mode.AppendAbility && type == "M") 
		{
			bottomLabel.text =  result.Count().ToString();
		}
		else if (this.baseArm != null)
		{
			var AfterSelectedCount = Singleton<UserData>.Instance.Armaments.Where(j => Armament.GetPowerupInfo(baseArm, j).Enable)
				.Where(j => this.SortOption.Filter(j)).ToArray().Count();
			bottomLabel.text = AfterSelectedCount.ToString();
		}
		else
		{
			bottomLabel.text = maxSamnmntext + Singleton<UserData>.Instance.Armaments.Count() + "/" + Singleton<UserData>.Instance.UserArms.ArmamentBox;
		}
	}

	/// <summary>
	/// Requires listItems, so CollectItems must have run. Every entry gets a new pooled icon.
	/// </summary>
	public void RedrawAllItems()
	{
		foreach (var listItem in listItems) 
		{
			if (listItem.GameObj == null) 
			{
				continue;
			}
			itemBase.Release(listItem.GameObj);
			listItem.GameObj = null;
		}

		foreach (var listItem in listItems) 
		{
			listItem.GameObj = itemBase.Create();
			RedrawItem(listItem);

			// Removing before adding keeps a pooled object that is used again from calling
			// OnItemClick twice.
			listItem.GameObj.GetComponent<WeaponIconManager>().OnClicked -= OnItemClick;
			listItem.GameObj.GetComponent<WeaponIconManager>().OnClicked += OnItemClick;
		}
		UpdateSelectedIconUI();
		UpdateScrollView();
	}

	/// <summary>
	/// RedrawItem turns SelectedIcon off, so this runs afterwards to mark selectedItem. Equip mode
	/// shows the equip icon, and other modes show the selected icon.
	/// </summary>
	void UpdateSelectedIconUI()
	{
		if (selectedItem != null) {
			var selected = this.listItems.Where(item => ((Armament)item.Obj).Id == selectedItem.Id)
			                             .FirstOrDefault();
			if (selected != null) {
				var icon = selected.GameObj.GetComponent<WeaponIconManager>();
				icon.SelectedIcon.gameObject.SetActive(mode != Mode.Equip);
				icon.EquipIcon.gameObject.SetActive(mode == Mode.Equip);
			}
		}
	}

	public void UpdateMultiSelectItems(long[] ids)
	{
		multiSelectItems = ids;
		RedrawExisting();
		UpdateScrollView();
	}

	public void RedrawExisting()
	{
		foreach (var listItem in listItems) 
		{
			if (listItem.GameObj != null) 
			{
				RedrawItem(listItem);
			}
		}
	}

	/// <summary>
	/// A null armament counts as enabled. Each active flag can disable the armament on its own.
	/// </summary>
	public bool ArmIsEnabled(Armament arm)
	{
		if (arm == null)
		{
			return true;
		}
		bool isEnable = true;
		
		var isEquip = Singleton<UserData>.Instance.UserArms.IsEquip(arm);
		if (this.disableLockedArms)
		{
			if(arm.Protected || isEquip) 
			{
				isEnable = false;
			}
		}
		if (this.disableMaxLevel && arm.Level >= arm.MaxLevel)
		{
			isEnable = false;
		}
		if (this.disableMaterial && !arm.IsEquipable)
		{
			isEnable = false;
		}
		return isEnable;
	}

	void UpdateIconUI(ScrollListItem item, Armament arm)
	{
		var icon = item.GameObj.GetComponent<WeaponIconManager>();
		icon.item = arm;
		// Long tap clears the new mark and rebuilds and redraws the list.
		icon.OnLongtap = _ => { 
			icon.item.Unopen = false;
			CollectItems();
			RedrawAllItems();
		};
		icon.Refresh();
		
		var originalButton = icon.GetComponent<UIButton>();

		if (ArmIsEnabled(arm))
		{
			icon.iconSprite.color = originalButton.hover = originalButton.defaultColor = Color.white;
		}
		else
		{
			// Disabled armaments are drawn at half brightness, and the button's hover and default
			// colours match so hovering does not change it.
			icon.iconSprite.color = originalButton.hover = originalButton.defaultColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}

		var select = Util.FindByName(item.GameObj, "Sprite(Mark)").GetComponent<UISprite>();
		
		select.spriteName = string.Empty;
		if (multiSelect && multiSelectItems != null) {
			// An armament in slot 2 shows "select_mark3"; armaments in no slot show no mark.
			var i = Array.IndexOf(multiSelectItems, arm.Id);
			if (i >= 0) {
				select.spriteName = "select_mark" + (i + 1);
			}
		}
		
		icon.LockIcon.gameObject.SetActive(arm.Protected);
		icon.NewIcon.gameObject.SetActive(arm.Unopen);
		// Equip mode asks whether the armament is in the current setup, while other modes ask
		// whether it is equipped at all.
		if (this.mode == Mode.Equip) {
			icon.EquipIcon.gameObject.SetActive(Singleton<UserData>.Instance.UserArms.IsEquipCurrently(arm));
		} else {
			icon.EquipIcon.gameObject.SetActive(Singleton<UserData>.Instance.UserArms.IsEquip(arm));
		}


		icon.SelectedIcon.gameObject.SetActive(false);
		


		var sortLabel = Util.FindByName(item.GameObj, "Sprite(SortKey)").GetComponent<UILabel>();
		// An ArmId of 0 gets no sort label.
		if (arm.ArmId == 0) 
		{
			sortLabel.text = string.Empty;
		} 
		else
		{
			sortLabel.text = this.SortOption.GetLabel(arm);
		}
	}

	public void RedrawItem(ScrollListItem item)
	{
		var arm = (Armament)item.Obj;
		// The false argument drops the world position, so localPosition below is the grid position
		// inside the panel.
		item.GameObj.transform.SetParent(this.scrollPanel.transform, false);
		item.GameObj.transform.localPosition = item.Position;

		item.GameObj.name = "Armament:" + arm.Id;
		item.GameObj.SetActive(true);
		UpdateIconUI(item, arm);
		
	}

	public void Redraw()
	{
		var sortOption = this.SortOption;
		// Visits keys 1, 2, 4 up to 512, and each button named "Button:" plus the enum name turns
		// white when its bit is set. Buttons that are not found are skipped.
		for (int key = 1; key < 1023; key *= 2)
		{
			var label = ((ArmamentFilterKey)key).ToString();
			
			var filterButton = Util.FindByName(filterTopPanel, "Button:" + label);
			if (filterButton == null)
			{
				continue;
			}
			var ui = filterButton.GetComponent<UIButton>();
			var isEnabled = (((int)sortOption.FilterKey & key) != 0);
			ui.defaultColor = isEnabled ? Color.white : Color.gray;
		}

		// Sort keys 0 through 7 are checked; the active one gets the "on" sprite and copies its
		// label into the dropdown header.
		for (int key = 0; key <= 7; key ++)
		{
			var label = ((ArmamentSortKey)key).ToString();
			var sortButton = Util.FindByName(this.SortPanel, "Button:" + label);
			if (sortButton == null) {
				continue;
			}
			
			var ui = sortButton.GetComponent<UIButton>();
			var sprite = sortButton.GetComponent<UISprite>();
			var isEnabled = ((int)sortOption.SortKey == key);

			if (isEnabled) {
				sprite.spriteName = ui.hoverSprite = ui.normalSprite = "sort_base_on_btn";

				SelectedSortButtonLabel.text = sortButton.transform.FindChild("Label").GetComponent<UILabel>().text;
			} else {
				sprite.spriteName = ui.hoverSprite = ui.normalSprite = "sort_base_off_btn";
			}
		}
		
		SelectedSortButtonArrow.text = sortOption.IsDesc ? "▼" : "▲";

		RedrawAllItems();
	}
	
	/// <summary>
	/// A right click opens the info dialog and refreshes this icon when it reports back. Otherwise,
	/// clicks on disabled armaments are ignored.
	/// </summary>
	public void OnItemClick(long id, bool isRightClick)
	{
		var arm = this.items.FirstOrDefault(f => f.Id == id);
		
		if (isRightClick) 
		{
			ArmamentInfoManager.Open(arm, false, false, false).Subscribe(_ => {
				var listItem = this.listItems.FirstOrDefault(x => x.GameObj.GetComponent<WeaponIconManager>().item.Id == id);
				var itemArm = (Armament)listItem.Obj;
				this.UpdateIconUI(listItem, itemArm);
				this.UpdateSelectedIconUI();
			});
			return;
		}
		
		if (!ArmIsEnabled(arm)) 
		{
			return;
		}
		
		this.selectedItem = arm;
		
		// In multi-select, a click toggles the id. A selected id has its slot set to -1. Otherwise
		// the id goes into the first -1 slot, or, if none is free, overwrites the last slot. With
		// ten full slots, a new id replaces slot 9.
		if (this.multiSelect) {
			var isSelected = this.multiSelectItems.Contains(id);
			if (isSelected)
			{
				var index = Array.IndexOf(this.multiSelectItems, id);
				this.multiSelectItems[index] = -1;
				
				// Listeners receive the slot array itself, not a copy.
				if (OnMultipleWeaponUpdated != null) {
					OnMultipleWeaponUpdated(this.multiSelectItems);
				}

				RedrawExisting();
				Redraw();
			
				SoundManager.PlaySE("button_on");

				// The SelectedIcon of the deselected armament is hidden after Redraw.
				var listItem = this.listItems.Where(i => ((Armament)i.Obj).Id == selectedItem.Id)
				                             .FirstOrDefault();
				var selected = listItem.GameObj.GetComponent<WeaponIconManager>();
				selected.SelectedIcon.gameObject.SetActive(false);

			} else {
				
				bool isOverwrite = false;
				for (int i = 0; i < this.multiSelectItems.Length; i++)
				{

					if (this.multiSelectItems[i] != -1)
					{
						continue;
					}

					this.multiSelectItems[i] = id;
					isOverwrite = true;
					break;
				}

				if (!isOverwrite)
				{
					this.multiSelectItems[this.multiSelectItems.Length - 1] = id;
				}

				if (OnMultipleWeaponUpdated != null) {
					OnMultipleWeaponUpdated(this.multiSelectItems);
				}
				Redraw();
				
				SoundManager.PlaySE("button_on");
			}
		} else {
			
			SoundManager.PlaySE("button_on");
			if (OnWeaponClicked != null) {
				OnWeaponClicked(selectedItem);
			}
		}
	}

	/// <summary>
	/// Each sort click also toggles the dropdown. The clicked button's string id is parsed as a
	/// sort key name, and choosing the current key changes nothing.
	/// </summary>
	public void OnSortButtonClick()
	{
		
		ClickSortDropDown();
		
		SoundManager.PlaySE("button_on");
		var name = Util.GetStringId(UIButton.current);
		var key = (ArmamentSortKey)(int)Enum.Parse(typeof(ArmamentSortKey), name);
		if (this.SortOption.SortKey == key) 
		{
			return;
		}
		this.SortOption.SortKey = key;
		SetSortOption(this.SortOption, withSave: true);
		Redraw(); 
	}

	public void UpdateSortOrder()
	{
		this.SortOption.IsDesc = !this.SortOption.IsDesc;
		SoundManager.PlaySE("button_on");
		 
		SetSortOption(this.SortOption, withSave: true);
		Redraw(); 
	}
		
	public void OnFilterButtonClick()
	{
		SoundManager.PlaySE("button_on");
		var name = Util.GetStringId(UIButton.current);
		var key = (ArmamentFilterKey)(int)Enum.Parse(typeof(ArmamentFilterKey), name);
		// XOR toggles one filter bit: key 4 turns 1023 into 1019, and a second click turns it back
		// into 1023.
		this.SortOption.FilterKey = this.SortOption.FilterKey ^ key; 
		SetSortOption(this.SortOption, withSave: true);
		Redraw(); 
	}
	
	/// <summary>
	/// Scans the slots in order, skipping ids not owned. Rarity 3 or higher gives caution 1.
	/// Otherwise level 1 or above, any ability at level 2 or above, or two or more abilities gives
	/// caution 2. The scan stops at the first hit, so an earlier caution-2 armament hides a later
	/// high-rarity one.
	/// </summary>
	public void OnSellClick()
	{
		SoundManager.PlaySE("button_on");
		
		var user = Singleton<UserData>.Instance;

		int caution = 0;
		foreach (var id in multiSelectItems)
		{
			var arm = user.Armaments.FirstOrDefault(a => a.Id == id);
			if (arm == null)
			{
				continue;
			}
			if (arm.Rarity >= 3)
			{
				caution = 1;
				break;
			}

			if (arm.Level < 1)
			{
				bool hasAbLevel = arm.Abilities.Any(ab => ab.Level >= 2);
				bool hasAbSlot = arm.Abilities.Count() >= 2;

				if (!hasAbLevel && !hasAbSlot)
				{
					continue;
				}
			}
			
			caution = 2;
			break;
		}

		switch (caution)
		{
		case 1:
			CommonDialog.Instance.Open2(
				StringManager.T("System:ARM_SELL_NOTICE_RARITY_TITLE"),
				StringManager.T("System:ARM_SELL_NOTICE_RARITY"),
				(n) =>
				{
					// 0 is the first listed button, DEFAULT_YES.
					if (n == 0)
					{
						SellItemWithConfirm();
					}
				},
				"DEFAULT_YES",
				"DEFAULT_NO");
			break;
		case 2:
			CommonDialog.Instance.Open2(
				StringManager.T("System:ARM_SELL_NOTICE_LEVEL_TITLE"),
				StringManager.T("System:ARM_SELL_NOTICE_LEVEL"),
				(n) =>
				{
					if (n == 0)
					{
						SellItemWithConfirm();
					}
				},
				"DEFAULT_YES",
				"DEFAULT_NO");
			break;
		default:
			SellItemWithConfirm();
			break;
		}
	}

	public void SellItemWithConfirm()
	{
		var user = Singleton<UserData>.Instance;

		// num counts only the slots that hold an owned armament.
		var num = multiSelectItems.Count(id => user.Armaments.Any(a => a.Id == id));
		// The gold shown is the sum for the owned armaments only, so empty and unknown slots add
		// nothing.
		var sum = multiSelectItems.Select(id => user.Armaments.Find(a => a.Id == id)).Where(a => a != null).Sum(a => a.Gold);

		CommonDialog.Instance.Open2(
			StringManager.T("System:ARM_SELL_CONFIRM_TITLE"),
			StringManager.T("System:ARM_SELL_CONFIRM", num, sum),
			(n) =>
			{
				if (n == 0)
				{
					SellItems();
				}
			},
			"DEFAULT_YES",
			"DEFAULT_NO");
	}
	
	public void SellItems()
	{
		var user = Singleton<UserData>.Instance;
		
		// All slots, including -1 entries, are sent as ids.
		var parameter = new JObject()
		{
			{ "ids", new JArray(multiSelectItems) }
		};
		WebApiManager.Request("armament/sell", parameter)
			.Subscribe(res =>
			{
				{
					var gold = (int)res["gold"];
					user.Gold = gold;
					
					// Sold armaments are removed locally using the gold and slots from before the
					// reset below.
					foreach (var id in multiSelectItems) {
						
						user.Armaments.Remove(user.Armaments.FirstOrDefault(a => a.Id == id));
					}
				}

				multiSelectItems = new long[10];
				for(int i=0; i < multiSelectItems.Length; i++) 
				{
					multiSelectItems[i] = -1;
				}

				user.OnChange.OnNext(Unit.Default);

				Redraw();

				var homeManager = MonoSingleton<HomeManager>.instance;
				homeManager.updateStaminaInfo(true);

				SoundManager.PlaySE("getCoin");
				
				// A coin sound plays at once and twice more, 0.1 and 0.2 seconds later.
				SoundManager.PlaySEdeley("getCoin", 0.1f, null);
				SoundManager.PlaySEdeley("getCoin", 0.2f, null);

				CommonDialog.Instance.Open(
					StringManager.T("System:ARM_SOLD_TITLE"),
					StringManager.T("System:ARM_SOLD"),
					(n) => {
						// When the sold dialog closes, the list is collected from UserData again
						// and redrawn.
						CollectItems();
						RedrawAllItems();
					},
					"DEFAULT_CLOSE");
			});
	}

	/// <summary>
	/// Hides both markers on the icon for targetId, if it is listed.
	/// </summary>
	public void DisableEquipIcon(long targetId)
	{
		var listItem = this.listItems.Where(item => ((Armament)item.Obj).Id == targetId).FirstOrDefault();

		if (listItem != null) {
			
			var icon = listItem.GameObj.GetComponent<WeaponIconManager>();
			icon.SelectedIcon.gameObject.SetActive(false);
			icon.EquipIcon.gameObject.SetActive(false);
		}
	}

	public void ResetPosition()
	{
		this.scrollView.ResetPosition();
	}
	
	private void UpdateScrollView()
	{
		this.scrollPanel.GetComponent<UIGrid>().enabled = true;
		this.scrollPanel.GetComponent<UIGrid>().Reposition();
		this.scrollView.UpdateScrollbars(true);
		if (!this.scrollView.shouldMoveVertically)
		{
			this.scrollView.ResetPosition();
		}
		else
		{
			scrollView.UpdatePosition();
		}
		 
		var widget = this.scrollPanel.GetComponent<UIWidget>() ;
		// Height is rows times 160, with rows = 1 + floor((count - 1) / 4). Nine items give 1 + 2
		// = 3 rows, or 480; an empty list still gets one row, 160.
		var grids = (1 + Mathf.Floor(Mathf.Max(this.listItems.Length - 1, 0) / 4.0f)) * 160.0f;
		widget.height = (int)grids;
	}
	
	
}
