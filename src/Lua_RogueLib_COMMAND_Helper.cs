using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.COMMAND.Helper for Lua scripts: the commands put on the command queue.
/// </summary>
public class Lua_RogueLib_COMMAND_Helper : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Add_s(IntPtr l) {
		try {
			// The overloads are told apart by the types of the Lua arguments and tried in this
			// order. The first match is called.
			int argc = LuaDLL.lua_gettop(l);
			// A DATA object, for example one returned by CreateAction, is checked first.
			if(matchType(l,argc,1,typeof(RogueLib.COMMAND.DATA))){
				RogueLib.COMMAND.DATA a1;
				checkType(l,1,out a1);
				RogueLib.COMMAND.Helper.Add(a1);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				RogueLib.COMMAND.Helper.Add(a1);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.String),typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				System.String a2;
				checkType(l,2,out a2);
				RogueLib.COMMAND.Helper.Add(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.COMMAND.ACTION))){
				RogueLib.COMMAND.ACTION a1;
				checkEnum(l,1,out a1);
				RogueLib.COMMAND.Helper.Add(a1);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.COMMAND.ACTION),typeof(System.String))){
				RogueLib.COMMAND.ACTION a1;
				checkEnum(l,1,out a1);
				System.String a2;
				checkType(l,2,out a2);
				RogueLib.COMMAND.Helper.Add(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.COMMAND.ACTION),typeof(System.String),typeof(System.String),typeof(System.String))){
				RogueLib.COMMAND.ACTION a1;
				checkEnum(l,1,out a1);
				System.String a2;
				checkType(l,2,out a2);
				System.String a3;
				checkType(l,3,out a3);
				System.String a4;
				checkType(l,4,out a4);
				RogueLib.COMMAND.Helper.Add(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			// When nothing matches, the call returns false plus a message and does not raise an
			// error.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddSE_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddSE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBGM_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddBGM(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBGMFade_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddBGMFade(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddBGMContinue_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			RogueLib.COMMAND.Helper.AddBGMContinue(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Do_s(IntPtr l) {
		try {
			System.Func<System.Single> a1;
			// The Lua function becomes a Func<float>, so it must return a number each time it is
			// invoked.
			LuaDelegation.checkDelegate(l,1,out a1);
			RogueLib.COMMAND.Helper.Do(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateAction_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// The returned DATA can be passed back to Add.
			RogueLib.COMMAND.DATA ret=RogueLib.COMMAND.Helper.CreateAction(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearContinueBuffer_s(IntPtr l) {
		try {
			RogueLib.COMMAND.Helper.ClearContinueBuffer();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.COMMAND.Helper");
		addMember(l,Add_s);
		addMember(l,AddSE_s);
		addMember(l,AddBGM_s);
		addMember(l,AddBGMFade_s);
		addMember(l,AddBGMContinue_s);
		addMember(l,Do_s);
		addMember(l,CreateAction_s);
		addMember(l,ClearContinueBuffer_s);
		createTypeMetatable(l,null, typeof(RogueLib.COMMAND.Helper));
	}
}
