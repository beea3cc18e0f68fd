/*
 * Drives the dungeon engine on the repository's data through the same calls GameManager and
 * PVPManager make, and checks what it produces. Scene and PvpScene build a fresh scene over a new
 * persistent folder, bind the data managers and return an engine. StartDungeon (or the PvP rule
 * setup) must run before the frame loops in PlayTurn and PlayPvpBattle, which clear
 * CommandQueueManager's queue as they go. UserData, CommandQueueManager, MapManager.Instance and
 * PVPEngine's statics are shared singletons, so each test rebuilds its scene. Global settings a
 * test changes (culture, Configure, skill params) are put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RogueLib;
using UnityEngine;
using Xunit;

// The dungeon engine (RogueLib) on the shipped data, driven through the calls GameManager makes.
[Collection("Engine")]
public class RogueLibTests
{
    /// <summary>
    /// Every dungeon test loads this dungeon's first stage with this seed, so the layout is
    /// reproducible: the enemy east of the start and the floor items depend on it.
    /// </summary>
    const int Dungeon = 101;
    const int Seed = 12345;

    static string RepoData()
    {
        // Climbs from the test binaries' folder one parent at a time until a folder holds
        // Game.slnx; the data folder sits beside that file.
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
        return Path.Combine(dir, "data");
    }

    static string NewFolder()
    {
        // A new GUID per call keeps one test's saves out of another's; the save test passes the
        // same folder to both of its scenes.
        return Path.Combine(Path.GetTempPath(), "roguelib-tests-" + Guid.NewGuid().ToString("N"));
    }

    static T Add<T>(T instance) where T : Component
    {
        // Reuses the singleton if one exists, otherwise creates a GameObject named after the type
        // to carry the component.
        return instance ?? new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>The engine stand-in gives every serialized field its own placeholder; the scene has one.</summary>
    static void Unique<T>(T keep) where T : Component
    {
        // DestroyImmediate removes the extras at once, so later lookups in the same setup find
        // only keep.
        foreach (var other in UnityEngine.Object.FindObjectsOfType<T>())
            if (other != keep) UnityEngine.Object.DestroyImmediate(other);
    }

    /// <summary>The player's fangs and armaments as user/get_all answers them, read the way WebApiManager reads them.</summary>
    static void SignIn()
    {
        // Three level-1 fangs, one equip set of ids 1 to 3, and two armaments with one equip set.
        var result = JObject.Parse(@"{
            ""fangs"": [
                { ""Id"": 1, ""CardId"": 11001, ""Level"": 1, ""Exp"": 0, ""SkillLevel"": 1 },
                { ""Id"": 2, ""CardId"": 11002, ""Level"": 1, ""Exp"": 0, ""SkillLevel"": 1 },
                { ""Id"": 3, ""CardId"": 11003, ""Level"": 1, ""Exp"": 0, ""SkillLevel"": 1 } ],
            ""equip_fangs"": [[1, 2, 3]],
            ""armaments"": [ { ""Id"": 1, ""ArmId"": 1, ""Level"": 0, ""SlotNum"": 1 }, { ""Id"": 2, ""ArmId"": 2, ""Level"": 0, ""SlotNum"": 1 } ],
            ""equip_armaments"": [[1, 2]] }");
        var user = UserData.Instance;
        user.CostMax = 20;
        // UserData is a singleton that outlives a test, so the list is cleared before refilling;
        // otherwise fangs from earlier scenes would pile up.
        user.Fangs.Clear();
        user.Fangs.AddRange(result["fangs"].ToObject<List<MonsterFang>>());
        // Each id is resolved through FindFangById, so Fangs must be filled first; an id with no
        // fang would become whatever that lookup returns.
        user.EquipFangSets = result["equip_fangs"].ToObject<List<List<int>>>().Select(set => set.Select(id => user.FindFangById(id)).ToList()).ToList();
        user.EquipFangs = user.EquipFangSets[0].ToArray();
        user.UserArms = new UserArmament(user, result);
        user.Armaments = result["armaments"].ToObject<List<Armament>>();
    }

    /// <summary>The game scene (its manager, figure, UI and input, tutorial filter and dialogs closed), the master data and the engine.</summary>
    static RogueEngine Scene(string persistent)
    {
        var data = RepoData();
        EngineLoop.SetFolders(data, persistent);
        _G.Cfs = new Cfs.Cfs(Path.Combine(data, "cfs"), new Uri("http://127.0.0.1/"), "local");
        EngineLoop.RegisterScene(Host.Scenes.Game, () =>
        {
            var game = new GameObject("GameManager").AddComponent<GameManager>();
            Unique(game);
            Unique(game._playerManager);
            Unique(game._uiController);
            game._uiController._filterTutorial.gameObject.SetActive(false);
            game.dialogActiveSKill.SetActive(false);
            // PlayTurn checks InputManager.Instance, so the scene needs one, wired to the same UI
            // controller.
            new GameObject("InputManager").AddComponent<InputManager>()._uiController = game._uiController;
            new GameObject("BraveChainGuage").AddComponent<BraveChainGuage>();
        });
        EngineLoop.LoadScene(Host.Scenes.Game);
        // Each data manager is created only when absent, then bound to the data folder set above.
        Add(MasterDataManager.Instance).Bind();
        Add(ExcelDataManager.Instance).Bind();
        Add(StageDataManager.Instance).Bind();
        Add(ScriptMachine.Instance);
        Add(RogueDataManager.Instance);
        SignIn();
        // The engine gets its own MapManager, and the shared LoadSaveManager, which writes under
        // the persistent folder given to SetFolders.
        var engine = new GameObject("RogueEngine").AddComponent<RogueEngine>();
        engine.mapManager = new GameObject("MapManager").AddComponent<MapManager>();
        engine.loadsaveManager = Add(LoadSaveManager.Instance);
        return engine;
    }

    /// <summary>GameManager's start of a dungeon: reset, first floor, build it, start it.</summary>
    static void StartDungeon(RogueEngine engine)
    {
        engine.ResetGame();
        engine.ResetDungeon();
        // The first stage id must load; CreateStage below reads its id back from engine.Stage.
        Assert.True(engine.StageLoad(engine.GetFirstStageId(Dungeon)));
        var param = new RogueLib.STRUCT.STAGE();
        param.dungeonId = Dungeon;
        param.stageId = engine.Stage.stageId;
        param.seed = Seed;
        // A counter of 0 starts the generator at the seed's beginning, so each run generates the
        // same floor.
        param.randCounter = 0;
        Assert.True(engine.CreateStage(param));
        engine.StartStage();
        engine.UpdateFrame(false);
        // Drops the start's queued commands so the first PlayTurn returns only the turn's own
        // commands.
        CommandQueueManager.Instance.ClearCommandQueue();
    }

    /// <summary>GameManager's frames (Run, UpdateFrame) until the player is asked again; the commands the turn queued.</summary>
    static List<RogueLib.COMMAND.DATA> PlayTurn(RogueEngine engine)
    {
        var commands = new List<RogueLib.COMMAND.DATA>();
        // At most ten frames. Each frame's queued commands are collected and then cleared. From
        // the second frame on, the loop stops once the engine waits for the player's decision and
        // no emulated input runs. For example, if the phase is reached on frame 3, four frames
        // run. If it is never reached, ten frames run and no check fails here.
        for (int frame = 0; frame < 10; frame++)
        {
            engine.Run();
            engine.UpdateFrame();
            commands.AddRange(CommandQueueManager.Instance.commandQueue);
            CommandQueueManager.Instance.ClearCommandQueue();
            // frame > 0 keeps the decision phase left over from before the command from ending the
            // loop before the turn is played.
            if (frame > 0 && engine.phase == PHASE.PLAYER_ACTION_DECISION && !InputManager.Instance.IsEmurateing()) break;
        }
        return commands;
    }

    static POINT Stairs(MapManager map)
    {
        // Scans column by column and returns the first tile whose goal command names stairs, or
        // null when there is none.
        for (int x = 0; x < RogueLib.STATE.MapDefine.MAP_MAX_X; x++)
            for (int y = 0; y < RogueLib.STATE.MapDefine.MAP_MAX_Y; y++)
                if (map.mapArray[x, y].goalCommand.Contains("stairs")) return new POINT(x, y);
        return null;
    }

    /// <summary>The floor's items (place, master id, count) and the bag's.</summary>
    static List<string> Items(RogueEngine engine)
    {
        var map = engine.mapManager;
        var items = new List<string>();
        // The fixed scan order (x, then y, then bag order) lets two lists be compared element by
        // element after a reload. An itemNo of 0 means an empty tile or slot.
        for (int x = 0; x < RogueLib.STATE.MapDefine.MAP_MAX_X; x++)
            for (int y = 0; y < RogueLib.STATE.MapDefine.MAP_MAX_Y; y++)
                if (map.mapArray[x, y].itemNo != 0)
                {
                    var item = map.itemDict[map.mapArray[x, y].itemNo];
                    items.Add("floor " + x + "," + y + " " + item.excelId + " x" + item.stackCount);
                }
        foreach (var bag in engine.playerManager.playerClass.bag)
            if (bag.itemNo != 0) items.Add("bag " + bag.itemNo + " " + bag.excelId + " x" + bag.stackCount);
        return items;
    }

    [Fact]
    public void AFloorIsGeneratedAndWalkableFromTheStartToTheStairs()
    {
        var engine = Scene(NewFolder());
        StartDungeon(engine);

        var map = engine.mapManager;
        var start = engine.playerManager.playerClass.position;
        var stairs = Stairs(map);
        Assert.NotNull(stairs);
        Assert.NotEqual(start, stairs);
        // The search is capped at 1000 steps over walkable tiles; a found path ends on the stairs
        // tile.
        var path = map.PathFinder.FindPath(start, stairs, 1000, map.StepWalkable());
        Assert.NotNull(path);
        Assert.Equal(stairs, path[path.Count - 1]);
    }

    [Fact]
    public void AnAttackOnTheAdjacentEnemyAndAMoveChangeHitPointsAndPositions()
    {
        var engine = Scene(NewFolder());
        StartDungeon(engine);
        var map = engine.mapManager;
        var player = engine.playerManager.playerClass;

        // The floor's enemy mark is east of the start.
        var enemyAt = new POINT(player.position.x + 1, player.position.y);
        // A 0 here would mean no enemy on the tile, which the next assert rules out for this seed.
        int enemyNo = map.mapArray[enemyAt.x, enemyAt.y].enemyNo;
        Assert.NotEqual(0, enemyNo);
        var enemy = engine.enemyManager.enemyClasses[enemyNo];
        int enemyHp = enemy.hitPoint;
        int playerHp = player.hitPoint;

        engine.SetPlayerDirection(DIRECTION.EAST);
        engine.PlayerAutoAttack(DIRECTION.EAST);
        var turn = PlayTurn(engine);

        // The player's blow (P01) and the enemy's answer (E01) take what the engine worked out.
        var blow = turn.Single(c => c.messageId == "P01");
        // The P01 message carries the damage as parameter "2", a string.
        int damage = int.Parse((string)JObject.Parse(blow.paramYml)["2"]);
        Assert.True(damage > 0);
        // The blow must not kill, so the enemy is still there to answer and then to follow the
        // player.
        Assert.True(damage < enemyHp);
        Assert.Equal(enemyHp - damage, enemy.hitPoint);
        Assert.Equal(enemy.hitPoint, (int)JObject.Parse(blow.dataYml)["enemyHitPoint"]);
        Assert.Equal(enemyAt, enemy.position);
        var answer = turn.Single(c => c.messageId == "E01");
        int taken = (int)JObject.Parse(answer.dataYml)["damage"];
        Assert.True(taken > 0);
        Assert.Equal(playerHp - taken, (int)JObject.Parse(answer.dataYml)["playerHitPoint"]);
        Assert.True(player.hitPoint < playerHp);

        // One step west: the player stands there facing west, and the enemy follows.
        var from = new POINT(player.position);
        engine.PlayerAutoMoveRelative(-1, 0);
        turn = PlayTurn(engine);
        Assert.Equal(new POINT(from.x - 1, from.y), player.position);
        Assert.Equal(DIRECTION.WEST, player.direction);
        Assert.Contains(turn, c => c.action == RogueLib.COMMAND.ACTION.MOVEPLAYER);
        // The enemy steps into the tile the player left, which is the position saved before the
        // move.
        Assert.Equal(from, enemy.position);
    }

    [Fact]
    public void ASavedDungeonLoadsBackToTheSameFloorPositionAndItems()
    {
        var folder = NewFolder();
        var engine = Scene(folder);
        StartDungeon(engine);
        engine.ItemAdd("HERB");
        PlayTurn(engine);
        engine.PlayerAutoMoveRelative(-1, 0);
        PlayTurn(engine);
        var stage = engine.Stage.stageId;
        var position = new POINT(engine.playerManager.playerClass.position);
        var stairs = Stairs(engine.mapManager);
        var items = Items(engine);
        Assert.Contains(items, i => i.StartsWith("bag "));
        Assert.Contains(items, i => i.StartsWith("floor "));
        // StateSave is preceded by StateSaveEnable, the call GameManager makes before saving.
        engine.StateSaveEnable();
        engine.StateSave();

        // A new game scene, started the way GameManager starts it when a saved state is there.
        engine = Scene(folder);
        engine.ResetGame();
        engine.ResetDungeon();
        engine.StageLoad(engine.GetFirstStageId(Dungeon));
        Assert.True(engine.StateCheck());
        Assert.True(engine.StateLoad());
        engine.UpdateFrame(false);

        Assert.Equal(stage, engine.Stage.stageId);
        Assert.Equal(position, engine.playerManager.playerClass.position);
        Assert.Equal(stairs, Stairs(engine.mapManager));
        // Works only because Items scans in the same order both times.
        Assert.Equal(items, Items(engine));
    }

    [Fact]
    public void ALoneItemPutIntoAPouchIsMovedAgainSilently()
    {
        var engine = Scene(NewFolder());
        StartDungeon(engine);
        engine.ItemAdd("POUCH");
        engine.ItemAdd("HERB");
        var bag = engine.playerManager.playerClass.bag;
        // excelId 4 is the pouch and 2 the Herb in the shipped item data used here.
        int pouch = bag.First(b => b.excelId == 4).itemNo;
        int herb = bag.First(b => b.excelId == 2).itemNo;

        // The item menu's put of the Herb into the pouch takes the turn; a mix's silent move of it follows.
        engine.ItemPlayerFolderItem(herb, pouch);
        PlayTurn(engine);
        engine.MoveItemForSilent(herb, pouch);
        PlayTurn(engine);
        // The item count after the put and the silent move is still two.
        Assert.Equal(2, engine.playerManager.GetItemNum());
    }

    /// <summary>PVPManager's start of a battle: the PvP scene, the master data, the engine, its stage and rule.</summary>
    static PVPEngine PvpScene()
    {
        var data = RepoData();
        EngineLoop.SetFolders(data, NewFolder());
        _G.Cfs = new Cfs.Cfs(Path.Combine(data, "cfs"), new Uri("http://127.0.0.1/"), "local");
        EngineLoop.RegisterScene(Host.Scenes.Pvp, () =>
        {
            var pvp = new GameObject("PVPManager").AddComponent<PVPManager>();
            // PVPManager is passed as a GameManager, so every other GameManager in the scene is
            // destroyed.
            Unique<GameManager>(pvp);
            Unique(pvp._playerManager);
            Unique(pvp._uiController);
        });
        EngineLoop.LoadScene(Host.Scenes.Pvp);
        Add(MasterDataManager.Instance).Bind();
        Add(ExcelDataManager.Instance).Bind();
        Add(StageDataManager.Instance).Bind();
        Add(ScriptMachine.Instance);
        Add(RogueDataManager.Instance);
        var engine = new GameObject("PVPEngine").AddComponent<PVPEngine>();
        var mapObject = new GameObject("MapManager");
        mapObject.transform.SetParent(engine.transform, false);
        // The PvP engine reads its map through a static field, so this MapManager is shared by
        // every PvP helper and test.
        PVPEngine.mapManager = mapObject.AddComponent<MapManager>();

        // Reset, stage, rule.
        engine.ResetGame();
        engine.ResetDungeon();
        Assert.True(engine.StageLoad(9001));
        var param = new RogueLib.STRUCT.STAGE();
        // The dungeon id is read from MapManager.Instance after StageLoad, so the stage must load
        // first.
        param.dungeonId = RogueLib.MapManager.Instance.StageData.DungeonId;
        param.stageId = 9001;
        param.seed = Seed;
        Assert.True(engine.CreateStage(param));
        // A 30-turn limit; the battle test checks the game ended before it.
        engine.SetRule(RoguePVP.Rule.BATTLETYPE.TEAMDEATHMATCH, RoguePVP.Rule.TURNTYPE.ROUNDROBIN, 30);
        return engine;
    }

    static List<MonsterFang> PvpFangs()
    {
        // Both parties are built from these same three level-1 cards, so the sides start equal.
        return JArray.Parse(@"[
            { ""Id"": 1, ""CardId"": 11001, ""Level"": 1, ""SkillLevel"": 1 },
            { ""Id"": 2, ""CardId"": 11002, ""Level"": 1, ""SkillLevel"": 1 },
            { ""Id"": 3, ""CardId"": 11003, ""Level"": 1, ""SkillLevel"": 1 } ]").ToObject<List<MonsterFang>>();
    }

    [Fact]
    public void APvpBattleOfTwoPartiesEndsWithAWinner()
    {
        PlayPvpBattle();
        // Exactly one party still has HP left.
        var standing = PVPEngine.partys.FindAllParty().Where(p => p.GetTotalHitPointNow() > 0).ToList();
        Assert.Single(standing);
        Assert.True(PVPEngine.rule.nowTurn < 30);
    }

    [Fact]
    public void ARoundRobinTurnChangeFromTheFirstSlotWithEveryoneDownStopsAfterALap()
    {
        PlayPvpBattle();
        // Every fighter down (the winners too), the turn at the list's first slot: one lap, one turn more, back at that slot.
        foreach (var fighter in PVPEngine.enemyManager.FindAllEnemy()) fighter.hitPoint = 0;
        var rule = PVPEngine.rule;
        rule.sequentialIndex = 0;
        var turn = rule.nowTurn;
        // Run on a task and waited for up to ten seconds, so a turn change that never finds a
        // living fighter fails the test instead of blocking it.
        var change = System.Threading.Tasks.Task.Run(() => rule.TurnChange());
        Assert.True(change.Wait(10000));
        Assert.Equal(0, rule.sequentialIndex);
        Assert.Equal(turn + 1, rule.nowTurn);
    }

    /// <summary>A round-robin battle of two parties of three, played until the engine calls the game over.</summary>
    static void PlayPvpBattle()
    {
        // Party numbers 1 and 2 match the arena's marks, which SetTakeField(1, 2) then fills.
        var engine = PvpScene();
        var fangs = PvpFangs();
        // Both parties on the field, start.
        for (int partyNo = 1; partyNo <= 2; partyNo++)
            for (int i = 0; i < fangs.Count; i++)
                Assert.NotNull(engine.SetCharacter(partyNo, fangs[i], i == 0));
        // The arena's marks are numbered by party; the battle script places both parties on them.
        engine.SetFormation(1, RoguePVP.FORMATION.TYPE.RANDOM);
        engine.SetFormation(2, RoguePVP.FORMATION.TYPE.RANDOM);
        Assert.True(engine.SetTakeField(1, 2));
        engine.UnificationRule(false);
        engine.UseBootSkill(false);
        engine.StartRule();
        engine.StartStage();

        // PVPManager's frames until the engine calls the game over.
        for (int frame = 0; frame < 5000 && engine.phase != PHASE.GAMEOVER; frame++)
        {
            engine.Run();
            engine.UpdateFrame();
            CommandQueueManager.Instance.ClearCommandQueue();
        }
        Assert.Equal(PHASE.GAMEOVER, engine.phase);
    }

    [Fact]
    public void ACoverWhoseSkillIsChargedAgainFiresItWhenItsConditionIsMet()
    {
        var engine = PvpScene();
        var fangs = PvpFangs();
        Assert.NotNull(engine.SetCharacter(1, fangs[0], true));
        Assert.True(engine.SetCoverCharacter(1, fangs[1]));
        var cover = PVPEngine.characters.FindInCoverParty(1).Single().enemyClass;
        // The cover's skill (a charge of 3) has been used once and its turns have run down again; its condition is one charge.
        Configure.Parse("PVP.Rule.ChargeSkillMode=TURN");
        var provided = cover.pvpData.fang.PvpSkill.ParamJson["provided"];
        try
        {
            cover.pvpData.fang.PvpSkill.ParamJson["provided"] = JArray.Parse(@"[ { ""target"": ""self"", ""type"": ""turn"" } ]");
            cover.pvpData.IsUsePvpSkill = true;
            cover.pvpData.skillTurn = 0;

            Assert.True(cover.IsProvidedPvpSkill());
            // The party's count for the charge-3 skill is 1 once the condition holds.
            Assert.Equal(1, PVPEngine.partys.FromEnemy(cover.enemyNo).countSkill3);
        }
        finally
        {
            // The original params and the empty mode are restored even when an assert fails, so
            // later tests see the skill as the data defines it.
            cover.pvpData.fang.PvpSkill.ParamJson["provided"] = provided;
            Configure.Parse("PVP.Rule.ChargeSkillMode=");
        }
    }

    /// <summary>A passive skill (a soul) of the given parameters, as the master data holds one.</summary>
    static Master.PassiveSkill Soul(string param)
    {
        // Json.NET builds the type through its non-public parameterless constructor and fills only
        // Param.
        return Newtonsoft.Json.JsonConvert.DeserializeObject<Master.PassiveSkill>(new JObject { ["Param"] = param }.ToString(),
            new Newtonsoft.Json.JsonSerializerSettings { ConstructorHandling = Newtonsoft.Json.ConstructorHandling.AllowNonPublicDefaultConstructor });
    }

    [Fact]
    public void TwoGuardSkillsBothGuardWhileTheFirstIsHeldAtItsBraveRate()
    {
        var engine = Scene(NewFolder());
        StartDungeon(engine);
        var fangs = engine.playerManager.playerClass.equippedFangs;
        // The area id is the key the soul params use for their per-area rates.
        string area = "" + engine.mapManager.DungeonData.area.Id;
        // The first fang guards this area by half with the brave chain it needs (none), the second by half always.
        fangs[0].fang.PSkill = Soul(@"{ ""on_guard"": [ { ""type"": ""guard"", ""need_brave"": 0, ""area_brave"": { """ + area + @""": 0.5 } } ] }");
        fangs[1].fang.PSkill = Soul(@"{ ""on_guard"": [ { ""type"": ""guard"", ""area"": { """ + area + @""": 0.5 } } ] }");
        // The first living enemy; enemyClasses can hold null slots.
        var enemy = engine.enemyManager.enemyClasses.First(e => e != null && e.hitPoint > 0);

        // Each guard halves what is left: 0.5 × 0.5 = 0.25, checked to three decimal places.
        Assert.Equal(0.25f, engine.playerManager.FangGuardCheck(enemy), 3);
    }

    [Fact]
    public void FoodEatenNearlyFullFillsSatietyOnlyToItsMaximum()
    {
        var engine = Scene(NewFolder());
        StartDungeon(engine);
        var player = engine.playerManager.playerClass;
        player.satiety = player.maxSatiety - 10;
        // Cleared so Single below finds only the eating message.
        CommandQueueManager.Instance.ClearCommandQueue();

        // Satiety is 10 below the maximum and the food gives 30, so only 10 is added and the
        // message shows 10.
        foreach (var food in SpecialUtil.CreatePassiveSpecial(JToken.Parse(@"{ ""type"": ""satiety"", ""amount"": 30 }"), player))
            food.EffectToCharacter(player);

        Assert.Equal(player.maxSatiety, player.satiety);
        var shown = CommandQueueManager.Instance.commandQueue.Single(c => c.messageId == "P154");
        Assert.Equal("10", (string)JObject.Parse(shown.paramYml)["1"]);
    }

    [Fact]
    public void ElementRatesAreReadWithDotsOnADeviceThatWritesDecimalCommas()
    {
        // Scene binds the data before the rates' initializer is rerun.
        Scene(NewFolder());
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        var rates = typeof(CalculationBattle).TypeInitializer;
        try
        {
            // The program starts on a German device: its rates are read then.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // Rerunning the static initializer reads the rates again under the German culture,
            // where a comma is the decimal mark.
            rates.Invoke(null, null);

            Assert.Equal(1.5f, CalculationBattle.ElementAmplifier(RogueLib.ELEMENT.TYPE.FIRE, RogueLib.ELEMENT.TYPE.TREE));
            Assert.Equal(0.75f, CalculationBattle.ElementAmplifier(RogueLib.ELEMENT.TYPE.TREE, RogueLib.ELEMENT.TYPE.FIRE));
            Assert.Equal(1.0f, CalculationBattle.ElementAmplifier(RogueLib.ELEMENT.TYPE.FIRE, RogueLib.ELEMENT.TYPE.FIRE));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
            // Restores the culture and reads the rates again, so later tests get the rates parsed
            // under the original culture.
            rates.Invoke(null, null);
        }
    }
}
