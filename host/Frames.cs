using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene content of the home screen's jobs that the scene file holds (not in the
    /// repository), beside what Scenes builds: the fairy's spots, the login bonus cards, the stamina
    /// bar's button, and the behaviours of the frames the home screen loads by name (the engine
    /// stand-in loads a blank prefab for each).
    /// </summary>
    public static class Frames
    {
        public static void Home(HomeManager home)
        {
            home.fairyManager.Positions = Array.ConvertAll((FairyPosition[])Enum.GetValues(typeof(FairyPosition)), p => new FairyPositionData { Id = p, ShowBaloon = p != FairyPosition.Hidden });
            // The scene's camera, which the hill and the hover label read the mouse through (the label's
            // panel follows it); the hill's walk frames (art not shipped: one blank sprite); the emerald dialog, hidden until opened.
            var camera = new GameObject("Camera").AddComponent<Camera>();
            var hover = home.homeBackground.HomeHover;
            hover.Cam = home.homeBackground.HillManager.Cam = camera;
            if (hover.Info == null) hover.Info = Child<UIPanel>(hover.gameObject, "Info");
            home.homeBackground.HillManager.Sprites = new[] { string.Empty };
            // The hill's back button, shown over the fang menu and the armament screen, closes them.
            EventDelegate.Set(home.homeBackground.HillManager.BackButton.onClick, new EventDelegate(home.homeBackground.HillManager, "ClickBack"));
            home.dialogGetEmerald.gameObject.SetActive(false);
            // The web view's panel, hidden until a page opens: the page's title and the button that closes it.
            home.panelInfoWeb.SetActive(false);
            Child<UILabel>(home.panelInfoWeb, "Label(Info)");
            Button(home.panelInfoWeb, "Button(Close)", home, "CloseWebView");
            // The login bonus cards (hidden until Setup shows them on a bonus day): the day cell each grid copies, the buttons that go on.
            var bonus = home.loginBonusManager;
            bonus.gameObject.SetActive(false);
            foreach (var grid in new[] { bonus.NormalGrid, bonus.SpecialGrid })
            {
                EngineLoop.CreateBlank("Cell", grid.transform).SetActive(false);
            }
            EventDelegate.Set(bonus.NormalButton.onClick, new EventDelegate(bonus, "Next"));
            EventDelegate.Set(bonus.SpecialButton.onClick, new EventDelegate(bonus, "Next"));
            // The stamina bar: its count tweens to a new value; its button offers to fill it.
            home.staminaBar.tweenTime = 0.5f;
            Button(home.staminaBar.gameObject, "Button(Recover)", home, "OpenStaminaRecoveryDialog");
            // The present box: its button on the home screen, its list frame with a row template and its back button.
            Button(home.gameObject, "Button(PresentBox)", home, "OpenPresentBox");
            var list = Frame<PresentListManager>("PresentBoxList");
            if (list != null)
            {
                Button(list.gameObject, "Button(Back)", list, "ClickBackButton");
                // The receive-all button (shown while unread presents wait) and the filter button (unread only / read only).
                EventDelegate.Set(list.ButtonAllRead.AddComponent<UIButton>().onClick, new EventDelegate(list, "OpenAllPresent"));
                EventDelegate.Set(list.buttonSprite.onClick, new EventDelegate(list, "OnChangeUnreadFilter"));
                var row = list.presentButtonBase.AddComponent<PresentButton>();
                Fill(row, 2);
                EventDelegate.Set(list.presentButtonBase.AddComponent<UIButton>().onClick, new EventDelegate(row, "OnClickButton"));
                // The reward dialog, hidden until a present opens, and its button that closes it.
                list.presentDialogManager.gameObject.SetActive(false);
                Button(list.presentDialogManager.gameObject, "Button(Close)", list.presentDialogManager, "OnClose");
            }
            // The altar of summons: its button on the home screen, the frame's arrow and draw buttons.
            Button(home.gameObject, "Button(Gacha)", home, "OpenGacha");
            var gacha = Frame<GachaManager>("PanelGacha");
            if (gacha != null)
            {
                EventDelegate.Set(gacha.gachaInfoManager.RightArrow.onClick, new EventDelegate(gacha.gachaInfoManager, "MoveRight"));
                EventDelegate.Set(gacha.altarManager.LeftButton.GetComponent<UIButton>().onClick, new EventDelegate(gacha.altarManager, "ClickLeftButton"));
                // The altars turn in their container; each is a copy of the base altar with its animation.
                gacha.altarManager.AutoRotateController.container = gacha.altarManager.altarContainer.transform;
                Fill(gacha.altarManager.baseAltar.AddComponent<Altar>(), 0);
            }
        }

        /// <summary>A button under parent that calls target's method.</summary>
        internal static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method)
        {
            var button = Child<UIButton>(parent, name);
            EventDelegate.Set(button.onClick, new EventDelegate(target, method));
            return button.gameObject;
        }

        /// <summary>The frame behaviour on the prefab loaded by name, made once with its parts; null if it was made before.</summary>
        internal static T Frame<T>(string path) where T : MonoBehaviour
        {
            var prefab = Resources.Load<GameObject>(path);
            if (prefab.GetComponentsInChildren<T>(true).Length > 0) return null;
            var frame = prefab.AddComponent<T>();
            Fill(frame, 2);
            return frame;
        }

        /// <summary>
        /// Gives the parts (public or [SerializeField]) the engine stand-in leaves empty below its
        /// depth a blank object each, depth levels down.
        /// </summary>
        internal static void Fill(MonoBehaviour c, int depth)
        {
            for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var type = f.FieldType;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                    var value = f.GetValue(c) as UnityEngine.Object;
                    if (value == null)
                    {
                        var go = EngineLoop.CreateBlank(f.Name, c.transform);
                        f.SetValue(c, value = type == typeof(GameObject) ? go : (UnityEngine.Object)go.GetComponent(type));
                    }
                    if (depth > 0 && value is MonoBehaviour part) Fill(part, depth - 1);
                }
            }
        }

        /// <summary>A part of a scene panel, under its parent.</summary>
        internal static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        /// <summary>A part under its parent, with its own parts depth levels down.</summary>
        internal static T Part<T>(GameObject parent, string name, int depth) where T : Component
        {
            var part = EngineLoop.CreateBlank(name, parent.transform).AddComponent<T>();
            if (part is MonoBehaviour behaviour) Fill(behaviour, depth);
            return part;
        }

        /// <summary>A template or part that stays hidden until it is set up.</summary>
        internal static GameObject Inactive(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
