/*
 * Runs the boot scene. It picks the web API server from the Steam beta branch, with an optional
 * developer override, then applies screen and sound settings and plays two logo fades. It then
 * logs in and downloads the index, the bootstrap script and every bucket file before changing to
 * the title scene. Start is a coroutine, and its early exits (Pirated.checkReady() failing, or a
 * Steam manager that never initialized) skip the login and the move to the title. MoveToTitle
 * polls two flags, one set when the logo sequence ends and one when the download chain ends, so
 * the title loads only after both. The developer menu pauses Start through developMenuOpened and
 * hands a chosen server over through Unity PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FileManager;
using Cfs;
using ConfirmDialog;
using RenriRia.CS;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using Steamworks;
using I2.Loc;
using UniRx;

public class InitializeManager : MonoSingleton<InitializeManager>
{
    public GameObject errorMessageObject;
    public GameObject errorExMessageObject;
    public GameObject errorExSuperMessageObject;
    public GameObject errorExStorageMessageObject;
    public Animation logoAnimation;
    public UISprite backSprite;
    public UILabel labelConnection;
    public GameObject lobiRec;
    public GameObject DevelopPanel;
    public GameObject smartBeat;
    public PellevoVoice voice;
    public UISprite ixtabexLogo;
    public UISprite pellevoLogo;
    /// <summary>
    /// Set by the logo sequence's OnComplete, about 5 seconds in; MoveToTitle waits on it.
    /// </summary>
    private bool IsCompleteAnimation = false;
    /// <summary>
    /// Set only when the last DownloadAll in the login callback emits; if that chain never
    /// finishes, MoveToTitle keeps waiting and the title scene is not loaded.
    /// </summary>
    private bool IsCompleteDownload = false;
    /// <summary>
    /// True while the developer main menu is open; Start spins on it before it reads the server
    /// override.
    /// </summary>
    private bool developMenuOpened = false;
    private bool piratedFlag = false;

    public Texture2D CursorTex;

    /// <summary>
    /// Seconds that three or more fingers have been held; it is reset only when they are released
    /// before reaching 3.
    /// </summary>
    private float touchTime = 0f;

    // Use this for initialization
    IEnumerator Start()
    {
        // カーソルオブジェクトを作成
        Cursor.SetCursor(CursorTex, new Vector2(20, 12), CursorMode.Auto);

        // 画像キャッシュ削除
        Managers.ClearAllCacheData();

        // ワンショットセーブデータ削除
        OneShotData.DeleteData();

        // ロゴ非表示化
        ixtabexLogo.gameObject.SetActive(false);
        pellevoLogo.gameObject.SetActive(false);

        // ブランチ設定の読み込み
        string appBetaName = string.Empty;
        // Fills appBetaName with the current Steam beta branch, up to 128 characters; "alpha"
        // selects development, "beta" staging, and any other name, including none, production.
        Steamworks.SteamApps.GetCurrentBetaName(out appBetaName, 128);
        bool isDevelop = false;
        switch (appBetaName)
        {
            // 開発環境
            case "alpha":
                Configure.Parse("Dev=true");
                DevelopPanel.SetActive(true);
                isDevelop = true;
                WebApiManager.WEBAPI_URL = Configure.Get("Url.WebAlphaApi");
                WebApiManager.WEBAPI_ENV = "develop";
                break;
            // ステージング環境
            case "beta":
                Configure.Parse("Dev=false");
                WebApiManager.WEBAPI_URL = Configure.Get("Url.WebBetaApi");
                WebApiManager.WEBAPI_ENV = "staging";
                break;
            // 本番環境
            default:
                Configure.Parse("Dev=false");
                WebApiManager.WEBAPI_URL = Configure.Get("Url.WebApi");
                WebApiManager.WEBAPI_ENV = "default";
                break;
        }


        // 開発ブランチでは開発用メニューを選べるように少し待つ
        if (isDevelop)
        {
            // Only on alpha: two seconds in which the develop panel's button can be pressed before
            // Start moves on.
            yield return new WaitForSeconds(2.0f);
        }

        // 開発用メニューの選択中は以下をスキップし開発用メニューが閉じたら再開
        while (developMenuOpened) yield return 0;

        // 開発用メニューの非表示
        DevelopPanel.SetActive(false);

        // 開発モード中でサーバーを切り替えている場合は開発用メニューの接続先を使用
        if (Configure.GetBool("Dev", false))
        {
            // Written by SetConnection from the developer menu; both values must be non-empty for
            // the override to replace the branch URL.
            string webApi = UnityEngine.PlayerPrefs.GetString("Url.WebApi");
            string webApiEnv = UnityEngine.PlayerPrefs.GetString("Url.WebApiEnv");
            if (!string.IsNullOrEmpty(webApi) && !string.IsNullOrEmpty(webApiEnv))
            {
                Configure.Parse("Url.WebApi=" + webApi);
                WebApiManager.WEBAPI_URL = webApi;
                WebApiManager.WEBAPI_ENV = webApiEnv;
            }
        }

        // サーバーマーク表示
        if (WebApiManager.WEBAPI_ENV != "default")
        {
            // Shown for any environment other than production, e.g. staging or one chosen in the
            // developer menu.
            labelConnection.text = string.Format("Connecting to [eb6534][b]{0} Server[/b][FFFFFF] : {1}", WebApiManager.WEBAPI_ENV, WebApiManager.WEBAPI_URL);
            labelConnection.gameObject.SetActive(true);
        }

        // 開発コンソール用のログ
        Debug.Log(String.Format("<b>[Server] {0} (Branch: {1})</b>", WebApiManager.WEBAPI_URL, WebApiManager.WEBAPI_ENV));

        // 画面設定
        var fullscreen = RenriRia.CS.PlayerPrefs.GetBool("setting_full_screen", true);
        // Keeps the current resolution and only applies the saved full-screen choice (default
        // true) at 60 Hz.
        Screen.SetResolution(Screen.width, Screen.height, fullscreen, 60);

        // VSync
        QualitySettings.vSyncCount = 1;

        RenriRia.CS.PlayerPrefs.SetBool("notification_mission", false);

        //
        // ピラッティングチェック（ワンテンポ遅いが、ここで確認する）
        //
        if (!Pirated.checkReady())
        {
            piratedFlag = true;
            // Ends Start here, so no login, no download and no MoveToTitle run.
            yield break;
        }

        Configure.Condition("Dev", () =>
        {
            // 永遠に眠らない設定
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        });

        checkMigration();

        // ロゴアニメーション
        var complete = false;
        // Timeline: first logo fades in over 0–0.5 s, holds to 1.5, fades out by 2.0, pauses to
        // 3.0, and the second logo fades in by 3.5, where complete is set; it then holds to 4.5
        // and fades out by 5.0, when IsCompleteAnimation is set.
        var sequence = DOTween.Sequence();
        sequence.Append(FadeIn(pellevoLogo, 0.5f));
        sequence.AppendInterval(1.0f);
        sequence.Append(FadeOut(pellevoLogo, 0.5f));
        sequence.AppendInterval(1.0f);

        sequence.Append(FadeIn(ixtabexLogo, 0.5f));
        sequence.AppendCallback(() => { complete = true; });
        sequence.AppendInterval(1.0f);
        sequence.Append(FadeOut(ixtabexLogo, 0.5f));

        sequence.OnComplete(() => IsCompleteAnimation = true);

        while (!complete) yield return null;

        // Start only waited for complete at 3.5 s, so on this exit the second logo still fades
        // out, but no login, volume setup or title move happens.
        if(!SteamManager.s_EverInitialized)
        {
            yield break;
        }

        // ログイン
        MonoAutoSingleton<WebApiManager>.Instance.Login(() =>
        {
            // LEVEL Setupを行う ここから
            // 以下はDevのみ表示するアラートのセットアップ
            Configure.Condition("Dev", () =>
            {
                labelConnection.text += "\n開発者モード: ON\n";
                labelConnection.text += "DL: " + Configure.Get("Url.Download") + "\n";
                if (UserData.Instance.TimeTravel)
                {
                    labelConnection.text += "[ff0000]タイムトラベルモード: ON[ffffff]\n";
                }
            });
            // 以下は一番最後にセットアップしておくBootSequence
            RenriRia.CS.PlayerPrefs.SetBool("boot_sequence", true);

            RenriRia.CS.PlayerPrefs.SetBool("is_view_tips", false);
            RenriRia.CS.PlayerPrefs.SetBool("is_view_info", false);

            RenriRia.CS.PlayerPrefs.SetInt("home_redirect", 0);
            RenriRia.CS.PlayerPrefs.Flush();
            // The language is set from the Steam game language only when first_boot reads true or
            // is unset.
            if (RenriRia.CS.PlayerPrefs.GetBool("first_boot", true))
            {
                SetLanguage();
            }

            // ファイルシステムのセットアップ
            Caching.maximumAvailableDiskSpace = (long)Configure.GetInt("MaxCache", 1024) * 1024 * 1024;

            // getCFSPath returns the first existing cache folder or creates one.
            var cfsPath = getCFSPath();

            // The instance is also stored in _G.Cfs, which the third download step reads for its
            // file list.
            var cfs = _G.Cfs = new Cfs.Cfs(cfsPath, new Uri(Configure.Get("CfsClient", "http://static.cdn.example/")), Configure.Get("CfsHashClient"));
            FileDownloader downloader = MonoImortalSingleton<FileManager.FileDownloader>.instance;
            downloader.SetMode(FileManager.FileDownloaderMode.Normal);

            // The filter is assigned before any download starts.
            cfs.Filter = downloader.FilenameFilter;

            // Three steps in order: the index, then bootstrap.lua.txt alone, then, after that
            // script is loaded, every file key in the bucket; each SelectMany starts only when the
            // previous step emits.
            downloader.DownloadIndex()
            .SelectMany(_ =>
            {
                downloader.AppendFile("bootstrap.lua.txt");
                return downloader.DownloadAll();
            })
            .SelectMany(_ =>
            {
                // The bootstrap script is loaded, through Language.GetFilename, before the full
                // file list is queued.
                ScriptMachine.Instance.LoadFile(Language.GetFilename("bootstrap.lua"));
                downloader.AppendFiles(_G.Cfs.bucket.Files.Keys);
                return downloader.DownloadAll();
            })
            .Subscribe(_ => IsCompleteDownload = true);
        });

        // 音量設定
        SoundManager.SetVolumeBGM(RenriRia.CS.PlayerPrefs.GetFloat("volumeBGM", SoundManager.Instance.DefaultVolumes[ExcelSoundLists.VOLUME_TYPE.BGM]));
        SoundManager.SetVolumeSE(RenriRia.CS.PlayerPrefs.GetFloat("volumeSE", SoundManager.Instance.DefaultVolumes[ExcelSoundLists.VOLUME_TYPE.SE]));
        SoundManager.SetVolumeVOICE(RenriRia.CS.PlayerPrefs.GetFloat("volumeVOICE", SoundManager.Instance.DefaultVolumes[ExcelSoundLists.VOLUME_TYPE.VOICE]));

        Steamworks.SteamUserStats.RequestCurrentStats();

        // Reached only when Start did not exit early; the login and download chain may still be
        // running at this point.
        StartCoroutine(MoveToTitle());
    }

    private IEnumerator MoveToTitle()
    {
        // アニメーション、ダウンロードが終わっていたら
        while (!IsCompleteAnimation || !IsCompleteDownload)
        {
            yield return null;
        }
        MonoImortalSingleton<SceneChanger>.instance.ChangeScene("01_Title", new SceneChangerOption() { NoEyeCatch = true }).Subscribe();
    }

    private string getCFSPath()
    {
        // Candidates are tried in this order: beside and above the data folder first, then the
        // persistent and temporary cache folders; the first that exists wins.
        var paths = new List<string>
        {
            Application.dataPath + "/../cfs",
            Application.dataPath + "/../../cfs",
            Application.dataPath + "/cfs",
            Application.persistentDataPath + "/cfs",
            Application.persistentDataPath + "/../cfs",
            Application.persistentDataPath + "/../../cfs",
            Application.temporaryCachePath + "/cfs",
            Application.temporaryCachePath + "/../cfs",
            Application.temporaryCachePath + "/../../cfs",
        };
        foreach (var path in paths)
        {
            if (System.IO.Directory.Exists(path))
            {
                return path;
            }
        }

        // When none exists, a folder beside the data folder is created; unlike the candidates,
        // this path ends with a slash.
        var defaultPath = Application.dataPath + "/../cfs/";
        Debug.LogError("Couldnt find a valid CFS folder, create one : " + defaultPath);
        System.IO.Directory.CreateDirectory(defaultPath);
        return defaultPath;
    }

    void Update()
    {
        // 3本指以上でタッチすると画面が緑
        if (Input.touchCount > 2)
        {
            // A held touch with three or more fingers turns the background green and adds up the
            // held time.
            backSprite.color = new Color(0.0f, 1.0f, 0.0f, 0.99f);
            touchTime += Time.deltaTime;
        }
        else
        {
            // Releasing before 3 seconds restores white and resets the timer; after 3 seconds the
            // timer is no longer reset, so the green stays.
            if (touchTime < 3.0f)
            {
                backSprite.color = new Color(1.0f, 1.0f, 1.0f);
                touchTime = 0.0f;
            }
        }

        // Example: after 3 s of holding, AutoLoadFlag is cleared, and it is cleared again on every
        // later frame.
        if (touchTime >= 3.0f)
        {
            Managers.AutoLoadFlag = false;
        }
    }

    private void checkMigration()
    {
        // ここにバージョンアップマイグレーションを埋め込む。
        // ただし、プリファレンスに書くのは軽い処理のみと心得よ。
        int version = RenriRia.CS.PlayerPrefs.GetInt("migrate_version", 0);

        // Each migration step runs only at its stored version and then raises migrate_version, so
        // it runs once per installation; version 0 resets area_info_20100 and moves to 1.
        if (version == 0)
        {
            if (RenriRia.CS.PlayerPrefs.GetInt("area_info_20100", 0) > 0)
            {
                RenriRia.CS.PlayerPrefs.SetInt("area_info_20100", 0);
            }
            RenriRia.CS.PlayerPrefs.SetInt("migrate_version", 1);
            RenriRia.CS.PlayerPrefs.Flush();
        }
    }

    public void OnDevelopMenuButtonPushed()
    {
        // Holds Start in its developMenuOpened loop until the main menu's OnClose clears the flag.
        developMenuOpened = true;

        var target_camera = "Camera";
        var mainMenu = DebugPanel.Create("開発メニュー", GameObject.Find(target_camera));
        mainMenu.AddButton("接続先選択", () =>
        {
            mainMenu.Show(false);
            var menu = DebugPanel.Create("接続先選択", GameObject.Find(target_camera));
            StartCoroutine(
                DfangUtil.HttpRequestInCoroutine("http://static.cdn.example/host_list.txt",
                (result) =>
                {
                    // Each line of the host list is read as "name,host"; lines with fewer than two
                    // comma fields are skipped and extra fields are ignored.
                    foreach (var line in result.Split('\n'))
                    {
                        var row = line.Trim().Split(',');
                        if (row.Length < 2) continue;
                        menu.AddButton(row[0], () =>
                        {
                            // The choice takes effect when Start resumes and reads the stored
                            // values.
                            SetConnection(row[0], row[1]);

                            menu.Close();
                        });
                    }
                })
            );

            // Closing the server list shows the main menu again, which must itself be closed
            // before Start continues.
            menu.OnClose = () => mainMenu.Show();
        });
        mainMenu.AddButton("キャッシュ削除", () =>
        {
            WebApiManager.Clear();
            SoundManager.StopBGM();
            // Reloading 00_Initialize restarts this whole boot sequence.
            SceneManager.LoadScene("00_Initialize");
        });
        mainMenu.AddButton("開発モードOFF", () =>
        {
            var data = new JObject();
            data["device_id"] = RenriRia.CS.PlayerPrefs.GetString("DeviceId");
            WebApiManager.Instance.Request("unset_role", data, (res) =>
            {
                CommonDialog.Instance.Open("Dev解除", "Dev設定を解除しました。このままアプリを終了させて下さい。");
                mainMenu.gameObject.SetActive(false);
            });
        });
        mainMenu.AddButton("PlayerPrefs全消し", () =>
        {
            UnityEngine.PlayerPrefs.DeleteAll();
            RenriRia.CS.PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("00_Initialize");
        });
        mainMenu.OnClose = () => developMenuOpened = false;
    }

    private void SetConnection(string env, string host)
    {
        // Example: "Prod" or "Production" stores "default", which hides the server label;
        // "Staging" stores "staging".
        UnityEngine.PlayerPrefs.SetString("Url.WebApiEnv", (env == "Prod" || env == "Production") ? "default" : env.ToLower());
        UnityEngine.PlayerPrefs.SetString("Url.WebApi", host);
    }

    private void SetLanguage()
    {
        string gameLanguage = Steamworks.SteamApps.GetCurrentGameLanguage();
        // Only the exact Steam value "japanese" selects Japanese; every other language gets
        // English.
        if (gameLanguage == "japanese")
        {
            LocalizationManager.CurrentLanguage = "Japanese";
        }
        else
        {
            LocalizationManager.CurrentLanguage = "English";
        }
    }

    public Tweener FadeOut(UISprite sprite, float duration)
    {
        // On completion the alpha is forced to 0 and the sprite is deactivated.
        return DOTween.To(() => sprite.alpha, x => sprite.alpha = x, 0f, duration)
            .OnComplete(() =>
            {
                sprite.alpha = 0;
                sprite.gameObject.SetActive(false);
            });
    }

    public static Tweener FadeIn(UISprite sprite, float duration)
    {
        return DOTween.To(() => sprite.alpha, x => sprite.alpha = x, 1f, duration)
            .OnStart(() =>
            {
                // Resets the alpha to 0 and activates the sprite when the tween starts, so it
                // fades from invisible even after Start hid it.
                sprite.alpha = 0;
                sprite.gameObject.SetActive(true);
            });
    }
}
