using UnityEngine;
using Steamworks;

/// <summary>
/// Starts Steam once for the whole run and pumps its callbacks every frame.
/// </summary>
public class SteamManager : MonoImortalSingleton<SteamManager>
{
    /// <summary>
    /// True once Steam has started in this run.
    /// </summary>
    public static bool s_EverInitialized;

    private bool initialized;

    void Start()
    {
        if (s_EverInitialized)
        {
            return;
        }
        initialized = SteamAPI.Init();
        if (!initialized)
        {
            Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed.");
            return;
        }
        s_EverInitialized = true;
    }

    void Update()
    {
        if (initialized)
        {
            SteamAPI.RunCallbacks();
        }
    }

    /// <summary>
    /// Shows the localized rich presence token (e.g. "#StatusDungeon") with its parameter to friends.
    /// </summary>
    public static void SetRichPresence(string status, string param)
    {
        if (!s_EverInitialized)
        {
            return;
        }
        SteamFriends.SetRichPresence("param", param);
        SteamFriends.SetRichPresence("steam_display", status);
    }
}
