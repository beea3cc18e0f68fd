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
    /// game server stand-in: the duel party and start, DP, the battle's result and the way home;
    /// the duel history's replay and the league ranking.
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

        /// <summary>Opens a frame of the PvP top by its name, as its buttons do, and waits for it.</summary>
        static T OpenFrame<T>(string url) where T : Component
        {
            WindowManager.PushFrame(url);
            GameObject frame = null;
            var name = url.Split('?')[0] + "(Clone)";
            Assert.True(EngineLoop.RunUntil(() => (frame = GameObject.Find(name)) != null && frame.activeInHierarchy && !WindowManager.IsScreenLocked(), 600));
            return frame.GetComponent<T>();
        }

        static int Emeralds(JObject user) { return (int)user["emerald_free"] + (int)user["emerald_paid"]; }

        // Job 10 (a): the party set on the party screen is the one the duel start shows, and the duel
        // plays the server's pvp/battle answer in the PvP scene.
        [Fact]
        public void DuelPartySetOnItsScreenStartsTheServersDuel()
        {
            GoHome();
            var equip = OpenFrame<PvpEquipManager>("Panel(32_PvpEquip)");
            Click(equip.transform.FindChild("Button(AutoEquip)").gameObject);
            var party = User.Pvp.Parties[User.Pvp.CurrentParty];
            Assert.Equal(User.Fangs.Select(f => f.Id).OrderBy(id => id), party.Where(id => id != 0).OrderBy(id => id));
            WindowManager.PopFrame();
            EngineLoop.RunFrames(30);

            var ready = OpenFrame<PvpReadyManager>("PvpReady");
            Assert.Contains("hpLabel [UILabel] text=\"" + User.Fangs.Sum(f => f.Hp) + "\"", Screen());
            Assert.Equal(party[3], ready.fangButtons[3].fang.Id);
            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp && PVPManager.HasInstance && Field<bool>(PVPManager.Instance, "is_play_game"), 3000));

            var history = Server("pvp/histories")["histories"][0];
            Assert.Equal((long)history["Id"], Singleton<PVPManagerParam>.Instance.PvpHistory.Id);
            Assert.Equal(PVPManagerParamMode.PVPplay, Singleton<PVPManagerParam>.Instance.PlayMode);
            Assert.Equal(2, (int)Server("user/get_all")["pvp"]["Cp"]);
        }

        /// <summary>Starts a duel from the duel start screen and waits for the PvP scene to play it.</summary>
        static PVPManager StartDuel()
        {
            var ready = OpenFrame<PvpReadyManager>("PvpReady");
            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp && PVPManager.HasInstance && Field<bool>(PVPManager.Instance, "is_play_game"), 3000));
            return (PVPManager)PVPManager.Instance;
        }

        // Job 10 (c): the battle's end shows the result dialog with the server's outcome and points; its Next leads home.
        [Fact]
        public void DuelResultShowsTheServersOutcomeAndLeadsHome()
        {
            GoHome();
            var pvp = StartDuel();
            var history = Server("pvp/histories")["histories"][0];
            PlayToTheEnd(pvp);
            var result = Util.UIFindName("Panel(90_ResultDialog)").GetComponent<PVPResultDialogManager>();
            Assert.True(EngineLoop.RunUntil(() => result.buttonsNext.activeInHierarchy, 2000));

            var won = (int)history["Winner"] == User.Id;
            Assert.Equal(won, result.objWin.activeSelf);
            Assert.Equal(!won, result.objLose.activeSelf);
            var me = history["Data"]["Users"][0];
            Assert.Contains("labelRankPoint [UILabel] text=\"" + (int)me["PointAfter"] + "/" + Master.PvpGrade.List[(int)me["GradeAfter"]].PromotePoint + "\"", Screen());
            Assert.False(Util.UIFindName("Button(Result)").GetComponent<UIButton>().isEnabled);

            // The dialog's Next button.
            pvp.OnBackHome();
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
        }

        /// <summary>The PvP scene's play at its fastest speed (the speed button, pressed twice), until the battle is decided; the parties' HP and the turn it ended on.</summary>
        static string PlayToTheEnd(PVPManager pvp)
        {
            for (int i = 0; i < 2; i++) Click(Util.UIFindName("Button(Speed)"));
            Assert.True(EngineLoop.RunUntil(() => Field<bool>(pvp, "is_gameover"), 20000));
            Assert.EndsWith("決着！", pvp.logBuffer.getViewLog(100, false).TrimEnd());
            return string.Join(",", RogueLib.PVPEngine.partys.FindAllParty().Select(p => p.GetTotalHitPointNow())) + " turn " + RogueLib.PVPEngine.rule.nowTurn;
        }

        // Job 11: a duel of the history replays from its row: the duel start shows the stored party, and the PvP
        // scene plays the stored battle again (its seed and parties) to the same end, under the winner the history names.
        [Fact]
        public void HistoryReplayPlaysTheStoredDuelAgain()
        {
            GoHome();
            var played = PlayToTheEnd(StartDuel());
            var duel = Server("pvp/histories")["histories"][0];
            ((PVPManager)PVPManager.Instance).OnBackHome();
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
            EngineLoop.RunFrames(120);

            OpenFrame<PvpHistoryManager>("PvpHistory");
            GameObject replay = null;
            Assert.True(EngineLoop.RunUntil(() => (replay = GameObject.Find("ReplayButton:" + (int)duel["Id"])) != null, 60));
            Click(replay);
            GameObject frame = null;
            Assert.True(EngineLoop.RunUntil(() => (frame = GameObject.Find("PvpReady(Clone)")) != null && frame.activeInHierarchy && !WindowManager.IsScreenLocked(), 600));
            var ready = frame.GetComponent<PvpReadyManager>();
            Assert.Equal((long)duel["Data"]["Users"][0]["Fangs"][0]["Id"], ready.fangButtons[0].fang.Id);
            Assert.False(ready.leftButton.gameObject.activeSelf);

            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp && PVPManager.HasInstance && Field<bool>(PVPManager.Instance, "is_play_game"), 3000));
            var pvp = (PVPManager)PVPManager.Instance;
            Assert.Equal(PVPManagerParamMode.PVPreplay, Singleton<PVPManagerParam>.Instance.PlayMode);
            Assert.Equal(played, PlayToTheEnd(pvp));
            Assert.Equal((int)duel["Winner"] == User.Id, Field<bool>(pvp, "is_pvp_win"));
            // A replay spends no DP and keeps no new duel.
            Assert.Single(Server("pvp/histories")["histories"]);
            Assert.Equal(2, (int)Server("user/get_all")["pvp"]["Cp"]);
        }

        // Job 10 (b): with no DP left the duel does not start; the restore question fills DP for an emerald on the server.
        [Fact]
        public void NoDpLeftOffersTheRestoreForAnEmerald()
        {
            // Three duels spent the day's DP; the client reads its DP when it logs in (here again, as a restart does).
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            for (int i = 0; i < 3; i++) Server("pvp/battle");
            WebApiManager.Clear();
            var loggedIn = false;
            WebApiManager.Instance.Login(() => loggedIn = true);
            Assert.True(EngineLoop.RunUntil(() => loggedIn, 3000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 6000));
            EngineLoop.RunFrames(120);
            Assert.Equal(0, User.Pvp.DpNow);

            var ready = OpenFrame<PvpReadyManager>("PvpReady");
            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            GameObject question = null;
            Assert.True(EngineLoop.RunUntil(() => (question = GameObject.Find("PvpReadyConfirmRestoreCp(Clone)")) != null, 60));
            Click(question.transform.FindChild("Button:1").gameObject);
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
    }
}
