// Stands in for SLua's LuaSvr: makes the Lua state and runs the registration lists of every
// [LuaBinder] class (GetBindList) found in the loaded assemblies, lowest order first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SLua
{
    public enum LuaSvrFlag
    {
        LSF_BASIC = 0,
    }

    public class LuaSvr
    {
        public LuaState luaState;

        /// <summary>Makes the state with Lua's standard libraries, registers all binders (tick gets the percentage done), then calls complete.</summary>
        public void init(Action<int> tick, Action complete, LuaSvrFlag flag = LuaSvrFlag.LSF_BASIC)
        {
            luaState = new LuaState();
            var lists = new List<KeyValuePair<int, Action<IntPtr>[]>>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types)
                {
                    var binder = t.GetCustomAttribute<LuaBinderAttribute>(false);
                    if (binder != null)
                    {
                        var list = (Action<IntPtr>[])t.GetMethod("GetBindList", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
                        lists.Add(new KeyValuePair<int, Action<IntPtr>[]>(binder.order, list));
                    }
                }
            }
            Action<IntPtr>[] all = lists.OrderBy(p => p.Key).SelectMany(p => p.Value).ToArray();
            IntPtr l = luaState.L.Handle;
            for (int i = 0; i < all.Length; i++)
            {
                all[i](l);
                if (tick != null)
                {
                    tick((i + 1) * 100 / all.Length);
                }
            }
            if (complete != null)
            {
                complete();
            }
        }
    }
}
