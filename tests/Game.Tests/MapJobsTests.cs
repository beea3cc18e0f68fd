using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.TestData;

namespace Game.Tests
{
    /// <summary>
    /// The world map (job 5), quests (18), story and fairy guide (23) from the home scene behind
    /// the piracy check, against the game server stand-in.
    /// </summary>
    [Collection("Engine")]
    public class MapJobsTests
    {
        public MapJobsTests()
        {
            TestData.NewStart("MapJobsTests");
            RenriRia.CS.Singleton<UserData>.Instance.Clear();
            TestData.StartServer();
        }

        static void GoHome()
        {
            TestData.GoHome();
            // The day's login bonus card comes first; the player taps it away.
            var bonus = HomeManager.instance.loginBonusManager;
            Assert.True(EngineLoop.RunUntil(() => bonus.NormalButton.gameObject.activeInHierarchy, 600));
            UICamera.Notify(bonus.NormalButton.gameObject, "OnClick", null);
            Assert.True(EngineLoop.RunUntil(() => !HomeManager.instance.is_disp_login_bonus, 600));
            // Then the day's news; the player closes it.
            Assert.True(EngineLoop.RunUntil(() => HomeManager.instance.panelInfoWeb.activeInHierarchy, 600));
            Click(GameObject.Find("_HomeManager/panelInfoWeb/Button(Close)"));
            EngineLoop.RunFrames(30);
        }

        static JObject EventArea(JObject user) { return (JObject)user["event"]["EventAreas"].Single(a => (int)a["AreaId"] == 3); }

        static int Keys(JObject user) { return user["stack_items"].Where(i => (int)i["StackItemId"] == 1013).Sum(i => (int)i["Num"]); }

        // Job 5: the world map opens from home on the player's area; its dungeon is entered (the fang check
        // opens) and home is told to come back to the map, which the next home start does.
        [Fact]
        public void WorldMapOpensAndItsDungeonLeadsBackToTheMap()
        {
            GoHome();
            Click(HomeButton("Button(AreaSelect)"));
            WaitMap(WorldmapMode.Story);
            var area = MapRow("Area001");
            Assert.Equal("Green Forest", area.GetComponent<WorldmapAreaButton>().labelName.text);
            var dungeon = MapRow("Area001/Dungeon001").GetComponent<WorldmapDungeonButton>();
            Assert.Contains("labelName [UILabel] text=\"Forest Path\"", Screen());
            // A new player's first dungeon is the one to play (it blinks as new); no new area unlocks, and the row stays open.
            Assert.True(dungeon.spriteButtonHighlight.gameObject.activeSelf);
            EngineLoop.RunFrames(200);
            Assert.True(dungeon.gameObject.activeInHierarchy);

            Click(dungeon.button.gameObject);
            EngineLoop.RunFrames(10);
            Assert.Equal((int)HomeRedirectEnum.DungeonNormal, RenriRia.CS.PlayerPrefs.GetInt("home_redirect", 0));
            // Before the dungeon starts, the belt shows the fangs the player takes along.
            Assert.True(HomeManager.instance.panelBeltDialog.GetComponent<PanelBeltDialog>().IsMode(PanelBeltDialog.SHOW_MODE.MonsterSword_DialogMode));

            // Back from the dungeon, home opens on the story map.
            var left = HomeManager.instance;
            Host.Scenes.ChangeScene(Host.Scenes.Home);
            Assert.True(EngineLoop.RunUntil(() => HomeManager.HasInstance && HomeManager.instance != left, 1200));
            WaitMap(WorldmapMode.Story);
            MapRow("Area001/Dungeon001");
            Assert.Equal(0, RenriRia.CS.PlayerPrefs.GetInt("home_redirect", 0));
        }

        // Job 5: the locked event area asks for its key; the server takes it and opens the area.
        [Fact]
        public void EventAreaUnlocksForItsKeyOnTheServer()
        {
            GoHome();
            Assert.True(EventArea(Server("user/get_all"))["Locked"].Value<bool>());
            Click(HomeButton("Button(EventSelect)"));
            WaitMap(WorldmapMode.Event);
            Assert.Equal("Sealed Grove", MapRow("Area001").GetComponent<WorldmapAreaButton>().labelName.text);
            Assert.Equal("System:DUNGEON_USE_TICKET_CONFIRM_TITLE", CommonDialog.Instance.TitleLabel.text);

            Click(CommonDialog.Instance.Ok2Button);
            MapRow("Area001/Dungeon001");
            Assert.Contains("labelName [UILabel] text=\"Sealed Path\"", Screen());
            Assert.Equal("System:DUNGEON_TICKET_USED_TITLE", CommonDialog.Instance.TitleLabel.text);
            var user = Server("user/get_all");
            Assert.False(EventArea(user)["Locked"].Value<bool>());
            Assert.Equal(0, Keys(user));
        }

