// Stands in for UniRx's MainThreadDispatcher: a hidden engine object whose coroutines run the
// frame-based operators on the engine's main loop.
using System.Collections;
using UnityEngine;

namespace UniRx
{
    public sealed class MainThreadDispatcher : MonoBehaviour
    {
        static MainThreadDispatcher instance;

        static MainThreadDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("MainThreadDispatcher");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MainThreadDispatcher>();
                }
                return instance;
            }
        }

        public static Coroutine SendStartCoroutine(IEnumerator routine)
        {
            return Instance.StartCoroutine(routine);
        }
    }
}
