using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UniRx;
using Xunit;

namespace Game.Tests
{
    /// <summary>Screen jobs 11, 12 and 22 to 27 of shared/jobs.md, run through the program's own classes.</summary>
    [Collection("Engine")]
    public class JobsCTests
    {
        public JobsCTests()
        {
            TestData.NewStart("JobsCTests");
        }

        /// <summary>Opens the options with the home header's button.</summary>
        static OptionManager OpenOptions()
        {
            // The home screen's start sequence has run (the header's button is joined at its start).
            EngineLoop.RunFrames(120);
            TestData.Click(GameObject.Find("_HomeManager/panelHeader/OptionButtion"));
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("_HomeManager/NewOptionPanel(Clone)") != null, 600));
            EngineLoop.RunFrames(10);
            return GameObject.Find("_HomeManager/NewOptionPanel(Clone)").GetComponent<OptionManager>();
        }

        /// <summary>Clicks the keyboard side of the row and presses the key.</summary>
        static void Bind(OptionManager options, string title, KeyCode key)
        {
            TestData.Click(Row(options, title).transform.Find("Button(Left)").gameObject);
            EngineLoop.QueueKey(key);
            EngineLoop.RunFrames(3);
        }

        static KeyBindingButtonComponent Row(OptionManager options, string title)
        {
            foreach (var row in options.keyBindingManager.buttonContainer.GetComponentsInChildren<KeyBindingButtonComponent>())
            {
                if (row.TitleLabel.text == title) return row;
            }
            throw new KeyNotFoundException(title);
        }

        // Job 22: two keys bound and the effect option turned on, saved, are what the options show at the next start.
        [Fact]
        public void OptionsSavedOnTheOptionsScreenAreReadBackAtTheNextStart()
        {
            ReachHome();
            var options = OpenOptions();
            Bind(options, "System:OPTION_USE", KeyCode.K);
            Bind(options, "System:OPTION_ATTACK", KeyCode.J);
            TestData.Click(options.transform.Find("Button(Effect)").gameObject);
            TestData.Click(options.SaveButton.gameObject);

            // The next start on this machine (the same persistent folder).
            TestData.NewStartWith(Application.persistentDataPath);
            ReachHome();
            options = OpenOptions();
            Assert.Equal("K", Row(options, "System:OPTION_USE").LeftLabel.text);
            Assert.Equal("J", Row(options, "System:OPTION_ATTACK").LeftLabel.text);
            Assert.Contains("effectOnOffLabel [UILabel] text=\"On\"", EngineLoop.DumpScreen());
            Assert.Equal(new List<KeyCode> { KeyCode.K }, new KeyCodeManager().GetKeyCodes(InputManager.KEYTYPE.action_use));
        }

        // Job 22, the harmless mistake: Escape on a selected row cancels it and binds nothing.
        [Fact]
        public void EscapeOnAKeyBindingRowBindsNothing()
        {
            ReachHome();
            var options = OpenOptions();
            Bind(options, "System:OPTION_USE", KeyCode.Escape);

            Assert.Equal("U", Row(options, "System:OPTION_USE").LeftLabel.text);
            Assert.False(options.SaveButton.isEnabled);
            Assert.Equal(new List<KeyCode> { KeyCode.U }, new KeyCodeManager().GetKeyCodes(InputManager.KEYTYPE.action_use));
        }

        // Job 22: after Escape has cancelled the row, the next key press binds nothing either.
        [Fact]
        public void KeyPressedAfterEscapeOnAKeyBindingRowBindsNothing()
        {
            ReachHome();
            var options = OpenOptions();
            Bind(options, "System:OPTION_USE", KeyCode.Escape);
            EngineLoop.QueueKey(KeyCode.K);
            EngineLoop.RunFrames(3);

            Assert.Equal("U", Row(options, "System:OPTION_USE").LeftLabel.text);
            Assert.False(options.SaveButton.isEnabled);
        }

        // Job 22: the fast game speed saved earlier stays saved when the player turns on the effect option and saves.
        [Fact]
        public void SavingAnotherOptionKeepsTheSavedGameSpeed()
        {
            ReachHome(() => RenriRia.CS.PlayerPrefs.SetInt("game_play_config_speed", 1));
            var options = OpenOptions();
            TestData.Click(options.transform.Find("Button(Effect)").gameObject);
            TestData.Click(options.SaveButton.gameObject);

            Assert.Equal(1, RenriRia.CS.PlayerPrefs.GetInt("game_play_config_speed", 0));
        }

        /// <summary>
        /// Behind the piracy check: the first scene's resident objects, the game server stand-in on
        /// this machine, the master tables bound from the content store, the login (version, login, user/get_all) and
        /// the shipped scripts.
        /// </summary>
        static void LogIn()
        {
            var port = TestData.StartServer();
            EngineLoop.LoadScene(Host.Scenes.Initialize);
            _G.Cfs = new Cfs.Cfs(Path.Combine(TestData.Dir, "cfs"), new Uri("http://127.0.0.1:" + port + "/cfs/"), "local");
            // The master tables the title's Managers.Bind binds (its sound list is not shipped).
            MasterDataManager.Instance.Bind();
            ExcelDataManager.Instance.Bind();
            WebApiManager.WEBAPI_URL = Configure.Get("Url.WebApi");
            var loggedIn = false;
            MonoAutoSingleton<WebApiManager>.Instance.Login(() => loggedIn = true);
            Assert.True(EngineLoop.RunUntil(() => loggedIn, 3000));
            ScriptMachine.Instance.LoadFile("bootstrap.lua");
            ScriptMachine.Instance.LoadFile("all.lua");
        }

        // Job 26: a script asks the game server through WebApiManager's binder and reads the answer.
        [Fact]
        public void ScriptRequestsTheServerThroughWebApiManager()
        {
            LogIn();
            var machine = ScriptMachine.Instance;
            var finished = false;
            machine.ExecuteThreadWithString(
                "local s = ScriptMachine.Subscriber(WebApiManager.RequestStrL('user/get_all', '{}'))\n" +
                "while not s.Finished do coroutine.yield() end\n" +
                "answer = s.Result", () => finished = true);
            Assert.True(EngineLoop.RunUntil(() => finished, 600));
            machine.DoExecute("function Answer() return answer end");
            var answer = Newtonsoft.Json.Linq.JToken.Parse((string)machine.Execute("Answer"));
            Assert.Equal(5000, (int)answer["gold"]);
        }

        // Job 23: a tip that grants gold (home screen, no dungeon) shows its text and the server adds the gold.
        [Fact]
        public void HomeTipGrantingGoldShowsItsTextAndTheServerAddsTheGold()
        {
            LogIn();
            TipsDialogManager tips = null;
            EngineLoop.Build(() =>
            {
                // The home screen's tips dialog: no dungeon, item menu or UI controller linked to it.
                var go = new GameObject("TipsDialog");
                go.SetActive(false);
                tips = go.AddComponent<TipsDialogManager>();
                go.AddComponent<TweenPosition>();
                foreach (Component linked in new Component[] { tips._gameManager, tips._homeManager, tips._itemManager, tips._uiController }) UnityEngine.Object.DestroyImmediate(linked.gameObject);
                tips._gameManager = null;
                tips._homeManager = null;
                tips._itemManager = null;
                tips._uiController = null;
            });
            var user = RenriRia.CS.Singleton<UserData>.Instance;
            var gold = user.Gold;

            tips.ClearMessage();
            tips.AddMessage("[GETGOLD:250]Found some gold.");
            tips.DispMessage();
            Assert.True(EngineLoop.RunUntil(() => user.Gold == gold + 250, 600));

            Assert.Contains("text=\"Found some gold.\"", EngineLoop.DumpScreen());
            Assert.Equal(gold + 250, (int)Ask("user/get_all", new JObject())["gold"]);
        }

        /// <summary>From the home, the PvP top's History button: the duel history.</summary>
        static PvpHistoryManager OpenPvpHistory()
        {
            var top = TestData.ClickToFrame(HomeManager.instance.transform.Find("Button(PvP)").gameObject, "Panel(31_PvP)");
            var history = TestData.ClickToFrame(top.transform.Find("Button(History)").gameObject, "PvpHistory");
            EngineLoop.RunFrames(2);
            return history.GetComponent<PvpHistoryManager>();
        }

        // Job 11: the duel history shows "not found" with no duels, then the server's duel against its opponent, lost.
        [Fact]
        public void PvpHistoryShowsTheServersDuels()
        {
            TestData.StartServer();
            TestData.GoHome();
            var empty = OpenPvpHistory();
            Assert.True(empty.itemNotFound.activeSelf);

            // Back to the PvP top, a duel on the server, the history again.
            TestData.ClickToFrame(GameObject.Find("WindowManager").transform.Find("backButton").gameObject, "Panel(31_PvP)");
            var duel = TestData.Server("pvp/battle");
            var history = TestData.ClickToFrame(GameObject.Find("Panel(31_PvP)(Clone)").transform.Find("Button(History)").gameObject, "PvpHistory").GetComponent<PvpHistoryManager>();
            EngineLoop.RunFrames(2);
            Assert.False(history.itemNotFound.activeSelf);
            var row = history.scrollPanel.transform.Find("Item:" + (int)duel["history"]["Id"]).GetComponent<PvpHistoryItemManager>();
            Assert.Equal((string)duel["history"]["Data"]["Users"][1]["Name"], row.targetNameLabel.text);
            Assert.Equal("pvp_icon_lose", row.resultSprite.spriteName);
        }

        static JObject Ask(string api, JObject request)
        {
            JObject answer = null;
            WebApiManager.Request(api, request).Subscribe(r => answer = (JObject)r);
            Assert.True(EngineLoop.RunUntil(() => answer != null, 600));
            return answer;
        }

        // Job 22: resetting the account on the options screen, confirmed, makes the server start the player over.
        [Fact]
        public void OptionsResetAccountConfirmedResetsThePlayerOnTheServer()
        {
            ReachHome();
            Assert.True((int)Ask("user/add", new JObject { ["gold"] = 100 })["gold"] > 5000);
            var options = OpenOptions();

            TestData.Click(options.transform.Find("Button(ResetAccount)").gameObject);
            Assert.Contains("text=\"System:USER_RESET_ACCOUNT_TITLE\"", EngineLoop.DumpScreen());
            TestData.Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.DumpScreen().Contains("text=\"System:USER_RESET_DONE_TITLE\""), 600));

            Assert.Equal(5000, (int)Ask("user/get_all", new JObject())["gold"]);
        }

        /// <summary>The program's own way in: the start behind the check, the title touched, the home screen up.</summary>
        static void ReachHome(Action beforeStart = null)
        {
            var port = TestData.StartServer();
            beforeStart?.Invoke();
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 6000));
        }

        // Job 25: a launch link stored by the URL scheme opens the web view at its address once the home screen is up; its button closes it.
        [Fact]
        public void LaunchLinkOpensTheWebViewOnTheHomeScreen()
        {
            var loaded = new List<string>();
            Application.logMessageReceived += (m, st, t) => { if (m.StartsWith("InfoWebView: load ")) loaded.Add(m); };
            ReachHome(() => PlayerPrefs.SetString("dragonfang", "dragonfang://webview?url=%2Fnews&name=News"));
            Assert.True(EngineLoop.RunUntil(() => !PlayerPrefs.HasKey("dragonfang"), 6000));

            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            // The relative address joins the web portal setting (http://127.0.0.1:3000/portal), over https on the portal's host, in the player's language.
            Assert.Contains(loaded, m => m.StartsWith("InfoWebView: load https://127.0.0.1/portal/news?lang=en "));
            // Under the link's title; its button closes it.
            var web = HomeManager.instance.panelInfoWeb;
            Assert.Contains("Label(Info) [UILabel] text=\"News\"", EngineLoop.DumpScreen());
            TestData.Click(web.transform.Find("Button(Close)").gameObject);
            Assert.False(web.activeInHierarchy);
        }

        // Job 12: a launch link to the home screen's tower start asks the server for a run and goes to the duel scene with it.
        [Fact]
        public void TowerStartFromHomeOpensARunOnTheServerAndGoesToTheDuelScene()
        {
            ReachHome(() => PlayerPrefs.SetString("dragonfang", "dragonfang://send?msg=GotoSoloDuel"));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp, 6000));

            var run = PVPManagerParam.Instance.SoloDuelHistory;
            Assert.Equal(PVPManagerParamMode.SoloDuelPlay, PVPManagerParam.Instance.PlayMode);
            Assert.Equal(1, (int)Ask("solo_duel/restore", new JObject { ["id"] = run.Id })["solo_duel"]["StageNum"]);
        }

        // A launch link that sends to a home screen method that is no link's handler (here the options button's) calls nothing.
        [Fact]
        public void LaunchLinkSendsOnlyToTheLinksHandlers()
        {
            ReachHome(() => PlayerPrefs.SetString("dragonfang", "dragonfang://send?msg=OpenOption"));
            Assert.True(EngineLoop.RunUntil(() => !PlayerPrefs.HasKey("dragonfang"), 6000));
            EngineLoop.RunFrames(30);

            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            Assert.DoesNotContain("NewOptionPanel(Clone)", EngineLoop.DumpScreen());
        }

        // Job 24: from the emerald dialog a link opens, the invite dialog shows the player's own code and takes a friend's:
        // the server gives its reward (50 emeralds) and counts it, and the emerald dialog shows the day's code as used.
        [Fact]
        public void FriendsInviteCodeTypedInTheInviteDialogGivesItsReward()
        {
            ReachHome(() => PlayerPrefs.SetString("dragonfang", "dragonfang://send?msg=OpenDraFanWebView"));
            EngineLoop.RunFrames(30);
            var home = HomeManager.instance;
            var emerald = home.dialogGetEmerald;
            TestData.Click(emerald.buttonEnterCode);
            EngineLoop.RunFrames(1);
            Assert.Contains("MyInviteCodeLabel [UILabel, MyInviteCodeLabel] text=\"INV100001\"", EngineLoop.DumpScreen());
            home.inviteDialogManager.input.value = "INV100002";
            TestData.Click(home.inviteDialogManager.buttonOk);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.DumpScreen().Contains("text=\"System:INVITE_SUCCESS\""), 600));
            EngineLoop.RunFrames(1);

            Assert.Equal(100, UserData.Instance.Emerald);
            Assert.False(emerald.buttonEnterCode.activeSelf);
            Assert.True(emerald.labelDoneEnterCode.gameObject.activeSelf);
            var server = Ask("user/get_all", new JObject());
            Assert.Equal(100, (int)server["emerald_free"]);
            Assert.Equal(1, (int)server["invite_info"]["InvitedCount"]);
        }

        static T SteamState<T>(Type standIn, string field)
        {
            return (T)standIn.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // Job 27: the stats a server answer carries go to Steam and are stored; rich presence shows the status.
        [Fact]
        public void ServerStatsAreStoredInSteamAndRichPresenceIsShown()
        {
            EngineLoop.LoadScene(Host.Scenes.Initialize);
            EngineLoop.RunFrames(5);

            RenriRia.CS.Singleton<UserData>.Instance.Update(Newtonsoft.Json.Linq.JToken.Parse("{\"stats\":[[52,3],[999,1]]}"));
            SteamManager.SetRichPresence("#StatusDungeon", "Area 1");

            var stored = SteamState<Dictionary<string, int>>(typeof(Steamworks.SteamUserStats), "stored");
            Assert.Equal(3, stored["sold_fang"]);
            var presence = SteamState<Dictionary<string, string>>(typeof(Steamworks.SteamFriends), "richPresence");
            Assert.Equal("#StatusDungeon", presence["steam_display"]);
            Assert.Equal("Area 1", presence["param"]);
        }
    }
}
