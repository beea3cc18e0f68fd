using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds PVPManagerParam for Lua scripts: the settings and state of a PVP battle.
/// </summary>
public class Lua_PVPManagerParam : LuaObject {
	/// <summary>
	/// Every binding in this file follows one pattern. It pushes true, then any result, and returns
	/// how many values it pushed: here 2, the flag and the instance. An exception is passed to
	/// error instead of escaping into Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetPVPParamInstance_s(IntPtr l) {
		try {
			// This is the only way Lua gets a PVPManagerParam, because the type is registered
			// without a constructor.
			PVPManagerParam ret=PVPManagerParam.GetPVPParamInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Lose(IntPtr l) {
		try {
			// Slot 1 holds the object the method was called on, so method arguments start at slot
			// 2.
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			self.Lose();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChangeNextStage(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			System.Boolean ret=self.ChangeNextStage();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetNextStage(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.SetNextStage(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int BoostReset(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			self.BoostReset();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int BoostAttack(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			System.Int64 a1;
			// Slot 2 is read as a 64-bit integer and slot 3 as a 32-bit one. A Lua call must pass
			// them in this order.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.BoostAttack(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int BoostDefense(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			System.Int64 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.BoostDefense(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetUsedItem(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			self.ResetUsedItem();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TryUseItem(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			UserData.StackItem a1;
			checkType(l,2,out a1);
			System.Boolean ret=self.TryUseItem(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CanUseItem(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			UserData.StackItem a1;
			checkType(l,2,out a1);
			System.Boolean ret=self.CanUseItem(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateIsMaxHitPoint(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			self.UpdateIsMaxHitPoint();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PvpHistory(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.PvpHistory);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PvpHistory(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			PvpHistory v;
			checkType(l,2,out v);
			self.PvpHistory=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SoloDuelHistory(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SoloDuelHistory);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SoloDuelHistory(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			SoloDuelHistory v;
			checkType(l,2,out v);
			self.SoloDuelHistory=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PlayMode(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			// The enum crosses into Lua as its integer value, so scripts compare PlayMode against
			// numbers.
			pushEnum(l,(int)self.PlayMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PlayMode(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			PVPManagerParamMode v;
			// checkEnum turns the Lua number back into a PVPManagerParamMode.
			checkEnum(l,2,out v);
			self.PlayMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RecordMode(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushEnum(l,(int)self.RecordMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RecordMode(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			PVPManagerParamRecordMode v;
			checkEnum(l,2,out v);
			self.RecordMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RecoveryFlag(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.RecoveryFlag);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RecoveryFlag(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.RecoveryFlag=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_usedItems(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.usedItems);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_usedItems(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			System.Collections.Generic.List<UserData.StackItem> v;
			checkType(l,2,out v);
			// The whole list is replaced by the value Lua passed. Items are not merged into the
			// old list.
			self.usedItems=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_nextStageId(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.nextStageId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_nextStageId(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.nextStageId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsNoUseItem(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsNoUseItem);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsMaxHitPointLastBattle(IntPtr l) {
		try {
			PVPManagerParam self=(PVPManagerParam)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsMaxHitPointLastBattle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// Members are added between getTypeTable and createTypeMetatable, which completes the
		// type.
		getTypeTable(l,"PVPManagerParam");
		addMember(l,GetPVPParamInstance_s);
		addMember(l,Lose);
		addMember(l,ChangeNextStage);
		addMember(l,SetNextStage);
		addMember(l,BoostReset);
		addMember(l,BoostAttack);
		addMember(l,BoostDefense);
		addMember(l,ResetUsedItem);
		addMember(l,TryUseItem);
		addMember(l,CanUseItem);
		addMember(l,UpdateIsMaxHitPoint);
		// The last argument true registers the property on instances. The static members elsewhere
		// pass false so they sit on the type.
		addMember(l,"PvpHistory",get_PvpHistory,set_PvpHistory,true);
		addMember(l,"SoloDuelHistory",get_SoloDuelHistory,set_SoloDuelHistory,true);
		addMember(l,"PlayMode",get_PlayMode,set_PlayMode,true);
		addMember(l,"RecordMode",get_RecordMode,set_RecordMode,true);
		addMember(l,"RecoveryFlag",get_RecoveryFlag,set_RecoveryFlag,true);
		addMember(l,"usedItems",get_usedItems,set_usedItems,true);
		addMember(l,"nextStageId",get_nextStageId,set_nextStageId,true);
		// A null setter makes IsNoUseItem and IsMaxHitPointLastBattle read-only from Lua.
		addMember(l,"IsNoUseItem",get_IsNoUseItem,null,true);
		addMember(l,"IsMaxHitPointLastBattle",get_IsMaxHitPointLastBattle,null,true);
		// With a null constructor, PVPManagerParam() cannot be called from Lua. The final type
		// links the Singleton base class.
		createTypeMetatable(l,null, typeof(PVPManagerParam),typeof(RenriRia.CS.Singleton<PVPManagerParam>));
	}
}
