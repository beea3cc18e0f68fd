using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene content the home screen's scripts find in the scene file (not in the repository):
    /// its panels by name, the fairy's spots, and one HomeManager that the scene's objects point at.
    /// </summary>
    public static class Frames
    {
        /// <summary>The home scene's root, wired before its objects wake up (as a loaded scene is).</summary>
        public static void Home()
        {
            var root = new GameObject("HomeManager");
            root.SetActive(false);
            var home = root.AddComponent<HomeManager>();
            // The scene holds one of each of HomeManager's parts; other objects' fields point at those.
            var parts = new Dictionary<Type, Component> { [typeof(HomeManager)] = home };
            foreach (var f in typeof(HomeManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(home) is MonoBehaviour part && !parts.ContainsKey(f.FieldType)) parts[f.FieldType] = part;
            }
            foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (c == home) continue;
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (parts.TryGetValue(f.FieldType, out var part) && f.GetValue(c) is Component other && other != part && other.gameObject != null)
                    {
                        f.SetValue(c, part);
                        UnityEngine.Object.DestroyImmediate(other.gameObject);
                    }
                }
            }
            var panels = home.panelManager;
            panels.Panels = new[]
            {
                Panel("Home", home.panelHome),
                Panel("Worldmap", home.panelDungeonSelect),
                Panel("Shop", home.panelShop),
            };
            home.fairyManager.Positions = Array.ConvertAll((FairyPosition[])Enum.GetValues(typeof(FairyPosition)), p => new FairyPositionData { Id = p });
            home.homeBackground.HomeHover.Buttons = new HomeHoverData[0];
            Fill(panels.Hill);
            // The home's counters sit on badges that are shown and hidden with them.
            foreach (var label in new[] { home.labelPresent.gameObject, home.gachaLabel.gameObject, home.missionLabel })
            {
                var badge = new GameObject(label.name + "Badge");
                badge.transform.SetParent(root.transform, false);
                label.transform.SetParent(badge.transform, false);
            }
            // The login bonus cards: a day cell each grid copies, the buttons that go on.
            var bonus = home.loginBonusManager;
            foreach (var grid in new[] { bonus.NormalGrid, bonus.SpecialGrid })
            {
                EngineLoop.CreateBlank("Cell", grid.transform).SetActive(false);
            }
            EventDelegate.Set(bonus.NormalButton.onClick, new EventDelegate(bonus, "Next"));
            EventDelegate.Set(bonus.SpecialButton.onClick, new EventDelegate(bonus, "Next"));
            root.SetActive(true);
        }

        /// <summary>The parts of a deeper object that the engine stand-in leaves empty.</summary>
        static void Fill(MonoBehaviour c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || f.FieldType.IsAbstract) continue;
                if (f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)) continue;
                var go = new GameObject(f.Name);
                go.transform.SetParent(c.transform, false);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)go : go.AddComponent(f.FieldType));
            }
        }

        static HomePanel Panel(string name, GameObject go)
        {
            return new HomePanel { Name = name, Panel = go.GetComponent<UIPanel>() ?? go.AddComponent<UIPanel>() };
        }
    }
}
