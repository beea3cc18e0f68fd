using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds StringManager for Lua scripts: the texts looked up by key.
/// </summary>
public class Lua_StringManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			StringManager o;
			o=new StringManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Bind(IntPtr l) {
		try {
			StringManager self=(StringManager)checkSelf(l);
			// Bind is an instance call, unlike the static _s lookups below, so it needs a
			// StringManager at index 1.
			self.Bind();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetString_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String ret=StringManager.GetString(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Format_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Object[] a2;
			// checkParams gathers every argument from index 2 onward into one object[]. A Lua call
			// Format(key, a, b) arrives as a1 = key and a2 = {a, b}.
			checkParams(l,2,out a2);
			System.String ret=StringManager.Format(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int T_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Object[] a2;
			// As in Format_s, all arguments after the key become a2.
			checkParams(l,2,out a2);
			System.String ret=StringManager.T(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EditMessage_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String ret=StringManager.EditMessage(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetTranslatedMessage_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String ret=StringManager.GetTranslatedMessage(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CleanupTags_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String ret=StringManager.CleanupTags(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Truncate_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			// The length arrives as an Int32 read from index 2.
			checkType(l,2,out a2);
			System.String ret=StringManager.Truncate(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TableFilename(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,StringManager.TableFilename);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,StringManager.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"StringManager");
		addMember(l,Bind);
		addMember(l,GetString_s);
		addMember(l,Format_s);
		addMember(l,T_s);
		addMember(l,EditMessage_s);
		addMember(l,GetTranslatedMessage_s);
		addMember(l,CleanupTags_s);
		addMember(l,Truncate_s);
		// TableFilename and Instance have a null setter, so Lua can only read them. Both are
		// static (false).
		addMember(l,"TableFilename",get_TableFilename,null,false);
		addMember(l,"Instance",get_Instance,null,false);
		// No parent type is passed, so lookups that miss here do not continue into a base class
		// table.
		createTypeMetatable(l,constructor, typeof(StringManager));
	}
}
