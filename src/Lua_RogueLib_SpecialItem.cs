/*
 * Exposes RogueLib.SpecialItem to Lua scripts through SLua. Each callback reads the instance from
 * stack index 1 with checkSelf, converts the remaining arguments with checkType, checkEnum or
 * checkArray, and calls the matching C# member. It then pushes true, pushes any result after it,
 * and returns how many values it pushed. Any exception is caught and passed to error(l,e). reg
 * fills the type table with these callbacks and attaches the constructor, and it has to run before
 * scripts can reach the type. Param, OverwriteCheckName and ItemTarget are registered with no
 * getter, so Lua can set them but not read them.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_RogueLib_SpecialItem : LuaObject {
	public Lua_RogueLib_SpecialItem() {}

	/// <summary>
	/// MonoPInvokeCallback marks this static method as a callback that native Lua code can call,
	/// which ahead-of-time compiled runtimes require.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.SpecialItem o;
			o=new RogueLib.SpecialItem();
			// The leading true is the success marker, and the returned count of 2 covers that
			// marker plus the new object.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// The value returned by error becomes this callback's result count, so a failure never
			// reaches the pushes in the try block.
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ParamString(IntPtr l) {
		try {
			// If the value at index 1 is not a SpecialItem, the cast throws and the catch below
			// turns it into a Lua error.
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.String a1;
			// The key is read from stack index 2 because index 1 holds self; the same layout is
			// used by all the Param* callbacks.
			checkType(l,2,out a1);
			System.String ret=self.ParamString(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ParamInt(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 ret=self.ParamInt(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ParamFloat(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Single ret=self.ParamFloat(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ParamBool(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Boolean ret=self.ParamBool(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ParamIntParse(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 ret=self.ParamIntParse(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteStart(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			self.ExecuteStart();
			pushValue(l,true);
			// Execute-style calls return nothing, so only the success flag is pushed and counted.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Execute(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			self.Execute();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Create_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=RogueLib.SpecialItem.Create(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Next(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			pushValue(l,true);
			// Next holds another SpecialItem, the type that set_Next accepts, so Lua receives an
			// item object it can call further.
			pushValue(l,self.Next);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Next(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			RogueLib.SpecialItem v;
			checkType<RogueLib.SpecialItem>(l,2,out v);
			self.Next=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Param(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			Newtonsoft.Json.Linq.JToken v;
			// The value must convert to a Newtonsoft JToken; any other Lua value makes checkType
			// fail and raises a Lua error.
			checkType<Newtonsoft.Json.Linq.JToken>(l,2,out v);
			self.Param=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OverwriteCheckName(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.OverwriteCheckName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ItemTarget(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			RogueLib.SpecialItem.ITEM_TARGET v;
			// checkEnum converts the Lua value into SpecialItem.ITEM_TARGET before it is assigned.
			checkEnum<RogueLib.SpecialItem.ITEM_TARGET>(l,2,out v);
			self.ItemTarget=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FolderItemNo(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.FolderItemNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_FolderItemNo(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.FolderItemNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ItemNo(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ItemNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ItemNo(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			System.Int32[] v;
			// checkArray converts a Lua table into an Int32 array; get_ItemNo pushes the stored
			// array back to Lua.
			checkArray(l,2,out v);
			self.ItemNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Position(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Position);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Position(IntPtr l) {
		try {
			RogueLib.SpecialItem self=(RogueLib.SpecialItem)checkSelf(l);
			RogueLib.POINT v;
			// POINT is read through the generic checkType, so the Lua value must already be a
			// POINT.
			checkType<RogueLib.POINT>(l,2,out v);
			self.Position=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.SpecialItem");
		// Each plain method is registered under its own C# name; Create_s is registered as a
		// static member.
		addMember(l,ParamString);
		addMember(l,ParamInt);
		addMember(l,ParamFloat);
		addMember(l,ParamBool);
		addMember(l,ParamIntParse);
		addMember(l,ExecuteStart);
		addMember(l,Execute);
		addMember(l,Create_s);
		// A property entry pairs a getter with a setter, and the final true registers it as an
		// instance member.
		addMember(l,"Next",get_Next,set_Next,true);
		// Passing null as the getter leaves Param write-only from Lua.
		addMember(l,"Param",null,set_Param,true);
		addMember(l,"OverwriteCheckName",null,set_OverwriteCheckName,true);
		addMember(l,"ItemTarget",null,set_ItemTarget,true);
		addMember(l,"FolderItemNo",get_FolderItemNo,set_FolderItemNo,true);
		addMember(l,"ItemNo",get_ItemNo,set_ItemNo,true);
		addMember(l,"Position",get_Position,set_Position,true);
		// createTypeMetatable runs after every addMember call because it completes the type table
		// those calls filled and ties the constructor callback to the SpecialItem type.
		createTypeMetatable(l,constructor, typeof(RogueLib.SpecialItem));
	}
}
