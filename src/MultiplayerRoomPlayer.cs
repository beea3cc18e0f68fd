using Steamworks;

/// <summary>
/// One member of a lobby as SteamMultiplayer lists it: the Steam member, its name and the profile
/// it published under the member key "data".
/// </summary>
public class MultiplayerRoomPlayer
{
    public CSteamID playerId;
    public string playerName;
    public MultiplayerRoomPlayerData data;
    public bool isRoomOwner;
    public bool isMe;
}
