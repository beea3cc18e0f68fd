/*
 * Hosts the game's single SLua interpreter and exposes it both to C# callers and, through the
 * CustomLuaClass attribute, to Lua scripts. Awake keeps the first instance and creates the LuaSvr.
 * LoadFile then reads script text from a local folder or the Cfs bucket and runs it through
 * DoExecute. Execute calls named global functions synchronously, while ExecuteInCoroutine drives
 * Lua coroutines frame by frame, and its completion callback feeds the UniRx observables and
 * command-queue wrappers. ExecuteSafe calls nothing until Lua itself calls UpdateReady, and the
 * remaining static members are thin bridges from Lua to game managers, master data tables and
 * GameObjects.
 */
using System;
using System.IO;
using UnityEngine;
using SLua;
using Newtonsoft.Json.Linq;
using UniRx;
using System.Linq;
using System.Text;
using Master;
using System.Collections.Generic;
using Cfs;
using RogueLib;

/*
    SLua 呼び出し
*/
[CustomLuaClass]
public class ScriptMachine : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and read by the static helpers below, so those helpers need Awake to
    /// have run.
    /// </summary>
    private static ScriptMachine instance;
    private LuaSvr lua;
    /// <summary>
    /// Shared by LockScreen and UnlockScreen; created on the first lock and afterwards only
    /// toggled, not recreated while it exists.
    /// </summary>
    private static GameObject ScreenBarrier;

    /// <summary>
    /// Reset to false in Awake and otherwise changed only by LockScreen and UnlockScreen.
    /// </summary>
    public static bool IsScreenLock;
    
    /// <summary>
    /// Static so the local-loading notice in LoadFile is printed once per run, not once per file or
    /// per instance.
    /// </summary>
    private static bool firstRequireDebug = true;

    public static ScriptMachine Instance {
        get {
            return instance;
        }
    }

    public static ScriptMachine GetInstance() {
        return instance;
    }

    // Luaファイルの準備完了フラグ
    public bool IsUpdateReady { get; set; }

    public void StopUpdate() {
        IsUpdateReady = false;
    }

    /// <summary>
    /// A second ScriptMachine destroys its own GameObject and returns before Initialize, so only
    /// one LuaSvr is created and instance keeps pointing at the first.
    /// </summary>
    private void Awake() {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        // ExecuteSafe stays blocked from here until a script calls UpdateReady.
        IsUpdateReady = false;
        IsScreenLock = false;
        Initialize();
    }

    public LuaState luaState {
        get {
            return lua.luaState;
        }
    }

    /// <summary>
    /// LuaSvr.init is given the LSF_BASIC flag and a completion callback that calls LoadBundle.
    /// </summary>
    private void Initialize() {
        lua = new LuaSvr();
        lua.init(null, () =>
        {
            LoadBundle(true);
        }, LuaSvrFlag.LSF_BASIC);
    }

    private void LoadBundle(bool domain) {
    }

    /// <summary>
    /// Looks up script text by name and hands it to DoExecute with filename as the chunk name. With
    /// LuaRequireLocal set, the text comes from a file under Application.dataPath plus
    /// LuaRequireLocalPath; otherwise it comes from the Cfs bucket. In both modes a missing file or
    /// entry is skipped silently.
    /// </summary>
    public void LoadFile(string filename, bool ignoreError = false) {
        if (Configure.GetBool("Debug.LuaDoScript", false))
        {
            Debug.Log("LoadFile:" + filename);
        }

        if (Configure.GetBool("LuaRequireLocal", false))
        {
            if (firstRequireDebug)
            {
                Debug.Log("<color=yellow>RequireDebugが指定されているため,ローカルファイルから読み込みます</color>");
                firstRequireDebug = false;
            }

            // The name is appended as given with no extension, unlike the Cfs lookup below, which
            // appends .txt.
            string fullpath = Application.dataPath + Configure.Get("LuaRequireLocalPath", "/../../dragonfangdata/Assets/DataLua/") + filename;

            if (File.Exists(fullpath))
            {
                using (FileStream fs = File.OpenRead(fullpath))
                {
                    StreamReader reader = new StreamReader(fs);
                    string content = reader.ReadToEnd();
                    DoExecute(content, filename);
                }
            }
            // Local mode returns here even when the file is absent, so the Cfs bucket is never
            // consulted while LuaRequireLocal is on.
            return;
        }

        // ContainsKey is checked first, so an unknown name does nothing instead of reaching
        // GetString.
        if (_G.Cfs.bucket.Files.ContainsKey(filename + ".txt"))
        {
            DoExecute(_G.Cfs.GetString(filename + ".txt"), filename);
        }
    }

    /// <summary>
    /// Runs a whole chunk: the text is encoded as UTF-8 and passed to doBuffer with filename as the
    /// chunk name. Any exception is swallowed and is only logged when Dev or Debug.LuaDoScript is
    /// set, so callers get no return value telling them a script failed.
    /// </summary>
    public void DoExecute(string script, string filename = "temp buffer") {
        try
        {
            byte[] buf_con = System.Text.Encoding.UTF8.GetBytes(script);
            object obj;
            this.luaState.doBuffer(buf_con, filename, out obj);

            return;
        }
        catch (System.Exception e)
        {
            if (Configure.GetBool("Dev", false))
            {
                Debug.LogWarning("DoExecute Error");
                if (luaState == null)
                {
                    Debug.LogWarning("luaState is null");
                }
                Debug.LogException(e);
            }

            if (Configure.GetBool("Debug.LuaDoScript", false))
            {
                Debug.LogWarning(string.Format("cannot load file {0}", filename));
            }
        }
    }

    /// <summary>
    /// Reports false both when the global is missing and when getFunction throws, so callers can
    /// probe names without a try block.
    /// </summary>
    public bool HasFunction(string funcName) {
        try
        {
            return luaState.getFunction(funcName) != null;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Calls only after UpdateReady has run and the function exists; otherwise it returns a new
    /// empty object rather than null, while Execute itself still returns null when the call throws.
    /// </summary>
    public object ExecuteSafe(string funcName, params object[] param) {
        if (IsUpdateReady && HasFunction(funcName))
        {
            return instance.Execute(funcName, param);
        }

        return new object();
    }

    /// <summary>
    /// Looks up a global Lua function by name, calls it with no arguments and returns its result,
    /// or null when the name is unknown or the call throws. With Debug.LuaCallName on, it first
    /// decides whether to log the name. A name is logged if it starts with any entry of
    /// Debug.LuaCallName.Start, or else if it ends with any entry of .End, or always when both
    /// lists are empty. Example: Start "Battle, Menu" logs "BattleInit", but Exclusion.Start
    /// "BattleI" then hides it again.
    /// </summary>
    public object Execute(string funcName) {
        var logMessage = new StringBuilder();
        // true means not logged; only the inclusion checks below clear it.
        var exclusion = true;
        if (Configure.GetBool("Debug.LuaCallName", false))
        {
            if (Configure.Get("Debug.LuaCallName.Start", string.Empty) != string.Empty)
            {
                var targets = Configure.Get("Debug.LuaCallName.Start", string.Empty).Split(',');
                foreach (var target in targets)
                {
                    if (funcName.StartsWith(target.Trim()))
                    {
                        exclusion = false;
                        break;
                    }
                }
            }
            else if (Configure.Get("Debug.LuaCallName.End", string.Empty) != string.Empty)
            {
                var targets = Configure.Get("Debug.LuaCallName.End", string.Empty).Split(',');
                foreach (var target in targets)
                {
                    if (funcName.EndsWith(target.Trim()))
                    {
                        exclusion = false;
                        break;
                    }
                }
            }
            else
            {
                exclusion = false;
            }
        }

        // The exclusion lists are applied after the inclusion lists and regardless of them, so
        // they can only turn logging off; Exclusion.End is read only when Exclusion.Start is
        // empty.
        if (Configure.Get("Debug.LuaCallName.Exclusion.Start", string.Empty) != string.Empty)
        {
            var targets = Configure.Get("Debug.LuaCallName.Exclusion.Start", string.Empty).Split(',');
            foreach (var target in targets)
            {
                if (funcName.StartsWith(target.Trim()))
                {
                    exclusion = true;
                    break;
                }
            }
        }
        else if (Configure.Get("Debug.LuaCallName.Exclusion.End", string.Empty) != string.Empty)
        {
            var targets = Configure.Get("Debug.LuaCallName.Exclusion.End", string.Empty).Split(',');
            foreach (var target in targets)
            {
                if (funcName.EndsWith(target.Trim()))
                {
                    exclusion = true;
                    break;
                }
            }
        }

        // An empty builder later means this call is not being logged, which is how the not-found
        // and error branches decide whether to print.
        if (!exclusion)
        {
            logMessage.Append(string.Format("<color=lime><b>{0}</b></color>", funcName));
        }

        var func = luaState.getFunction(funcName);
        if (func == null)
        {
            if (logMessage.ToString() != string.Empty)
            {
                logMessage.Append("<color=red><b> is not found</b></color>");
                Debug.Log(logMessage.ToString());
            }
            return null;
        }

        if (logMessage.ToString() != string.Empty)
        {
            Debug.Log(logMessage.ToString());
        }

        try
        {
            return func.call();
        }
        catch
        {
            if (logMessage.ToString() != string.Empty)
            {
                logMessage.Append("<color=red><b> is call error</b></color>");
                Debug.Log(logMessage.ToString());
            }
            // A failed call is reported through WebApiManager.SendLog only when that manager
            // exists; the exception itself is not kept.
            if (WebApiManager.Instance)
            {
                WebApiManager.Instance.SendLog(
                    "func call error:" + funcName + " ",
                    null
                );
            }
            return null;
        }
    }

    /// <summary>
    /// Same lookup, logging filter and null results as the parameterless overload, but it forwards
    /// parameters to the Lua function and also writes the caught exception to the console when
    /// WebApiManager exists.
    /// </summary>
    public object Execute(string funcName, params object[] parameters) {
        var logMessage = new StringBuilder();
        var exclusion = true;
        if (Configure.GetBool("Debug.LuaCallName", false))
        {
            if (Configure.Get("Debug.LuaCallName.Start", string.Empty) != string.Empty)
            {
                var targets = Configure.Get("Debug.LuaCallName.Start", string.Empty).Split(',');
                foreach (var target in targets)
                {
                    if (funcName.StartsWith(target.Trim()))
                    {
                        exclusion = false;
                        break;
                    }
                }
            }
            else if (Configure.Get("Debug.LuaCallName.End", string.Empty) != string.Empty)
            {
                var targets = Configure.Get("Debug.LuaCallName.End", string.Empty).Split(',');
                foreach (var target in targets)
                {
                    if (funcName.EndsWith(target.Trim()))
                    {
                        exclusion = false;
                        break;
                    }
                }
            }
            else
            {
                exclusion = false;
            }
        }

        if (Configure.Get("Debug.LuaCallName.Exclusion.Start", string.Empty) != string.Empty)
        {
            var targets = Configure.Get("Debug.LuaCallName.Exclusion.Start", string.Empty).Split(',');
            foreach (var target in targets)
            {
                if (funcName.StartsWith(target.Trim()))
                {
                    exclusion = true;
                    break;
                }
            }
        }
        else if (Configure.Get("Debug.LuaCallName.Exclusion.End", string.Empty) != string.Empty)
        {
            var targets = Configure.Get("Debug.LuaCallName.Exclusion.End", string.Empty).Split(',');
            foreach (var target in targets)
            {
                if (funcName.EndsWith(target.Trim()))
                {
                    exclusion = true;
                    break;
                }
            }
        }

        if (!exclusion)
        {
            logMessage.Append(string.Format("<color=lime><b>{0}</b></color>", funcName));
        }

        var func = luaState.getFunction(funcName);
        if (func == null)
        {
			if (logMessage.ToString() != string.Empty)
			{
                logMessage.Append("<color=red><b> is not found</b></color>");
                Debug.Log(logMessage.ToString());
            }
            return null;
        }

        if (logMessage.ToString() != string.Empty)
        {
            Debug.Log(logMessage.ToString());
        }

        try
        {
            return func.call(parameters);
        }
        catch (Exception e)
        {
            if (logMessage.ToString() != string.Empty)
            {
                logMessage.Append("<color=red><b> is call error</b></color>");
                Debug.Log(logMessage.ToString());
            }
            if (WebApiManager.Instance)
            {
                Debug.LogException(e);
                WebApiManager.Instance.SendLog(
                    "func call error:" + funcName + " ",
                    null
                );
            }
            return null;
        }
    }

    /// <summary>
    /// Boxes each Unit so Unit streams can be handed to code expecting IObservable&lt;object&gt;.
    /// </summary>
    public static IObservable<object> ConvertObservableUnitToObject(IObservable<Unit> observable) {
        return observable.Cast < Unit, object > ();
    }

    // Luaスレッド実行
    public System.Collections.IEnumerator ExecuteInCoroutine(LuaFunction func, object[] args, Action onFinished = null) {
        // Runs func as a Lua coroutine with one resume per frame. The Lua global
        // CoroutineWrapper.Create makes the coroutine, and CoroutineWrapper.Status is polled each
        // frame. While the status is "suspended" the coroutine is resumed and the enumerator
        // yields; any other status ends the loop. onFinished then runs once, including when Create
        // returned null.
        LuaFunction createThread = lua.luaState.getFunction("CoroutineWrapper.Create");
        // argsは値型をボックス化してぬるぽにならないようにする
        if (args == null)
        {
            args = new object[] { };
        }
        // func goes first and args follow, so args {3, "x"} reach Create as (func, 3, "x").
        object co = createThread.call(new object[] { func }.Concat(args).ToArray());

        while (co != null)
        {
            LuaFunction status = lua.luaState.getFunction("CoroutineWrapper.Status");
            LuaFunction resume = lua.luaState.getFunction("CoroutineWrapper.Resume");

            object ret = status.call(co);
            // Status must return a string; because StartCoroutine runs up to the first yield at
            // once, the first resume happens in the same frame the coroutine is started.
            if ((string)ret == "suspended")
            {
                resume.call(co);
                yield return null;
            }
            else
            {
                co = null;
            }
        }
        if (onFinished != null)
        {
            onFinished();
        }
    }

    /// <summary>
    /// Starts the coroutine on the singleton rather than on the caller, so its lifetime follows the
    /// singleton's GameObject.
    /// </summary>
    public void ExecuteThread(LuaFunction func, object[] args = null, Action onFinished = null) {
        Instance.StartCoroutine(ExecuteInCoroutine(func, args, onFinished));
    }

    public void ExecuteThread(string func, object[] args = null, Action onFinished = null) {
        if (HasFunction(func))
        {
            ExecuteThread(luaState.getFunction(func), args, onFinished);
        }
        else if (onFinished != null)
        {
            // 鉄道省なので終了時コールバックが呼ばれなかった場合を想定して、関数が定義されていない時もコールバックは必ず実行する
            onFinished();
        }
    }

    // JSONユーティリティ
    public static object JsonSelect(JToken token, string path) {
        // SelectToken returns null for a path that does not match, and that null is returned
        // before .Type is read.
        var result = token.SelectToken(path);
        if (result == null)
        {
            return null;
        }

        // Maps the selected token to a plain value for Lua: integers become int, floats become
        // float, strings and booleans are returned as themselves, and objects are returned as the
        // JToken itself. JSON null, None, arrays and every other type give null.
        switch (result.Type)
        {
            case JTokenType.Null:
            case JTokenType.None:
                return null;
            case JTokenType.Integer:
                return (int)result;
            case JTokenType.Float:
                return (float)result;
            case JTokenType.String:
                var resultString = (string)result;
                return resultString;
            case JTokenType.Boolean:
                return (bool)result;
            case JTokenType.Object:
                // objectはluaからの参照そのままで扱うしかない
                return result;
            default:
                return null;
        }
    }

    /// <summary>
    /// Parse throws on malformed text; the token is returned as object so Lua can pass it back to
    /// JsonSelect.
    /// </summary>
    public static object JsonFromString(string json) {
        return JToken.Parse(json);
    }

    // スクリプト上からのスレッド実行
    public static void ExecuteThreadFromLua(string func) {
        // Resolves the function by name and runs it as a coroutine with no arguments and no
        // completion callback.
        instance.ExecuteThread(instance.luaState.getFunction(func));
    }

    // 文字列を直接実行する
    public void ExecuteThreadWithString(string code, Action onFinished = null) {
        // Each call redefines the one global ExecuteStringThread, and the new definition is
        // fetched right after, so the coroutine holds this call's code even if a later call
        // replaces the global.
        instance.luaState.doString("function ExecuteStringThread()\n" + code + "\nend");
        ExecuteThread(luaState.getFunction("ExecuteStringThread"), null, onFinished);
    }

    // 関数名からスレッド実行
    public static IObservable<object> ExecuteThreadWithFunctionName(string funcName, params object[] param) {
        // The name is resolved when this method is called, not on subscription; a missing function
        // yields an observable that emits one null at once.
        var func = instance.luaState.getFunction(funcName);
        if (func != null)
        {
            // 存在する
            return Observable.Create<object>(ob =>
            {
                // Each subscription starts a new run of the coroutine and emits one null followed
                // by completion when it finishes; disposing the subscription does not stop the
                // run.
                instance.ExecuteThread(func, param, () =>
                {
                    ob.OnNext(null);
                    ob.OnCompleted();
                });
                // キャンセルは行わない
                return Disposable.Empty;
            });
        }
        else
        {
            return Observable.Return<object>(null);
        }

    }

    /// <summary>
    /// Same one-null-then-complete shape as ExecuteThreadWithFunctionName, for a function the
    /// caller already holds.
    /// </summary>
    public static IObservable<object> ExecuteThreadWithFunction(LuaFunction func, params object[] param) {
        return Observable.Create<object>(ob =>
        {
            instance.ExecuteThread(func, param, () =>
            {
                ob.OnNext(null);
                ob.OnCompleted();
            });
            // キャンセルは行わない
            return Disposable.Empty;
        });
    }

    // Threadでの実行なし
    public static object ExecuteFunction(LuaFunction func, params object[] parameters) {
        // Calls func synchronously and returns its result; exceptions reach the caller.
        return func.call(parameters);
    }

    // スクリプト上から。戻り値なし
    public static void ExecuteThreadWithFuncionFromLua(LuaFunction func) {
        // Subscribing is what starts the run, because the observable does nothing until
        // subscribed.
        ExecuteThreadWithFunction(func).Subscribe();
    }

    public static LuaSvr GetLua() {
        return instance.lua;
    }

    /// <summary>
    /// Lets Lua poll an observable. The constructor subscribes immediately, and each emitted value
    /// sets Finished and overwrites Result, so Result holds the latest value. Completion without
    /// any value leaves Finished false, and no error handler is passed to Subscribe.
    /// </summary>
    [CustomLuaClass]
    public  class Subscriber{
        public bool Finished;
        public object Result;

        public Subscriber(object observable)
        {
            Convert(observable).Subscribe((r) => {
                Finished = true;
                Result = r;
             });
        }

        /// <summary>
        /// Turns an observable of one of the listed element types into IObservable&lt;object&gt; by
        /// boxing each value, checking the types in the order written. Any other type throws
        /// ArgumentException. A null argument fails every check and then throws
        /// NullReferenceException from ob.GetType().
        /// </summary>
        public static IObservable<object> Convert(object ob) {
            if (ob as IObservable<object> != null)
            {
                return ob as IObservable<object>;
            }

            if (ob as IObservable<UniRx.Unit> != null)
            {
                return (ob as IObservable<UniRx.Unit>).Select(x => (object)x);
            }

            if (ob as IObservable<int> != null)
            {
                return (ob as IObservable<int>).Select(x => (object)x);
            }

            if (ob as IObservable<float> != null)
            {
                return (ob as IObservable<float>).Select(x => (object)x);
            }

            if (ob as IObservable<string> != null)
            {
                return (ob as IObservable<string>).Select(x => (object)x);
            }

            if (ob as IObservable<GameObject> != null)
            {
                return (ob as IObservable<GameObject>).Select(x => (object)x);
            }

            if (ob as IObservable<UnityEngine.Object> != null)
            {
                return (ob as IObservable<UnityEngine.Object>).Select(x => (object)x);
            }

            if (ob as IObservable<WindowManager.IFrameWindow> != null)
            {
                return (ob as IObservable<WindowManager.IFrameWindow>).Select(x => (object)x);
            }

            if (ob as IObservable<JToken> != null)
            {
                return (ob as IObservable<JToken>).Select(x => (object)x);
            }

            throw new System.ArgumentException("invalid observable " + ob.GetType());
        }

    }

    /// <summary>
    /// Emits a single null after sec seconds and completes, giving Lua a delay it can wait on.
    /// </summary>
    public static IObservable<object> WaitForSecondL(float sec) {
        return Observable.Return<object>(null).Delay(System.TimeSpan.FromSeconds(sec));
    }

    /// <summary>
    /// Compares the dotted version string with the configured Version (default "0") segment by
    /// segment from the left. The first differing segment decides: a larger need gives true and a
    /// smaller need gives false. Running out of segments in either string, or a segment that is not
    /// an integer, gives true. Example: need "1.2" against host "1.3" returns false, "1.4" against
    /// "1.3" returns true, and "1.2" against "1.2.5" returns true.
    /// </summary>
    public static bool IsVersionReady(string version) {
        try
        {
            string[] need = version.Trim().Split('.');
            string[] host = (Configure.Get("Version", "0")).Trim().Split('.');
            for (int mover = 0; ; mover++)
            {
                if (need.Length <= mover || host.Length <= mover)
                {
                    return true;//境界
                }

                int need_number, host_number;
                if (!int.TryParse(need[mover], out need_number) || !int.TryParse(host[mover], out host_number))
                {
                    return true;//数値化出来ねぇ…
                }

                if (need_number > host_number)
                {
                    return true;//ホストの方がバージョンが低いので問題無し
                }

                if (need_number < host_number)
                {
                    return false;//ホストの方がバージョンが高いので適用不可能即帰宅
                }
            }
        }
        catch { }
        // Reached only through the catch, for example when version is null, which gives false.
        return false;
    }

    /// <summary>
    /// Lua-facing wrapper that loads and runs the named script on the singleton; a missing script
    /// is skipped silently.
    /// </summary>
    public static void Require(string filename) {
        instance.LoadFile(filename);
        return;
    }

    public static void RequireIfExist(string filename) {
        instance.LoadFile(filename, true);
        return;
    }

    public static string SceneType { get; set; }

    public static string GetSceneType() {
        return SceneType;
    }

    public static string GetOs() {
        string os = "unknown";
        return os;
    }

    public static float GetNow() {
        return Time.time;
    }

    public static void Puts(object obj) {
        Debug.Log(obj);
    }

    // ※非同期関数使うとゴミ利用者に込み入った指定したなっちゃうので同期のみにしとく

    public static void LockScreen() {
        // The barrier is built from the Common/ScreenBarrier resource only on the first lock and
        // reused afterwards.
        if (ScreenBarrier == null)
        {
            ScreenBarrier = DfangUtil.CreateObjectFromResource("Common/ScreenBarrier", null);
        }
        ScreenBarrier.SetActive(true);
        IsScreenLock = true;
    }

    public static void UnlockScreen() {
        // Unlocking before any lock only clears the flag.
        if (ScreenBarrier != null)
        {
            ScreenBarrier.SetActive(false);
        }
        IsScreenLock = false;
    }

    public static void MessageInGameScene(string[] messages) {
        MessageInGameSceneWithOptions(true, messages);
    }    

    // 指定文字送って流せる優しくないタイプ
    public static void MessageInGameSceneWithOptions(bool isFade = true,  string[] messages = null) {
        // The dialog is taken from the GameManager when this is called, but clearing, filling and
        // playing it happen later, when the command queue runs the queued action.
        var fairyDialog = MonoSingleton<GameManager>.instance.fairyDialog;

        RogueLib.COMMAND.Helper.Do(() => {
            fairyDialog.ClearMessage();
            foreach (var str in messages)
            {
                fairyDialog.AddMessage(str);
            }

            fairyDialog.Play(true, true, true, true, false, isFade);
            return 0;
        });
    }

    // 指定文字送って流せる優しくないタイプ
    public static void MessageInHomeScene(string[] messages) {
        var fairyDialog = FairyDialogManager.instance;
        fairyDialog.ClearMessage();

        foreach (var str in messages)
        {
            fairyDialog.AddMessage(str);
        }

        fairyDialog.Play(true, true, true, true, false, true);
    }

    /// <summary>
    /// Treats the dialog as finished once its GameObject has been deactivated, so Lua can poll it.
    /// </summary>
    public static bool MessageFinishedInHomeScene() {
        var fairyDialog = FairyDialogManager.instance;
        return !fairyDialog.gameObject.activeSelf;
    }

    // 指定文字送って流せる優しくないタイプ
    public static void MessageInTestScene(string[] messages) {
        var fairyDialog = FairyDialogManager.instance;
        fairyDialog.ClearMessage();

        foreach (var str in messages)
        {
            fairyDialog.AddMessage(str);
        }

        fairyDialog.Play(true, true, true, true, false, true);
    }

    public static void MapBGRefresh() {
        if (MapBGManager.Instance != null)
        {
            MapBGManager.Instance.Modification(false);
        }
    }

    // Command用
    public static void DoCommand(LuaFunction func) {
        RogueLib.COMMAND.Helper.Do(() =>
        {
            // The Lua return value becomes the command's float result when it is IConvertible,
            // e.g. a Lua number 2 becomes 2f; nil or a table gives 0f.
            var result = func.call() as IConvertible;
            if (result != null)
            {
                return (float)result.ToDouble(null);
            }
            return 0f;
        });
    }

    // Do+Runで実行順番と終了検知
    public static void Run(LuaFunction func) {
        // Queues a command that starts func as a coroutine and keeps
        // GameManager.waitFromLuaCoroutine true until it finishes. The flag is set before
        // ExecuteThread because a function that never yields finishes inside that call and clears
        // the flag at once; setting it afterwards would leave it stuck at true.
        RogueLib.COMMAND.Helper.Do(() =>
        {
            GameManager.instance.waitFromLuaCoroutine = true;
            ScriptMachine.instance.ExecuteThread(func, null, () =>
            {
                GameManager.instance.waitFromLuaCoroutine = false;
            });
            return 0;
        });
    }

    /// <summary>
    /// Searches only two levels: each direct child is checked, then that child's own children,
    /// before moving to the next direct child. The first name match wins, deeper descendants are
    /// not found, and a non-GameObject argument returns null.
    /// </summary>
    public static GameObject FindChild(object obj, string name) {
        GameObject parentObj = obj as GameObject;
        if (parentObj == null)
        {
            return null;
        }

        foreach (Transform t in parentObj.transform)
        {
            if (t.name == name)
            {
                return t.gameObject;
            }
            foreach (Transform child_t in t)
            {
                if (child_t.name == name)
                {
                    return child_t.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes; non-GameObject arguments are ignored.
    /// </summary>
    public static void SetActive(object obj, bool flag) {
        GameObject gameObj = obj as GameObject;
        if (gameObj != null)
        {
            if (flag)
            {
                if (!gameObj.activeSelf) gameObj.SetActive(true);
            }
            else
            {
                if (gameObj.activeSelf) gameObj.SetActive(false);
            }
        }
    }

    public static void SendCommand(object obj, string name, string param) {
        GameObject gameObj = obj as GameObject;
        if (gameObj != null)
        {
            // SendMessage invokes the named method with param on every MonoBehaviour of the
            // object.
            gameObj.SendMessage(name, param);
        }
    }

    public static void PlayBGM(string name) {
        SoundManager.PlayBGM(name);
    }

    public static void PlaySE(string name) {
        SoundManager.PlaySE(name);
    }

    public static void StopBGM() {
        SoundManager.StopBGM(0);
    }

    /// <summary>
    /// Unblocks ExecuteSafe; IsUpdateReady stays true until StopUpdate is called.
    /// </summary>
    public static void UpdateReady() {
        instance.IsUpdateReady = true;
    }

    public static void PlayMovie(string fileName, bool isSkip) {
        // A request made while a movie is already playing is dropped, not queued.
        if (MoviePlayerManager.Instance != null && !MoviePlayerManager.Instance.isPlay)
        {
            MoviePlayerManager.Instance.PlayOneShot(fileName, isSkip);
        }
    }

    public static int Rand(int max) {
        return RogueDataManager.Random.RangeInt(0, max);
    }

    public static void PlayEffect(string messageId, string EffectName, string SoundName, float delay) {
        // Queues an effect command keyed by messageId at the player's current position, with the
        // effect name, sound name and delay carried in ShowEffectParam.
        RogueLib.COMMAND.Helper.Add(new RogueLib.COMMAND.DATA(messageId) {
            fromPosition = new POINT(RogueEngine.Instance.playerManager.playerClass.position),
            obj = new ShowEffectParam() {
                EffectName = EffectName,
                SoundName = SoundName,
                Delay = delay,
            }
        }
        );
    }

    public static void UseSkillForPlayer(string json) {
        RogueEngine.Instance.playerManager.UseSkill(json, RogueEngine.Instance.playerManager.playerClass.position);
    }

    public static IObservable<Unit> OpenPresentReward(string title,string actionJson) {
         return PresentRewardManager.Open(title, actionJson);
    }

    public static void SetUITexture(UITexture obj, Texture2D tex) {
        obj.mainTexture = tex;
    }

    public static Dictionary<int, FangTemplate> FangTemplateDict() {
        return FangTemplate.Dict;
    }

    public static Dictionary<int, Master.ActionSkill> SkillDict() {
        return Master.ActionSkill.Dict;
    }

    public static Dictionary<int, Master.PassiveSkill> PassiveSkillDict() {
        return Master.PassiveSkill.Dict;
    }

    public static Dictionary<int, Master.PvpSkill> PvpSkillDict() {
        return Master.PvpSkill.Dict;
    }

    public static Dictionary<int, Master.PvpSoul> PvpSoulDict() {
        return Master.PvpSoul.Dict;
    }

    public static Dictionary<int, Master.StackItemTemplate> StackItemTemplateDict() {
        return Master.StackItemTemplate.Dict;
    }

    public static Dictionary<int, Master.PvpUnificationRule> PvpUnificationRuleDict() {
        return Master.PvpUnificationRule.Dict;
    }

    public static Dictionary<int, Master.ArmamentTemplate> ArmamentTemplateDict() {
        return Master.ArmamentTemplate.Dict;
    }

    public static Dictionary<int, Master.AbilityTemplate> AbilityTemplateDict() {
        return Master.AbilityTemplate.Dict;
    }

    public static List<int> GetEnemyIds() {
        return ExcelDataManager.Instance.GetEnemyKeys();
    }

    public static Master.Enemy GetEnemy(int id) {
        return ExcelDataManager.Instance.GetEnemyData(id);
    }

    public static void SetCfsReplaceTable(string file,string replaced)
    {
        // Sets or overwrites the replacement for file in the shared Cfs table.
        Cfs.Cfs.ReplaceTable[file] = replaced;
    }
}