        // Job 5: without the key the map offers the shop instead, and the area stays locked.
        [Fact]
        public void EventAreaStaysLockedWithoutItsKey()
        {
            GoHome();
            // The key was used up elsewhere; home reloads the player's items.
            Server("user/use_item", new JObject { ["stack_item_id"] = 1013 });
            HomeManager.instance.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => UserData.Instance.FindStackItemById(1013).Num == 0, 600));

            Click(HomeButton("Button(EventSelect)"));
            WaitMap(WorldmapMode.Event);
            Assert.Equal("System:DUNGEON_USE_TICKET_NOT_ENOUGH_TICKET_TITLE", CommonDialog.Instance.TitleLabel.text);
            Click(CommonDialog.Instance.Cancel2Button);
            EngineLoop.RunFrames(30);

            Assert.Null(Map.MenuManager.transform.FindChild("Area001/Dungeon001"));
            Assert.True(EventArea(Server("user/get_all"))["Locked"].Value<bool>());
        }

        // Job 18: a dungeon clear achieves the mission "Clear a dungeon"; its reward is taken on the missions
        // screen and the server pays it.
        [Fact]
        public void AchievedMissionPaysItsRewardOnTheServer()
        {
            GoHome();
            // A dungeon was cleared (the server counts it).
            Server("game/result", new JObject { ["dungeon_id"] = 101 });
            var emerald = (int)Server("user/get_all")["emerald_free"];

            var home = HomeManager.instance;
            Click(GameObject.Find("_HomeManager/Button(NewQuest)"));
            Assert.True(EngineLoop.RunUntil(() => home.GetComponentsInChildren<QuestItemManager>(true).Any(r => r.name == "Quest:2"), 600));
            EngineLoop.RunFrames(10);
            var row = home.GetComponentsInChildren<QuestItemManager>(true).First(r => r.name == "Quest:2");
            Assert.Equal("System:QUEST_ACHIEVED", row.bottomLabel.text);
            Assert.Equal("System:MISSION_RECEIVE", row.buttonLabel.text);

            Click(row.rewardButton.gameObject);
            Assert.True(EngineLoop.RunUntil(() => row.achievedMark.spriteName == "System:QUEST_DONE_STAMP", 600));

            var user = Server("user/get_all");
            Assert.Equal(emerald + 5, (int)user["emerald_free"]);
            Assert.Equal("Given", (string)Server("quests/list")["quests"].Single(q => (int)q["Id"] == 2)["Status"]);
        }

        // Job 23: a story from the list of stories read plays through the fairy's dialog, a line a tap
        // (the game's texts are not shipped: the lines show their keys).
        [Fact]
        public void StoryFromTheListPlaysInTheFairyDialog()
        {
            GoHome();
            var story = StoryManager.instance;
            Click(HomeButton("Button(StoryList)"));
            Assert.True(story.objectStroyList.activeInHierarchy);

            Click(story.objectStroyList.transform.FindChild("Story01").gameObject);
            var dialog = HomeManager.instance.fairyDialog;
            Assert.True(dialog.gameObject.activeInHierarchy);
            Assert.Contains("labelMessage [UILabel] text=\"Story:S0101\"", Screen());

            Click(dialog.gameObject);
            Assert.Contains("labelMessage [UILabel] text=\"Story:S0102\"", Screen());
        }

        // Job 23: the fairy waits at her help spot on the home screen; a tap on her opens a tip, a tap on the
        // tip closes it and she goes back to her spot.
        [Fact]
        public void FairyOpensATipAndGoesBack()
        {
            GoHome();
            var fairy = HomeManager.instance.fairyManager;
            Assert.Equal(FairyPosition.Help, fairy.CurrentId);

            Click(fairy.Fairy);
            EngineLoop.RunFrames(30);
            Assert.Equal(FairyPosition.Front, fairy.CurrentId);
            Assert.True(fairy.FadeTips.gameObject.activeInHierarchy);
            Assert.StartsWith("Tips\n\nTIPS00", fairy.BaloonLabel.text);

            Click(fairy.FadeTips.gameObject);
            EngineLoop.RunFrames(30);
            Assert.False(fairy.FadeTips.gameObject.activeInHierarchy);
            Assert.Equal(FairyPosition.Help, fairy.CurrentId);
        }
    }
}
