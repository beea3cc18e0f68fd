/// <summary>
/// Exposes WebApiManager to Lua scripts through SLua: each wrapper reads its arguments off the Lua
/// stack at l, calls the matching instance or static member, pushes a leading true and then any
/// result, and returns how many values it pushed. Instance wrappers take the WebApiManager object
/// from stack slot 1, so their own arguments start at slot 2. The _s wrappers are static and start
/// at slot 1. Each wrapper catches any exception and hands it to SLua.LuaObject.error instead of
/// letting it propagate. reg must run for a Lua state before scripts can use the type; it fills the
/// type table with the wrappers and property accessors and then builds the metatable.
/// </summary>
public class Lua_WebApiManager : SLua.LuaObject {
        
        public Lua_WebApiManager() {}
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int constructor(System.IntPtr l) {
            try {
                // Creates the object with new and takes no Lua arguments, so whatever sits on the
                // stack is ignored.
                WebApiManager o = new WebApiManager();
                // Two values go out, the success flag and then the new object, which is why 2 is
                // returned. The count must match the pushes or the Lua side reads the wrong slots.
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                // Every wrapper ends this way on failure. A bad argument type, a failed cast or an
                // exception thrown inside WebApiManager all land here.
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int Request(System.IntPtr l) {
            try {
                // checkSelf reads the receiver at slot 1. If that value is not a WebApiManager,
                // the cast throws and the catch turns it into a Lua error.
                WebApiManager self = (WebApiManager)SLua.LuaObject.checkSelf(l);
                System.String a1;
                // For a Lua call written mgr:Request("path", body, onOk, onFail), slot 1 is mgr,
                // slot 2 is "path", slot 3 is body, slot 4 is onOk and slot 5 is onFail.
                SLua.LuaObject.checkType(l,2,out a1);
                Newtonsoft.Json.Linq.JToken a2;
                // The generic checkType overload converts the Lua value at slot 3 to a JToken.
                SLua.LuaObject.checkType<Newtonsoft.Json.Linq.JToken>(l,3,out a2);
                System.Action<Newtonsoft.Json.Linq.JToken> a3;
                // checkDelegate wraps the Lua function at slot 4 as a C# Action<JToken>, so the
                // manager can call back into Lua with the parsed result.
                SLua.LuaDelegation.checkDelegate(l,4,out a3);
                System.Action<System.Int32> a4;
                // The slot 5 callback receives an Int32 from the manager rather than a token.
                SLua.LuaDelegation.checkDelegate(l,5,out a4);
                // The YieldInstruction comes back to Lua as an object reference; this wrapper does
                // not wait on it.
                UnityEngine.YieldInstruction o = self.Request(a1,a2,a3,a4);
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int Login(System.IntPtr l) {
            try {
                WebApiManager self = (WebApiManager)SLua.LuaObject.checkSelf(l);
                System.Action a1;
                SLua.LuaDelegation.checkDelegate(l,2,out a1);
                // Login takes only a callback at slot 2, so a Lua caller passes the manager and
                // one function.
                UnityEngine.YieldInstruction o = self.Login(a1);
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int GetAll(System.IntPtr l) {
            try {
                WebApiManager self = (WebApiManager)SLua.LuaObject.checkSelf(l);
                System.Action a1;
                SLua.LuaDelegation.checkDelegate(l,2,out a1);
                System.Boolean a2;
                // The Boolean at slot 3 goes to GetAll unchanged after the callback from slot 2.
                SLua.LuaObject.checkType(l,3,out a2);
                UnityEngine.YieldInstruction o = self.GetAll(a1,a2);
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int SendLog(System.IntPtr l) {
            try {
                WebApiManager self = (WebApiManager)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l,2,out a1);
                Newtonsoft.Json.Linq.JToken a2;
                SLua.LuaObject.checkType<Newtonsoft.Json.Linq.JToken>(l,3,out a2);
                // SendLog returns nothing, so only the success flag is pushed and the count is 1.
                self.SendLog(a1,a2);
                SLua.LuaObject.pushValue(l,true);
                return 1;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int GetInstance_s(System.IntPtr l) {
            try {
                // A static call, so nothing is read from the stack and no receiver is checked.
                WebApiManager o = WebApiManager.GetInstance();
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int Clear_s(System.IntPtr l) {
            try {
                // Clear is static and void, so the wrapper reports only success.
                WebApiManager.Clear();
                SLua.LuaObject.pushValue(l,true);
                return 1;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int BuildBackendUrl_s(System.IntPtr l) {
            try {
                System.String a1;
                // As a static function, its first argument is at slot 1, not slot 2. A Lua call
                // BuildBackendUrl("path", params) reads "path" from slot 1 and params from slot 2.
                SLua.LuaObject.checkType(l,1,out a1);
                System.Collections.Generic.Dictionary<System.String,System.String> a2;
                // The slot 2 value must convert to a Dictionary<string,string>; if SLua cannot
                // convert it, checkType throws and the call ends in the error path.
                SLua.LuaObject.checkType<System.Collections.Generic.Dictionary<System.String,System.String>>(l,2,out a2);
                System.String o = WebApiManager.BuildBackendUrl(a1,a2);
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int Request_s(System.IntPtr l) {
            try {
                System.String a1;
                SLua.LuaObject.checkType(l,1,out a1);
                Newtonsoft.Json.Linq.JToken a2;
                SLua.LuaObject.checkType<Newtonsoft.Json.Linq.JToken>(l,2,out a2);
                // This static overload returns an IObservable<JToken>. Lua gets the observable
                // object itself, and the request outcome comes through that object rather than
                // through callbacks.
                System.IObservable<Newtonsoft.Json.Linq.JToken> o = WebApiManager.Request(a1,a2);
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int RequestL_s(System.IntPtr l) {
            try {
                System.String a1;
                SLua.LuaObject.checkType(l,1,out a1);
                Newtonsoft.Json.Linq.JToken a2;
                SLua.LuaObject.checkType<Newtonsoft.Json.Linq.JToken>(l,2,out a2);
                // Same arguments as Request_s, but the observable is typed as IObservable<object>.
                System.IObservable<System.Object> o = WebApiManager.RequestL(a1,a2);
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int RequestStrL_s(System.IntPtr l) {
            try {
                System.String a1;
                SLua.LuaObject.checkType(l,1,out a1);
                System.String a2;
                // Unlike RequestL_s, the second argument is read as a plain string rather than
                // converted to a JToken.
                SLua.LuaObject.checkType(l,2,out a2);
                System.IObservable<System.Object> o = WebApiManager.RequestStrL(a1,a2);
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,o);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_WEBAPI_ENV(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                // Static property reads push the current value with no receiver check; each getter
                // returns 2.
                SLua.LuaObject.pushValue(l,WebApiManager.WEBAPI_ENV);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int set_WEBAPI_ENV(System.IntPtr l) {
            try {
                System.String v;
                // The new value is read from slot 2, because slot 1 holds the table or object the
                // property was assigned on from Lua.
                SLua.LuaObject.checkType(l,2,out v);
				// This writes the shared static field, so the change is seen by every later Lua
				// and C# reader.
				WebApiManager.WEBAPI_ENV=v;
				SLua.LuaObject.pushValue(l,true);
                return 1;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_WEBAPI_URL(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,WebApiManager.WEBAPI_URL);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int set_WEBAPI_URL(System.IntPtr l) {
            try {
                System.String v;
                SLua.LuaObject.checkType(l,2,out v);
				WebApiManager.WEBAPI_URL=v;
				SLua.LuaObject.pushValue(l,true);
                return 1;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_MAINTENANCE_URL(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                // No setter is registered for MAINTENANCE_URL in reg, so Lua can read this value
                // but not assign it.
                SLua.LuaObject.pushValue(l,WebApiManager.MAINTENANCE_URL);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_IsUseNetwork(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,WebApiManager.IsUseNetwork);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int set_IsUseNetwork(System.IntPtr l) {
            try {
                System.Boolean v;
                SLua.LuaObject.checkType(l,2,out v);
				// IsUseNetwork takes a Lua boolean from slot 2; if that value cannot be converted,
				// checkType throws before the field is touched.
				WebApiManager.IsUseNetwork=v;
				SLua.LuaObject.pushValue(l,true);
                return 1;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_IsRedirect(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,WebApiManager.IsRedirect);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int set_IsRedirect(System.IntPtr l) {
            try {
                System.Boolean v;
                SLua.LuaObject.checkType(l,2,out v);
				// Same pattern as the other setters: read slot 2, assign the static field, and
				// report one value.
				WebApiManager.IsRedirect=v;
				SLua.LuaObject.pushValue(l,true);
                return 1;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_DeviceId(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                SLua.LuaObject.pushValue(l,WebApiManager.DeviceId);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int set_DeviceId(System.IntPtr l) {
            try {
                System.String v;
                SLua.LuaObject.checkType(l,2,out v);
				// DeviceId is a static string, so one assignment from any Lua script replaces it
				// for all callers.
				WebApiManager.DeviceId=v;
				SLua.LuaObject.pushValue(l,true);
                return 1;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_HTTP_TIMEOUT(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                // HTTP_TIMEOUT is read-only from Lua because reg passes null as its setter.
                SLua.LuaObject.pushValue(l,WebApiManager.HTTP_TIMEOUT);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        [LuaInterface.MonoPInvokeCallbackAttribute   (typeof(LuaInterface.LuaCSFunction))]
        public static int get_State(System.IntPtr l) {
            try {
                SLua.LuaObject.pushValue(l,true);
                // The enum is cast to int and pushed with pushEnum, so Lua sees a number rather
                // than a named value. Comparisons in Lua must use the numeric values of the enum.
                SLua.LuaObject.pushEnum(l,(int)WebApiManager.State);
                return 2;
            }
            catch(System.Exception e) {
                return SLua.LuaObject.error(l,e);
            }
        }
        
        public static void reg(System.IntPtr l) {
            // The type table for WebApiManager's full name is fetched first. Each addMember call
            // below adds to that table, so this call must come before them.
            SLua.LuaObject.getTypeTable(l,typeof(WebApiManager).FullName);
            // Plain function members are registered under the wrapper's own method name, including
            // the _s suffix on the static ones.
            SLua.LuaObject.addMember(l,Request);
            SLua.LuaObject.addMember(l,Login);
            SLua.LuaObject.addMember(l,GetAll);
            SLua.LuaObject.addMember(l,SendLog);
            SLua.LuaObject.addMember(l,GetInstance_s);
            SLua.LuaObject.addMember(l,Clear_s);
            SLua.LuaObject.addMember(l,BuildBackendUrl_s);
            SLua.LuaObject.addMember(l,Request_s);
            SLua.LuaObject.addMember(l,RequestL_s);
            SLua.LuaObject.addMember(l,RequestStrL_s);
            // Each property gets a getter and a setter wrapper; the final false registers it as a
            // static member rather than a per-instance one.
            SLua.LuaObject.addMember(l,"WEBAPI_ENV", get_WEBAPI_ENV, set_WEBAPI_ENV,false);
            SLua.LuaObject.addMember(l,"WEBAPI_URL", get_WEBAPI_URL, set_WEBAPI_URL,false);
            // Passing null as the setter leaves MAINTENANCE_URL, HTTP_TIMEOUT and State readable
            // but not assignable from Lua.
            SLua.LuaObject.addMember(l,"MAINTENANCE_URL", get_MAINTENANCE_URL, null,false);
            SLua.LuaObject.addMember(l,"IsUseNetwork", get_IsUseNetwork, set_IsUseNetwork,false);
            SLua.LuaObject.addMember(l,"IsRedirect", get_IsRedirect, set_IsRedirect,false);
            SLua.LuaObject.addMember(l,"DeviceId", get_DeviceId, set_DeviceId,false);
            SLua.LuaObject.addMember(l,"HTTP_TIMEOUT", get_HTTP_TIMEOUT, null,false);
            SLua.LuaObject.addMember(l,"State", get_State, null,false);
            // This comes last, after the members are in the table. It wires constructor as the
            // Lua-side constructor and names MonoAutoSingleton<WebApiManager> as the base type.
            SLua.LuaObject.createTypeMetatable(l,constructor, typeof(WebApiManager),typeof(MonoAutoSingleton<WebApiManager>));
        }
    }
