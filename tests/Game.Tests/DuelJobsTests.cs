using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>Jobs 12 (solo duel, the tower) and 14 (friend gacha room) of shared/jobs.md, from the home scene behind the piracy check.</summary>
    [Collection("Engine")]
    public class DuelJobsTests
    {
        readonly ITestOutputHelper output;

        public DuelJobsTests(ITestOutputHelper output)
        {
            this.output = output;
            TestData.NewStart("DuelJobsTests");
            Singleton<UserData>.Instance.Clear();
            TestData.StartServer();
        }

        /// <summary>Logs in behind the check, touches the title and waits for the home screen's sequence.</summary>
        static void GoHome()
        {
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 6000));
            EngineLoop.RunFrames(120);
        }

        /// <summary>The server's answer to name (the server's own state, read as the next request does).</summary>
        static JObject Server(string name, JObject req = null)
        {
            JObject answer = null;
            WebApiManager.Instance.Request(name, req ?? new JObject(), res => answer = (JObject)res);
            Assert.True(EngineLoop.RunUntil(() => answer != null, 3000));
            return answer;
        }

        static object F(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        static string Screen() { return EngineLoop.DumpScreen(); }

        static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); }

        /// <summary>Opens the tower's main screen and then the duel's ready screen through the frame system (in the build a script opens them).</summary>
        static PvpReadyManager OpenTowerAndReady()
        {
            WindowManager.PushFrame("SoloDuelMain").Subscribe();
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<SoloDuelMainManager>() != null, 600));
            EngineLoop.RunFrames(10);
            WindowManager.PushFrame("PvpReady").Subscribe();
            Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<PvpReadyManager>() != null, 600));
            EngineLoop.RunFrames(10);
            return UnityEngine.Object.FindObjectOfType<PvpReadyManager>();
        }

        // Job 12: the tower's main screen makes the tower ready (its shipped hook); the ready screen
        // then starts a run on the server with the party and goes to the duel scene in tower mode.
        [Fact]
        public void TowerReadyScreenStartsARunWithThePartyOnTheServer()
        {
            GoHome();
            var ready = OpenTowerAndReady();
            Assert.True(HomeManager.instance.IsSoloDuelReady);
            // The party of the ready screen: fangs 1, 2 and 3 (their summed HP).
            Assert.Contains("hpLabel [UILabel] text=\"290\"", Screen());

            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp, 3000));

            var run = PVPManagerParam.Instance.SoloDuelHistory;
            Assert.Equal(PVPManagerParamMode.SoloDuelPlay, PVPManagerParam.Instance.PlayMode);
            var server = (JObject)Server("solo_duel/restore", new JObject { ["id"] = run.Id })["solo_duel"];
            Assert.Equal(new[] { 1, 2, 3 }, server["Fangs"].Select(f => (int)f["Id"]));
            Assert.Equal(run.Id, (long)Server("user/get_all")["solo_duel_playing"]);
        }

        // Job 12: with no fang in the party's first slot the ready screen says so and starts no run.
        [Fact]
        public void TowerReadyScreenRefusesAnEmptyParty()
        {
            GoHome();
            Singleton<UserData>.Instance.Pvp.Parties[0] = new long[] { 0, 0, 0, 0, 0 };
            var ready = OpenTowerAndReady();

            Click(ready.transform.FindChild("Button(Battle)").gameObject);
            EngineLoop.RunFrames(30);

            Assert.Contains("Label(Title) [UILabel] text=\"System:NO_EQUIP_TITLE\"", Screen());
            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            Assert.Null(Server("user/get_all")["solo_duel_playing"]);
        }
    }
}
