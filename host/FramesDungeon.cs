using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The scene content of the dungeon's jobs that the scene files hold (not in the repository):
    /// the belt dialog on the home screen and the result scene.
    /// </summary>
    public static class FramesDungeon
    {
        public const string Result = "04_Result";

        /// <summary>
        /// The result scene: under the UI root, the result screen's parts that ResultManager finds by
        /// name (the counters' sprites with their tweens, the labels, the buttons) and the manager.
        /// </summary>
        public static void Register()
        {
            EngineLoop.RegisterScene(Result, () =>
            {
                new GameObject("WindowManager").AddComponent<WindowManager>();
                var root = new GameObject("UI Root");
                root.AddComponent<UIRoot>();
                foreach (var sprite in new[] { "02_Sprite(Gold)", "03_Sprite(Exp)", "04_Sprite(Fang)" }) Child<TweenAlpha>(root, sprite);
                foreach (var label in new[] { "00_Label(Result)", "02_Label(Gold)", "03_Label(Exp)", "03_Label(HomeLv)", "04_Label(NoFangMessage)" }) Child<UILabel>(root, label);
                Child<UIProgressBar>(root, "03_Container(Gauge)");
                // The next button waits (off) until the result has been counted up.
                var next = Child<UIButton>(root, "Button (Next)");
                next.enabled = false;
                next.gameObject.AddComponent<TweenAlpha>();
                Child<UIButton>(root, "Button (Sell)");
                Child<UIButton>(root, "Button (SellAll)");
                root.transform.FindChild("04_Label(NoFangMessage)").gameObject.SetActive(false);
                var result = Child<ResultManager>(root, "ResultManager");
                // The drop list's fang detail (made from its prefab when the list starts) is closed until a drop opens it.
                // It opens a new fang in its reward mode, which fades in white; no fang menu behind it.
                var prefab = result.DialogGacha10Result.GetComponent<FangGetResultManager>().fangDetailPrefab;
                var detail = Child<FangDetailManager>(prefab, "MonsterDetail");
                FramesFang.Detail(detail, prefab);
                Object.DestroyImmediate(detail._monsterManager.gameObject);
                detail._monsterManager = null;
                Child<TweenAlpha>(detail.gameObject, "Sprite(00_WhiteFade)");
                // A drop's tile (made from its prefab for each fang) is a button: a press opens the fang's detail.
                Child<UIButton>(result.DialogGacha10Result.GetComponent<FangGetResultManager>().resultItemPrefab, "Button");
                // The home level-up popup (a prefab with its labels) goes away by itself; the count-up waits for it.
                Frame<LevelUpDialog>("Result/LevelUpDialog")?.gameObject.AddComponent<SelfDestroyer>();
                typeof(ResultManager).GetField("levelUpObject", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(result, Resources.Load<GameObject>("Result/LevelUpDialog"));
                EventDelegate.Set(next.onClick, new EventDelegate(result, "NextScene"));
            });
        }

        /// <summary>
        /// The item menu of both battle scenes, set up before it wakes. Its list copies the row prefab
        /// (one asset) for its bag rows and the underfoot row: the row's button, its parts, its three
        /// spare marks and its use, throw, swap and put buttons; the list answers to the menu.
        /// </summary>
        public static void ItemMenu(ItemMenuManager menu)
        {
            var row = Frame<WarehouseButton>("ItemButtonLine");
            if (row != null)
            {
                row.gameObject.AddComponent<UIButton>();
                for (int i = 0; i < row.spriteInsurance.Length; i++) row.spriteInsurance[i] = EngineLoop.CreateBlank("spriteInsurance" + i, row.transform);
                foreach (var (button, method) in new[] { (row.useButton, "OnButtonUse"), (row.throwButton, "OnButtonThrow"), (row.changeButton, "OnButtonChange"), (row.putButton, "OnButtonPut") })
                    EventDelegate.Set(button.AddComponent<UIButton>().onClick, new EventDelegate(row, method));
            }
            menu.itemListManager._warehouseButtonsPrefab = Resources.Load<GameObject>("ItemButtonLine");
            menu.itemListManager.itemMenu = menu;
            // The fairy's guide writes a selected item's description in its label; the vase's list sits in its dialog, closed until a vase opens it.
            menu.fairyGuide.fairyGuideText = Child<UILabel>(menu.fairyGuide.gameObject, "fairyGuideText");
            var vase = Inactive(menu.gameObject, "VaseDialog").AddComponent<GeneralDialogManager>();
            menu.vaseItemListManager.transform.SetParent(vase.transform, false);
            menu.vaseItemListManager.dialogManager = vase;
            // The fang panel: three card slots (a button holding the card's sprite with its back, its
            // kind and its burst gauge), the armament set's two icons and the five elemental damage labels.
            for (int i = 0; i < menu.spriteMonster.Length; i++)
            {
                var slot = Child<UIButton>(menu.panelFang, "ButtonFang0" + (i + 1)).gameObject;
                menu.fangObject[i] = slot;
                menu.spriteMonster[i] = Child<UISprite>(slot, "spriteMonster");
                Child<UISprite>(menu.spriteMonster[i].gameObject, "Sprite(Back)");
                menu.spriteFang[i] = Child<UISprite>(slot, "spriteFang");
                menu.gaugeObject[i] = Child<UIProgressBar>(slot, "gauge");
            }
            menu.armIcons = new[] { Child<ArmamentIconManager>(menu.armPanel, "Arm0"), Child<ArmamentIconManager>(menu.armPanel, "Arm1") };
            for (int i = 0; i < menu.labelElementalDamage.Length; i++) menu.labelElementalDamage[i] = Child<UILabel>(menu.armPanel, "labelElementalDamage" + i);
        }

        /// <summary>
        /// The belt dialog a dungeon opens (hidden until then): its sword of fang sets, the start
        /// button and the arrows that turn the sets.
        /// </summary>
        public static void Home(HomeManager home)
        {
            var belt = home.panelBeltDialog.GetComponent<PanelBeltDialog>();
            Object.DestroyImmediate(belt.MonsterSwordManager);
            belt.MonsterSwordManager = FramesB.BeltSword(home.panelBeltDialog);
            home.panelBeltDialog.SetActive(false);
            // Its warnings (no fang equipped, cost over) are hidden until shown; each one's button closes it.
            foreach (var warning in new[] { home.dialogNoEquip, home.dialogEquipCostOver })
            {
                warning.SetActive(false);
                Button(warning, "Button(Close)", warning.GetComponent<GeneralDialogManager>() ?? warning.AddComponent<GeneralDialogManager>(), "OnClose");
            }
            // The question when stamina is short: close (0), restore with an emerald (1), use a stamina potion (2).
            var restore = Frame<GenericDialog>("DungeonReadyConfirmRestoreCp");
            for (int i = 0; restore != null && i < 3; i++)
            {
                EventDelegate.Set(Part<UIButton>(restore.gameObject, "Button:" + i, 0).onClick, new EventDelegate(restore, "OnButtonClick"));
            }
            var sword = belt.MonsterSwordManager.GetComponent<MonsterSwordManager>();
            // It works on the home's fang list, as the belt over the fang menu does (a blank list's sell panel threw as the belt opened).
            sword._monsterManager = FramesB.Linked(sword._monsterManager, home._monsterManager);
            // The armament panel: the set's two armament icons and the five elemental damage labels.
            sword.armIcons = new[] { Child<ArmamentIconManager>(sword.armPanel, "Arm0"), Child<ArmamentIconManager>(sword.armPanel, "Arm1") };
            for (int i = 0; i < sword.labelElementalDamage.Length; i++) sword.labelElementalDamage[i] = Child<UILabel>(sword.armPanel, "labelElementalDamage" + i);
            // The mark of a super fang for the dungeon sits in the grid of the belt's marks.
            sword.autoSuperSprite.transform.SetParent(Child<UIGrid>(sword.gameObject, "Grid").transform, false);
            EventDelegate.Set(sword.buttonStart.AddComponent<UIButton>().onClick, new EventDelegate(home, "CheckFangEquipAndGoToGame"));
            EventDelegate.Set(sword.arrowRight.AddComponent<UIButton>().onClick, new EventDelegate(sword, "OnButtonRightArrow"));
            EventDelegate.Set(sword.arrowLeft.AddComponent<UIButton>().onClick, new EventDelegate(sword, "OnButtonLeftArrow"));
        }
    }
}
