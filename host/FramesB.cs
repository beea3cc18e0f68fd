using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The frames of the item box, quest, fang and armament screens, which the build loads from
    /// Resources by name: each prefab carries its screen's behaviour, and its row template's buttons
    /// call the screen's handlers, as the editor joins them.
    /// </summary>
    public static class FramesB
    {
        static bool registered;

        /// <summary>Gives the prefabs (loaded once for the whole run) their behaviours.</summary>
        public static void Register()
        {
            if (registered) return;
            registered = true;
            var box = Resources.Load<GameObject>("ItemBoxManager");
            var itemBox = box.AddComponent<ItemBoxManager>();
            Object.DestroyImmediate(itemBox.itemBase.gameObject);
            itemBox.itemBase = Row<ItemBoxItemManager>(box, "Item");
            EventDelegate.Set(itemBox.itemBase.useButton.onClick, new EventDelegate(itemBox, "OnUseClick"));

            var missions = Resources.Load<GameObject>("NewQuest");
            var quests = missions.AddComponent<QuestManager>();
            Object.DestroyImmediate(quests.itemPool.gameObject);
            Object.DestroyImmediate(quests.ribbonPool.gameObject);
            quests.itemPool = Row<PoolBehavior>(missions, "Quest");
            quests.itemPool.gameObject.AddComponent<QuestItemManager>();
            quests.ribbonPool = Row<PoolBehavior>(missions, "Ribbon");
            Resources.Load<GameObject>("NewQuest/Ribbon/Body").transform.SetParent(quests.ribbonPool.transform, false);
        }

        /// <summary>The home scene's notification badges, the fairy's spots, one for each position the screens move her to, and the item icons' atlas finder.</summary>
        public static void Home()
        {
            // Each notification count sits on a badge that the home screen shows or hides as a
            // whole; without one it would hide the home screen itself.
            var home = MonoSingleton<HomeManager>.Instance;
            foreach (var label in new[] { home.gachaLabel.transform, home.labelPresent.transform, home.missionLabel.transform })
            {
                if (label.parent != home.transform) continue;
                var badge = new GameObject(label.name + "Badge");
                badge.transform.SetParent(home.transform, false);
                label.SetParent(badge.transform, false);
            }
            home.gameObject.SetActive(true);
            if (MonoImortalSingleton<MapChipsIconManager>.Instance == null) new GameObject("MapChipsIconManager").AddComponent<MapChipsIconManager>();
            home.fairyManager.Positions = ((FairyPosition[])System.Enum.GetValues(typeof(FairyPosition)))
                .Select(p => new FairyPositionData { Id = p, ShowBaloon = p != FairyPosition.Hidden }).ToArray();
        }

        /// <summary>A row template under the frame, laid out by its collider's height.</summary>
        static T Row<T>(GameObject frame, string name) where T : Component
        {
            var row = Resources.Load<GameObject>(frame.name + "/" + name);
            row.transform.SetParent(frame.transform, false);
            row.AddComponent<BoxCollider>().size = new Vector3(600, 63, 0);
            return row.AddComponent<T>();
        }
    }
}
