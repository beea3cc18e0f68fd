// Not part of Steamworks: the settings of the Steam stand-in, which the host sets from the game's
// settings and tests set for themselves. Steam's one local user and the language its client runs in;
// a test may add the user's friends, and act as one of them by switching SteamId for its own calls.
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

        /// <summary>The local user's friends on Steam, by id, with their names (none unless a test adds them).</summary>
        public static readonly Dictionary<ulong, string> Friends = new Dictionary<ulong, string>();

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
