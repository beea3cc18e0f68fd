/*
 * Drives one dungeon row inside an area. Setup fills the labels, advances and reads a per-dungeon
 * progress value kept in PlayerPrefs, and decides visibility and the blinking "new" highlight. It
 * also rebuilds one mission button for each mission entry. Start wires a hover squash-and-stretch
 * effect, and Click stores a home redirect before entering the dungeon, confirming first when a
 * stack item is required. ShowHighlight plays a one-off focus effect, which WorldmapAreaButton
 * calls on its last visible row.
 */
using DG.Tweening;
using RenriRia.CS;
using Master;
using UnityEngine;

public class WorldmapDungeonButton : MonoBehaviour {

	public WorldmapMenuManager WorldmapMenu;

	public GameObject spriteButtonParent;
	public UISprite spriteButton;
	public UISprite spriteButtonHighlight;
	public UISprite spriteButtonFocus;
	public UILabel labelStamina;
	public UILabel labelName;
	public UILabel labelFloor;
	public UIButton button;
	public GameObject MissionButtonBase;

	public bool IsVisible { get; private set; }
	private Sequence blinkSequence;
	private int dungeonId;
	private bool IsEvent;

	private Tween tween;
	public void Start() {
		// The hover trigger sits on the parent of spriteButtonParent, so the whole row reacts
		// while only the sprite is scaled.
		var trigger = spriteButtonParent.transform.parent.gameObject.AddComponent<UIEventTrigger>();
		EventDelegate.Set(trigger.onHoverOver, () => {
			if (WorldmapMenu.IsOverlayOpen()) return;
			if (tween != null) {
				tween.Kill();
			}
			SoundManager.PlaySE("map_dungeon_hover");
			float progress = 0.0f;
			int bounce = 4;
			float rng = Random.Range(0f, 0.2f);
			tween = DOTween.To(() => progress, (x) => {
				progress = x;
				// The x and y scales move in opposite phase, four cycles over 1.5 s, with an
				// amplitude of 0.2 + rng that fades linearly to zero. At x = 0.0625 the sine is 1,
				// giving sx = 1 + 0.9375·(0.2+rng) and sy = 1 − 0.9375·(0.2+rng). At x = 1 both
				// are back to 1.
				float sx = 1.0f + (0.2f + rng) * Mathf.Sin(x * bounce * Mathf.PI * 2.0f) * (1f - x);
				float sy = 1.0f + (0.2f + rng) * Mathf.Sin(x * bounce * Mathf.PI * 2.0f + Mathf.PI) * (1f - x);
				spriteButtonParent.transform.localScale = new Vector3(sx, sy, 1.0f);
			}, 1f, 1.5f);
		});
	}
	private GameObject[] missionButtons = new GameObject[256];
	public void Setup(AreaData area, DungeonData data, bool isEvent = false) {
		IsEvent = isEvent;
		labelStamina.text = data.Stamina.ToString();
		labelName.text = data.Description.ToString();
		labelFloor.text = data.MaxStage + "F";
		dungeonId = data.Id;

		// "dungeon_info_<id>" records progress: below 1 the row is hidden, 1 or 2 shows the
		// blinking new highlight, and 3 shows the row plainly. Dungeons in earlier areas are
		// forced to 3, and cleared dungeons in the current area are raised to at least 1.
		bool clearedArea = data.area.AreaNo < WorldmapMenu.Worldmap.UserAreaNo;
		bool clearedDungeon = data.area.AreaNo == WorldmapMenu.Worldmap.UserAreaNo && data.DungeonNo <= WorldmapMenu.Worldmap.UserDungeonNo;
		if (clearedArea || clearedDungeon) {
			bool current = WorldmapMenu.Worldmap.UserAreaNo == area.AreaNo && data.DungeonNo <= WorldmapMenu.Worldmap.UserDungeonNo;
			if (!current && WorldmapMenu.Worldmap.UserAreaNo > area.AreaNo && RenriRia.CS.PlayerPrefs.GetInt("dungeon_info_" + data.Id) != 3) {
				RenriRia.CS.PlayerPrefs.SetInt("dungeon_info_" + data.Id, 3);
			}
			if (current && RenriRia.CS.PlayerPrefs.GetInt("dungeon_info_" + data.Id) < 1) {
				RenriRia.CS.PlayerPrefs.SetInt("dungeon_info_" + data.Id, 1);
			}
		}

		spriteButton.spriteName = "puni_" + area.Property.ToLower() + "_ico";
		spriteButtonHighlight.spriteName = "puni_" + area.Property.ToLower() + "_ico_new";
		IsVisible = true;
		spriteButtonHighlight.gameObject.SetActive(false);
		spriteButtonFocus.gameObject.SetActive(false);

		if (RenriRia.CS.PlayerPrefs.GetInt("dungeon_info_" + data.Id, 0) < 1) {
			IsVisible = false;
		} else if (RenriRia.CS.PlayerPrefs.GetInt("dungeon_info_" + data.Id, 0) <= 2) {
			spriteButtonHighlight.gameObject.SetActive(true);
			// Killing the old blink sequence keeps repeated Setup calls from stacking endless
			// loops on the same alpha.
			if (blinkSequence != null) {
				blinkSequence.Kill();
			}
			var sequence = DOTween.Sequence();
			sequence.AppendInterval(0.3f);
			// One loop waits 0.3 s, fades to 0.4 over 0.5 s, waits 0.1 s and returns to 1 over 0.5
			// s. SetLoops(-1) repeats this with no end.
			sequence.Append(DOTween.To(() => spriteButtonHighlight.alpha, x => spriteButtonHighlight.alpha = x, 0.4f, 0.5f).SetEase(Ease.InOutSine));
			sequence.AppendInterval(0.1f);
			sequence.Append(DOTween.To(() => spriteButtonHighlight.alpha, x => spriteButtonHighlight.alpha = x, 1.0f, 0.5f).SetEase(Ease.InOutSine));
			sequence.SetLoops(-1);
			blinkSequence = sequence;
		}

		bool tutorial = RenriRia.CS.PlayerPrefs.GetBool("is_tutorial", true);
		int nextTutorialDungeonNo = (int)RenriRia.CS.Singleton<UserData>.Instance.Pref["tutorial_no"];
		// While "is_tutorial" is set, which is the default, dungeons numbered above the tutorial
		// progress stay hidden, whatever their progress value.
		if (tutorial && data.DungeonNo > nextTutorialDungeonNo) {
			IsVisible = false;
		}

		if (data.mission_jobject == null) return;

		if (data.mission_jobject.Count > 0) {
			for(int i = 0;i < data.mission_jobject.Count;i++) {
				SetChallengeButton(i, UserData.Instance.IsMissionAchieved(data.Id, i));
			}
        }
	}

