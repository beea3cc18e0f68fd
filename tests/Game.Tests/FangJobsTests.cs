using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The fang jobs (lock, merge, limit break, box, equip) and the armament jobs (equip, merge,
    /// add ability, box) from the home screen behind the piracy check, against the game server stand-in.
    /// </summary>
    [Collection("Engine")]
    public class FangJobsTests
    {
        public FangJobsTests()
        {
            TestData.NewStart("FangJobsTests");
            RenriRia.CS.Singleton<UserData>.Instance.Clear();
            Host.FramesB.Register();
            TestData.StartServer();
            GoHome();
        }

        static readonly System.Text.StringBuilder log = new System.Text.StringBuilder();
        static FangJobsTests() { Application.logMessageReceived += (c, st, t) => { if (t != LogType.Log) log.AppendLine(c + "\n" + st); }; }
        static void Dump() { System.IO.File.WriteAllText("/tmp/fangs2/screen.txt", Screen() + "\n-----\n" + log); }

        static UserData User => RenriRia.CS.Singleton<UserData>.Instance;

        static HomeManager Home => MonoSingleton<HomeManager>.Instance;

        /// <summary>Logs in behind the check, touches the title and waits for the home screen.</summary>
        static void GoHome()
        {
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance && !WindowManager.IsScreenLocked(), 6000));
            Host.FramesB.Home();
            EngineLoop.RunFrames(30);
        }

        /// <summary>The server's answer to name (its own state, read as the next request does).</summary>
        static JObject Server(string name, JObject req = null)
        {
            JObject answer = null;
            WebApiManager.Instance.Request(name, req ?? new JObject(), res => answer = (JObject)res);
            Assert.True(EngineLoop.RunUntil(() => answer != null, 3000));
            return answer;
        }

        static string Screen() { return EngineLoop.DumpScreen(); }

        static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); }

        static JToken ServerFang(long id) { return Server("user/get_all")["fangs"].First(f => (long)f["Id"] == id); }

        static FangButton FangButton(long id) { return Home.GetComponentsInChildren<FangButton>().First(b => b.Fang != null && b.Fang.Id == id); }

        /// <summary>A right click on the fang's button in the list, as the player opens its detail.</summary>
        static void RightClick(GameObject go)
        {
            EngineLoop.QueueKey(KeyCode.Mouse1, 2);
            EngineLoop.RunFrames(1);
            Click(go);
            EngineLoop.RunFrames(10);
        }

        /// <summary>Opens the fang menu from home (its equip list) with its detail window.</summary>
        static FangMenuManager OpenFangMenu()
        {
            Host.FramesFang.FangMenu();
            Home.OpenMonsterMenu();
            EngineLoop.RunFrames(60);
            return Home._fangMenuManager;
        }

        [Fact]
        public void FangLockIsSavedOnTheServerWhenTheDetailCloses()
        {
            var detail = OpenFangMenu()._detailManager;
            RightClick(FangButton(2).gameObject);
            Assert.True(detail.IsShow);
            Dump();
            Assert.True(EngineLoop.RunUntil(() => !detail.labelLoading.activeSelf, 300));
            Assert.Equal("btn_monster_unlocked", detail.spriteButtonProtect.spriteName);

            Click(detail.spriteButtonProtect.gameObject);
            Assert.Equal("btn_monster_locked", detail.spriteButtonProtect.spriteName);
            Click(detail.transform.Find("ButtonClose").gameObject);
            EngineLoop.RunFrames(10);

            Assert.False(detail.ParenetContainer.activeSelf);
            Assert.True(User.FindFangById(2).Protected);
            Assert.True((bool)ServerFang(2)["Protected"]);
        }
    }
}
