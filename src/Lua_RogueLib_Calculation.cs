using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.Calculation for Lua scripts. A ref argument comes back as an extra result.
/// </summary>
public class Lua_RogueLib_Calculation : LuaObject {
	/// <summary>
	/// Registered as a static function, so arguments start at stack index 1 and no self is checked.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcPercent_s(IntPtr l) {
		try {
			// argc counts every value Lua passed, so extra trailing arguments also take part in
			// the overload tests.
			int argc = LuaDLL.lua_gettop(l);
			// The first branch whose types match wins, so the order of these two tests decides
			// which CalcPercent overload a call reaches.
			if(matchType(l,argc,1,typeof(System.Int32),typeof(System.Int32))){
				System.Int32 a1;
				checkType(l,1,out a1);
				System.Int32 a2;
				checkType(l,2,out a2);
				System.Int32 ret=RogueLib.Calculation.CalcPercent(a1,a2);
				// Every binding pushes true first so the Lua side can tell a result from a
				// failure; the count returned includes that flag.
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,1,typeof(System.Int32),typeof(System.Single))){
				System.Int32 a1;
				checkType(l,1,out a1);
				System.Single a2;
				checkType(l,2,out a2);
				System.Int32 ret=RogueLib.Calculation.CalcPercent(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Neither overload matched. The failure comes back as false plus a message rather than
			// as a Lua error, still as two values.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			// Any exception from reading arguments or from the call itself becomes a Lua error
			// through error(l,e).
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcValueMaxMin_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.Int32 a3;
			checkType(l,3,out a3);
			System.Int32 a4;
			checkType(l,4,out a4);
			System.Int32 ret=RogueLib.Calculation.CalcValueMaxMin(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RollDice_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.Int32 a3;
			checkType(l,3,out a3);
			System.Int32 ret=RogueLib.Calculation.RollDice(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int calcDistance_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.Int32 a3;
			checkType(l,3,out a3);
			System.Int32 a4;
			checkType(l,4,out a4);
			System.Single ret=RogueLib.Calculation.calcDistance(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int newStateRateCount_s(IntPtr l) {
		try {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt a1;
			// ObscuredInt is read with checkValueType, as a value type, not through the plain
			// number path used for Int32.
			checkValueType(l,1,out a1);
			System.Boolean ret=RogueLib.Calculation.newStateRateCount(ref a1);
			pushValue(l,true);
			pushValue(l,ret);
			// The ref argument is pushed again after the call, so Lua gets three values: the flag,
			// the result and the updated counter.
			pushValue(l,a1);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RandomRate_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 ret=RogueLib.Calculation.RandomRate(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int getSortValue_s(IntPtr l) {
		try {
			System.Int64 ret=RogueLib.Calculation.getSortValue();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ByteToInt_s(IntPtr l) {
		try {
			System.Byte a1;
			checkType(l,1,out a1);
			// The byte is passed by ref, and its value after the call follows the result as a
			// third value.
			System.Int32 ret=RogueLib.Calculation.ByteToInt(ref a1);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a1);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UShortToInt_s(IntPtr l) {
		try {
			System.UInt16 a1;
			checkType(l,1,out a1);
			System.Int32 ret=RogueLib.Calculation.UShortToInt(ref a1);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a1);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ContinuousState(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.Calculation.ContinuousState);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.Calculation");
		addMember(l,CalcPercent_s);
		addMember(l,CalcValueMaxMin_s);
		addMember(l,RollDice_s);
		addMember(l,calcDistance_s);
		addMember(l,newStateRateCount_s);
		addMember(l,RandomRate_s);
		addMember(l,getSortValue_s);
		addMember(l,ByteToInt_s);
		addMember(l,UShortToInt_s);
		// A null setter makes ContinuousState read-only from Lua. The false registers it on the
		// class table, not on instances.
		addMember(l,"ContinuousState",get_ContinuousState,null,false);
		// No constructor is given, so Lua scripts cannot create a Calculation.
		createTypeMetatable(l,null, typeof(RogueLib.Calculation));
	}
}
