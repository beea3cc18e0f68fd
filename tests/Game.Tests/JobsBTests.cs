using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class JobsBTests
    {
        public JobsBTests()
        {
            TestData.NewStart("JobsBTests");
            TestData.StartServer();

            // Behind the check, from the title to the home screen, as the player goes.
            TestData.GoHome();
        }

        static UserData User => RenriRia.CS.Singleton<UserData>.Instance;

        /// <summary>The server's answer to the next user/get_all: its state after the job.</summary>
        static JToken ServerState()
        {
            JToken all = null;
            WebApiManager.Instance.Request("user/get_all", null, r => all = r);
            Assert.True(EngineLoop.RunUntil(() => all != null, 3000));
            return all;
        }

        [Fact]
        public void ItemBoxRefusesAStaminaPotionWhileStaminaIsFull()
        {
            var home = MonoSingleton<HomeManager>.Instance;
            TestData.Click(GameObject.Find("_HomeManager/Button(ItemBoxManager)"));
            // Rows are searched with inactive ones included, and the 10 frames that follow let
            // their labels fill in.
            Assert.True(EngineLoop.RunUntil(() => home.GetComponentsInChildren<ItemBoxItemManager>(true).Any(r => r.name == "Item:1"), 600));
            EngineLoop.RunFrames(10);
            var row = home.GetComponentsInChildren<ItemBoxItemManager>(true).First(r => r.name == "Item:1");
            // Row "Item:1" is the stamina potion, which the server holds as stack item 2002.
            Assert.Equal("Stamina Potion", row.itemName.text);
            Assert.Equal("×3", row.itemNum.text);

            UICamera.Notify(row.useButton.gameObject, "OnClick", null);
            EngineLoop.RunFrames(30);

            // The texts are not shipped, so the screen shows the raw message key.
            Assert.Contains("USE_ITEM_STAMINA_ALREADY_MAX", EngineLoop.DumpScreen());
            // The refusal leaves the server's count at 3.
            Assert.Equal(3, (int)ServerState()["stack_items"].First(i => (int)i["StackItemId"] == 2002)["Num"]);
        }

        [Fact]
        public void ItemBoxUsesAStaminaPotion()
        {
            // The player has spent stamina on a dungeon (5 of 30) and is back home.
            JToken started = null;
            WebApiManager.Instance.Request("game/start", new JObject { { "dungeon_id", 101 } }, r => started = r);
            Assert.True(EngineLoop.RunUntil(() => started != null, 3000));
            var home = MonoSingleton<HomeManager>.Instance;
            var updated = false;
            // A forced refresh so the client's stamina follows the server's after game/start.
            home.UpdateUserAllForce(() => updated = true);
            Assert.True(EngineLoop.RunUntil(() => updated, 3000));
            Assert.Equal(25, User.StaminaNow);

            TestData.Click(GameObject.Find("_HomeManager/Button(ItemBoxManager)"));
            Assert.True(EngineLoop.RunUntil(() => home.GetComponentsInChildren<ItemBoxItemManager>(true).Any(r => r.name == "Item:1"), 600));
            EngineLoop.RunFrames(10);
            var row = home.GetComponentsInChildren<ItemBoxItemManager>(true).First(r => r.name == "Item:1");
            UICamera.Notify(row.useButton.gameObject, "OnClick", null);
            EngineLoop.RunFrames(10);
            Assert.Contains("System:USE_ITEM_CONFIRM", EngineLoop.DumpScreen());
            UICamera.Notify(CommonDialog.Instance.Ok2Button, "OnClick", null);
            // The potion's 50 go over the cap of 30, as items may.
            Assert.True(EngineLoop.RunUntil(() => User.StaminaNow == 75, 600));
            EngineLoop.RunFrames(10);

            row = home.GetComponentsInChildren<ItemBoxItemManager>(true).First(r => r.name == "Item:1");
            Assert.Equal("×2", row.itemNum.text);
            var server = ServerState();
            Assert.Equal(2, (int)server["stack_items"].First(i => (int)i["StackItemId"] == 2002)["Num"]);
            Assert.Equal(75, (int)server["stamina"]);
        }

        // Job 21: once the last DP potion is used, its row goes and each other item is listed once.
        [Fact]
        public void ItemBoxListsTheOtherItemsOnceTheLastDpPotionIsUsed()
        {
            // The player has fought two duels (2 DP spent); the client takes its DP at its next start (login).
            TestData.Server("pvp/battle");
            TestData.Server("pvp/battle");
            // The server addresses are saved before the new start and parsed again after it, so
            // the client reaches the same server.
            var server = "Url.WebApi=" + Configure.Get("Url.WebApi") + "\nCfsClient=" + Configure.Get("CfsClient");
            TestData.NewStartWith(Application.persistentDataPath);
            Configure.Parse(server);
            // Cleared so that the login fills the user's data anew, DP included.
            User.Clear();
            TestData.GoHome();
            var home = MonoSingleton<HomeManager>.Instance;

            TestData.Click(GameObject.Find("_HomeManager/Button(ItemBoxManager)"));
            Assert.True(EngineLoop.RunUntil(() => home.GetComponentsInChildren<ItemBoxItemManager>(true).Any(r => r.name == "Item:4"), 600));
            EngineLoop.RunFrames(10);
            // Two uses, each one confirmed in the dialog. After the second, the potion row is
            // gone.
            for (int i = 0; i < 2; i++)
            {
                // Without the inactive flag, only shown rows are searched.
                UICamera.Notify(home.GetComponentsInChildren<ItemBoxItemManager>().First(r => r.name == "Item:4").useButton.gameObject, "OnClick", null);
                EngineLoop.RunFrames(10);
                UICamera.Notify(CommonDialog.Instance.Ok2Button, "OnClick", null);
                EngineLoop.RunFrames(60);
            }

            // The exact order and count show that each item appears once.
            Assert.Equal(new[] { "Stamina Potion", "Tower Key", "Gacha Ticket" }, home.GetComponentsInChildren<ItemBoxItemManager>().Select(r => r.itemName.text));
        }

        [Fact]
        public void MissionsListTheServersQuests()
        {
            var home = MonoSingleton<HomeManager>.Instance;
            TestData.Click(GameObject.Find("_HomeManager/Button(NewQuest)"));
            Assert.True(EngineLoop.RunUntil(() => home.GetComponentsInChildren<QuestItemManager>(true).Count(r => r.name.StartsWith("Quest:")) == 2, 600));
            EngineLoop.RunFrames(10);
            // Rows are ordered by name as strings, so "Quest:10" would come before "Quest:2".
            var rows = home.GetComponentsInChildren<QuestItemManager>(true).Where(r => r.name.StartsWith("Quest:")).OrderBy(r => r.name).ToArray();
            Assert.Equal(new[] { "Win a duel", "Clear a dungeon" }, rows.Select(r => r.itemName.text));
            Assert.All(rows, r => Assert.Equal("System:QUEST_ACHIEVE_RATE", r.bottomLabel.text));
            Assert.Contains("RibbonTitle [UILabel] text=\"Beginner\"", EngineLoop.DumpScreen());
            // The blank row and ribbon templates stay hidden.
            Assert.Equal(2, home.GetComponentsInChildren<QuestItemManager>().Length);
            // "RibbonTitle [" does not contain "Ribbon [", so the title shown above still passes
            // this check.
            Assert.DoesNotContain("Ribbon [", EngineLoop.DumpScreen());
        }

        /// <summary>Opens the armament screen by the home's house, clicks its sell tab and the armament's icon in the list.</summary>
        static WeaponSellManager PickArmamentToSell(long id)
        {
            var home = MonoSingleton<HomeManager>.Instance;
            UICamera.Notify(home.houseManager.gameObject, "OnClick", null);
            EngineLoop.RunFrames(60);
            var top = home.weaponEquipTopManager;
            UICamera.Notify(top.sellIcon, "OnClick", null);
            EngineLoop.RunFrames(10);
            UICamera.Notify(top.equipListManager.scrollPanel.transform.Find("Armament:" + id).gameObject, "OnClick", null);
            EngineLoop.RunFrames(10);
            return top.sellManager;
        }

        [Fact]
        public void ArmamentSellRemovesTheArmamentOnTheServer()
        {
            // The player took armament 2 off the first set (the server keeps the sets); the home screen reads the server's data again.
            TestData.Server("user/set_equip_armaments", new JObject { ["ids"] = new JArray(new JArray(1, 0), new JArray(0, 0), new JArray(0, 0)), ["current_equip_arm_set"] = 0 });
            var home = MonoSingleton<HomeManager>.Instance;
            home.RefreshUserData();
            // Wait both for the refreshed data and for the screen to unlock before clicking.
            Assert.True(EngineLoop.RunUntil(() => !User.UserArms.IsEquip(User.Armaments.First(a => a.Id == 2)) && !WindowManager.IsScreenLocked(), 3000));

            var gold = (int)ServerState()["gold"];
            var sell = PickArmamentToSell(2);
            // One armament picked, out of at most 10.
            Assert.Equal("1/10", sell.labelSelect.text);
            // Its price as shown: the shield's template gold.
            Assert.Equal("100G", sell.labelTotal.text);
            UICamera.Notify(sell.sellButton.gameObject, "OnClick", null);
            EngineLoop.RunFrames(10);
            Assert.Contains("System:ARM_SELL_CONFIRM", EngineLoop.DumpScreen());
            UICamera.Notify(CommonDialog.Instance.Ok2Button, "OnClick", null);
            Assert.True(EngineLoop.RunUntil(() => User.Armaments.All(a => a.Id != 2), 600));
            EngineLoop.RunFrames(10);

            Assert.Contains("System:ARM_SOLD", EngineLoop.DumpScreen());
            Assert.Equal("0/10", sell.labelSelect.text);
            var server = ServerState();
            Assert.Equal(new[] { 1 }, server["armaments"].Select(a => (int)a["Id"]));
            // The sale adds exactly the 100 shown.
            Assert.Equal(gold + 100, (int)server["gold"]);
            // The client's gold matches the server's after the sale.
            Assert.Equal(User.Gold, (int)server["gold"]);
        }

        [Fact]
        public void ArmamentSellRefusesAnEquippedArmament()
        {
            // Armament 1 stays equipped, so picking it selects nothing and sell stays disabled.
            var sell = PickArmamentToSell(1);
            Assert.Equal("0/10", sell.labelSelect.text);
            Assert.False(sell.sellButton.isEnabled);
            Assert.Equal(new[] { 1, 2 }, ServerState()["armaments"].Select(a => (int)a["Id"]));
        }

        /// <summary>Opens the fang menu by the home's button, clicks its sell tab, picks the fangs and presses sell.</summary>
        static FangSellModeManager SellFangs(params long[] ids)
        {
            var home = MonoSingleton<HomeManager>.Instance;
            UICamera.Notify(home.transform.Find("Button(MonsterMenu)").gameObject, "OnClick", null);
            EngineLoop.RunFrames(60);
            UICamera.Notify(home._fangMenuManager.SellIcon, "OnClick", null);
            EngineLoop.RunFrames(10);
            foreach (var id in ids)
            {
                // The fang is found by its id. Buttons without a fang are skipped.
                var button = home.GetComponentsInChildren<FangButton>().First(b => b.Fang != null && b.Fang.Id == id);
                UICamera.Notify(button.gameObject, "OnClick", null);
                EngineLoop.RunFrames(10);
            }
            var sell = home._fangMenuManager._sellManager;
            UICamera.Notify(sell.button.gameObject, "OnClick", null);
            EngineLoop.RunFrames(10);
            return sell;
        }

        [Fact]
        public void FangSellRemovesTwoFangsOnTheServerForTheShownPrice()
        {
            // A cleared dungeon dropped a second Aqua Slime (fang 5); the home screen reads the server's data again.
            TestData.Server("game/result", new JObject { ["dungeon_id"] = 101, ["drop_fangs"] = new JArray { new JObject { ["EnemyId"] = 11002, ["Level"] = 1 } } });
            var home = MonoSingleton<HomeManager>.Instance;
            home.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => User.Fangs.Count == 5 && !WindowManager.IsScreenLocked(), 3000));
            var gold = (int)ServerState()["gold"];

            var sell = SellFangs(4, 5);
            Assert.Equal("2/10", sell.labelSelect.text);
            // The label reads like "240G", which gives 240.
            var price = int.Parse(sell.labelTotal.text.TrimEnd('G'));
            Assert.True(price > 0);
            Assert.True(sell.dialogConfirm.activeInHierarchy);
            UICamera.Notify(sell.dialogConfirm.transform.Find("ButtonOk").gameObject, "OnClick", null);
            EngineLoop.RunFrames(60);

            Assert.Contains("labelResultHeader [UILabel] text=\"System:FNAG_SOLD_TITLE\"", EngineLoop.DumpScreen());
            Assert.DoesNotContain(User.Fangs, f => f.Id == 4 || f.Id == 5);
            var server = ServerState();
            // Only the two sold fangs are gone from the server.
            Assert.Equal(new[] { 1, 2, 3 }, server["fangs"].Select(f => (int)f["Id"]));
            Assert.Equal(gold + price, (int)server["gold"]);
            Assert.Equal(User.Gold, (int)server["gold"]);
        }

        [Fact]
        public void FangSellRefusesAnEquippedFang()
        {
            // Sell mode sets the equipped fang's button busy, so the click picks nothing.
            var sell = SellFangs(1);
            Assert.False(sell.dialogConfirm.activeInHierarchy);
            Assert.Equal("0/10", sell.labelSelect.text);
            // Fang 1 is still on the server.
            Assert.Contains(1, ServerState()["fangs"].Select(f => (int)f["Id"]));
        }
    }
}
