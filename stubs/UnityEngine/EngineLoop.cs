// Stand-in for the Unity player itself: the API the host uses to drive the engine headless
// (scenes, folders, frames, input, and the screen read back as text).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Task> requests = new List<Task>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static readonly List<string> openedUrls = new List<string>();
        internal static string currentScene;

        // Game time a frame lasts (Time.deltaTime at timeScale 1).
        public static float FrameStep { get; set; } = 1f / 60f;

        public static string CurrentScene { get { return currentScene; } }

        public static bool QuitRequested { get { return Engine.quitRequested; } }

        // Exceptions the scripts threw (logged, as the engine logs them, and kept here).
        public static IList<Exception> Exceptions { get { return exceptions; } }

        // Addresses Application.OpenURL was asked to open.
        public static IList<string> OpenedUrls { get { return openedUrls; } }

        // Raised each frame after the scripts' Update.
        public static event Action Updating;

        internal static void RaiseUpdate()
        {
            if (Updating == null) return;
            foreach (Action handler in Updating.GetInvocationList())
            {
                try { handler(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        public static void SetFolders(string dataPath, string persistentDataPath, string temporaryCachePath = null)
        {
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            Application.temporaryCachePath = temporaryCachePath ?? System.IO.Path.Combine(persistentDataPath, "Cache");
            System.IO.Directory.CreateDirectory(dataPath);
            System.IO.Directory.CreateDirectory(persistentDataPath);
            System.IO.Directory.CreateDirectory(Application.temporaryCachePath);
        }

        // A scene is a builder that creates its objects; their Awake runs once the builder is done.
        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        // Loads a scene now (the first scene); scripts use SceneManager.LoadScene, which waits for the frame's end.
        public static void LoadScene(string name) { Engine.LoadSceneNow(name); }

        // Builds objects outside any scene load, with Awake held back until the builder is done.
        public static void Build(Action builder) { Engine.BuildScene(builder); }

        // A blank placeholder object: FindChild and GetComponent on it give blank children and components.
        public static GameObject CreateBlank(string name, Transform parent = null)
        {
            if (parent != null) return Placeholders.BlankChild(parent, name);
            var go = new GameObject(name) { isBlank = true, blankDepth = 1 };
            return go;
        }

        public static int RunFrames(int count)
        {
            int run = 0;
            while (run < count && !Engine.quitRequested)
            {
                Frame();
                run++;
            }
            return run;
        }

        // Runs frames until the condition holds (checked before each frame); false if maxFrames ran out or the game quit.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                if (Engine.quitRequested) return false;
                Frame();
            }
            return condition();
        }

        static void Frame()
        {
            // While a request is out, game time goes no faster than real time.
            requests.RemoveAll(t => t.IsCompleted);
            if (requests.Count > 0) Task.WaitAny(requests.ToArray(), TimeSpan.FromSeconds(FrameStep));
            Engine.Frame();
            if (Engine.quitRequested) Broadcast("OnApplicationQuit", null, false);
        }

        // Input: a key press (held for the given frames), a mouse click at a screen position, an axis value.
        public static void QueueKey(KeyCode key, int frames = 1) { Input.queue.Enqueue(new Input.Press { key = key, frames = Math.Max(1, frames) }); }

        public static void QueueClick(Vector3 screenPosition, int button = 0) { Input.queue.Enqueue(new Input.Press { mouseButton = button, position = screenPosition, frames = 1 }); }

        public static void SetMousePosition(Vector3 screenPosition) { Input.mousePosition = screenPosition; }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static int PendingInput { get { return Input.queue.Count; } }

        public static void SetFocus(bool hasFocus) { Broadcast("OnApplicationFocus", hasFocus, true); }

        public static void SetPause(bool paused) { Broadcast("OnApplicationPause", paused, true); }

        static void Broadcast(string method, object arg, bool withArg)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Lifecycle.CallByName(mb, method, arg, withArg);
        }

        // Ends every object (kept ones too), coroutine, invoke and queued input: a fresh start for the next run.
        public static void Reset()
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (!go.destroyed && go.transform.parentTransform == null) go.DestroyNow();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.pendingScene = null;
            Engine.quitRequested = false;
            Input.queue.Clear();
            Input.axes.Clear();
            exceptions.Clear();
            openedUrls.Clear();
            currentScene = null;
            Time.timeScale = 1f;
        }

        // The active objects as an indented tree; each with its components and the text, sprite or value a widget shows.
        public static string DumpScreen()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.transform.parentTransform == null && go.activeInHierarchy) Dump(go, 0, sb);
            return sb.ToString();
        }

        static void Dump(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            var kinds = new List<string>();
            var shown = new List<string>();
            foreach (Component c in go.components)
            {
                if (c is Transform) continue;
                kinds.Add(c.GetType().Name + (c is Behaviour b && !b.enabled ? "(off)" : ""));
                if (c.GetType().Assembly != typeof(Object).Assembly) continue;
                foreach (string member in new[] { "text", "spriteName", "value" })
                {
                    PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
                    if (p == null || p.GetIndexParameters().Length > 0) continue;
                    object v;
                    try { v = p.GetValue(c); } catch (TargetInvocationException) { continue; }
                    if (v == null || v as string == "") continue;
                    shown.Add(member + "=\"" + v.ToString().Replace("\n", "\\n") + "\"");
                }
            }
            if (kinds.Count > 0) sb.Append(" [").Append(string.Join(", ", kinds)).Append(']');
            if (shown.Count > 0) sb.Append(' ').Append(string.Join(" ", shown));
            sb.Append('\n');
            foreach (Transform child in go.transform.children)
                if (child.owner.activeSelfFlag) Dump(child.owner, depth + 1, sb);
        }
    }
}
