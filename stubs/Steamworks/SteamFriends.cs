// Stands in for Steamworks.NET's SteamFriends: the local user's name from a setting (SteamStandIn),
// the friend list SteamStandIn holds (each friend's game shows the lobby it is in), and rich
// presence kept in memory.
using System.Collections.Generic;
using System.Linq;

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
            return SteamStandIn.Friends.Count;
        }

        /// <summary>
        /// An index out of range gives Nil.
        /// </summary>
        public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags)
        {
            return iFriend >= 0 && iFriend < SteamStandIn.Friends.Count ? new CSteamID(SteamStandIn.Friends.Keys.ElementAt(iFriend)) : CSteamID.Nil;
        }

        /// <summary>
        /// A friend is in the game with the lobby it is in (Nil when in none); false for anyone else.
        /// </summary>
        public static bool GetFriendGamePlayed(CSteamID steamIDFriend, out FriendGameInfo_t pFriendGameInfo)
        {
            pFriendGameInfo = new FriendGameInfo_t();
            if (!SteamStandIn.Friends.ContainsKey(steamIDFriend.m_SteamID))
            {
                return false;
            }
            pFriendGameInfo.m_steamIDLobby = SteamMatchmaking.LobbyOf(steamIDFriend);
            return true;
        }

        /// <summary>
        /// The local user's own id gives its name, a friend's id the friend's; any other id is
        /// unknown and gives an empty name.
        /// </summary>
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            string name;
            if (steamIDFriend == SteamUser.GetSteamID())
            {
                return SteamStandIn.PersonaName;
            }
            return SteamStandIn.Friends.TryGetValue(steamIDFriend.m_SteamID, out name) ? name : string.Empty;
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
