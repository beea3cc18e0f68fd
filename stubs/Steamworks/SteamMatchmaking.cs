// Stands in for Steamworks.NET's SteamMatchmaking: the lobbies are kept by Steam's lobby service,
// whose stand-in the game server stand-in runs (stubs/GameServer/Lobbies.cs), so that every game client,
// each its own program, shares them; this client asks it over HTTP (SteamStandIn.LobbyService) as the
// local user. The local user creates, joins and leaves lobbies, with lobby data, member data, a member
// list and chat messages. What Steam answers later comes back through SteamAPI.RunCallbacks:
// LobbyCreated_t to the CallResult of CreateLobby, LobbyEnter_t to the one who entered, and
// LobbyDataUpdate_t, LobbyChatUpdate_t and LobbyChatMsg_t, which the service tells each member of the
// lobby, fetched while the local user is in a lobby.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace Steamworks
{
    public static class SteamMatchmaking
    {
        private static readonly HttpClient http = new HttpClient();

        // The lobbies the local user is in: while there are any, RunCallbacks asks what it was told.
        private static readonly HashSet<ulong> joined = new HashSet<ulong>();

        /// <summary>Asks the lobby service, as the local user.</summary>
        private static JObject Call(string name, JObject req)
        {
            req["user"] = SteamUser.GetSteamID().m_SteamID;
            HttpResponseMessage answer = http.PostAsync(SteamStandIn.LobbyService() + name, new StringContent(req.ToString())).Result;
            return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The lobby as its members read it, or null for an unknown lobby.</summary>
        private static JObject Lobby(CSteamID steamIDLobby)
        {
            JObject lobby = Call("lobby", new JObject { ["lobby"] = steamIDLobby.m_SteamID });
            return lobby["members"] == null ? null : lobby;
        }

        /// <summary>
        /// The local user creates the lobby, owns it and enters it.
        /// </summary>
        public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            ulong id = (ulong)Call("create", new JObject { ["type"] = (int)eLobbyType, ["limit"] = cMaxMembers })["lobby"];
            joined.Add(id);
            SteamAPICall_t call = SteamAPI.PostCallResult(new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = id });
            SteamAPI.Post(new LobbyEnter_t { m_ulSteamIDLobby = id, m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess }, SteamUser.GetSteamID());
            return call;
        }

        /// <summary>
        /// A lobby that isn't there, or is full, answers so in LobbyEnter_t; the members are told of a new one.
        /// </summary>
        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
        {
            LobbyEnter_t enter = new LobbyEnter_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID };
            enter.m_EChatRoomEnterResponse = (uint)Call("join", new JObject { ["lobby"] = steamIDLobby.m_SteamID })["response"];
            if (enter.m_EChatRoomEnterResponse == (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
            {
                joined.Add(steamIDLobby.m_SteamID);
            }
            SteamAPI.Post(enter, SteamUser.GetSteamID());
            return SteamAPI.PostCallResult(enter);
        }

        /// <summary>
        /// The local user leaves; the next member becomes owner, and a lobby left empty is gone.
        /// </summary>
        public static void LeaveLobby(CSteamID steamIDLobby)
        {
            joined.Remove(steamIDLobby.m_SteamID);
            Call("leave", new JObject { ["lobby"] = steamIDLobby.m_SteamID });
        }

        public static bool SetLobbyMemberLimit(CSteamID steamIDLobby, int cMaxMembers)
        {
            return (bool)Call("limit", new JObject { ["lobby"] = steamIDLobby.m_SteamID, ["limit"] = cMaxMembers })["ok"];
        }

        public static bool SetLobbyType(CSteamID steamIDLobby, ELobbyType eLobbyType)
        {
            return (bool)Call("type", new JObject { ["lobby"] = steamIDLobby.m_SteamID, ["type"] = (int)eLobbyType })["ok"];
        }

        /// <summary>
        /// Only the owner sets lobby data; the members hear of it through LobbyDataUpdate_t.
        /// </summary>
        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            return (bool)Call("data", new JObject { ["lobby"] = steamIDLobby.m_SteamID, ["key"] = pchKey, ["value"] = pchValue })["ok"];
        }

        /// <summary>
        /// An unknown lobby or key gives an empty string.
        /// </summary>
        public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
        {
            return (string)Lobby(steamIDLobby)?["data"][pchKey] ?? string.Empty;
        }

        /// <summary>
        /// Sets the local user's own data in a lobby it is in.
        /// </summary>
        public static void SetLobbyMemberData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            Call("member_data", new JObject { ["lobby"] = steamIDLobby.m_SteamID, ["key"] = pchKey, ["value"] = pchValue });
        }

        public static string GetLobbyMemberData(CSteamID steamIDLobby, CSteamID steamIDUser, string pchKey)
        {
            return (string)Lobby(steamIDLobby)?["member_data"][steamIDUser.ToString()]?[pchKey] ?? string.Empty;
        }

        /// <summary>
        /// Asks for the data of a lobby the local user is not in; false for an unknown lobby or
        /// one it is in (its data is already at hand).
        /// </summary>
        public static bool RequestLobbyData(CSteamID steamIDLobby)
        {
            JObject lobby = Lobby(steamIDLobby);
            if (lobby == null || lobby["members"].Any(m => (ulong)m == SteamUser.GetSteamID().m_SteamID))
            {
                return false;
            }
            SteamAPI.Post(new LobbyDataUpdate_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_ulSteamIDMember = steamIDLobby.m_SteamID, m_bSuccess = 1 }, SteamUser.GetSteamID());
            return true;
        }

        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby)
        {
            JObject lobby = Lobby(steamIDLobby);
            return lobby != null ? new CSteamID((ulong)lobby["owner"]) : CSteamID.Nil;
        }

        public static int GetNumLobbyMembers(CSteamID steamIDLobby)
        {
            JObject lobby = Lobby(steamIDLobby);
            return lobby != null ? lobby["members"].Count() : 0;
        }

        public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember)
        {
            JObject lobby = Lobby(steamIDLobby);
            if (lobby != null && iMember >= 0 && iMember < lobby["members"].Count())
            {
                return new CSteamID((ulong)lobby["members"][iMember]);
            }
            return CSteamID.Nil;
        }

        /// <summary>
        /// Sends the first cubMsgBody bytes to the lobby; every member, the sender too, gets a
        /// LobbyChatMsg_t whose m_iChatID reads the message back with GetLobbyChatEntry.
        /// </summary>
        public static bool SendLobbyChatMsg(CSteamID steamIDLobby, byte[] pvMsgBody, int cubMsgBody)
        {
            return (bool)Call("chat", new JObject { ["lobby"] = steamIDLobby.m_SteamID, ["body"] = Convert.ToBase64String(pvMsgBody, 0, cubMsgBody) })["ok"];
        }

        /// <summary>
        /// Copies at most cubData bytes of the message into pvData and gives how many were copied;
        /// an unknown lobby or message gives 0.
        /// </summary>
        public static int GetLobbyChatEntry(CSteamID steamIDLobby, int iChatID, out CSteamID pSteamIDUser, byte[] pvData, int cubData, out EChatEntryType peChatEntryType)
        {
            JObject lobby = Lobby(steamIDLobby);
            pSteamIDUser = CSteamID.Nil;
            peChatEntryType = default(EChatEntryType);
            if (lobby == null || iChatID < 0 || iChatID >= lobby["chat"].Count())
            {
                return 0;
            }
            JToken entry = lobby["chat"][iChatID];
            pSteamIDUser = new CSteamID((ulong)entry["user"]);
            peChatEntryType = EChatEntryType.k_EChatEntryTypeChatMsg;
            byte[] body = Convert.FromBase64String((string)entry["body"]);
            int length = Math.Min(body.Length, cubData);
            Array.Copy(body, pvData, length);
            return length;
        }

        /// <summary>The lobby the user is in (the first, if several), or Nil (SteamFriends' game info of a friend).</summary>
        internal static CSteamID LobbyOf(CSteamID user)
        {
            return new CSteamID((ulong)Call("lobby_of", new JObject { ["friend"] = user.m_SteamID })["lobby"]);
        }

        /// <summary>While the local user is in a lobby, queues what the lobby service told it since it last asked.</summary>
        internal static void FetchCallbacks()
        {
            if (joined.Count == 0)
            {
                return;
            }
            foreach (JToken told in Call("callbacks", new JObject())["callbacks"])
            {
                switch ((string)told["type"])
                {
                    case "LobbyDataUpdate_t": SteamAPI.Post(told.ToObject<LobbyDataUpdate_t>()); break;
                    case "LobbyChatUpdate_t": SteamAPI.Post(new LobbyChatUpdate_t()); break;
                    case "LobbyChatMsg_t": SteamAPI.Post(told.ToObject<LobbyChatMsg_t>()); break;
                }
            }
        }
    }
}
