using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class JobsBTests
    {
        static string DataDir()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "data", Configure.Filename))) return Path.Combine(dir.FullName, "data");
            }
            throw new DirectoryNotFoundException("data/" + Configure.Filename);
        }

        public JobsBTests()
        {
            EngineLoop.Reset();
            WebApiManager.Clear();
            EngineLoop.SetFolders(DataDir(), Path.Combine(Path.GetTempPath(), "JobsBTests", Guid.NewGuid().ToString("N")));
            Host.Program.SetSteamUser();
            Host.Scenes.Register();
            Host.FramesB.Register();

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new Thread(() => GameServer.Program.Main(new[] { port.ToString(), DataDir() })) { IsBackground = true }.Start();
            Thread.Sleep(300);
            Configure.Parse("Url.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/\nCfsHashClient=local\nWebApiManager.UseAes=false");

            // Behind the check, from the title to the home screen, as the player goes.
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance && !WindowManager.IsScreenLocked(), 6000));
            Host.FramesB.Home();
            EngineLoop.RunFrames(30);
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
            home.OpenItemBox();
            Assert.True(EngineLoop.RunUntil(() => home.GetComponentsInChildren<ItemBoxItemManager>(true).Any(r => r.name == "Item:1"), 600));
            EngineLoop.RunFrames(10);
            var row = home.GetComponentsInChildren<ItemBoxItemManager>(true).First(r => r.name == "Item:1");
            Assert.Equal("Stamina Potion", row.itemName.text);
            Assert.Equal("×3", row.itemNum.text);

            UICamera.Notify(row.useButton.gameObject, "OnClick", null);
            EngineLoop.RunFrames(30);

            Assert.Contains("USE_ITEM_STAMINA_ALREADY_MAX", EngineLoop.DumpScreen());
            Assert.Equal(3, (int)ServerState()["stack_items"].First(i => (int)i["StackItemId"] == 1001)["Num"]);
        }

        [Fact]
        public void MissionsListTheServersQuests()
        {
            var home = MonoSingleton<HomeManager>.Instance;
            home.OpenMissionButton();
            Assert.True(EngineLoop.RunUntil(() => home.GetComponentsInChildren<QuestItemManager>(true).Count(r => r.name.StartsWith("Quest:")) == 2, 600));
            EngineLoop.RunFrames(10);
            var rows = home.GetComponentsInChildren<QuestItemManager>(true).Where(r => r.name.StartsWith("Quest:")).OrderBy(r => r.name).ToArray();
            Assert.Equal(new[] { "Win a duel", "Clear a dungeon" }, rows.Select(r => r.itemName.text));
            Assert.All(rows, r => Assert.Equal("System:QUEST_ACHIEVE_RATE", r.bottomLabel.text));
            Assert.Contains("RibbonTitle [UILabel] text=\"Beginner\"", EngineLoop.DumpScreen());
        }
    }
}
