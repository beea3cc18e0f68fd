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
        public HostTests()
        {
            TestData.NewStart("HostTests");
            // UserData outlives a test, so it is reset here: a stop at the check must leave it not
            // ready.
            RenriRia.CS.Singleton<UserData>.Instance.IsReady = false;
        }

        [Fact]
        public void PlainStartStopsAtThePiracyCheckWithoutALoginRequest()
        {
            // Where the game server would be, a listener that only counts what reaches it.
            var port = TestData.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var requests = 0;
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    // GetContext throws once the listener stops, which ends this loop. A request
                    // is counted after its empty answer is closed.
                    try { listener.GetContext().Response.Close(); } catch (Exception) { return; }
                    Interlocked.Increment(ref requests);
                }
            });
            try
            {
                // The game server and the content store both point at the counting listener, so
                // any login or download would be counted.
                Configure.Parse("Url.WebApi=http://127.0.0.1:" + port + "\nCfsClient=http://127.0.0.1:" + port + "/cfs/");

                EngineLoop.LoadScene(Host.Scenes.Initialize);
                // 600 frames give the start time to send a request, if it were going to.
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
            TestData.StartServer();
            // A first start: the client's content store (in the new persistent folder) is empty.
            var store = Path.Combine(Application.persistentDataPath, "cfs", "local");
            // A fresh persistent folder means every file below must come from a download, not from
            // an earlier run.
            Assert.False(Directory.Exists(store));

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
            // Every file of the server's bucket is in the client's store as served (the empty sound list too).
            var served = Path.Combine(TestData.Dir, "cfs", "local");
            var files = Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(Path.Combine(served, "index.json")));
            Assert.Contains(files, f => (string)f["Filename"] == "sound_list.pb");
            // Byte for byte equal means each file was stored exactly as served.
            Assert.All(files, f => Assert.Equal(File.ReadAllBytes(Path.Combine(served, (string)f["Filename"])), File.ReadAllBytes(Path.Combine(store, (string)f["Filename"]))));
        }

        [Fact]
        public void AStoredFileChangedAtTheSameSizeIsFetchedAgainOnTheNextStart()
        {
            TestData.StartServer();
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            // The stored master file is not the one the index names, at the same size (the server changed it since).
            var persistent = Application.persistentDataPath;
            var stored = Path.Combine(persistent, "cfs", "local", "area_data.pb");
            var bytes = File.ReadAllBytes(stored);
            // Flipping the lowest bit of the first byte keeps the size but changes the contents,
            // for example 0x41 becomes 0x40.
            bytes[0] ^= 1;
            File.WriteAllBytes(stored, bytes);

            // The new start keeps the same persistent folder, so the store finds the changed file.
            TestData.NewStartWith(persistent);
            TestData.StartServer();
            Assert.True(Host.Scenes.StartBehindCheck(6000));
            // The file was fetched again although its size matched, so the store goes by contents,
            // not size alone.
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestData.Dir, "cfs", "local", "area_data.pb")), File.ReadAllBytes(stored));
        }
    }
}
