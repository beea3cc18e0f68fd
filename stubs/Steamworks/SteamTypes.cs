// Stands in for Steamworks.NET's id types, enums and callback structs: only the members the game
// reads. The enum values and callback numbers are the stand-in's own.
namespace Steamworks
{
    public struct CSteamID
    {
        public static readonly CSteamID Nil = new CSteamID();

        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }

        public bool IsValid()
        {
            return m_SteamID != 0;
        }

        public static bool operator ==(CSteamID x, CSteamID y)
        {
            return x.m_SteamID == y.m_SteamID;
        }

        public static bool operator !=(CSteamID x, CSteamID y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is CSteamID id && this == id;
        }

        public override int GetHashCode()
        {
            return m_SteamID.GetHashCode();
        }

        public override string ToString()
        {
            return m_SteamID.ToString();
        }
    }

    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong value)
        {
            m_SteamAPICall = value;
        }
    }

    public enum EResult
    {
        k_EResultOK,
    }

    public enum ELobbyType
    {
        k_ELobbyTypeFriendsOnly,
        k_ELobbyTypePublic,
    }

    public enum EChatEntryType
    {
        k_EChatEntryTypeChatMsg,
    }

    public enum EChatRoomEnterResponse
    {
        k_EChatRoomEnterResponseSuccess,
        k_EChatRoomEnterResponseDoesntExist,
        k_EChatRoomEnterResponseFull,
    }

    public enum EFriendFlags
    {
        k_EFriendFlagImmediate,
    }

    public struct FriendGameInfo_t
    {
        public ulong m_gameID;
        public CSteamID m_steamIDLobby;
    }

    /// <summary>The answer to SteamMatchmaking.CreateLobby.</summary>
    public struct LobbyCreated_t
    {
        public const int k_iCallback = 1;
        public EResult m_eResult;
        public ulong m_ulSteamIDLobby;
    }

    /// <summary>Posted when the local user enters a lobby, or fails to.</summary>
    public struct LobbyEnter_t
    {
        public const int k_iCallback = 2;
        public ulong m_ulSteamIDLobby;
        public uint m_rgfChatPermissions;
        public bool m_bLocked;
        /// <summary>An EChatRoomEnterResponse.</summary>
        public uint m_EChatRoomEnterResponse;
    }

    /// <summary>Posted when lobby data (m_ulSteamIDMember == the lobby) or a member's data changes.</summary>
    public struct LobbyDataUpdate_t
    {
        public const int k_iCallback = 3;
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDMember;
        public byte m_bSuccess;
    }

    /// <summary>Posted when a member enters or leaves a lobby; the game reads no field of it.</summary>
    public struct LobbyChatUpdate_t
    {
    }

    /// <summary>Posted for each chat message sent to a lobby; SteamMatchmaking.GetLobbyChatEntry reads it.</summary>
    public struct LobbyChatMsg_t
    {
        public const int k_iCallback = 4;
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDUser;
        /// <summary>An EChatEntryType.</summary>
        public byte m_eChatEntryType;
        public uint m_iChatID;
    }
}
