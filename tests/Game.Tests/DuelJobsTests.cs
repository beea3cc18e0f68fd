using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;
using UnityEngine;
using Xunit;
using static Game.Tests.TestData;

namespace Game.Tests
{
    /// <summary>Jobs 12 (solo duel, the tower) and 14 (friend gacha room) of shared/jobs.md, from the home scene behind the piracy check.</summary>
    [Collection("Engine")]
    public class DuelJobsTests
    {
        public DuelJobsTests()
        {
            TestData.NewStart("DuelJobsTests");
            Singleton<UserData>.Instance.Clear();
            TestData.StartServer();
        }

        /// <summary>The home's tower button: the tower's main screen; its battle button: the duel's ready screen.</summary>
        static PvpReadyManager OpenTowerAndReady()
        {
            var main = ClickToFrame(HomeManager.instance.transform.Find("Button(Tower)").gameObject, "SoloDuelMain");
            return ClickToFrame(main.transform.Find("Button(Battle)").gameObject, "PvpReady").GetComponent<PvpReadyManager>();
        }

        // Job 12: the tower's main screen makes the tower ready (its shipped hook); the ready screen
        // then starts a run on the server with the party and goes to the duel scene in tower mode.
        // The run's fangs start with the stats of their levels, as the client reckons them.
        [Fact]
        public void TowerReadyScreenStartsARunWithThePartyOnTheServer()
        {
            GoHome(LevelUpFirstFang);
            var ready = OpenTowerAndReady();
            Assert.True(HomeManager.instance.IsSoloDuelReady);
            // The party of the ready screen: fangs 1 (level 15), 2 and 3 (their summed HP).
            Assert.Contains("hpLabel [UILabel] text=\"522\"", Screen());

            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp, 3000));

