using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RenriRia.CS.PlayerPrefs for Lua scripts: the saved settings by key.
/// </summary>
public class Lua_RenriRia_CS_PlayerPrefs : LuaObject {
	/// <summary>
	/// These are static bindings, so arguments start at slot 1 because there is no self.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Flush_s(IntPtr l) {
		try {
			RenriRia.CS.PlayerPrefs.Flush();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DeleteAll_s(IntPtr l) {
		try {
			RenriRia.CS.PlayerPrefs.DeleteAll();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetString_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			RenriRia.CS.PlayerPrefs.SetString(a1,a2);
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
			System.String a2;
			// Each getter reads two arguments, the key and a second value of the stored type, and
			// passes both on.
			checkType(l,2,out a2);
			System.String ret=RenriRia.CS.PlayerPrefs.GetString(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetInt_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			RenriRia.CS.PlayerPrefs.SetInt(a1,a2);
			pushValue(l,true);
			return 1;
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
			System.Int32 ret=RenriRia.CS.PlayerPrefs.GetInt(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetFloat_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Single a2;
			// Lua numbers are doubles, and the value narrows here to a 32-bit float. For example,
			// 0.1 comes back as about 0.100000001.
			checkType(l,2,out a2);
			RenriRia.CS.PlayerPrefs.SetFloat(a1,a2);
			pushValue(l,true);
			return 1;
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
			System.Single ret=RenriRia.CS.PlayerPrefs.GetFloat(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetBool_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Boolean a2;
			checkType(l,2,out a2);
			RenriRia.CS.PlayerPrefs.SetBool(a1,a2);
			pushValue(l,true);
			return 1;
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
			System.Boolean ret=RenriRia.CS.PlayerPrefs.GetBool(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RenriRia.CS.PlayerPrefs");
		addMember(l,Flush_s);
		addMember(l,DeleteAll_s);
		addMember(l,SetString_s);
		addMember(l,GetString_s);
		addMember(l,SetInt_s);
		addMember(l,GetInt_s);
		addMember(l,SetFloat_s);
		addMember(l,GetFloat_s);
		addMember(l,SetBool_s);
		addMember(l,GetBool_s);
		// The type is registered without a constructor, so Lua uses only its static members.
		createTypeMetatable(l,null, typeof(RenriRia.CS.PlayerPrefs));
	}
}
