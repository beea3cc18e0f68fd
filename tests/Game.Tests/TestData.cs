using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using RogueLib;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// What the tests share: the repository's data folder (settings, content store), a new start
    /// of the program in the engine stand-in, the game server stand-in on a free loopback port, and
    /// the way to the home screen, the server's answers and clicks as the jobs' tests use them.
    /// </summary>
    static class TestData
    {
        public static readonly string Dir = Find();

        static string Find()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "data", Configure.Filename))) return Path.Combine(dir.FullName, "data");
            }
            throw new DirectoryNotFoundException("data/" + Configure.Filename);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// A new start of the program: a clean engine world with its folders, the shipped settings
        /// as read at the start (Configure may have been read before the folders were set), the
        /// host's Steam user and scenes.
        /// </summary>
        public static void NewStart(string name)
        {
            NewStartWith(Path.Combine(Path.GetTempPath(), name, Guid.NewGuid().ToString("N")));
        }

        /// <summary>A new start of the program with the given persistent folder (kept from a last start on the same machine, its settings and saves).</summary>
        public static void NewStartWith(string persistent)
        {
            EngineLoop.Reset();
            WebApiManager.Clear();
            EngineLoop.SetFolders(Dir, persistent);
            Configure.Parse(File.ReadAllText(Path.Combine(Dir, Configure.Filename)));
            Host.Program.SetSteamUser();
            // Steam starts once a run (SteamManager); each new start is a new run.
            SteamManager.s_EverInitialized = false;
            Host.Scenes.Register();
        }

        /// <summary>The game server stand-in on a free port of 127.0.0.1; the settings point the client at it.</summary>
        public static int StartServer(string dir = null)
        {
            var port = FreePort();
            new Thread(() => GameServer.Program.Main(new[] { port.ToString(), dir ?? Dir })) { IsBackground = true }.Start();
            Thread.Sleep(300);
            Configure.Parse("Url.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/");
            return port;
        }

        /// <summary>
        /// The game server stand-in serving a copy of the content store whose string table holds lines
        /// (the game's texts are not shipped), its index naming the table's new hash and size.
        /// </summary>
        public static int StartServerWithTexts(params string[] lines)
        {
            var dir = Directory.CreateTempSubdirectory("texts").FullName;
            Directory.CreateSymbolicLink(Path.Combine(dir, "master"), Path.Combine(Dir, "master"));
            var local = Directory.CreateDirectory(Path.Combine(dir, "cfs", "local")).FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(Dir, "cfs", "local"))) File.Copy(file, Path.Combine(local, Path.GetFileName(file)));
            var table = System.Text.Encoding.UTF8.GetBytes(string.Join("\n", lines));
            File.WriteAllBytes(Path.Combine(local, StringManager.TableFilename), table);
            var index = JArray.Parse(File.ReadAllText(Path.Combine(local, "index.json")));
            var entry = index.Single(e => (string)e["Filename"] == StringManager.TableFilename);
            entry["Hash"] = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(table)).ToLowerInvariant();
            entry["Size"] = table.Length;
            File.WriteAllText(Path.Combine(local, "index.json"), index.ToString());
            return StartServer(dir);
        }

        /// <summary>
        /// Logs in behind the check, touches the title and waits for the home screen's sequence. atServer runs once
        /// logged in; the client then logs in again (as a restart does), reading the player it left.
        /// </summary>
        public static void GoHome(Action atServer = null)
        {
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            if (atServer != null)
            {
                atServer();
                WebApiManager.Clear();
                var loggedIn = false;
                WebApiManager.Instance.Login(() => loggedIn = true);
                Assert.True(EngineLoop.RunUntil(() => loggedIn, 3000));
            }
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 6000));
            EngineLoop.RunFrames(120);
        }

        /// <summary>
        /// On the server, the duel party's first fang (fang 1, a Flame Wolf) fed a level-40 Flame Wolf a dungeon
        /// dropped: it is level 15, and the party outweighs the seed's duel rival.
        /// </summary>
        public static void LevelUpFirstFang()
        {
            Server("game/result", new JObject { ["dungeon_id"] = 101, ["drop_fangs"] = new JArray { new JObject { ["EnemyId"] = 11001, ["Level"] = 40 } } });
            var drop = Server("user/get_all")["fangs"].Last();
            Server("fangs/merge", new JObject { ["base_id"] = 1, ["merge_ids"] = new JArray { (long)drop["Id"] } });
        }

        /// <summary>Clicks the button and waits for the frame it opens (a copy of the named prefab) to show, the screen unlocked.</summary>
        public static GameObject ClickToFrame(GameObject button, string frame)
        {
            Click(button);
            GameObject shown = null;
            Assert.True(EngineLoop.RunUntil(() => (shown = GameObject.Find(frame + "(Clone)")) != null && shown.activeInHierarchy && !WindowManager.IsScreenLocked(), 600));
            return shown;
        }

        /// <summary>The server's answer to name (the server's own state, read as the next request does).</summary>
        public static JObject Server(string name, JObject req = null)
        {
            JObject answer = null;
            WebApiManager.Instance.Request(name, req ?? new JObject(), res => answer = (JObject)res);
            Assert.True(EngineLoop.RunUntil(() => answer != null, 3000));
            return answer;
        }

        public static string Screen() { return EngineLoop.DumpScreen(); }

        /// <summary>A click as the host's click command gives it: press, a frame, release, click.</summary>
        public static void Click(GameObject go) { Host.Program.Click(go); }

        public static GameObject HomeButton(string name) { return HomeManager.instance.transform.FindChild(name).gameObject; }

        /// <summary>The home's present box, then the newest present's row (rows are named by their place in the list), until it is received.</summary>
        public static void ReceiveNewestPresent()
        {
            var presents = RenriRia.CS.Singleton<UserData>.Instance.Presents;
            var row = "Present" + presents.Count.ToString("D3");
            Click(HomeButton("Button(PresentBox)"));
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find(row) != null, 600));
            Click(GameObject.Find(row));
            Assert.True(EngineLoop.RunUntil(() => presents.Last().Read, 600));
            EngineLoop.RunFrames(10);
        }

        public static WorldmapManager Map { get { return HomeManager.instance.panelDungeonSelect.GetComponent<WorldmapManager>(); } }

        /// <summary>Waits for the world map to be the home's panel, in the mode it opened in, with its menu slid in.</summary>
        public static void WaitMap(WorldmapMode mode)
        {
            Assert.True(EngineLoop.RunUntil(() => HomeManager.instance.panelManager.CurrentPanel?.Name == "Worldmap" && Map.Mode == mode
                && Map.MenuContainer.transform.localPosition == new Vector3(695, -100, 0), 900));
            EngineLoop.RunFrames(10);
        }

        /// <summary>The world map's row of the area (Area001, ...) and the dungeon row under it, once shown.</summary>
        public static GameObject MapRow(string path)
        {
            var menu = Map.MenuManager.transform;
            Assert.True(EngineLoop.RunUntil(() => menu.FindChild(path) != null && menu.FindChild(path).gameObject.activeInHierarchy, 600));
            return menu.FindChild(path).gameObject;
        }

        /// <summary>
        /// In the dungeon, walks the floor's route to its stairs with the arrow keys (they step straight: the route
        /// avoids diagonal steps), striking what stands in the way, until the stair dialog opens.
        /// </summary>
        public static void WalkToStairs()
        {
            var map = RogueEngine.Instance.mapManager;
            POINT stairs = null;
            for (int x = 0; x < RogueLib.STATE.MapDefine.MAP_MAX_X; x++)
                for (int y = 0; y < RogueLib.STATE.MapDefine.MAP_MAX_Y; y++)
                    if (map.mapArray[x, y].goalCommand.Contains("stairs")) stairs = new POINT(x, y);
            var stairDialog = GameManager.Instance._dialogStair;
            WalkTo(stairs, () => stairDialog.activeSelf);
            Assert.True(EngineLoop.RunUntil(() => stairDialog.activeSelf, 600));
        }

        /// <summary>In the dungeon, walks the floor's route to the point as WalkToStairs does, until the player stands there or done holds.</summary>
        public static void WalkTo(POINT goal, Func<bool> done)
        {
            var map = RogueEngine.Instance.mapManager;
            var walk = map.StepWalkableNow();
            PathFinder.Stepable straight = (from, to) => from.x != to.x && from.y != to.y ? 9999 : walk(from, to);
            var player = PlayerManager.Instance.playerClass;
            for (int step = 0; step < 60 && !done() && !player.position.Equals(goal.x, goal.y); step++)
            {
                Assert.True(EngineLoop.RunUntil(() => done() || (RogueEngine.Instance.phase == PHASE.PLAYER_ACTION_DECISION && GameManager.Instance.viewCommandList.Count == 0), 600));
                if (done()) break;
                var route = map.PathFinder.FindPath(new POINT(player.position.x, player.position.y), goal, 1000, straight);
                // An enemy in the way: the player strikes it until the way is free.
                if (route == null) { EngineLoop.QueueKey(KeyCode.Space, 3); EngineLoop.RunFrames(30); continue; }
                var next = route[0].x == player.position.x && route[0].y == player.position.y ? route[1] : route[0];
                EngineLoop.QueueKey(next.x > player.position.x ? KeyCode.RightArrow : next.x < player.position.x ? KeyCode.LeftArrow : next.y < player.position.y ? KeyCode.UpArrow : KeyCode.DownArrow, 3);
                EngineLoop.RunFrames(30);
            }
        }

        /// <summary>A field of the object or one of its base classes, public or not: state the screens keep to themselves.</summary>
        public static T Field<T>(object o, string name)
        {
            for (var t = o.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(o);
            }
        }
    }
}
