using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.POINTSTRING for Lua scripts; the members of POINT come from its base class.
/// </summary>
public class Lua_RogueLib_POINTSTRING : LuaObject {
	/// <summary>
	/// Same dispatch as POINTINT. The copy form needs a POINTSTRING, and the numeric form takes two
	/// integers and then a string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			RogueLib.POINTSTRING o;
			if(matchType(l,argc,2)){
				o=new RogueLib.POINTSTRING();
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(RogueLib.POINTSTRING))){
				RogueLib.POINTSTRING a1;
				checkType(l,2,out a1);
				o=new RogueLib.POINTSTRING(a1);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Int32),typeof(System.Int32),typeof(System.String))){
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.String a3;
				checkType(l,4,out a3);
				o=new RogueLib.POINTSTRING(a1,a2,a3);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Only the POINTSTRING overload of Set is bound. A plain POINT or another type is rejected by
	/// checkType.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Set(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			RogueLib.POINTSTRING a1;
			checkType(l,2,out a1);
			self.Set(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Point(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Point);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Point(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			RogueLib.POINT v;
			checkType(l,2,out v);
			self.Point=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Value(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Value);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Value is a string here, whereas POINTINT's Value is an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Value(IntPtr l) {
		try {
			RogueLib.POINTSTRING self=(RogueLib.POINTSTRING)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.Value=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.POINTSTRING");
		addMember(l,Set);
		addMember(l,"Point",get_Point,set_Point,true);
		addMember(l,"Value",get_Value,set_Value,true);
		// The base type gives scripts POINT's members on a POINTSTRING.
		createTypeMetatable(l,constructor, typeof(RogueLib.POINTSTRING),typeof(RogueLib.POINT));
	}
}
