// Stands in for SLua's LuaDelegation: reads a Lua function given for a C# delegate parameter or field.
using System;
using KeraLua;

namespace SLua
{
    public class LuaDelegation : LuaObject
    {
        /// <summary>
        /// Reads the function at p as a delegate of type T and tells how to apply it: 0 sets it
        /// (a function, or nil for none), 1 adds it ({"+=", f}), 2 removes it ({"-=", f}).
        /// </summary>
        public static int checkDelegate<T>(IntPtr l, int p, out T ua) where T : class
        {
            Lua L = Lua.FromIntPtr(l);
            p = L.AbsIndex(p);
            if (L.Type(p) != LuaType.Table)
            {
                ua = (T)checkVar(l, p, typeof(T));
                return 0;
            }
            L.RawGetInteger(p, 1);
            string op = L.Type(-1) == LuaType.String ? L.ToString(-1, false) : null;
            L.Pop(1);
            if (op != "+=" && op != "-=")
            {
                throw new Exception(string.Format("arg {0} expects a function or {{\"+=\"/\"-=\", function}}", p));
            }
            L.RawGetInteger(p, 2);
            try
            {
                ua = (T)checkVar(l, -1, typeof(T));
            }
            finally
            {
                L.Pop(1);
            }
            return op == "+=" ? 1 : 2;
        }
    }
}
