using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using RogueLib;
using UnityEngine;
using Xunit;
using static Game.Tests.TestData;

namespace Game.Tests
{
    /// <summary>
    /// The dungeon's jobs from the home screen behind the piracy check, against the game server
    /// stand-in: start a dungeon, save and resume it, and its end (clear and result screen).
    /// </summary>
    [Collection("Engine")]
    public class DungeonJobsTests
    {
        readonly int port;

        public DungeonJobsTests()
        {
            TestData.NewStart("DungeonJobsTests");
            // Each test is a new start of the program: no player data kept from the last one.
            RenriRia.CS.Singleton<UserData>.Instance.Clear();
            port = TestData.StartServer();
        }

        static MonsterSwordManager Belt { get { return HomeManager.instance.panelBeltDialog.GetComponent<PanelBeltDialog>().MonsterSwordManager.GetComponent<MonsterSwordManager>(); } }

        [Fact]
        public void TheBeltsStartButtonEntersTheDungeonOnItsFirstFloor()
        {
            OpenBelt();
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
            OpenBelt();
            // The player turns the belt to the second set, which holds no fang, and presses start.
            Click(Belt.arrowRight);
            Assert.False(HomeManager.instance.dialogNoEquip.activeSelf);
            Click(Belt.buttonStart);
            EngineLoop.RunFrames(60);

            Assert.True(HomeManager.instance.dialogNoEquip.activeSelf);
            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
            Assert.Equal(30, (int)Server("user/get_all")["stamina"]);
        }

        /// <summary>The player opens the world map from home with its map button, on the story areas.</summary>
        static void OpenMap()
        {
            GoHome();
            Click(HomeButton("Button(AreaSelect)"));
            WaitMap(WorldmapMode.Story);
        }

        /// <summary>On the world map the player clicks Forest Path's row (dungeon 101): its button hands the dungeon to home, which opens the belt.</summary>
        static void OpenBelt()
        {
            OpenMap();
            Click(MapRow("Area001/Dungeon001").GetComponent<WorldmapDungeonButton>().button.gameObject);
            EngineLoop.RunFrames(30);
        }

