using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene content of the fang and armament jobs beside FramesB's: the fang detail window
    /// under its container, with its lock and close buttons and the plates its parts sit on.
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
        /// Gives the window a sprite or label of its own for each widget field the home scene's
        /// root linked to its manager's only one of that type (Scenes.Root): the window's widgets are its own.
        /// </summary>
        static void OwnWidgets(MonoBehaviour window)
        {
            foreach (var f in window.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if (!(f.GetValue(window) is UIWidget w) || Under(w.transform, window.transform)) continue;
                f.SetValue(window, EngineLoop.CreateBlank(f.Name, window.transform).AddComponent(f.FieldType));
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
