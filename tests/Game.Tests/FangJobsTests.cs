using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.TestData;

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
            TestData.NewStart("FangJobsTests");
            RenriRia.CS.Singleton<UserData>.Instance.Clear();
            TestData.StartServer();
            GoHome();
        }

        static UserData User => RenriRia.CS.Singleton<UserData>.Instance;

        static HomeManager Home => MonoSingleton<HomeManager>.Instance;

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

        /// <summary>Opens the fang menu by the home's button (on its equip list).</summary>
        static FangMenuManager OpenFangMenu()
        {
            Click(Home.transform.Find("Button(MonsterMenu)").gameObject);
            EngineLoop.RunFrames(60);
            return Home._fangMenuManager;
        }

        /// <summary>Clicks a tab of the fang menu or the armament screen.</summary>
        static void Tab(GameObject icon)
        {
            Click(icon);
            EngineLoop.RunFrames(10);
        }

        /// <summary>The fangs' ids in the list's order.</summary>
        static long[] ListedFangs() { return Home._fangMenuManager.scrollView.GetComponentsInChildren<FangButton>().Where(b => b.Fang != null).OrderBy(b => b.name).Select(b => b.Fang.Id).ToArray(); }

        /// <summary>Clicks the merge panel's start and, once its play shows, clicks the play away.</summary>
        static void StartMergeAndCloseItsPlay(FangMergeManager merge)
        {
            Click(merge.mergeStart.gameObject);
            Assert.True(EngineLoop.RunUntil(() => Home.GetComponentInChildren<MergePlayManager>() != null, 300));
            EngineLoop.RunFrames(30);
            Click(Home.GetComponentInChildren<MergePlayManager>().gameObject);
            EngineLoop.RunFrames(10);
        }

        [Fact]
        public void FangListIsReorderedByASortButtonAndItsPartsThrowNothing()
        {
            var before = EngineLoop.Exceptions.Count;
            var menu = OpenFangMenu();
            var sort = menu.sortButtonManager.transform;
            Assert.NotEqual(1, ListedFangs()[0]);
            Click(sort.Find("Button(SortList)").gameObject);
            EngineLoop.RunFrames(5);
            Click(sort.Find("SortListPopUp/Button:ATTACK").gameObject);
            EngineLoop.RunFrames(30);

            // By attack, highest first: the Flame Wolf (30), the Leaf Sprite (20), the two Aqua Slimes (15).
            Assert.Equal(new long[] { 1, 3 }, ListedFangs().Take(2));
            Assert.Equal("sort_base_on_btn", sort.Find("SortListPopUp/Button:ATTACK").GetComponent<UISprite>().spriteName);
            Assert.False(sort.Find("SortListPopUp").gameObject.activeSelf);
            // The menu's tabs and parts threw nothing while it was open; the server's fangs are as they were.
            Tab(menu.SellIcon);
            Tab(menu.MergeIcon);
            Tab(menu.EquipIcon);
            Assert.Empty(EngineLoop.Exceptions.Skip(before));
            Assert.Equal(new[] { 1, 2, 3, 4 }, Server("user/get_all")["fangs"].Select(f => (int)f["Id"]));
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
        public void FangMenuBeltSlotOpensTheDetailOfItsFang()
        {
            OpenFangMenu();
            var detail = Home._monsterManager._detailManager;
            // The belt's third slot holds the Leaf Sprite (3), not the first slot's Flame Wolf.
            Click(Home.panelMonsterMenu.transform.Find("monsterMenuBeltManager/NormalPanel/Fang03").gameObject);
            EngineLoop.RunFrames(10);
            Assert.True(detail.transform.parent.gameObject.activeSelf);
            Assert.Equal(User.FindFangById(3).Name, detail.labelName.text);
            Assert.Equal("1/25", detail.labelLevel.text);

            Click(detail.transform.Find("ButtonClose").gameObject);
            EngineLoop.RunFrames(10);
            Assert.False(detail.transform.parent.gameObject.activeSelf);
            Assert.True(Home.panelMonsterMenu.activeInHierarchy);
        }

        [Fact]
        public void FangMergeFeedsTheBaseAndShowsTheServersLevelAndExp()
        {
            // On the merge tab, fang 4 (an Aqua Slime, not equipped) feeds fang 2 (an Aqua Slime).
            var menu = OpenFangMenu();
            Tab(menu.MergeIcon);
            Click(FangButton(2).gameObject);
            EngineLoop.RunFrames(10);
            Click(FangButton(4).gameObject);
            EngineLoop.RunFrames(10);
            var merge = menu._mergeManager;
            Assert.Equal("75", merge.labelExp.text);
            Assert.Equal("100", merge.labelNextExp.text);
            // The shown cost: 50 × the base's level (1) for the one material.
            Assert.Equal("50", merge.labelGold.text);
            var gold = (int)Server("user/get_all")["gold"];

            StartMergeAndCloseItsPlay(merge);

            // The merged fang is the base again, with the server's experience and level: 75 of the 100 to the next level;
            // the server took the shown cost.
            Assert.Null(Home.GetComponentInChildren<MergePlayManager>());
            Assert.Equal(2, merge.GetBaseMonsterFang().Id);
            Assert.Equal("1/ 20", merge.labelLevel.text);
            Assert.Equal("25", merge.labelNextExp.text);
            var server = Server("user/get_all");
            var fang = server["fangs"].First(f => (long)f["Id"] == 2);
            Assert.Equal(75, (int)fang["Exp"]);
            Assert.Equal((int)fang["Level"] + "/ 20", merge.labelLevel.text);
            Assert.DoesNotContain(server["fangs"], f => (long)f["Id"] == 4);
            Assert.Equal(gold - 50, (int)server["gold"]);
            Assert.Equal(User.Gold, (int)server["gold"]);
        }

        /// <summary>
        /// A cleared dungeon dropped an Aqua Slime at its top level (20); with the item fang, the player also
        /// read the present that holds the item fang 13071. The home screen reads the server's data again.
        /// </summary>
        static MonsterFang TopLevelSlime(bool withItemFang)
        {
            Server("game/result", new JObject { ["dungeon_id"] = 101, ["drop_fangs"] = new JArray { new JObject { ["EnemyId"] = 11002, ["Level"] = 20 } } });
            if (withItemFang) Server("presents/read", new JObject { ["id"] = 3 });
            Home.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => User.Fangs.Count == (withItemFang ? 6 : 5) && !WindowManager.IsScreenLocked(), 3000));
            return User.Fangs.Single(f => f.Level == 20);
        }

        /// <summary>Opens the fang menu's limit break list and picks the base, then fang 4 (an Aqua Slime) as its partner.</summary>
        static FangMergeManager PickLimitBreak(MonsterFang top)
        {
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
            return merge;
        }

        [Fact]
        public void FangLimitBreakWithItsItemFangRaisesTheServersCount()
        {
            var top = TopLevelSlime(true);
            var item = User.Fangs.Single(f => f.CardId == 13071);
            var merge = PickLimitBreak(top);
            Assert.False(merge.labelNoToppabo.activeSelf);
            Assert.True(merge.mergeStart.isEnabled);
            // The shown cost: 50 × the base's level (20) a material, the partner and the item fang.
            Assert.Equal("2000", merge.labelGold.text);
            var gold = (int)Server("user/get_all")["gold"];

            StartMergeAndCloseItsPlay(merge);

            // The broken fang's button shows its first break and the server's level (the partner's experience
            // is short of the next level's); the partner and the item fang are used up, and the server took the shown cost.
            Assert.Equal("1", FangButton(top.Id).labelToppaCount.text);
            var server = Server("user/get_all");
            Assert.Equal((string)ServerFang(top.Id)["Level"], FangButton(top.Id).labelLevel.text);
            Assert.Equal(gold - 2000, (int)server["gold"]);
            Assert.Equal(1, (int)ServerFang(top.Id)["LimitBreakCount"]);
            Assert.DoesNotContain(server["fangs"], f => (long)f["Id"] == 4 || (long)f["Id"] == item.Id);
        }

        [Fact]
        public void FangLimitBreakIsRefusedWithoutItsItemFang()
        {
            var top = TopLevelSlime(false);
            var merge = PickLimitBreak(top);

            // Its first break asks for the item fang 13071, which the player hasn't got.
            Assert.True(merge.labelNoToppabo.activeSelf);
            Assert.False(merge.mergeStart.isEnabled);
            Assert.Equal(0, (int?)Server("user/get_all")["fangs"].First(f => (long)f["Id"] == top.Id)["LimitBreakCount"] ?? 0);
        }

        /// <summary>Opens the fang box expansion dialog from the fang menu's box button.</summary>
        static GenericDialog OpenFangBoxDialog()
        {
            var menu = OpenFangMenu();
            Click(menu.transform.Find("ButtonBoxExpand").gameObject);
            EngineLoop.RunFrames(10);
            var dialog = Object.FindObjectsOfType(typeof(GenericDialog)).Cast<GenericDialog>().Single(d => d.gameObject.activeInHierarchy);
            Assert.Equal("System:FANG_BOX_EXPAND_TITLE", dialog.GetComponent<FangBoxDispManager>().DialogTitle.text);
            return dialog;
        }

        [Fact]
        public void FangBoxGrowsByFiveForAnEmerald()
        {
            var dialog = OpenFangBoxDialog();
            Click(dialog.transform.Find("Button:1").gameObject);
            EngineLoop.RunFrames(10);
            Assert.Contains("System:FANG_BOX_EXPAND_CONFIRM", Screen());
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => User.MonsterBoxMax == 35, 600));
            EngineLoop.RunFrames(10);

            Assert.Contains("System:FANG_BOX_EXPANDED_WITH_AGAIN", Screen());
            var server = Server("user/get_all");
            Assert.Equal(35, (int)server["fang_box"]);
            Assert.Equal(49, (int)server["emerald_free"] + (int)server["emerald_paid"]);
            Assert.Equal(49, User.Emerald);
        }

        [Fact]
        public void FangBoxIsNotGrownByFiftyWithoutTenEmeralds()
        {
            // Nine premium draws took 45 of the 50 emeralds.
            Server("lot/draw", new JObject { ["kind"] = "PREMIUM", ["num"] = 9 });
            Home.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => User.Emerald == 5 && !WindowManager.IsScreenLocked(), 3000));

            var dialog = OpenFangBoxDialog();
            Click(dialog.transform.Find("Button:2").gameObject);
            EngineLoop.RunFrames(10);

            Assert.Contains("System:SHORTTAGE_EMERALD_TITLE", Screen());
            var server = Server("user/get_all");
            Assert.Equal(30, (int)server["fang_box"]);
            Assert.Equal(5, (int)server["emerald_free"] + (int)server["emerald_paid"]);
        }

        [Fact]
        public void FangBoxDialogGoesToTheShopOnlyWithoutEmeralds()
        {
            // With emeralds the dialog opens over the fang menu, which its close leaves open.
            var dialog = OpenFangBoxDialog();
            Assert.False(Home.panelShop.activeInHierarchy);
            Click(dialog.transform.Find("Button:0").gameObject);
            EngineLoop.RunFrames(10);
            Assert.True(Home._fangMenuManager.gameObject.activeInHierarchy);

            // Ten premium draws took all 50 emeralds: the box button sends the player to the shop.
            Server("lot/draw", new JObject { ["kind"] = "PREMIUM", ["num"] = 10 });
            Home.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => User.Emerald == 0 && !WindowManager.IsScreenLocked(), 3000));
            Click(Home._fangMenuManager.transform.Find("ButtonBoxExpand").gameObject);
            EngineLoop.RunFrames(60);
            Assert.Contains("System:NOT_ENOUGH_EMERALD_TITLE", Screen());
            Assert.True(Home.panelShop.activeInHierarchy);
        }

        [Fact]
        public void ArmamentBoxGrowsByFiveForAnEmeraldFromTheListsBoxButton()
        {
            var top = OpenArmaments();
            Click(top.equipListManager.transform.Find("ButtonBoxExpand").gameObject);
            EngineLoop.RunFrames(10);
            var dialog = Shown<ArmamentBoxDispManager>();
            Assert.Equal("System:EXTENT_ARMBOX_DIALOG_TITLE", dialog.DialogTitle.text);
            Click(dialog.transform.Find("Button:1").gameObject);
            EngineLoop.RunFrames(10);
            Assert.Contains("System:EXTENT_ARMBOX_CONFIRM_NEW", Screen());
            Click(CommonDialog.Instance.Ok2Button);
            Assert.True(EngineLoop.RunUntil(() => User.UserArms.ArmamentBox == 35, 600));

            Assert.Equal(49, User.Emerald);
            var server = Server("user/get_all");
            Assert.Equal(35, (int)server["armament_box"]);
            Assert.Equal(49, (int)server["emerald_free"] + (int)server["emerald_paid"]);
        }

        [Fact]
        public void FangEquipSetIsSavedOnTheServerWhenTheMenuCloses()
        {
            // From the sell tab back to the equip tab.
            var menu = OpenFangMenu();
            Tab(menu.SellIcon);
            Assert.True(menu._sellManager.gameObject.activeInHierarchy);
            Tab(menu.EquipIcon);
            var set = menu.fangSwordManager._equipManagers[0];
            // The first slot's fang (1) comes off the belt; fang 4 from the list takes its place.
            Click(set.fangButtons[0].gameObject);
            EngineLoop.RunFrames(10);
            Assert.Null(User.EquipFangSets[0][0]);
            Click(FangButton(4).gameObject);
            EngineLoop.RunFrames(10);
            Assert.Equal(4, User.EquipFangSets[0][0].Id);
            Assert.Equal("Aqua Slime", set.objectData[0].labelMonsterName.text);

            Click(Home.panelManager.Hill.BackButton.gameObject);
            EngineLoop.RunFrames(60);

            Assert.Equal(new[] { 4, 2, 3 }, Server("user/get_all")["equip_fangs"][0].Select(i => (int)i));
        }

        /// <summary>Opens the armament screen by the home's house (its equip tab).</summary>
        static WeaponEquipTopManager OpenArmaments()
        {
            Click(Home.houseManager.gameObject);
            EngineLoop.RunFrames(60);
            return Home.weaponEquipTopManager;
        }

        static GameObject ArmamentIcon(WeaponEquipTopManager top, long id) { return top.equipListManager.scrollPanel.transform.Find("Armament:" + id).gameObject; }

        /// <summary>Opens the armament screen's ability tab on the armament picked from its list.</summary>
        static WeaponEquipTopManager OpenAbilityTab(long id)
        {
            var top = OpenArmaments();
            Click(top.abilityIcon);
            EngineLoop.RunFrames(10);
            Click(ArmamentIcon(top, id));
            EngineLoop.RunFrames(30);
            return top;
        }

        [Fact]
        public void ArmamentEquipSetIsSavedOnTheServerWhenTheScreenCloses()
        {
            // From the merge tab back to the equip tab.
            var top = OpenArmaments();
            Tab(top.mergeIcon);
            Tab(top.equipIcon);
            var equip = top.equipManager;
            Assert.True(equip.gameObject.activeInHierarchy);
            // The next set (No. 2) is empty; the sword goes in its weapon slot.
            Click(equip.transform.Find("Button(Right)").gameObject);
            EngineLoop.RunFrames(10);
            Assert.Equal("No. 2", equip.currentSetLabel.text);
            Click(ArmamentIcon(top, 1));
            EngineLoop.RunFrames(10);
            Assert.Equal(1, User.UserArms.GetCurrentArmamentSet()[0].Id);
            Assert.Equal(User.Armaments.First(a => a.Id == 1).GetNameWithLevel(), equip.Desc0.nameLabel.text);

            Click(Home.panelManager.Hill.BackButton.gameObject);
            EngineLoop.RunFrames(60);

            var server = Server("user/get_all");
            Assert.Equal(new[] { 1, 0 }, server["equip_armaments"][1].Select(i => (int)i));
            Assert.Equal(1, (int)server["current_equip_arm_set"]);
        }

        [Fact]
        public void ArmamentEquipSetChangedBeforeAnotherTabIsSavedWhenTheScreenCloses()
        {
            // The sword goes in the empty set No. 2's weapon slot; then the merge tab and back to the equip tab.
            var top = OpenArmaments();
            var equip = top.equipManager;
            Click(equip.transform.Find("Button(Right)").gameObject);
            EngineLoop.RunFrames(10);
            Click(ArmamentIcon(top, 1));
            EngineLoop.RunFrames(10);
            Tab(top.mergeIcon);
            Tab(top.equipIcon);
            Assert.Equal("No. 2", equip.currentSetLabel.text);

            Click(Home.panelManager.Hill.BackButton.gameObject);
            EngineLoop.RunFrames(60);

            var server = Server("user/get_all");
            Assert.Equal(new[] { 1, 0 }, server["equip_armaments"][1].Select(i => (int)i));
            Assert.Equal(1, (int)server["current_equip_arm_set"]);
        }

        [Fact]
        public void ArmamentAbilityGrowsOnTheServerFromAFang()
        {
            // On the ability tab the sword (Attack Up 1/5) is the base and fang 4 feeds it.
            var top = OpenAbilityTab(1);
            var grow = top.abilityGrowManager;
            Assert.Contains("LevelLabel [UILabel] text=\"1/5\"", Screen());
            Click(FangButton(4).gameObject);
            EngineLoop.RunFrames(10);
            Assert.True(grow.AbilityMergeButton.isEnabled);
            Click(grow.AbilityMergeButton.gameObject);
            EngineLoop.RunFrames(10);
            Assert.Contains("System:ARM_MERGE_FANG_CONFIRM", Screen());
            Click(CommonDialog.Instance.Ok2Button);

            // The merge effect shows until a tap closes it; then the tab shows the sword's new level.
            Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType(typeof(ArmamentMergeEffectManager)).Cast<ArmamentMergeEffectManager>().Any(e => e.gameObject.activeInHierarchy), 300));
            EngineLoop.RunFrames(30);
            var effect = Object.FindObjectsOfType(typeof(ArmamentMergeEffectManager)).Cast<ArmamentMergeEffectManager>().First(e => e.gameObject.activeInHierarchy);
            Click(effect.gameObject);
            EngineLoop.RunFrames(30);
            Assert.Contains("LevelLabel [UILabel] text=\"2/5\"", Screen());
            Assert.DoesNotContain(User.Fangs, f => f.Id == 4);
            var server = Server("user/get_all");
            Assert.Equal(2, (int)server["armaments"].First(a => (long)a["Id"] == 1)["SoulLevel0"]);
            Assert.DoesNotContain(server["fangs"], f => (long)f["Id"] == 4);
        }

        [Fact]
        public void ArmamentMergeUpgradesTheSwordWithASecondOne()
        {
            // The player read the present that holds a second Bronze Sword; the home screen reads the server's data again.
            Server("presents/read", new JObject { ["id"] = 4 });
            Home.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => User.Armaments.Count == 3 && !WindowManager.IsScreenLocked(), 3000));
            var second = User.Armaments.Single(a => a.Id != 1 && a.ArmId == 1);

            // On the merge tab the sword is the base and the second one, its only material, is picked.
            var top = OpenArmaments();
            Click(top.mergeIcon);
            EngineLoop.RunFrames(10);
            Click(ArmamentIcon(top, 1));
            EngineLoop.RunFrames(10);
            var merge = top.mergeManager;
            Assert.Equal("1", merge.itemCountLabel.text);
            Click(ArmamentIcon(top, second.Id));
            EngineLoop.RunFrames(10);
            Assert.True(merge.upgradeButton.isEnabled);
            Click(merge.upgradeButton.gameObject);
            EngineLoop.RunFrames(10);
            Assert.Contains("System:ARM_POWERUP_CONFIRM", Screen());
            Click(CommonDialog.Instance.Ok2Button);

            // The merge effect shows until a tap closes it; then the base slot shows the sword a level up.
            Assert.True(EngineLoop.RunUntil(() => Shown<ArmamentMergeEffectManager>() != null, 300));
            EngineLoop.RunFrames(30);
            Click(Shown<ArmamentMergeEffectManager>().gameObject);
            EngineLoop.RunFrames(30);
            var sword = User.Armaments.Single(a => a.Id == 1);
            Assert.Equal(1, sword.Level);
            Assert.Equal("Bronze Sword+1", merge.baseArmDesc.nameLabel.text);
            Assert.Equal("0", merge.itemCountLabel.text);
            var server = Server("user/get_all");
            Assert.Equal(1, (int)server["armaments"].First(a => (long)a["Id"] == 1)["Level"]);
            Assert.DoesNotContain(server["armaments"], a => (long)a["Id"] == second.Id);
        }

        static T Shown<T>() where T : Component { return Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy); }

        [Fact]
        public void ArmamentAbilityIsAddedToABlankSlotFromAMaterial()
        {
            // The player read the present that holds a Fire Gem carrying Guard; the home screen reads the server's data again.
            Server("presents/read", new JObject { ["id"] = 5 });
            Home.RefreshUserData();
            Assert.True(EngineLoop.RunUntil(() => User.Armaments.Count == 3 && !WindowManager.IsScreenLocked(), 3000));
            var gem = User.Armaments.Single(a => a.ArmId == 3);

            // On the ability tab the shield's blank slot takes an ability from a material (the choice's third button).
            var top = OpenAbilityTab(2);
            Click(top.abilityGrowManager.background.transform.Find("Ability:1").gameObject);
            EngineLoop.RunFrames(10);
            Click(Shown<GenericDialog>().transform.Find("Button:2").gameObject);
            Assert.True(EngineLoop.RunUntil(() => Shown<ArmamentAddAbilityByMaterialManager>() != null, 300));
            var add = Shown<ArmamentAddAbilityByMaterialManager>();
            Assert.False(add.mergeButton.isEnabled);
            // Its material button opens the list of materials; the gem is picked.
            Click(add.transform.Find("Button(AbilityBase)").gameObject);
            Assert.True(EngineLoop.RunUntil(() => Shown<ArmamentListManager>() != null && !WindowManager.IsScreenLocked(), 300));
            Click(Shown<ArmamentListManager>().scrollPanel.transform.Find("Armament:" + gem.Id).gameObject);
            Assert.True(EngineLoop.RunUntil(() => Shown<ArmamentListManager>() == null && !WindowManager.IsScreenLocked(), 300));
            Assert.Equal("Guard", add.abilityNameLabel.text);
            Assert.True(add.mergeButton.isEnabled);
            // The merge effect shows until a tap closes it; the tab, opened again on the shield, shows its new ability.
            Click(add.mergeButton.gameObject);
            Assert.True(EngineLoop.RunUntil(() => Shown<ArmamentMergeEffectManager>() != null, 300));
            EngineLoop.RunFrames(30);
            Click(Shown<ArmamentMergeEffectManager>().gameObject);
            EngineLoop.RunFrames(30);
            Assert.Null(Shown<ArmamentAddAbilityByMaterialManager>());
            Tab(top.equipIcon);
            Tab(top.abilityIcon);
            Click(ArmamentIcon(top, 2));
            EngineLoop.RunFrames(30);

            Assert.Equal(2, User.Armaments.First(a => a.Id == 2).SoulId1);
            Assert.Equal("Guard", top.abilityGrowManager.background.transform.Find("Ability:1/NameLabel").GetComponent<UILabel>().text);
            var server = Server("user/get_all");
            Assert.Equal(2, (int)server["armaments"].First(a => (long)a["Id"] == 2)["SoulId1"]);
            Assert.DoesNotContain(server["armaments"], a => (long)a["Id"] == gem.Id);
        }

        [Fact]
        public void ArmamentAbilityIsAddedToABlankSlotFromAFang()
        {
            // On the ability tab the shield's second slot (its first beside the native one) is blank; fang 4 gives it its shield ability (Guard).
            var top = OpenAbilityTab(2);
            Click(top.abilityGrowManager.background.transform.Find("Ability:1").gameObject);
            EngineLoop.RunFrames(10);
            Click(Shown<GenericDialog>().transform.Find("Button:1").gameObject);
            Assert.True(EngineLoop.RunUntil(() => Shown<ArmamentAddAbilityManager>() != null, 300));
            var add = Shown<ArmamentAddAbilityManager>();
            // Its fang button opens the fang list (the second one, of rows of five); fang 4 is picked and decided.
            Click(add.transform.Find("Button(AbilityBase)").gameObject);
            EngineLoop.RunFrames(60);
            var monsters = Home._monsterManager;
            Click(monsters.GetComponentsInChildren<MonsterButton>().First(b => b.Fang != null && b.Fang.Id == 4).gameObject);
            EngineLoop.RunFrames(10);
            Click(monsters.panelAbilityAdd.transform.Find("Sprite(AddAbilityManager)/Button(Decide)").gameObject);
            EngineLoop.RunFrames(30);
            Assert.Equal("Guard", add.abilityNameLabel.text);
            // The merge effect shows until a tap closes it.
            Click(add.mergeButton.gameObject);
            Assert.True(EngineLoop.RunUntil(() => Shown<ArmamentMergeEffectManager>() != null, 300));
            EngineLoop.RunFrames(30);
            Click(Shown<ArmamentMergeEffectManager>().gameObject);
            EngineLoop.RunFrames(30);

            Assert.Equal(2, User.Armaments.First(a => a.Id == 2).SoulId1);
            var server = Server("user/get_all");
            Assert.Equal(2, (int)server["armaments"].First(a => (long)a["Id"] == 2)["SoulId1"]);
            Assert.DoesNotContain(server["fangs"], f => (long)f["Id"] == 4);
            // The ability tab, opened again on the sword, shows its ability (the fang list left its add-ability mode with the frame).
            Tab(top.equipIcon);
            Tab(top.abilityIcon);
            Click(ArmamentIcon(top, 1));
            EngineLoop.RunFrames(30);
            Assert.Contains("LevelLabel [UILabel] text=\"1/5\"", Screen());
        }
    }
}
