using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.TestData;

namespace Game.Tests
{
    /// <summary>
    /// The home screen's jobs (home, world map, gacha, friend gacha, shop and stamina, presents,
    /// login bonus) from the home scene behind the piracy check, against the game server stand-in.
    /// </summary>
    [Collection("Engine")]
    public class JobsATests
    {
        public JobsATests()
        {
            TestData.NewStart("JobsATests");
            // Each test is a new start of the program: no player data kept from the last one.
            RenriRia.CS.Singleton<UserData>.Instance.Clear();
            // UserData.Clear keeps the presents, which the title's update_all adds to (all of them: it names no latest one).
            RenriRia.CS.Singleton<UserData>.Instance.Presents.Clear();
            TestData.StartServer();
        }

        static UserData User { get { return RenriRia.CS.Singleton<UserData>.Instance; } }

        static int ServerGold() { return (int)Server("user/get_all")["gold"]; }

        [Fact]
        public void HomeScreenShowsStaminaAndRunsTheShippedHook()
        {
            GoHome();

            // Hooks.OnEnterHomeScene (data/all.lua) is what lets the home sequence past its version check.
            Assert.True(HomeManager.instance.is_version_checked);
            Assert.Contains("labelValue [UILabel] text=\"30/30\"", Screen());
            Assert.Contains("goldNumber [UILabel] text=\"5000\"", Screen());
        }

        [Fact]
        public void LoginBonusCardShowsTheDaysRewardThatTheServerGives()
        {
            GoHome();
            var bonus = HomeManager.instance.loginBonusManager;
            Assert.True(EngineLoop.RunUntil(() => bonus.NormalButton.gameObject.activeInHierarchy, 600));
            // Day 1 of sheet normal1 (data/master/login_bonus.json): 1000 gold, stamped as today.
            var card = Screen();
            Assert.Contains("Label(Reward) [UILabel] text=\"x1000\"", card);
            Assert.Contains("Sprite(SealAnim)", card);

            UICamera.Notify(bonus.NormalButton.gameObject, "OnClick", null);
            Assert.True(EngineLoop.RunUntil(() => !HomeManager.instance.is_disp_login_bonus, 600));

            Assert.DoesNotContain("NormalPanel", Screen());
            Assert.Equal(6000, ServerGold());
        }

        static GameObject RecoverButton { get { return HomeManager.instance.staminaBar.transform.FindChild("Button(Recover)").gameObject; } }

        [Fact]
        public void StaminaFillsForAnEmeraldOnTheServer()
        {
            GoHome();
            // A dungeon started elsewhere took 5 of 30 (dungeon 101); the home screen shows the server's count.
            Server("game/start", new JObject { ["dungeon_id"] = 101 });
            HomeManager.instance.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => Screen().Contains("text=\"25/30\""), 600));

