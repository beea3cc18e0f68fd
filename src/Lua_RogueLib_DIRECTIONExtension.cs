using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.DIRECTIONExtension for Lua scripts; the extension methods are called on
/// the class table with the direction as first argument.
/// </summary>
public class Lua_RogueLib_DIRECTIONExtension : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Rotate_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			// The class table is called directly, so the direction is argument 1 rather than self.
			// checkEnum reads it as its numeric value.
			checkEnum(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			RogueLib.DIRECTION ret=RogueLib.DIRECTIONExtension.Rotate(a1,a2);
			pushValue(l,true);
			// Directions go back to Lua as plain integers, the same form checkEnum accepts, so a
			// result can be passed straight into the next call.
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToNumber_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			System.Int32 ret=RogueLib.DIRECTIONExtension.ToNumber(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToPos_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			RogueLib.POINT ret=RogueLib.DIRECTIONExtension.ToPos(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToDir_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.DIRECTION ret=RogueLib.DIRECTIONExtension.ToDir(a1);
			pushValue(l,true);
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Random_s(IntPtr l) {
		try {
			RogueLib.DIRECTION ret=RogueLib.DIRECTIONExtension.Random();
			pushValue(l,true);
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.DIRECTIONExtension");
		addMember(l,Rotate_s);
		addMember(l,ToNumber_s);
		addMember(l,ToPos_s);
		addMember(l,ToDir_s);
		addMember(l,Random_s);
		// With a null constructor, these helpers can be reached only through the class table.
		createTypeMetatable(l,null, typeof(RogueLib.DIRECTIONExtension));
	}
}
