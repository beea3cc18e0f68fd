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
        public void LoginBonusCardShowsTheDaysRewardWhichThePresentBoxGives()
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
            // The reward waits in the present box, after the seed's five; the player receives it there.
            Assert.True(EngineLoop.RunUntil(() => User.Presents.Count == 6, 600));
            Assert.Equal(5000, ServerGold());
            ReceiveNewestPresent();
            Assert.Contains("goldNumber [UILabel] text=\"6000\"", Screen());
            Assert.Equal(6000, ServerGold());
        }

        // Jobs 4 and 25: the first home of the day shows the day's news under its title once the login bonus is tapped
        // away; its button closes it and the home sequence runs to its end (it shows and clears the house change a dungeon left).
        [Fact]
        public void DaysNewsClosesAndTheHomeSequenceEnds()
        {
            RenriRia.CS.PlayerPrefs.SetBool("is_house_change", true);
            GoHome();
            var bonus = HomeManager.instance.loginBonusManager;
            Assert.True(EngineLoop.RunUntil(() => bonus.NormalButton.gameObject.activeInHierarchy, 600));
            Click(bonus.NormalButton.gameObject);
            var news = HomeManager.instance.panelInfoWeb;
            Assert.True(EngineLoop.RunUntil(() => news.activeInHierarchy, 600));
            Assert.Contains("Label(Info) [UILabel] text=\"System:PORTAL_INFORMATION\"", Screen());

            Click(news.transform.Find("Button(Close)").gameObject);
            Assert.False(news.activeInHierarchy);
            Assert.True(EngineLoop.RunUntil(() => !RenriRia.CS.PlayerPrefs.GetBool("is_house_change", true), 600));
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
            // The reward dialog shows the gold; its button closes it.
            var dialog = GameObject.Find("presentDialogManager");
            Assert.Contains("Text [UILabel] text=\"x1000\"", Screen());
            Click(dialog.transform.Find("Button(Close)").gameObject);
            Assert.False(dialog.activeSelf);

            Assert.DoesNotContain("Present001", Screen());
            Assert.Contains("Present002", Screen());
            var server = Server("user/get_all");
            // 5000 and the present's 1000 (the day's login bonus waits in the box).
            Assert.Equal(6000, (int)server["gold"]);

            // Then the item present (10 emeralds and a stamina potion), the fang's and the armament's, one after the other.
            OpenPresent(2);
            Assert.Contains("spriteName=\"mc_stack_item2002\"", Screen());
            OpenPresent(3);
            OpenPresent(4);
            OpenPresent(5);
            Assert.DoesNotMatch("Present00[1-5]", Screen());
            Assert.Equal(60, User.Emerald);
            Assert.Equal(4, User.FindStackItemById(2002).Num);
            Assert.Contains(User.Fangs, f => f.CardId == 13071);
            Assert.Equal(2, User.Armaments.Count(a => a.ArmId == 1));
            server = Server("user/get_all");
            Assert.Equal(60, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(4, (int)server["stack_items"].First(i => (int)i["StackItemId"] == 2002)["Num"]);
            Assert.Contains(server["fangs"], f => (int)f["CardId"] == 13071);
            Assert.Equal(2, server["armaments"].Count(a => (int)a["ArmId"] == 1));
            // The seed's five are read; the day's login bonus (the sixth, its card not tapped) still waits.
            Assert.All(Server("user/update_all", new JObject { ["latest_present_id"] = 0 })["presents"], p => Assert.Equal((int)p["Id"] <= 5, (bool)p["Read"]));
        }

        // Receive-all (presents/read_by_ids) gives the seed's five and the day's login bonus (its card tapped) once; the
        // dialog sums them, the unread list is empty and the button hidden; the filter button then lists the read ones.
        [Fact]
        public void ReceiveAllGivesEachUnreadPresentOnce()
        {
            GoHome();
            var bonus = HomeManager.instance.loginBonusManager;
            Assert.True(EngineLoop.RunUntil(() => bonus.NormalButton.gameObject.activeInHierarchy, 600));
            Click(bonus.NormalButton.gameObject);
            Assert.True(EngineLoop.RunUntil(() => User.Presents.Count == 6, 600));
            Click(HomeButton("Button(PresentBox)"));
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Present006") != null, 600));
            var all = GameObject.Find("_HomeManager/PresentBoxList(Clone)/ButtonAllRead");
            Click(all);
            Assert.True(EngineLoop.RunUntil(() => User.Presents.All(p => p.Read), 600));
            EngineLoop.RunFrames(10);

            Assert.Contains("Text [UILabel] text=\"x2000\"", Screen());
            Assert.DoesNotMatch("Present00[1-6]", Screen());
            Assert.False(all.activeSelf);
            var server = Server("user/get_all");
            Assert.Equal(7000, (int)server["gold"]);
            Assert.Equal(60, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(4, (int)server["stack_items"].First(i => (int)i["StackItemId"] == 2002)["Num"]);
            Assert.Equal(2, server["armaments"].Count(a => (int)a["ArmId"] == 1));
            Assert.All(Server("user/update_all", new JObject { ["latest_present_id"] = 0 })["presents"], p => Assert.True((bool)p["Read"]));

            Click(GameObject.Find("_HomeManager/PresentBoxList(Clone)/buttonSprite"));
            Assert.Contains("Present006", Screen());
        }

        // The present box's back button takes the player home, where the home's buttons open their screens again.
        [Fact]
        public void PresentBoxBackButtonGoesHome()
        {
            GoHome();
            var bonus = HomeManager.instance.loginBonusManager;
            Assert.True(EngineLoop.RunUntil(() => bonus.NormalButton.gameObject.activeInHierarchy, 600));
            Click(bonus.NormalButton.gameObject);
            Assert.True(EngineLoop.RunUntil(() => HomeManager.instance.panelInfoWeb.activeInHierarchy, 600));
            Click(GameObject.Find("_HomeManager/panelInfoWeb/Button(Close)"));
            ReceiveNewestPresent();
            Click(GameObject.Find("_HomeManager/PresentBoxList(Clone)/presentDialogManager/Button(Close)"));

            Click(GameObject.Find("_HomeManager/PresentBoxList(Clone)/Button(Back)"));
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("PresentBoxList(Clone)") == null, 600));
            ClickToFrame(HomeButton("Button(Gacha)"), "PanelGacha");
        }

        // On the day's second start (the bonus given at the first) the home shows no login bonus card.
        [Fact]
        public void SecondStartOfTheDayShowsNoLoginBonusCard()
        {
            GoHome(() => Server("user/login_bonus"));
            Assert.True(EngineLoop.RunUntil(() => HomeManager.instance.panelInfoWeb.activeInHierarchy, 600));
            Assert.DoesNotContain("NormalPanel", Screen());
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

        /// <summary>Draws at the altar in front (its single draw, confirmed), waits for the new fang's detail and closes it; the fang drawn.</summary>
        static MonsterFang DrawAndClose(GachaManager gacha, string confirmTitle, string confirmMessage = null)
        {
            var fangs = User.Fangs.Count;
            Click(gacha.altarManager.LeftButton.gameObject);
            Assert.Equal(confirmTitle, CommonDialog.Instance.TitleLabel.text);
            if (confirmMessage != null) Assert.Equal(confirmMessage, CommonDialog.Instance.MessageLabel.text);
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("GachaAnim1Panel(Clone)") != null, 600));
            var detail = HomeManager.instance.DialogFangDetail;
            Assert.True(EngineLoop.RunUntil(() => detail.gameObject.activeInHierarchy && !HomeManager.instance.now_gacha_play, 600));
            EngineLoop.RunFrames(10);

            // The result: the shrine's fang and the new fang's detail, named as the box holds it.
            Assert.Equal(fangs + 1, User.Fangs.Count);
            var fang = User.Fangs[fangs];
            var result = GameObject.Find("GachaAnim1Panel(Clone)").GetComponent<GachaAnimeManager>();
            Assert.Contains("spriteGetFang [UISprite] spriteName=\"" + result.spriteGetFang.spriteName + "\"", Screen());
            Assert.Contains("labelName [UILabel] text=\"" + fang.Name + "\"", Screen());

            // Closing the detail closes the result and goes back to the altar.
            Click(detail.transform.FindChild("ButtonClose").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("GachaAnim1Panel(Clone)") == null && gacha.gameObject.activeInHierarchy, 600));
            EngineLoop.RunFrames(60);
            return fang;
        }

        // Job 13: a premium draw (paid with a ticket), its result closed, the altar turned to the
        // normal altar and a draw there (paid in scales): the server holds both fangs.
        [Fact]
        public void GachaDrawShowsTheNewFangThatTheServerHolds()
        {
            GoHome();
            Click(HomeManager.instance.transform.FindChild("Button(Gacha)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("PanelGacha(Clone)") != null, 600));
            EngineLoop.RunFrames(120);
            var gacha = GameObject.Find("PanelGacha(Clone)").GetComponent<GachaManager>();

            // The altar opens on the premium shrine (the server's gacha list); with no premium ticket held (item 1001),
            // a single draw is paid with 5 emeralds (L179), and the stamina potions (item 2002) are left alone.
            Assert.Contains("HeaderTxt [UILabel] text=\"System:GACHA_HEADER_PREMIUM\"", Screen());
            Assert.Equal("emerald_btn_ico", gacha.altarManager.LeftButton.sprite.spriteName);
            var premium = DrawAndClose(gacha, "L177", "L179");

            // Turned to the normal altar, its buttons cost scales.
            Click(gacha.gachaInfoManager.RightArrow.gameObject);
            EngineLoop.RunFrames(120);
            Assert.Contains("HeaderTxt [UILabel] text=\"System:GACHA_HEADER_NORMAL\"", Screen());
            Assert.Equal("nail_ico", gacha.altarManager.LeftButton.sprite.spriteName);
            var normal = DrawAndClose(gacha, "L184");

            var server = Server("user/get_all");
            foreach (var fang in new[] { premium, normal })
            {
                Assert.Contains(server["fangs"], f => (int)f["Id"] == fang.Id && (int)f["CardId"] == fang.CardId);
            }
            Assert.Equal(980, (int)server["scale"]);
            Assert.Equal(45, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(3, (int)server["stack_items"].First(i => (int)i["StackItemId"] == 2002)["Num"]);
            Assert.Equal(3, User.FindStackItemById(2002).Num);
            // Neither the start to the home (the title asset, the home's panels, hover label, wagon, altars and world map) nor the draws threw.
            var sites = new[] { "TitleManager", "HomePanelManager", "HomeHoverLabel", "HomeShopManager", "WorldmapMenuManager", "Gacha", "Altar", "FangDetail" };
            Assert.DoesNotContain(EngineLoop.Exceptions, e => sites.Any(site => e.StackTrace.Contains(site)));
        }

        [Fact]
        public void FriendAltarIsClosedWhileTheSettingIsOff()
        {
            GoHome();
            Click(HomeManager.instance.transform.FindChild("Button(Gacha)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("PanelGacha(Clone)") != null, 600));
            EngineLoop.RunFrames(120);
            Click(GameObject.Find("PanelGacha(Clone)").GetComponent<GachaManager>().gachaInfoManager.LeftArrow.gameObject);
            EngineLoop.RunFrames(120);

            // Turned from the premium shrine to the friend shrine; is_friendGacha_active is not set in data/Configure.txt.
            var screen = Screen();
            Assert.Contains("FriendGachaDisabledNotice", screen);
            Assert.DoesNotContain("FriendGachaButtonContainer", screen);
        }
    }
}
