using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds Configure for Lua scripts: the settings read by key (Get, GetBool, GetInt, GetFloat)
/// and Condition. Each wrapper returns true on success, followed by any result.
/// </summary>
public class Lua_Configure : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Parse_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			Configure.Parse(a1);
			pushValue(l,true);
			// The return value is the number of Lua results: here only the success flag, since
			// Parse gives nothing back.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Get_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The overload is picked by argument count and types: one string calls Get(key), two
			// strings call Get(key, second string).
			if(matchType(l,argc,1,typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				System.String ret=Configure.Get(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,1,typeof(System.String),typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				System.String a2;
				checkType(l,2,out a2);
				System.String ret=Configure.Get(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// When neither shape matches, Lua gets false and a message rather than an error, so
			// callers must check the first result.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetBool_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Boolean a2;
			checkType(l,2,out a2);
			System.Boolean ret=Configure.GetBool(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInt_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.Int32 ret=Configure.GetInt(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetFloat_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Single a2;
			checkType(l,2,out a2);
			System.Single ret=Configure.GetFloat(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Condition_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Action a2;
			// The second argument must be a Lua function, which is wrapped as the Action handed to
			// Configure.Condition.
			LuaDelegation.checkDelegate(l,2,out a2);
			Configure.Condition(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Filename(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configure.Filename);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Configure");
		addMember(l,Parse_s);
		addMember(l,Get_s);
		addMember(l,GetBool_s);
		addMember(l,GetInt_s);
		addMember(l,GetFloat_s);
		addMember(l,Condition_s);
		// Filename has no setter, so Lua can only read it; false registers it on the type, not on
		// instances.
		addMember(l,"Filename",get_Filename,null,false);
		// No constructor is passed, so Lua cannot create a Configure and only reaches these static
		// members.
		createTypeMetatable(l,null, typeof(Configure));
	}
}
