/*
 * Builds one collapsible world-map area row, for either a story area or an event area. It fills in
 * the name, element icon, event bonus and time, and lazily clones one dungeon row per allowed
 * dungeon index. SetupStory or SetupEvent must run first, because they set Area and count the
 * visible dungeons. Open, Close and Refresh then change Height and call ReplaceDungeon, which
 * tweens each visible dungeon row into a vertical stack below the area or back to y=0. The
 * dungeonButtons array, visibleDungeons and IsOpen are shared state across all of these calls.
 */
using System.Collections.Generic;
using DG.Tweening;
using RenriRia.CS;
using Master;
using UnityEngine;

public class WorldmapAreaButton : MonoBehaviour {
	public UILabel labelName;
	public UILabel labelBonus;
	public UISprite iconElement;
	public UISprite iconPlay;
	public UISprite frame;
	public UITexture panelEventBackground;
	public GameObject panelTime;
	public UILabel labelTime;

	public WorldmapMenuManager WorldmapMenu;
	public GameObject DungeonButtonBase;

	public int Id { get; private set; }
	public bool IsOpen { get; private set; }
	public AreaData Area { get; private set; }

	public int Height { get; private set; }

	public bool IsUnlocked { get; private set; }

	private void Setup(int id, string name, string prop) {
		Id = id;
		if (labelName != null) {
			labelName.text = name;
		}
		// Light, dark and missing properties all use the "element_none" icon.
		if (string.IsNullOrEmpty(prop) || prop == "light" || prop == "dark") {
			prop = "none";
		}
		iconElement.spriteName = "element_" + prop.ToLower();
		Height = 150;
		IsUnlocked = true;

		// Only areas with an enabled event dungeon show the bonus and remaining time here;
		// otherwise panelTime and labelBonus are left as they were.
		var evt = RenriRia.CS.Singleton<UserData>.Instance.FindEnabledEventDungeon(id);
		if (evt != null) {
			var bonus = DfangUtil.BonusMessage(evt);
			var remTime = DfangUtil.RestTimeShort(evt.DisabledAt);
			labelBonus.text = bonus;
			panelTime.SetActive(true);
			labelTime.text = remTime;
		}
	}

	public void SetupStory(AreaData area) {
		panelTime.SetActive(false);
		panelEventBackground.gameObject.SetActive(false);
		Setup(area.Id, area.Name, area.Property);
		Area = area;

		UpdateStoryDungeonButtons();

		// The story key is "SO:A" plus the id padded to six digits, so id 1100 gives "SO:A001100".
		// The play icon and the normal frame appear only when such a story exists.
		bool hasStep = StoryManager.instance.Exists("SO:A" + string.Format("{0:D6}", Id));
		iconPlay.gameObject.SetActive(hasStep);
		frame.spriteName = hasStep ? "dungeon_btn_frame" : "dungeon_underlayer_btn_temp_none";
	}

	public void SetupEvent(UserData.EventArea evt, AreaData area) {
		Setup(area.Id, area.Name, area.Property);
		Area = area;
		UpdateEventDungeonButtons();

		bool hasStep = StoryManager.instance.Exists("SO:A" + string.Format("{0:D6}", Id));
		iconPlay.gameObject.SetActive(hasStep);
		frame.spriteName = hasStep ? "dungeon_btn_frame" : "dungeon_underlayer_btn_temp_none";

		// A remaining-time string that is blank after trimming hides the time panel.
		var remTime = DfangUtil.RestTimeShort(evt.DisabledAt);
		if (!string.IsNullOrEmpty(remTime.Trim())) {
			panelTime.SetActive(true);
			labelTime.text = remTime;
		} else {
			panelTime.SetActive(false);
		}
		panelEventBackground.gameObject.SetActive(false);
		// The background image loads through a coroutine on HomeManager. The callback checks
		// panelEventBackground for null and shows it only once loading has finished.
		if (!string.IsNullOrEmpty(area.ButtonUrl)) {
			HomeManager.Instance.StartCoroutine(DfangUtil.LoadHttpImage(area.ButtonUrl, panelEventBackground, false, () => {
				if (panelEventBackground != null) {
					panelEventBackground.gameObject.SetActive(true);
				}
			}));
		}

		var e = WorldmapMenu.GetEventArea(area.Id);
		// A locked event area is greyed out, marked IsUnlocked = false and gets no colour reset.
		// UpdateEventDungeonButtons has already returned without building any dungeon rows for it.
		if (e != null && e.Locked) {
			panelEventBackground.color = Color.gray;
			panelTime.gameObject.SetActive(false);
			labelBonus.gameObject.SetActive(false);
			iconElement.color = Color.gray;
			frame.color = Color.gray;
			labelName.color = Color.gray;
			IsUnlocked = false;
			return;
		} else {
			labelBonus.gameObject.SetActive(true);
			panelEventBackground.color = Color.white;
			iconElement.color = Color.white;
			frame.color = Color.white;
			labelName.color = Color.white;
		}
	}

