using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    [Collection("Engine")]
    public class GameSceneTests
    {
        readonly ITestOutputHelper output;

        static string DataDir()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "data", Configure.Filename))) return Path.Combine(dir.FullName, "data");
            }
            throw new DirectoryNotFoundException("data/" + Configure.Filename);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public GameSceneTests(ITestOutputHelper output)
        {
            this.output = output;
            EngineLoop.Reset();
            WebApiManager.Clear();
            EngineLoop.SetFolders(DataDir(), Path.Combine(Path.GetTempPath(), "GameSceneTests", Guid.NewGuid().ToString("N")));
            Host.Program.SetSteamUser();
            Host.Scenes.Register();
            var port = FreePort();
            new Thread(() => GameServer.Program.Main(new[] { port.ToString(), DataDir() })) { IsBackground = true }.Start();
            Thread.Sleep(500);
            Configure.Parse(File.ReadAllText(Path.Combine(DataDir(), Configure.Filename)) + "\nUrl.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/");
        }

        [Fact]
        public void Explore()
        {
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            var titleReady = EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Title && WindowManager.IsScreenLocked(), 6000)
                && EngineLoop.RunUntil(() => !WindowManager.IsScreenLocked(), 6000);
            output.WriteLine("title ready " + titleReady);
            EngineLoop.Exceptions.Clear();

            // What HomeManager.GotoGame and nextScene set before changing to the dungeon.
            RenriRia.CS.PlayerPrefs.SetInt("dungeon_id", 101);
            var done = false;
            WebApiManager.Instance.Request("game/start", new JObject { ["dungeon_id"] = 101 }, res =>
            {
                GameManagerParam.Instance.StageDropFangs = RenriRia.CS.JsonUtil.Deserialize<System.Collections.Generic.List<RogueLib.MAP.Spawn.Enemys.StageDropFang>>(res["drop_fangs"]);
                DungeonInData.WriteData(101);
                done = true;
            });
            output.WriteLine("start " + EngineLoop.RunUntil(() => done, 600));
            Host.Scenes.ChangeScene(Host.Scenes.Game);
            var ok = EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Game && GameManager.HasInstance && GameManager.Instance.IsRunMainLoopFlag, 3000);
            output.WriteLine("game " + ok + " scene " + EngineLoop.CurrentScene + " progress " + (GameManager.HasInstance ? GameManager.Instance.progressNumber : -1));
            output.WriteLine("first " + RogueLib.MapManager.Instance.GetFirstStageId(101) + " loaded " + RogueLib.MapManager.Instance.LoadedStageId + " " + RogueLib.MapManager.Instance.StageLoaded + " sd " + (StageDataManager.Instance.GetStageData(1001) != null));
            foreach (var n in RogueLib.EnemyManager.Instance.actionList) output.WriteLine("enemy " + n + " " + RogueLib.EnemyManager.Instance.enemyClasses[n].excelId + " " + RogueLib.EnemyManager.Instance.enemyClasses[n].mimeticExcelId);
            foreach (var n in RogueLib.EnemyManager.Instance.spawnList) output.WriteLine("spawn " + n);
            foreach (var e in EngineLoop.Exceptions.GroupBy(e => e.StackTrace).Select(g => g.First()).Take(15)) output.WriteLine(e.ToString());
        }
    }
}
