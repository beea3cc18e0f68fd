using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RenriRia.CS.DataPrefs for Lua scripts.
/// </summary>
public class Lua_RenriRia_CS_DataPrefs : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetNow_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// Static bindings have no self, so the first argument is in slot 1.
			RenriRia.CS.DataPrefs.DataFAT ret=RenriRia.CS.DataPrefs.GetNow(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetNextNo_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 ret=RenriRia.CS.DataPrefs.GetNextNo(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MovePrev_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Boolean ret=RenriRia.CS.DataPrefs.MovePrev(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetNext_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			RenriRia.CS.DataPrefs.SetNext(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Remove_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			RenriRia.CS.DataPrefs.Remove(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadFile_s(IntPtr l) {
		try {
			// argc is the number of Lua arguments. The branches are tried in order and the first
			// match is called.
			int argc = LuaDLL.lua_gettop(l);
			// The two-argument form is tried first. A string plus a DataFAT, such as one returned
			// by GetNow, reaches LoadFile(a1,a2).
			if(matchType(l,argc,1,typeof(System.String),typeof(RenriRia.CS.DataPrefs.DataFAT))){
				System.String a1;
				checkType(l,1,out a1);
				RenriRia.CS.DataPrefs.DataFAT a2;
				checkType(l,2,out a2);
				System.Byte[] ret=RenriRia.CS.DataPrefs.LoadFile(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,1,typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				System.Byte[] ret=RenriRia.CS.DataPrefs.LoadFile(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// When no branch matches, Lua gets false and a message as two values, and no error is
			// raised.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RenriRia.CS.DataPrefs");
		addMember(l,GetNow_s);
		addMember(l,GetNextNo_s);
		addMember(l,MovePrev_s);
		addMember(l,SetNext_s);
		addMember(l,Remove_s);
		addMember(l,LoadFile_s);
		createTypeMetatable(l,null, typeof(RenriRia.CS.DataPrefs));
	}
}
