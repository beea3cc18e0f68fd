/*
 * Lists friend gacha rooms found over Steam, lets the player create or join one, and applies gacha
 * results that arrive as room messages. Start waits for UserData, registers the player's name,
 * first equipped fang and house level, then starts the room search. The search callback rebuilds
 * the buttons only when the room ids change. Joining or creating hands the room to FriendGachaRoom
 * and stops the search. Messages are routed by their "command" field; a "gacha" message builds the
 * result tiles, updates emeralds and stack items, starts the reveal and raises the bonus level.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using System.Linq;

public class FriendGachaRoomListManager : MonoBehaviour {
    /// <summary>
    /// Lowest house level allowed to create a room.
    /// </summary>
    private const int minHomeLv = 10;
    public FriendGachaRoomManager FriendGachaRoom;

    private List<GameObject> roomButtons = new List<GameObject>();

    //The button to press and show infos
    public GameObject RoomButtonBase;
    GameObject infoButton;
    string infoUrl;

    bool isReady = false;

    /// <summary>
    /// While either flag is set, further join or create requests are ignored until the first one
    /// answers.
    /// </summary>
    bool joining = false;
    bool creating = false;

    public GameObject waitingDialog;//Popup informing the user while searching
    public GameObject friendGachaPanel;

    IEnumerator Start()
    {
        waitingDialog.SetActive(false);

        //Gotta wait for user data before hand shaking
        while(!RenriRia.CS.Singleton<UserData>.Instance.IsReady){
            // Polls once per frame; prepareClient reads the player's data, so it must not run
            // earlier.
            yield return null;
        }

        prepareClient();
        connectRoomList();

        isReady = true;
    }

    private void prepareClient()
    {
        // EquipFangs[0] needs at least one equipped fang.
        SteamMultiplayer.Instance.SetUserData(
            RenriRia.CS.Singleton<UserData>.Instance.Name,
            RenriRia.CS.Singleton<UserData>.Instance.EquipFangs[0].CardId,
            RenriRia.CS.Singleton<UserData>.Instance.HouseLevel
        );
    }

    public void connectRoomList() {
        SteamMultiplayer.Instance.SearchFriendRoom((rooms) => {
            bool unchanged = true;
            // The list counts as unchanged only with the same length and the same ids in the same
            // order as the button names; ids A, B against buttons B, A count as a change.
            if (rooms.Count == roomButtons.Count)
            {
                for (int i = 0; i < rooms.Count; i++)
                {
                    if (rooms[i].id.ToString() != roomButtons[i].name)
                    {
                        unchanged = false;
                    }
                }
            }
            else
            {
                unchanged = false;
            }
            if (unchanged) return;

            // Any change destroys and rebuilds every button.
            foreach (GameObject b in roomButtons)
            {
                Destroy(b);
            }
            roomButtons.Clear();
            foreach (MultiplayerRoom room in rooms)
            {
                makeRoomButton(room.id.ToString(), room);
            }
        });
    }

    void OnDisable()
    {
        // Hiding this list stops the search and removes the buttons.
        CloseRoomList();
    }

    void makeRoomButton(string room_key, MultiplayerRoom room)
    {
        int no = roomButtons.Count;
        int monsterCardId = (int)room.ownerData.fangCardId;
        GameObject newButton = GameObject.Instantiate(RoomButtonBase);
        newButton.SetActive(true);
        newButton.transform.parent = this.gameObject.transform;
        // Buttons stack 120 units apart by index, so the third sits at y = -240.
        newButton.transform.localPosition = new Vector3(0, -120 * no, 0);
        newButton.transform.localScale = Vector3.one;
        // The name carries the room id, which JoinRoom reads back from the pressed button.
        newButton.name = room_key;

        var objUserName = newButton.transform.FindChild("Label(UserName)").gameObject;
        objUserName.GetComponent<UILabel>().text = room.ownerData.name;

        var objHomeLevel = newButton.transform.FindChild("Sprite(HomeLevel)/Label").gameObject;
        objHomeLevel.GetComponent<UILabel>().text = room.ownerData.homeLevel.ToString();

        var objMonster = newButton.transform.FindChild("Button(Monster01)").gameObject;
        objMonster.GetComponent<MonsterButton>().SetMonster(0, MonsterFang.GetDummyMonsterFang(monsterCardId), true, false);

        roomButtons.Add(newButton);
    }

    private void OnMessage(MultiplayerRoom room, string data)
    {
        Debug.Log("Message Received: " + data);
        var _json = JObject.Parse(data);
        
        if (_json["command"].ToString() == "gacha")
        {
            OnGacha(room, _json);
            return;
        }

        if (_json["command"].ToString() == "kick")
        {
            OnKick(room, _json);   
            return;
        }

        // Any command other than gacha or kick throws.
        throw new Exception("Unknown command " + _json);
    }

    private void OnKick(MultiplayerRoom room, JObject json)
    {
        Debug.Log("Command :: OnKick : " + json);
        var userId = json["user"].ToString();
        var me = room.players.FirstOrDefault((x) => x.isMe);

        // Compares the "user" field with this player's device id, so only the named player leaves.
        if (me != null && me.data.deviceId == userId)
        {
            Debug.Log("I'm being kicked !");
            FriendGachaRoom.ExitRoom();
        }
    }

    private void OnGacha(MultiplayerRoom room, JObject json)
    {
        Debug.Log("Command :: OnGacha : " + json);

        UserData user = Singleton<UserData>.Instance;
        HomeManager homeManager = MonoSingleton<HomeManager>.Instance;

        //Parse event data
        int betCount = json["bet_count"].ToObject<int>();
        int bonusLevel = json["bonus_level"].ToObject<int>();

        //Prepare fangs result
        homeManager.friendGachaFangs.Clear();
        homeManager.friendGachaFangsIndex = 0;

        //Parse list of users
        foreach (var _user in json["users"])
        {
            var userId = _user["user_id"].ToObject<int>();
            // Only this player's entry makes tiles; each fang gets the next index 0, 1, 2..., in
            // the rising order MakeResultHokora needs.
            if(userId == Singleton<UserData>.Instance.Id)
            {
                //This is me
                var _fangs = JsonUtil.Deserialize<List<FriendLotResult.FangInfo>>(_user["fangs"]);
                
                //Add up Fang Results into userdata and home manager
                foreach (var fangInnerJson in _fangs)
                {
                    user.Fangs.Add(fangInnerJson.Fang);
                    homeManager.friendGachaFangs.Add(fangInnerJson);
                    FriendGachaRoom.GachaResultController.MakeResultHokora(homeManager.friendGachaFangs.Count-1, fangInnerJson.DrawerName, fangInnerJson.Type, fangInnerJson.Fang, fangInnerJson.IsFirstLot);                    
                }
            }
        }

        var users = JsonUtil.Deserialize<List<FriendLotResult.UserInfo>>(json["users"]);
        //prepare Hokora open animation
        homeManager.now_friend_gacha_play = true;
        homeManager.friendRoom = FriendGachaRoom;

        //Update Changed User Data
        FriendLotResult.UserInfo myUserData = users.First((u) => u.UserId == user.Id);
        user.Emerald = myUserData.Emerald;
        user.UpdateStackItem(myUserData.StackItem);

        var me = room.players.FirstOrDefault((x) => x.isMe);

        // A gacha event is rejected unless this player is in the room's player list.
        if (me == null) throw new NullReferenceException("Received gacha event without being in the lobby");

        //Start the show !!! ==================================================================
        FriendGachaRoom.GachaResultController.StartOpenHokora(bonusLevel);

        //Update our local bonus level/clicks;
        SteamMultiplayer.Instance.UpdateBonusLevel(me.data.bonusLevel + betCount);
        SteamMultiplayer.Instance.GachaStart();

        //Update User Data (including stackItems) 
        homeManager.RefreshUserData();

        //Reset Bet count, and update button texts.
        FriendGachaRoom.ClearBet();
    }

    public void JoinRoom() {
        
        if (joining || creating) return;

        friendGachaPanel.SetActive(false);

        joining = true;
        // The pressed button's name is parsed back into the Steam room id.
        CSteamID roomId = new CSteamID(ulong.Parse(UIButton.current.name));

        // Callbacks: the join result, then room data updates, then incoming messages.
        SteamMultiplayer.Instance.JoinRoom(
            roomId,
            (room) => {
                // A refused entry (the room is gone or full) gives no room: the list comes back.
                if (room == null) {
                    joining = false;
                    friendGachaPanel.SetActive(true);
                    connectRoomList();
                    return;
                }
                FriendGachaRoom.OpenRoom(room, this);
                joining = false;
                CloseRoomList();
            },
            () =>
            {
                FriendGachaRoom.UpdateRoomData();
            },
            OnMessage
        );
    }

    public void CreateRoom() {

        if (joining || creating) return;

        // Players below the minimum house level get an error dialog whose callback opens the
        // emerald shop.
        if (RenriRia.CS.Singleton<UserData>.Instance.HouseLevel < minHomeLv)
        {
            string msgTitle = StringManager.T("System:ERROR");
            string msgBody = StringManager.T("System:BUY_TICKET_NOT_ENOUGH_HOME_LEVEL", minHomeLv);
            CommonDialog.Instance.Open(msgTitle, msgBody, (_) => { PortableEmeraldShopManager.Instance.Open(true); }, "DEFAULT_CLOSE");
            return;
        }

        friendGachaPanel.SetActive(false);
        creating = true;
        SteamMultiplayer.Instance.CreateRoom((room) =>
        {
            // A failed creation gives no room: the list comes back.
            if (room == null) {
                creating = false;
                friendGachaPanel.SetActive(true);
                connectRoomList();
                return;
            }
            FriendGachaRoom.OpenRoom(room, this);
            creating = false;
            CloseRoomList();
        }, 
        () =>
        {
            FriendGachaRoom.UpdateRoomData();
        },OnMessage);
    }

    public void CloseRoomList() {
        // Stops searching and clears every room button.
        SteamMultiplayer.Instance.StopSearchingFriendRoom(); 

        foreach (GameObject b in roomButtons)
        {
            Destroy(b);
        }
        roomButtons.Clear();
    }

}
