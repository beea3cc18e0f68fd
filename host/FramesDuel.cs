using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene content of the tower (solo duel) and friend gacha jobs that the build's prefabs
    /// hold (not in the repository): the behaviours of the frames the home screen loads by name
    /// (the engine stand-in loads a blank prefab for each), their slots and their buttons.
    /// </summary>
    public static class FramesDuel
    {
        public static void Home(HomeManager home)
        {
            // The tower's main screen.
            Frame<SoloDuelMainManager>("SoloDuelMain");
            // The duel's ready screen: the party's five slots, its start button.
            var ready = Frame<PvpReadyManager>("PvpReady");
            if (ready != null)
            {
                ready.fangButtons = Enumerable.Range(1, 5).Select(i => Child<FangButtonManager>(ready.gameObject, "Fang" + i)).ToArray();
                EventDelegate.Set(Child<UIButton>(ready.gameObject, "Button(Battle)").onClick, new EventDelegate(ready, "OnBattleClick"));
            }
        }

        /// <summary>The frame behaviour on the prefab loaded by name, made once with its parts; null if it was made before.</summary>
        static T Frame<T>(string path) where T : MonoBehaviour
        {
            var prefab = Resources.Load<GameObject>(path);
            if (prefab.GetComponentsInChildren<T>(true).Length > 0) return null;
            return prefab.AddComponent<T>();
        }

        /// <summary>A part of a frame, under its parent.</summary>
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }
    }
}
