// Stands in for Steamworks.NET's SteamFriends: the local user's name from a setting (SteamStandIn),
// an empty friend list, and rich presence kept in memory.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamFriends
    {
        private static readonly Dictionary<string, string> richPresence = new Dictionary<string, string>();

        public static string GetPersonaName()
        {
            return SteamStandIn.PersonaName;
        }

        public static int GetFriendCount(EFriendFlags iFriendFlags)
        {
            return 0;
        }

        /// <summary>
        /// The friend list is empty, so every index is out of range and gives Nil.
        /// </summary>
        public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags)
        {
            return CSteamID.Nil;
        }

        /// <summary>
        /// Only friends have a game to report, and there are none.
        /// </summary>
        public static bool GetFriendGamePlayed(CSteamID steamIDFriend, out FriendGameInfo_t pFriendGameInfo)
        {
            pFriendGameInfo = new FriendGameInfo_t();
            return false;
        }

        /// <summary>
        /// The local user's own id gives its name; any other id is unknown and gives an empty name.
        /// </summary>
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            return steamIDFriend == SteamUser.GetSteamID() ? SteamStandIn.PersonaName : string.Empty;
        }

        /// <summary>
        /// An empty or null value removes the key.
        /// </summary>
        public static bool SetRichPresence(string pchKey, string pchValue)
        {
            if (string.IsNullOrEmpty(pchValue))
            {
                richPresence.Remove(pchKey);
            }
            else
            {
                richPresence[pchKey] = pchValue;
            }
            return true;
        }
    }
}
