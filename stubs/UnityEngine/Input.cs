// Stand-in for UnityEngine.Input (Unity engine): keys, mouse buttons and axes read from a queue the host fills,
// one press a frame; a press is down and held in its frame(s) and up in the frame after.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays back queued presses one at a time: each press is down in its first frame, held for its
    /// frames, then up in the next frame.
    /// </summary>
    public static class Input
    {
        internal sealed class Press
        {
            internal KeyCode key;
            internal int mouseButton = -1;
            internal Vector3 position;
            internal int frames;
        }

        internal static readonly Queue<Press> queue = new Queue<Press>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Press current;
        static int heldFrames;
        static bool firstFrame;
        static Press released;

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return 0; } }

        internal static void BeginFrame()
        {
            released = null;
            if (current != null)
            {
                heldFrames++;
                firstFrame = false;
                if (heldFrames < current.frames) return;
                released = current;
                current = null;
            }
            if (queue.Count == 0) return;
            current = queue.Dequeue();
            heldFrames = 0;
            firstFrame = true;
            if (current.mouseButton >= 0) mousePosition = current.position;
        }

        static bool IsKey(Press p, KeyCode key)
        {
            if (p == null) return false;
            if (p.mouseButton >= 0) return key == KeyCode.Mouse0 + p.mouseButton;
            return p.key == key;
        }

        public static bool GetKeyDown(KeyCode key) { return firstFrame && IsKey(current, key); }
        public static bool GetKey(KeyCode key) { return IsKey(current, key); }
        public static bool GetKeyUp(KeyCode key) { return IsKey(released, key); }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        // Axes the project's input settings would define; the host sets their values.
        public static float GetAxisRaw(string axisName)
        {
            // An axis the host never set reads 0 here, whereas Unity throws an ArgumentException
            // for an axis its input settings do not define.
            return axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }
}
