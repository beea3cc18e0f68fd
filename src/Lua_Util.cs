using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds Util for Lua scripts: finding GameObjects by name and reading ids from component names.
/// </summary>
public class Lua_Util : LuaObject {
	/// <summary>
	/// Every binding returns how many values it pushed. The leading true tells Lua the call
	/// succeeded, so a call that returns a result pushes 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindByName_s(IntPtr l) {
		try {
			UnityEngine.GameObject a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			UnityEngine.GameObject ret=Util.FindByName(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			// Any exception, including a failed argument type check, is reported to Lua through
			// error instead of escaping this callback.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindName_s(IntPtr l) {
		try {
			UnityEngine.GameObject a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			UnityEngine.GameObject ret=Util.FindName(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindNames_s(IntPtr l) {
		try {
			UnityEngine.GameObject a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			UnityEngine.GameObject[] ret=Util.FindNames(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UIFindName_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			UnityEngine.GameObject ret=Util.UIFindName(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HierarchyTraversal_s(IntPtr l) {
		try {
			UnityEngine.Transform a1;
			checkType(l,1,out a1);
			System.Action<UnityEngine.Transform> a2;
			// The Lua function in slot 2 is wrapped as a C# Action before Util receives it.
			LuaDelegation.checkDelegate(l,2,out a2);
			Util.HierarchyTraversal(a1,a2);
			// This call returns nothing, so only the success flag is pushed.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStringId_s(IntPtr l) {
		try {
			UnityEngine.Component a1;
			checkType(l,1,out a1);
			System.String ret=Util.GetStringId(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetId_s(IntPtr l) {
		try {
			UnityEngine.Component a1;
			checkType(l,1,out a1);
			System.Int32 ret=Util.GetId(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// Lua sees these functions under the name Util.
		getTypeTable(l,"Util");
		addMember(l,FindByName_s);
		addMember(l,FindName_s);
		addMember(l,FindNames_s);
		addMember(l,UIFindName_s);
		addMember(l,HierarchyTraversal_s);
		addMember(l,GetStringId_s);
		addMember(l,GetId_s);
		// A null constructor means Lua scripts cannot create a Util; they can only call the static
		// functions registered above.
		createTypeMetatable(l,null, typeof(Util));
	}
}
