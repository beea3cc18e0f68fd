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
            log.Clear();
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

        /// <summary>Opens the fang menu from home (by default on its equip list) with its detail window and merge panel.</summary>
        static FangMenuManager OpenFangMenu(System.Action open = null)
        {
            Host.FramesFang.FangMenu();
            Host.FramesFang.FangMerge();
            (open ?? (() => Home.OpenMonsterMenu()))();
            EngineLoop.RunFrames(60);
            return Home._fangMenuManager;
        }

        [Fact]
        public void FangLockIsSavedOnTheServerWhenTheDetailCloses()
        {
            var detail = OpenFangMenu()._detailManager;
            RightClick(FangButton(2).gameObject);
            Assert.True(detail.IsShow);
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

        [Fact]
        public void FangMergeFeedsTheBaseAndShowsTheServersLevelAndExp()
        {
            // Fang 4 (an Aqua Slime, not equipped) feeds fang 2 (an Aqua Slime).
            var menu = OpenFangMenu(Home.OpenMonsterMenuAndMerge);
            Click(FangButton(2).gameObject);
            EngineLoop.RunFrames(10);
            Click(FangButton(4).gameObject);
            EngineLoop.RunFrames(10);
            var merge = menu._mergeManager;
            Assert.Equal("75", merge.labelExp.text);
            Assert.Equal("250", merge.labelNextExp.text);

            Click(merge.mergeStart.gameObject);
            Assert.True(EngineLoop.RunUntil(() => Home.GetComponentInChildren<MergePlayManager>() != null, 300));
            EngineLoop.RunFrames(30);
            Click(Home.GetComponentInChildren<MergePlayManager>().gameObject);
            EngineLoop.RunFrames(10);

            // The merged fang is the base again, with the server's experience: 75 of the 250 to the next level.
            Assert.Null(Home.GetComponentInChildren<MergePlayManager>());
            Assert.Equal(2, merge.GetBaseMonsterFang().Id);
            Assert.Equal("1/ 20", merge.labelLevel.text);
            Assert.Equal("175", merge.labelNextExp.text);
            var server = Server("user/get_all");
            var fang = server["fangs"].First(f => (long)f["Id"] == 2);
            Assert.Equal(75, (int)fang["Exp"]);
            Assert.Equal(1, (int)fang["Level"]);
            Assert.DoesNotContain(server["fangs"], f => (long)f["Id"] == 4);
            Assert.Equal(User.Gold, (int)server["gold"]);
        }

        [Fact]
        public void FangLimitBreakIsRefusedWithoutItsItemFang()
        {
            // A cleared dungeon dropped an Aqua Slime at its top level (20); the home screen reads the server's data again.
            Server("game/result", new JObject { ["dungeon_id"] = 101, ["drop_fangs"] = new JArray { new JObject { ["EnemyId"] = 2, ["Level"] = 20 } } });
            Home.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => User.Fangs.Count == 5 && !WindowManager.IsScreenLocked(), 3000));
            var top = User.Fangs.Single(f => f.Level == 20);

            var menu = OpenFangMenu();
            Click(menu.ListBreakIcon);
            EngineLoop.RunFrames(10);
            Assert.True(menu.IsLimitBreakMerge);
            // A fang below its top level is greyed: a click picks no base.
            var merge = menu._mergeManager;
            Click(FangButton(2).gameObject);
            EngineLoop.RunFrames(10);
            Assert.Null(merge.GetBaseMonsterFang());
            Click(FangButton(top.Id).gameObject);
            EngineLoop.RunFrames(10);
            Assert.Equal(top.Id, merge.GetBaseMonsterFang().Id);
            Click(FangButton(4).gameObject);
            EngineLoop.RunFrames(10);

            // Its first break asks for the item fang 13071, which the player hasn't got.
            Assert.True(merge.labelNoToppabo.activeSelf);
            Assert.False(merge.mergeStart.isEnabled);
            Assert.Equal(0, (int?)Server("user/get_all")["fangs"].First(f => (long)f["Id"] == top.Id)["LimitBreakCount"] ?? 0);
        }
    }
}