            Click(RecoverButton);
            Assert.True(CommonDialog.Instance.gameObject.activeInHierarchy);
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => Screen().Contains("labelValue [UILabel] text=\"30/30\""), 600));

            Assert.Contains("emeraldNumber [UILabel] text=\"49\"", Screen());
            var server = Server("user/get_all");
            Assert.Equal(30, (int)server["stamina"]);
            Assert.Equal(49, (int)server["emerald_free"] + (int)server["emerald_paid"]);
        }

        [Fact]
        public void FullStaminaIsNotFilled()
        {
            GoHome();
            Click(RecoverButton);
            EngineLoop.RunFrames(10);

            Assert.Contains("labelResultHeader [UILabel] text=\"System:ALREADY_STAMINA_MAX_TITLE\"", Screen());
            Assert.Equal(50, (int)Server("user/get_all")["emerald_free"] + (int)Server("user/get_all")["emerald_paid"]);
        }

        /// <summary>Clicks the present's row and waits until it is read.</summary>
        static void OpenPresent(int no)
        {
            Click(GameObject.Find("Present00" + no));
            Assert.True(EngineLoop.RunUntil(() => User.Presents[no - 1].Read, 600));
            EngineLoop.RunFrames(10);
        }

        [Fact]
        public void PresentOpensAndTheServerGivesItsGold()
        {
            GoHome();
            Click(HomeManager.instance.transform.FindChild("Button(PresentBox)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Present001") != null, 600));
            Assert.Contains("Present002", Screen());

            Click(GameObject.Find("Present001"));
            Assert.True(EngineLoop.RunUntil(() => User.Presents[0].Read, 600));
            EngineLoop.RunFrames(10);

            Assert.DoesNotContain("Present001", Screen());
            Assert.Contains("Present002", Screen());
            var server = Server("user/get_all");
            Assert.Equal(7000, (int)server["gold"]);

            // Then the item present (10 emeralds and a stamina potion), the fang's and the armament's, one after the other.
            OpenPresent(2);
            Assert.Contains("spriteName=\"mc_stack_item2002\"", Screen());
            OpenPresent(3);
            OpenPresent(4);
            Assert.DoesNotContain("Present00", Screen());
            Assert.Equal(60, User.Emerald);
            Assert.Equal(4, User.FindStackItemById(2002).Num);
            Assert.Contains(User.Fangs, f => f.CardId == 13071);
            Assert.Equal(2, User.Armaments.Count(a => a.ArmId == 1));
            server = Server("user/get_all");
            Assert.Equal(60, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(4, (int)server["stack_items"].First(i => (int)i["StackItemId"] == 2002)["Num"]);
            Assert.Contains(server["fangs"], f => (int)f["CardId"] == 13071);
            Assert.Equal(2, server["armaments"].Count(a => (int)a["ArmId"] == 1));
            Assert.All(Server("user/update_all", new JObject { ["latest_present_id"] = 0 })["presents"], p => Assert.True((bool)p["Read"]));
        }

        /// <summary>Opens the altar of summons and turns it to the normal (scale) altar.</summary>
        static GachaManager OpenNormalAltar()
        {
            Click(HomeManager.instance.transform.FindChild("Button(Gacha)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("PanelGacha(Clone)") != null, 600));
            EngineLoop.RunFrames(60);
            var gacha = GameObject.Find("PanelGacha(Clone)").GetComponent<GachaManager>();
            Click(gacha.gachaInfoManager.RightArrow.gameObject);
            EngineLoop.RunFrames(120);
            return gacha;
        }

        [Fact]
        public void GachaDrawShowsTheNewFangThatTheServerHolds()
        {
            GoHome();
            var fangs = User.Fangs.Count;
            var gacha = OpenNormalAltar();
            Click(gacha.altarManager.LeftButton.gameObject);
            Assert.Equal("L184", CommonDialog.Instance.TitleLabel.text);
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("GachaAnim1Panel(Clone)") != null, 600));
            EngineLoop.RunFrames(10);

            var fang = User.Fangs[User.Fangs.Count - 1];
            Assert.Equal(fangs + 1, User.Fangs.Count);
            var result = GameObject.Find("GachaAnim1Panel(Clone)").GetComponent<GachaAnimeManager>();
            Assert.Contains("spriteGetFang [UISprite] spriteName=\"" + result.spriteGetFang.spriteName + "\"", Screen());
            var server = Server("user/get_all");
            Assert.Contains(server["fangs"], f => (int)f["Id"] == fang.Id && (int)f["CardId"] == fang.CardId);
            Assert.Equal(980, (int)server["scale"]);
        }

        [Fact]
        public void FriendAltarIsClosedWhileTheSettingIsOff()
        {
            GoHome();
            Click(HomeManager.instance.transform.FindChild("Button(Gacha)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("PanelGacha(Clone)") != null, 600));
            EngineLoop.RunFrames(60);

            // The altar opens on the friend shrine; is_friendGacha_active is not set in data/Configure.txt.
            var screen = Screen();
            Assert.Contains("FriendGachaDisabledNotice", screen);
            Assert.DoesNotContain("FriendGachaButtonContainer", screen);
        }

        [Fact]
        public void PremiumDrawSpendsEmeraldsAndLeavesThePotions()
        {
            GoHome();
            // The premium altar shows (first) to a player in the tutorial; the seed has no time table of altars.
            RenriRia.CS.PlayerPrefs.SetBool("is_tutorial", true);
            Click(HomeManager.instance.transform.FindChild("Button(Gacha)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("PanelGacha(Clone)") != null, 600));
            EngineLoop.RunFrames(60);
            var fangs = User.Fangs.Count;
            Click(GameObject.Find("PanelGacha(Clone)").GetComponent<GachaManager>().altarManager.LeftButton.gameObject);
            // L179: the draw is paid with emeralds (L178 would spend premium tickets, item 1001).
            Assert.Equal("L179", CommonDialog.Instance.MessageLabel.text);
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("GachaAnim1Panel(Clone)") != null, 600));

            Assert.Equal(fangs + 1, User.Fangs.Count);
            Assert.Equal(45, User.Emerald);
            Assert.Equal(3, User.FindStackItemById(2002).Num);
            var server = Server("user/get_all");
            Assert.Equal(45, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(3, (int)server["stack_items"].First(i => (int)i["StackItemId"] == 2002)["Num"]);
        }
    }
}
