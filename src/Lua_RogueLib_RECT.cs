using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.RECT for Lua scripts.
/// </summary>
public class Lua_RogueLib_RECT : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			// argc counts every stack slot including index 1. Each matchType below checks only the
			// values from index 2 on against the listed types.
			int argc = LuaDLL.lua_gettop(l);
			RogueLib.RECT o;
			// With no types listed, this matches only when nothing follows index 1, which is the
			// no-argument form.
			if(matchType(l,argc,2)){
				o=new RogueLib.RECT();
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(RogueLib.POINT))){
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				o=new RogueLib.RECT(a1);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Int32),typeof(System.Int32),typeof(System.Int32),typeof(System.Int32))){
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				System.Int32 a4;
				checkType(l,5,out a4);
				o=new RogueLib.RECT(a1,a2,a3,a4);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			// When no signature matched, the result is false plus a message rather than an
			// exception, so Lua sees a failed call.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Enlarge(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			// Enlarge returns nothing, so only the success flag is pushed and the count is 1.
			self.Enlarge(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InRect(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Overloads are tried from top to bottom and the first match wins. Reordering these
			// branches can change which InRect runs if an argument fits more than one listed type.
			if(matchType(l,argc,2,typeof(RogueLib.POINT))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.InRect(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Int32),typeof(System.Int32))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Boolean ret=self.InRect(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(RogueLib.RECT))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				RogueLib.RECT a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.InRect(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(RogueLib.POINT),typeof(RogueLib.POINT))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				RogueLib.POINT a2;
				checkType(l,3,out a2);
				System.Boolean ret=self.InRect(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Int32),typeof(System.Int32),typeof(System.Int32),typeof(System.Int32))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				System.Int32 a4;
				checkType(l,5,out a4);
				System.Boolean ret=self.InRect(a1,a2,a3,a4);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// This is the same failure shape as in the constructor when the argument count or
			// types fit none of the five InRect forms.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToString(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			// This is bound as a named method, so Lua calls rect:ToString() to get the string.
			System.String ret=self.ToString();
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
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.x);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_x(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// Setters return only the success flag, so the count is 1. The value comes from index
			// 2 because index 1 holds the instance.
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
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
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
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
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
	static public int get_dx(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.dx);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dx(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.dx=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dy(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.dy);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dy(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.dy=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_minX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.minX);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_minX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.minX=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_minY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.minY);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_minY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.minY=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maxX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.maxX);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maxX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.maxX=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maxY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.maxY);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maxY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.maxY=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.RECT");
		addMember(l,Enlarge);
		addMember(l,InRect);
		addMember(l,ToString);
		// true registers these as instance members with both a getter and a setter, so Lua can
		// read and assign each field on a RECT value.
		addMember(l,"x",get_x,set_x,true);
		addMember(l,"y",get_y,set_y,true);
		addMember(l,"dx",get_dx,set_dx,true);
		addMember(l,"dy",get_dy,set_dy,true);
		addMember(l,"minX",get_minX,set_minX,true);
		addMember(l,"minY",get_minY,set_minY,true);
		addMember(l,"maxX",get_maxX,set_maxX,true);
		addMember(l,"maxY",get_maxY,set_maxY,true);
		// This must come after all addMember calls so every member is on the type table before the
		// metatable is built around it.
		createTypeMetatable(l,constructor, typeof(RogueLib.RECT));
	}
}
