using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds SteamManager for Lua scripts (SetRichPresence).
/// </summary>
public class Lua_SteamManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			SteamManager o;
			o=new SteamManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetRichPresence_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			SteamManager.SetRichPresence(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_s_EverInitialized(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,SteamManager.s_EverInitialized);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_s_EverInitialized(IntPtr l) {
		try {
			// The static setter still reads its value from index 2. Index 1 is not read.
			System.Boolean v;
			checkType(l,2,out v);
			SteamManager.s_EverInitialized=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"SteamManager");
		addMember(l,SetRichPresence_s);
		// false registers s_EverInitialized as a static property of the SteamManager table.
		addMember(l,"s_EverInitialized",get_s_EverInitialized,set_s_EverInitialized,false);
		// Members not found here are looked up in the MonoImortalSingleton<SteamManager> table.
		createTypeMetatable(l,constructor, typeof(SteamManager),typeof(MonoImortalSingleton<SteamManager>));
	}
}
