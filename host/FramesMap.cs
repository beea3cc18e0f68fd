using System.Linq;
using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The home scene's parts of the world map, story, fairy and missions jobs that the scene file
    /// holds (not in the repository): the story player and its list, the fairy's help spot and
    /// tips, the home's map buttons, the map menu with its scroll view, area row and dungeon row
    /// templates, the map's marker template and the map prefab's spots; the missions row button.
    /// </summary>
    public static class FramesMap
    {
        public static void Home(HomeManager home)
        {
            // The fairy's dialog, which the screens find by its name while the scene starts, is then
            // hidden until a story or the fairy plays it; the story player speaks through it.
            home.fairyDialog.gameObject.name = "FairyDialogManager";
            _ = FairyDialogManager.instance;
            home.fairyDialog.gameObject.SetActive(false);
            var story = Child<StoryManager>(home.gameObject, "StoryManager");
            Object.DestroyImmediate(story.fairyDialog.gameObject);
            story.fairyDialog = home.fairyDialog;

            // A tap on the dialog sends its next line.
            EventDelegate.Set(home.fairyDialog.gameObject.AddComponent<UIButton>().onClick, new EventDelegate(home.fairyDialog, "NextMessage"));
            // The list of stories read, opened from home; its buttons are named by story number.
            Object.DestroyImmediate(story.objectStroyList);
            story.objectStroyList = Inactive(story.gameObject, "StoryList");
            Button(story.objectStroyList, "Story01", story, "PlayStoryByButton");
            Button(home.gameObject, "Button(StoryList)", story, "OpenStoryList");

            // On the home panel the fairy waits at her help spot: a tap on her says her next line or,
            // with none left, opens a tip; a tap on the tip closes it.
            home.panelManager.Panels.First(p => p.Name == "Home").Fairy = FairyPosition.Help;
            EventDelegate.Set(home.fairyManager.Fairy.AddComponent<UIButton>().onClick, new EventDelegate(home.fairyManager, "NextText"));
            var tips = home.fairyManager.FadeTips;
            tips.gameObject.SetActive(false);
            EventDelegate.Set(tips.gameObject.AddComponent<UIButton>().onClick, new EventDelegate(home.fairyManager, "CloseTips"));

            // The home's buttons to the story map and the event map (their skip parameter left false).
            EventDelegate.Set(Child<UIButton>(home.gameObject, "Button(AreaSelect)").onClick, () => home.OpenAreaSelect(false));
            EventDelegate.Set(Child<UIButton>(home.gameObject, "Button(EventSelect)").onClick, () => home.OpenEventSelect(false));

            var map = home.panelDungeonSelect.GetComponent<WorldmapManager>();
            Button(map.gameObject, "Button(Mode)", map, "ClickMode");

            // The map the panel copies for each worldmap, with its marker template.
            Object.DestroyImmediate(map.MapBase);
            var mapBase = Inactive(map.gameObject, "MapBase");
            var worldmap = mapBase.AddComponent<WorldmapMap>();
            Object.DestroyImmediate(worldmap.WorldmapPointBase);
            worldmap.WorldmapPointBase = Inactive(mapBase, "WorldmapPOI");
            worldmap.WorldmapPointBase.AddComponent<WorldmapMapPOI>();
            map.MapBase = mapBase;

            // The menu lists the areas in a scroll view whose container the menu's collider spans.
            Object.DestroyImmediate(map.MenuManager.gameObject);
            var scroll = Child<UIScrollView>(map.MenuContainer, "ScrollView");
            var container = Child<UISprite>(scroll.gameObject, "Container");
            var menuObject = Inactive(container.gameObject, "MenuManager");
            var menu = map.MenuManager = menuObject.AddComponent<WorldmapMenuManager>();
            Object.DestroyImmediate(menu.Worldmap.gameObject);
            menu.Worldmap = map;
            Object.DestroyImmediate(menu.ScrollviewPanel.gameObject);
            menu.ScrollviewPanel = container.gameObject.AddComponent<BoxCollider>();
            Object.DestroyImmediate(menu.FairyDialogManager.gameObject);
            menu.FairyDialogManager = home.fairyDialog;
            menu.MonsterSwordManager.gameObject.SetActive(false);

            // An area row (its button opens it) with its dungeon row template (its button enters the dungeon).
            Object.DestroyImmediate(menu.AreaButtonBase);
            var areaObject = Inactive(menuObject, "AreaButtonBase");
            var area = areaObject.AddComponent<WorldmapAreaButton>();
            Object.DestroyImmediate(area.WorldmapMenu.gameObject);
            area.WorldmapMenu = menu;
            EventDelegate.Set(areaObject.AddComponent<UIButton>().onClick, new EventDelegate(area, "ClickAreaButton"));
            Object.DestroyImmediate(area.DungeonButtonBase);
            var dungeonObject = Inactive(areaObject, "DungeonButtonBase");
            var dungeon = dungeonObject.AddComponent<WorldmapDungeonButton>();
            Object.DestroyImmediate(dungeon.WorldmapMenu.gameObject);
            dungeon.WorldmapMenu = menu;
            EventDelegate.Set(dungeon.button.onClick, new EventDelegate(dungeon, "Click"));
            Object.DestroyImmediate(dungeon.MissionButtonBase);
            dungeon.MissionButtonBase = Inactive(dungeonObject, "MissionButtonBase");
            var mission = dungeon.MissionButtonBase.AddComponent<WorldmapMissionButton>();
            Object.DestroyImmediate(mission.WorldmapMenu.gameObject);
            mission.WorldmapMenu = menu;
            area.DungeonButtonBase = dungeonObject;
            menu.AreaButtonBase = areaObject;
            menuObject.SetActive(true);

            // The map art: each area's spot and cloud, in the order the areas' map data index them.
            var art = Resources.Load<GameObject>("Worldmap01/Worldmap01");
            if (art.GetComponent<WorldmapMapData>().Areas.Length == 0)
            {
                art.GetComponent<WorldmapMapData>().Areas = new[] { Spot(art, 0, new Vector3(-200, 100, 0)), Spot(art, 1, new Vector3(200, -100, 0)) };
            }
            Missions();
        }

        /// <summary>
        /// The missions frame (given its behaviour by FramesB.Register): a row's button sits in its
        /// button object, two levels under the row as the frame's click handler finds the row, and
        /// the frame holds the stamp effect an achieved row copies (its confetti and finish mark).
        /// </summary>
        static void Missions()
        {
            var quests = Resources.Load<GameObject>("NewQuest").GetComponent<QuestManager>();
            var row = quests.itemPool.GetComponent<QuestItemManager>();
            if (row.rewardButton.transform.parent == row.buttonObject.transform) return;
            row.rewardButton.transform.SetParent(row.buttonObject.transform, false);
            EventDelegate.Set(row.rewardButton.onClick, new EventDelegate(quests, "OnItemClick"));

            Object.DestroyImmediate(quests.animationContainer.gameObject);
            var container = Child<UIPanel>(quests.gameObject, "AnimationContainer");
            var effect = new GameObject("Effect188_QuestAchievedLong");
            effect.transform.SetParent(container.transform, false);
            Child<ParticleSystem>(effect, "Confetti");
            var mark = new GameObject("Container");
            mark.transform.SetParent(effect.transform, false);
            var finish = new GameObject("Sprite(FinishMark)");
            finish.transform.SetParent(mark.transform, false);
            Child<UISprite>(finish, "Sprite");
            quests.animationContainer = container.transform;
        }

        static WorldmapAreaData Spot(GameObject art, int index, Vector3 position)
        {
            var spot = new GameObject("Area" + index);
            spot.transform.SetParent(art.transform, false);
            spot.transform.localPosition = position;
            return new WorldmapAreaData { Position = spot.transform, Cloud = Child<UISprite>(spot, "Cloud") };
        }
    }
}
