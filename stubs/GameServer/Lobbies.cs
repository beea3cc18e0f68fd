// Stands in for Steam's lobby service (Steam's own servers, which these machines don't have): the
// lobbies that the Steam stand-in of each game client (stubs/Steamworks/SteamMatchmaking.cs), each its
// own program, creates, joins and leaves, with their data, their members' data and chat, and what
// Steam tells each user of them. The game server stand-in answers it at POST /steam/<call> (JSON,
// "user" the calling Steam user): create, join, leave, limit, type, data, member_data, chat, lobby (a
// lobby as its members read it), lobby_of (the lobby a friend is in) and callbacks (what the user was
// told since it last asked: LobbyDataUpdate_t, LobbyChatUpdate_t and LobbyChatMsg_t of its lobbies).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Lobbies
    {
        // A lobby: owner, type, limit, members (ids), data, member_data (id -> data), chat ({user, body}).
        readonly Dictionary<ulong, JsonObject> lobbies = new Dictionary<ulong, JsonObject>();
        readonly Dictionary<ulong, JsonArray> told = new Dictionary<ulong, JsonArray>();
        ulong lastLobbyId;

        static ulong Id(JsonNode node)
        {
            return node == null ? 0 : node.GetValue<ulong>();
        }

        /// <summary>The callback goes to every member, the caller too.</summary>
        void Tell(JsonObject lobby, JsonObject callback)
        {
            foreach (var member in lobby["members"].AsArray().Select(Id))
            {
                if (!told.ContainsKey(member)) told[member] = new JsonArray();
                told[member].Add(callback.DeepClone());
            }
        }

        public JsonObject Call(string name, JsonObject req)
        {
            var user = Id(req["user"]);
            var id = Id(req["lobby"]);
            lobbies.TryGetValue(id, out var lobby);
            var members = lobby?["members"].AsArray();
            var member = members != null && members.Any(m => Id(m) == user);
            var owner = lobby != null && Id(lobby["owner"]) == user;
            var ok = new JsonObject { ["ok"] = true };
            var no = new JsonObject { ["ok"] = false };
            switch (name)
            {
                case "create":
                    lobbies[++lastLobbyId] = new JsonObject
                    {
                        ["owner"] = user, ["type"] = Api.Int(req["type"]), ["limit"] = Api.Int(req["limit"]), ["members"] = new JsonArray(user),
                        ["data"] = new JsonObject(), ["member_data"] = new JsonObject(), ["chat"] = new JsonArray(),
                    };
                    return new JsonObject { ["lobby"] = lastLobbyId };
                case "join":
                    // The enter response, as EChatRoomEnterResponse numbers it: success 0, doesn't exist 1, full 2.
                    if (lobby == null) return new JsonObject { ["response"] = 1 };
                    if (!member && members.Count >= Api.Int(lobby["limit"])) return new JsonObject { ["response"] = 2 };
                    if (!member)
                    {
                        members.Add(user);
                        Tell(lobby, new JsonObject { ["type"] = "LobbyChatUpdate_t" });
                    }
                    return new JsonObject { ["response"] = 0 };
                case "leave":
                    // The next member becomes owner, and a lobby left empty is gone.
                    if (!member) return no;
                    members.Remove(members.First(m => Id(m) == user));
                    lobby["member_data"].AsObject().Remove(user.ToString());
                    if (members.Count == 0)
                    {
                        lobbies.Remove(id);
                        return ok;
                    }
                    if (owner) lobby["owner"] = Id(members[0]);
                    Tell(lobby, new JsonObject { ["type"] = "LobbyChatUpdate_t" });
                    return ok;
                case "limit":
                case "type":
                    if (!owner) return no;
                    lobby[name] = Api.Int(req[name]);
                    return ok;
                case "data":
                    // Only the owner sets lobby data.
                    if (!owner) return no;
                    lobby["data"][(string)req["key"]] = (string)req["value"];
                    Tell(lobby, new JsonObject { ["type"] = "LobbyDataUpdate_t", ["m_ulSteamIDLobby"] = id, ["m_ulSteamIDMember"] = id, ["m_bSuccess"] = 1 });
                    return ok;
                case "member_data":
                    if (!member) return no;
                    var data = lobby["member_data"][user.ToString()] ?? (lobby["member_data"][user.ToString()] = new JsonObject());
                    data[(string)req["key"]] = (string)req["value"];
                    Tell(lobby, new JsonObject { ["type"] = "LobbyDataUpdate_t", ["m_ulSteamIDLobby"] = id, ["m_ulSteamIDMember"] = user, ["m_bSuccess"] = 1 });
                    return ok;
                case "chat":
                    if (!member) return no;
                    var chat = lobby["chat"].AsArray();
                    chat.Add(new JsonObject { ["user"] = user, ["body"] = (string)req["body"] });
                    Tell(lobby, new JsonObject { ["type"] = "LobbyChatMsg_t", ["m_ulSteamIDLobby"] = id, ["m_ulSteamIDUser"] = user, ["m_eChatEntryType"] = 0, ["m_iChatID"] = chat.Count - 1 });
                    return ok;
                case "lobby":
                    return lobby == null ? new JsonObject() : lobby.DeepClone().AsObject();
                case "lobby_of":
                    var friend = Id(req["friend"]);
                    return new JsonObject { ["lobby"] = lobbies.Where(l => l.Value["members"].AsArray().Any(m => Id(m) == friend)).Select(l => l.Key).FirstOrDefault() };
                case "callbacks":
                    told.Remove(user, out var callbacks);
                    return new JsonObject { ["callbacks"] = callbacks ?? new JsonArray() };
            }
            return no;
        }
    }
}
