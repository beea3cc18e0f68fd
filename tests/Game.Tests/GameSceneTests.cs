using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using RogueLib;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    [Collection("Engine")]
    public class GameSceneTests
    {
        readonly ITestOutputHelper output;

        public GameSceneTests(ITestOutputHelper output)
        {
            this.output = output;
            EngineLoop.Reset();
            WebApiManager.Clear();
            EngineLoop.SetFolders(TestData.Dir, Path.Combine(Path.GetTempPath(), "GameSceneTests", Guid.NewGuid().ToString("N")));
            Host.Program.SetSteamUser();
            Host.Scenes.Register();
            var port = TestData.FreePort();
            new Thread(() => GameServer.Program.Main(new[] { port.ToString(), TestData.Dir })) { IsBackground = true }.Start();
            Thread.Sleep(500);
            Configure.Parse(File.ReadAllText(Path.Combine(TestData.Dir, Configure.Filename)) + "\nUrl.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/");
        }

        /// <summary>
        /// Behind the check, the title binds the master data; then what HomeManager.GotoGame and
        /// nextScene do for the dungeon: its id in the prefs, game/start, the entered dungeon kept,
        /// and the change to the dungeon scene, which runs until its main loop plays.
        /// </summary>
        void EnterDungeon(int dungeonId)
        {
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Title && WindowManager.IsScreenLocked(), 6000));
            Assert.True(EngineLoop.RunUntil(() => !WindowManager.IsScreenLocked(), 6000));

            RenriRia.CS.PlayerPrefs.SetInt("dungeon_id", dungeonId);
            var started = false;
            WebApiManager.Instance.Request("game/start", new JObject { ["dungeon_id"] = dungeonId }, res =>
            {
                GameManagerParam.Instance.StageDropFangs = RenriRia.CS.JsonUtil.Deserialize<List<RogueLib.MAP.Spawn.Enemys.StageDropFang>>(res["drop_fangs"]);
                DungeonInData.WriteData(dungeonId);
                started = true;
            });
            Assert.True(EngineLoop.RunUntil(() => started, 600));
            Host.Scenes.ChangeScene(Host.Scenes.Game);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Game && GameManager.HasInstance && GameManager.Instance.IsRunMainLoopFlag, 3000));
        }

        [Fact]
        public void TheDungeonStartsOnItsFirstFloorAndArrowKeysMoveThePlayer()
        {
            EnterDungeon(101);

            Assert.Equal(StageDataManager.Instance.dungeonDataDict[101].StartStageId, RogueEngine.Instance.Stage.stageId);
            Assert.Equal(1, RogueEngine.Instance.GetFloorNo());
            var player = PlayerManager.Instance.playerClass;
            var start = new POINT(player.position.x, player.position.y);

            // The player stands in a room: one of the four arrow keys leads onto floor.
            foreach (var key in new[] { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow })
            {
                EngineLoop.RunUntil(() => RogueEngine.Instance.phase == PHASE.PLAYER_ACTION_DECISION && GameManager.Instance.viewCommandList.Count == 0, 600);
                EngineLoop.QueueKey(key, 3);
                EngineLoop.RunFrames(60);
                if (player.position.x != start.x || player.position.y != start.y) break;
            }

            Assert.True(player.position.x != start.x || player.position.y != start.y);
            Assert.Equal(1, Math.Max(Math.Abs(player.position.x - start.x), Math.Abs(player.position.y - start.y)));
            Assert.Equal(Host.Scenes.Game, EngineLoop.CurrentScene);
        }

        [Fact]
        public void TheAttackKeySwingsAndTheMessageLogShowsIt()
        {
            EnterDungeon(101);
            EngineLoop.RunFrames(120);
            Assert.True(EngineLoop.RunUntil(() => RogueEngine.Instance.phase == PHASE.PLAYER_ACTION_DECISION && GameManager.Instance.viewCommandList.Count == 0, 600));
            var before = GameManager.Instance.logBuffer.getViewLog(100, false);
            EngineLoop.QueueKey(KeyCode.Space, 3);
            EngineLoop.RunFrames(120);

            var after = GameManager.Instance.logBuffer.getViewLog(100, false);
            // The game's texts are not shipped: the new line is the swing's message key.
            Assert.StartsWith(before, after);
            Assert.Matches(@"^\s*P\d+\s*$", after.Substring(before.Length));
        }
    }
}
