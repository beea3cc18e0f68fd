using System.Linq;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UnityEngine;
using Xunit;
using static Game.Tests.TestData;

namespace Game.Tests
{
    /// <summary>
    /// Jobs 10 and 11 of shared/jobs.md from the home screen behind the piracy check, against the
    /// game server stand-in, by the home's PvP button and the PvP top's buttons: the duel party and
    /// start, the battle, its result and the way home, DP; the duel history and its replay.
    /// </summary>
    [Collection("Engine")]
    public class PvpJobsTests
    {
        public PvpJobsTests()
        {
            TestData.NewStart("PvpJobsTests");
            Singleton<UserData>.Instance.Clear();
            TestData.StartServer();
        }

        static UserData User { get { return Singleton<UserData>.Instance; } }

        static int Emeralds(JObject user) { return (int)user["emerald_free"] + (int)user["emerald_paid"]; }

        /// <summary>The home's PvP button: the PvP top.</summary>
        static GameObject OpenPvpTop()
        {
            return ClickToFrame(HomeManager.instance.transform.Find("Button(PvP)").gameObject, "Panel(31_PvP)");
        }

        /// <summary>The battle button of the duel start screen, until the PvP scene plays the duel.</summary>
        static PVPManager StartBattle(GameObject ready)
        {
            Click(ready.transform.Find("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp && PVPManager.HasInstance && Field<bool>(PVPManager.Instance, "is_play_game"), 3000));
            return (PVPManager)PVPManager.Instance;
        }

        /// <summary>The PvP scene's play at its fastest speed (the speed button, pressed twice), until the battle is decided; the parties' HP and the turn it ended on.</summary>
        static string PlayToTheEnd(PVPManager pvp)
        {
            for (int i = 0; i < 2; i++) Click(Util.UIFindName("Button(Speed)"));
            Assert.True(EngineLoop.RunUntil(() => Field<bool>(pvp, "is_gameover"), 20000));
            Assert.EndsWith("決着！", pvp.logBuffer.getViewLog(100, false).TrimEnd());
            return string.Join(",", RogueLib.PVPEngine.partys.FindAllParty().Select(p => p.GetTotalHitPointNow())) + " turn " + RogueLib.PVPEngine.rule.nowTurn;
        }

        /// <summary>The result dialog once its Next and Replay buttons show; its Next leads home.</summary>
        static void NextToHome()
        {
            var result = Util.UIFindName("Panel(90_ResultDialog)").GetComponent<PVPResultDialogManager>();
            Assert.True(EngineLoop.RunUntil(() => result.buttonsNext.activeInHierarchy, 2000));
            Click(result.buttonsNext.transform.Find("Button (Next)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
            EngineLoop.RunFrames(120);
        }

        /// <summary>The blank parts' exceptions the PvP scene's start and its hits threw.</summary>
        static void NoBlankPartThrew()
        {
            var named = new[] { "PVPPartyHitPointGuage.Awake", "FangMedalManager.Start", "ItemMenuManager.Start", "DispNumber.SetNumber" };
            Assert.Empty(EngineLoop.Exceptions.Where(e => named.Any(n => e.StackTrace?.Contains(n) == true)));
        }

        // Job 10: from the home, the PvP top's party screen sets the party, its duel start shows that
        // party, and its battle plays the server's duel (pvp/battle, a DP spent) in the PvP scene; the
        // result shows the server's outcome and points, and its Next leads home.
        [Fact]
        public void DuelFromThePvpTopPlaysTheServersDuelAndLeadsHome()
        {
            GoHome();
            var top = OpenPvpTop();
            var equip = ClickToFrame(top.transform.Find("Button(Equip)").gameObject, "Panel(32_PvpEquip)");
            Click(equip.transform.Find("Button(AutoEquip)").gameObject);
            var party = User.Pvp.Parties[User.Pvp.CurrentParty];
            Assert.Equal(User.Fangs.Select(f => f.Id).OrderBy(id => id), party.Where(id => id != 0).OrderBy(id => id));
            ClickToFrame(GameObject.Find("WindowManager").transform.Find("backButton").gameObject, "Panel(31_PvP)");
            Assert.Equal(party[0], top.GetComponent<PvpMainManager>().fangButtons[0].fang.Id);
            Assert.True(top.GetComponent<PvpMainManager>().fangButtons[0].gameObject.activeSelf);

            var ready = ClickToFrame(top.transform.Find("Button(Battle)").gameObject, "PvpReady");
            Assert.Contains("hpLabel [UILabel] text=\"" + User.Fangs.Sum(f => f.Hp) + "\"", Screen());
            Assert.Equal(party[3], ready.GetComponent<PvpReadyManager>().fangButtons[3].fang.Id);
            Assert.True(ready.GetComponent<PvpReadyManager>().fangButtons[3].gameObject.activeSelf);
            var pvp = StartBattle(ready);
            var history = Server("pvp/histories")["histories"][0];
            Assert.Equal((long)history["Id"], Singleton<PVPManagerParam>.Instance.PvpHistory.Id);
            Assert.Equal(PVPManagerParamMode.PVPplay, Singleton<PVPManagerParam>.Instance.PlayMode);
            Assert.Equal(2, (int)Server("user/get_all")["pvp"]["Cp"]);

            PlayToTheEnd(pvp);
            var result = Util.UIFindName("Panel(90_ResultDialog)").GetComponent<PVPResultDialogManager>();
            Assert.True(EngineLoop.RunUntil(() => result.buttonsNext.activeInHierarchy, 2000));
            // The seed's rival outweighs the new player's party: the history names its side (1) the winner.
            Assert.Equal(1, (int)history["Winner"]);
            Assert.False(result.objWin.activeSelf);
            Assert.True(result.objLose.activeSelf);
            // The level-1 fangs' plates: no exp of the 100 to level 2.
            Assert.Contains("Label(exp) [UILabel] text=\"0/100\"", Screen());
            var me = history["Data"]["Users"][0];
            Assert.Contains("labelRankPoint [UILabel] text=\"" + (int)me["PointAfter"] + "/" + Master.PvpGrade.List[(int)me["GradeAfter"]].PromotePoint + "\"", Screen());
            Assert.False(Util.UIFindName("Button(Result)").GetComponent<UIButton>().isEnabled);
            NoBlankPartThrew();
            NextToHome();
        }

        // Job 10: the party set on the party screen (the second one, auto-equipped) reaches the server as the
        // screen closes, and the duel fights with it, not with the seed's first party.
        [Fact]
        public void PartySetOnTheEquipScreenIsTheOneTheDuelFightsWith()
        {
            GoHome();
            var top = OpenPvpTop();
            var equip = ClickToFrame(top.transform.Find("Button(Equip)").gameObject, "Panel(32_PvpEquip)");
            Click(equip.GetComponent<PvpEquipManager>().rightButton.gameObject);
            Click(equip.transform.Find("Button(AutoEquip)").gameObject);
            var party = User.Pvp.Parties[1];
            ClickToFrame(GameObject.Find("WindowManager").transform.Find("backButton").gameObject, "Panel(31_PvP)");
            StartBattle(ClickToFrame(top.transform.Find("Button(Battle)").gameObject, "PvpReady"));
            var fought = Server("pvp/histories")["histories"][0]["Data"]["Users"][0]["Fangs"];
            Assert.Equal(party, fought.Select(f => f.HasValues ? (long)f["Id"] : 0L));
            var pvp = Server("user/get_all")["pvp"];
            Assert.Equal(1, (int)pvp["CurrentParty"]);
            Assert.Equal(party, pvp["Parties"][1].Select(id => (long)id));
        }

        /// <summary>The party screen's first page's slot n, clicked: an empty one opens the fang list, a filled one its menu.</summary>
        static void ClickSlot(GameObject equip, int n)
        {
            Click(equip.GetComponentsInChildren<PvpEquipPartyManager>().First(p => p.partyNo == 0).fangButtons[n].gameObject);
            EngineLoop.RunFrames(30);
        }

        /// <summary>The filled slot's menu's answer (1 equip, 2 remove, 3 detail), clicked.</summary>
        static void MenuAnswer(int n)
        {
            Click(GameObject.Find("DialogFangMenu(Clone)").transform.Find("Button:" + n).gameObject);
            EngineLoop.RunFrames(30);
        }

        /// <summary>The fang list's button of fang id, clicked.</summary>
        static void PickFang(long id)
        {
            Click(HomeManager.instance._monsterManager.GetComponentsInChildren<MonsterButton>().First(b => b.Fang != null && b.Fang.Id == id).gameObject);
            EngineLoop.RunFrames(30);
        }

        // Job 10: a party of four set slot by slot: fang 4 into the empty fourth slot from the fang list, then into the
        // first through its menu's equip (swapping with fang 1); the duel holds that party, places all four and both sides lose HP.
        [Fact]
        public void PartyOfFourSetSlotBySlotFights()
        {
            GoHome();
            var top = OpenPvpTop();
            var equip = ClickToFrame(top.transform.Find("Button(Equip)").gameObject, "Panel(32_PvpEquip)");
            ClickSlot(equip, 3);
            PickFang(4);
            ClickSlot(equip, 0);
            MenuAnswer(1);
            PickFang(4);
            Assert.Equal(new long[] { 4, 2, 3, 1, 0 }, User.Pvp.Parties[0]);
            ClickToFrame(GameObject.Find("WindowManager").transform.Find("backButton").gameObject, "Panel(31_PvP)");
            var pvp = StartBattle(ClickToFrame(top.transform.Find("Button(Battle)").gameObject, "PvpReady"));
            var fought = Server("pvp/histories")["histories"][0]["Data"]["Users"][0]["Fangs"];
            Assert.Equal(new long[] { 4, 2, 3, 1, 0 }, fought.Select(f => f.HasValues ? (long)f["Id"] : 0L));
            PlayToTheEnd(pvp);
            var parties = RogueLib.PVPEngine.partys.FindAllParty();
            Assert.Equal(4, RogueLib.PVPEngine.characters.FindInParty(parties[0].partyNo).Count);
            Assert.All(parties, p => Assert.True(p.GetTotalHitPointNow() < p.GetTotalMaxHitPoint()));
            // The screen's party gauge shows the party's HP left.
            Assert.Contains("Label(HitPoint) [UILabel] text=\"" + parties[0].GetTotalHitPointNow() + "/" + parties[0].GetTotalMaxHitPoint() + "\"", Screen());
        }

        // Job 10: a filled slot's menu's detail shows the fang's detail window until its close; then the menu's remove leaves the slot empty.
        [Fact]
        public void RemoveFromTheSlotMenuEmptiesTheSlot()
        {
            GoHome();
            var equip = ClickToFrame(OpenPvpTop().transform.Find("Button(Equip)").gameObject, "Panel(32_PvpEquip)");
            ClickSlot(equip, 1);
            MenuAnswer(3);
            Assert.Contains("labelName [UILabel] text=\"" + User.FindFangById(2).Name + "\"", Screen());
            Click(HomeManager.instance._monsterManager._detailManager.transform.Find("ButtonClose").gameObject);
            Assert.False(HomeManager.instance._monsterManager._detailManager.gameObject.activeInHierarchy);
            ClickSlot(equip, 1);
            MenuAnswer(2);
            Assert.Equal(new long[] { 1, 0, 3, 0, 0 }, User.Pvp.Parties[0]);
            Assert.Null(equip.GetComponentsInChildren<PvpEquipPartyManager>().First(p => p.partyNo == 0).fangButtons[1].fang);
        }

        // Job 11: the history lists each duel with its own outcome (a lost one, then one won with a stronger
        // party); a row's replay shows the stored party and plays the stored duel again (its seed and parties)
        // to the same end, under the winner the history names, spending no DP and keeping no new duel.
        [Fact]
        public void HistoryShowsEachDuelsOutcomeAndReplaysOne()
        {
            GoHome(() => { Server("pvp/battle"); LevelUpFirstFang(); });
            var played = PlayToTheEnd(StartBattle(ClickToFrame(OpenPvpTop().transform.Find("Button(Battle)").gameObject, "PvpReady")));
            var won = Server("pvp/histories")["histories"][0];
            Assert.Equal(0, (int)won["Winner"]);
            NextToHome();

            var history = ClickToFrame(OpenPvpTop().transform.Find("Button(History)").gameObject, "PvpHistory");
            Assert.Equal("pvp_icon_lose", history.transform.Find("scrollPanel/Item:1/resultSprite").GetComponent<UISprite>().spriteName);
            Assert.Equal("pvp_icon_win", history.transform.Find("scrollPanel/Item:2/resultSprite").GetComponent<UISprite>().spriteName);

            var ready = ClickToFrame(history.transform.Find("scrollPanel/Item:2/ReplayButton:2").gameObject, "PvpReady").GetComponent<PvpReadyManager>();
            Assert.Equal((long)won["Data"]["Users"][0]["Fangs"][0]["Id"], ready.fangButtons[0].fang.Id);
            Assert.Equal(15, ready.fangButtons[0].fang.Level);
            Assert.False(ready.leftButton.gameObject.activeSelf);
            var pvp = StartBattle(ready.gameObject);
            Assert.Equal(PVPManagerParamMode.PVPreplay, Singleton<PVPManagerParam>.Instance.PlayMode);
            Assert.Equal(played, PlayToTheEnd(pvp));
            Assert.True(Field<bool>(pvp, "is_pvp_win"));
            Assert.Equal(2, Server("pvp/histories")["histories"].Count());
            Assert.Equal(1, (int)Server("user/get_all")["pvp"]["Cp"]);
        }

        // Job 11: the PvP top's ranking button opens the league ranking page in the home's web view.
        [Fact]
        public void RankingButtonOpensTheRankingPage()
        {
            var loaded = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (m, st, t) => { if (m.StartsWith("InfoWebView: load ")) loaded.Add(m); };
            GoHome();
            Click(OpenPvpTop().transform.Find("Button(Ranking)").gameObject);
            Assert.True(HomeManager.instance.panelInfoWeb.activeSelf);
            Assert.Equal("InfoWebView: load https://127.0.0.1/portal/info/pvp_top?lang=en (margin 20,80)", Assert.Single(loaded));
        }

        // Job 10 (b): with no DP left the duel does not start; the restore question fills DP for an emerald on the server.
        [Fact]
        public void NoDpLeftOffersTheRestoreForAnEmerald()
        {
            // Three duels spent the day's DP; the client reads its DP when it logs in.
            GoHome(() => { for (int i = 0; i < 3; i++) Server("pvp/battle"); });
            Assert.Equal(0, User.Pvp.DpNow);

            var ready = ClickToFrame(OpenPvpTop().transform.Find("Button(Battle)").gameObject, "PvpReady");
            Click(ready.transform.Find("Button(Battle)").gameObject);
            GameObject question = null;
            Assert.True(EngineLoop.RunUntil(() => (question = GameObject.Find("PvpReadyConfirmRestoreCp(Clone)")) != null, 60));
            Click(question.transform.Find("Button:1").gameObject);
            Assert.Equal("System:CONFIRM_TITLE", CommonDialog.Instance.TitleLabel.text);
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => User.Pvp.DpNow == 3, 600));

            Assert.Contains("text=\"System:PVP_MAIN_DP_RESTORED_TITLE\"", Screen());
            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            var server = Server("user/get_all");
            Assert.Equal(3, (int)server["pvp"]["Cp"]);
            Assert.Equal(49, Emeralds(server));
            Assert.Equal(3, Server("pvp/histories")["histories"].Count());
        }

        // Job 21: a DP potion from the item box, the server's DP filled elsewhere since this login (the client counts 2 of 3), is not used and stays in the box.
        [Fact]
        public void DpPotionAtFullDpIsKept()
        {
            GoHome(() => Server("pvp/battle"));
            Server("user/restore_dp");
            Click(HomeButton("Button(ItemBoxManager)"));
            System.Func<ItemBoxItemManager> row = () => HomeManager.instance.GetComponentsInChildren<ItemBoxItemManager>(true).FirstOrDefault(r => r.name == "Item:4");
            Assert.True(EngineLoop.RunUntil(() => row() != null, 600));
            EngineLoop.RunFrames(10);
            Assert.Equal("DP Potion", row().itemName.text);
            Click(row().useButton.gameObject);
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => Screen().Contains("text=\"System:USE_ITEM_CANNOT_USE\""), 600));

            // The box shown again (its rows reused) still holds both.
            Assert.Contains("text=\"B38\"", Screen());
            Assert.Equal("×2", row().itemNum.text);
            var server = Server("user/get_all");
            Assert.Equal(2, (int)server["stack_items"].Single(i => (int)i["StackItemId"] == 2003)["Num"]);
            Assert.Equal(3, (int)server["pvp"]["Cp"]);
        }
    }
}
