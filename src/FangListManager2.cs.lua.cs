/*
 * Shows the user's fangs as a scrollable five-column grid that can be sorted, filtered and picked
 * from. OnFrameStart loads the saved sort option. SetSortOption rebuilds the filtered, sorted list
 * and its layout slots without creating objects. RedrawItems, run every Update, then takes pooled
 * objects only for slots near the visible area. Picks and closing are reported through the
 * OnFangSelect and OnClose observables.
 */
using UnityEngine;
using System.Linq;
using Beltelio;
using UniRx;

/// <summary>
/// One layout slot: its fixed position, the fang it shows, and its pooled object while the slot is
/// near the view, null otherwise.
/// </summary>
public class ScrollListItem
{
	public Vector3 Position;
	public object Obj;
	public GameObject GameObj;
}

/// <summary>
/// 入手狼の管理
/// </summary>
public class FangListManager2 : LuaFrameWindow
{
	public enum Mode
	{
		Helheim,
	}


	[System.NonSerialized] public Mode mode;

	[System.NonSerialized] public MonsterFang[] items = new MonsterFang[]{};

	[System.NonSerialized] public ScrollListItem[] listItems; 
	[System.NonSerialized] public MonsterFang selectedFang;
	[System.NonSerialized] public SortOption SortOption;
	[System.NonSerialized] public bool firstActivate = true;

	[System.NonSerialized] UniRx.Subject<MonsterFang> onFangSelect = new UniRx.Subject<MonsterFang>();
	[System.NonSerialized] UniRx.Subject<UniRx.Unit> onClose = new UniRx.Subject<UniRx.Unit>();
	public System.IObservable<MonsterFang> OnFangSelect
	{
		get {
			return onFangSelect.AsObservable();
		}
	}

	public System.IObservable<UniRx.Unit> OnClose
	{
		get {
			return onClose.AsObservable();
		}
	}

    public PoolBehavior itemBase;
    public UIScrollView scrollView;
    public UIWidget scrollPanel;
	public UILabel sortLabel;
	public UILabel filterAssertLabel;

	public override System.IObservable<UniRx.Unit> OnFrameStart(FrameOption opt)
	{
		opt.Background = "default";
		
		// Only mode=helheim is recognised and any other value leaves mode unchanged. Because
		// Helheim is the only member, the saved option is loaded in every case.
		switch (opt.urlParam.Get("mode"))
		{
			case "helheim":
				mode = Mode.Helheim;
				break;
		}

		switch (mode)
		{
			case Mode.Helheim:
				SetSortOption(RenriRia.CS.Singleton<UserData>.Instance.GetSortOption("SWITCH_FANG"));
				break;
		}
		return base.OnFrameStart(opt);
	}