            var run = PVPManagerParam.Instance.SoloDuelHistory;
            Assert.Equal(PVPManagerParamMode.SoloDuelPlay, PVPManagerParam.Instance.PlayMode);
            var server = (JObject)Server("solo_duel/restore", new JObject { ["id"] = run.Id })["solo_duel"];
            Assert.Equal(new[] { 1, 2, 3 }, server["Fangs"].Select(f => (int)f["Id"]));
            Assert.Equal(15, run.Fangs[0].Level);
            var stats = server["FangStatuses"].Take(3).Select(f => new[] { (int)f["MaxHp"], (int)f["Attack"], (int)f["Defense"] });
            Assert.Equal(run.Fangs.Select(f => new[] { f.Hp, f.Attack, f.Defense }), stats);
            Assert.Equal(run.Id, (long)Server("user/get_all")["solo_duel_playing"]);
        }

        /// <summary>
        /// From home, the tower's ready screen's battle button; the floor's battle in the duel scene at its
        /// fastest speed until it is decided. With partyHp, the run's party starts the floor with that HP a fang.
        /// </summary>
        static PVPManager FightAFloor(int partyHp = 0)
        {
            var ready = OpenTowerAndReady();
            PVPManagerParam.Instance.SoloDuelHistory = null;
            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            if (partyHp > 0)
            {
                Assert.True(EngineLoop.RunUntil(() => PVPManagerParam.Instance.SoloDuelHistory != null, 600));
                foreach (var status in PVPManagerParam.Instance.SoloDuelHistory.FangStatuses) status.Hp = partyHp;
                // The draws fixed (the floor's seed and the engine's random), so the one-HP party's floor ends the same way each run.
                PVPManagerParam.Instance.SoloDuelHistory.Seed = "1";
                UnityEngine.Random.InitState(1);
            }
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp && PVPManager.HasInstance && Field<bool>(PVPManager.Instance, "is_play_game"), 3000));
            var pvp = (PVPManager)PVPManager.Instance;
            for (int i = 0; i < 2; i++) Click(Util.UIFindName("Button(Speed)"));
            Assert.True(EngineLoop.RunUntil(() => Field<bool>(pvp, "is_gameover"), 20000));
            return pvp;
        }

        // Job 12: the tower's party button opens the party screen on the tower's party: turned to No.2 and filled
        // (auto equip), No.2 is the tower's party while the duel party stays No.1; the back button returns to the tower.
        [Fact]
        public void TowerEquipSetsTheTowersParty()
        {
            GoHome();
            var main = ClickToFrame(HomeManager.instance.transform.Find("Button(Tower)").gameObject, "SoloDuelMain");
            var equip = ClickToFrame(main.transform.Find("Button(Equip)").gameObject, "Panel(32_PvpEquip)");
            Click(equip.GetComponent<PvpEquipManager>().rightButton.gameObject);
            Click(equip.transform.Find("Button(AutoEquip)").gameObject);
            var pvp = Singleton<UserData>.Instance.Pvp;
            Assert.Equal(new[] { 1, 0 }, new[] { pvp.CurrentSoloDuelParty, pvp.CurrentParty });
            Assert.Equal(Singleton<UserData>.Instance.Fangs.Select(f => f.Id).OrderBy(id => id), pvp.Parties[1].Where(id => id != 0).OrderBy(id => id));
            ClickToFrame(GameObject.Find("WindowManager").transform.Find("backButton").gameObject, "SoloDuelMain");
        }

        // Job 12 (a): the floor's bosses (the solo duel rows of the run's stage) take the field against the
        // party; the battle is fought until the bosses fall.
        [Fact]
        public void TowerFloorBattleIsFoughtAgainstTheStagesBosses()
        {
            GoHome();
            var pvp = FightAFloor();

            var bosses = RogueLib.PVPEngine.characters.FindInParty(2);
            Assert.Equal(new[] { 11002, 11003 }, bosses.Select(b => b.enemyClass.ExcelData.Id));
            Assert.Equal(60, bosses[0].enemyClass.maxHitPoint);
            Assert.True(RogueLib.PVPEngine.rule.nowTurn > 0);
            Assert.Equal(0, RogueLib.PVPEngine.partys.Get1(2).GetTotalHitPointNow());
            Assert.True(Field<bool>(pvp, "is_pvp_win"));
        }

        // Job 12 (b): the won first floor leads on to the stage's next stage, whose boss takes the field, and
        // the server counts the floor (solo_duel/result); the won last floor shows the tower's result, which
        // leads on (the dialog's next) to the tower's clear: the server pays the treasure box (100 gold a
        // floor), the treasure frame shows it, and its buttons open the box and close the frame, which leads
        // home with the run over.
        [Fact]
        public void TwoFloorTowerIsClimbedAndPaysItsTreasureBox()
        {
            GoHome();
            var gold = (int)Server("user/get_all")["gold"];
            var pvp = FightAFloor();
            Assert.True(Field<bool>(pvp, "is_pvp_win"));
            Assert.True(EngineLoop.RunUntil(() => PVPManagerParam.Instance.SoloDuelHistory.StageId == 9002 && Field<bool>(pvp, "is_play_game"), 3000));
            Assert.Equal(new[] { 11001 }, RogueLib.PVPEngine.characters.FindInParty(2).Select(b => b.enemyClass.ExcelData.Id));
            var run = (JObject)Server("solo_duel/restore", new JObject { ["id"] = PVPManagerParam.Instance.SoloDuelHistory.Id })["solo_duel"];
            Assert.Equal(2, (int)run["StageNum"]);
            Assert.Equal(9002, (int)run["StageId"]);
            Assert.True(EngineLoop.RunUntil(() => Field<bool>(pvp, "is_gameover"), 20000));
            Assert.True(Field<bool>(pvp, "is_pvp_win"));

            var result = Util.UIFindName("Panel(91_SoloDuelResultDialog)").GetComponent<PVPResultDialogManager>();
            Assert.True(EngineLoop.RunUntil(() => result.gameObject.activeInHierarchy, 600));
            Assert.True(result.objWin.activeSelf);
            Assert.False(result.objLose.activeSelf || result.objDrawal.activeSelf);
            Assert.Contains("labelMessage [UILabel] text=\"〜 Arena 〜\\nArena\"", Screen());
            // The dialog's Next; its Replay is hidden in the tower.
            Assert.True(EngineLoop.RunUntil(() => result.buttonsNext.activeInHierarchy, 2000));
            Assert.False(result.buttonsNext.transform.Find("Button (Replay)").gameObject.activeSelf);
            Click(result.buttonsNext.transform.Find("Button (Next)").gameObject);

            SoloDuelTreasureManager treasure = null;
            Assert.True(EngineLoop.RunUntil(() => (treasure = UnityEngine.Object.FindObjectOfType<SoloDuelTreasureManager>()) != null && treasure.gameObject.activeInHierarchy, 600));
            EngineLoop.RunFrames(30);
            var box = GameObject.Find("SoloDuelTreasureBox:0");
            Assert.Equal("mc_item_gold", Util.FindByName<UISprite>(box, "Sprite(Reward)").spriteName);
            Assert.Contains("Label(Number) [UILabel] text=\"x200\"", Screen());
            Assert.Equal(gold + 200, Singleton<UserData>.Instance.Gold);
            Assert.Equal(gold + 200, (int)Server("user/get_all")["gold"]);
            Click(treasure.transform.Find("Button(Next)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => treasure.lebelNext.text == "System:CLOSE" && !WindowManager.IsScreenLocked(), 600));
            Click(treasure.transform.Find("Button(Next)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
            Assert.Null(Server("user/get_all")["solo_duel_playing"]);
        }

        // Job 12 (b): a lost floor offers continue or retire; retiring ends the run on the server and leads home.
        [Fact]
        public void LostFloorRetiresTheRunAndLeadsHome()
        {
            GoHome();
            var pvp = FightAFloor(1);
            Assert.False(Field<bool>(pvp, "is_pvp_win"));
            Assert.Equal(0, RogueLib.PVPEngine.partys.Get1(1).GetTotalHitPointNow());
            Assert.True(EngineLoop.RunUntil(() => pvp.dialogGameOver.gameObject.activeInHierarchy, 600));
            Assert.True(pvp.dialogGameOver.buttonRetire.activeSelf);
            Click(pvp.dialogGameOver.buttonRetire);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
            Assert.Null(Server("user/get_all")["solo_duel_playing"]);
        }

        // Job 12: a fifth fang (a dungeon's drop), the tower's party auto-equipped with all five: the
        // floor places every fang on its own start point of the arena, and both sides lose HP.
        [Fact]
        public void TowerFloorWithFiveFangsPlacesAndFightsThemAll()
        {
            GoHome(() => Server("game/result", new JObject { ["dungeon_id"] = 101, ["drop_fangs"] = new JArray { new JObject { ["EnemyId"] = 11003 } } }));
            var main = ClickToFrame(HomeManager.instance.transform.Find("Button(Tower)").gameObject, "SoloDuelMain");
            var equip = ClickToFrame(main.transform.Find("Button(Equip)").gameObject, "Panel(32_PvpEquip)");
            Click(equip.transform.Find("Button(AutoEquip)").gameObject);
            ClickToFrame(GameObject.Find("WindowManager").transform.Find("backButton").gameObject, "SoloDuelMain");
            var ready = ClickToFrame(main.transform.Find("Button(Battle)").gameObject, "PvpReady");
            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp && PVPManager.HasInstance && Field<bool>(PVPManager.Instance, "is_play_game"), 3000));

            var party = RogueLib.PVPEngine.characters.FindInParty(1);
            Assert.Equal(5, party.Count);
            Assert.All(party, c => Assert.Equal(c.enemyNo, RogueLib.PVPEngine.mapManager.mapArray[c.enemyClass.position.x, c.enemyClass.position.y].enemyNo));
            var pvp = (PVPManager)PVPManager.Instance;
            for (int i = 0; i < 2; i++) Click(Util.UIFindName("Button(Speed)"));
            Assert.True(EngineLoop.RunUntil(() => Field<bool>(pvp, "is_gameover"), 20000));
            Assert.All(RogueLib.PVPEngine.partys.FindAllParty(), p => Assert.True(p.GetTotalHitPointNow() < p.GetTotalMaxHitPoint()));
        }

        // Job 12: with no fang in the party's first slot the ready screen says so and starts no run: the ready
        // screen's right arrow turns to the second party, which a new player has left empty.
        [Fact]
        public void TowerReadyScreenRefusesAnEmptyParty()
        {
            GoHome();
            var ready = OpenTowerAndReady();
            Click(ready.rightButton.gameObject);
            Assert.Contains("partyNoLabel [UILabel] text=\"No.2\"", Screen());

            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            EngineLoop.RunFrames(30);

            Assert.Contains("Label(Title) [UILabel] text=\"System:NO_EQUIP_TITLE\"", Screen());
            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            Assert.Null(Server("user/get_all")["solo_duel_playing"]);
        }

        // Job 12: the tower's Equip turns the tower's party to No.2, left empty, while the duel party the ready
        // screen checks (No.1) has fangs: the server refuses the run, its notice shows and the ready screen stays.
        [Fact]
        public void TowerStartIsRefusedForAnEmptyTowerParty()
        {
            GoHome();
            var main = ClickToFrame(HomeManager.instance.transform.Find("Button(Tower)").gameObject, "SoloDuelMain");
            var equip = ClickToFrame(main.transform.Find("Button(Equip)").gameObject, "Panel(32_PvpEquip)");
            Click(equip.GetComponent<PvpEquipManager>().rightButton.gameObject);
            ClickToFrame(GameObject.Find("WindowManager").transform.Find("backButton").gameObject, "SoloDuelMain");
            var ready = ClickToFrame(main.transform.Find("Button(Battle)").gameObject, "PvpReady");
            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => CommonDialog.Instance.gameObject.activeInHierarchy, 600));

            Assert.Contains("Label(Message) [UILabel] text=\"No fang in the party.\"", Screen());
            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            Assert.True(ready.gameObject.activeInHierarchy);
            Assert.Null(Server("user/get_all")["solo_duel_playing"]);
        }

        const string Altar = "_HomeManager/PanelGacha(Clone)/altarManager/";
        const string Bob = "76561197960265730";

        /// <summary>
        /// The friend, Bob, in its own program (a host run) with its own settings and folders: opens the
        /// friend shrine, joins the room (lobby 1) from its list, bets, and opens its shrine once the draw is in.
        /// </summary>
        static Process StartBob(int port)
        {
            var data = Path.Combine(Path.GetTempPath(), "DuelJobsTests", Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(Dir, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(data, Path.GetRelativePath(Dir, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            File.AppendAllText(Path.Combine(data, Configure.Filename), $"\nUrl.WebApi=http://127.0.0.1:{port}\nCfsClient=http://127.0.0.1:{port}/cfs/"
                + $"\nSteam.Id={Bob}\nSteam.PersonaName=Bob\nSteam.Friends=76561197960265731:Alice\nis_friendGacha_active=true\n");
            var script = "until-scene 02_Home; frames 60; click _HomeManager/Button(Gacha); frames 240; click _HomeManager/PanelGacha(Clone)/gachaInfoManager/LeftArrow; frames 120; "
                + $"click {Altar}FriendGachaButtonContainer/Button(FriendGacha); frames 60; click {Altar}friendPanel/Container/Panel(Dialogs)/Sprite(DialogFriendTop)/RoomList/1; frames 60; "
                + $"click {Altar}friendPanel/Room/BetButton; frames 3000; screen; click {Altar}friendPanel/GachaResultController/scrollView/spriteHokoraPrefab(Clone); frames 900; screen";
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            foreach (var arg in new[] { typeof(Host.Program).Assembly.Location, "--data", data, "--persistent", Path.Combine(data, "persistent"), "--scene", Host.Scenes.Title, "--do", script, "--frames", "0" })
            {
                start.ArgumentList.Add(arg);
            }
            return Process.Start(start);
        }

        /// <summary>With the friend gacha on, opens the altar, turns it from the premium shrine to the friend shrine and opens its friend panel.</summary>
        static AltarManager OpenFriendAltar()
        {
            Configure.Parse("is_friendGacha_active=true");
            Click(HomeManager.instance.transform.FindChild("Button(Gacha)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("PanelGacha(Clone)") != null, 600));
            EngineLoop.RunFrames(120);
            var gacha = GameObject.Find("PanelGacha(Clone)").GetComponent<GachaManager>();
            Click(gacha.gachaInfoManager.LeftArrow.gameObject);
            EngineLoop.RunFrames(120);
            var altar = gacha.altarManager;
            Assert.DoesNotContain("FriendGachaDisabledNotice", Screen());
            Click(altar.FriendGachaButtonContainer.transform.Find("Button(FriendGacha)").gameObject);
            EngineLoop.RunFrames(10);
            return altar;
        }

        // Job 14: two players, each its own program with its own settings: the player, Alice (the seed's
        // account at home level 10 with friend tickets), creates a room; her friend Bob's program finds it,
        // joins and bets; she bets and starts the draw. Each shows its own new fang, which the server holds,
        // paid with a friend ticket (hers) or 5 emeralds (his).
        [Fact]
        public void FriendRoomDrawGivesBothPlayersTheirFangsTheServerHolds()
        {
            var port = int.Parse(Configure.Get("Url.WebApi").Split(':')[2]);
            Configure.Parse("Steam.Id=76561197960265731\nSteam.PersonaName=Alice");
            Host.Program.SetSteamUser();
            GoHome();
            var fangs = Singleton<UserData>.Instance.Fangs.Count;
            var altar = OpenFriendAltar();
            Click(altar.friendPanel.transform.Find("Container/Panel(Dialogs)/Sprite(DialogFriendTop)/Button(CreateRoom)").gameObject);
            var room = altar.friendPanel.GetComponentInChildren<FriendGachaRoomManager>(true);
            Assert.True(EngineLoop.RunUntil(() => room.gameObject.activeInHierarchy && room.LabelUser.text != "", 600));

            var bob = StartBob(port);
            var bobScreen = bob.StandardOutput.ReadToEndAsync();
            // A player's plate (named by its Steam id) shows the bet.
            Func<string, bool> bet = user => room.transform.Find("Container").Cast<Transform>()
                .Any(plate => plate.name == user && plate.Cast<Transform>().Any(c => c.name == "Sprite(Bet)" && c.gameObject.activeSelf));
            // Bob's program takes its own time: Alice's waits for his bet while it runs.
            EngineLoop.RunUntil(() => bet(Bob) || bob.HasExited, int.MaxValue);
            Assert.True(bet(Bob), bob.HasExited ? bobScreen.Result : "");
            Click(room.BetButton);
            Assert.True(EngineLoop.RunUntil(() => bet("76561197960265731"), 600));
            Click(room.GoButton);

            // Alice's program: her new fang in her box and in the result's shrine, under her name; the server holds it.
            Assert.True(EngineLoop.RunUntil(() => Singleton<UserData>.Instance.Fangs.Count == fangs + 1, 600));
            var fang = Singleton<UserData>.Instance.Fangs[fangs];
            Assert.Matches(@"Sprite\(NameBase\)\s+Label \[UILabel\] text=""Alice""", Screen());
            Assert.Contains("labelBonusLevel [UILabel] text=\"Lv.2\"", Screen());
            var server = Server("user/get_all");
            Assert.Contains(server["fangs"], f => (int)f["Id"] == fang.Id && (int)f["CardId"] == fang.CardId);
            Assert.Equal(50, (int)server["emerald_free"]);
            Assert.Contains(server["stack_items"], i => (int)i["StackItemId"] == 1006 && (int)i["Num"] == 1);

            // The shrine opens on a click and shows the fang's detail; once it is closed, the next click goes back to the room.
            var hokora = room.GachaResultController.scrollView.transform.FindChild("spriteHokoraPrefab(Clone)").gameObject;
            var detail = HomeManager.instance.DialogFangDetail;
            Click(hokora);
            Assert.True(EngineLoop.RunUntil(() => detail.gameObject.activeInHierarchy && !HomeManager.instance.now_gacha_play, 600));
            Assert.Contains("labelName [UILabel] text=\"" + fang.Name + "\"", Screen());
            Click(detail.transform.FindChild("ButtonClose").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("GachaAnim1Panel(Clone)") == null && hokora.activeInHierarchy, 600));
            Click(hokora);
            Assert.True(EngineLoop.RunUntil(() => room.gameObject.activeInHierarchy, 600));
            Assert.False(room.GachaResultController.gameObject.activeSelf);
            Assert.DoesNotContain(EngineLoop.Exceptions, e => e.StackTrace.Contains("Gacha") || e.StackTrace.Contains("FangDetail"));

            // Bob's program: his shrine under his name, opened on his fang's detail; the server holds his fang.
            Assert.True(bob.WaitForExit(60000));
            Assert.Matches(@"Sprite\(NameBase\)\s+Label \[UILabel\] text=""Bob""", bobScreen.Result);
            Assert.Matches("labelName \\[UILabel\\] text=\"[A-Z]", bobScreen.Result);
            Assert.Contains("emeraldNumber [UILabel] text=\"45\"", bobScreen.Result);
            Assert.Contains("[host] scene 02_Home, 0 exceptions", bobScreen.Result);
            var http = new HttpClient();
            http.PostAsync($"http://127.0.0.1:{port}/login", new StringContent("{\"device_id\":\"" + Bob + "\"}")).Result.Dispose();
            var bobs = JObject.Parse(http.PostAsync($"http://127.0.0.1:{port}/user/get_all", new StringContent("{}")).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal(fangs + 1, bobs["fangs"].Count());
            SteamMultiplayer.Instance.LeaveRoom();
        }

        // Job 14: at home level 10 (a clear's 4500 experience, the level's row) the player creates a room and is in it.
        [Fact]
        public void FriendRoomIsCreatedAtHomeLevel10()
        {
            GoHome();
            // A clear elsewhere brings the player to level 10; the client takes the level at its next start (login).
            Server("game/result", new JObject { ["dungeon_id"] = 101, ["exp"] = 4500 });
            var server = "Url.WebApi=" + Configure.Get("Url.WebApi") + "\nCfsClient=" + Configure.Get("CfsClient");
            TestData.NewStartWith(Application.persistentDataPath);
            Configure.Parse(server);
            Singleton<UserData>.Instance.Clear();
            GoHome();
            Assert.Equal(10, Singleton<UserData>.Instance.HouseLevel);
            Assert.Equal(10, (int)Server("user/get_all")["home_level"]);
            var altar = OpenFriendAltar();
            Click(altar.friendPanel.transform.Find("Container/Panel(Dialogs)/Sprite(DialogFriendTop)/Button(CreateRoom)").gameObject);

            var room = altar.friendPanel.GetComponentInChildren<FriendGachaRoomManager>(true);
            Assert.True(EngineLoop.RunUntil(() => room.gameObject.activeInHierarchy && room.LabelUser.text != "", 600));
            Assert.Contains("Label(UserName) [UILabel] text=\"Player\"", Screen());
            Assert.DoesNotContain("BUY_TICKET_NOT_ENOUGH_HOME_LEVEL", Screen());
            SteamMultiplayer.Instance.LeaveRoom();
        }

        // Job 14: below the home level a room needs (10), creating one is refused and the room list stays.
        [Fact]
        public void FriendRoomIsNotCreatedBelowTheHomeLevel()
        {
            GoHome();
            var altar = OpenFriendAltar();
            Click(altar.friendPanel.transform.Find("Container/Panel(Dialogs)/Sprite(DialogFriendTop)/Button(CreateRoom)").gameObject);
            EngineLoop.RunFrames(10);

            Assert.Contains("Label(Message) [UILabel] text=\"System:BUY_TICKET_NOT_ENOUGH_HOME_LEVEL\"", Screen());
            Assert.False(altar.friendPanel.GetComponentInChildren<FriendGachaRoomManager>(true).gameObject.activeSelf);
            Assert.True(altar.friendPanel.transform.Find("Container/Panel(Dialogs)/Sprite(DialogFriendTop)").gameObject.activeSelf);

            // Closing the notice offers the emerald shop.
            Click(CommonDialog.Instance.OkButton);
            EngineLoop.RunFrames(10);
            Assert.True(PortableEmeraldShopManager.Instance.dialog.activeInHierarchy);
            Assert.DoesNotContain(EngineLoop.Exceptions, e => e.StackTrace.Contains("FriendGachaRoomListManager"));
        }

        // Job 14: the friend's room in the list is full (four players): joining it is refused, so no room
        // opens and the room list, with the friend's room, is back.
        [Fact]
        public void FullFriendRoomIsNotJoinedAndTheListStays()
        {
            Configure.Parse("Steam.Friends=" + Bob + ":Bob");
            Host.Program.SetSteamUser();
            GoHome();
            var http = new HttpClient();
            Func<string, JObject, JObject> steam = (call, req) => JObject.Parse(http.PostAsync(Configure.Get("Url.WebApi") + "/steam/" + call, new StringContent(req.ToString())).Result.Content.ReadAsStringAsync().Result);
            var lobby = (ulong)steam("create", new JObject { ["user"] = ulong.Parse(Bob), ["type"] = 0, ["limit"] = 4 })["lobby"];
            steam("data", new JObject { ["user"] = ulong.Parse(Bob), ["lobby"] = lobby, ["key"] = "data", ["value"] = "{\"env\":\"default\",\"name\":\"Bob\",\"fangCardId\":11001}" });
            for (int user = 1; user <= 3; user++) steam("join", new JObject { ["user"] = user, ["lobby"] = lobby });
            var altar = OpenFriendAltar();
            var top = altar.friendPanel.transform.Find("Container/Panel(Dialogs)/Sprite(DialogFriendTop)");
            Assert.True(EngineLoop.RunUntil(() => top.Find("RoomList/" + lobby) != null, 600));

            Click(top.Find("RoomList/" + lobby).gameObject);
            EngineLoop.RunFrames(30);
            Assert.False(altar.friendPanel.GetComponentInChildren<FriendGachaRoomManager>(true).gameObject.activeSelf);
            Assert.True(top.Find("RoomList/" + lobby).gameObject.activeInHierarchy);
        }
    }
}
