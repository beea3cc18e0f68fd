/*
 * Exposes PvpLeagueRanking to Lua scripts through SLua. reg builds the type table, attaches a
 * getter for each property plus a setter for all but League, and installs constructor on the
 * metatable. Each callback reads its receiver with checkSelf and any argument from stack slot 2.
 * It then pushes true ahead of any result so the Lua side can tell success from the error path.
 * Any exception is caught and handed to error, so no C# exception leaves a callback.
 */
using System;
using SLua;
using LuaInterface;

/// <summary>
/// Carries no fields of its own; all the work is in static callbacks that take the Lua state
/// pointer l.
/// </summary>
public class Lua_PvpLeagueRanking : LuaObject {
	public Lua_PvpLeagueRanking() {
	}
	/// <summary>
	/// The attribute lets these static methods be handed to native Lua as function pointers under
	/// ahead-of-time compilation, which is why every callback here carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			PvpLeagueRanking o;
			o=new PvpLeagueRanking();
			// Two values go back: the success flag first, then the new instance, matching the
			// returned count of 2.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// error turns the exception into the callback's return value, so a failing call
			// reports back to Lua instead of unwinding into native code.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			// checkSelf takes the receiver from slot 1; if the object there is not a
			// PvpLeagueRanking, the cast throws and the catch block reports it.
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Id);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Id(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			// Id is read as a 64-bit integer, unlike the other numeric members, which are Int32.
			System.Int64 v;
			checkType(l,2,out v);
			self.Id=v;
			pushValue(l,true);
			// Setters return only the success flag, so the count is 1 rather than 2.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UserId(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.UserId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UserId(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.UserId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PvpLeagueId(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.PvpLeagueId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PvpLeagueId(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.PvpLeagueId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Season(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Season);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Season(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Season=v;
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
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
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
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			System.Int32 v;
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
	static public int get_Rank(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Rank);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Rank(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Rank=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EnabledAt(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.EnabledAt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EnabledAt(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			System.DateTime v;
			// DateTime is a struct, so it is read through checkValueType rather than checkType, as
			// set_DisabledAt also does.
			checkValueType(l,2,out v);
			self.EnabledAt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DisabledAt(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DisabledAt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DisabledAt(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			System.DateTime v;
			checkValueType(l,2,out v);
			self.DisabledAt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_League(IntPtr l) {
		try {
			PvpLeagueRanking self=(PvpLeagueRanking)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.League);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"PvpLeagueRanking");
		// Each addMember call binds a Lua-visible name to its getter and setter pair, and the
		// names match the C# property names exactly.
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"UserId",get_UserId,set_UserId,true);
		addMember(l,"PvpLeagueId",get_PvpLeagueId,set_PvpLeagueId,true);
		addMember(l,"Season",get_Season,set_Season,true);
		addMember(l,"Point",get_Point,set_Point,true);
		addMember(l,"Rank",get_Rank,set_Rank,true);
		addMember(l,"EnabledAt",get_EnabledAt,set_EnabledAt,true);
		addMember(l,"DisabledAt",get_DisabledAt,set_DisabledAt,true);
		// Passing null as the setter makes League read-only from Lua.
		addMember(l,"League",get_League,null,true);
		// This runs after all members are added, and it registers constructor so that calling the
		// type from Lua creates a new instance.
		createTypeMetatable(l,constructor, typeof(PvpLeagueRanking));
	}
}
