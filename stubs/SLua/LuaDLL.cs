// Stands in for SLua's LuaInterface namespace (LuaDLL, LuaCSFunction, MonoPInvokeCallbackAttribute):
// the few raw Lua calls the generated binders make, handed to KeraLua's native Lua 5.4.
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    /// <summary>A C# function Lua calls: it reads its arguments from the stack and returns how many values it pushed.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);

    /// <summary>Marks a method that native code calls back through a function pointer.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr l)
        {
            return KeraLua.Lua.FromIntPtr(l).GetTop();
        }

        public static void lua_pushstring(IntPtr l, string s)
        {
            KeraLua.Lua.FromIntPtr(l).PushString(s);
        }

        public static void lua_pop(IntPtr l, int n)
        {
            KeraLua.Lua.FromIntPtr(l).Pop(n);
        }
    }
}
