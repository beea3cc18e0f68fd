using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cfs;
using FileManager;
using I2.Loc;
using UniRx;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scenes the engine would load from the build: each is the project's scene root with the
    /// project's managers that scene finds by singleton (fields are filled by the engine stand-in).
    /// </summary>
    public static class Scenes
    {
        public const string Initialize = "00_Initialize";
        public const string Title = "01_Title";
        public const string Home = "02_Home";
        public const string Game = "03_Game";
        public const string Pvp = "05_Pvp";

        /// <summary>The title screen's touch area: a click on it is the player's touch.</summary>
        public const string TitleTouch = "TitleManager/Touch";

        public static void Register()
        {
            FramesDungeon.Register();
            FramesB.Register();
            EngineLoop.RegisterScene(Initialize, () =>
            {
                Resident();
                Root<InitializeManager>("InitializeManager");
            });
            EngineLoop.RegisterScene(Title, () =>
            {
                new GameObject("WindowManager").AddComponent<WindowManager>();
                var title = Root<TitleManager>("TitleManager", typeof(RogueLib.LoadSaveManager));
                var touch = new GameObject("Touch");
                touch.transform.SetParent(title.transform, false);
                EventDelegate.Set(touch.AddComponent<UIButton>().onClick, new EventDelegate(title, "OnTouched"));
                // The title asset's panel, whose animation (art not shipped: a clip of a second) plays as it shows; the title waits for its end.
                var asset = Resources.Load<GameObject>("TitleAssets/TitleAssets");
                if (Util.FindByName(asset, "Panel(MainTitleFull)") == null)
                {
                    var panel = Frames.Child<Animation>(asset, "Panel(MainTitleFull)");
                    panel.clip = new AnimationClip { name = "MainTitleFull", length = 1f };
                    panel.gameObject.AddComponent<AnimationExtension>();
                }
            });
            EngineLoop.RegisterScene(Home, () =>
            {
                new GameObject("WindowManager").AddComponent<WindowManager>();
                // Named as InviteDialogManager and the URL scheme receiver find it.
                var home = Root<HomeManager>("_HomeManager");
                // The notification counts sit in badges that HomeManager shows and hides (the label's parent).
                foreach (Transform label in new[] { home.labelPresent.transform, home.gachaLabel.transform, home.missionLabel.transform })
                {
                    var badge = new GameObject(label.name + "Badge");
                    badge.transform.SetParent(home.transform, false);
                    label.SetParent(badge.transform, false);
                }
                // The home screens HomeManager opens by name, on the objects it holds for them, and the hill they share.
                HomePanelManager panels = home.panelManager;
                panels.defaultPanelId = "Home";
                panels.Panels = new[] { Panel("Home", home.panelHome), Panel("Worldmap", home.panelDungeonSelect), Panel("Shop", home.panelShop),
                    Panel("Fang", home.panelMonsterMenu, HillMode.BackButton), Panel("WeaponEquipmentMenuTop", home.weaponEquipTopManager.gameObject, HillMode.BackButton) };
                // The transition to and from the altar, which the altar tells its last shrine; the other panels' fade,
                // which shows the hill as the panel asks (its back button over the fang menu and the armaments).
                var fade = Frames.Child<FadePanelTransition>(panels.gameObject, "Transition(Default)");
                panels.Transitions = new[] { new HomeTransition { Name = "summon", Panel = Frames.Child<SummonTransition>(panels.gameObject, "Transition(Summon)").gameObject },
                    new HomeTransition { Name = "default", Panel = fade.gameObject } };
                var hill = new GameObject("Hill");
                hill.transform.SetParent(panels.transform, false);
                UnityEngine.Object.DestroyImmediate(panels.Hill.gameObject);
                panels.Hill = fade.Hill = home.homeBackground.HillManager = hill.AddComponent<HillManager>();
                Frames.Fill(fade, 0);
                Frames.Home(home);
                FramesDungeon.Home(home);
                FramesPvp.Home();
                FramesDuel.Home();
                FramesMap.Home(home);
                FramesFang.Home(home);
                FramesB.FangMenu(home);
                FramesB.Armaments(home);
                FramesMenus.Home(home);
                FramesGacha.Home(home);
            });
            EngineLoop.RegisterScene(Game, () =>
            {
                new GameObject("WindowManager").AddComponent<WindowManager>();
                Dungeon();
                var game = Root<GameManager>("GameManager");
                LinkManagers();
                Art(game);
            });
            EngineLoop.RegisterScene(Pvp, () =>
            {
                new GameObject("WindowManager").AddComponent<WindowManager>();
                Dungeon();
                // Named as the game's code finds the scene's game manager (FangMedalManager.Start).
                var pvp = Root<PVPManager>("GameManager");
                LinkManagers();
                Art(pvp);
                // Each party's HP gauge (its bar and label) and fang medals.
                pvp.partyGuage = new PVPPartyHitPointGuage[2];
                for (int i = 0; i < 2; i++)
                {
                    var party = new GameObject("Party" + (i + 1));
                    party.transform.SetParent(pvp.transform, false);
                    Frames.Child<UILabel>(party, "Label(HitPoint)");
                    party.AddComponent<UIProgressBar2>();
                    pvp.partyGuage[i] = party.AddComponent<PVPPartyHitPointGuage>();
                    var medal = party.AddComponent<PVPFangMedalManager>();
                    medal.pvpPartyNo = i + 1;
                    medal.spriteFangs = new FangMedalSprite[5];
                    for (int j = 0; j < 5; j++)
                    {
                        var slot = new GameObject("Fang" + (j + 1));
                        slot.transform.SetParent(party.transform, false);
                        medal.spriteFangs[j] = slot.AddComponent<FangMedalSprite>();
                    }
                }
                FramesPvp.Pvp(pvp);
                FramesDuel.Pvp(pvp);
            });
        }

        /// <summary>
        /// The scene roots' managers and the game scene's UI; a scene holds its own and none of the others.
        /// </summary>
        static readonly Type[] SceneManagers = { typeof(InitializeManager), typeof(TitleManager), typeof(HomeManager), typeof(GameManager), typeof(PVPManager),
            typeof(UIController), typeof(ItemMenuManager) };

        /// <summary>
        /// The scene's root with its manager, as the scene file holds them. The engine stand-in gives
        /// every field a blank object of its own; in the scene, a field under the root that names the
        /// scene's manager, or the manager type (a class found by singleton) of one object the manager
        /// holds, points at that object, and one naming another scene's manager points at none. The
        /// root wakes once linked.
        /// </summary>
        static T Root<T>(string name, params Type[] beside) where T : MonoBehaviour
        {
            var root = new GameObject(name);
            root.SetActive(false);
            foreach (Type type in beside) root.AddComponent(type);
            T manager = root.AddComponent<T>();
            var shared = new Dictionary<Type, MonoBehaviour>();
            foreach (Type scene in SceneManagers) shared[scene] = null;
            foreach (var held in PublicFields(manager).Select(f => f.GetValue(manager)).OfType<MonoBehaviour>().GroupBy(m => m.GetType()))
                if (held.Count() == 1 && IsManager(held.Key)) shared[held.Key] = held.First();
            shared[typeof(T)] = manager;
            foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (c == manager || c == null) continue;
                foreach (FieldInfo f in PublicFields(c))
                {
                    if (!shared.TryGetValue(f.FieldType, out MonoBehaviour one) || !(f.GetValue(c) is MonoBehaviour own) || own == one) continue;
                    f.SetValue(c, one);
                    UnityEngine.Object.DestroyImmediate(own.gameObject);
                }
            }
            // The battle scenes' item menu (deeper than the engine's blanks), whose list copies its row as it wakes.
            if (manager is GameManager game) FramesDungeon.ItemMenu(game._itemManager);
            root.SetActive(true);
            return manager;
        }

        static HomePanel Panel(string name, GameObject go, HillMode mode = HillMode.Home)
        {
            return new HomePanel { Name = name, Panel = go.GetComponent<UIPanel>() ?? go.AddComponent<UIPanel>(), HillMode = mode };
        }

        static FieldInfo[] PublicFields(MonoBehaviour c)
        {
            return c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
        }

        /// <summary>
        /// As the scene file links every reference to a manager (a class found by singleton) to the
        /// one object of the scene: the blank stand-ins the engine made for such fields are replaced
        /// by the scene's own (the one nearest the root, or the first made), and never wake.
        /// </summary>
        static void LinkManagers()
        {
            var managers = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
                .Where(b => IsManager(b.GetType())).OrderBy(b => Depth(b.transform)).ToList();
            var stale = new HashSet<MonoBehaviour>();
            foreach (var b in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>())
            {
                for (var t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!(f.GetValue(b) is MonoBehaviour m) || !IsManager(m.GetType())) continue;
                        var one = managers.First(c => m.GetType().IsInstanceOfType(c));
                        if (one == m) continue;
                        f.SetValue(b, one);
                        stale.Add(m);
                    }
                }
            }
            foreach (var m in stale) UnityEngine.Object.DestroyImmediate(m);
        }

        static bool IsManager(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.Name.Contains("Singleton")) return true;
                if (t.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly)?.PropertyType == t) return true;
            }
            return false;
        }

        static int Depth(Transform t)
        {
            return t.parent == null ? 0 : 1 + Depth(t.parent);
        }

        /// <summary>
        /// What the game scene's art (not shipped) gives the scripts: the mini-map's floor chip
        /// carries the atlas the mini-map draws from; the party's medals have their slots.
        /// </summary>
        static void Art(GameManager game)
        {
            var floor = MiniMapManager.Instance.miniMapFloor;
            floor.GetComponent<UISprite>().atlas = floor.AddComponent<UIAtlas>();

            // The fairy's dialog (found by its name, as the item menu's fairy guide looks for it), the item
            // menu's fairy guide and the scene's dialogs are hidden until opened.
            game.fairyDialog.gameObject.name = "FairyDialogManager";
            _ = FairyDialogManager.instance;
            game.fairyDialog.gameObject.SetActive(false);
            game._itemManager.fairyGuide.gameObject.SetActive(false);
            // The help pages (tips) are hidden until opened; the controller's tap waits while they or the fairy's dialog are open.
            game.tipsDialog.gameObject.SetActive(false);
            game._uiController.fairyObject = game.fairyDialog.gameObject;
            game._uiController.tipsObject = game.tipsDialog.gameObject;
            foreach (var field in typeof(GameManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.Name.IndexOf("dialog", StringComparison.OrdinalIgnoreCase) >= 0 && field.GetValue(game) is GameObject dialog) dialog.SetActive(false);
            }

            // The player's damage number carries its label.
            game._playerManager.effectDamage.AddComponent<UILabel>();

            // The stair dialog's answers: go down, or stay on this floor.
            foreach (var answer in new[] { ("Yes", "StairDown"), ("No", "eventReady") })
            {
                var button = new GameObject(answer.Item1);
                button.transform.SetParent(game._dialogStair.transform, false);
                EventDelegate.Set(button.AddComponent<UIButton>().onClick, new EventDelegate(game, answer.Item2));
            }
            // The player's tween carries the warp's rise (off until a warp plays it); its end ends the warp.
            var rise = game._playerManager.gameObject.AddComponent<TweenPosition>();
            rise.enabled = false;
            EventDelegate.Set(rise.onFinished, new EventDelegate(game._playerManager, "EndWarp"));
            // The UI camera that delivers touches (a world unit a pixel, the screen's centre at the origin) and the tap area's
            // collider over the map view, the whole screen: a touch on the floor presses the tap area.
            var eye = new GameObject("UICamera");
            eye.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
            eye.AddComponent<UICamera>();
            game._uiController.buttonTapMoveArea.gameObject.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 0);
            // The game over dialog's answers: go home, or continue where the player fell.
            Frames.Button(game._dialogGameOver, "Home", game, "GoBackHome");
            Frames.Button(game._dialogGameOver, "Continue", game, "gameContinue");

            // The key input reads the scene's one UI controller, whose tutorial filter is hidden.
            UnityEngine.Object.FindObjectOfType<InputManager>()._uiController = game._uiController;
            game._uiController._filterTutorial.gameObject.SetActive(false);

            // The rest-turn gear turns by its tween, flashing its sprite and pulsing; the turn's end frees it.
            var gear = game.gearRestTurn;
            EventDelegate.Set(gear.AddComponent<TweenRotation>().onFinished, new EventDelegate(gear.GetComponent<RestTurnGearManager>() ?? gear.AddComponent<RestTurnGearManager>(), "EndTween"));
            gear.AddComponent<TweenScale>();
            var gearSprite = new GameObject("Sprite");
            gearSprite.transform.SetParent(gear.transform, false);
            gearSprite.AddComponent<TweenAlpha>();

            // The boss's HP gauge sits in a panel of its own, which the game shows and hides.
            var bossPanel = new GameObject("BossHPGauge");
            bossPanel.transform.SetParent(game.transform, false);
            game._bosshpGaugeController.transform.SetParent(bossPanel.transform, false);

            // The fang detail a chosen medal opens waits closed in its container beside the scene's dialogs.
            FramesFang.Detail(game._fangDetail, game.gameObject);

            // The three fang medals of the party, each with its gauge and labels.
            var medals = MonoSingleton<FangMedalManager>.Instance;
            medals.spriteFangs = new FangMedalSprite[3];
            // The skill dialog is the scene's one (the game manager's, with its popup action button), not a blank of the medals' own.
            UnityEngine.Object.DestroyImmediate(medals.skillManager.gameObject);
            medals.skillManager = game.dialogActiveSKill.GetComponent<ActiveSkillDialogManager>();
            medals.enemyManagers = new EnemyManager[3];
            medals.skillButtonSprite = new UISprite[3];
            medals.skillButtonSpriteReady = new UISprite[3];
            medals.skillButtonLabel = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                var slot = new GameObject("Fang" + (i + 1));
                slot.transform.SetParent(medals.transform, false);
                medals.spriteFangs[i] = slot.AddComponent<FangMedalSprite>();
                // The medal is a sprite the player points at and presses, in a row at the screen's bottom left over the tap area,
                // its collider where it is drawn.
                var sprite = slot.AddComponent<UISprite>();
                sprite.width = sprite.height = 100;
                sprite.depth = 1;
                slot.transform.localPosition = new Vector3(80 + i * 110 - Screen.width / 2, 80 - Screen.height / 2, 0);
                slot.AddComponent<BoxCollider>().size = new Vector3(100, 100, 0);
                slot.AddComponent<UIButton>();
                // Its skill button on the skill button panel: the cooldown label, or the ready mark. It is drawn above its medal,
                // its collider where it is drawn, and its click uses the skill of its slot (from 0).
                medals.skillButtonSprite[i] = Frames.Child<UISprite>(medals.skillButtonPanel, "SkillButton" + (i + 1));
                medals.skillButtonSprite[i].width = medals.skillButtonSprite[i].height = 80;
                medals.skillButtonSprite[i].depth = 1;
                medals.skillButtonSprite[i].transform.localPosition = new Vector3(80 + i * 110 - Screen.width / 2, 190 - Screen.height / 2, 0);
                medals.skillButtonSprite[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(80, 80, 0);
                int no = i;
                EventDelegate.Set(medals.skillButtonSprite[i].gameObject.AddComponent<UIButton>().onClick, () => medals.ClickSkillButton(no));
                medals.skillButtonSpriteReady[i] = Frames.Child<UISprite>(medals.skillButtonSprite[i].gameObject, "Ready");
                medals.skillButtonLabel[i] = Frames.Child<UILabel>(medals.skillButtonSprite[i].gameObject, "Label");
            }
        }

        /// <summary>
        /// The dungeon's engine (RogueLib, with its map under a child named MapManager), the key
        /// input and the map drawing the game scene finds by singleton.
        /// </summary>
        static void Dungeon()
        {
            var engine = new GameObject("RogueEngine");
            var rogue = engine.AddComponent<RogueLib.RogueEngine>();
            engine.AddComponent<RogueLib.RogueDataManager>();
            engine.AddComponent<RogueLib.LoadSaveManager>();
            var map = new GameObject("MapManager");
            map.transform.SetParent(engine.transform, false);
            UnityEngine.Object.DestroyImmediate(rogue.mapManager.gameObject);
            rogue.mapManager = map.AddComponent<RogueLib.MapManager>();
            new GameObject("InputManager").AddComponent<InputManager>();
            new GameObject("MapChipManager").AddComponent<MapChipManager>();
            new GameObject("MapBGManager").AddComponent<MapBGManager>();
            new GameObject("PlayConfigManager").AddComponent<PlayConfigManager>();
            // The brave chain gauge plays its animations on itself. Its balls, one a point it can hold (three fangs of the data's
            // largest gauge, 10), each in its slot with its back light, which a kill's charge flies to.
            var brave = new GameObject("BraveChainGuage").AddComponent<BraveChainGuage>();
            brave.gameObject.AddComponent<Animation>();
            brave.Balls = new GameObject[30];
            for (int i = 0; i < brave.Balls.Length; i++)
            {
                brave.Balls[i] = Frames.Child<UISprite>(Frames.Child<UIWidget>(brave.gameObject, "Slot" + i).gameObject, "Ball").gameObject;
                Frames.Child<TweenAlpha>(brave.Balls[i], "Sprite(BackLight)");
            }
            new GameObject("KillBonusManager").AddComponent<KillBonusManager>();
            // The skill scope's grid of glow cells (art not shipped: blank), two levels under the view holding the filter it hides;
            // its glow sprite carries the atlas the grid draws from.
            var guide = EngineLoop.CreateBlank("GuideGrid", EngineLoop.CreateBlank("Grid", EngineLoop.CreateBlank("MapView").transform).transform);
            guide.AddComponent<GuideGridManager>();
            var glow = guide.transform.FindChild("CursorBase/Sprite(Light)").GetComponent<UISprite>();
            glow.atlas = glow.gameObject.AddComponent<UIAtlas>();
            EnemyPrefab();
        }

        /// <summary>
        /// The enemy prefab (its art is not shipped): the sprite its script animates is the one
        /// under SpriteContainer/Sprite, which takes the enemy's atlas.
        /// </summary>
        internal static void EnemyPrefab()
        {
            var enemy = (GameObject)Resources.Load("Enemy/Enemy", typeof(GameObject));
            enemy.GetComponent<EnemyManager>()._spriteEnemy = enemy.transform.FindChild("SpriteContainer/Sprite").GetComponent<UISprite>();
            // The enemy's damage number carries its label, as the player's does.
            var damage = enemy.GetComponent<EnemyManager>().effectDamage;
            if (damage.GetComponents(typeof(UILabel)).Length == 0) damage.AddComponent<UILabel>();
        }

        /// <summary>
        /// The first scene's objects that stay for the whole run: Steam, and the scene changer and
        /// downloader (immortal singletons) with the icon finders (fangs, map chips, armaments), data
        /// managers, script machine, focus and URL scheme managers beside them.
        /// </summary>
        static void Resident()
        {
            new GameObject("SteamManager").AddComponent<SteamManager>();
            var managers = new GameObject("Managers");
            managers.AddComponent<SceneChanger>();
            managers.AddComponent<FileDownloader>();
            managers.AddComponent<FangIconManager>();
            managers.AddComponent<MapChipsIconManager>();
            managers.AddComponent<ArmIconManager>();
            managers.AddComponent<ScriptMachine>();
            managers.AddComponent<MasterDataManager>();
            managers.AddComponent<ExcelDataManager>();
            managers.AddComponent<StageDataManager>();
            managers.AddComponent<FocusManager>();
            managers.AddComponent<UrlSchemeManager>();
        }

        /// <summary>
        /// What InitializeManager.Start does once the piracy check has passed, through the same
        /// calls: log in, set up the content store, download and load the bootstrap script, download
        /// the rest. True when all of it finished within maxFrames.
        /// </summary>
        public static bool StartBehindCheck(int maxFrames)
        {
            EngineLoop.Build(Resident);
            WebApiManager.WEBAPI_URL = Configure.Get("Url.WebApi");
            WebApiManager.WEBAPI_ENV = "default";

            bool downloaded = false;
            MonoAutoSingleton<WebApiManager>.Instance.Login(() =>
            {
                RenriRia.CS.PlayerPrefs.SetBool("boot_sequence", true);
                RenriRia.CS.PlayerPrefs.SetBool("is_view_tips", false);
                RenriRia.CS.PlayerPrefs.SetBool("is_view_info", false);
                RenriRia.CS.PlayerPrefs.SetInt("home_redirect", 0);
                RenriRia.CS.PlayerPrefs.Flush();
                if (RenriRia.CS.PlayerPrefs.GetBool("first_boot", true))
                {
                    LocalizationManager.CurrentLanguage = Steamworks.SteamApps.GetCurrentGameLanguage() == "japanese" ? "Japanese" : "English";
                }

                // The client's own content store in the persistent folder (one of InitializeManager's
                // places; data/cfs is the server stand-in's bucket): a first start's is empty.
                var cfs = _G.Cfs = new Cfs.Cfs(Application.persistentDataPath + "/cfs", new Uri(Configure.Get("CfsClient", "http://static.cdn.example/")), Configure.Get("CfsHashClient"));
                FileDownloader downloader = MonoImortalSingleton<FileDownloader>.instance;
                downloader.SetMode(FileDownloaderMode.Normal);
                cfs.Filter = downloader.FilenameFilter;

                downloader.DownloadIndex()
                .SelectMany(_ =>
                {
                    downloader.AppendFile("bootstrap.lua.txt");
                    return downloader.DownloadAll();
                })
                .SelectMany(_ =>
                {
                    ScriptMachine.Instance.LoadFile(Language.GetFilename("bootstrap.lua"));
                    downloader.AppendFiles(_G.Cfs.bucket.Files.Keys);
                    return downloader.DownloadAll();
                })
                .Subscribe(_ => downloaded = true);
            });
            return EngineLoop.RunUntil(() => downloaded, maxFrames);
        }

        /// <summary>Changes to the scene as the start does (SceneChanger, no eye catch).</summary>
        public static void ChangeScene(string name)
        {
            MonoImortalSingleton<SceneChanger>.instance.ChangeScene(name, new SceneChangerOption { NoEyeCatch = true }).Subscribe();
        }

        /// <summary>
        /// Waits for the title screen to be shown (its start locks the screen and unlocks it at the
        /// end) and touches it, as the player does. False if the title wasn't ready within maxFrames.
        /// </summary>
        public static bool TouchTitle(int maxFrames)
        {
            if (!EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Title && WindowManager.IsScreenLocked(), maxFrames)) return false;
            if (!EngineLoop.RunUntil(() => !WindowManager.IsScreenLocked(), maxFrames)) return false;
            UICamera.Notify(GameObject.Find(TitleTouch), "OnClick", null);
            return true;
        }
    }
}