        /// <summary>Starts the dungeon from the world map and the belt's start, and waits for its first floor.</summary>
        static void EnterDungeon(int dungeonId)
        {
            if (dungeonId == 101) OpenBelt();
            else
            {
                // Dungeon 102 (Green Forest's second) is never on the map, whatever the player cleared: the map lists an area's
                // dungeon i only while StageDataManager.areas (the NORMAL areas; the data ships one) holds more than i
                // (WorldmapAreaButton.UpdateStoryDungeonButtons). The player opens the map; home is handed 102 as its row's button would.
                OpenMap();
                MapRow("Area001/Dungeon001");
                Assert.Null(Map.MenuManager.transform.FindChild("Area001/Dungeon002"));
                HomeManager.instance.GotoDungeon(dungeonId, true);
                EngineLoop.RunFrames(30);
            }
            Click(Belt.buttonStart);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Game && GameManager.HasInstance && GameManager.Instance.IsRunMainLoopFlag, 3000));
        }

        [Fact]
        public void TheLastFloorsStairsClearTheDungeonAndTheResultLeadsHome()
        {
            // Dungeon 102 has one floor: its stairs are the way out.
            EnterDungeon(102);
            // The slime beside the start holds its fang; struck down, it drops it to the player.
            StrikeTheSlime();
            TestData.WalkToStairs();
            var before = Server("user/get_all");
            var gold = PlayerManager.Instance.playerClass.gold;
            Click(GameManager.Instance._dialogStair.transform.FindChild("Yes").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.FramesDungeon.Result && ResultManager.Instance != null, 3000));
            // The slime's fang is new: its detail opens over the result, and the player closes it.
            var drops = ResultManager.Instance.DialogGacha10Result.GetComponent<FangGetResultManager>();
            Assert.True(EngineLoop.RunUntil(() => drops.fangDetail != null && drops.fangDetail.gameObject.activeInHierarchy, 1200));
            Assert.Contains("labelName [UILabel] text=\"Aqua Slime\"", Screen());
            Click(drops.fangDetail.transform.FindChild("ButtonClose").gameObject);
            var next = GameObject.Find("Button (Next)").GetComponent<UIButton>();
            Assert.True(EngineLoop.RunUntil(() => next.enabled, 1200));

            // The result screen names the dungeon, counts up the run's gold and the experience game/result gave.
            var screen = Screen();
            var after = Server("user/get_all");
            Assert.Contains("00_Label(Result) [UILabel] text=\"〜 Green Forest 〜\\nForest Depths\"", screen);
            Assert.Contains("02_Label(Gold) [UILabel] text=\"" + gold.ToString("N0") + "\"", screen);
            Assert.Contains("03_Label(Exp) [UILabel] text=\"" + ((int)after["exp"] - (int)before["exp"]) + "\"", screen);
            // game/result gave the run's gold and experience, and opened the area's next dungeon.
            Assert.Equal((int)before["gold"] + gold, (int)after["gold"]);
            Assert.True((int)after["exp"] > (int)before["exp"]);
            Assert.Equal(0, (int)after["area_no"]);
            Assert.Equal(2, (int)after["dungeon_no"]);
            // ... and kept the slime's fang.
            Assert.Equal(((JArray)before["fangs"]).Count + 1, ((JArray)after["fangs"]).Count);
            Assert.Equal(11002, (int)after["fangs"].Last["CardId"]);

            Click(next.gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
            // The home shows the new gold and home level.
            EngineLoop.RunFrames(30);
            Assert.Equal((string)after["gold"], HomeManager.instance.goldNumber.text);
            Assert.Equal((string)after["home_level"], HomeManager.instance.labelHouseLv.text);
            // The server counts the clear under stat 7, which the client stores in Steam's dungeon_clear.
            Assert.Contains(Server("user/get_all")["stats"], s => (int)s[0] == 7 && (int)s[1] == 1);
            var steam = (System.Collections.Generic.Dictionary<string, int>)typeof(Steamworks.SteamUserStats).GetField("stored", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.Equal(1, steam["dungeon_clear"]);
        }

        // Job 9: waiting beside the floor's enemy ends in game over, which retires the run on the server; the dialog leads home.
        [Fact]
        public void AGameOverRetiresTheRunAndItsDialogLeadsHome()
        {
            EnterDungeon(101);
            var before = Server("user/get_all");
            var gameOver = FallInGameOver();
            Click(gameOver.transform.FindChild("Home").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
            // The run ended without a result: its stamina stays spent, nothing was paid, the next dungeon stays closed.
            var after = Server("user/get_all");
            Assert.Equal(25, (int)after["stamina"]);
            Assert.Equal((int)before["gold"], (int)after["gold"]);
            Assert.Equal((int)before["exp"], (int)after["exp"]);
            Assert.Equal((int)before["dungeon_no"], (int)after["dungeon_no"]);
        }

        /// <summary>The player waits beside the floor's enemy until it falls: the game over dialog is shown.</summary>
        static GameObject FallInGameOver()
        {
            var gameOver = GameManager.Instance._dialogGameOver;
            for (int turn = 0; turn < 100 && !gameOver.activeSelf; turn++)
            {
                EngineLoop.RunUntil(() => gameOver.activeSelf || (RogueEngine.Instance.phase == PHASE.PLAYER_ACTION_DECISION && GameManager.Instance.viewCommandList.Count == 0), 600);
                if (gameOver.activeSelf) break;
                EngineLoop.QueueKey(KeyCode.LeftControl, 3);
                EngineLoop.RunFrames(30);
            }
            Assert.True(EngineLoop.RunUntil(() => gameOver.activeSelf, 600));
            Assert.True(PlayerManager.Instance.playerClass.hitPoint <= 0);
            return gameOver;
        }

        // Job 9: continuing from the game over, the player strikes the enemy beside it (a tap on it) and its turn comes again.
        [Fact]
        public void AfterContinuingFromAGameOverThePlayerStrikesAgain()
        {
            EnterDungeon(101);
            Click(FallInGameOver().transform.FindChild("Continue").gameObject);
            PlayersTurn();
            var player = PlayerManager.Instance.playerClass;
            var near = new[] { (1, 0), (-1, 0), (0, 1), (0, -1), (1, 1), (1, -1), (-1, 1), (-1, -1) };
            var (dx, dy) = near.First(d => PlayerManager.Instance.IsReadyAttackForEnemy(d.Item1, d.Item2) != DIRECTION.NONE);
            var enemy = RogueLib.EnemyManager.Instance.enemyClasses[RogueEngine.Instance.mapManager.mapArray[player.position.x + dx, player.position.y + dy].enemyNo];
            var hp = enemy.hitPoint;
            for (int turn = 0; turn < 5 && enemy.hitPoint == hp; turn++)
            {
                Tap(dx, dy);
                PlayersTurn();
            }
            Assert.True(enemy.hitPoint < hp);
        }

        // Job 7: a warp trap hidden on the floor sends the player elsewhere; the warp ends and the player walks on.
        [Fact]
        public void AfterAWarpTrapThePlayerWalksOn()
        {
            // Dungeon 101's floors are drawn anew each run with one trap or two, a warp or a mine; dungeon 102's fixed floor holds a warp trap.
            EnterDungeon(102);
            var cells = RogueEngine.Instance.mapManager.mapArray;
            var warp = PlayerDispManager.instance;
            // The player walks onto the floor's warp traps (trap 2) until one warps it.
            for (int x = 0; x < RogueLib.STATE.MapDefine.MAP_MAX_X; x++)
                for (int y = 0; y < RogueLib.STATE.MapDefine.MAP_MAX_Y; y++)
                    if (cells[x, y].trapExcelId == 2 && !warp.IsWarp) TestData.WalkTo(new POINT(x, y), () => warp.IsWarp);
            Assert.True(warp.IsWarp);
            TapBeside();
        }

        // Jobs 7, 8: a tap on the floor beside the player walks it there.
        [Fact]
        public void ATapOnTheFloorWalksThePlayerThere()
        {
            EnterDungeon(101);
            TapBeside();
        }

        /// <summary>A tap (a click of the mouse) on the game screen dx, dy tiles from the player, who stands in its centre (a tile 75 pixels).</summary>
        static void Tap(int dx, int dy)
        {
            Assert.True(EngineLoop.RunUntil(() => !GameManager.Instance.isDemo, 600));
            Host.Program.Touch(new Vector3(UnityEngine.Screen.width / 2 + dx * 75, UnityEngine.Screen.height / 2 - dy * 75, 0));
        }

        /// <summary>On the player's turn, taps a plain floor tile a straight step away that it can walk now; on its next turn it stands there.</summary>
        static void TapBeside()
        {
            PlayersTurn();
            var player = PlayerManager.Instance.playerClass;
            var at = new POINT(player.position.x, player.position.y);
            var cells = RogueEngine.Instance.mapManager.mapArray;
            var walk = RogueEngine.Instance.mapManager.StepWalkableNow();
            var to = new[] { new POINT(at.x + 1, at.y), new POINT(at.x - 1, at.y), new POINT(at.x, at.y + 1), new POINT(at.x, at.y - 1) }
                .First(p => walk(at, p) == 1 && cells[p.x, p.y].trapExcelId == 0 && cells[p.x, p.y].goalCommand == string.Empty);
            Tap(to.x - at.x, to.y - at.y);
            PlayersTurn();
            Assert.True(player.position.Equals(to.x, to.y));
        }

        /// <summary>Dungeon 102's floor (its stage has a fixed seed): the player strikes the slime beside the start until it falls.</summary>
        static void StrikeTheSlime()
        {
            var slime = RogueLib.EnemyManager.Instance.enemyClasses[1];
            Assert.Equal(11002, slime.haveFangNo);
            for (int turn = 0; turn < 30 && !slime.IsDead; turn++)
            {
                PlayersTurn();
                EngineLoop.QueueKey(KeyCode.Space, 3);
                EngineLoop.RunFrames(30);
            }
            Assert.True(slime.IsDead);
        }

        // Job 7: the keys choose a fang medal (Q one way, E the other) and the attack key, or its skill button, uses its skill on the slime the player faces.
        [Fact]
        public void AFangsSkillChosenByKeyStrikesTheSlime()
        {
            // The tester setting readies the fangs' skills as the run sets them.
            Configure.Parse("tester.FastSkill=true");
            EnterDungeon(102);
            Configure.Parse("tester.FastSkill=false");
            var slime = RogueLib.EnemyManager.Instance.enemyClasses[1];
            var hp = slime.hitPoint;
            var medals = FangMedalManager.Instance;
            Assert.True(EngineLoop.RunUntil(() => !GameManager.Instance.isDemo, 600));
            foreach (var key in new[] { KeyCode.Q, KeyCode.E, KeyCode.E })
            {
                PlayersTurn();
                EngineLoop.QueueKey(key, 3);
                EngineLoop.RunFrames(30);
            }
            // Q chose the third medal, E the first, E the second (Aqua Slime's Water Shot): its skill button shows it ready, its detail is open.
            Assert.Equal(1, medals.Index);
            Assert.Equal("button_round_green", medals.skillButtonSprite[1].spriteName);
            Assert.Contains("labelName [UILabel] text=\"Aqua Slime\"", Screen());
            EngineLoop.QueueKey(KeyCode.Space, 3);
            Assert.True(EngineLoop.RunUntil(() => slime.hitPoint < hp, 600));
            Assert.Equal(15, PlayerManager.Instance.playerClass.equippedFangs[1].skillCooldown);
            // The skill button and the skill dialog are closed (the keys move and strike again), and the player walks on.
            Assert.False(medals.skillButtonSprite[1].gameObject.activeSelf);
            Assert.False(GameManager.Instance.isSkillDiaLogOpen);
            // Q chooses the third medal again; the mouse on its skill button (drawn above the medal) uses its skill as Space does.
            PlayersTurn();
            Assert.True(EngineLoop.RunUntil(() => !GameManager.Instance.isDemo, 600));
            EngineLoop.QueueKey(KeyCode.Q, 3);
            EngineLoop.RunFrames(30);
            hp = slime.hitPoint;
            Host.Program.Touch(new Vector3(300, 190, 0));
            Assert.True(EngineLoop.RunUntil(() => slime.hitPoint < hp, 600));
            Assert.Equal(20, PlayerManager.Instance.playerClass.equippedFangs[2].skillCooldown);
            TapBeside();
        }

        // Job 7: a Herb picked up on the floor is used from the item menu by clicks.
        [Fact]
        public void AHerbPickedUpOnTheFloorIsUsedFromTheItemMenu()
        {
            EnterDungeon(102);
            // The player lets the slime strike until badly hurt, then strikes back until it falls.
            var player = PlayerManager.Instance.playerClass;
            for (int turn = 0; turn < 30 && player.hitPoint > player.maxHitPoint / 2; turn++)
            {
                PlayersTurn();
                EngineLoop.QueueKey(KeyCode.LeftControl, 3);
                EngineLoop.RunFrames(30);
            }
            StrikeTheSlime();
            // The Herb lies in the far room, two steps up and one left of the stairs; the player stays on this floor and picks it up.
            TestData.WalkToStairs();
            Click(GameManager.Instance._dialogStair.transform.FindChild("No").gameObject);
            foreach (var key in new[] { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.LeftArrow })
            {
                PlayersTurn();
                EngineLoop.QueueKey(key, 3);
                EngineLoop.RunFrames(30);
            }
            PlayersTurn();
            Assert.Equal(1, PlayerManager.Instance.GetItemNum());
            Assert.Contains("labelItem [UILabel] text=\"1/8\"", Screen());
            var hp = player.hitPoint;
            Assert.True(hp < player.maxHitPoint);

            // The item button opens the menu; the Herb's row shows its use button.
            Click(GameManager.Instance._uiController.buttonNGUI_Item.gameObject);
            var menu = ItemMenuManager.Instance;
            Assert.True(EngineLoop.RunUntil(() => menu.isOpen, 60));
            var row = menu.itemListManager.transform.FindChild("ItemButtonLine0").GetComponent<WarehouseButton>();
            Assert.Equal("Healing Herb", row.labelItemName.text);
            Click(row.gameObject);
            Assert.True(row.useButton.activeInHierarchy);
            Click(row.useButton);
            EngineLoop.RunFrames(60);
            PlayersTurn();

            // The Herb is used up: HP rose by its 30 (the status shows it) and the bag holds nothing.
            Assert.True(player.hitPoint >= hp + 30);
            Assert.Contains("labelHP [UILabel] text=\"HP " + player.hitPoint + "/" + player.maxHitPoint + "\"", Screen());
            Assert.Equal(0, PlayerManager.Instance.GetItemNum());
        }

        // Job 7: with nothing in the bag, the item menu's rows are empty; a click on one selects nothing and uses nothing.
        [Fact]
        public void AnEmptyRowOfTheItemMenuOffersNothingToUse()
        {
            EnterDungeon(102);
            EngineLoop.RunFrames(120);
            PlayersTurn();
            Click(GameManager.Instance._uiController.buttonNGUI_Item.gameObject);
            var menu = ItemMenuManager.Instance;
            Assert.True(EngineLoop.RunUntil(() => menu.isOpen, 60));
            var row = menu.itemListManager.transform.FindChild("ItemButtonLine0").GetComponent<WarehouseButton>();
            Assert.Equal(string.Empty, row.labelItemName.text);
            Click(row.gameObject);
            Assert.False(row.IsSelected);
            Assert.False(row.useButton.activeInHierarchy);
            Assert.Equal(0, PlayerManager.Instance.GetItemNum());
        }

        /// <summary>
        /// Dungeon 102 cleared (the slime struck down, its stairs taken, the result's next button) and started again from
        /// the map's home: a dungeon cleared shows the fairy's auto button. Its player's turn.
        /// </summary>
        static GameObject EnterClearedDungeon()
        {
            EnterDungeon(102);
            StrikeTheSlime();
            TestData.WalkToStairs();
            Click(GameManager.Instance._dialogStair.transform.FindChild("Yes").gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.FramesDungeon.Result && ResultManager.Instance != null, 3000));
            var drops = ResultManager.Instance.DialogGacha10Result.GetComponent<FangGetResultManager>();
            Assert.True(EngineLoop.RunUntil(() => drops.fangDetail != null && drops.fangDetail.gameObject.activeInHierarchy, 1200));
            Click(drops.fangDetail.transform.FindChild("ButtonClose").gameObject);
            var next = GameObject.Find("Button (Next)").GetComponent<UIButton>();
            Assert.True(EngineLoop.RunUntil(() => next.enabled, 1200));
            Click(next.gameObject);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 3000));
            EngineLoop.RunFrames(30);
            Click(HomeButton("Button(AreaSelect)"));
            WaitMap(WorldmapMode.Story);
            HomeManager.instance.GotoDungeon(102, true);
            EngineLoop.RunFrames(30);
            Click(Belt.buttonStart);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Game && GameManager.HasInstance && GameManager.Instance.IsRunMainLoopFlag, 3000));
            PlayersTurn();
            Assert.True(EngineLoop.RunUntil(() => !GameManager.Instance.isDemo, 600));
            Assert.True(GameManager.Instance.fairyAutoButton.gameObject.activeInHierarchy);
            return GameManager.Instance.fairyAutoButton.gameObject;
        }

        // Job 7: the auto key (Tab) held past half a second turns auto play on once, however long it is held.
        [Fact]
        public void TheAutoKeyHeldLongTurnsAutoPlayOnOnce()
        {
            EnterClearedDungeon();
            var game = GameManager.Instance;
            Assert.False(game.IsAutoPlayFlag);
            EngineLoop.QueueKey(KeyCode.Tab, 90);
            // Held for a second and a half and let go: each frame's change of auto play is counted.
            var turns = 0;
            var auto = false;
            for (int frame = 0; frame < 120; frame++)
            {
                EngineLoop.RunFrames(1);
                if (game.IsAutoPlayFlag != auto) { auto = game.IsAutoPlayFlag; turns++; }
            }
            Assert.Equal(1, turns);
            Assert.True(game.IsAutoPlayFlag);
        }

        // Job 7: a long press of the fairy's auto button turns auto play off and fires no auto action as it is let go
        // (an auto action leaves the direction mode the player chose by a tap on its own tile).
        [Fact]
        public void ALongPressOfTheAutoButtonFiresNoAutoActionOnRelease()
        {
            var button = EnterClearedDungeon();
            var game = GameManager.Instance;
            Host.Program.Click(button, 60);
            Assert.True(game.IsAutoPlayFlag);
            Tap(0, 0);
            var arrow = PlayerDispManager.instance.objChangeDirArrow;
            Assert.True(arrow.activeSelf);
            Host.Program.Click(button, 60);
            EngineLoop.RunFrames(30);
            Assert.False(game.IsAutoPlayFlag);
            Assert.True(arrow.activeSelf);
        }

        /// <summary>
        /// A new start of the program on the same machine: a clean engine world that keeps the
        /// persistent folder (settings and the dungeon's save), against the same server.
        /// </summary>
        void StartAgain()
        {
            TestData.NewStartWith(Application.persistentDataPath);
            Configure.Parse("Url.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/");
            RenriRia.CS.Singleton<UserData>.Instance.Clear();
        }

        /// <summary>Waits for the player's turn (nothing left to show) on the game screen.</summary>
        static void PlayersTurn()
        {
            Assert.True(EngineLoop.RunUntil(() => RogueEngine.Instance.phase == PHASE.PLAYER_ACTION_DECISION && GameManager.Instance.viewCommandList.Count == 0, 600));
        }

        /// <summary>The program ends; on the next start the title offers to resume, and the player answers yes.</summary>
        void ResumeOnTheNextStart()
        {
            StartAgain();
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => CommonDialog.Instance != null && CommonDialog.Instance.gameObject.activeInHierarchy, 60));
            Assert.Equal("System:RESTORE_CONFIRM_TITLE", CommonDialog.Instance.TitleLabel.text);
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Game && GameManager.HasInstance && GameManager.Instance.IsRunMainLoopFlag, 3000));
        }

        [Fact]
        public void ADungeonSavedInARunIsResumedFromTheTitleOnTheNextStart()
        {
            EnterDungeon(101);
            var player = PlayerManager.Instance.playerClass;
            var start = new POINT(player.position.x, player.position.y);
            // The player reaches the stairs (which lets the game save), stays on this floor, and walks back two steps.
            TestData.WalkToStairs();
            Click(GameManager.Instance._dialogStair.transform.FindChild("No").gameObject);
            var stairs = new POINT(player.position.x, player.position.y);
            TestData.WalkTo(start, () => Math.Max(Math.Abs(player.position.x - stairs.x), Math.Abs(player.position.y - stairs.y)) == 2);
            PlayersTurn();
            var at = new POINT(player.position.x, player.position.y);
            // A tap on the stairs saves the run where the player stands (into the other save slot) and walks it there;
            // from two steps away the tap is never taken as a strike at an enemy that stepped onto them.
            var slot = RenriRia.CS.DataPrefs.GetNow("state")?.no;
            Tap(stairs.x - at.x, stairs.y - at.y);
            Assert.NotEqual(slot, RenriRia.CS.DataPrefs.GetNow("state")?.no);

            ResumeOnTheNextStart();

            player = PlayerManager.Instance.playerClass;
            Assert.Equal(1001, RogueEngine.Instance.Stage.stageId);
            Assert.Equal(at.x, player.position.x);
            Assert.Equal(at.y, player.position.y);
        }

        // Job 9 and the resume: continuing from the game over saves the run; resumed on the next start, it still counts that continue.
        [Fact]
        public void ARunContinuedFromAGameOverIsResumedWithItsContinueCounted()
        {
            EnterDungeon(101);
            Click(FallInGameOver().transform.FindChild("Continue").gameObject);
            PlayersTurn();
            Assert.Equal(1, RogueEngine.Instance.SystemData.continueCount);

            ResumeOnTheNextStart();
            Assert.Equal(1001, RogueEngine.Instance.Stage.stageId);
            Assert.Equal(1, RogueEngine.Instance.SystemData.continueCount);
        }
    }
}
