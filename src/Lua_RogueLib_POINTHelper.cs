using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.POINTHelper for Lua scripts. The out arguments come back as extra results.
/// </summary>
public class Lua_RogueLib_POINTHelper : LuaObject {
	/// <summary>
	/// Static helper: arguments start at index 1 with no self. The two out POINTs are pushed after
	/// the flag in parameter order, which gives 3 results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcLeftTopRightBottom_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			RogueLib.POINT a3;
			RogueLib.POINT a4;
			RogueLib.POINTHelper.CalcLeftTopRightBottom(a1,a2,out a3,out a4);
			pushValue(l,true);
			pushValue(l,a3);
			pushValue(l,a4);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes two loose integers rather than a POINT and returns the bool result after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapPoint_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.Boolean ret=RogueLib.POINTHelper.InMapPoint(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapArray_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.Boolean ret=RogueLib.POINTHelper.InMapArray(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreatePoint_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			RogueLib.POINT ret=RogueLib.POINTHelper.CreatePoint(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.POINTHelper");
		addMember(l,CalcLeftTopRightBottom_s);
		addMember(l,InMapPoint_s);
		addMember(l,InMapArray_s);
		addMember(l,CreatePoint_s);
		// The constructor is null, so Lua cannot create a POINTHelper. Only its static functions
		// are reachable.
		createTypeMetatable(l,null, typeof(RogueLib.POINTHelper));
	}
}
