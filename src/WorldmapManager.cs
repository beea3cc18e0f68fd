/*
 * Runs the world map screen. On enable, UpdateBannerStory builds a hidden map object for each
 * reached worldmap and groups unlocked areas into stories keyed by worldmap Id; InitializeMap then
 * picks the Story, Event or Tutorial mode and shows the matching menu and map. Menu changes are
 * DOTween sequences that lock the home panel, slide the menu out, update buttons and map, slide it
 * back and unlock. UnlockNewUserData compares the user's area and dungeon with values saved per
 * Steam ID. When something is newer, it saves it and plays a new-area or new-dungeon presentation
 * once the opening animation has finished.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Master;
using RenriRia.CS;
using UnityEngine;

public class WorldmapManager : MonoBehaviour
{
    [Header("GameObject Links")]
    public GameObject MapBase;

    [Header("Menu")]
    public UILabel ModeLabel;
    public WorldmapMenuManager MenuManager;
    public GameObject MenuContainer;

    /// <summary>
    /// Local positions for the menu container: on screen, and pushed off to the right.
    /// </summary>
    private Vector2 MenuNormalPosition = new Vector2(695f, -100f);
    private Vector2 MenuHiddenPosition = new Vector2(1300f, -100f);

    public WorldmapMode Mode { get; private set; }

    public WorldmapMap CurrentMap { get; private set; }

    /// <summary>
    /// Indexed directly by worldmap Id, so Ids must be below 256; a null entry means that map has
    /// not been built yet.
    /// </summary>
    private WorldmapMap[] worldmaps = new WorldmapMap[256];

    /// <summary>
    /// Lets UnlockNewUserData wait out the remaining part of the 0.5-second open.
    /// </summary>
    private float lastOpenTime;
    /// <summary>
    /// Maps a worldmap Id to its unlocked areas in descending area index, because UpdateBannerStory
    /// walks down from the cleared area.
    /// </summary>
    private Dictionary<int, List<AreaData>> stories;

    /// <summary>
    /// Selects the starting mode in InitializeMap: 1 is story at the newest map, 2 is event, 3 is
    /// tutorial, and any other value is story at index 0.
    /// </summary>
    public int mapParam = 1;

    public void OnEnable()
    {
        // ハックだけど
        if (MonoSingleton<HomeManager>.Instance == null) // 起動直後に開いてしまうとだめ
        {
            // Nothing is built or selected in this case, and lastOpenTime keeps its previous
            // value.
            return;
        }

        UpdateBannerStory();
        InitializeMap();
        lastOpenTime = Time.realtimeSinceStartup;
    }

    public void OnDisable()
    {
        // With Mode at None, the first ChangeMenu after reopening does not slide the menu out
        // first.
        Mode = WorldmapMode.None;
    }

    private void InitializeMap()
    {
        MenuManager.ResetSelection();

        // Tutorial progress below 3 forces the tutorial menu, runs the unlock check at once, and
        // skips mapParam and the mode label update.
        if ((int)Singleton<UserData>.Instance.Pref["tutorial_no"] < 3)
        {
            ChangeMenu(0, true, true, true);
            Mode = WorldmapMode.Tutorial;

            UnlockNewUserData();

            return;
        }

        switch (mapParam)
        {
        case 1:
            // ChangeMenu looks up stories by index + 1, so index Count - 1 addresses the worldmap
            // whose Id equals the story count.
            ChangeMenu(stories.Count - 1, true, true);
            Mode = WorldmapMode.Story;
            break;

        case 2:
            ChangeMenu(0, false, true);
            Mode = WorldmapMode.Event;
            break;

        case 3:
            ChangeMenu(0, true, true, true);
            Mode = WorldmapMode.Tutorial;
            break;

        default:
            ChangeMenu(0, true, true);
            Mode = WorldmapMode.Story;
            break;
        }

        UpdateModeButton();
    }

    /// <summary>
    /// Uses the last unlocked area saved for this Steam user, falling back to UserData.AreaNo when
    /// nothing is saved; UserDungeonNo works the same way for dungeons.
    /// </summary>
    public int UserAreaNo => RenriRia.CS.PlayerPrefs.GetInt("last_unlocked_area" + Steamworks.SteamUser.GetSteamID(), Singleton<UserData>.Instance.AreaNo);

    public int UserDungeonNo => RenriRia.CS.PlayerPrefs.GetInt("last_unlocked_dungeon" + Steamworks.SteamUser.GetSteamID(), Singleton<UserData>.Instance.DungeonNo);

    public void UpdateBannerStory()
    {
        var cleared = UserAreaNo;

        var masters = StageDataManager.Instance.worldmapList;
        // Keeps a worldmap master when it is the tutorial or when an area at or below the cleared
        // index belongs to it; for example, with cleared 5 and only 3 areas, the check starts at
        // index 2.
        masters = masters.Where(x => {
            if (x.Id == 1)  // チュートリアル
            {
                return true;
            }

            // Starts from cleared, clamped to the last index of areas, and walks down to the
            // first area.
            for (var i = Math.Min(cleared, StageDataManager.Instance.areas.Count - 1); i >= 0; --i)
            {
                if (StageDataManager.Instance.areas[i].WorldmapId == x.Id)
                {
                    return true;
                }
            }
            return false;
        }).ToList();

        foreach (var master in masters)
        {
            var m = master;
            // Maps that are already built are kept, so repeated calls only add new ones.
            if (worldmaps[m.Id] != null)
            {
                continue;
            }

            // Clones the MapBase template under the same parent, named with a three-digit Id such
            // as "Worldmap007", and hides it until ChangeMap activates it.
            var obj = (GameObject)Instantiate(MapBase);
            obj.transform.parent = MapBase.transform.parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.name = "Worldmap" + string.Format("{0:D3}", m.Id);
            obj.SetActive(false);
            obj.GetComponent<WorldmapMap>().Setup(master.Prefab);

            worldmaps[m.Id] = obj.GetComponent<WorldmapMap>();
        }

        // Stories are rebuilt on each call, skipping indexes past the area list, past
        // Settings.MaxAreaNo, or with no worldmap; each list's first entry is that map's highest
        // unlocked area.
        stories = new Dictionary<int, List<AreaData>>();
        for (var i = cleared; i >= 0; --i)
        {
            if (StageDataManager.Instance.areas.Count <= i)
            {
                continue;
            }

            if (int.Parse(Singleton<UserData>.Instance.Settings.MaxAreaNo) < i)
            {
                continue;
            }

            var area = StageDataManager.Instance.areas[i];
            if (area.WorldmapId <= 0)
            {
                continue;
            }

            if (!stories.ContainsKey(area.WorldmapId))
            {
                stories[area.WorldmapId] = new List<AreaData>();
            }

            stories[area.WorldmapId].Add(area);
        }
    }

    // ---------- menu ---------------

    private void ChangeMenu(int index, bool story, bool skip, bool isTuto = false)
    {
        // With skip set, there is no sound and every slide takes 0 seconds.
        if (!skip)
        {
            SoundManager.PlaySE("map_mode");
        }

        // The order is lock, optional slide-out, a callback that updates buttons and map,
        // slide-in, unlock; both lock and unlock pass this component to the panel manager.
        var seq = DOTween.Sequence();
        seq.AppendCallback(() => MonoSingleton<HomeManager>.Instance.panelManager.LockScreen(this));

        var earlyChanged = false;
        // The slide-out happens only when a mode was already active.
        if (Mode != WorldmapMode.None)
        {
            seq.Append(MenuContainer.transform.DOLocalMove(MenuHiddenPosition, skip ? 0f : 0.5f));
            // In event mode or for the tutorial the map changes at once instead of in the
            // callback, and earlyChanged stops a second change.
            if (Mode == WorldmapMode.Event || isTuto)
            {
                ChangeMap(stories[index + 1][0].WorldmapId, (story || skip));
                earlyChanged = true;
            }
        }
        if (story)
        {
            MenuManager.EventDescription.Hide(skip);
        }

        seq.AppendCallback(() =>
        {
            MenuManager.UpdateButtons(index, story, isTuto);
            // Outside story mode, the captured index is reset to 0, so the worldmap with key 1 is
            // shown.
            if (!story)
            {
                index = 0;
            }
            // The map changes only when stories has the key index + 1.
            if (!earlyChanged && index < stories.Count && stories.ContainsKey(index + 1))
            {
                ChangeMap(stories[index + 1][0].WorldmapId, (story || skip));
            }
            // Selects the menu's priority area, if it has one.
            if (MenuManager.PriorityArea != null)
            {
                MenuManager.SelectArea(MenuManager.PriorityArea.Id, skip, true);
            }
        });
        seq.Append(MenuContainer.transform.DOLocalMove(MenuNormalPosition, skip ? 0f : 0.5f));
        seq.AppendCallback(() => MonoSingleton<HomeManager>.Instance.panelManager.UnlockScreen(this));
    }

    /// <summary>
    /// A new area hides the menu, reveals the area on the newest map through DisplayNewArea, plays
    /// a sound after 1 second, unlocks after 2.5 more, then starts ShowNewStory, which brings the
    /// menu back. A new dungeon only refreshes the menu buttons and plays the new-dungeon effect,
    /// with the menu staying in place.
    /// </summary>
    private void ChangeMenuContent(bool newArea, bool skip)
    {
        if (!skip)
        {
            SoundManager.PlaySE("map_mode");
        }

        // This is the newest story index, read with the same index + 1 lookup as ChangeMenu.
        var index = stories.Count - 1;
        var seq = DOTween.Sequence();

        if (newArea)
        {
            seq.AppendCallback(() => MonoSingleton<HomeManager>.Instance.panelManager.LockScreen(this));
            seq.Append(MenuContainer.transform.DOLocalMove(MenuHiddenPosition, skip ? 0f : 0.5f));
            seq.AppendCallback(() => {
                MenuManager.UpdateButtons(index, true);
                ChangeMap(stories[index + 1][0].WorldmapId, true, true);
                MenuManager.SelectArea(MenuManager.PriorityArea.Id, skip, true);
            });
            seq.AppendInterval(1f);
            seq.AppendCallback(() => SoundManager.PlaySE("appearDungeon"));
            seq.AppendInterval(2.5f);
            seq.AppendCallback(() => MonoSingleton<HomeManager>.Instance.panelManager.UnlockScreen(this));
            seq.AppendCallback(() => StartCoroutine(ShowNewStory(skip)));
        }
        else
        {
            seq.AppendCallback(() => MonoSingleton<HomeManager>.Instance.panelManager.LockScreen(this));
            seq.AppendInterval(0.6f);
            seq.AppendCallback(() => {
                MenuManager.UpdateNewButtons(index);
                MenuManager.PlayNewDungeon(true);
            });
            seq.AppendInterval(1f);
            seq.AppendCallback(() => MonoSingleton<HomeManager>.Instance.panelManager.UnlockScreen(this));
        }
    }

    private System.Collections.IEnumerator ShowNewStory(bool skip = false)
    {
        MenuManager.PlayNewAreaStory();
        yield return new WaitForSeconds(0.5f);

        // Waits frame by frame while the fairy dialog is active, so the after-story step does not
        // overlap it.
        while (MonoSingletonByName<FairyDialogManager>.instance.gameObject.activeInHierarchy)
        {
            yield return null;
        }

        MenuManager.PlayNewAreaAfterStory();
        MenuContainer.transform.DOLocalMove(MenuNormalPosition, skip ? 0f : 0.5f);
    }

    // ---------- map ---------------

    private void ChangeMap(int worldmapId, bool story, bool change = false)
    {
        // For an Id with no built map, nothing happens and the current map stays shown.
        if (worldmaps[worldmapId] == null)
        {
            return;
        }

        if (CurrentMap != null)
        {
            CurrentMap.gameObject.SetActive(false);
        }

        worldmaps[worldmapId].gameObject.SetActive(true);
        CurrentMap = worldmaps[worldmapId];

        // Event mode (story false) shows the map with an empty area list.
        var areas = story ? stories[worldmapId] : new List<AreaData>();
        if (change)
        {
            CurrentMap.DisplayNewArea(worldmapId, areas, false);
        }
        else
        {
            CurrentMap.Display(worldmapId, areas, story);
        }
    }

    // ---------- interface --------

    public void ClickMode()
    {
        // Moving to event mode with no events plays the cancel sound and keeps the current mode.
        if (Mode == WorldmapMode.Story)
        {
            if (MenuManager.GetEventList().Count() == 0)
            {
                SoundManager.PlaySE("cancel");
                return;
            }

            Mode = WorldmapMode.Event;
            ChangeMenu(0, false, false);
        }
        else
        {
            Mode = WorldmapMode.Story;
            ChangeMenu(0, true, false);
        }

        UpdateModeButton();
    }

    private void UpdateModeButton()
    {
        // The label names the mode the button switches to, not the current one.
        ModeLabel.text = Mode == WorldmapMode.Story ? "Event" : "Story";
    }

    public void UnlockNewUserData()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // In event mode the event buttons are refreshed, keeping the selection if it is still
        // listed and otherwise choosing the priority area; when no events are left, the screen
        // drops back to story mode.
        if (Mode == WorldmapMode.Event)
        {
            var eventIds = MenuManager.GetEventList();
            if (eventIds.Count() == 0)
            {
                Mode = WorldmapMode.Story;
                ChangeMenu(0, true, false);
                UpdateModeButton();
                return;
            }

            var selected = MenuManager.Selected;
            MenuManager.ResetSelection();
            MenuManager.UpdateButtons(0, false, false);
            if (!eventIds.Contains(selected))
            {
                selected = MenuManager.PriorityArea.Id;
            }
            MenuManager.SelectArea(selected, true, false);
        }
        else
        {
            var steamId = Steamworks.SteamUser.GetSteamID().ToString();
            var newArea = false;

            var lastArea = RenriRia.CS.PlayerPrefs.GetInt("last_unlocked_area" + steamId, 0);
            var lastDungeon = RenriRia.CS.PlayerPrefs.GetInt("last_unlocked_dungeon" + steamId, 0);
            // A higher area counts as a new area; a higher dungeon counts only within the same
            // area; for example, saved 3/2 with current 3/4 is a new dungeon, and current 4/1 is a
            // new area.
            if (Singleton<UserData>.Instance.AreaNo > lastArea)
            {
                newArea = true;
            }

            if (newArea || (Singleton<UserData>.Instance.AreaNo == lastArea && Singleton<UserData>.Instance.DungeonNo > lastDungeon))
            {
                // ログを最新にしておく
                RenriRia.CS.PlayerPrefs.SetInt("last_unlocked_area" + steamId, Singleton<UserData>.Instance.AreaNo);
                RenriRia.CS.PlayerPrefs.SetInt("last_unlocked_dungeon" + steamId, Singleton<UserData>.Instance.DungeonNo);
                RenriRia.CS.PlayerPrefs.Flush();
            }
            else
            {
                return;
            }

            // 開閉中だった時用（0.5秒かかる）
            var wait = Mathf.Max(0f, 0.5f - (Time.realtimeSinceStartup - lastOpenTime));
            var seq = DOTween.Sequence();
            seq.AppendInterval(wait);
            seq.AppendCallback(() => {
                // Stories are rebuilt first so the new area is present when ChangeMenuContent
                // reads the newest index.
                UpdateBannerStory();
                ChangeMenuContent(newArea, false);
            });
        }
    }
}
