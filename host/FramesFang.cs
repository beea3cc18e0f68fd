using System.Linq;
using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The scene content of the fang and armament jobs beside FramesB's: in the fang menu the detail
    /// window, the mode tabs, the merge panel and the box button; in the armament screen the equip,
    /// merge and ability tabs; and the prefabs they open (merge play, box expansion, merge effect).
    /// </summary>
    public static class FramesFang
    {
        public static void Home(HomeManager home)
        {
            // The home screen's button to the fang menu.
            Button(home.gameObject, "Button(MonsterMenu)", home, "OpenMonsterMenu");
            FangDetail(home._fangMenuManager);
            FangMerge(home._fangMenuManager);
            FangBox(home._fangMenuManager, home._monsterManager);
            ArmamentBox();
            Armaments(home.weaponEquipTopManager);
            AddAbility(home);
            AddAbilityByMaterial();
        }

        /// <summary>
        /// Adding an ability to a blank slot from a material: the frame (its widgets and icons, its material and merge buttons),
        /// and the armament list frame it opens to pick the material (its icon template: a button with its marks and sort label) with its background.
        /// </summary>
        static void AddAbilityByMaterial()
        {
            // The armament frames' background, which the window manager finds by name as a frame over it closes.
            var windows = MonoSingleton<WindowManager>.Instance;
            windows.backgrounds = windows.backgrounds.Append(Child<UIWidget>(windows.gameObject, "Background:armament")).ToArray();
            var framePrefab = (GameObject)Resources.Load("ArmamentAddAbilityByMaterial", typeof(GameObject));
            if (framePrefab.GetComponents<ArmamentAddAbilityByMaterialManager>().Length == 0)
            {
                var add = framePrefab.AddComponent<ArmamentAddAbilityByMaterialManager>();
                OwnWidgets(add);
                OwnWidgets(add.icon);
                OwnWidgets(add.mergeIcon);
                Button(framePrefab, "Button(AbilityBase)", add, "OnAbilityBaseClick");
                EventDelegate.Set(add.mergeButton.onClick, new EventDelegate(add, "OnAbilityMergeClick"));
            }
            var list = Frame<ArmamentListManager>("ArmamentList");
            if (list == null) return;
            // The list's panel is laid out by its collider.
            list.scrollPanel.gameObject.AddComponent<BoxCollider>();
            var icon = Child<UIButton>(list.gameObject, "ArmamentIcon");
            icon.gameObject.SetActive(false);
            EventDelegate.Set(icon.onClick, new EventDelegate(list, "OnItemClick"));
            OwnWidgets(icon.gameObject.AddComponent<ArmamentIconManager>());
            foreach (var mark in new[] { "Sprite(Mark)", "Sprite(Lock)", "Sprite(New)", "Sprite(Equip)" }) Child<UISprite>(icon.gameObject, mark);
            Child<UILabel>(icon.gameObject, "Sprite(SortKey)");
            list.itemBase = icon.gameObject.AddComponent<PoolBehavior>();
        }

        /// <summary>
        /// Adding an ability to a blank slot: the choice dialog (by fang 1, by material 2, close 0),
        /// the add-ability frame (its widgets, five fang icons and gauges, its fang and merge buttons),
        /// and the second fang list it opens (rows of five buttons, and the decide button of its add-ability panel).
        /// </summary>
        static void AddAbility(HomeManager home)
        {
            var choice = (GameObject)Resources.Load("DialogAddAbility", typeof(GameObject));
            if (choice.GetComponents<GenericDialog>().Length == 0)
            {
                var dialog = choice.AddComponent<GenericDialog>();
                foreach (var id in new[] { 0, 1, 2 }) Button(choice, "Button:" + id, dialog, "OnButtonClick");
            }
            var framePrefab = (GameObject)Resources.Load("ArmamentAddAbility", typeof(GameObject));
            if (framePrefab.GetComponents<ArmamentAddAbilityManager>().Length == 0)
            {
                var add = framePrefab.AddComponent<ArmamentAddAbilityManager>();
                OwnWidgets(add);
                OwnWidgets(add.icon);
                add.mergeIcons = MergeIcons(add);
                add.successRateGauge = Enumerable.Range(1, 5).Select(i =>
                {
                    // A blank of its own depth, so that the bar gets its foreground.
                    var gauge = EngineLoop.CreateBlank("Gauge" + i.ToString("00"));
                    gauge.transform.SetParent(framePrefab.transform, false);
                    return gauge.AddComponent<UIProgressBar>();
                }).ToArray();
                Button(framePrefab, "Button(AbilityBase)", add, "OnAbilityBaseClick");
                EventDelegate.Set(add.mergeButton.onClick, new EventDelegate(add, "OnAbilityMergeClick"));
            }
            // The frames go under the top anchor, where the list's sort finds the add-ability frame by name: a scene object,
            // not a blank (a blank would make up a frame that is gone when it is looked up).
            var windows = MonoSingleton<WindowManager>.Instance;
            var anchor = new GameObject("Anchor(01_Top)");
            anchor.transform.SetParent(windows.rootWindow.transform.parent, false);
            Object.DestroyImmediate(windows.rootWindow);
            windows.rootWindow = anchor;
            var monsters = home._monsterManager;
            OwnWidgets(monsters);
            monsters._sellManager._monsterManager = monsters;
            OwnWidgets(monsters._sellManager);
            // The list lives in the fang menu's panel, which the add-ability frame pushes; its success rate sits on a balloon.
            monsters.transform.SetParent(home.panelMonsterMenu.transform, false);
            monsters.gameObject.SetActive(true);
            // Its detail panel (the PvP party's and the friends' fang detail) waits closed under the home, over any screen.
            Object.DestroyImmediate(monsters.panelDetail);
            monsters._detailManager._monsterManager = monsters;
            monsters.panelDetail = Detail(monsters._detailManager, home.gameObject);
            Plate<UISprite>(monsters, monsters.successRateLabel);
            var merge = monsters._mergeManager;
            merge._monsterManager = monsters;
            OwnWidgets(merge);
            merge.spriteFeedsMonsters = FeedSlots(merge, null);
            var row = EngineLoop.CreateBlank("MonsterButtonBase", monsters.transform);
            row.SetActive(false);
            var buttons = row.AddComponent<MonsterButtonManager>();
            for (int i = 0; i < 5; i++)
            {
                var button = EngineLoop.CreateBlank("Fang" + i, row.transform);
                button.AddComponent<UIButton>();
                button.AddComponent<UIDragScrollView>();
                var monster = buttons.monsterButton[i] = button.AddComponent<MonsterButton>();
                OwnWidgets(monster);
                // The plus and limit-break counts each sit on their badge.
                Plate<UISprite>(monster, monster.labelPlus);
                Plate<UISprite>(monster, monster.labelToppaCount);
            }
            monsters.MonsterButtonBase = row.AddComponent<PoolBehavior>();
            // Each line's marker is a copy of the hidden marker template; a line gets its row of buttons as it comes into view.
            EngineLoop.CreateBlank("MonsterDataMarker", monsters.transform).SetActive(false);
            var panel = EngineLoop.CreateBlank("Sprite(AddAbilityManager)", monsters.panelAbilityAdd.transform);
            Button(panel, "Button(Decide)", monsters, "DecideAddAbilityFang");
        }

        /// <summary>
        /// The fang detail window under its container, with its lock and close buttons and the plates
        /// its parts sit on, the enemy prefab its figure is; the menu's mode tabs.
        /// </summary>
        static void FangDetail(FangMenuManager fangMenu)
        {
            var detail = fangMenu._detailManager;
            detail._monsterManager = fangMenu;
            Detail(detail, fangMenu.gameObject);
            // The menu's mode tabs.
            Tab(fangMenu.EquipIcon, fangMenu, "SetUpEquipMode");
            Tab(fangMenu.MergeIcon, fangMenu, "SetMergeBaseModePowerUp");
            Tab(fangMenu.ListBreakIcon, fangMenu, "SetMergeBaseModeLimitBreak");
            Tab(fangMenu.SellIcon, fangMenu, "SetSellMode");
        }

        /// <summary>
        /// A fang detail window (the fang menu's, the home's draw result, the fang list's: a FangDetailManager or a
        /// MonsterDetailManager, which have the same parts) waiting closed in a container under parent, with its parts; the container.
        /// </summary>
        internal static GameObject Detail(MonoBehaviour window, GameObject parent)
        {
            dynamic detail = window;
            OwnWidgets(window);
            // The window waits under its container, which Open shows and CloseWindow hides.
            var container = new GameObject("FangDetail");
            if (window is FangDetailManager fangDetail) fangDetail.ParenetContainer = container;
            container.SetActive(false);
            container.transform.SetParent(parent.transform, false);
            window.transform.SetParent(container.transform, false);
            window.gameObject.SetActive(true);
            Button(window.gameObject, "ButtonClose", window, "CloseWindow");
            EventDelegate.Set(((UISprite)detail.spriteButtonProtect).gameObject.AddComponent<UIButton>().onClick, new EventDelegate(window, "ProtectMonster"));
            // The serif, its special text and the MVP label each sit on their own plate; the auto-direction sprite on its button, beside its lock label.
            foreach (UILabel label in new[] { detail.labelSerif, detail.labelSpecialText, detail.labelMVP }) Plate<UISprite>(window, label);
            new GameObject("Label(Lock)").AddComponent<UILabel>().transform.SetParent(Plate<UIButton>(window, (UISprite)detail.spriteButtonAutoDir).transform, false);
            new GameObject("ButtonPlate").transform.SetParent(((GameObject)detail.generalWindow).transform, false);
            // The rarity auras behind the figure, and a background for each view mode.
            detail.effectAuraObjects = Enumerable.Range(0, 3).Select(i => Child<ParticleSystem>(window.gameObject, "EffectAura" + i)).ToArray();
            detail.bgObject = Enumerable.Range(0, 4).Select(i => Child<UISprite>(window.gameObject, "Bg" + i)).ToArray();
            // The fang's figure is the enemy prefab, whose script animates the sprite under SpriteContainer/Sprite (as in the game scene).
            Scenes.EnemyPrefab();
            return container;
        }

        /// <summary>
        /// The fang menu's box button (the box expander beside the menu opens the expansion dialog)
        /// and the expansion dialog prefab: its labels and its close, +5 and +50 buttons, whose ids are their answers.
        /// </summary>
        static void FangBox(FangMenuManager fangMenu, MonsterManager monsters)
        {
            var expander = new GameObject("MonsterBoxExpandManager").AddComponent<MonsterBoxExpandManager>();
            expander._monsterManager = FramesB.Linked(expander._monsterManager, monsters);
            expander.transform.SetParent(fangMenu.transform, false);
            Button(fangMenu.gameObject, "ButtonBoxExpand", expander, "OpenDialog");
            var prefab = (GameObject)Resources.Load("FangBoxExpansion", typeof(GameObject));
            if (prefab.GetComponents<GenericDialog>().Length > 0) return;
            var dialog = prefab.AddComponent<GenericDialog>();
            var disp = prefab.AddComponent<FangBoxDispManager>();
            disp.CloseButoon = Button(prefab, "Button:0", dialog, "OnButtonClick").GetComponent<UIButton>();
            disp.Increase5Command = Button(prefab, "Button:1", dialog, "OnButtonClick").GetComponent<UIButton>();
            disp.Increase50Command = Button(prefab, "Button:2", dialog, "OnButtonClick").GetComponent<UIButton>();
        }

        /// <summary>The armament box's expansion dialog prefab (its button is beside the armament list's count): its labels and its close, +5 and +50 buttons, whose ids are their answers.</summary>
        static void ArmamentBox()
        {
            var prefab = (GameObject)Resources.Load("ArmamentBoxExpansion", typeof(GameObject));
            if (prefab.GetComponents<GenericDialog>().Length > 0) return;
            var dialog = prefab.AddComponent<GenericDialog>();
            var disp = prefab.AddComponent<ArmamentBoxDispManager>();
            disp.CloseButoon = Button(prefab, "Button:0", dialog, "OnButtonClick").GetComponent<UIButton>();
            disp.Increase5Command = Button(prefab, "Button:1", dialog, "OnButtonClick").GetComponent<UIButton>();
            disp.Increase50Command = Button(prefab, "Button:2", dialog, "OnButtonClick").GetComponent<UIButton>();
        }

        /// <summary>
        /// The armament screen beside FramesB's list and sell tab: the equip panel (its own widgets, the player figure's weapon and shield,
        /// each slot's blank label and release button, the set's arrows), the tabs, the ability tab and the merge effect frame.
        /// </summary>
        static void Armaments(WeaponEquipTopManager top)
        {
            var equip = top.equipManager;
            OwnWidgets(equip);
            equip.labelElementalDamage = Enumerable.Range(0, 3).Select(i => Child<UILabel>(equip.gameObject, "labelElementalDamage" + i)).ToArray();
            equip.player.armSprites = new[] { Child<UISprite>(equip.player.gameObject, "Weapon"), Child<UISprite>(equip.player.gameObject, "Shield") };
            foreach (var desc in new[] { equip.Desc0, equip.Desc1 })
            {
                OwnWidgets(desc);
                OwnWidgets(desc.icon);
                Child<UILabel>(desc.gameObject, "Label(Blank)");
                Child<UIButton>(desc.gameObject, "Button(Release)");
            }
            Button(equip.gameObject, "Button(Left)", equip, "OnLeftClick");
            Button(equip.gameObject, "Button(Right)", equip, "OnRightClick");
            // The tabs.
            Tab(top.equipIcon, top, "OnEquipClick");
            Tab(top.mergeIcon, top, "OnMergeClick");
            Tab(top.abilityIcon, top, "OnMergeAbilityClick");
            Tab(top.sellIcon, top, "OnSellClick");
            // The merge tab: its own widgets and its base and material slots.
            var merge = top.mergeManager;
            OwnWidgets(merge);
            foreach (var desc in new[] { merge.baseArmDesc, merge.resourceArmDesc })
            {
                OwnWidgets(desc);
                OwnWidgets(desc.icon);
            }
            EventDelegate.Set(merge.upgradeButton.onClick, new EventDelegate(merge, "OnItemClick"));
            // It waits closed until its tab opens it (it works on the list the screen gives it as it starts).
            merge.gameObject.SetActive(false);
            // The ability tab: its own widgets, five fang icons, the row templates of each kind of ability (name, level and level-up chance) and its merge button.
            var grow = top.abilityGrowManager;
            OwnWidgets(grow);
            OwnWidgets(grow.icon);
            grow.mergeIcons = MergeIcons(grow);
            grow.AbilityBase = AbilityRow(grow, "AbilityBase");
            grow.NativeAbilityBase = AbilityRow(grow, "NativeAbilityBase");
            grow.SealedAbilityBase = AbilityRow(grow, "SealedAbilityBase");
            grow.BlankAbilityBase = AbilityRow(grow, "BlankAbilityBase");
            EventDelegate.Set(grow.BlankAbilityBase.gameObject.AddComponent<UIButton>().onClick, new EventDelegate(grow, "BlankAbilityClick"));
            grow.NoneAbilityBase = AbilityRow(grow, "NoneAbilityBase");
            EventDelegate.Set(grow.AbilityMergeButton.onClick, new EventDelegate(grow, "OnAbilityMergeClick"));
            // Adding an ability from a material in the tab: its own widgets, in its container, shown in that state only.
            OwnWidgets(grow.AddAbilityByMaterialManager);
            grow.AddAbilityByMaterialManager.transform.SetParent(grow.WeaponAbilityByMaterialContainer.transform, false);
            grow.WeaponAbilityByMaterialContainer.SetActive(false);
            // The merge effect frame: its own widgets, its ability row templates, and a tap that closes it.
            var effectPrefab = (GameObject)Resources.Load("ArmamentMergeEffect", typeof(GameObject));
            if (effectPrefab.GetComponents<ArmamentMergeEffectManager>().Length == 0)
            {
                var effect = effectPrefab.AddComponent<ArmamentMergeEffectManager>();
                OwnWidgets(effect);
                OwnWidgets(effect.armDesc);
                OwnWidgets(effect.armDesc.icon);
                effect.normalAbilityBase = AbilityRow(effect, "normalAbilityBase");
                effect.nativeAbilityBase = AbilityRow(effect, "nativeAbilityBase");
                effect.noneAbilityBase = AbilityRow(effect, "noneAbilityBase", false);
                effect.blankAbilityBase = AbilityRow(effect, "blankAbilityBase", false);
                effect.sealedAbilityBase = AbilityRow(effect, "sealedAbilityBase");
                EventDelegate.Set(effectPrefab.AddComponent<UIButton>().onClick, new EventDelegate(effect, "CloseFromDialogManager"));
            }
        }

        /// <summary>The five fang icons (MergeFang01 to 05) whose fangs feed the armament's ability, each with its icon and back sprites.</summary>
        static FangButtonManager[] MergeIcons(MonoBehaviour owner)
        {
            return Enumerable.Range(1, 5).Select(i =>
            {
                var icon = EngineLoop.CreateBlank("MergeFang" + i.ToString("00"), owner.transform).AddComponent<FangButtonManager>();
                icon.iconSprite = Child<UISprite>(icon.gameObject, "iconSprite");
                icon.backSprite = Child<UISprite>(icon.gameObject, "backSprite");
                return icon;
            }).ToArray();
        }

        /// <summary>An ability row template: its name, and for a held ability its level and level-up chance; its buttons.</summary>
        static PoolBehavior AbilityRow(MonoBehaviour owner, string name, bool held = true)
        {
            var row = EngineLoop.CreateBlank(name, owner.transform);
            row.SetActive(false);
            foreach (var label in held ? new[] { "NameLabel", "LevelLabel", "LevelUpLabel" } : new[] { "NameLabel" }) Child<UILabel>(row, label);
            Child<UISprite>(row, "Sprite(BalloonProbability)");
            Child<UIButton>(row, "Button(FangAbility)");
            Child<UIButton>(row, "Button(JewelAbility)");
            return row.AddComponent<PoolBehavior>();
        }

        /// <summary>
        /// The merge panel: its fang menu, its own widgets, the base slot and five feed slots (each a button,
        /// named 01 to 05, over the fang's icon), their selection frames, the merge button, and the
        /// merge play prefab that a tap closes.
        /// </summary>
        static void FangMerge(FangMenuManager fangMenu)
        {
            var merge = fangMenu._mergeManager;
            merge._fangMenuManager = fangMenu;
            OwnWidgets(merge);
            Button(merge.spriteBaseMonster.transform.parent.gameObject, "ButtonBase", merge, "BackSelectBaseMonster");
            merge.spriteFeedsMonsters = FeedSlots(merge, "OpenFeedsSelectPanel");
            merge.spriteSelectedSprite = Enumerable.Range(1, 5).Select(i => EngineLoop.CreateBlank("Selected" + i.ToString("00"), merge.transform).AddComponent<UISprite>()).ToArray();
            EventDelegate.Set(merge.mergeStart.onClick, new EventDelegate(merge, "StartMonsterMerge"));
            var play = (GameObject)Resources.Load("Home/MergeAnimeBase");
            if (play.GetComponents<MergePlayManager>().Length == 0)
            {
                EventDelegate.Set(play.AddComponent<UIButton>().onClick, new EventDelegate(play.AddComponent<MergePlayManager>(), "Close"));
            }
        }

        /// <summary>Five feed slots (buttons named 01 to 05 over the fang's icon) that call the merge panel's method.</summary>
        static UISprite[] FeedSlots(MonoBehaviour merge, string method)
        {
            return Enumerable.Range(1, 5).Select(i =>
            {
                var slot = EngineLoop.CreateBlank("ButtonFeed" + i.ToString("00"), merge.transform);
                var button = slot.AddComponent<UIButton>();
                if (method != null) EventDelegate.Set(button.onClick, new EventDelegate(merge, method));
                slot.AddComponent<MonsterButtonSimple>();
                return EngineLoop.CreateBlank("spriteFeedsMonster", slot.transform).AddComponent<UISprite>();
            }).ToArray();
        }

        /// <summary>Gives the window a part of its own for each part (or array element) the engine stand-in left empty below its depth.</summary>
        static void OwnWidgets(MonoBehaviour window)
        {
            foreach (var f in window.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                var type = f.FieldType;
                if (type.IsArray && typeof(Component).IsAssignableFrom(type.GetElementType()) && f.GetValue(window) is System.Array parts)
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (parts.GetValue(i) as Object == null) parts.SetValue(EngineLoop.CreateBlank(f.Name + i, window.transform).GetComponent(type.GetElementType()), i);
                    }
                    continue;
                }
                if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                var value = f.GetValue(window) as Object;
                if (value != null) continue;
                var go = EngineLoop.CreateBlank(f.Name, window.transform);
                f.SetValue(window, type == typeof(GameObject) ? go : (object)go.GetComponent(type));
            }
        }

        /// <summary>Puts part on a plate of its own (a T) under the window.</summary>
        static T Plate<T>(MonoBehaviour detail, Component part) where T : Component
        {
            var plate = new GameObject("Plate(" + part.name + ")");
            plate.transform.SetParent(detail.transform, false);
            part.transform.SetParent(plate.transform, false);
            return plate.AddComponent<T>();
        }

        /// <summary>Makes the icon a button that calls target's method.</summary>
        static void Tab(GameObject icon, MonoBehaviour target, string method)
        {
            var button = icon.GetComponents<UIButton>().FirstOrDefault() ?? icon.AddComponent<UIButton>();
            EventDelegate.Set(button.onClick, new EventDelegate(target, method));
        }
    }
}
