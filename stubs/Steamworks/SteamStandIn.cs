// Not part of Steamworks: the settings of the Steam stand-in, which the host sets from the game's
// settings and tests set for themselves. Steam's one local user, its friends, the language its client
// runs in, and where Steam's lobby service is (the game server stand-in runs its stand-in).
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamStandIn
    {
        /// <summary>The local user's Steam id (SteamUser.GetSteamID). 0 is no valid id.</summary>
        public static ulong SteamId { get; set; }

        /// <summary>The local user's name (SteamFriends.GetPersonaName).</summary>
        public static string PersonaName { get; set; } = string.Empty;

        /// <summary>The game's language as Steam names it, such as "english" or "japanese"
        /// (SteamApps.GetCurrentGameLanguage).</summary>
        public static string GameLanguage { get; set; } = "english";

        /// <summary>The local user's friends on Steam, by id, with their names.</summary>
        public static readonly Dictionary<ulong, string> Friends = new Dictionary<ulong, string>();

        /// <summary>The address of Steam's lobby service, to which a call's name is added (SteamMatchmaking).</summary>
        public static Func<string> LobbyService { get; set; }

        internal static readonly HashSet<uint> InstalledDlc = new HashSet<uint>();

        /// <summary>
        /// No DLC is installed; only a test's own call may install one.
        /// </summary>
        public static void SetDlcInstalled(AppId_t appId, bool installed)
        {
            if (installed)
            {
                InstalledDlc.Add(appId.m_AppId);
            }
            else
            {
                InstalledDlc.Remove(appId.m_AppId);
            }
        }
    }
}
