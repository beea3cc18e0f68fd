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
            Assert.True((bool)Server("user/update_all", new JObject { ["latest_present_id"] = 0 })["presents"][0]["Read"]);
        }

        const string TicketList = "_HomeManager/panelShop/_shopManager/emeraldMenu/dialogBuyTicketList";

        /// <summary>Opens the shop from the home and turns to its item page (the emerald shop rows).</summary>
        static void OpenItemShop()
        {
            Click(GameObject.Find("_HomeManager/ShopButton"));
            EngineLoop.RunFrames(30);
            Click(GameObject.Find("_HomeManager/panelShop/_shopManager/emeraldMenu/Button(Item)"));
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find(TicketList + "/ScrollView/BuyTicketListManager/towerkey") != null, 600));
        }

        /// <summary>Clicks the row's buy button and answers yes.</summary>
        static void Buy(string id)
        {
            Click(GameObject.Find(TicketList + "/ScrollView/BuyTicketListManager/" + id + "/Sprite(Base)/Button(Change)"));
            Assert.Contains("text=\"System:BUY_TICKET_EXCHANGE_CONFIRM_TITLE\"", Screen());
            Click(CommonDialog.Instance.Ok2Button);
            EngineLoop.RunFrames(30);
        }

        static int Held(JObject server, string id)
        {
            var stack = Master.EmeraldShopItem.Dict[id].StackItemId;
            foreach (var item in server["stack_items"]) if ((int)item["StackItemId"] == stack) return (int)item["Num"];
            return 0;
        }

        [Fact]
        public void ShopSellsTwoItemsForTheirEmeralds()
        {
            GoHome();
            var before = Server("user/get_all");
            OpenItemShop();
            Assert.Contains("Label(Name) [UILabel] text=\"Stamina Potion\"", Screen());

            Buy("staminapotion");
            Assert.Contains("text=\"System:BUY_TICKET_CONPLETED_TITLE\"", Screen());
            Click(CommonDialog.Instance.Cancel2Button);
            Buy("towerkey");
            Click(CommonDialog.Instance.Cancel2Button);
            Assert.True(EngineLoop.RunUntil(() => Screen().Contains("emeraldNumber [UILabel] text=\"35\""), 600));

            // 5 and 10 emeralds (data/master/emerald_shop_item.json); one of each row's item.
            var server = Server("user/get_all");
            Assert.Equal(35, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(Held(before, "staminapotion") + 1, Held(server, "staminapotion"));
            Assert.Equal(Held(before, "towerkey") + 1, Held(server, "towerkey"));
        }

        [Fact]
        public void ShopRefusesAnItemDearerThanTheEmeraldsLeft()
        {
            GoHome();
            // Emeralds spent elsewhere (46 of 50 on fang box slots); the home screen shows the server's count.
            Server("user/extent_fang_box", new JObject { ["count"] = 46 });
            HomeManager.instance.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => Screen().Contains("emeraldNumber [UILabel] text=\"4\""), 600));
            var before = Held(Server("user/get_all"), "staminapotion");
            OpenItemShop();

            Buy("staminapotion");
            Assert.Null(GameObject.Find(TicketList));
            Assert.True(HomeManager.instance._noEmeraldDialog.activeInHierarchy);
            var server = Server("user/get_all");
            Assert.Equal(4, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(before, Held(server, "staminapotion"));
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
    }
}