	void SetChallengeButton(int idx, bool achieve)
	{
        // Any earlier clone in this slot is destroyed, so each Setup leaves exactly one mission
        // button per mission index.
        if ( missionButtons[idx] != null ) {
            Destroy(missionButtons[idx]);
            missionButtons[idx] = null;
        }
        
        missionButtons[idx] = GameObject.Instantiate(MissionButtonBase) as GameObject;
		missionButtons[idx].name = "Mission" + idx;
		missionButtons[idx].transform.parent = MissionButtonBase.transform.parent;
		missionButtons[idx].transform.localScale = Vector3.one;
		missionButtons[idx].SetActive(true);
		missionButtons[idx].GetComponent<WorldmapMissionButton>().Setup(dungeonId, achieve);
	}

	public void ShowHighlight() {
		spriteButtonFocus.alpha = 0f;
		spriteButtonFocus.gameObject.SetActive(true);
		var rotation = spriteButtonFocus.GetComponent<TweenRotation>();
		rotation.enabled = true;
		rotation.ResetToBeginning();
		// The focus effect waits 0.5 s, plays a sound, fades in to 0.6 over 0.5 s, holds for 2.5
		// s, fades out over 0.5 s and then hides itself, about 4 s in all.
		var sequence = DOTween.Sequence();
		sequence.AppendCallback(() => {
			spriteButtonFocus.alpha = 0f;
		});
		sequence.AppendInterval(0.5f);
		sequence.AppendCallback(() => {
			SoundManager.PlaySE("newRoomEffect");
		});
		sequence.Append(DOTween.To(() => spriteButtonFocus.alpha, x => spriteButtonFocus.alpha = x, 0.6f, 0.5f));
		sequence.AppendInterval(2.5f);
		sequence.Append(DOTween.To(() => spriteButtonFocus.alpha, x => spriteButtonFocus.alpha = x, 0f, 0.5f));
		sequence.AppendCallback(() => {
			spriteButtonFocus.gameObject.SetActive(false);
		});
	}

	public void Click() {
		if (WorldmapMenu.IsOverlayOpen()) return;

		int requireStackItemId = 0;
		if (StageDataManager.Instance.dungeonDataDict.ContainsKey(dungeonId)) {
			var dungeonData = StageDataManager.Instance.dungeonDataDict[dungeonId];
			requireStackItemId = dungeonData.area.RequireStackItemId;
		}

		// The redirect value is written and flushed before navigation starts. The sound plays only
		// when no confirmation is needed.
		if (IsEvent) {
			RenriRia.CS.PlayerPrefs.SetInt("home_redirect", (int)HomeRedirectEnum.DungeonEvent);
		} else {
			RenriRia.CS.PlayerPrefs.SetInt("home_redirect", (int)HomeRedirectEnum.DungeonNormal);
		}
		RenriRia.CS.PlayerPrefs.Flush();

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
			SoundManager.PlaySE("equipItem");
			HomeManager.instance.GotoDungeon(dungeonId, true);
		}
	}
}
