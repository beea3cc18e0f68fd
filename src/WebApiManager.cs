/*
 * Sends game API calls to a backend over HTTP and routes the replies back to callers, Lua scripts
 * and shared user state. Callers use Request, which wraps the JSON body and passes it to
 * requestInCoroutine. That method queues a BufferData entry and shows a delayed networking dialog.
 * The single mainloop coroutine drains the queue one entry at a time, in FIFO order. For each
 * entry it optionally encrypts the body, sends it with the shared cookie jar, retries on failure,
 * and hands the reply text to the entry's callback. Login must run first: it walks version → login
 * → user/get_all, fills UserData and moves State from NONE to LOGINED.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;
using UniRx;

using RenriRia.CS;
using SLua;
using Steamworks;

/// <summary>
/// A singleton MonoBehaviour that is exposed to Lua. The static State, cookie jar, sequence counter
/// and URL are shared by every caller. The per-instance queue is only drained by the mainloop
/// coroutine that Awake starts.
/// </summary>
[CustomLuaClass]
public class WebApiManager : MonoAutoSingleton<WebApiManager> {
    /// <summary>
    /// One pending call: the endpoint path, the already serialized JSON body, and the callback that
    /// mainloop runs with the decoded response text.
    /// </summary>
    class BufferData {
        public System.Action<string> callback;
        public string apiName;
        public string data;
    }
    /// <summary>
    /// Filled by requestInCoroutine and emptied only by mainloop, so at most one request is in
    /// flight at a time.
    /// </summary>
    private readonly Queue<BufferData> requestQueue = new Queue<BufferData>();

    public static string WEBAPI_ENV = "default";
    /// <summary>
    /// Base address that every request is posted to. loginInCoroutine reassigns it when the
    /// server's redirect_version setting applies, so later requests go to the new host.
    /// </summary>
    public static string WEBAPI_URL = Configure.Get("Url.WebApi", "http://api-stage.example");
    public static readonly string MAINTENANCE_URL = Configure.Get("Url.WebPortal", null);

    /// <summary>
    /// When false, mainloop still dequeues entries but discards them without sending and without
    /// running their callbacks.
    /// </summary>
    public static bool IsUseNetwork = true;
    /// <summary>
    /// Reset to false after each successful version call. It is set to true only when the client
    /// version is at or above the server's redirect_version.
    /// </summary>
    public static bool IsRedirect = false;

    /// <summary>
    /// Read from Configure on every access, so a changed setting takes effect on the next polling
    /// frame. mainloop compares it against the seconds accumulated from Time.deltaTime.
    /// </summary>
    public static float HTTP_TIMEOUT {
        get{ return Configure.GetFloat("WebApiManager.Timeout", 15f); }
    }
    /// <summary>
    /// Chooses between the encrypted body with its custom Content-Type and plain UTF-8 JSON. It is
    /// re-read for each send attempt.
    /// </summary>
    private static bool UseAes {
        get{ return Configure.GetBool("WebApiManager.UseAes", true); }
    }
    /// <summary>
    /// The number of consecutive failed attempts allowed before mainloop stops and asks the player,
    /// through a dialog, before trying again.
    /// </summary>
    private static int RetryNum {
        get{ return Configure.GetInt("WebApiManager.RetryNum", 5); }
    }

    /// <summary>
    /// Runs before any static member is used, so State starts as NONE and the cookie jar and
    /// UserData start empty.
    /// </summary>
    static WebApiManager() {
        Clear();
        if(!UseAes) UnityEngine.Debug.LogWarning("WebApiManager initialized with UseAes=false!");
    }

    public static WebApiManager GetInstance() {
        return instance;
    }

    public static WebApiState State { get; private set; }

    /// <summary>
    /// Returns to the logged-out state. Login only proceeds from NONE, so this is what allows a
    /// fresh login. Stored cookies and UserData are dropped as well.
    /// </summary>
    public static void Clear() {
        State = WebApiState.NONE;
        cookie.Clear();
        RenriRia.CS.Singleton<UserData>.Instance.Clear();
    }

    public static string DeviceId;

    //Device ID is taken from the Steam ID
    void Awake() {
        CSteamID mySteamIDObject = new CSteamID();
        mySteamIDObject = SteamUser.GetSteamID();
        // The 64-bit ID is stored as its decimal string. BuildBackendUrl and the login request
        // send it as device_id.
        DeviceId = mySteamIDObject.m_SteamID.ToString();
        // Starts the one queue-draining loop. Requests queued before Awake stay in the queue until
        // this runs.
        StartCoroutine(mainloop());
    }

    /// <summary>
    /// A minimal cookie jar. It keeps one value per cookie name, and a later Set-Cookie with the
    /// same name overwrites the earlier one.
    /// </summary>
    private class Cookie {
        public Dictionary<string, string> Content = new Dictionary<string, string>();

        /// <summary>
        /// Only the name=value part before the first ';' is kept; attributes are dropped. For
        /// example, "sid=abc; Path=/" stores Content["sid"] = "abc". Because the header arrives as
        /// a dictionary, at most one set-cookie entry is seen per response.
        /// </summary>
        public void ParseResponseHeader(Dictionary<string, string> header) {
            foreach(var kv in header) {
                if(kv.Key.ToLower() == "set-cookie") {
                    var split = kv.Value.Split(new string[]{ ";" }, System.StringSplitOptions.None);
                    var datas = split[0].Split(new string[]{ "=" }, System.StringSplitOptions.None);
                    Content[datas[0]] = datas[1];
                }
            }
        }

        /// <summary>
        /// Builds the Cookie request header as "name=value;" pairs joined together, for example
        /// "sid=abc;lang=en;". With no cookies stored it returns an empty string.
        /// </summary>
        public override string ToString() {
            var ret = string.Empty;
            foreach(var kv in Content) {
                ret = ret + kv.Key + "=" + kv.Value + ";";
            }
            return ret;
        }

        public void Clear() {
            Content = new Dictionary<string, string>();
        }
    }
    private static readonly Cookie cookie = new Cookie();
    private static int sequence = 0;

    public static string BuildBackendUrl(string url, Dictionary<string, string> parameters = null) {
        url = (url.StartsWith("http")) ? url : WEBAPI_URL + url;
        var uri = new System.Uri(url);
        var builder = new System.UriBuilder(uri);
        builder.Host = uri.Host;
        if(builder.Port != 3000) {
            builder.Port = -1;
        }

        if(parameters != null) {
            parameters["device_id"] = DeviceId;
            // Any language other than the one named "Japanese" maps to "en".
            parameters["locale"] = I2.Loc.LocalizationManager.CurrentLanguage == "Japanese" ? "ja" : "en";
            var items = parameters.ToList().Select(x => string.Format("{0}={1}", x.Key, x.Value)).ToArray();
            builder.Query = string.Join("&", items);
        }
        return builder.Uri.ToString();
    }

    /// <summary>
    /// Runs for the life of the component. It polls once per frame while the queue is empty and
    /// otherwise processes one entry completely, including all retries, before dequeuing the next.
    /// </summary>
    private IEnumerator mainloop() {
        var rand = new System.Random();
        while(true) {
            if(requestQueue.Count <= 0) {
                yield return null;
                continue;
            }
            var buf = requestQueue.Dequeue();
            if(!IsUseNetwork) continue;

            // retryWait is the pause before a retry. After each retry dialog it grows by 1.5
            // times, capped at 4 seconds: 1, 1.5, 2.25, 3.375, then 4.
            var retryWait = 1f;
            var retryCount = 0;
            // Every goto retry lands here, so each attempt rebuilds the headers with the current
            // cookies and re-encodes the body. In AES mode each attempt therefore uses and
            // advances the next sequence number.
            retry:
            var headers = new Dictionary<string, string>();
            headers.Add("Cookie", cookie.ToString());
            byte[] data;
            if(UseAes) {
                headers.Add("Content-Type", "application/toydearune");
                // The encrypted payload takes the running sequence counter. It is incremented
                // after every encryption, across all requests and retries.
                data = WebApiManagerLib.WebAPIEncDec.Encrypt(buf.data, sequence);
                sequence++;
            }
            else {
                headers.Add("Content-Type", "application/json; charset=utf-8");
                data = System.Text.Encoding.UTF8.GetBytes(buf.data);
            }

            // After RetryNum failures the loop blocks until the player presses the dialog button.
            // It then waits retryWait, raises the wait for next time, and resets the count so
            // another RetryNum attempts can follow.
            if(retryCount >= RetryNum) {
                bool waiting = true;
                CommonDialog.Instance.Open(
                    I2.Loc.LocalizationManager.GetTranslation("Error_Network_Title"),
                    I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry"),
                    r => { waiting = false; },
                    I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label")
                );
                while(waiting) {
                    yield return null;
                }
                yield return new WaitForSeconds(retryWait);
                retryWait *= 1.5f;
                if(retryWait >= 4f) {
                    retryWait = 4f;
                }
                retryCount = 0;
            }
            // The body is posted to WEBAPI_URL plus "/" plus apiName. Any redirect applied during
            // login is therefore picked up here.
            using(var www = new WWW(WEBAPI_URL + "/" + buf.apiName, data, headers)) {
                var elapsedTime = 0f;
                // Polls once per frame. If the accumulated frame time reaches HTTP_TIMEOUT, the
                // poll stops even though the request has not completed.
                while(!www.isDone) {
                    elapsedTime += Time.deltaTime;
                    if(elapsedTime >= HTTP_TIMEOUT) break;

                    yield return null;
                }
                // A configurable fraction of attempts is treated as failed and retried on purpose.
                // With the default rate of 0 this never fires. The check comes before the timeout
                // and error checks, so it applies even to attempts that succeeded.
                if(rand.NextDouble() < Configure.GetFloat("WebApiManager.ErrorRate", 0f)) {
                    Debug.Log("Seudo error by WebApiError.ErrorRate");
                    retryCount++;
                    goto retry;
                }
                if(elapsedTime >= HTTP_TIMEOUT) {
                    Debug.LogWarning("timeout retryCount=" + retryCount);
                    // Forcing the count to RetryNum makes the next pass open the retry dialog at
                    // once, instead of silently retrying a timed-out call.
                    retryCount = RetryNum;
                    MonoAutoSingleton<AnalyticsManager>.Instance.Event("network", new Dictionary<string, string>{
                        {"name", "timeout"},
                        {"api", buf.apiName},
                        {"retry", retryCount.ToString()},
                    });
                    goto retry;
                }
                if(!string.IsNullOrEmpty(www.error)) {
                    Debug.LogWarning("<b>error " + www.error + " API:" + buf.apiName + "</b>\n" + buf.data);
                    var status = 0;
                    // The first three characters of the error string are parsed as the HTTP
                    // status. If they are not digits, status stays 0 and the default retry branch
                    // is taken.
                    int.TryParse(www.error.Substring(0, 3), out status);
                    switch(status) {
                        // These statuses are treated as server maintenance rather than as errors
                        // to retry.
                        case 502: //bad gateway
                        case 503: //service unavailable
                        case 405: //mtnc
                            MonoAutoSingleton<AnalyticsManager>.Instance.Event("network", new Dictionary<string, string>{
                                {"name", www.error},
                                {"api", buf.apiName},
                                {"retry", retryCount.ToString()},
                            });
                            // maintenance
                            var msg = I2.Loc.LocalizationManager.GetTranslation("Error_Network_Maintenance_Message");
                            if(RenriRia.CS.PlayerPrefs.GetString("user_no_text2", string.Empty) != string.Empty) {
                                msg = msg + "\n" + I2.Loc.LocalizationManager.GetTranslation("Error_Network_Maintenance_Message");
                            }
                            CommonDialog.Instance.Open(
                                I2.Loc.LocalizationManager.GetTranslation("Error_Network_Maintenance_Title"),
                                msg,
                                n => {
                                    Application.OpenURL(MAINTENANCE_URL);
                                    SceneChanger.instance.Reboot();
                                },
                                I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label")
                            );
                            // Ends the whole mainloop coroutine, so nothing else in the queue is
                            // sent. The dialog's button opens MAINTENANCE_URL and reboots the
                            // scene.
                            yield break;
                        default:
                            // Any other HTTP error counts as one failed attempt. The loop waits
                            // the current retryWait and then resends.
                            Debug.LogWarning("retryCount=" + retryCount);
                            retryCount++;
                            yield return new WaitForSeconds(retryWait);
                            goto retry;
                    }
                }
                // Only successful exchanges reach this point. The reported duration is the
                // accumulated frame time in seconds.
                MonoAutoSingleton<AnalyticsManager>.Instance.Event("network", new Dictionary<string, string>{
                    {"name", "metrics"},
                    {"api", buf.apiName},
                    {"duration", elapsedTime.ToString()},
                });

                // Cookies are stored before the reply is decoded, so the next request sends them
                // even if the callback throws.
                cookie.ParseResponseHeader(www.responseHeaders);
                string response;
                // The reply is decrypted only when the server labels it with the same custom
                // content type that is used for encrypted requests. Otherwise the raw text is
                // passed through.
                if(www.responseHeaders["CONTENT-TYPE"] == "application/toydearune") {
                    response = WebApiManagerLib.WebAPIEncDec.Decrypt(www.bytes);
                }
                else {
                    response = www.text;
                }
                buf.callback(response);
            }
        }
    }

    /// <summary>
    /// Applies piggy-backed state that the server attaches under "__push__" to any response. Each
    /// part is applied only if it is present.
    /// </summary>
    private void ProcessServerPush(PushData data) {
        if(RenriRia.CS.Singleton<UserData>.Instance == null) return;

        bool hasUpdate = false;
        if(data.QuestSummary != null) {
            RenriRia.CS.Singleton<UserData>.Instance.QuestSummary = data.QuestSummary;
            // The incoming summary replaces the old one. LastFound and LastAchieved are then
            // restored from locally saved prefs, because they are client-side markers.
            RenriRia.CS.Singleton<UserData>.Instance.QuestSummary.LastFound = RenriRia.CS.PlayerPrefs.GetInt("LastFound", 0);
            RenriRia.CS.Singleton<UserData>.Instance.QuestSummary.LastAchieved = RenriRia.CS.PlayerPrefs.GetInt("LastAchieved", 0);
            hasUpdate = true;
        }
        if(data.FriendSummary != null) {
            RenriRia.CS.Singleton<UserData>.Instance.FriendSummary = data.FriendSummary;
            RenriRia.CS.Singleton<UserData>.Instance.FriendChanged = true;
            hasUpdate = true;
        }
        // An empty or missing hash leaves the stored one as it is. It also does not count as an
        // update for the stamina refresh.
        if(!string.IsNullOrEmpty(data.CfsHash)) {
            RenriRia.CS.Singleton<UserData>.Instance.CfsHash = data.CfsHash;
        }
        // The home screen is refreshed only when the quest or friend data changed and a
        // HomeManager exists.
        if(hasUpdate && HomeManager.HasInstance) {
            HomeManager.instance.updateStaminaInfo(true);
        }
    }

    public class PushData {
        public UserData.QuestSummaryClass QuestSummary;
        public UserData.FriendSummaryClass FriendSummary;
        public string CfsHash;
    }

    /// <summary>
    /// Prepares the JSON body and sends it through requestInCoroutine. On success, the parsed reply
    /// runs through the push handling, clock check and Lua hook before onSuccess is called. When
    /// the server returns an error object, requestInCoroutine shows a dialog instead, and onSuccess
    /// never runs. The returned YieldInstruction lets coroutines wait for the whole exchange.
    /// </summary>
    public YieldInstruction Request(string apiname, JToken request, System.Action<JToken> onSuccess, System.Action<int> onError = null) {
        request = request ?? new JObject();
        // An id the caller already set is kept. Otherwise a new GUID is added, and it stays the
        // same for a "retry" resend because the serialized text is reused.
        if(request["transaction_uuid"] == null) {
            request["transaction_uuid"] = System.Guid.NewGuid().ToString();
        }

        if(Configure.GetBool("Dev", false)) {
            // In Dev mode the current time is sent in UTC, formatted as ISO 8601 with a trailing
            // Z.
            request["time_travel"] = System.DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'");
        }
        Configure.Condition("WebApiManager.DryRun", () => {
            request["dryrun"] = true;
        });

        return StartCoroutine(requestInCoroutine(apiname, JsonConvert.SerializeObject(request), r => {
            var data = JsonConvert.DeserializeObject<JToken>(r);
            if(data["__push__"] != null) {
                ProcessServerPush(data["__push__"].Deserialize<PushData>());
            }

            // Clock check: (server now − local now) − stored TimeDiff, truncated to whole minutes.
            // For example, a server time of 10:07 against a local time of 10:00 with TimeDiff 0
            // gives a drift of 7, which meets the default limit of 5, so a dialog is shown whose
            // button reboots the scene. It runs only once UserData is ready.
            if(data["now"] != null && RenriRia.CS.Singleton<UserData>.Instance.IsReady) {
                var timeDelta = System.DateTime.Parse((string)data["now"]) - System.DateTime.Now;
                var timeDrifting = timeDelta - RenriRia.CS.Singleton<UserData>.Instance.TimeDiff;
                int timeDriftingAbs;

                timeDriftingAbs = Mathf.Abs((int)timeDrifting.TotalMinutes);
                if(timeDriftingAbs >= Configure.GetInt("Network.AllowedTimeDrifting", 5)) {
                    Debug.LogError("Time drifting detected: " + timeDriftingAbs + "min");
                    var Title = I2.Loc.LocalizationManager.GetTranslation("Error_Network_Maintenance_Title");
                    var Label = I2.Loc.LocalizationManager.GetTranslation("Error_Network_TimeDrifting");
                    var RetryLabel = I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label");
                    CommonDialog.Instance.Open(
                                Title,
                                Label,
                                n => {
                                    SceneChanger.instance.Reboot();
                                },
                                RetryLabel
                            );
                }
            }

            // Lets Lua observe every successful call, with its name, the request and the parsed
            // reply, before the caller's handler runs.
            if(ScriptMachine.Instance != null) {
                ScriptMachine.Instance.ExecuteSafe("Hooks.OnRequest", apiname, request, data);
            }

            onSuccess(data);
        }, onError));
    }

    /// <summary>
    /// Rx wrapper that emits the reply once and then completes. Disposing the subscription does not
    /// cancel the request. Server errors are shown as dialogs and never reach OnError.
    /// </summary>
    public static IObservable<JToken> Request(string apiname, JToken request) {
        return Observable.Create<JToken>(
            observer => {
                MonoAutoSingleton<WebApiManager>.instance.Request(apiname, request, res => {
                    observer.OnNext(res);
                    observer.OnCompleted();
                });
                return Disposable.Empty;
            }
        );
    }

    /// <summary>
    /// Boxes the reply as object for callers on the Lua side.
    /// </summary>
    public static IObservable<object> RequestL(string apiname, JToken request) {
        return Request(apiname, request).Select(v => (object)v);
    }

    /// <summary>
    /// String-in, string-out form: the JSON text is parsed here, and the reply is returned as its
    /// JSON string.
    /// </summary>
    public static IObservable<object> RequestStrL(string apiname, string request) {
        Debug.Log(request);
        return Request(apiname, JToken.Parse(request)).Select(v => (object)v.ToString());
    }

    /// <summary>
    /// The networking dialog appears only if the reply has not arrived within 0.75 s, because the
    /// queued callback stops this coroutine when it finishes.
    /// </summary>
    private IEnumerator OpenNetworkDialog() {
        yield return new WaitForSeconds(0.75f);
        NetworkingDialog.Instance.Open();
    }

    /// <summary>
    /// Queues one request and yields until its callback has run. Both a success and a
    /// server-reported error count as finished.
    /// </summary>
    private IEnumerator requestInCoroutine(string apiName, string request, System.Action<string> onSuccess, System.Action<int> onError) {
        Coroutine coroutine = null;
        // The progress dialog is scheduled only after login, so the version and login calls run
        // without it.
        if(State == WebApiState.LOGINED) {
            coroutine = StartCoroutine(OpenNetworkDialog());
        }

        bool finished = false;
        // Requests wait here while a scene change is processing, so they are not queued
        // mid-transition.
        while(SceneChanger.Instance.State == SceneChangerState.PROCESSING) {
            yield return 0;
        }

        requestQueue.Enqueue(new BufferData{
            apiName = apiName,
            data = request,
            callback = (System.Action<string>)(text => {
                finished = true;
                if(coroutine != null) {
                    StopCoroutine(coroutine);
                }
                // The dialog is closed even if the delayed open was cancelled before it showed.
                NetworkingDialog.Instance.Close();
                finished = true;
                var textOutput = text;
                if(textOutput.Length > 200 && Configure.GetBool("WebApiManager.Log.Short", true)) {
                    textOutput = textOutput.Substring(0, 200) + "...";
                }

                var json = JsonConvert.DeserializeObject<JToken>(text);
                // A reply carrying an "error" field is handled here with a dialog and never
                // reaches onSuccess. Callers such as loginInCoroutine therefore see their result
                // left unchanged.
                if(json["error"] != null) {
                    switch((string)json["error"]) {
                    case "maintenance":
                        var message = (string)json["message"];
                        // Only after a login has stored the help-ID pref does the maintenance
                        // message get the extra translated line.
                        if(RenriRia.CS.PlayerPrefs.GetString("user_no_text2", string.Empty) != string.Empty) {
                            message = message + "\n" + I2.Loc.LocalizationManager.GetTranslation("Error_Network_Maintenance_Message");
                        }

                        var commonDialog = CommonDialog.Instance;
                        var LabelCommonDialog = I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label");
                        commonDialog.Open(
                                                        I2.Loc.LocalizationManager.GetTranslation("Error_Network_Title"),
                                                        message,
                                                        (System.Action<int>)(n => {
                                Application.OpenURL(MAINTENANCE_URL);
                                SceneChanger.instance.Reboot();
                            }),
                                                        LabelCommonDialog
                                                    );
                        break;
                    case "consistency":
                        commonDialog = CommonDialog.Instance;
                        LabelCommonDialog = I2.Loc.LocalizationManager.GetTranslation("Error_Network_Consistency_Label");
                        commonDialog.Open(
                                                        I2.Loc.LocalizationManager.GetTranslation("Error_Network_Title"),
                                                        StringManager.GetTranslatedMessage(json["message"].ToString()),
                                                        n => {
                                SceneChanger.instance.Reboot();
                            },
                                                        LabelCommonDialog
                                                    );
                        break;
                    case "retry":
                        commonDialog = CommonDialog.Instance;
                        LabelCommonDialog = I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label");
                        commonDialog.Open(
                                                        I2.Loc.LocalizationManager.GetTranslation("Error_Network_Title"),
                                                        StringManager.GetTranslatedMessage(json["message"].ToString()),
                                                        (System.Action<int>)(n => {
                                // Re-queues the same serialized body, including its
                                // transaction_uuid and the same callbacks, when the player
                                // confirms. The original coroutine has already finished.
                                StartCoroutine(requestInCoroutine(apiName, request, onSuccess, onError));
                            }),
                                                        LabelCommonDialog
                                                    );
                        break;
                    case "require_relogin":
                        commonDialog = CommonDialog.Instance;
                        LabelCommonDialog = I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label");
                        commonDialog.Open(
                                                        I2.Loc.LocalizationManager.GetTranslation("Error_Notice_Title"),
                                                        StringManager.GetTranslatedMessage(json["message"].ToString()),
                                                        n => {
                                SceneChanger.instance.Reboot();
                            },
                                                        LabelCommonDialog
                                                    );
                        break;
                    case "show_dialog":
                        // The message is used as a key: for example, "foo" looks up "System:FOO"
                        // for the body and "System:FOO_TITLE" for the title. If no title string
                        // exists, the generic notice title is used.
                        var name = "System:" + ((string)json["message"]).ToUpperInvariant();
                        // Optional format arguments for the message. When "args" is absent, an
                        // empty array is used.
                        var args = json.GetOrDefault<JArray>("args", new JArray(0));
                        var arraygs = args.Deserialize<object[]>();
                        var title = StringManager.GetString(name + "_TITLE");
                        if(string.IsNullOrEmpty(title)) {
                            title = I2.Loc.LocalizationManager.GetTranslation("Error_Notice_Title");
                        }
                        CommonDialog.Instance.Open(
                            title,
                            StringManager.T(name, arraygs),
                            (System.Action<int>)(n => {}),
                            "DEFAULT_CLOSE"
                        );
                        break;
                    default:
                        commonDialog = CommonDialog.Instance;
                        LabelCommonDialog = I2.Loc.LocalizationManager.GetTranslation("2002_Common_close");
                        commonDialog.Open(
                                                        I2.Loc.LocalizationManager.GetTranslation("Error_Notice_Title"),
                                                        StringManager.GetTranslatedMessage(json["message"].ToString()),
                                                        (System.Action<int>)(n => {}),
                                                        LabelCommonDialog
                                                    );
                        break;
                    }
                }
                else {
                    onSuccess(text);
                }
            })
        });

        while(!finished) {
            yield return null;
        }
    }

    /// <summary>
    /// Starts login only from the NONE state and returns null otherwise, including while a login is
    /// already under way. The state stays LOGINING until loginInCoroutine completes.
    /// </summary>
    public YieldInstruction Login(System.Action onSuccess = null) {
        if(State != WebApiState.NONE) {
            return null;
        }
        State = WebApiState.LOGINING;
        return StartCoroutine(loginInCoroutine(onSuccess));
    }

    /// <summary>
    /// The last user/get_all reply, deep-cloned, so GetAll can reuse it without another round trip.
    /// </summary>
    private static JToken cache_data_getall = null;

    /// <summary>
    /// Runs the login sequence: version, optional maintenance gate, optional redirect, login, then
    /// user/get_all. It stops early on a missing version reply or missing fang data, and in that
    /// case State stays LOGINING. onSuccess runs only after UserData is initialised and marked
    /// ready.
    /// </summary>
    private IEnumerator loginInCoroutine(System.Action onSuccess) {
        var user = RenriRia.CS.Singleton<UserData>.Instance;

        JToken result = null;

        yield return WebApiManager.Instance.Request("version", null, r => result = r);

        // An error reply is stopped in requestInCoroutine before the callback, so result stays
        // null here, and the error field is checked as well.
        if(result == null || result["error"] != null) {
            yield break;
        }
        IsRedirect = false;

        if(result["settings"] != null) {
            user.Settings = result["settings"].Deserialize<UserData.SettingsData>();
            foreach(var kv in result["settings"] as JObject) {
                // Each server setting is fed to Configure as a "key=value" line. Real newlines are
                // escaped to a literal "\n" so that each line stays a single line.
                Configure.Parse(kv.Key + "=" + ((string)kv.Value).Replace("\n", "\\n"));
            }
        }
        // A non-empty maintenance setting blocks login behind a dialog. Dev users may continue;
        // everyone else reboots.
        if(!string.IsNullOrEmpty(Configure.Get("maintenance", string.Empty))) {
            var message = Configure.Get("maintenance_message", string.Empty);
            var waitMaintenance = true;
            CommonDialog.Instance.Open(
                I2.Loc.LocalizationManager.GetTranslation("Error_Network_Maintenance_Title"),
                message,
                r => {
                    if(Configure.GetBool("Dev", false)) {
                        Debug.Log("You are dev, you can pass !");
                        waitMaintenance = false;
                    }
                    else {
                        SceneChanger.instance.Reboot();
                    }
                },
                I2.Loc.LocalizationManager.GetTranslation("Error_Network_Retry_Label")
            );
            while(waitMaintenance) {
                yield return 0;
            }
        }

        if(Configure.Get("redirect_version", null) != null && Configure.Get("redirect_to", null) != null) {
            var clientVersion = new System.Version(Configure.Get("Version", null));
            var redirectVersion = new System.Version(Configure.Get("redirect_version", null));

            // Clients at or above redirect_version switch WEBAPI_URL to redirect_to and repeat the
            // version call against the new host.
            if(clientVersion >= redirectVersion) {  //Redirect
                var redirect_to = Configure.Get("redirect_to", null);
                IsRedirect = true;
                WEBAPI_URL = redirect_to;

                yield return WebApiManager.Instance.Request("version", null, r => result = r);
            }
        }

        // Settings from the repeated version call replace those from the first host.
        if(IsRedirect) {
            user.Settings = result["settings"].Deserialize<UserData.SettingsData>();
            foreach(var kv in result["settings"] as JObject) {
                Configure.Parse(kv.Key + "=" + ((string)kv.Value).Replace("\n", "\\n"));
            }
        }

        JToken req = new JObject();
        req["device_id"] = DeviceId;
        req["device_name"] = SystemInfo.deviceName;
        req["device_model"] = SystemInfo.deviceModel;
        req["device_unique_identifier"] = SystemInfo.deviceUniqueIdentifier;
        req["os"] = SystemInfo.operatingSystem;
        req["platform"] = Configure.Get("Platform", "unknown");
        req["version"] = Configure.Get("Version", string.Empty);
        req["name"] = SteamFriends.GetPersonaName();
        yield return WebApiManager.Instance.Request("login", req, r => result = r);

        MonoAutoSingleton<AnalyticsManager>.Instance.Event("login", new Dictionary<string, string>{
            {"device_name", SystemInfo.deviceName},
            {"device_model", SystemInfo.deviceModel},
            {"os", SystemInfo.operatingSystem},
            {"platform", Configure.Get("Platform", "unknown")},
            {"local_role", (Configure.Get("Dev", null) != null) ? "dev" : string.Empty},
            {"version", Configure.Get("Version", string.Empty)},
        });
        // A missing id becomes 0. The other fields are cast directly from the reply.
        user.Id = result.GetOrDefault<int>("id", 0);

        user.InviteId = (string)result["invite_id"];
        user.UserCode = (int)result["user_code"];
        user.SecretCode = (string)result["secret_code"];
        user.Role = (string)result["role"];
        user.CreatedAt = System.Convert.ToDateTime((string)result["created_at"]);
        // The server's role decides Dev mode for the rest of the session. This enables time_travel
        // and the maintenance bypass.
        if(user.Role == "dev") {
            Configure.Parse("Dev=true");
        }
        else {
            Configure.Parse("Dev=false");
        }
        // A download URL set locally takes priority over the one the server supplies.
        if(Configure.Get("Url.Download", string.Empty) == string.Empty) {
            Configure.Parse("Url.Download=" + (string)result["downloader_url"]);
        }
        RenriRia.CS.PlayerPrefs.SetString("user_no_text", string.Empty + user.UserCode);
        // A stored help ID makes the maintenance messages in mainloop and requestInCoroutine add
        // an extra line.
        RenriRia.CS.PlayerPrefs.SetString("user_no_text2", "Help ID: " + user.SecretCode);

        RenriRia.CS.PlayerPrefs.SetBool("check_login_bonus", result["login_bonus"].ToObject<bool>());

        yield return Instance.Request("user/get_all", null, r => {
            result = r;
            cache_data_getall = r.DeepClone();
        } );

        // Without fang data, login stops before State becomes LOGINED.
        if(result["fangs"] == null || result["equip_fangs"] == null) {
            yield break;
        }
        if(result["solo_duel_playing"] != null && Configure.GetBool("Resume.Tower", false)) {
            RenriRia.CS.Singleton<UserData>.Instance.SoloDuelPlaying = (int)result["solo_duel_playing"];
        }
        if(!string.IsNullOrEmpty(user.Settings.LobiDisabled)) {
            Configure.Parse("Lobi.Rec=false");
        }
        // State is set before user.Init. From then on, requests show the networking dialog.
        State = WebApiState.LOGINED;
        user.Init(result);

        user.IsReady = true;

        if(onSuccess != null) {
            onSuccess();
        }
    }

    /// <summary>
    /// Reloads the user/get_all data into UserData. With useCache and a cached reply, no request is
    /// made.
    /// </summary>
    public YieldInstruction GetAll(System.Action onSuccess = null, bool useCache = false) {
        return StartCoroutine(getAllInCoroutine(onSuccess, useCache));
    }

    private IEnumerator getAllInCoroutine(System.Action onSuccess, bool useCache) {
        var user = RenriRia.CS.Singleton<UserData>.Instance;

        JToken result = null;

        // The cached path still waits one frame, so onSuccess is never called synchronously. It
        // uses the cached object itself, not a copy.
        if(useCache && cache_data_getall != null) {
            yield return null;
            result = cache_data_getall;
        }
        else {
            yield return Instance.Request("user/get_all", null, r => {
                result = r;
                cache_data_getall = result.DeepClone();
            });
        }

        if(result == null || result["fangs"] == null || result["equip_fangs"] == null) {
            yield break;
        }

        user.Fangs.Clear();
        user.Fangs.AddRange(result["fangs"].Deserialize<List<MonsterFang>>());
        var equipFangIdSets = result["equip_fangs"].Deserialize<List<List<int>>>();
        // Equipment sets arrive as lists of fang ids and are resolved against the freshly loaded
        // Fangs. The current set then fills EquipFangs.
        user.EquipFangSets = equipFangIdSets.Select(set => {
            return set.Select(id => user.FindFangById(id)).ToList();
        }).ToList();
        user.EquipFangs = user.EquipFangSets[user.CurrentEquipFangSet].ToArray();

        user.FriendPartyFangs = user.FriendParties.Select(ids => {
            return ids.Select(id => user.FindFangById(id)).ToArray();
        }).ToArray();
        if(result["presents"] != null) {
            user.Presents.Clear();
            user.Presents = result["presents"].Deserialize<List<UserData.Present>>();
            // Presents are sorted by ascending Id.
            user.Presents.Sort((a, b) => a.Id - b.Id);
        }

        user.UpdateEmerald(result);
        user.DungeonNo = (int)result["dungeon_no"];
        user.AreaNo = (int)result["area_no"];

        if(result["settings"] != null) {
            foreach(var kv in result["settings"] as JObject) {
                // Only settings whose key contains "maintenance" are re-applied here; the others
                // keep their values from login.
                if(!kv.Key.Contains("maintenance")) continue;
                Configure.Parse(kv.Key + "=" + ((string)kv.Value).Replace("\n", "\\n"));
            }
        }

        user.UserArms = new UserArmament(user, result);
        if(result["armaments"] != null) {
            user.Armaments = result["armaments"].Deserialize<List<Armament>>();
        }
        else {
            user.Armaments = new List<Armament>();
        }

        if(result["tutorial_finished"] != null) {
            // The pref stores the opposite of tutorial_finished, so it is true while the tutorial
            // is still pending.
            RenriRia.CS.PlayerPrefs.SetBool("is_tutorial", !(bool)result["tutorial_finished"]);
        }

        user.Update(result);

        if(onSuccess != null) {
            onSuccess();
        }
    }

    /// <summary>
    /// Sends a log message to the server, optionally with attached JSON. Nothing is sent before
    /// UserData is ready, and the reply is ignored.
    /// </summary>
    public void SendLog(string message, JToken json = null) {
        JObject obj = new JObject();

        obj["message"] = message;
        obj["json"] = json;

        if(Singleton<UserData>.Instance.IsReady) {
            this.Request("query/log", obj, res => {
            });
        }
    }
}
