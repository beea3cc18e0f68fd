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
            home.fairyManager.Positions = Array.ConvertAll((FairyPosition[])Enum.GetValues(typeof(FairyPosition)), p => new FairyPositionData { Id = p });
            // The login bonus cards: the day cell each grid copies, the buttons that go on.
            var bonus = home.loginBonusManager;
            foreach (var grid in new[] { bonus.NormalGrid, bonus.SpecialGrid })
            {
                EngineLoop.CreateBlank("Cell", grid.transform).SetActive(false);
            }
            EventDelegate.Set(bonus.NormalButton.onClick, new EventDelegate(bonus, "Next"));
            EventDelegate.Set(bonus.SpecialButton.onClick, new EventDelegate(bonus, "Next"));
            // The stamina bar: its count tweens to a new value; its button offers to fill it.
            home.staminaBar.tweenTime = 0.5f;
            Button(home.staminaBar.transform, "Button(Recover)", home, "OpenStaminaRecoveryDialog");
            // The present box: its button on the home screen, its list frame with a row template.
            Button(home.transform, "Button(PresentBox)", home, "OpenPresentBox");
            var list = Frame<PresentListManager>("PresentBoxList");
            if (list != null)
            {
                var row = list.presentButtonBase.AddComponent<PresentButton>();
                Fill(row, 2);
                EventDelegate.Set(list.presentButtonBase.AddComponent<UIButton>().onClick, new EventDelegate(row, "OnClickButton"));
            }
            // The altar of summons: its button on the home screen, the frame's arrow and draw buttons.
            Button(home.transform, "Button(Gacha)", home, "OpenGacha");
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

        static void Button(Transform parent, string name, MonoBehaviour target, string method)
        {
            var button = new GameObject(name);
            button.transform.SetParent(parent, false);
            EventDelegate.Set(button.AddComponent<UIButton>().onClick, new EventDelegate(target, method));
        }

        /// <summary>The frame behaviour on the prefab loaded by name, made once with its parts; null if it was made before.</summary>
        static T Frame<T>(string path) where T : MonoBehaviour
        {
            var prefab = Resources.Load<GameObject>(path);
            if (prefab.GetComponentsInChildren<T>(true).Length > 0) return null;
            var frame = prefab.AddComponent<T>();
            Fill(frame, 2);
            return frame;
        }

        /// <summary>Gives the parts the engine stand-in leaves empty below its depth a blank object each, depth levels down.</summary>
        static void Fill(MonoBehaviour c, int depth)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var type = f.FieldType;
                if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                var value = f.GetValue(c) as UnityEngine.Object;
                if (value == null)
                {
                    var go = EngineLoop.CreateBlank(f.Name, c.transform);
                    value = type == typeof(GameObject) ? go : (UnityEngine.Object)go.GetComponent(type);
                    f.SetValue(c, value);
                }
                if (depth > 0 && value is MonoBehaviour part) Fill(part, depth - 1);
            }
        }
    }
}