	public void SetSortOption(SortOption so, bool withSave = false)
	{
		if (withSave)
		{
			RenriRia.CS.Singleton<UserData>.Instance.SetSortOption("SWITCH_FANG", so);
		}
		SortOption = so;
		var player = RogueLib.RogueEngine.Instance.playerManager.playerClass;
		items = RenriRia.CS.Singleton<UserData>.Instance.Fangs.ToArray();
		var originalCount = items.Count();
		// A fang is hidden when Filter returns true; the count difference is shown in
		// filterAssertLabel.
		var filtered = items.Where(f => !SortOption.Filter(f)).ToList();
		var filterdCount = filtered.Count();
		filtered.Sort(SortOption.Compare);
		// Fangs listed in the player's usedFangIds are dropped after the hidden count is taken, so
		// they are not reported as hidden by the filter.
		items = filtered.Where(f => !player.usedFangIds.Any(fid => f.Id == fid)).ToArray(); // 変身中は表示しない
		if (listItems != null)
		{
			// The old layout's pooled objects return to the pool, with their fang cleared, before
			// the new slots replace them.
			foreach (var node in listItems)
			{
				if(node.GameObj != null)
				{
					node.GameObj.GetComponent<FangButtonManager>().fang = null;
					itemBase.Release(node.GameObj);
					node.GameObj = null;
				}
			}
		}
		const int space = 120;
		int index = 0;
		int y = -60;
		// Slots fill rows of five, 120 apart, with x from -240 to 240; index 7 is row 1, column 2,
		// at (0, -180). y keeps the last row's value for the panel height, and the array is
		// ordered by y, lowest row first.
		listItems = items.Select(item =>
		{
			var row = index / 5;
			var col = index % 5;
			y = -60 - row * space;
			index++;
			return new ScrollListItem {
				Obj = item,
				Position = new Vector3((col-2) * space, y),
			};
		}).OrderBy(item => item.Position.y).ToArray();
		sortLabel.text = SortOption.SortKeyString(SortOption.SortKey) + (SortOption.IsDesc ? "▼" : "▲");
		var hiddenText = filterdCount< originalCount ? StringManager.T("System:FANG_BOX_FANG_HIDDEN_BY_FILTER", originalCount -filterdCount) : null;
		if (!string.IsNullOrEmpty(hiddenText))
		{
			filterAssertLabel.text = hiddenText;
			filterAssertLabel.gameObject.SetActive(true);
		}
		else
		{
			filterAssertLabel.gameObject.SetActive(false);
		}
		// The panel is at least 704 high. With 30 fangs the last row is 5, so y = -660 and the
		// height is 780.
		var panelHeight = System.Math.Max(- y + 120, 640 + 40 + 24);
		scrollPanel.transform.localPosition = new Vector3(0, 0);
		scrollPanel.height = panelHeight;
		var collider = scrollPanel.GetComponent<UnityEngine.Collider>() as BoxCollider;
		collider.size = new Vector3(640, panelHeight);
		// The centre moves down by half the height, so the collider spans from the panel's top
		// edge downward.
		collider.center = new Vector3(0, -panelHeight / 2);
		scrollView.RestrictWithinBounds(this);
		// On the first build the scroll reset waits one frame; later builds nudge the scroll by a
		// tiny amount instead.
		if (firstActivate)
		{
			firstActivate = false;
			UniRx.Observable.Return(UniRx.Unit.Default).DelayFrame(1).Subscribe(_ => {
				scrollView.ResetPosition();
			});
		}
		else
		{
			scrollView.Scroll(0.0001f);
		}
	}

	public void RedrawItems()
	{
		var panel = scrollView.GetComponent<UIPanel>();
		// Slots within 500 units of the clip offset's y get objects, and the rest release theirs
		// back to the pool.
		var top = panel.clipOffset.y - 500;
		var bottom = panel.clipOffset.y + 500;
		foreach(var node in listItems)
		{
			if (node.Position.y < top || node.Position.y >= bottom)
			{
				if(node.GameObj != null)
				{
					// Release
					itemBase.Release(node.GameObj);
					node.GameObj = null;
				}
			} else {
				if(node.GameObj == null)
				{
					// CreateItem
					var item = node.Obj as MonsterFang;
					node.GameObj = itemBase.Create();
					node.GameObj.transform.SetParent(scrollPanel.transform, false);
					node.GameObj.transform.localPosition = node.Position;
					node.GameObj.name = "Fang:" + item.Id;
					node.GameObj.SetActive(true);
					var button = node.GameObj.GetComponent<FangButtonManager>();
					button.fang = item;
				}
			}
		}
	}

	public void Update()
	{
		RedrawItems();
	}

	public void OnFangClick()
	{
        SoundManager.PlaySE("button_on");
		var id = Util.GetId(UIButton.current);
		// If no fang matches the id, selectedFang is null and null is sent to subscribers.
		selectedFang = items.FirstOrDefault(f => f.Id == id);
		onFangSelect.OnNext(selectedFang);
	}

	public void OnSortClick()
	{
        SoundManager.PlaySE("button_on");
		var defaultoption = WindowManager.GetDefaultOption();
		defaultoption.Param = this.SortOption;
		// The sort dialog receives the current option; its result is cloned, applied and saved
		// under SWITCH_FANG.
		WindowManager.ShowModalFrame("Panel(DialogSort)?title=" + StringManager.T("System:FANG_BOX_CHANGE"), defaultoption).Subscribe(panel =>
		{
			var currentPanel = panel as MonsterSortButtonManager;
			SetSortOption(currentPanel.Option.Clone(), true);
		});
	}
}
