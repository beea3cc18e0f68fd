using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.DirectionHelper for Lua scripts.
/// </summary>
public class Lua_RogueLib_DirectionHelper : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ConvDirectionToIndex_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			// The direction arrives as a number and is read through checkEnum, like every
			// DIRECTION argument in this class.
			checkEnum(l,1,out a1);
			System.Int32 ret=RogueLib.DirectionHelper.ConvDirectionToIndex(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ConvDirectionToIndexStraight_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			// Only the array is pushed. Its length and contents are decided by
			// ConvDirectionToIndexStraight.
			System.Int32[] ret=RogueLib.DirectionHelper.ConvDirectionToIndexStraight(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InvertDirection_s(IntPtr l) {
		try {
			RogueLib.DIRECTION a1;
			checkEnum(l,1,out a1);
			RogueLib.DIRECTION ret=RogueLib.DirectionHelper.InvertDirection(a1);
			pushValue(l,true);
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcHeadToward_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			RogueLib.DIRECTION ret=RogueLib.DirectionHelper.CalcHeadToward(a1,a2);
			pushValue(l,true);
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcDirectionLong_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			RogueLib.DIRECTION ret=RogueLib.DirectionHelper.CalcDirectionLong(a1,a2);
			pushValue(l,true);
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcAdjoinDirection_s(IntPtr l) {
		try {
			// CalcAdjoinDirection has two overloads, one taking two POINTs and one taking two
			// ints. They are told apart only by the types matchType sees here.
			int argc = LuaDLL.lua_gettop(l);
			// The POINT pair is tested first. A call with two numbers falls through to the int
			// overload.
			if(matchType(l,argc,1,typeof(RogueLib.POINT),typeof(RogueLib.POINT))){
				RogueLib.POINT a1;
				checkType(l,1,out a1);
				RogueLib.POINT a2;
				checkType(l,2,out a2);
				RogueLib.DIRECTION ret=RogueLib.DirectionHelper.CalcAdjoinDirection(a1,a2);
				pushValue(l,true);
				pushEnum(l,(int)ret);
				return 2;
			}
			else if(matchType(l,argc,1,typeof(System.Int32),typeof(System.Int32))){
				System.Int32 a1;
				checkType(l,1,out a1);
				System.Int32 a2;
				checkType(l,2,out a2);
				RogueLib.DIRECTION ret=RogueLib.DirectionHelper.CalcAdjoinDirection(a1,a2);
				pushValue(l,true);
				pushEnum(l,(int)ret);
				return 2;
			}
			// Any other mix of argument count or types yields false plus a message, not a Lua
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
	static public int CalcAddDirection_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			RogueLib.DIRECTION a3;
			// Argument 3 is a direction read as its enum value, while arguments 1 and 2 are plain
			// ints.
			checkEnum(l,3,out a3);
			RogueLib.POINT ret=RogueLib.DirectionHelper.CalcAddDirection(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcRayLine_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			System.Int32 ret=RogueLib.DirectionHelper.CalcRayLine(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int calcDirectionVector_s(IntPtr l) {
		try {
			UnityEngine.Vector3 a1;
			// Both arguments are read as Vector3 value types, so the script must pass a Vector3
			// for each of them.
			checkValueType(l,1,out a1);
			UnityEngine.Vector3 a2;
			checkValueType(l,2,out a2);
			RogueLib.DIRECTION ret=RogueLib.DirectionHelper.calcDirectionVector(a1,a2);
			pushValue(l,true);
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckVisibility_s(IntPtr l) {
		try {
			RogueLib.PlayerClass a1;
			// Order matters: argument 1 must be the PlayerClass and argument 2 the EnemyClass.
			checkType(l,1,out a1);
			RogueLib.EnemyClass a2;
			checkType(l,2,out a2);
			System.Boolean ret=RogueLib.DirectionHelper.CheckVisibility(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckVisibilityArea_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.DIRECTION a2;
			// The middle argument is the direction. The two POINTs on either side are not
			// interchangeable with it.
			checkEnum(l,2,out a2);
			RogueLib.POINT a3;
			checkType(l,3,out a3);
			System.Boolean ret=RogueLib.DirectionHelper.CheckVisibilityArea(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Conv10KeyStringToDirections_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// The string is handed over unchanged. How it is parsed, and what comes back for
			// unexpected characters, is decided by Conv10KeyStringToDirections.
			RogueLib.DIRECTION[] ret=RogueLib.DirectionHelper.Conv10KeyStringToDirections(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Conv10KeyStringToBit_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// The result is a single Byte, which Lua receives as a number in 0..255.
			System.Byte ret=RogueLib.DirectionHelper.Conv10KeyStringToBit(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dir8(IntPtr l) {
		try {
			pushValue(l,true);
			// This field is exposed with a getter only, so Lua can read it but cannot reassign it.
			pushValue(l,RogueLib.DirectionHelper.dir8);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_vec8(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.DirectionHelper.vec8);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_vec4(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.DirectionHelper.vec4);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_front6dir8(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.DirectionHelper.front6dir8);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_front6vec8(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.DirectionHelper.front6vec8);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_nearSearch8(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.DirectionHelper.nearSearch8);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.DirectionHelper");
		addMember(l,ConvDirectionToIndex_s);
		addMember(l,ConvDirectionToIndexStraight_s);
		addMember(l,InvertDirection_s);
		addMember(l,CalcHeadToward_s);
		addMember(l,CalcDirectionLong_s);
		addMember(l,CalcAdjoinDirection_s);
		addMember(l,CalcAddDirection_s);
		addMember(l,CalcRayLine_s);
		addMember(l,calcDirectionVector_s);
		addMember(l,CheckVisibility_s);
		addMember(l,CheckVisibilityArea_s);
		addMember(l,Conv10KeyStringToDirections_s);
		addMember(l,Conv10KeyStringToBit_s);
		// The null setter and the false mark these as read-only static members of the class table.
		addMember(l,"dir8",get_dir8,null,false);
		addMember(l,"vec8",get_vec8,null,false);
		addMember(l,"vec4",get_vec4,null,false);
		addMember(l,"front6dir8",get_front6dir8,null,false);
		addMember(l,"front6vec8",get_front6vec8,null,false);
		addMember(l,"nearSearch8",get_nearSearch8,null,false);
		// No constructor is given, so DirectionHelper is used only through its static members.
		createTypeMetatable(l,null, typeof(RogueLib.DirectionHelper));
	}
}
