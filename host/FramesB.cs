using System.Linq;
using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The frames of the item box and missions screens, which the build loads from
    /// Resources by name: each prefab carries its screen's behaviour, and its row template's buttons
    /// call the screen's handlers, as the editor joins them.
    /// </summary>
    public static class FramesB
    {
        static bool registered;

        /// <summary>Gives the prefabs (loaded once for the whole run) their behaviours.</summary>
        public static void Register()
        {
            if (registered) return;
            registered = true;
            var box = Resources.Load<GameObject>("ItemBoxManager");
            var itemBox = box.AddComponent<ItemBoxManager>();
            Object.DestroyImmediate(itemBox.itemBase.gameObject);
            itemBox.itemBase = Row<ItemBoxItemManager>(box, "Item");
            EventDelegate.Set(itemBox.itemBase.useButton.onClick, new EventDelegate(itemBox, "OnUseClick"));

            var missions = Resources.Load<GameObject>("NewQuest");
            var quests = missions.AddComponent<QuestManager>();
            Object.DestroyImmediate(quests.itemPool.gameObject);
            Object.DestroyImmediate(quests.ribbonPool.gameObject);
            quests.itemPool = Row<PoolBehavior>(missions, "Quest");
            quests.itemPool.gameObject.AddComponent<QuestItemManager>();
            quests.ribbonPool = Row<PoolBehavior>(missions, "Ribbon");
            Resources.Load<GameObject>("NewQuest/Ribbon/Body").transform.SetParent(quests.ribbonPool.transform, false);
            // The templates stay hidden: the list shows their copies.
            quests.itemPool.gameObject.SetActive(false);
            quests.ribbonPool.gameObject.SetActive(false);
        }

        /// <summary>
        /// The fang menu under its panel (it builds its list when the panel opens), which is also the fang panel the armament
        /// screen's ability tab opens; its list row (three fang buttons), sort buttons, equip sets and the sell panel's ten slots,
        /// sell button and confirmation.
        /// </summary>
        public static void FangMenu(HomeManager home)
        {
            var fangMenu = home._fangMenuManager;
            fangMenu.transform.SetParent(home.panelMonsterMenu.transform, false);
            Object.DestroyImmediate(home._fangPanel);
            home._fangPanel = home.panelMonsterMenu;
            Object.DestroyImmediate(fangMenu.fangSwordManager.gameObject);
            var swordObject = Inactive(fangMenu.gameObject, "FangSwordManager");
            var sword = fangMenu.fangSwordManager = swordObject.AddComponent<FangSwordManager>();
            sword._fangMenuManager = Linked(sword._fangMenuManager, fangMenu);
            Child<Transform>(sword.scrollView.gameObject, "Container");
            sword.baseEquipManager = EquipSet(swordObject, fangMenu);
            swordObject.SetActive(true);
            var belt = fangMenu.panelEquip.GetComponent<PanelBeltDialog>() ?? fangMenu.panelEquip.AddComponent<PanelBeltDialog>();
            belt.MonsterSwordManager = BeltSword(fangMenu.panelEquip);
            // The belt's sword over the menu works on the home's fang list, and shows no stamina (it skips it without its label).
            var beltSword = belt.MonsterSwordManager.GetComponent<MonsterSwordManager>();
            beltSword._monsterManager = Linked(beltSword._monsterManager, home._monsterManager);
            beltSword.staminaLabel = Linked(beltSword.staminaLabel, null);
            MenuBelt(home.panelMonsterMenu.GetComponent<PanelMonster>());
            Object.DestroyImmediate(fangMenu.sortButtonManager.gameObject);
            var sort = fangMenu.sortButtonManager = Child<FangSortButtonManager>(fangMenu.gameObject, "SortButtons");
            SortButtons(sort);
            var row = Inactive(fangMenu.gameObject, "MonsterButtonBase");
            var buttons = row.AddComponent<FangMenuMonsterButtonManager>();
            for (int i = 0; i < 3; i++)
            {
                var button = Child<UIButton>(row, "Fang" + i).gameObject;
                button.AddComponent<UIDragScrollView>();
                var fang = buttons.monsterButton[i] = button.AddComponent<FangButton>();
                Badge(fang.labelPlus.transform, button.transform);
                Badge(fang.labelToppaCount.transform, button.transform);
            }
            fangMenu.MonsterButtonBase = row.AddComponent<PoolBehavior>();
            Object.DestroyImmediate(fangMenu._sellManager.gameObject);
            var sell = fangMenu._sellManager = Child<FangSellModeManager>(fangMenu.gameObject, "SellManager");
            sell._fangMenuManager = Linked(sell._fangMenuManager, fangMenu);
            sell.sellFangs = Enumerable.Range(1, 10).Select(i => Child<SellFang>(sell.gameObject, "SellFang" + i.ToString("00"))).ToArray();
            EventDelegate.Set(sell.button.onClick, new EventDelegate(sell, "OpenConfirm"));
            sell.dialogConfirm.SetActive(false);
            EventDelegate.Set(Child<UIButton>(sell.dialogConfirm, "ButtonOk").onClick, new EventDelegate(sell, "StartMonsterSell"));
        }

        /// <summary>
        /// The fang list's sort buttons: the one that opens the list of sorts, one a sort key in it (named "Button:KEY", a sprite
        /// with its label) but the ability sorts of the add-ability list, and the one that turns the order.
        /// </summary>
        static void SortButtons(FangSortButtonManager sort)
        {
            Button(sort.gameObject, "Button(SortList)", sort, "OpenOrCloseDropDown");
            Button(sort.gameObject, "Button(SortOrder)", sort, "UpdateSortOrder");
            sort.SortButtons = System.Enum.GetNames(typeof(SortKey)).Where(k => !k.EndsWith("ABILITY") && k != "ABILITY_UP").Select(k =>
            {
                var button = Button(sort.SortListPopUp, "Button:" + k, sort, "OnSortButtonPushed");
                button.AddComponent<UISprite>();
                Child<I2.Loc.Localize>(button, "Label");
                return button.GetComponent<UIButton>();
            }).ToArray();
        }

        /// <summary>The part the object was given, or null: its blank copy (made with the object) goes.</summary>
        internal static T Linked<T>(T blank, T part) where T : Component
        {
            if (blank != null && blank != part) Object.DestroyImmediate(blank.gameObject);
            return part;
        }

        /// <summary>The belt over the fang menu: its panel of the three equipped fangs' slots (Fang01 to 03), each a button with the fang's icon on its back and its kind, which opens its fang's detail.</summary>
        static void MenuBelt(PanelMonster panel)
        {
            var belt = panel.monsterMenuBeltManager;
            var fangs = Child<MonsterMenuBeltManagerFang>(belt.gameObject, "NormalPanel");
            belt.NormalPanel = fangs.gameObject;
            fangs.objects = Enumerable.Range(1, 3).Select(i =>
            {
                var slot = Button(fangs.gameObject, "Fang" + i.ToString("00"), belt, "OpenMonsterInfo");
                slot.AddComponent<MonsterButtonSimple>();
                var icon = Child<UISprite>(slot, "spriteMonster");
                Child<UISprite>(icon.gameObject, "Sprite(Back)");
                return new MonsterMenuBeltManagerFangObject { spriteMonster = icon, spriteFang = Child<UISprite>(slot, "spriteFang") };
            }).ToArray();
        }

        /// <summary>The armament screen's list with its icon template (a button with its mark and sort label), and the sell panel's ten slots and sell button.</summary>
        public static void Armaments(HomeManager home)
        {
            var top = home.weaponEquipTopManager;
            Object.DestroyImmediate(top.equipListManager.gameObject);
            var list = top.equipListManager = Child<WeaponEquipListManager>(top.gameObject, "WeaponEquipListManager");
            var icon = Child<UIButton>(list.gameObject, "WeaponIcon").gameObject;
            icon.SetActive(false);
            icon.AddComponent<WeaponIconManager>();
            Child<UISprite>(icon, "Sprite(Mark)");
            Child<UILabel>(icon, "Sprite(SortKey)");
            list.itemBase = icon.AddComponent<PoolBehavior>();
            // Beside the list's count, the box button opens the armament box's expansion dialog (FramesFang.ArmamentBox).
            EventDelegate.Set(Child<UIButton>(list.gameObject, "ButtonBoxExpand").onClick, ArmamentBoxDispManager.OpenDialog);
            Object.DestroyImmediate(top.sellManager.gameObject);
            var sell = top.sellManager = Child<WeaponSellManager>(top.gameObject, "WeaponSellManager");
            sell.weaponIcons = Enumerable.Range(1, 10).Select(i => Child<WeaponIconManager>(sell.gameObject, "Weapon" + i.ToString("00"))).ToArray();
            EventDelegate.Set(sell.sellButton.onClick, new EventDelegate(sell, "OnSellClick"));
            sell.selectedWeaponSprite = sell.weaponIcons.Select(i => Child<UISprite>(i.gameObject, "Selected")).ToArray();
        }

        /// <summary>The template of one equip set of the menu: its panel, three fang slots and elemental labels.</summary>
        static GameObject EquipSet(GameObject sword, FangMenuManager fangMenu)
        {
            var set = Inactive(sword, "MonsterEquipManager");
            var equip = set.AddComponent<FangEquipManager>();
            Object.DestroyImmediate(equip._fangMenuManager.gameObject);
            equip._fangMenuManager = fangMenu;
            equip.panelBelt.AddComponent<UIPanel>();
            equip.objectData = Slots(set);
            equip.currentFangSprites = equip.objectData.Select(o => Child<UISprite>(o.fangObject, "Current")).ToArray();
            equip.fangButtons = equip.objectData.Select(o => o.fangObject.GetComponent<MonsterButtonSimple>()).ToArray();
            equip.labelElementalDamage = Enumerable.Range(0, 3).Select(i => Child<UILabel>(set, "labelElementalDamage" + i)).ToArray();
            return set;
        }

        /// <summary>The belt's sword of equip sets, as the belt shows it over the fang menu, with its own set template.</summary>
        internal static GameObject BeltSword(GameObject belt)
        {
            var swordObject = Inactive(belt, "MonsterSwordManager");
            var sword = swordObject.AddComponent<MonsterSwordManager>();
            Child<Transform>(sword.scrollView.gameObject, "Container");
            var set = Inactive(swordObject, "MonsterEquipManager");
            var equip = set.AddComponent<MonsterEquipManager>();
            equip.panelBelt.AddComponent<UIPanel>();
            equip.objectData = Slots(set);
            sword.baseEquipManager = set;
            return swordObject;
        }

        /// <summary>An equip set's three fang slots: a button with the fang's icon and skill icon (each on its back), its kind and its labels.</summary>
        static MonsterEquipManagerFang[] Slots(GameObject set)
        {
            return Enumerable.Range(0, 3).Select(i =>
            {
                var slot = Child<UIButton>(set, "Fang" + i).gameObject;
                slot.AddComponent<MonsterButtonSimple>();
                var icon = Child<UISprite>(slot, "spriteMonster");
                var skill = Child<UISprite>(slot, "spriteFangSkill");
                Child<UISprite>(icon.gameObject, "Sprite(Back)");
                Child<UISprite>(skill.gameObject, "Sprite(Back)");
                return new MonsterEquipManagerFang
                {
                    fangObject = slot, spriteMonster = icon, spriteFangSkill = skill, spriteFang = Child<UISprite>(slot, "spriteFang"),
                    labelMonsterName = Child<UILabel>(slot, "labelMonsterName"), labelMonsterLevel = Child<UILabel>(slot, "labelMonsterLevel"),
                    labelMonsterHP = Child<UILabel>(slot, "labelMonsterHP"), labelMonsterAttack = Child<UILabel>(slot, "labelMonsterAttack"),
                    labelMonsterDefense = Child<UILabel>(slot, "labelMonsterDefense"), labelMonsterCost = Child<UILabel>(slot, "labelMonsterCost"),
                    labelMonsterBrave = Child<UILabel>(slot, "labelMonsterBrave"),
                };
            }).ToArray();
        }

        /// <summary>Puts a count label on the badge sprite that is shown or hidden with it.</summary>
        internal static void Badge(Transform label, Transform owner)
        {
            if (label.parent != owner) return;
            var badge = Child<UISprite>(owner.gameObject, label.name + "Badge");
            label.SetParent(badge.transform, false);
        }

        /// <summary>A row template under the frame, laid out by its collider's height.</summary>
        static T Row<T>(GameObject frame, string name) where T : Component
        {
            var row = Resources.Load<GameObject>(frame.name + "/" + name);
            row.transform.SetParent(frame.transform, false);
            row.AddComponent<BoxCollider>().size = new Vector3(600, 63, 0);
            return row.AddComponent<T>();
        }
    }
}
