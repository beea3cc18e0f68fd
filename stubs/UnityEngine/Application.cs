// Stand-in for UnityEngine.Application, Screen, SystemInfo and the other settings classes (Unity engine).
// Paths point at folders the host sets; genuine is false, always.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine", "Data");
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine", "Persistent");
        public static string temporaryCachePath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine", "Cache");

        // The piracy check stays in force: this copy is never genuine.
        public static bool genuine { get { return false; } }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Unity opens the URL; here it is only printed and recorded.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); EngineLoop.openedUrls.Add(url); }

        /// <summary>
        /// Unity closes the player; here only a flag is set.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null) return;
            logMessageReceived = null;
            try
            {
                handlers(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[logMessageReceived] " + e);
            }
            finally
            {
                logMessageReceived = handlers;
            }
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }

        public static Resolution[] resolutions
        {
            get
            {
                return new[]
                {
                    new Resolution { width = 1280, height = 720 },
                    new Resolution { width = 1920, height = 1080 }
                };
            }
        }

        /// <summary>
        /// fullscreen is ignored, and the size changes at once, where Unity applies it when the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }

        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = System.Security.Cryptography.SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Caching
    {
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
    }

    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1
    }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class LayerMask
    {
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        // Layers beyond the built-in ones are named in the project settings, which are not in the repository.
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtin, layerName); }
    }
}
