// Stands in for Steamworks.NET's SteamMatchmaking: lobbies kept in memory, which the local user
// creates, joins and leaves, with lobby data, member data, a member list and chat messages. What
// Steam answers later comes back through SteamAPI.RunCallbacks: LobbyCreated_t to the CallResult
// of CreateLobby, and LobbyEnter_t, LobbyDataUpdate_t, LobbyChatUpdate_t and LobbyChatMsg_t to the
// registered Callbacks of the users they concern (the one who entered, or the lobby's members).
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamMatchmaking
    {
        private class Lobby
        {
            public CSteamID Owner;
            public ELobbyType Type;
            public int MemberLimit;
            public readonly List<CSteamID> Members = new List<CSteamID>();
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();
            public readonly Dictionary<CSteamID, Dictionary<string, string>> MemberData = new Dictionary<CSteamID, Dictionary<string, string>>();
            public readonly List<ChatEntry> Chat = new List<ChatEntry>();
        }

        private struct ChatEntry
        {
            public CSteamID User;
            public EChatEntryType Type;
            public byte[] Body;
        }

        private static readonly Dictionary<CSteamID, Lobby> lobbies = new Dictionary<CSteamID, Lobby>();
        private static ulong lastLobbyId;

        /// <summary>
        /// The local user creates the lobby, owns it and enters it.
        /// </summary>
        public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            CSteamID id = new CSteamID(++lastLobbyId);
            Lobby lobby = new Lobby { Owner = SteamUser.GetSteamID(), Type = eLobbyType, MemberLimit = cMaxMembers };
            lobby.Members.Add(lobby.Owner);
            lobbies.Add(id, lobby);
            SteamAPICall_t call = SteamAPI.PostCallResult(new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = id.m_SteamID });
            SteamAPI.Post(new LobbyEnter_t { m_ulSteamIDLobby = id.m_SteamID, m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess }, lobby.Owner);
            return call;
        }

        /// <summary>
        /// A lobby that isn't there, or is full, answers so in LobbyEnter_t.
        /// </summary>
        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
        {
            LobbyEnter_t enter = new LobbyEnter_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID };
            Lobby lobby;
            CSteamID me = SteamUser.GetSteamID();
            if (!lobbies.TryGetValue(steamIDLobby, out lobby))
            {
                enter.m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
            }
            else if (!lobby.Members.Contains(me) && lobby.Members.Count >= lobby.MemberLimit)
            {
                enter.m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
            }
            else
            {
                if (!lobby.Members.Contains(me))
                {
                    lobby.Members.Add(me);
                    SteamAPI.Post(new LobbyChatUpdate_t(), lobby.Members.ToArray());
                }
                enter.m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
            }
            SteamAPI.Post(enter, me);
            return SteamAPI.PostCallResult(enter);
        }

        /// <summary>
        /// The local user leaves; the next member becomes owner, and a lobby left empty is gone.
        /// </summary>
        public static void LeaveLobby(CSteamID steamIDLobby)
        {
            Lobby lobby;
            CSteamID me = SteamUser.GetSteamID();
            if (!lobbies.TryGetValue(steamIDLobby, out lobby) || !lobby.Members.Remove(me))
            {
                return;
            }
            lobby.MemberData.Remove(me);
            if (lobby.Members.Count == 0)
            {
                lobbies.Remove(steamIDLobby);
                return;
            }
            if (lobby.Owner == me)
            {
                lobby.Owner = lobby.Members[0];
            }
        }

        public static bool SetLobbyMemberLimit(CSteamID steamIDLobby, int cMaxMembers)
        {
            Lobby lobby = OwnedLobby(steamIDLobby);
            if (lobby == null)
            {
                return false;
            }
            lobby.MemberLimit = cMaxMembers;
            return true;
        }

        public static bool SetLobbyType(CSteamID steamIDLobby, ELobbyType eLobbyType)
        {
            Lobby lobby = OwnedLobby(steamIDLobby);
            if (lobby == null)
            {
                return false;
            }
            lobby.Type = eLobbyType;
            return true;
        }

        /// <summary>
        /// Only the owner sets lobby data; the members hear of it through LobbyDataUpdate_t.
        /// </summary>
        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            Lobby lobby = OwnedLobby(steamIDLobby);
            if (lobby == null)
            {
                return false;
            }
            lobby.Data[pchKey] = pchValue;
            SteamAPI.Post(new LobbyDataUpdate_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_ulSteamIDMember = steamIDLobby.m_SteamID, m_bSuccess = 1 }, lobby.Members.ToArray());
            return true;
        }

        /// <summary>
        /// An unknown lobby or key gives an empty string.
        /// </summary>
        public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
        {
            Lobby lobby;
            string value;
            if (lobbies.TryGetValue(steamIDLobby, out lobby) && lobby.Data.TryGetValue(pchKey, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the local user's own data in a lobby it is in.
        /// </summary>
        public static void SetLobbyMemberData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            Lobby lobby;
            CSteamID me = SteamUser.GetSteamID();
            if (!lobbies.TryGetValue(steamIDLobby, out lobby) || !lobby.Members.Contains(me))
            {
                return;
            }
            Dictionary<string, string> data;
            if (!lobby.MemberData.TryGetValue(me, out data))
            {
                data = new Dictionary<string, string>();
                lobby.MemberData.Add(me, data);
            }
            data[pchKey] = pchValue;
            SteamAPI.Post(new LobbyDataUpdate_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_ulSteamIDMember = me.m_SteamID, m_bSuccess = 1 }, lobby.Members.ToArray());
        }

        public static string GetLobbyMemberData(CSteamID steamIDLobby, CSteamID steamIDUser, string pchKey)
        {
            Lobby lobby;
            Dictionary<string, string> data;
            string value;
            if (lobbies.TryGetValue(steamIDLobby, out lobby) && lobby.MemberData.TryGetValue(steamIDUser, out data) && data.TryGetValue(pchKey, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks for the data of a lobby the local user is not in; false for an unknown lobby or
        /// one it is in (its data is already at hand).
        /// </summary>
        public static bool RequestLobbyData(CSteamID steamIDLobby)
        {
            Lobby lobby;
            if (!lobbies.TryGetValue(steamIDLobby, out lobby) || lobby.Members.Contains(SteamUser.GetSteamID()))
            {
                return false;
            }
            SteamAPI.Post(new LobbyDataUpdate_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_ulSteamIDMember = steamIDLobby.m_SteamID, m_bSuccess = 1 }, SteamUser.GetSteamID());
            return true;
        }

        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby)
        {
            Lobby lobby;
            return lobbies.TryGetValue(steamIDLobby, out lobby) ? lobby.Owner : CSteamID.Nil;
        }

        public static int GetNumLobbyMembers(CSteamID steamIDLobby)
        {
            Lobby lobby;
            return lobbies.TryGetValue(steamIDLobby, out lobby) ? lobby.Members.Count : 0;
        }

        public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember)
        {
            Lobby lobby;
            if (lobbies.TryGetValue(steamIDLobby, out lobby) && iMember >= 0 && iMember < lobby.Members.Count)
            {
                return lobby.Members[iMember];
            }
            return CSteamID.Nil;
        }

        /// <summary>
        /// Sends the first cubMsgBody bytes to the lobby; every member, the sender too, gets a
        /// LobbyChatMsg_t whose m_iChatID reads the message back with GetLobbyChatEntry.
        /// </summary>
        public static bool SendLobbyChatMsg(CSteamID steamIDLobby, byte[] pvMsgBody, int cubMsgBody)
        {
            Lobby lobby;
            CSteamID me = SteamUser.GetSteamID();
            if (!lobbies.TryGetValue(steamIDLobby, out lobby) || !lobby.Members.Contains(me))
            {
                return false;
            }
            byte[] body = new byte[cubMsgBody];
            Array.Copy(pvMsgBody, body, cubMsgBody);
            lobby.Chat.Add(new ChatEntry { User = me, Type = EChatEntryType.k_EChatEntryTypeChatMsg, Body = body });
            SteamAPI.Post(new LobbyChatMsg_t
            {
                m_ulSteamIDLobby = steamIDLobby.m_SteamID,
                m_ulSteamIDUser = me.m_SteamID,
                m_eChatEntryType = (byte)EChatEntryType.k_EChatEntryTypeChatMsg,
                m_iChatID = (uint)(lobby.Chat.Count - 1),
            }, lobby.Members.ToArray());
            return true;
        }

        /// <summary>
        /// Copies at most cubData bytes of the message into pvData and gives how many were copied;
        /// an unknown lobby or message gives 0.
        /// </summary>
        public static int GetLobbyChatEntry(CSteamID steamIDLobby, int iChatID, out CSteamID pSteamIDUser, byte[] pvData, int cubData, out EChatEntryType peChatEntryType)
        {
            Lobby lobby;
            pSteamIDUser = CSteamID.Nil;
            peChatEntryType = default(EChatEntryType);
            if (!lobbies.TryGetValue(steamIDLobby, out lobby) || iChatID < 0 || iChatID >= lobby.Chat.Count)
            {
                return 0;
            }
            ChatEntry entry = lobby.Chat[iChatID];
            pSteamIDUser = entry.User;
            peChatEntryType = entry.Type;
            int length = Math.Min(entry.Body.Length, cubData);
            Array.Copy(entry.Body, pvData, length);
            return length;
        }

        /// <summary>The lobby the user is in (the first, if several), or Nil (SteamFriends' game info of a friend).</summary>
        internal static CSteamID LobbyOf(CSteamID user)
        {
            foreach (KeyValuePair<CSteamID, Lobby> lobby in lobbies)
            {
                if (lobby.Value.Members.Contains(user))
                {
                    return lobby.Key;
                }
            }
            return CSteamID.Nil;
        }

        private static Lobby OwnedLobby(CSteamID steamIDLobby)
        {
            Lobby lobby;
            if (lobbies.TryGetValue(steamIDLobby, out lobby) && lobby.Owner == SteamUser.GetSteamID())
            {
                return lobby;
            }
            return null;
        }
    }
}
