/*
 * Exposes the game's UserPvp type to Lua scripts through SLua, so scripts can construct it, call
 * its methods and read or write its properties. Every wrapper follows one pattern: it reads the
 * target object from stack slot 1 and arguments from later slots, calls the matching C# member,
 * pushes true and then any result, and returns how many values it pushed. Any exception is caught
 * and handed to error instead of reaching the native caller. Nothing is visible to Lua until reg
 * runs: it builds the "UserPvp" type table, attaches each wrapper by name and creates the
 * metatable with the constructor and a base type.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SLua;
using UniRx;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using RenriRia.CS;
using RenriRia.CS.JsonLib;
using RenriRia.CS.Protocol.Response;
using Newtonsoft.Json.Linq;
using RenriRia.CS.Protocol.Request;
using UnityEngine.UI;
using RenriRia.CS.DataStore;
using RenriRia.CS.Protocol;
using Ionic.Zlib;
/// <summary>
/// Static wrapper class; it holds no state, and every function works only on the Lua stack it is
/// given.
/// </summary>
public class Lua_UserPvp : LuaObject {
	/// <summary>
	/// Takes no constructor arguments from the stack and returns two values to Lua: true and the
	/// new UserPvp.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserPvp o;
			o=new UserPvp();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Passing the exception to error turns a C# failure into a Lua-side error, so a bad
			// argument type surfaces in the calling script.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Initialize(IntPtr l) {
		try {
			// Slot 1 holds the receiver, so a Lua call written as pvp:Initialize(user, json) puts
			// pvp in slot 1, user in slot 2 and json in slot 3.
			UserPvp self=(UserPvp)checkSelf(l);
			UserData a1;
			// Both arguments are type-checked before self.Initialize runs, so a wrong argument
			// type stops the call before any state on self changes.
			checkType<UserData>(l,2,out a1);
			JToken a2;
			checkType<JToken>(l,3,out a2);
			self.Initialize(a1,a2);
			pushValue(l,true);
			// Initialize produces no value, so only the true flag is pushed and the count is 1.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetParty(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int32 a1;
			// The index comes from slot 2. For example, pvp:GetParty(2) reads 2 here and returns
			// true plus whatever GetParty(2) yields.
			checkType(l,2,out a1);
			var ret=self.GetParty(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateRankings(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			IEnumerable<PvpLeagueRanking> a1;
			// The rankings argument must convert to IEnumerable<PvpLeagueRanking>; its result is
			// pushed back as the second return value.
			checkType<IEnumerable<PvpLeagueRanking>>(l,2,out a1);
			var ret=self.UpdateRankings(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SaveParty(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			// Takes no arguments beyond self; its result is returned to Lua directly.
			var ret=self.SaveParty();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DpMax(IntPtr l) {
		try {
			pushValue(l,true);
			// Pushes the literal 3 without reading self. It is registered as static in reg, so no
			// instance is on the stack.
			pushValue(l,3);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PartyMax(IntPtr l) {
		try {
			pushValue(l,true);
			// Like DpMax, this pushes a fixed value, 5, and needs no instance.
			pushValue(l,5);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Parties(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Parties);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Parties(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int64[][] v;
			// Parties is a jagged Int64 array, so it is read with checkArray rather than
			// checkType.
			checkArray(l,2,out v);
			self.Parties=v;
			pushValue(l,true);
			// Like every setter here, it returns only the true flag, so Lua receives one value.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CurrentParty(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CurrentParty);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CurrentParty(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CurrentParty=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CurrentSoloDuelParty(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CurrentSoloDuelParty);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CurrentSoloDuelParty(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CurrentSoloDuelParty=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Grade(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Grade);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Grade(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Grade=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BestGrade(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.BestGrade);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BestGrade(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.BestGrade=v;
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
			UserPvp self=(UserPvp)checkSelf(l);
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
			UserPvp self=(UserPvp)checkSelf(l);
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
	static public int get_Cp(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Cp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Cp(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Cp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LastCpChangedAt(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LastCpChangedAt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LastCpChangedAt(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.DateTime v;
			// DateTime is a struct, so it is read with checkValueType; LastDpChangedAt below is
			// handled the same way.
			checkValueType(l,2,out v);
			self.LastCpChangedAt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Rankings(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Rankings);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Rankings(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Collections.Generic.List<PvpLeagueRanking> v;
			// The value is assigned directly to Rankings with no merging. UpdateRankings is the
			// method form that takes rankings and returns a result.
			checkType(l,2,out v);
			self.Rankings=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Dp(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Dp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Dp(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Dp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LastDpChangedAt(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LastDpChangedAt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LastDpChangedAt(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			System.DateTime v;
			checkValueType(l,2,out v);
			self.LastDpChangedAt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_GradeClass(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			// GradeClass has a getter wrapper only; reg registers it with a null setter, so Lua
			// can read it but not assign it.
			pushValue(l,self.GradeClass);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EquipFangSets(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.EquipFangSets);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DpNow(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DpNow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DpRestSeconds(IntPtr l) {
		try {
			UserPvp self=(UserPvp)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DpRestSeconds);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Must run once per Lua state before scripts touch UserPvp. Members are added to the table
	/// opened by getTypeTable, and createTypeMetatable closes the registration.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserPvp");
		// Methods are registered from the delegate alone, so the wrapper's own name is the name
		// Lua calls.
		addMember(l,Initialize);
		addMember(l,GetParty);
		addMember(l,UpdateRankings);
		addMember(l,SaveParty);
		// The false flag registers DpMax and PartyMax as static members, which matches their
		// getters not calling checkSelf.
		addMember(l,"DpMax",get_DpMax,null,false);
		addMember(l,"PartyMax",get_PartyMax,null,false);
		// Instance properties with both delegates are readable and writable from Lua; the true
		// flag marks them as per-object.
		addMember(l,"Parties",get_Parties,set_Parties,true);
		addMember(l,"CurrentParty",get_CurrentParty,set_CurrentParty,true);
		addMember(l,"CurrentSoloDuelParty",get_CurrentSoloDuelParty,set_CurrentSoloDuelParty,true);
		addMember(l,"Grade",get_Grade,set_Grade,true);
		addMember(l,"BestGrade",get_BestGrade,set_BestGrade,true);
		addMember(l,"Point",get_Point,set_Point,true);
		addMember(l,"Cp",get_Cp,set_Cp,true);
		addMember(l,"LastCpChangedAt",get_LastCpChangedAt,set_LastCpChangedAt,true);
		addMember(l,"Rankings",get_Rankings,set_Rankings,true);
		addMember(l,"Dp",get_Dp,set_Dp,true);
		addMember(l,"LastDpChangedAt",get_LastDpChangedAt,set_LastDpChangedAt,true);
		// GradeClass, EquipFangSets, DpNow and DpRestSeconds pass null for the setter, so all four
		// are read-only from Lua.
		addMember(l,"GradeClass",get_GradeClass,null,true);
		addMember(l,"EquipFangSets",get_EquipFangSets,null,true);
		addMember(l,"DpNow",get_DpNow,null,true);
		addMember(l,"DpRestSeconds",get_DpRestSeconds,null,true);
		// Binds constructor as the Lua-side constructor and records Singleton<UserData> as the
		// base type, so lookups that miss UserPvp's own members can fall through to it.
		createTypeMetatable(l,constructor, typeof(UserPvp),typeof(RenriRia.CS.Singleton<UserData>));
	}
}
