using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

// The engine stand-in is one static world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// What the tests share: the repository's data folder (settings, content store) and a free
    /// loopback port for the game server stand-in.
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
    }
}
