/*
 * Shows the player's armaments as a five-column scroll grid for one of five modes read from the
 * frame's URL parameters (view, select, sell, merge base, append ability). OnFrameStart sets the
 * mode flags and loads the sort option saved for that mode, and SetSortOption then runs
 * CollectItems, which filters, sorts and lays out the list as ScrollListItem positions. LateUpdate
 * then creates or releases pooled icons each frame for rows near the visible area. Clicks either
 * open info, emit the chosen armament through OnItemSelect, or, in Sell mode, toggle a
 * multi-selection that is sold through the web API after confirmation dialogs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;

public class ArmamentListManager : FrameWindowBase
{
	public enum Mode
	{
		View,
		Select,
		Sell,
		MergeBase,
		AppendAbility
	}

	public class Option
	{
		public long[] IgnoreList;
		public long[] Items;
	}

	public PoolBehavior itemBase;
	public UIScrollView scrollView;
	public UIWidget scrollPanel;
	public UILabel sortLabel;
	public UILabel bottomLabel;
	public UILabel filterAssertLabel;
	public GameObject sellBottomPanel;
	public UILabel sellBottomSelectLabel;
	public UILabel sellBottomGoldLabel;
	public UIButton sellBottomButton;
	public GameObject filterTopPanel;
	public GameObject filterBottomPanel;
	[NonSerialized]
	public Mode mode;
	[NonSerialized]
	public ScrollListItem[] listItems;
	[NonSerialized]
	public Armament selectedItem;
	[NonSerialized]
	public ArmamentSortOption SortOption;
	/// <summary>
	/// Frame parameter passed in by the opener; its Items seed the multi-selection and its
	/// IgnoreList fills ignoreItems.
	/// </summary>
	Option option;
	bool filterDisplayed = false;
	string type;
	string abilityType;
	[NonSerialized]
	public Armament[] items = new Armament[0];
	[NonSerialized]
	public bool firstActivate = true;
	/// <summary>
	/// Only Select, MergeBase and AppendAbility clicks push an armament here; Select also pops the
	/// frame right after.
	/// </summary>
	public IObservable<Armament> OnItemSelect { get { return onItemSelect.AsObservable (); } }
	public IObservable<Unit> OnClose { get { return onClose.AsObservable (); } }
	[NonSerialized]
	Subject<Armament> onItemSelect = new Subject<Armament> ();
	[NonSerialized]
	Subject<Unit> onClose = new Subject<Unit> ();
	bool multiSelect;
	int multiSelectCount;
	/// <summary>
	/// Armament ids in click order; an id's index plus one picks its numbered select mark.
	/// </summary>
	[NonSerialized]
	public List<long> multiSelectItems;
	long[] ignoreItems;
	bool disableLockedArms;
	bool disableMaxLevel;
	bool disableMaterial;

	string sortOptionName;

	public override IObservable<Unit> OnFrameStart (FrameOption opt)
	{
		opt.Background = "armament";

		type = opt.urlParam.Get ("type", string.Empty).ToUpperInvariant ();
		abilityType = opt.urlParam.Get ("ability_type", string.Empty).ToUpperInvariant ();
		// Parsing ignores case and defaults to "select" when no mode is given; a value that names
		// no Mode makes Enum.Parse throw.
		mode = (Mode)Enum.Parse (typeof(Mode), opt.urlParam.Get ("mode", "select"), true);
		disableMaxLevel = opt.urlParam.ContainsKey ("disablemaxlevel");
		// Sell turns on multi-select with a cap of 10 and greys out protected or equipped arms;
		// MergeBase greys out arms that are not equipable; AppendAbility greys out protected or
		// equipped arms.
		switch (mode) {
		case Mode.View:
			opt.HeaderTitle = StringManager.T ("System:ARMAMENT_LIST_TITLE");
			opt.HeaderDesc = StringManager.T ("System:ARMAMENT_LIST_INFO");
			break;
		case Mode.Select:
			opt.HeaderTitle = StringManager.T ("System:ARMAMENT_LIST_SELECT_TITLE");
			opt.HeaderDesc = StringManager.T ("System:ARMAMENT_LIST_SELL_INFO");
			break;
		case Mode.Sell:
			opt.HeaderTitle = StringManager.T ("System:ARMAMENT_LIST_SELL_TITLE");
			opt.HeaderDesc = StringManager.T ("System:ARMAMENT_LIST_SELL_INFO");
			multiSelect = true;
			multiSelectCount = 10;
			disableLockedArms = true;
			break;
		case Mode.MergeBase:
			disableMaterial = true;
			if (disableMaxLevel) {
				opt.HeaderTitle = StringManager.T ("System:ARMAMENT_MERGE_TITLE");
				opt.HeaderDesc = StringManager.T ("System:ARMAMENT_LIST_MERGE_BASE_INFO");
			} else {
				opt.HeaderTitle = StringManager.T ("System:ARMAMENT_LIST_MERGE_ABILITY_TITLE");
				opt.HeaderDesc = StringManager.T ("System:ARMAMENT_LIST_MERGE_ABILITY_INFO");
			}
			break;
		case Mode.AppendAbility:
			opt.HeaderTitle = StringManager.T ("System:ARMAMENT_LIST_APPEND_ABILITY_TITLE");
			opt.HeaderDesc = StringManager.T ("System:ARMAMENT_LIST_APPEND_ABILITY");
			disableLockedArms = true;
			break;
		}

		ignoreItems = new long[0];
		multiSelectItems = new List<long> ();
		option = (Option)opt.Param;
		if (option != null) {
			if (option.Items != null) {
				multiSelectItems = option.Items.ToList ();
			}
			if (option.IgnoreList != null) {
				ignoreItems = option.IgnoreList;
			}
		}

		filterTopPanel.SetActive (false);
		filterBottomPanel.SetActive (false);
		sellBottomPanel.SetActive (false);

		// Each mode keeps its own saved sort, e.g. Sell reads the preference key
		// "ArmamentSort__Sell"; this call also sets sortOptionName, which later saves write to.
		var so = LoadSortOption (string.Empty + mode);
		SetSortOption (so);


		Redraw ();
		return base.OnFrameStart (opt);
	}

	public override IObservable<Unit> OnFrameActivate ()
	{
		// Reapplying the current sort rebuilds the list from user data, so changes made in frames
		// opened from here show up on return.
		SetSortOption (SortOption);

		return Observable.Return (Unit.Default);
	}

	/// <summary>
	/// A missing or empty preference, or JSON that fails to deserialize, falls back to a default
	/// ArmamentSortOption; the failure is only logged.
	/// </summary>
	public ArmamentSortOption LoadSortOption (string name)
	{
		sortOptionName = "ArmamentSort__" + name;
		var json = PlayerPrefs.GetString (sortOptionName, string.Empty);
		if (string.IsNullOrEmpty (json)) {
			return new ArmamentSortOption ();
		}
		try {
			return JsonUtil.Deserialize<ArmamentSortOption> (json);
		} catch (Exception ex) {
			Debug.LogException (ex);
			return new ArmamentSortOption ();
		}
	}

	/// <summary>
	/// Saving only happens with withSave; the list is rebuilt and the scroll position reset on
	/// every call.
	/// </summary>
	public void SetSortOption (ArmamentSortOption so, bool withSave = false)
	{
		SortOption = so;
		if (withSave) {
			var json = JsonUtil.Serialize (so);
			Debug.Log ("save:" + sortOptionName + " " + json);
			PlayerPrefs.SetString (sortOptionName, json);
			PlayerPrefs.Flush ();
		}

		CollectItems ();
		scrollView.ResetPosition ();
	}

	/// <summary>
	/// Builds items and listItems from scratch: filter by type and ability, apply the sort option's
	/// filter, sort, then release any icons from the previous layout before computing new
	/// positions.
	/// </summary>
	public void CollectItems ()
	{
		var user = Singleton<UserData>.Instance;

		IEnumerable<Armament> data = user.Armaments;
		if (!string.IsNullOrEmpty (type)) {
			data = data.Where (a => a.Template.Kind == type);
		}
		if (!string.IsNullOrEmpty (abilityType)) {
			// SoulId0 is tested first so Abilities[0] is only read for arms where SoulId0 is
			// non-zero.
			data = data.Where (a => a.SoulId0 != 0 && a.Abilities [0].Template.Kind == abilityType);
		}

		// The array is materialized so the before and after counts below each enumerate a fixed
		// set.
		data = data.ToArray ();
		var lbef = data.Count ();

		data = data.Where (SortOption.Filter).ToArray ();
		var laft = data.Count ();

		data = data.OrderBy (x => x, SortOption);

		string filteredAssert = null;
		// The alert shows how many arms the sort option's filter hid, e.g. 30 before and 24 after
		// gives 6.
		if (laft < lbef) {
			filteredAssert = StringManager.T ("System:ARMAMENT_FILTER_ALERT", lbef - laft);
		}

		// Select mode puts a blank armament with Id 0 and ArmId 0 first, so that list is never
		// empty and its first cell has no equip mark or sort label.
		if (mode == Mode.Select) {
			data = new [] {
				new Armament { 
					Id = 0,
					ArmId = 0,
				}
			}.Concat (data);
		}

		items = data.ToArray ();

		if (listItems != null) {
			foreach (var li in listItems) {
				if (li.GameObj != null) {
					// Detaching the armament before release keeps the pooled icon from holding a
					// reference to an old item.
					li.GameObj.GetComponent<ArmamentIconManager> ().item = null;
					itemBase.Release (li.GameObj);
					li.GameObj = null;
				}
			}
		}

		var h = -60;
		var space = 140;
		var iy = 0;
		// Index iy maps to row iy/5 and column iy%5; index 7 gives row 1, column 2, so x = 0 and y
		// = -140 - 140 = -280. h ends as the last row's y.
		listItems = items.Select (item => {
			var row = iy / 5;
			var col = iy % 5;
			h = -140 - row * space;
			iy++;
			return new ScrollListItem {
				Obj = item,
				Position = new Vector3 ((col - 2) * 120, h),
			};
		}).OrderBy (item => item.Position.y).ToArray ();

		if (!string.IsNullOrEmpty (filteredAssert)) {
			filterAssertLabel.text = filteredAssert;
			filterAssertLabel.gameObject.SetActive (true);
		} else {
			filterAssertLabel.gameObject.SetActive (false);
		}

		var overLimitColor = "";
		// The count turns red with the "[FF0000]" color prefix when the user holds more armaments
		// than ArmamentBox allows.
		if (Singleton<UserData>.Instance.Armaments.Count () > Singleton<UserData>.Instance.UserArms.ArmamentBox) {
			overLimitColor = "[FF0000]";
		}
		bottomLabel.text = overLimitColor + Singleton<UserData>.Instance.Armaments.Count () + "/" + Singleton<UserData>.Instance.UserArms.ArmamentBox;

		// The panel grows with the last row and never shrinks below 704. For 23 items the last row
		// is 4, h = -700 and height = 940; with no items h stays -60, giving 704.
		var height = Math.Max (-h + 240, 704);
		scrollPanel.transform.localPosition = new Vector3 (0, 0f);
		scrollPanel.height = height;
		var collider = scrollPanel.GetComponent<Collider> () as BoxCollider;
		collider.size = new Vector3 (640, height);
		// Centering the collider at -height/2 makes it extend downward from the panel origin,
		// where the rows are placed.
		collider.center = new Vector3 (0, -height / 2);
		scrollView.RestrictWithinBounds (this);

		// Only on the first collection, the scroll position is reset again one frame later.
		if (firstActivate) {
			firstActivate = false;
			Observable.Return (Unit.Default).DelayFrame (1).Subscribe (_ => {
				scrollView.ResetPosition ();
			});
		}
	}

	/// <summary>
	/// Keeps icons only for rows within 500 units of the panel clip offset, creating pooled objects
	/// as rows enter that band and releasing them as they leave. It runs every LateUpdate.
	/// </summary>
	public void RedrawAllItems ()
	{
		// draw only visible
		var panel = scrollView.GetComponent<UIPanel> ();
		var top = panel.clipOffset.y - 500;
		var bottom = panel.clipOffset.y + 500;


		foreach (var item in listItems) {
			var within = item.Position.y >= top && item.Position.y < bottom;
			if (within) {
				if (item.GameObj == null) {
					item.GameObj = itemBase.Create ();
					RedrawItem (item);
				}
			} else {
				if (item.GameObj != null) {
					itemBase.Release (item.GameObj);
					item.GameObj = null;
				}
			}
		}
	}

	/// <summary>
	/// Refreshes marks and tint on icons that already exist without creating or releasing any; used
	/// after the multi-selection changes.
	/// </summary>
	public void RedrawExisting ()
	{
		foreach (var item in listItems) {
			if (item.GameObj != null) {
				RedrawItem (item);
			}
		}
	}

	/// <summary>
	/// A null armament counts as enabled, so a click that matches no item in items is not blocked
	/// here. Each active flag can only turn the result off.
	/// </summary>
	public bool ArmIsEnabled (Armament arm)
	{
		if (arm == null) {
			return true;
		}

		var res = true;
		var equipped = Singleton<UserData>.Instance.UserArms.IsEquip (arm);
		if (disableLockedArms) {
			if (arm.Protected || equipped) {
				res = false;
			}
		}

		if (disableMaxLevel && arm.Level >= arm.MaxLevel) {
			res = false;
		}

		if (disableMaterial && !arm.IsEquipable) {
			res = false;
		}

		return res;
	}

	public void RedrawItem (ScrollListItem item)
	{
		var arm = (Armament)item.Obj;

		item.GameObj.transform.SetParent (scrollPanel.transform, false);
		item.GameObj.transform.localPosition = item.Position;
		item.GameObj.name = "Armament:" + arm.Id;
		item.GameObj.SetActive (true);


		// icon
		var icon = item.GameObj.GetComponent<ArmamentIconManager> ();
		icon.item = arm;
		// Long-tapping clears the new flag and rebuilds the whole list.
		icon.OnLongtap = _ => {
			icon.item.Unopen = false;
			CollectItems ();
		};
		icon.Refresh ();

		var iconButton = icon.GetComponent<UIButton> ();
		// Disabled arms keep the same sprite but are tinted 50% grey in all three color slots.
		if (ArmIsEnabled (arm)) {
			icon.iconSprite.color = iconButton.defaultColor = iconButton.hover = Color.white;
		} else {
			icon.iconSprite.color = iconButton.defaultColor = iconButton.hover = new Color (0.5f, 0.5f, 0.5f, 1);
		}

		// マルチセレクト時のマーク
		var markSprite = Util.FindByName (item.GameObj, "Sprite(Mark)").GetComponent<UISprite> ();
		markSprite.spriteName = string.Empty;
		if (multiSelect && multiSelectItems != null) {
			// The mark shows the item's place in the selection, e.g. the third picked shows
			// "select_mark3"; items that are not selected get an empty sprite name.
			var sortKey = multiSelectItems.IndexOf (arm.Id);
			if (sortKey >= 0) {
				markSprite.spriteName = "select_mark" + (sortKey + 1);
			}
		}

		// マーク系
		Util.FindByName (item.GameObj, "Sprite(Lock)").SetActive (arm.Protected);
		Util.FindByName (item.GameObj, "Sprite(New)").SetActive (arm.Unopen);

		if (arm.ArmId == 0) {
			Util.FindByName (item.GameObj, "Sprite(Equip)").SetActive (false);
		} else {
			Util.FindByName (item.GameObj, "Sprite(Equip)").SetActive (Singleton<UserData>.Instance.UserArms.IsEquip (arm));
		}

		// SortKey
		var label = Util.FindByName (item.GameObj, "Sprite(SortKey)").GetComponent<UILabel> ();
		if (arm.ArmId == 0) {
			label.text = string.Empty;
		} else {
			label.text = SortOption.GetLabel (arm);
		}
	}

	/// <summary>
	/// Syncs panel visibility and button looks with filterDisplayed, the current sort option and,
	/// in Sell mode, the selection count and gold total.
	/// </summary>
	public void Redraw ()
	{
		var user = Singleton<UserData>.Instance;
		filterTopPanel.SetActive (filterDisplayed);
		filterBottomPanel.SetActive (filterDisplayed);
		if (filterDisplayed) {
			sortLabel.text = StringManager.T ("System:CLOSE");
			switch (mode) {
			case Mode.Sell:
				sellBottomPanel.SetActive (false);
				break;
			}
		} else {
			sortLabel.text = ArmamentSortOption.SortKeyString (SortOption.SortKey) + (SortOption.IsDesc ? "▼" : "▲");
			switch (mode) {
			case Mode.Sell:
				sellBottomPanel.SetActive (true);
				sellBottomSelectLabel.text = multiSelectItems.Count + "/" + multiSelectCount;
				// Gold is summed by looking up each selected id in the user's armaments.
				var gold = multiSelectItems.Select (id => user.Armaments.Find (a => a.Id == id).Gold).Sum ();
				sellBottomGoldLabel.text = string.Empty + gold + "G";
				sellBottomButton.isEnabled = multiSelectItems.Count > 0;
				break;
			}
		}

		var c = SortOption;


		// Walks the single-bit flags 1, 2, 4 … 512 and styles each matching button by whether that
		// bit is set; set bits from 64 up use the green sprite, lower ones the gray on sprite.
		for (int i = 1; i < 1023; i *= 2) {
			var e = (ArmamentFilterKey)i;
			var name = e.ToString ();
			var button = Util.FindByName (filterTopPanel, "Button:" + name);
			if (button != null) {
				var comp = button.GetComponent<UIButton> ();
				var label = Util.FindByName<UILabel> (button, "Label");
				var active = ((int)c.FilterKey & i) != 0;

				if (active) {
					label.alpha = 1;
					if (i >= 64) {
						comp.normalSprite = comp.hoverSprite = "button_round_green";
					} else {
						comp.normalSprite = comp.hoverSprite = "button_round_gray_on";
					}
				} else {
					label.alpha = 0.6f;
					comp.normalSprite = comp.hoverSprite = "button_round_gray";
				}
			}
		}

		// Sort key values 0 to 7 are checked; only the button for the current key is green and
		// shows the direction arrow.
		for (int i = 0; i <= 7; i++) {
			var e = (ArmamentSortKey)i;
			var name = e.ToString ();
			var button = Util.FindByName (filterBottomPanel, "Button:" + name);
			if (button != null) {
				var comp = button.GetComponent<UIButton> ();
				var main = button.GetComponent<UISprite> ();
				var arrow = Util.FindByName (button, "Label(Arrow)");
				var active = (int)c.SortKey == i;

				if (active) {
					main.spriteName = comp.normalSprite = comp.hoverSprite = "button_general_rectangle_green";
					arrow.GetComponent<UILabel> ().text = c.IsDesc ? "▼" : "▲";
					arrow.SetActive (true);
				} else {
					main.spriteName = comp.normalSprite = comp.hoverSprite = "button_general_rectangle";
					arrow.SetActive (false);
				}
			}
		}
	}

	public void LateUpdate ()
	{
		RedrawAllItems ();
	}

	/// <summary>
	/// The button id is matched against items by Id; disabled arms are ignored before any sound or
	/// selection.
	/// </summary>
	public void OnItemClick ()
	{
		int id = UIButton.current.GetId ();
		selectedItem = items.FirstOrDefault (f => f.Id == id);
		if (!ArmIsEnabled (selectedItem)) {
			return;
		}

		if (multiSelect) {
			if (multiSelectItems.Contains (id)) {
				multiSelectItems.Remove (id);
				RedrawExisting ();
				Redraw ();
				SoundManager.PlaySE ("button_on");
			} else {
				// Adding beyond multiSelectCount only plays the cancel sound, so the selection
				// never exceeds the cap.
				if (multiSelectItems.Count >= multiSelectCount) {
					SoundManager.PlaySE ("cancel");
				} else {
					multiSelectItems.Add (id);
					RedrawExisting ();
					Redraw ();
					SoundManager.PlaySE ("button_on");
				}
			}
		} else {
			SoundManager.PlaySE ("button_on");
			switch (mode) {
			case Mode.View:
				// After the info window's observable emits, the list is rebuilt.
				ArmamentInfoManager.Open (selectedItem).Subscribe (_ => {
					CollectItems ();
				});
				break;
			case Mode.Select:
			case Mode.MergeBase:
			case Mode.AppendAbility:
				onItemSelect.OnNext (selectedItem);
				if (mode == Mode.Select) {
					WindowManager.PopFrame ();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Closing plays the slide tweens in reverse and hides the panels only after 0.3 seconds under
	/// a screen lock; opening shows the panels first and then plays them forward, locking the
	/// screen for the same time.
	/// </summary>
	public void OnSortClick ()
	{
		SoundManager.PlaySE ("button_on");

		var obj1 = Util.FindByName (filterTopPanel, "MoveBase");
		var obj2 = Util.FindByName (filterBottomPanel, "MoveBase");
		if (filterDisplayed) {
			obj1.GetComponent<TweenPosition> ().Play (false);
			obj2.GetComponent<TweenPosition> ().Play (false);
			Observable.ReturnUnit ().Delay (TimeSpan.FromSeconds (0.3)).ScreenLock ().Subscribe (_ => {
				filterDisplayed = false;
				Redraw ();
			});
		} else {
			filterDisplayed = true;
			Redraw ();
			obj1.GetComponent<TweenPosition> ().Play (true);
			obj2.GetComponent<TweenPosition> ().Play (true);
			Observable.ReturnUnit ().Delay (TimeSpan.FromSeconds (0.3)).ScreenLock ().Subscribe ();
		}
	}

	public void OnMergeClick ()
	{
		SoundManager.PlaySE ("button_on");
		WindowManager.PopFrame ();
	}

	public void OnSortButtonClick ()
	{
		SoundManager.PlaySE ("button_on");
		var name = UIButton.current.GetStringId ();
		var e = (ArmamentSortKey)Enum.Parse (typeof(ArmamentSortKey), name);
		// Clicking the current key flips direction; a new key always starts descending. Either way
		// the option is saved for this mode.
		if (SortOption.SortKey == e) {
			SortOption.IsDesc = !SortOption.IsDesc;
		} else {
			SortOption.SortKey = e;
			SortOption.IsDesc = true;
		}
		SetSortOption (SortOption, true);
		Redraw ();
	}

	public void OnFilterButtonClick ()
	{
		SoundManager.PlaySE ("button_on");
		var name = UIButton.current.GetStringId ();
		var e = (ArmamentFilterKey)Enum.Parse (typeof(ArmamentFilterKey), name);
		// XOR toggles one filter bit, so a second click on the same button removes it.
		SortOption.FilterKey ^= e;
		SetSortOption (SortOption, true);
		Redraw ();
	}

	public void OnSellClick ()
	{
		SoundManager.PlaySE ("button_on");
		var user = Singleton<UserData>.Instance;

		// The scan stops at the first selected arm that trips a check: rarity 3 or more gives 1,
		// otherwise level 1 or more, any ability at level 2 or more, or two or more abilities
		// gives 2. With no hit it stays 0.
		var reverity = 0;
		foreach (var id in multiSelectItems) {
			var arm = user.Armaments.FirstOrDefault (a => a.Id == id);
			if (arm.Rarity >= 3) {
				reverity = 1;
				break;
			}
			var test = arm.Abilities.Any (ab => ab.Level >= 2);
			if (arm.Level >= 1 || test || arm.Abilities.Count () >= 2) {
				reverity = 2;
				break;
			}
		}
		if (reverity == 1) {
			CommonDialog.Instance.Open2 (StringManager.T ("System:ARM_SELL_NOTICE_RARITY_TITLE"), 
				StringManager.T ("System:ARM_SELL_NOTICE_RARITY"), n => {
					// Button index 0 is the yes choice; only that continues to the final
					// confirmation.
					if (n == 0) {
						SellItemWithConfirm ();
					}
				}, "DEFAULT_YES", "DEFAULT_NO");
		} else if (reverity == 2) {
			CommonDialog.Instance.Open2 (StringManager.T ("System:ARM_SELL_NOTICE_LEVEL_TITLE"), 
				StringManager.T ("System:ARM_SELL_NOTICE_LEVEL"), n => {
					if (n == 0) {
						SellItemWithConfirm ();
					}
				}, "DEFAULT_YES", "DEFAULT_NO");
		} else {
			SellItemWithConfirm ();
		}
	}

	/// <summary>
	/// Shows the count and total gold of the selection and calls SellItems only on yes.
	/// </summary>
	public void SellItemWithConfirm ()
	{
		var user = Singleton<UserData>.Instance;
		var li = multiSelectItems.Count;
		var sum = multiSelectItems.Select (id => user.Armaments.Find (a => a.Id == id).Gold).Sum ();
		CommonDialog.Instance.Open2 (StringManager.T ("System:ARM_SELL_CONFIRM_TITLE"), 
			StringManager.T ("System:ARM_SELL_CONFIRM", li, sum), n => {
				if (n == 0) {
					SellItems ();
				}
			}, "DEFAULT_YES", "DEFAULT_NO");
	}

	public void SellItems ()
	{
		var user = Singleton<UserData>.Instance;

		var data = new JObject {
			{ "ids", new JArray (multiSelectItems) }
		};

		// On response the server's gold value replaces the local total, sold arms are removed
		// locally, change listeners are notified and the selection is cleared before the bottom
		// panel is redrawn.
		WebApiManager.Request ("armament/sell", data).Subscribe (res => {
			var gold = (int)res ["gold"];
			user.Gold = gold;
			foreach (var id in multiSelectItems) {
				user.Armaments.Remove (user.Armaments.FirstOrDefault (a => a.Id == id));
			}
			user.OnChange.OnNext (Unit.Default);
			multiSelectItems.Clear ();
			Redraw ();
			HomeManager.instance.updateStaminaInfo (true);
			SoundManager.PlaySE ("getCoin");
			SoundManager.PlaySEdeley ("getCoin", 0.1f);
			SoundManager.PlaySEdeley ("getCoin", 0.2f);
			CommonDialog.Instance.Open (StringManager.T ("System:ARM_SOLD_TITLE"), 
				StringManager.T ("System:ARM_SOLD"), n => {
					// The list is rebuilt only when the sold dialog closes, so icons of sold arms
					// stay until then.
					CollectItems ();
				}, "DEFAULT_CLOSE");
		});
	}
}
