using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds PvpHistory for Lua scripts: one recorded PVP battle.
/// </summary>
public class Lua_PvpHistory : LuaObject {
	/// <summary>
	/// Lua can create a blank record with PvpHistory() and then set its fields one by one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			PvpHistory o;
			o=new PvpHistory();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetId(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			System.Int64 ret=self.GetId();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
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
			PvpHistory self=(PvpHistory)checkSelf(l);
			System.Int64 v;
			// Id is 64-bit, while UserId, TargetId and Winner are 32-bit. A Lua number outside
			// Int32 range does not fit those three.
			checkType(l,2,out v);
			self.Id=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UserId(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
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
			PvpHistory self=(PvpHistory)checkSelf(l);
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
	static public int get_TargetId(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TargetId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TargetId(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.TargetId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Winner(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Winner);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Winner(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Winner=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CreatedAt(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CreatedAt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CreatedAt(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			System.DateTime v;
			checkType(l,2,out v);
			// CreatedAt must be given as a System.DateTime object, not as a Lua string or number.
			self.CreatedAt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Data(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Data);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Data(IntPtr l) {
		try {
			PvpHistory self=(PvpHistory)checkSelf(l);
			PvpHistory.HistoryData v;
			checkType(l,2,out v);
			self.Data=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Cache is static, so no self is read. The getter and setter act on one PvpHistory.Cache
	/// shared by every record.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Cache(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,PvpHistory.Cache);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Cache(IntPtr l) {
		try {
			RecordCache<PvpHistory> v;
			// This setter is static, yet the value is still taken from slot 2.
			checkType(l,2,out v);
			PvpHistory.Cache=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"PvpHistory");
		addMember(l,GetId);
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"UserId",get_UserId,set_UserId,true);
		addMember(l,"TargetId",get_TargetId,set_TargetId,true);
		addMember(l,"Winner",get_Winner,set_Winner,true);
		addMember(l,"CreatedAt",get_CreatedAt,set_CreatedAt,true);
		addMember(l,"Data",get_Data,set_Data,true);
		// false registers Cache on the type rather than on instances.
		addMember(l,"Cache",get_Cache,set_Cache,false);
		// A constructor is passed here, unlike for PVPManagerParam, so PvpHistory() works from
		// Lua.
		createTypeMetatable(l,constructor, typeof(PvpHistory));
	}
}
