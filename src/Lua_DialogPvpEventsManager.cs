/*
 * Exposes DialogPvpEventsManager to Lua through SLua. Each static function takes the target object
 * from stack slot 1 with checkSelf and, where needed, an argument from slot 2 with checkType, then
 * calls the method or reads or writes the field. Every function pushes true first as a success
 * flag, so getters return 2 values (flag, then field) while methods and setters return 1.
 * Exceptions are caught and handed to error, whose result becomes the return count. reg builds the
 * Lua type table and metatable that route member names to these functions, so it must run before
 * Lua can use them.
 */
using System;
using LuaInterface;
using SLua;

/// <summary>
/// Static bridge with no state of its own; every call works on the DialogPvpEventsManager instance
/// passed from Lua.
/// </summary>
public class Lua_DialogPvpEventsManager : LuaObject
{
	/// <summary>
	/// Called from Lua as obj:SetEvent(ranking), so slot 1 holds the object and slot 2 the
	/// PvpLeagueRanking; a failed conversion thrown in checkSelf or checkType ends in the catch
	/// below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetEvent(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			PvpLeagueRanking a1;
			checkType(l,2,out a1);
			self.SetEvent(a1);
			// Only the success flag goes back to Lua; nothing from the SetEvent call itself is
			// pushed.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	/// <summary>
	/// Takes no argument besides the object, so only slot 1 is read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnClose(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			self.OnClose();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelHeader(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			// The flag is pushed before the value so Lua receives (true, labelHeader); the
			// returned count of 2 must match these two pushes.
			pushValue(l,true);
			pushValue(l,self.labelHeader);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelHeader(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			// Setters read the new value from slot 2, because slot 1 is the object being assigned
			// to.
			UILabel v;
			checkType(l,2,out v);
			self.labelHeader=v;
			pushValue(l,true);
			// Setters return only the flag, unlike getters, which also return the value.
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMessage(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelMessage);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMessage(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelMessage=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPoint(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelPoint);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPoint(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelPoint=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelRank(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelRank);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelRank(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelRank=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelRankName(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelRankName);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelRankName(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelRankName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelEventDate(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelEventDate);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelEventDate(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelEventDate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pvplr(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			pushValue(l,true);
			// Same getter pattern, pushing the PvpLeagueRanking field instead of a UILabel.
			pushValue(l,self.pvplr);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pvplr(IntPtr l)
	{
		try
		{
			DialogPvpEventsManager self=(DialogPvpEventsManager)checkSelf(l);
			// This field has the same type as SetEvent's argument, so slot 2 is converted the same
			// way.
			PvpLeagueRanking v;
			checkType(l,2,out v);
			self.pvplr=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers every binding under the Lua name "DialogPvpEventsManager". getTypeTable must come
	/// first, the addMember calls fill the table, and createTypeMetatable must come last to finish
	/// it.
	/// </summary>
	static public void reg(IntPtr l)
	{
		getTypeTable(l,"DialogPvpEventsManager");
		addMember(l,SetEvent);
		addMember(l,OnClose);
		// Fields are added by name with a getter and a setter, so Lua reads and writes them like
		// properties; the two methods above are added from their delegates alone.
		addMember(l,"labelHeader",get_labelHeader,set_labelHeader,true);
		addMember(l,"labelMessage",get_labelMessage,set_labelMessage,true);
		addMember(l,"labelPoint",get_labelPoint,set_labelPoint,true);
		addMember(l,"labelRank",get_labelRank,set_labelRank,true);
		addMember(l,"labelRankName",get_labelRankName,set_labelRankName,true);
		addMember(l,"labelEventDate",get_labelEventDate,set_labelEventDate,true);
		addMember(l,"pvplr",get_pvplr,set_pvplr,true);
		// No constructor is passed, and MonoBehaviour is given as the parent type for lookups of
		// members not listed here.
		createTypeMetatable(l,null, typeof(DialogPvpEventsManager),typeof(UnityEngine.MonoBehaviour));
	}
}
