using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RogueLib;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, never side by side, which these
    /// need because they share the one engine loop, its scenes and its singletons.
    /// </summary>
    [Collection("Engine")]
    public class GameSceneTests
    {
        readonly ITestOutputHelper output;

        public GameSceneTests(ITestOutputHelper output)
        {
            this.output = output;
            // xUnit builds a new instance for every test, so each test starts with fresh data and
            // its own server.
            TestData.NewStart("GameSceneTests");
            TestData.StartServer();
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
            // The title locks the screen while it binds the master data. Waiting for the lock
            // first keeps the next wait from passing before the binding has begun.
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Title && WindowManager.IsScreenLocked(), 6000));
            Assert.True(EngineLoop.RunUntil(() => !WindowManager.IsScreenLocked(), 6000));

            // These prefs and the kept dungeon below are what the game flow sets up before the
            // dungeon scene loads.
            RenriRia.CS.PlayerPrefs.SetInt("dungeon_id", dungeonId);
            RenriRia.CS.PlayerPrefs.SetBool("in_tutorial_dungeon", false);
            var started = false;
            WebApiManager.Instance.Request("game/start", new JObject { ["dungeon_id"] = dungeonId }, res =>
            {
                GameManagerParam.Instance.StageDropFangs = RenriRia.CS.JsonUtil.Deserialize<List<RogueLib.MAP.Spawn.Enemys.StageDropFang>>(res["drop_fangs"]);
                DungeonInData.WriteData(dungeonId);
                started = true;
            });
            // The scene changes only after the start's answer has been handled, so the dungeon
            // scene finds the drop fangs and the entered dungeon already in place.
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
                // A key is queued only once it is the player's turn and no view commands remain,
                // so the press is taken as the player's decision.
                EngineLoop.RunUntil(() => RogueEngine.Instance.phase == PHASE.PLAYER_ACTION_DECISION && GameManager.Instance.viewCommandList.Count == 0, 600);
                EngineLoop.QueueKey(key, 3);
                EngineLoop.RunFrames(60);
                // Stop at the first key that moves the player, so no later key adds a second step.
                if (player.position.x != start.x || player.position.y != start.y) break;
            }

            Assert.True(player.position.x != start.x || player.position.y != start.y);
            // One step, straight or diagonal: from (4,7) to (5,8) the larger offset is max(1,1) =
            // 1.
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
            // The game's texts are not shipped: the first new line is the swing's message key (the
            // enemy's answer and the turn's end follow).
            Assert.StartsWith(before, after);
            // For example "P12\n": optional leading whitespace, then P, digits and a line break.
            Assert.Matches(@"^\s*P\d+\n", after.Substring(before.Length));
        }

        [Fact]
        public void WalkingOntoTheStairsAndAnsweringTheDialogLeadsToTheNextFloor()
        {
            EnterDungeon(101);
            TestData.WalkToStairs();
            var stairDialog = GameManager.Instance._dialogStair;
            // The player answers "go down" on the stair dialog.
            UICamera.Notify(stairDialog.transform.FindChild("Yes").gameObject, "OnClick", null);
            // Floor 2 alone is not enough to go on: the main loop must run again and the player
            // must have the turn.
            Assert.True(EngineLoop.RunUntil(() => RogueEngine.Instance.GetFloorNo() == 2 && GameManager.Instance.IsRunMainLoopFlag && RogueEngine.Instance.phase == PHASE.PLAYER_ACTION_DECISION, 3000));
            Assert.Equal(1002, RogueEngine.Instance.Stage.stageId);
            Assert.Equal(Host.Scenes.Game, EngineLoop.CurrentScene);
            // The status shows the new floor.
            Assert.Contains("labelBF [UILabel] text=\"BF 2/3\"", EngineLoop.DumpScreen());
        }

        [Fact]
        public void TheStatusDisplayShowsThePlayersValues()
        {
            EnterDungeon(101);
            EngineLoop.RunFrames(60);
            var player = PlayerManager.Instance.playerClass;
            var screen = EngineLoop.DumpScreen();
            // "00" pads to at least two digits: 7 shows as "07", while 123 stays "123".
            Assert.Contains("text=\"HP " + player.hitPoint.ToString("00") + "/" + player.maxHitPoint.ToString("00") + "\"", screen);
            Assert.Contains("text=\"LV " + player.level.ToString("00") + "\"", screen);
            // Gold is compared unpadded, against the label's own text.
            Assert.Equal(player.gold.ToString(), GameManager.Instance.labelGold.text);
        }
    }
}
