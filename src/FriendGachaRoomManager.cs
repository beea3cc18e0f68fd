/*
 * Runs a friend gacha room screen, rebuilding one player plate per room member from the shared
 * MultiplayerRoom. OpenRoom stores the room and list manager, and UpdateRoomData redraws plates,
 * bonus level, button states and cost labels from that room. Bets, draws, kicks and leaving go out
 * through SteamMultiplayer. The draw result from the web API is rebroadcast to the room as a
 * "gacha" command. myPlayerPlate and is_ticket_use are set during the redraw and read later by
 * BetGacha and ClearBet, so UpdateRoomData must run before betting.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;

public class FriendGachaRoomManager : MonoBehaviour
{
	private MultiplayerRoom Room;
	/// <summary>
	/// Both bonus fields hold -1 until UpdateRoomData first fills them from the room.
	/// </summary>
	private int nowBonusGachaCount = -1;
	private int nowBonusGachaLevel = -1;
	/// <summary>
	/// Device id of the player to kick. SetKickUser sets it and KickUser sends it.
	/// </summary>
	private string kick_user_device_id = string.Empty;

	public GameObject customButton;

	[Header("Objects")]
	public GameObject PlayerButtonBase;
	public GameObject BetButton;
	public GameObject GoButton;
	public FriendGachaResultController GachaResultController;

	public GameObject SpriteEmerald;
	public GameObject SpriteTicket;

	public UILabel LabelUser;
	public UILabel LabelEmerald;
	public UILabel LabelTicket;
	public UILabel labelBonusLevel;

	/// <summary>
	/// Plates made for the current room state. UpdateRoomData destroys and recreates all of them on
	/// each call.
	/// </summary>
	private readonly List<GameObject> playerButtons = new List<GameObject>();
	private FriendGachaRoomListManager		gachaList;
	private GameObject						myPlayerPlate;
	private int								nowBonusGachaLevelBase;

	[Space]
	public GameObject	dialogLeaveConfirm;

	public UILabel		labelNewMeetNum;


	/// <summary>
	/// Stack item id whose count decides whether a bet is paid by ticket instead of emeralds.
	/// </summary>
	const int			friend_ticket_id	= 1006;
	/// <summary>
	/// Bet costs shown on the cost labels and subtracted from the displayed balances while the
	/// local player has a bet placed.
	/// </summary>
	const int ticketNum = 1;
	const int emeraldNum = 5;

	/// <summary>
	/// True while the user holds at least one ticket. It lets BetGacha skip the emerald shortfall
	/// check.
	/// </summary>
	bool is_ticket_use = false;

    public GameObject objLimitLevel;

    public GameObject friendGachaPanel;
    
    public UILabel ticketNumLabel;
    public UILabel emeraldNumLabel;

	public void OpenRoom(MultiplayerRoom room, FriendGachaRoomListManager gachaList) {
		SoundManager.PlaySE("button_on");
		this.Room = room;
		this.gachaList = gachaList;
		this.gameObject.SetActive(true);
		// Resets the bet button to its un-bet look, because a reopened room starts without a local
		// bet.
		this.ClearBet();

        int necessaryLevel = Configure.GetInt("Gacha.FriendGachaHomeLevelLimit", 1);
		string necessaryLevelMessage = Configure.Get("Gacha.FriendGachaHomeLevelLimitMessage", string.Empty);
        if (RenriRia.CS.Singleton<UserData>.Instance.HouseLevel < necessaryLevel)
        {
            // Literal backslash-n sequences in the configured message become real line breaks.
            this.objLimitLevel.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = necessaryLevelMessage.Replace(@"\n", "\n");
            this.objLimitLevel.SetActive(true);
        }
        else
        {
            this.objLimitLevel.SetActive(false);
        }
	}

	public void UpdateRoomData() {
		foreach (var player in playerButtons) {
			UnityEngine.Object.Destroy(player);
		}
		playerButtons.Clear();
			
		var localPlayer = this.Room.players.FirstOrDefault(x => x.isMe);
		// If the local player is not in the room, the plate list stays empty and nothing else on
		// the screen is refreshed.
		if (localPlayer == null) {
			return;
		}
		int bon = 0;

		foreach(var gpl in Room.players) {
			// The room's base level is the highest bonusLevel among the players.
			if (bon < gpl.data.bonusLevel) bon = gpl.data.bonusLevel;
			var playerButton = makePlayerButton(gpl);
			playerButton.transform.FindChild("Sprite(Bet)").gameObject.SetActive(gpl.data.bet);
			playerButton.transform.FindChild("Sprite(OwnerFrame)").gameObject.SetActive(gpl.isRoomOwner);
			var info = playerButton.transform.FindChild("Button(Info)").gameObject;
			// Only the room owner sees the info button, and only on other players' plates.
			info.SetActive(localPlayer.isRoomOwner && !gpl.isMe);
			// The handler does not capture gpl. SetKickUser finds the target from the clicked
			// button's parent, which makePlayerButton named after the player's deviceId.
			EventDelegate.Add(info.GetComponent<UIButton>().onClick, () => {
				this.SetKickUser();
				this.KickUser();
			});
		}
		LabelUser.text = StringManager.T("System:FRIEND_GACHA_ROOM_USERS", Room.playerCount);
		GoButton.SetActive(localPlayer.isRoomOwner);

		this.nowBonusGachaCount = Room.BetCount;
		nowBonusGachaLevelBase = bon;
		// Each bet adds one level, capped at 10. For example, base 3 with 4 bets gives 7, and base
		// 9 with 4 bets gives 13, shown as 10.
		nowBonusGachaLevel = nowBonusGachaLevelBase + this.nowBonusGachaCount;
		if (nowBonusGachaLevel > 10) {
			nowBonusGachaLevel = 10;
		}
		labelBonusLevel.text = "" + nowBonusGachaLevel;

		this.BetButton.GetComponent<UIButton>().isEnabled = Room.IsOpen;
		// These conditions match the early returns in DrawGacha: at least one bet, the local
		// owner, and more than one player.
		bool enableGO = Room.BetCount > 0 && localPlayer.isRoomOwner && Room.players.Length > 1;
		this.GoButton.GetComponent<UIButton>().isEnabled = enableGO;

		this.CheckFriendTicket();
		this.CheckFriendInfo();
	}

	public void OnOpenConfirm ()
	{
		SoundManager.PlaySE("button_on");
		dialogLeaveConfirm.SetActive(true);
	}

	public void OnCloseConfirm ()
	{
		SoundManager.PlaySE("button_on");
		dialogLeaveConfirm.SetActive(false);
	}

	public void ExitRoom() {
		SteamMultiplayer.Instance.LeaveRoom();
		SoundManager.PlaySE("button_on");
		dialogLeaveConfirm.SetActive(false);

        this.friendGachaPanel.SetActive(true);
		this.gameObject.SetActive(false);
		// gachaList may be null if OpenRoom was never called. Otherwise the room list reconnects
		// so it shows current rooms again.
		if (this.gachaList != null) {
			gachaList.connectRoomList();
		}
	}

	public void BetGacha() {
		var localPlayer = this.Room.players.FirstOrDefault(x => x.isMe);
		if (localPlayer == null) {
			return;
		}
		// A missing emerald balance blocks only placing a bet, not cancelling one. It does not
		// apply when a ticket is held. This check runs before the room-open check, so the dialog
		// can appear even in a closed room.
		if (!localPlayer.data.bet && !this.is_ticket_use && RenriRia.CS.Singleton<UserData>.Instance.Emerald < emeraldNum) {
			SoundManager.PlaySE("button_on");
			MonoSingleton<HomeManager>.Instance.OpenNoEmeraldDialog();
			return;
		}
		if (!this.Room.IsOpen) {
			return;
		}

		// Sends the opposite of the current bet flag, so each tap toggles the bet. The branches
		// below update the button face from the flag as read here.
		SteamMultiplayer.Instance.Bet(!localPlayer.data.bet);
		if (!localPlayer.data.bet) {
			SoundManager.PlaySE("equipItem");
			BetButton.transform.FindChild("Background/Sprite(Hokora)").gameObject.SetActive(false);
			BetButton.transform.FindChild("Background/Label(Cancel)").gameObject.SetActive(true);
		}
		else {
			SoundManager.PlaySE("cancel");
			BetButton.transform.FindChild("Background/Sprite(Hokora)").gameObject.SetActive(true);
			BetButton.transform.FindChild("Background/Label(Cancel)").gameObject.SetActive(false);
			
			// Only cancelling hides the local plate's bet marker. The marker is shown again by
			// UpdateRoomData through data.bet.
			myPlayerPlate.transform.FindChild("Sprite(Bet)").gameObject.SetActive(false);
		}
	}

	public void DrawGacha() {
		var localPlayer = Room.players.FirstOrDefault(x => x.isMe);
		if (localPlayer == null) {
			return;
		}
		SoundManager.PlaySE("button_on");
		var json_users = new JObject();
		foreach(var gpl in Room.players) {
			// Keys each player's bet flag by userCode as a string.
			json_users["" + gpl.data.userCode] = new JObject() { { "bet", gpl.data.bet } };
		}
		var json = new JObject() { { "users", json_users }, { "level", Room.BonusLevel } };
		// Needs at least two players and at least one bet before any request or tracking event is
		// made.
		if (json_users.Count <= 1) return;
		if (Room.BetCount <= 0) return;
		
		FiveRocks.TrackEvent("gacha", "friend", json_users.Count.ToString(), Room.BetCount.ToString(), 1);
		MonoAutoSingleton<WebApiManager>.instance.Request("lot/draw_with_friend", json, (_res) => {
			// 各ユーザには自分のfangだけを残す
			foreach(var _user in _res["users"] as JArray) {
				var json_fangs = new JArray();
				foreach(var _fang in _res["fangs"] as JArray) {
					if (_user["user_id"].Value<int>() == _fang["user_id"].Value<int>()) {
						json_fangs.Add(_fang);
					}
				}
				_user["fangs"] = json_fangs;
			}

			// bonus_level and bet_count are read from Room when the response arrives, not when the
			// request was sent.
			var res = new JObject(
			new JProperty("command", "gacha"),
			new JProperty("users", _res["users"]),
			new JProperty("bonus_level", JToken.Parse(this.Room.BonusLevel.ToString())),
			new JProperty("bet_count", JToken.Parse(this.Room.BetCount.ToString())));
			SteamMultiplayer.Instance.SendCommand(res.ToString(Formatting.None));
		}, null);
	}

	public void EndGacha() {
		SteamMultiplayer.Instance.GachaFinish();
	}

	public void ClearBet() {
		BetButton.transform.FindChild("Background/Sprite(Hokora)").gameObject.SetActive(true);
		BetButton.transform.FindChild("Background/Label(Cancel)").gameObject.SetActive(false);
		if (myPlayerPlate != null) {
			myPlayerPlate.transform.FindChild("Sprite(Bet)").gameObject.SetActive(false);
		}
	}

	private GameObject makePlayerButton(MultiplayerRoomPlayer gpl) {
		var count = playerButtons.Count;
		var go = GameObject.Instantiate(PlayerButtonBase) as GameObject;
		go.SetActive(true);
		go.transform.parent = this.gameObject.transform.FindChild("Container");
		// Temporary position. adjustButtonPosition below lays out all plates again.
		go.transform.localPosition = new Vector3(0, -120 * count, 0);
		go.transform.localScale = Vector3.one;
		// The plate name carries the deviceId that SetKickUser later reads back.
		go.name = gpl.data.deviceId;
		go.transform.FindChild("Label(UserName)").gameObject.GetComponent<UILabel>().text = gpl.playerName;
		go.transform.FindChild("Sprite(HomeLevel)/Label").gameObject.GetComponent<UILabel>().text = "" + gpl.data.homeLevel;
		go.transform.FindChild("Sprite(OwnerFrame)").gameObject.SetActive(gpl.isRoomOwner);

		if (gpl.isMe) {
			go.transform.FindChild("Sprite(UserFrame)").gameObject.GetComponent<UISprite>().spriteName = "frame_red";
			// Remembered so that BetGacha and ClearBet can toggle the local bet marker without
			// searching the list.
			myPlayerPlate = go;
		} else {
			go.transform.FindChild("Sprite(UserFrame)").gameObject.GetComponent<UISprite>().spriteName = "frame_green";
		}

		var HokoraPlus = false;
		go.transform.FindChild("Button(Monster01)").gameObject.GetComponent<MonsterButton>().SetMonster(0, MonsterFang.GetDummyMonsterFang((int)gpl.data.fangCardId), true, HokoraPlus);
		this.updateGachaCount(go, gpl);
		this.playerButtons.Add(go);
		this.adjustButtonPosition();
		return go;
	}

	private void updateGachaCount(GameObject obj, MultiplayerRoomPlayer gpl) {
		// bonus and free are fixed at zero, so the premium badge shows "x1" when the player has
		// bet and is hidden otherwise.
		var bonus = 0;
		var bet = gpl.data.bet ? 1 : 0;
		var free = 0;
		var premiumGacha = bonus + bet;
		if (premiumGacha > 0) {
			obj.transform.FindChild("Sprite(Premium)").gameObject.SetActive(true);
			obj.transform.FindChild("Sprite(Premium)/Label").gameObject.GetComponent<UILabel>().text = "x" + premiumGacha;
		}
		else {
			obj.transform.FindChild("Sprite(Premium)").gameObject.SetActive(false);
		}

		// The bonus badge shows the room-wide bet count on every plate. For example, 3 bets shows
		// "x3" on each plate.
		this.nowBonusGachaCount = Room.BetCount;
		if (nowBonusGachaCount + free > 0) {
			obj.transform.FindChild("Sprite(Bonus)").gameObject.SetActive(true);
			obj.transform.FindChild("Sprite(Bonus)/Label").gameObject.GetComponent<UILabel>().text = "x" + (nowBonusGachaCount + free);
		} else {
			obj.transform.FindChild("Sprite(Bonus)").gameObject.SetActive(false);
		}
	}

	public void SetKickUser() {
		// Expects to run from the info button's click, so that UIButton.current is that button and
		// its parent is the plate.
		this.kick_user_device_id = UIButton.current.transform.parent.name;
	}

	public void KickUser() {
		// The command is sent only when the local player owns the room.
		if (Room.players.Any(x=>x.isMe && x.isRoomOwner)) {
			var res = new JObject(
				new JProperty("command", "kick"),
				new JProperty("user", this.kick_user_device_id)
			);
			SteamMultiplayer.Instance.SendCommand(res.ToString(Formatting.None));
		}
	}

	public void CheckFriendTicket() {
		var item = RenriRia.CS.Singleton<UserData>.Instance.FindStackItemById(FriendGachaRoomManager.friend_ticket_id);

		// 魔日珠チェック
		this.is_ticket_use = item.Num > 0;

		var localPlayer = Room.players.FirstOrDefault(x => x.isMe);
		if (localPlayer == null) {
			return;
		}
		if (this.is_ticket_use) {
			// With a ticket, a placed bet is shown as one ticket spent. For example, 5 tickets
			// with a bet shows 4, and the emerald balance is shown unchanged.
			LabelTicket.text = "" + (item.Num - (localPlayer.data.bet ? ticketNum : 0));
            
            this.LabelEmerald.text = "" + RenriRia.CS.Singleton<UserData>.Instance.Emerald;
		} else {
			LabelTicket.text = "" + item.Num;

			// Without a ticket, a bet is shown as 5 emeralds spent. For example, 20 emeralds shows
			// 15.
			this.LabelEmerald.text = "" + (RenriRia.CS.Singleton<UserData>.Instance.Emerald - (localPlayer.data.bet ? emeraldNum : 0));
		}

		this.SpriteEmerald.SetActive(!this.is_ticket_use);
		this.SpriteTicket.SetActive(this.is_ticket_use);

        this.emeraldNumLabel.text = StringManager.T("System:UNIT_EMERALD", FriendGachaRoomManager.emeraldNum);
        this.ticketNumLabel.text = StringManager.T("System:UNIT_SCALE", FriendGachaRoomManager.ticketNum);
	}

	public void CheckFriendInfo() {
		// Always shows a count of zero.
		labelNewMeetNum.text = StringManager.T("System:FRIEND_GACHA_USER_NUM", 0);
	}

	private void adjustButtonPosition() {
		var i = 0;
		foreach (var player in playerButtons) {
			// Stacks the plates 120 units apart in list order, so the first plate is at 0 and the
			// third at -240.
			player.transform.localPosition = new Vector3(0, -120 * i, 0);
			i++;
		}
	}
}
