/*
 * Runs friends-only Steam lobbies for a shared session through a lazily created singleton
 * component. CreateRoom or JoinRoom stores caller callbacks and starts a Steam request. The
 * results arrive in OnLobbyCreated and OnLobbyEnter, which publish the local profile as JSON lobby
 * and member data. Lobby data and membership events rebuild currentRoom's player list, and chat
 * bytes are decoded and passed to the message callback. myUserData is null until SetUserData runs,
 * and it is read by the publishing, betting and search code. While searching, Update polls
 * friends' lobbies every five seconds and reports the list only when it changes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Steamworks;
using Newtonsoft.Json;
using RenriRia.CS;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;
using UnityEngine;

[DisallowMultipleComponent]
public class SteamMultiplayer : MonoBehaviour
{
    /// <summary>
    /// Set by Awake or OnEnable, and cleared in OnDisable only while it still points at this
    /// component.
    /// </summary>
    private static SteamMultiplayer s_instance;
    /// <summary>
    /// True only after Awake kept this instance; Update does nothing until then.
    /// </summary>
    private bool m_bInitialized = false;
    
    /// <summary>
    /// Routes lobby entry events to OnLobbyEnter; created in OnEnable and unregistered in
    /// OnDisable.
    /// </summary>
    protected Callback<LobbyEnter_t> m_LobbyEnter;
    /// <summary>
    /// Delivers each CreateLobby result to OnLobbyCreated; CreateRoom arms it with the call handle.
    /// </summary>
    private CallResult<LobbyCreated_t> OnLobbyCreatedCallResult;
    /// <summary>
    /// With no instance, builds a GameObject and adds this component. Awake then runs and sets
    /// s_instance, so later calls return that same component.
    /// </summary>
    public static SteamMultiplayer Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("SteamMultiplayer");
                return go.AddComponent<SteamMultiplayer>();
            }

            return s_instance;
        }
    }

    /// <summary>
    /// Reading this creates the component when none exists, and Awake sets the flag, so the first
    /// access already returns true.
    /// </summary>
    public static bool Initialized
    {
        get
        {
            return Instance.m_bInitialized;
        }
    }

    /// <summary>
    /// Send data changes and membership changes to ListLobbyPlayers through their handlers, and
    /// chat messages to OnLobbyChatMsg.
    /// </summary>
    protected Callback<LobbyDataUpdate_t> m_LobbyDataUpdate;
    protected Callback<LobbyChatUpdate_t> m_LobbyChatUpdate;
    protected Callback<LobbyChatMsg_t> m_LobbyChatMsg;

    /// <summary>
    /// Set by CreateRoom, JoinRoom and SearchFriendRoom; OnDisable clears the first three but not
    /// messageCallback.
    /// </summary>
    System.Action<List<MultiplayerRoom>> updateFriendRoomsAction;
    System.Action<MultiplayerRoom> joinRoomCallback;
    System.Action updateRoomCallback;
    System.Action<MultiplayerRoom, string> messageCallback;

    /// <summary>
    /// search turns on polling in Update; searchCooldown counts the seconds left before the next
    /// SearchRoom.
    /// </summary>
    bool search = false;
    float searchCooldown = 0;

    /// <summary>
    /// The last list given to updateFriendRoomsAction; null makes the next search report whatever
    /// it finds.
    /// </summary>
    List<MultiplayerRoom> friendRooms;
    /// <summary>
    /// Null outside a lobby; OnLobbyEnter sets it and LeaveRoom clears it.
    /// </summary>
    MultiplayerRoom currentRoom = null;
    /// <summary>
    /// The local profile that is serialized to lobby data.
    /// </summary>
    MultiplayerRoomPlayerData myUserData;

    void Awake()
    {
        // A duplicate destroys its own GameObject and returns before setting m_bInitialized, so
        // its Update does nothing.
        if (s_instance != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }

        s_instance = this;
        m_bInitialized = true;
    }

    /// <summary>
    /// Takes the singleton slot again if OnDisable had cleared it, then creates new callback
    /// objects on every enable.
    /// </summary>
    void OnEnable()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }

        m_LobbyEnter = Callback<LobbyEnter_t>.Create(OnLobbyEnter);

        m_LobbyDataUpdate = Callback<LobbyDataUpdate_t>.Create(OnLobbyDataUpdate);

        m_LobbyChatUpdate = Callback<LobbyChatUpdate_t>.Create(OnLobbyChatUpdate);

        m_LobbyChatMsg = Callback<LobbyChatMsg_t>.Create(OnLobbyChatMsg);

        OnLobbyCreatedCallResult = CallResult<LobbyCreated_t>.Create(OnLobbyCreated);
    }




    /// <summary>
    /// Drops the stored callbacks and unregisters the four lobby callbacks, so no lobby events
    /// reach a disabled component.
    /// </summary>
    public void OnDisable()
    {
        if (s_instance == this)
            s_instance = null;
        joinRoomCallback = null;
        updateRoomCallback = null;
        updateFriendRoomsAction = null;

        m_LobbyEnter.Unregister();
        m_LobbyDataUpdate.Unregister();
        m_LobbyChatUpdate.Unregister();
        m_LobbyChatMsg.Unregister();
    }

    public MultiplayerRoomPlayerData MyData => myUserData;

    void Update()
    {
        if (!m_bInitialized)
            return;

        // Example: SearchFriendRoom sets the cooldown to 0, so the next frame searches and resets
        // it to 5, and searches repeat about every 5 seconds while search stays true.
        if(search)
        {
            searchCooldown -= Time.deltaTime;
            if(searchCooldown <= 0)
            {
                SearchRoom();
                searchCooldown = 5;
            }
        }
    }

    /// <summary>
    /// Returns the saved bonus level, first resetting it to 0 when the saved time cannot be parsed
    /// or is more than Gacha.BonusGachaTime seconds old.
    /// </summary>
    int GetCurrentBaseBonusLevel()
    {
        long lastBonusTime = 0;
        if (long.TryParse(PlayerPrefs.GetString("LastBonusGachaTime", "0"), out lastBonusTime))
        {
            long bonusGachaTime = (long)Configure.GetFloat("Gacha.BonusGachaTime", 0f);
            // Unix time in whole UTC seconds, the same form UpdateBonusLevel saves.
            long timestamp = (long)System.DateTime.Now.ToUniversalTime().Subtract(new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
            // Both tests hold exactly when the save is older than the window. Example: with a
            // window of 3600, a save 4000 s old resets and one 1000 s old is kept.
            if (lastBonusTime < (timestamp - bonusGachaTime) || lastBonusTime + bonusGachaTime < timestamp)
            {
                lastBonusTime = 0;
            }
        }

        // Also reached when TryParse fails, because it sets lastBonusTime to 0. The emptied time
        // string then keeps later reads in the reset state.
        if (lastBonusTime == 0)
        {
            PlayerPrefs.SetInt("LastBonusGachaLevel", 0);
            PlayerPrefs.SetString("LastBonusGachaTime", string.Empty);
        }

        return PlayerPrefs.GetInt("LastBonusGachaLevel");
    }

    /// <summary>
    /// Saves the level with the current Unix time, which starts a new window for
    /// GetCurrentBaseBonusLevel. The lobby sees the level only at the next UpdateMyData.
    /// </summary>
    public void UpdateBonusLevel(int level)
    {
        myUserData.bonusLevel = level;
        PlayerPrefs.SetInt("LastBonusGachaLevel", level);
        long timestamp = (long)System.DateTime.Now.ToUniversalTime().Subtract(new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
        PlayerPrefs.SetString("LastBonusGachaTime", timestamp.ToString());
    }

    /// <summary>
    /// Replaces the whole profile, so bet returns to false and bonusLevel is reread from the saved
    /// prefs; nothing is sent to the lobby here.
    /// </summary>
    public void SetUserData(string name, long fangId, int homeLevel)
    {
        SteamMultiplayer steam = this;
        MultiplayerRoomPlayerData playerData = new MultiplayerRoomPlayerData();
        playerData.userId = UserData.Instance.Id;
        playerData.userCode = UserData.Instance.UserCode;
        playerData.env = WebApiManager.WEBAPI_ENV;
        playerData.deviceId = WebApiManager.DeviceId;
        playerData.name = name;
        playerData.fangCardId = fangId;
        playerData.homeLevel = homeLevel;
        playerData.demo = false;
        playerData.bonusLevel = GetCurrentBaseBonusLevel();
        steam.myUserData = playerData;
    }

    /// <summary>
    /// Stops friend search, stores the callbacks and requests a public lobby for one member;
    /// OnLobbyCreated later widens it.
    /// </summary>
    public void CreateRoom(Action<MultiplayerRoom> joinRoomCallback, Action updateRoomCallback, Action<MultiplayerRoom, string> messageCallback)
    {
        Debug.Log("Action Create ");
        search = false;
        this.joinRoomCallback = joinRoomCallback;
        this.updateRoomCallback = updateRoomCallback;
        this.messageCallback = messageCallback;
        SteamAPICall_t apiCall = SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypePublic, 1);
        OnLobbyCreatedCallResult.Set(apiCall);
    }

    /// <summary>
    /// Publishes the host profile under the lobby key "data", which friends read in SearchRoom.
    /// joinRoomCallback runs from OnLobbyEnter, not here; a failed creation gives it null.
    /// </summary>
    void OnLobbyCreated(LobbyCreated_t pCallback, bool bIOFailure)
    {
        Debug.Log("[" + LobbyCreated_t.k_iCallback + " - LobbyCreated] - " + pCallback.m_eResult + " -- " + pCallback.m_ulSteamIDLobby);
        if (bIOFailure || pCallback.m_eResult != EResult.k_EResultOK)
        {
            Debug.LogError("Lobby creation failed: " + pCallback.m_eResult + " -- " + bIOFailure);
            joinRoomCallback?.Invoke(null);
            return;
        }

        // CreateLobby allowed one member; the limit rises to 4 here and the lobby turns
        // friends-only.
        SteamMatchmaking.SetLobbyMemberLimit(new CSteamID(pCallback.m_ulSteamIDLobby), 4);
        SteamMatchmaking.SetLobbyType(new CSteamID(pCallback.m_ulSteamIDLobby), ELobbyType.k_ELobbyTypeFriendsOnly);

        string val = JsonConvert.SerializeObject(myUserData);
        SteamMatchmaking.SetLobbyData(new CSteamID(pCallback.m_ulSteamIDLobby), "data", val);
        Debug.LogWarning("SetLobbyData: " + val);
    }

    /// <summary>
    /// Throws for CSteamID.Nil before changing any state; otherwise stops search, stores the
    /// callbacks and asks Steam to join, with the outcome arriving in OnLobbyEnter.
    /// </summary>
    public void JoinRoom(CSteamID roomId, Action<MultiplayerRoom> joinRoomCallback, Action updateRoomCallback, Action<MultiplayerRoom, string> messageCallback)
    {
        Debug.Log("Action Join " + roomId);
        if (roomId == CSteamID.Nil)
        {
            throw new System.Exception("Cannot join an empty room");
        }

        search = false;

        this.joinRoomCallback = joinRoomCallback;
        this.updateRoomCallback = updateRoomCallback;
        this.messageCallback = messageCallback;

        SteamMatchmaking.JoinLobby(roomId);
    }

    /// <summary>
    /// Only the first entry builds currentRoom and fires joinRoomCallback. players stays null until
    /// ListLobbyPlayers runs, so BetCount, BonusLevel and IsOpen cannot be used before then. A
    /// refused entry gives joinRoomCallback null.
    /// </summary>
    void OnLobbyEnter(LobbyEnter_t pCallback)
    {
        Debug.Log("[" + LobbyEnter_t.k_iCallback + " - LobbyEnter] - " + pCallback.m_ulSteamIDLobby + " -- " + pCallback.m_rgfChatPermissions + " -- " + pCallback.m_bLocked + " -- " + pCallback.m_EChatRoomEnterResponse);
        if (pCallback.m_EChatRoomEnterResponse != (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
        {
            Debug.LogError("Lobby enter failed: " + pCallback.m_EChatRoomEnterResponse);
            joinRoomCallback?.Invoke(null);
            return;
        }

        // Later entries skip this block but still republish member data below.
        if (currentRoom == null)
        {
            string lobbyData = SteamMatchmaking.GetLobbyData(new CSteamID(pCallback.m_ulSteamIDLobby), "data");
            Debug.Log("get room data: " + lobbyData);

            currentRoom = new MultiplayerRoom()
            {
                id = new CSteamID(pCallback.m_ulSteamIDLobby),
                owner = SteamMatchmaking.GetLobbyOwner(new CSteamID(pCallback.m_ulSteamIDLobby)),
                playerCount = SteamMatchmaking.GetNumLobbyMembers(new CSteamID(pCallback.m_ulSteamIDLobby)),
            };

            joinRoomCallback?.Invoke(currentRoom);
        }

        // Needs myUserData set; other members read it in ListLobbyPlayers.
        UpdateMyData();
    }

    /// <summary>
    /// Always stops search; with no room it returns without calling Steam, and the stored callbacks
    /// stay.
    /// </summary>
    public void LeaveRoom()
    {
        Debug.Log("Leave Room");
        search = false;

        if (currentRoom == null)
            return;

        SteamMatchmaking.LeaveLobby(currentRoom.id);
        currentRoom = null;
    }

    /// <summary>
    /// Writes myUserData as JSON under this member's "data" key; currentRoom must be non-null
    /// because its id is read.
    /// </summary>
    void UpdateMyData()
    {
        SteamMatchmaking.SetLobbyMemberData(
            currentRoom.id,
            "data",
            Newtonsoft.Json.JsonConvert.SerializeObject(myUserData));
        Debug.LogWarning("UpdateMyData");
    }

    /// <summary>
    /// A zero cooldown makes the next Update search at once, and the null list makes even an empty
    /// first result reach updateAction.
    /// </summary>
    public void SearchFriendRoom(Action<List<MultiplayerRoom>> updateAction)
    {
        searchCooldown = 0;
        friendRooms = null;
        updateFriendRoomsAction = updateAction;
        search = true;
    }

    public void StopSearchingFriendRoom()
    {
        search = false;
        updateFriendRoomsAction = null;
    }

    /// <summary>
    /// Looks for a lobby in each immediate friend's game info and reads its "data" key as the owner
    /// profile. Lobbies whose env differs, ignoring case, are dropped.
    /// </summary>
    void SearchRoom()
    {
        List<MultiplayerRoom> resultRooms = new List<MultiplayerRoom>();

        int friends = SteamFriends.GetFriendCount(EFriendFlags.k_EFriendFlagImmediate);
        for (int i = 0; i < friends; i++)
        {
            FriendGameInfo_t friendGameInfo = new FriendGameInfo_t();
            CSteamID steamIDFriend = SteamFriends.GetFriendByIndex(i, EFriendFlags.k_EFriendFlagImmediate);
            SteamFriends.GetFriendGamePlayed(steamIDFriend, out friendGameInfo);

            var friendName = SteamFriends.GetFriendPersonaName(steamIDFriend);

            Debug.Log($"List my friend {{ nickname: {friendName}, friendId{steamIDFriend}, m_gameID: {friendGameInfo.m_gameID}, m_steamIDLobby:{friendGameInfo.m_steamIDLobby}}}");
            if (friendGameInfo.m_steamIDLobby.IsValid())
            {
                CSteamID owner = SteamMatchmaking.GetLobbyOwner(friendGameInfo.m_steamIDLobby);
                int mems = SteamMatchmaking.GetNumLobbyMembers(friendGameInfo.m_steamIDLobby);
                // RequestLobbyData answers later, so GetLobbyData can still be empty here. The
                // lobby then gets a blank profile, whose empty env passes the check below only if
                // this player's env is empty too.
                SteamMatchmaking.RequestLobbyData(friendGameInfo.m_steamIDLobby);
                string dataJson = SteamMatchmaking.GetLobbyData(friendGameInfo.m_steamIDLobby, "data");


                MultiplayerRoomPlayerData ownerData;
                if (!string.IsNullOrEmpty(dataJson))
                {
                    ownerData = JsonConvert.DeserializeObject<MultiplayerRoomPlayerData>(dataJson);
                    Debug.Log("get owner data: " + ownerData);
                }
                else
                {
                    ownerData = new MultiplayerRoomPlayerData();
                }

                if (!string.Equals(ownerData.env, SteamMultiplayer.Instance.MyData.env, StringComparison.InvariantCultureIgnoreCase))
                {
                    Debug.LogWarning($"lobby {dataJson} ignored, different env [{ownerData.env} != {SteamMultiplayer.Instance.MyData.env}]");
                    continue;
                }

                resultRooms.Add(new MultiplayerRoom()
                {
                    id = friendGameInfo.m_steamIDLobby,
                    owner = owner,
                    playerCount = mems,
                    ownerData = ownerData
                });
            }
        }

        // MultiplayerRoom.Equals compares only id, owner and playerCount, so a change in the owner
        // profile alone is not reported.
        if (!CompareEqual(resultRooms, friendRooms))
        {
            friendRooms = resultRooms;

            updateFriendRoomsAction?.Invoke(friendRooms);
        }
    }

    /// <summary>
    /// Clears the bet, sets demo and rereads the saved bonus level, then publishes; while any
    /// member has demo set, IsOpen is false.
    /// </summary>
    public void GachaStart()
    {
        myUserData.bet = false;
        myUserData.demo = true;
        myUserData.bonusLevel = GetCurrentBaseBonusLevel();
        UpdateMyData();
    }

    /// <summary>
    /// Clears demo and publishes; bet and bonusLevel keep their values.
    /// </summary>
    public void GachaFinish()
    {
        myUserData.demo = false;
        UpdateMyData();
    }

    /// <summary>
    /// Once published, a true bet adds 1 to BetCount for every member.
    /// </summary>
    public void Bet(bool val)
    {
        myUserData.bet = val;
        UpdateMyData();
    }

    /// <summary>
    /// Sends the text as UTF-8 lobby chat; currentRoom must be set, and receivers read at most 4096
    /// bytes.
    /// </summary>
    public void SendCommand(string data)
    {
        var dataBytes = System.Text.Encoding.UTF8.GetBytes(data);
        SteamMatchmaking.SendLobbyChatMsg(currentRoom.id, dataBytes, dataBytes.Length);
    }

    /// <summary>
    /// Rebuilds currentRoom.players from each member's "data" JSON. Members that have not published
    /// yet are skipped, so playerCount can be lower than Steam's member count.
    /// </summary>
    void ListLobbyPlayers()
    {
        if (currentRoom == null)
            return;

        CSteamID owner = SteamMatchmaking.GetLobbyOwner(currentRoom.id);
        List<MultiplayerRoomPlayer> players = new List<MultiplayerRoomPlayer>();
        for (int j = 0; j < SteamMatchmaking.GetNumLobbyMembers(currentRoom.id); j++)
        {
            CSteamID currentMember = SteamMatchmaking.GetLobbyMemberByIndex(currentRoom.id, j);
            string dataJson = SteamMatchmaking.GetLobbyMemberData(currentRoom.id, currentMember, "data");
            if (string.IsNullOrEmpty(dataJson))
                continue;

            MultiplayerRoomPlayerData data = JsonConvert.DeserializeObject<MultiplayerRoomPlayerData>(dataJson);
            // This client's own entry is found by deviceId, not by Steam id.
            bool isMe = this.myUserData.deviceId == data.deviceId;
            players.Add(new MultiplayerRoomPlayer()
            {
                playerId = currentMember,
                playerName = data.name,
                data = data,
                isRoomOwner = owner == currentMember,
                isMe = isMe
            });
        }

        // When ownership has moved and this client is the new owner, it copies its profile to the
        // lobby "data" key that SearchRoom reads.
        if (currentRoom.owner != owner)
        {
            currentRoom.owner = owner;

            Debug.Log("Update current owner changed to " + currentRoom.owner);

            // update owner and send to others data if must

            MultiplayerRoomPlayer me = players.FirstOrDefault(x => x.isRoomOwner && x.isMe);
            if (me != null)
            {
                var dataJson = JsonConvert.SerializeObject(myUserData);
                SteamMatchmaking.SetLobbyData(currentRoom.id, "data", dataJson);
                Debug.Log($"I am the new owner {dataJson}");
            }
        }

        MultiplayerRoomPlayer[] val = players.ToArray();
        currentRoom.players = val;
        currentRoom.playerCount = players.Count;

        // Runs after every rebuild, whether or not anything changed.
        updateRoomCallback?.Invoke();
    }

    void OnLobbyDataUpdate(LobbyDataUpdate_t pCallback)
    {
        Debug.Log("[" + LobbyDataUpdate_t.k_iCallback + " - LobbyDataUpdate] - " + pCallback.m_ulSteamIDLobby + " -- " + pCallback.m_ulSteamIDMember + " -- " + pCallback.m_bSuccess);
        // Updates that arrive outside a room are ignored; any change, including member data,
        // rebuilds the whole list.
        if (currentRoom == null)
            return;
        ListLobbyPlayers();
    }

    void OnLobbyChatUpdate(LobbyChatUpdate_t pCallback)
    { 
        // Join and leave events rebuild the list; ListLobbyPlayers returns at once when there is
        // no room.
        ListLobbyPlayers();
    }

    /// <summary>
    /// Text over 4096 bytes is cut off. Only the bytes returned by Steam are decoded.
    /// </summary>
    void OnLobbyChatMsg(LobbyChatMsg_t pCallback)
    {
        Debug.Log("[" + LobbyChatMsg_t.k_iCallback + " - LobbyChatMsg] - " + pCallback.m_ulSteamIDLobby + " -- " + pCallback.m_ulSteamIDUser + " -- " + pCallback.m_eChatEntryType + " -- " + pCallback.m_iChatID);

        // Fixed buffer; the log below decodes all of it, while the callback gets only the first
        // res bytes, or none when res is negative.
        byte[] Data = new byte[4096];
        var res = SteamMatchmaking.GetLobbyChatEntry(new CSteamID(pCallback.m_ulSteamIDLobby), (int)pCallback.m_iChatID, out CSteamID ChatSteamIdReceived, Data, Data.Length, out EChatEntryType EChatEntryTypeReceived);

        Debug.Log("GetLobbyChatEntry(" + new CSteamID(pCallback.m_ulSteamIDLobby) + ", " + (int)pCallback.m_iChatID + ", out SteamIDUser, Data, Data.Length, out ChatEntryType) : "
            + res + " -- " + ChatSteamIdReceived + " -- " + System.Text.Encoding.UTF8.GetString(Data) + " -- " + EChatEntryTypeReceived);

        messageCallback?.Invoke(currentRoom, System.Text.Encoding.UTF8.GetString(Data, 0, Math.Max(res, 0)));
    }


    bool CompareEqual(MultiplayerRoomPlayer[] a, MultiplayerRoomPlayer[] b)
    {
        if (a == null || b == null)
            return false;
        if (a.Length != b.Length)
            return false;
        for (int i = 0; i < a.Length; i++)
            if (!Equals(a[i], b[i]))
                return false;
        return true;
    }

    /// <summary>
    /// Null on either side counts as a difference; otherwise both lists must hold equal rooms in
    /// the same order.
    /// </summary>
    bool CompareEqual(List<MultiplayerRoom> a, List<MultiplayerRoom> b)
    {
        if (a == null || b == null)
            return false;
        if (a.Count != b.Count)
            return false;
        for (int i = 0; i < a.Count; i++)
            if (!Equals(a[i], b[i]))
                return false;
        return true;
    }
}

/// <summary>
/// Profile exchanged as JSON in lobby and member data; the initial values are what a blank profile
/// from SearchRoom carries.
/// </summary>
[Serializable]
public class MultiplayerRoomPlayerData
{
    [JsonProperty]
    public int userId = 0;

    [JsonProperty]
    public int userCode = 0;

    [JsonProperty]
    public string name = string.Empty;

    /// <summary>
    /// Compared case-insensitively in SearchRoom to filter friends' lobbies.
    /// </summary>
    [JsonProperty]
    public string env = string.Empty;

    /// <summary>
    /// Used by ListLobbyPlayers to find this client's own entry.
    /// </summary>
    [JsonProperty]
    public string deviceId = string.Empty;

    [JsonProperty]
    public long fangCardId = 1;

    [JsonProperty]
    public int homeLevel = 1;

    [JsonProperty]
    public bool bet = false;

    [JsonProperty]
    public bool demo = false;

    [JsonProperty]
    public int bonusLevel = 0;

    public override string ToString()
    {
        return $"[MultiplayerRoomPlayerData name: {name}, env: {env}, userId: {userId}, userCode: {userCode}, fang:{fangCardId}, home:{homeLevel}, bet:{bet}, bonusLevel:{bonusLevel}]";
    }
}

/// <summary>
/// Room snapshot: SearchRoom fills ownerData for friends' lobbies, and ListLobbyPlayers fills
/// players for the joined room.
/// </summary>
public class MultiplayerRoom
{
    public CSteamID id;
    public CSteamID owner;
    /// <summary>
    /// Holds only members that published data, in Steam member order.
    /// </summary>
    public MultiplayerRoomPlayer[] players;
    public int playerCount;
    public MultiplayerRoomPlayerData ownerData = new MultiplayerRoomPlayerData();

    public int BetCount => players.Sum(x => x.data.bet ? 1 : 0);

    /// <summary>
    /// Highest member bonusLevel plus the bet count, kept between 0 and 10. Example: levels 2 and 5
    /// with 3 bets give 8, and level 9 with 2 bets gives 10; Max throws on an empty array.
    /// </summary>
    public int BonusLevel
    {
        get
        {
            int max = players.Max(x => x.data.bonusLevel);
            return Math.Max(Math.Min(max + BetCount, 10),0);
        }
    }

    /// <summary>
    /// False while any player has demo set or when at most one player is listed; an empty array
    /// also gives false.
    /// </summary>
    public bool IsOpen
    {
        get
        {
            if (players.Any(x => x.data.demo))
                return false;

            if (players.Length <= 1)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Compares id, owner and playerCount only; null gives false, and a non-room object makes the
    /// cast throw.
    /// </summary>
    public override bool Equals(object obj)
    {
        var other = (MultiplayerRoom)obj;
        if (other == null)
            return false;
        return this.id == other.id && this.owner == other.owner && this.playerCount == other.playerCount;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        return $"[MultiplayerRoom id: {id}, owner:{owner}, players: {playerCount}/4]";
    }
}
