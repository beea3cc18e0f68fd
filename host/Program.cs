// The host: the part the engine plays in the real program. It sets the engine stand-in's folders,
// registers the scenes, loads the first one and runs frames, feeding the keys and clicks it is
// given. The engine stand-in prints the log; the screen is printed as text on request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        const string Usage =
@"usage: Host [--server] [--scene NAME] [--do ""CMD; CMD""] [--script FILE] [--frames N] [--screen]
  --server        also run the game server stand-in, on the port of Url.WebApi (data/Configure.txt)
  --scene NAME    start behind the piracy check: log in, set up the content store, load the
                  bootstrap script, then load NAME (01_Title goes on to the home screen by a touch)
  --do, --script  commands, separated by ';' or one a line in FILE:
                    frames N              run N frames
                    key KEYCODE [N]       press a key (UnityEngine.KeyCode name), held N frames
                    click PATH            click the object at PATH (as GameObject.Find names it)
                    click PATH#N          click the Nth (from 1) active object at PATH (of the siblings each name matches)
                    type PATH TEXT        type TEXT into the input field (UIInput) at PATH
                    mouse X Y             move the mouse to a screen position and click (hover, then a touch on the collider there)
                    until-scene NAME [N]  run frames until NAME is loaded (at most N)
                    screen                print the screen as text
  --frames N      frames to run after the commands (default 300)
  --screen        print the screen as text at the end
  --data DIR      the data folder (default: data/ of the repository)
  --persistent DIR  the persistent data folder (default: a new temporary folder)";

        public static int Main(string[] args)
        {
            string scene = null, data = null, persistent = null;
            bool server = false, screen = false;
            int frames = 300;
            var commands = new List<string>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--server": server = true; break;
                        case "--screen": screen = true; break;
                        case "--scene": scene = args[++i]; break;
                        case "--frames": frames = int.Parse(args[++i]); break;
                        case "--data": data = args[++i]; break;
                        case "--persistent": persistent = args[++i]; break;
                        case "--do": commands.AddRange(args[++i].Split(';')); break;
                        case "--script": commands.AddRange(File.ReadAllLines(args[++i])); break;
                        default: throw new ArgumentException(args[i]);
                    }
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            data = data ?? FindData();
            persistent = persistent ?? Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
            EngineLoop.SetFolders(data, persistent);
            SetSteamUser();
            if (server) StartServer(data);
            Scenes.Register();

            if (scene == null)
            {
                EngineLoop.LoadScene(Scenes.Initialize);
            }
            else
            {
                if (!Scenes.StartBehindCheck(6000))
                {
                    Console.Error.WriteLine("[host] login and download did not finish");
                    return 1;
                }
                Scenes.ChangeScene(scene);
                if (scene == Scenes.Title && !Scenes.TouchTitle(6000))
                {
                    Console.Error.WriteLine("[host] the title screen was not ready");
                    return 1;
                }
            }

            foreach (string command in commands) Run(command);
            EngineLoop.RunFrames(frames);
            if (screen) Console.Write(EngineLoop.DumpScreen());
            Console.WriteLine("[host] scene " + EngineLoop.CurrentScene + ", " + EngineLoop.Exceptions.Count + " exceptions" + (EngineLoop.QuitRequested ? ", quit" : ""));
            return 0;
        }

        /// <summary>The Steam user and friends the Steam stand-in reports, from the settings.</summary>
        public static void SetSteamUser()
        {
            Steamworks.SteamStandIn.SteamId = ulong.Parse(Configure.Get("Steam.Id", "0"));
            Steamworks.SteamStandIn.PersonaName = Configure.Get("Steam.PersonaName", string.Empty);
            Steamworks.SteamStandIn.GameLanguage = Configure.Get("Steam.Language", "english");
            // Steam.Friends: the user's friends, "id:name" each, separated by commas.
            Steamworks.SteamStandIn.Friends.Clear();
            foreach (string friend in Configure.Get("Steam.Friends", string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
                Steamworks.SteamStandIn.Friends[ulong.Parse(friend.Split(':')[0])] = friend.Split(':')[1];
            // Steam's lobby service: the game server stand-in's (Url.WebApi as it is at each call).
            Steamworks.SteamStandIn.LobbyService = () => Configure.Get("Url.WebApi") + "/steam/";
        }

        /// <summary>
        /// A click on go as NGUI's camera delivers a touch: the press, held for a frame (buttons
        /// read as held show it then) or for the given frames (a long press), the release, then the click.
        /// </summary>
        public static void Click(GameObject go, int frames = 1)
        {
            UICamera.Notify(go, "OnPress", true);
            EngineLoop.RunFrames(frames);
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
        }

        /// <summary>
        /// A click of the mouse at a screen position as NGUI's camera delivers a touch: the mouse moves there (the collider it
        /// leaves is hovered out, the one under the point hovered over), the button goes down over that collider, which is
        /// pressed; the frame after, the button is up, and after that frame's scripts the collider is released and clicked.
        /// </summary>
        public static void Touch(Vector3 at)
        {
            GameObject left = UICamera.hoveredObject;
            GameObject hit = UICamera.Raycast(at) ? UICamera.hoveredObject : null;
            if (hit != left)
            {
                UICamera.Notify(left, "OnHover", false);
                UICamera.Notify(hit, "OnHover", true);
            }
            EngineLoop.QueueClick(at);
            UICamera.Notify(hit, "OnPress", true);
            EngineLoop.RunUntil(() => EngineLoop.PendingInput == 0, 1000);
            Action release = null;
            release = () =>
            {
                EngineLoop.Updating -= release;
                UICamera.Notify(hit, "OnPress", false);
                UICamera.Notify(hit, "OnClick", null);
            };
            EngineLoop.Updating += release;
            EngineLoop.RunFrames(1);
        }

        static void Run(string command)
        {
            string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            switch (w[0])
            {
                case "frames":
                    EngineLoop.RunFrames(int.Parse(w[1]));
                    break;
                case "key":
                    EngineLoop.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w.Length > 2 ? int.Parse(w[2]) : 1);
                    EngineLoop.RunUntil(() => EngineLoop.PendingInput == 0, 1000);
                    break;
                case "click":
                    string path = command.Trim().Substring(5).Trim();
                    int hash = path.LastIndexOf('#');
                    GameObject go = hash > 0 && int.TryParse(path.Substring(hash + 1), out int nth) ? FindNth(path.Substring(0, hash), nth) : GameObject.Find(path);
                    if (go == null) Console.Error.WriteLine("[host] no active object " + path);
                    else Click(go);
                    EngineLoop.RunFrames(1);
                    break;
                case "type":
                    GameObject field = GameObject.Find(w[1]);
                    if (field == null) Console.Error.WriteLine("[host] no active object " + w[1]);
                    else field.GetComponent<UIInput>().value = string.Join(" ", w.Skip(2));
                    EngineLoop.RunFrames(1);
                    break;
                case "mouse":
                    Touch(new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f));
                    break;
                case "until-scene":
                    if (!EngineLoop.RunUntil(() => EngineLoop.CurrentScene == w[1], w.Length > 2 ? int.Parse(w[2]) : 6000))
                        Console.Error.WriteLine("[host] scene " + w[1] + " not reached");
                    break;
                case "screen":
                    Console.Write(EngineLoop.DumpScreen());
                    break;
                default:
                    Console.Error.WriteLine("[host] unknown command: " + command);
                    break;
            }
        }

        /// <summary>The Nth (from 1) active object at the path, where each name may match several siblings (rows of a list, reused ones too).</summary>
        static GameObject FindNth(string path, int n)
        {
            string[] names = path.Trim('/').Split('/');
            IEnumerable<Transform> found = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name == names[0]);
            foreach (string name in names.Skip(1)) found = found.SelectMany(t => t.Cast<Transform>()).Where(c => c != null && c.name == name);
            return found.Select(t => t.gameObject).Where(go => go.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        }

        static string FindData()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (File.Exists(Path.Combine(dir.FullName, "data", Configure.Filename))) return Path.Combine(dir.FullName, "data");
            throw new DirectoryNotFoundException("data/" + Configure.Filename);
        }

        /// <summary>Runs the game server stand-in on this machine, on the port the settings name.</summary>
        static void StartServer(string data)
        {
            int port = new Uri(Configure.Get("Url.WebApi")).Port;
            new Thread(() => GameServer.Program.Main(new[] { port.ToString(), data })) { IsBackground = true }.Start();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Console.Error.WriteLine("[host] the game server stand-in did not start on port " + port);
        }
    }
}
