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