	/// <summary>
	/// Holds the row clones, indexed by position in Area.dungeons, with room for 256 slots. A slot
	/// stays null until its index first passes the filters below.
	/// </summary>
	private GameObject[] dungeonButtons = new GameObject[256];
	/// <summary>
	/// Number of visible dungeon rows. Open and Refresh use it to compute Height.
	/// </summary>
	private int visibleDungeons;

	private void UpdateStoryDungeonButtons() {
		int count = 0;
		var area = Area;
		for (int i = 0; i < area.dungeons.Count; i++) {
			// Index i is skipped when it reaches the number of areas in StageDataManager or is
			// greater than MaxAreaNo. For example, MaxAreaNo "3" keeps indices 0 to 3.
			if (StageDataManager.Instance.areas.Count <= i)  continue;
			if( int.Parse( RenriRia.CS.Singleton<UserData>.Instance.Settings.MaxAreaNo) < i ) continue;

			if (dungeonButtons[i] == null) {
				dungeonButtons[i] = GameObject.Instantiate(DungeonButtonBase) as GameObject;
				dungeonButtons[i].SetActive(true);
				dungeonButtons[i].transform.parent = DungeonButtonBase.transform.parent;
				dungeonButtons[i].transform.localPosition = new Vector3(0, 0, 0);
				dungeonButtons[i].transform.localScale = Vector3.one;
				dungeonButtons[i].name = "Dungeon" + string.Format("{0:D3}", i + 1);
			}

			if (dungeonButtons[i] != null) {
				var dungeon = dungeonButtons[i].GetComponent<WorldmapDungeonButton>();
				dungeon.Setup(area, area.dungeons[i]);
				// Each row is set up and then hidden. It becomes visible again only through
				// ReplaceDungeon's OnStart when the area is open.
				dungeonButtons[i].SetActive(false);
				if (dungeon.IsVisible) {
					count++;
				}
			}
		}
		visibleDungeons = count;
	}

	private void UpdateEventDungeonButtons() {
		int count = 0;
		var area = Area;

		var e = WorldmapMenu.GetEventArea(area.Id);
		// A locked event area returns before counting, so visibleDungeons keeps its earlier value.
		if (e != null && e.Locked) return;

		for (int i = 0; i < area.dungeons.Count; i++) {
			if (StageDataManager.Instance.areas.Count <= i)  continue;
			if( int.Parse( RenriRia.CS.Singleton<UserData>.Instance.Settings.MaxAreaNo) < i ) continue;
			if (dungeonButtons[i] == null) {
				dungeonButtons[i] = GameObject.Instantiate(DungeonButtonBase) as GameObject;
				dungeonButtons[i].SetActive(true);
				dungeonButtons[i].transform.parent = DungeonButtonBase.transform.parent;
				dungeonButtons[i].transform.localPosition = new Vector3(0, 0, 0);
				dungeonButtons[i].transform.localScale = Vector3.one;
				dungeonButtons[i].name = "Dungeon" + string.Format("{0:D3}", i + 1);
			}

			if (dungeonButtons[i] != null) {
				var dungeon = dungeonButtons[i].GetComponent<WorldmapDungeonButton>();
				// Passing true marks these rows as event dungeons, which changes the home redirect
				// value their Click writes.
				dungeon.Setup(area, area.dungeons[i], true);
				dungeonButtons[i].SetActive(false);
				if (dungeon.IsVisible) {
					count++;
				}
			}
		}
		visibleDungeons = count;
	}

	public void PlayStory() {
		if (Area == null) return;
		Debug.Log("StoryManager : " + "SO:A" + string.Format("{0:D6}", Area.Id));
		StoryManager.instance.MakeStory("SO:A" + string.Format("{0:D6}", Area.Id));
	}

	/// <summary>
	/// The area's own Id is used as the dungeonDataDict key. If that entry requires a stack item, a
	/// yes/no dialog appears, and only answer 0 enters the dungeon.
	/// </summary>
	public void PlayDungeon() {
		var dungeonId = Id;

		if (WorldmapMenu.IsOverlayOpen()) return;

		int requireStackItemId = 0;
		if (StageDataManager.Instance.dungeonDataDict.ContainsKey(dungeonId)) {
			var dungeonData = StageDataManager.Instance.dungeonDataDict[dungeonId];
			requireStackItemId = dungeonData.area.RequireStackItemId;
		}

		if (requireStackItemId != 0) {
			var stackItem = StackItemTemplate.Dict[requireStackItemId];

			CommonDialog.Instance.Open2(StringManager.T("System:REQUIRE_STACK_ITEM_TITLE"),
				StringManager.Format("System:REQUIRE_STACK_ITEM", stackItem.Name),
				(int n) => {
					if (n == 0) {
						HomeManager.instance.GotoDungeon(dungeonId, true);
					}
				}, "DEFAULT_YES", "DEFAULT_NO");
		} else {
			HomeManager.instance.GotoDungeon(dungeonId, true);
		}
	}

