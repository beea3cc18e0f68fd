using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class PvpSceneTests
    {
        public PvpSceneTests()
        {
            TestData.NewStart("PvpSceneTests");
            TestData.StartServer();
        }

        static T Field<T>(object o, string name)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        /// <summary>
        /// Behind the check, the title binds the master data; then what PvpReadyManager.StartPvp does
        /// for a duel: pvp/battle, its history kept for the scene, and the change to the PvP scene,
        /// whose battle plays until it is decided.
        /// </summary>
        [Fact]
        public void ThePvpScenePlaysTheServersBattleToItsWinner()
        {
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Title && WindowManager.IsScreenLocked(), 6000));
            Assert.True(EngineLoop.RunUntil(() => !WindowManager.IsScreenLocked(), 6000));

            JToken battle = null;
            WebApiManager.Instance.Request("pvp/battle", new JObject(), res =>
            {
                var param = Singleton<PVPManagerParam>.Instance;
                param.PlayMode = PVPManagerParamMode.PVPplay;
                param.RecordMode = PVPManagerParamRecordMode.None;
                param.PvpHistory = JsonUtil.Deserialize<PvpHistory>(res["history"]);
                battle = res;
            });
            Assert.True(EngineLoop.RunUntil(() => battle != null, 600));
            Host.Scenes.ChangeScene(Host.Scenes.Pvp);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Pvp && PVPManager.HasInstance && Field<bool>(PVPManager.Instance, "is_play_game"), 3000));
            Assert.True(EngineLoop.RunUntil(() => Field<bool>(PVPManager.Instance, "is_gameover"), 20000));

            // The battle played out on the arena: one party still stands (or the turns ran out), and the log shows the end.
            var standing = RogueLib.PVPEngine.partys.FindAllParty().Where(p => p.GetTotalHitPointNow() > 0).ToList();
            Assert.True(standing.Count == 1 || RogueLib.PVPEngine.rule.nowTurn >= (int)battle["history"]["Data"]["MaxTurn"]);
            Assert.EndsWith("決着！", PVPManager.Instance.logBuffer.getViewLog(100, false).TrimEnd());
            // The winner is the one the server's history names, and the server keeps that history.
            var history = battle["history"];
            Assert.Equal((int)history["Winner"] == (int)history["Data"]["Users"][0]["UserId"], Field<bool>(PVPManager.Instance, "is_pvp_win"));
            JToken kept = null;
            WebApiManager.Instance.Request("pvp/histories", new JObject(), res => kept = res["histories"]);
            Assert.True(EngineLoop.RunUntil(() => kept != null, 600));
            Assert.Equal((int)history["Id"], (int)kept[0]["Id"]);
            Assert.Equal((int)history["Winner"], (int)kept[0]["Winner"]);
        }
    }
}
