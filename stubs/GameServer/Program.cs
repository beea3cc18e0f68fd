// Stand-in for the game server: the web API that WebApiManager posts JSON to (WEBAPI_URL + "/" + name,
// session cookie, plain JSON bodies: WebApiManager.UseAes=false) and the content store's download
// address (the Cfs bucket under "/cfs/"); under "/steam/" it also stands in for Steam's lobby service
// (Lobbies.cs), which every game client's Steam stand-in shares. Listens on 127.0.0.1 only.
// Usage: GameServer <port> [data dir]   (data dir: the repository's data/, found upward by default)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static class Program
    {
        const string SessionCookie = "game_session";

        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: GameServer <port> [data dir]");
                return 2;
            }
            var dataDir = args.Length > 1 ? Path.GetFullPath(args[1]) : FindDataDir();
            if (dataDir == null)
            {
                Console.Error.WriteLine("data/ not found; pass it as the second argument");
                return 2;
            }
            var seed = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var api = new Api(new MasterRows(Path.Combine(dataDir, "master")), seed);
            var cfsDir = Path.Combine(dataDir, "cfs");
            var lobbies = new Lobbies();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("GameServer on http://127.0.0.1:" + port + "/ (content store " + cfsDir + ")");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    lock (api)
                    {
                        Serve(context, api, lobbies, cfsDir);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        static string FindDataDir()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var data = Path.Combine(dir.FullName, "data");
                    if (Directory.Exists(Path.Combine(data, "master"))) return data;
                }
            }
            return null;
        }

        static void Serve(HttpListenerContext context, Api api, Lobbies lobbies, string cfsDir)
        {
            var request = context.Request;
            var response = context.Response;
            var path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
            // The Steam clients in a lobby ask for their callbacks every frame: those asks are not logged.
            if (path != "steam/callbacks") Console.WriteLine(request.HttpMethod + " /" + path);

            if (request.HttpMethod == "GET" && path.StartsWith("cfs/"))
            {
                ServeFile(response, cfsDir, path.Substring(4));
                return;
            }
            if (request.HttpMethod != "POST")
            {
                response.StatusCode = 404;
                return;
            }
            if (request.ContentType != null && request.ContentType.StartsWith("application/toydearune"))
            {
                // Enciphered bodies are not read here; the client is set to WebApiManager.UseAes=false.
                response.StatusCode = 415;
                return;
            }

            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var req = string.IsNullOrWhiteSpace(body) ? new JsonObject() : JsonNode.Parse(body) as JsonObject ?? new JsonObject();

            JsonObject res;
            if (path.StartsWith("steam/"))
            {
                res = lobbies.Call(path.Substring(6), req);
            }
            else if (path == "version" || path == "login" || path.StartsWith("analytics/"))
            {
                res = api.Call(path, req);
                if (path == "login")
                {
                    response.AppendHeader("Set-Cookie", SessionCookie + "=" + api.NewSession() + "; path=/");
                }
            }
            else if (request.Cookies[SessionCookie] == null || !api.UseSession(request.Cookies[SessionCookie].Value))
            {
                res = new JsonObject { ["error"] = "require_relogin", ["message"] = "Log in again." };
            }
            else
            {
                res = api.Call(path, req);
            }
            res["now"] = Api.Now();
            var bytes = Encoding.UTF8.GetBytes(res.ToJsonString());
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static void ServeFile(HttpListenerResponse response, string root, string relative)
        {
            var full = Path.GetFullPath(Path.Combine(root, relative));
            if (!full.StartsWith(Path.GetFullPath(root) + Path.DirectorySeparatorChar) || !File.Exists(full))
            {
                response.StatusCode = 404;
                return;
            }
            var bytes = File.ReadAllBytes(full);
            response.ContentType = relative.EndsWith(".json") ? "application/json" : "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
