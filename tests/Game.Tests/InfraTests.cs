using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class InfraTests
    {
        public InfraTests()
        {
            // Each test gets its own unique persistent folder, so no files kept by other runs are
            // seen.
            string persistent = Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N"));
            EngineLoop.SetFolders(TestData.Dir, persistent);
        }

        class NextSceneScript : MonoBehaviour
        {
            /// <summary>
            /// Static and never reset, so once set it stays true for the rest of the process.
            /// </summary>
            public static bool Started;
            void Start() { Started = true; }
        }

        [Fact]
        public void SceneChangeReachesNewSceneAndKeepsImmortalSingletons()
        {
            GameObject leftBehind = null;
            EngineLoop.RegisterScene("InfraA", () =>
            {
                new GameObject("SceneChanger").AddComponent<SceneChanger>();
                // An ordinary object, to show that the scene change destroys what is not kept.
                leftBehind = new GameObject("Ordinary");
            });
            EngineLoop.RegisterScene("InfraB", () => new GameObject("Next").AddComponent<NextSceneScript>());
            EngineLoop.LoadScene("InfraA");
            // One frame lets SceneChanger set its instance.
            EngineLoop.RunFrames(1);

            SceneChanger changer = SceneChanger.instance;
            bool done = false;
            // NoEyeCatch is set, so the change has to finish within 100 frames.
            changer.ChangeScene("InfraB", new SceneChangerOption { NoEyeCatch = true }).Subscribe(_ => done = true);
            Assert.True(EngineLoop.RunUntil(() => done, 100));

            Assert.True(NextSceneScript.Started);
            Assert.Equal("InfraB", EngineLoop.CurrentScene);
            // Unity's == treats a destroyed object as null even while the C# reference is still
            // set, so Assert.Null would not do here.
            Assert.True(leftBehind == null);
            Assert.True(changer != null);
            Assert.Same(changer, SceneChanger.instance);
            Assert.Equal(SceneChangerState.NONE, changer.State);
        }

        [Fact]
        public void ConfigureReadsShippedSettingsAndRunsConditionOnlyWhenTrue()
        {
            Assert.StartsWith("http://127.0.0.1:", Configure.Get("Url.WebApi"));
            Assert.StartsWith("http://127.0.0.1:", Configure.Get("CfsClient"));

            Configure.Parse("Infra.On=true\nInfra.Off=false");
            int runs = 0;
            Configure.Condition("Infra.On", () => runs++);
            Configure.Condition("Infra.Off", () => runs += 10);
            // A missing key runs nothing, like false. Since On adds 1, Off 10 and Missing 100, a
            // total of exactly 1 means only the true one ran, once.
            Configure.Condition("Infra.Missing", () => runs += 100);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void ContentStoreDownloadsIndexAndFileFromLocalAddress()
        {
            byte[] plain = Encoding.UTF8.GetBytes("print('hello')");
            byte[] packed;
            using (var memory = new MemoryStream())
            {
                using (var gzip = new GZipStream(memory, CompressionLevel.Optimal)) gzip.Write(plain, 0, plain.Length);
                packed = memory.ToArray();
            }
            // Hash and size are those of the bytes served. all.lua.txt is served gzipped with Attr
            // 1, and the test expects it back as plain text.
            string index = "[" +
                "{\"Filename\":\"bootstrap.lua.txt\",\"Hash\":\"" + FileManager.FileHash.CalcMD5(plain) + "\",\"Size\":" + plain.Length + ",\"Attr\":0}," +
                "{\"Filename\":\"all.lua.txt\",\"Hash\":\"" + FileManager.FileHash.CalcMD5(packed) + "\",\"Size\":" + packed.Length + ",\"Attr\":1}]";

            var listener = new HttpListener();
            int port = 0;
            // Random ports are tried up to 20 times. Start throws HttpListenerException when a
            // port is taken.
            for (int attempt = 0; attempt < 20; attempt++)
            {
                port = new System.Random().Next(20000, 60000);
                listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try { listener.Start(); break; } catch (HttpListenerException) { }
            }
            var served = Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is stopped or closed, and either way the
                    // loop ends.
                    try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    string path = context.Request.Url.AbsolutePath;
                    byte[] body = path == "/cfs/b1/index.json" ? Encoding.UTF8.GetBytes(index)
                        : path == "/cfs/b1/bootstrap.lua.txt" ? plain
                        : path == "/cfs/b1/all.lua.txt" ? packed : null;
                    context.Response.StatusCode = body == null ? 404 : 200;
                    if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                string folder = Path.Combine(Application.persistentDataPath, "cfs");
                var cfs = new Cfs.Cfs(folder, new Uri("http://127.0.0.1:" + port + "/cfs/"), "b1");
                bool indexed = false;
                cfs.DownloadIndex().Subscribe(_ => indexed = true);
                // No frames run between Subscribe and this check, so the index has to arrive
                // within Subscribe itself.
                Assert.True(indexed);
                Assert.Equal(2, cfs.bucket.Files.Count);
                Assert.False(cfs.Exists("bootstrap.lua.txt"));

                Cfs.DownloadProgress last = null;
                cfs.Download(cfs.bucket.Files.Keys.ToList()).Last().Subscribe(p => last = p);
                // Sizes count bytes as served: the 14 plain bytes plus the gzipped length, not the
                // unpacked length.
                Assert.Equal(plain.Length + packed.Length, last.LoadedSize);
                Assert.Equal(last.AllSize, last.LoadedSize);

                Assert.True(cfs.Exists("bootstrap.lua.txt"));
                Assert.Equal("print('hello')", cfs.GetString("bootstrap.lua.txt"));
                Assert.Equal("print('hello')", cfs.GetString("all.lua.txt"));
                // A second store on the same folder reads the kept index and files without the server.
                var again = new Cfs.Cfs(folder, new Uri("http://127.0.0.1:1/"), "b1");
                Assert.Equal("print('hello')", File.ReadAllText(again.LocalPathFromFile("all.lua.txt", true)));
            }
            finally
            {
                listener.Stop();
                listener.Close();
            }
        }
    }
}
