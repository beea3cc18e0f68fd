using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds ResourceCache for Lua scripts. Its generic loaders cannot be called from Lua and are
/// left out.
/// </summary>
public class Lua_ResourceCache : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlatformDir_s(IntPtr l) {
		try {
			System.String ret=ResourceCache.PlatformDir();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadBundle_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// The result is pushed as an IObservable object, not as a Resource. Lua reaches the
			// Resource only through it.
			System.IObservable<ResourceCache.Resource> ret=ResourceCache.LoadBundle(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearCache_s(IntPtr l) {
		try {
			ResourceCache.ClearCache();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"ResourceCache");
		addMember(l,PlatformDir_s);
		addMember(l,LoadBundle_s);
		addMember(l,ClearCache_s);
		// The constructor is null, so ResourceCache is reached only through its static members.
		createTypeMetatable(l,null, typeof(ResourceCache));
	}
}