	private Tween tween;
	/// <summary>
	/// A skip duration of 0.0001 s makes the move effectively instant while still running as a
	/// tween. Any earlier reposition tween is killed so two moves never compete.
	/// </summary>
	public void MoveTo(int yDest, bool skip) {
		if (transform.localPosition.y == yDest) {
			return;
		}
		if (tweenReposition != null) {
			tweenReposition.Kill();
		}
		tweenReposition = transform.DOLocalMoveY(yDest, skip ? 0.0001f : 0.4f);
	}

	private Tween tweenPlay, tweenStart, tweenReposition;

	public void Open(bool skip = false) {
		if (IsOpen) return;
		if (!skip) {
			SoundManager.PlaySE("map_area_open");
		}
		IsOpen = true;
		// Each visible dungeon adds 115 to the base 150, so 3 visible rows give a Height of 495.
		Height = 150 + visibleDungeons * 115;
		ReplaceDungeon(skip);
	}

	public void Close(bool skip = false) {
		if (!IsOpen) return;
		if (!skip) {
			SoundManager.PlaySE("map_area_open");
		}
		IsOpen = false;
		Height = 150;
		ReplaceDungeon(skip);
	}

	/// <summary>
	/// Re-runs Setup on rows that already exist, without creating new ones, then recomputes Height
	/// and restacks the rows. It does nothing while the area is closed.
	/// </summary>
	public void Refresh(bool skip = false) {
		if (!IsOpen) return;
		var area = Area;
		int count = 0;
		for (int i = 0; i < area.dungeons.Count; i++) {
			if (StageDataManager.Instance.areas.Count <= i)  continue;
			if( int.Parse( RenriRia.CS.Singleton<UserData>.Instance.Settings.MaxAreaNo) < i ) continue;
			
			if (dungeonButtons[i] == null) continue;

			var dungeon = dungeonButtons[i].GetComponent<WorldmapDungeonButton>();
			dungeon.Setup(area, area.dungeons[i]);
			if (dungeon.IsVisible) {
				count++;
			}
		}
		visibleDungeons = count;
		Height = 150 + visibleDungeons * 115;
		ReplaceDungeon(skip);
	}

	/// <summary>
	/// Picks the last visible row in list order, so the most recently revealed dungeon gets the
	/// focus effect.
	/// </summary>
	public void HighlightLastDungeon() {
		WorldmapDungeonButton lastDungeon = null;
		var area = Area;
		for (int i = 0; i < area.dungeons.Count; i++) {
			if (dungeonButtons[i] == null) continue;

			var button = dungeonButtons[i].GetComponent<WorldmapDungeonButton>();
			if (!button.IsVisible) { continue; }
			lastDungeon = button;
		}
		if (lastDungeon != null) {
			lastDungeon.ShowHighlight();
		}
	}

	private List<Tween> DungeonTweens = new List<Tween>();
	private void ReplaceDungeon(bool skip) {
		// Killing the previous tweens first means that a row caught mid-close still ends hidden
		// through its OnKill.
		foreach (var tween in DungeonTweens) {
			tween.Kill();
		}
		DungeonTweens.Clear();
		var area = Area;
		int n = 1;
		for (int i = 0; i < area.dungeons.Count; i++) {
			if (dungeonButtons[i] == null) continue;
				if( !dungeonButtons[i].GetComponent<WorldmapDungeonButton>().IsVisible ) continue;

			var dungeon = dungeonButtons[i];

			// The n-th visible row goes to y = n * -120, so the rows sit at -120, -240 and so on;
			// closing moves them all to 0. The state is copied into open so each tween's callbacks
			// keep the state from when the tween was made.
			int nextY = IsOpen ? n * -120 : 0;
			bool open = IsOpen;
			var twEase = dungeon.transform.DOLocalMoveY(nextY, skip ? 0.0001f : 0.4f)
										  .OnStart(() => { if(open){ dungeon.SetActive( true ); }} )
										  .OnComplete(() => { if(!open){ dungeon.SetActive( false ); } })
										  .OnKill(() => { if(!open){ dungeon.SetActive( false ); } });
			DungeonTweens.Add(twEase);
			n++;
		}
	}

	public void ClickAreaButton() {
		WorldmapMenu.SelectArea(this.Id, false, false);
	}
}
