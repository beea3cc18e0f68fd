using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class HostTests
    {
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

        public HostTests()
        {
            EngineLoop.Reset();
            WebApiManager.Clear();
            RenriRia.CS.Singleton<UserData>.Instance.IsReady = false;
            EngineLoop.SetFolders(DataDir(), Path.Combine(Path.GetTempPath(), "HostTests", Guid.NewGuid().ToString("N")));
            // The settings file, as read at the program's start (Configure may have been read before the folders were set).
            Configure.Parse(File.ReadAllText(Path.Combine(DataDir(), Configure.Filename)));
            Host.Program.SetSteamUser();
            Host.Scenes.Register();
        }

        [Fact]
        public void PlainStartStopsAtThePiracyCheckWithoutALoginRequest()
        {
            // Where the game server would be, a listener that only counts what reaches it.
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var requests = 0;
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    try { listener.GetContext().Response.Close(); } catch (Exception) { return; }
                    Interlocked.Increment(ref requests);
                }
            });
            try
            {
                Configure.Parse("Url.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/");

                EngineLoop.LoadScene(Host.Scenes.Initialize);
                EngineLoop.RunFrames(600);

                Assert.Equal(0, requests);
                Assert.Equal(WebApiState.NONE, WebApiManager.State);
                Assert.False(RenriRia.CS.Singleton<UserData>.Instance.IsReady);
                Assert.Equal(Host.Scenes.Initialize, EngineLoop.CurrentScene);
            }
            finally
            {
                listener.Stop();
                listener.Close();
            }
        }

        [Fact]
        public void StartBehindTheCheckAtTitleReachesHomeWithThePlayersData()
        {
            var port = FreePort();
            new Thread(() => GameServer.Program.Main(new[] { port.ToString(), DataDir() })) { IsBackground = true }.Start();
            Thread.Sleep(500);
            Configure.Parse("Url.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/");

            Assert.True(Host.Scenes.StartBehindCheck(6000));
            Host.Scenes.ChangeScene(Host.Scenes.Title);
            Assert.True(Host.Scenes.TouchTitle(6000));
            Assert.True(EngineLoop.RunUntil(() => EngineLoop.CurrentScene == Host.Scenes.Home && HomeManager.HasInstance, 6000));
            EngineLoop.RunFrames(60);

            var user = RenriRia.CS.Singleton<UserData>.Instance;
            Assert.True(user.IsReady);
            Assert.Equal(WebApiState.LOGINED, WebApiManager.State);
            Assert.Equal(100001, user.UserCode);
            Assert.Equal(5000, user.Gold);
            Assert.Equal(Host.Scenes.Home, EngineLoop.CurrentScene);
        }
    }
}
