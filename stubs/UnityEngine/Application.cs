// Stand-in for UnityEngine.Application, Screen, SystemInfo and the other settings classes (Unity engine).
// Paths point at folders the host sets; genuine is false, always.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine", "Data");
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine", "Persistent");
        public static string temporaryCachePath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine", "Cache");
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        // The piracy check stays in force: this copy is never genuine.
        public static bool genuine { get { return false; } }
        public static bool genuineCheckAvailable { get { return true; } }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static string version { get; set; } = "1.0";

        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); EngineLoop.openedUrls.Add(url); }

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
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

        public static Resolution[] resolutions
        {
            get
            {
                return new[]
                {
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 }
                };
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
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
        public static bool visible { get; set; } = true;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class LayerMask
    {
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        // Layers beyond the built-in ones are named in the project settings, which are not in the repository.
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtin, layerName); }

        public static string LayerToName(int layer) { return layer >= 0 && layer < builtin.Length ? builtin[layer] : ""; }
    }
}
