using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.POINT for Lua scripts. The operators are registered under their op_ names,
/// which the Lua side turns into the metamethods (+, -, ==).
/// </summary>
public class Lua_RogueLib_POINT : LuaObject {
	/// <summary>
	/// Overloads are tried in order, and each needs an exact argument count. Index 1 is the class
	/// table, so script arguments start at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			RogueLib.POINT o;
			// Only the class table was passed, so this creates an empty POINT.
			if(matchType(l,argc,2)){
				o=new RogueLib.POINT();
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(RogueLib.POINT))){
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				o=new RogueLib.POINT(a1);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Int32),typeof(System.Int32))){
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				o=new RogueLib.POINT(a1,a2);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			// No overload matched. False replaces the success flag and is followed by a message,
			// so the caller gets a failed result instead of an exception.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Set changes the object behind self in place and returns only the success flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Set(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(RogueLib.POINT))){
				RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				self.Set(a1);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(System.Int32),typeof(System.Int32))){
				RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				self.Set(a1,a2);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Clear(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			self.Clear();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Equals(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The POINT overload must be tested before the Object one, which matches any argument.
			// If they were swapped, a POINT argument would reach Equals(object).
			if(matchType(l,argc,2,typeof(RogueLib.POINT))){
				RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.Equals(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Int32),typeof(System.Int32))){
				RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Boolean ret=self.Equals(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Object))){
				RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
				System.Object a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.Equals(a1);
				pushValue(l,true);
				pushValue(l,ret);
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
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetHashCode(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Int32 ret=self.GetHashCode();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapPoint(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Boolean ret=self.InMapPoint();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapArray(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Boolean ret=self.InMapArray();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddDirectionVec8(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.AddDirectionVec8(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Clone(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Object ret=self.Clone();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToString(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.String ret=self.ToString();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Operators have no self. Both operands come from indices 1 and 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Subtraction(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			RogueLib.POINT ret=a1-a2;
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// matchType starts at index 1 here, unlike the methods, because both operands are arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Addition(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,1,typeof(RogueLib.POINT),typeof(RogueLib.POINT))){
				RogueLib.POINT a1;
				checkType(l,1,out a1);
				RogueLib.POINT a2;
				checkType(l,2,out a2);
				RogueLib.POINT ret=a1+a2;
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.POINT),typeof(RogueLib.DIRECTION))){
				RogueLib.POINT a1;
				checkType(l,1,out a1);
				RogueLib.DIRECTION a2;
				checkEnum(l,2,out a2);
				RogueLib.POINT ret=a1+a2;
				pushValue(l,true);
				pushValue(l,ret);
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
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Equality(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			System.Boolean ret=a1==a2;
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Inequality(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			System.Boolean ret=a1!=a2;
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Length(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Single ret=self.Length();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_x(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.x);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// x and y are registered with setters, so scripts can assign them directly on a POINT.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_x(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.x=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_y(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.y);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_y(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.y=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsZero(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsZero);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.POINT");
		addMember(l,Set);
		addMember(l,Clear);
		addMember(l,Equals);
		addMember(l,GetHashCode);
		addMember(l,InMapPoint);
		addMember(l,InMapArray);
		addMember(l,AddDirectionVec8);
		addMember(l,Clone);
		addMember(l,ToString);
		addMember(l,op_Subtraction);
		addMember(l,op_Addition);
		addMember(l,op_Equality);
		addMember(l,op_Inequality);
		addMember(l,Length);
		addMember(l,"x",get_x,set_x,true);
		addMember(l,"y",get_y,set_y,true);
		// IsZero has no setter, so it is read-only from Lua.
		addMember(l,"IsZero",get_IsZero,null,true);
		createTypeMetatable(l,constructor, typeof(RogueLib.POINT));
	}
}
