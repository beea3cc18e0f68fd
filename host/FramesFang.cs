using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene content of the fang and armament jobs beside FramesB's: the fang detail window
    /// under its container, with its lock and close buttons, the menu's mode tabs and the plates its parts sit on.
    /// </summary>
    public static class FramesFang
    {
        /// <summary>The fang menu as FramesB builds it, with its detail window.</summary>
        public static void FangMenu()
        {
            FramesB.FangMenu();
            var fangMenu = MonoSingleton<HomeManager>.Instance._fangMenuManager;
            var detail = fangMenu._detailManager;
            detail._monsterManager = fangMenu;
            OwnWidgets(detail);
            // The window waits under its container, which Open shows and CloseWindow hides.
            detail.ParenetContainer = new GameObject("FangDetail");
            detail.ParenetContainer.SetActive(false);
            detail.ParenetContainer.transform.SetParent(fangMenu.transform, false);
            detail.transform.SetParent(detail.ParenetContainer.transform, false);
            detail.gameObject.SetActive(true);
            Button(detail.gameObject, "ButtonClose", detail, "CloseWindow");
            // The menu's mode tabs.
            Tab(fangMenu.EquipIcon, fangMenu, "SetUpEquipMode");
            Tab(fangMenu.MergeIcon, fangMenu, "SetMergeBaseModePowerUp");
            Tab(fangMenu.ListBreakIcon, fangMenu, "SetMergeBaseModeLimitBreak");
            Tab(fangMenu.SellIcon, fangMenu, "SetSellMode");
            EventDelegate.Set(detail.spriteButtonProtect.gameObject.AddComponent<UIButton>().onClick, new EventDelegate(detail, "ProtectMonster"));
            // The serif, its special text and the MVP label each sit on their own plate; the auto-direction sprite on its button, beside its lock label.
            Plate<UISprite>(detail, detail.labelSerif);
            Plate<UISprite>(detail, detail.labelSpecialText);
            Plate<UISprite>(detail, detail.labelMVP);
            new GameObject("Label(Lock)").AddComponent<UILabel>().transform.SetParent(Plate<UIButton>(detail, detail.spriteButtonAutoDir).transform, false);
            new GameObject("ButtonPlate").transform.SetParent(detail.generalWindow.transform, false);
            // The rarity auras behind the figure, and a background for each view mode.
            detail.effectAuraObjects = Enumerable.Range(0, 3).Select(i => Child<ParticleSystem>(detail.gameObject, "EffectAura" + i)).ToArray();
            detail.bgObject = Enumerable.Range(0, 4).Select(i => Child<UISprite>(detail.gameObject, "Bg" + i)).ToArray();
            // The fang's figure is the enemy prefab, whose script animates the sprite under SpriteContainer/Sprite (as in the game scene).
            var enemy = (GameObject)Resources.Load("Enemy/Enemy", typeof(GameObject));
            enemy.GetComponent<EnemyManager>()._spriteEnemy = enemy.transform.FindChild("SpriteContainer/Sprite").GetComponent<UISprite>();
        }

        /// <summary>
        /// The merge panel: its fang menu, its own widgets, the base slot and five feed slots (each a button,
        /// named 01 to 05, over the fang's icon), their selection frames, the merge button, and the
        /// merge play prefab that a tap closes.
        /// </summary>
        public static void FangMerge()
        {
            var fangMenu = MonoSingleton<HomeManager>.Instance._fangMenuManager;
            var merge = fangMenu._mergeManager;
            merge._fangMenuManager = fangMenu;
            OwnWidgets(merge);
            Button(merge.spriteBaseMonster.transform.parent.gameObject, "ButtonBase", merge, "BackSelectBaseMonster");
            merge.spriteFeedsMonsters = Enumerable.Range(1, 5).Select(i =>
            {
                var slot = EngineLoop.CreateBlank("ButtonFeed" + i.ToString("00"), merge.transform);
                EventDelegate.Set(slot.AddComponent<UIButton>().onClick, new EventDelegate(merge, "OpenFeedsSelectPanel"));
                slot.AddComponent<MonsterButtonSimple>();
                return EngineLoop.CreateBlank("spriteFeedsMonster", slot.transform).AddComponent<UISprite>();
            }).ToArray();
            merge.spriteSelectedSprite = Enumerable.Range(1, 5).Select(i => EngineLoop.CreateBlank("Selected" + i.ToString("00"), merge.transform).AddComponent<UISprite>()).ToArray();
            EventDelegate.Set(merge.mergeStart.onClick, new EventDelegate(merge, "StartMonsterMerge"));
            var play = (GameObject)Resources.Load("Home/MergeAnimeBase");
            if (play.GetComponents<MergePlayManager>().Length == 0)
            {
                EventDelegate.Set(play.AddComponent<UIButton>().onClick, new EventDelegate(play.AddComponent<MergePlayManager>(), "Close"));
            }
        }

        /// <summary>
        /// Gives the window a part of its own for each part the engine stand-in left empty below its
        /// depth, and for each widget field the home scene's root linked to its manager's only one of
        /// that type (Scenes.Root): the window's widgets are its own.
        /// </summary>
        static void OwnWidgets(MonoBehaviour window)
        {
            foreach (var f in window.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                var type = f.FieldType;
                if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                var value = f.GetValue(window) as Object;
                if (value != null && !(value is UIWidget w && !Under(w.transform, window.transform))) continue;
                var go = EngineLoop.CreateBlank(f.Name, window.transform);
                f.SetValue(window, type == typeof(GameObject) ? go : (object)go.GetComponent(type));
            }
        }

        static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        /// <summary>Puts part on a plate of its own (a T) under the detail window.</summary>
        static T Plate<T>(FangDetailManager detail, Component part) where T : Component
        {
            var plate = new GameObject("Plate(" + part.name + ")");
            plate.transform.SetParent(detail.transform, false);
            part.transform.SetParent(plate.transform, false);
            return plate.AddComponent<T>();
        }

        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        /// <summary>Makes the icon a button that calls target's method.</summary>
        static void Tab(GameObject icon, MonoBehaviour target, string method)
        {
            var button = icon.GetComponents<UIButton>().FirstOrDefault() ?? icon.AddComponent<UIButton>();
            EventDelegate.Set(button.onClick, new EventDelegate(target, method));
        }

        /// <summary>A button under parent that calls target's method.</summary>
        static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method)
        {
            var button = new GameObject(name);
            button.transform.SetParent(parent.transform, false);
            EventDelegate.Set(button.AddComponent<UIButton>().onClick, new EventDelegate(target, method));
            return button;
        }
    }
}
