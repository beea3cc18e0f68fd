using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds DialogManager for Lua scripts: the stack of open dialog panels (Open, Close).
/// </summary>
public class Lua_DialogManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			DialogManager o;
			o=new DialogManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open_s(IntPtr l) {
		try {
			UIPanel a1;
			checkType(l,1,out a1);
			DialogManager.Open(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Close_s(IntPtr l) {
		try {
			DialogManager.Close();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DepthStep(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,DialogManager.DepthStep);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BaseDepth(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,DialogManager.BaseDepth);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Stack(IntPtr l) {
		try {
			// Stack belongs to an instance, so the Lua call needs a DialogManager as self; Open
			// and Close are static and take none.
			DialogManager self=(DialogManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Stack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Stack(IntPtr l) {
		try {
			DialogManager self=(DialogManager)checkSelf(l);
			System.Collections.Generic.Stack<UIPanel> v;
			checkType(l,2,out v);
			// This swaps the whole stack object for the one passed in, rather than changing the
			// current stack's contents.
			self.Stack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_S(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,DialogManager.S);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"DialogManager");
		addMember(l,Open_s);
		addMember(l,Close_s);
		// DepthStep and BaseDepth have no setter, so Lua can read them but never change them.
		addMember(l,"DepthStep",get_DepthStep,null,false);
		addMember(l,"BaseDepth",get_BaseDepth,null,false);
		addMember(l,"Stack",get_Stack,set_Stack,true);
		addMember(l,"S",get_S,null,false);
		// The base type lets Lua reach members bound for MonoAutoSingleton<DialogManager> through
		// this type as well.
		createTypeMetatable(l,constructor, typeof(DialogManager),typeof(MonoAutoSingleton<DialogManager>));
	}
}
