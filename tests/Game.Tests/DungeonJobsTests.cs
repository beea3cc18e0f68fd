using System;
using Newtonsoft.Json.Linq;
using RogueLib;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>
    /// The dungeon's jobs from the home screen behind the piracy check, against the game server
    /// stand-in: start a dungeon, save and resume it, and its end (clear and result screen).
    /// </summary>
    [Collection("Engine")]
    public class DungeonJobsTests
    {
        readonly ITestOutputHelper output;

        public DungeonJobsTests(ITestOutputHelper output)
        {
            this.output = output;
            TestData.NewStart("DungeonJobsTests");
            // Each test is a new start of the program: no player data kept from the last one.
            RenriRia.CS.Singleton<UserData>.Instance.Clear();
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

        static string Screen() { return EngineLoop.DumpScreen(); }

        static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); }

        static MonsterSwordManager Belt { get { return HomeManager.instance.panelBeltDialog.GetComponent<PanelBeltDialog>().MonsterSwordManager.GetComponent<MonsterSwordManager>(); } }

        [Fact]
        public void TheBeltsStartButtonEntersTheDungeonOnItsFirstFloor()
        {
            GoHome();
            // The world map's dungeon button hands its dungeon to the home screen, which opens the belt.
            HomeManager.instance.GotoDungeon(101, true);
            EngineLoop.RunFrames(30);
            Assert.True(Belt.buttonStart.activeInHierarchy);
            Click(Belt.buttonStart);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Game && GameManager.HasInstance && GameManager.Instance.IsRunMainLoopFlag, 3000));
            Assert.Equal(1001, RogueEngine.Instance.Stage.stageId);
            Assert.Equal(1, RogueEngine.Instance.GetFloorNo());
            Assert.Equal(25, (int)Server("user/get_all")["stamina"]);
        }

        [Fact]
        public void AnEmptyFangSetDoesNotEnterTheDungeon()
        {
            GoHome();
            HomeManager.instance.GotoDungeon(101, true);
            EngineLoop.RunFrames(30);
            // The player turns the belt to the second set, which holds no fang, and presses start.
            Click(Belt.arrowRight);
            Assert.False(HomeManager.instance.dialogNoEquip.activeSelf);
            Click(Belt.buttonStart);
            EngineLoop.RunFrames(60);

            Assert.True(HomeManager.instance.dialogNoEquip.activeSelf);
            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            Assert.Equal(30, (int)Server("user/get_all")["stamina"]);
        }
    }
}
