using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.ItemData for Lua scripts: one item of the dungeon and its flags.
/// </summary>
public class Lua_RogueLib_ItemData : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.ItemData o;
			o=new RogueLib.ItemData();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddDurability(IntPtr l) {
		try {
			// checkSelf reads the ItemData at stack index 1, so method arguments start at index 2.
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// The int returned by AddDurability comes back as the second value, after the success
			// flag.
			System.Int32 ret=self.AddDurability(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsValue(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.String a1;
			// The flag is named by a string. Which names count, and what an unknown name gives, is
			// decided by ItemData.IsValue.
			checkType(l,2,out a1);
			System.Boolean ret=self.IsValue(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetBool(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			// SetBool returns nothing, so only the success flag goes back, which makes a count of
			// 1.
			self.SetBool(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Reset(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			// Reset takes no arguments beyond self.
			self.Reset();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Copy(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			RogueLib.ItemData a1;
			// Argument 2 must be an ItemData. Which object is copied into which is decided by
			// ItemData.Copy.
			checkType(l,2,out a1);
			self.Copy(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_itemNo(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.itemNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_itemNo(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// Setters return only the success flag, which a Lua assignment discards.
			self.itemNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_parentNo(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.parentNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_parentNo(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.parentNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_excelId(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.excelId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_excelId(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.excelId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_durability(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.durability);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_durability(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// durability is written directly here. AddDurability is the method form that also
			// returns a value.
			self.durability=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_attackAdjust(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.attackAdjust);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_attackAdjust(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.attackAdjust=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_defenseAdjust(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.defenseAdjust);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_defenseAdjust(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.defenseAdjust=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_attackPercent(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.attackPercent);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_attackPercent(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.attackPercent=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_defensePercent(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.defensePercent);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_defensePercent(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.defensePercent=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_stackCount(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.stackCount);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_stackCount(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// The value is stored as given, since this binding does no range check of its own.
			self.stackCount=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fitted(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fitted);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fitted(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Int32 v;
			// fitted is read as an Int32, not a boolean, so scripts must assign a number.
			checkType(l,2,out v);
			self.fitted=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_param(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.param);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_param(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.param=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_paramJson(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.paramJson);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_paramJson(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			Newtonsoft.Json.Linq.JObject v;
			// The value must already be a JObject. A plain Lua table is not converted into one
			// here.
			checkType(l,2,out v);
			self.paramJson=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isGetNotificationBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isGetNotificationBit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isGetNotificationBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Byte v;
			// The raw flag fields are System.Byte, so the value has to fit in 0..255.
			checkType(l,2,out v);
			self.isGetNotificationBit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsGetNotification(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsGetNotification);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsGetNotification(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Boolean v;
			// This bool property is registered next to the byte field isGetNotificationBit, and
			// both are writable from Lua.
			checkType(l,2,out v);
			self.IsGetNotification=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isPickupedBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isPickupedBit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isPickupedBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Byte v;
			checkType(l,2,out v);
			self.isPickupedBit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsPickuped(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsPickuped);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsPickuped(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// IsPickuped takes a Lua boolean. isPickupedBit takes the byte form of the same flag's
			// storage.
			self.IsPickuped=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isJudgeBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isJudgeBit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isJudgeBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Byte v;
			checkType(l,2,out v);
			self.isJudgeBit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsJudge(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsJudge);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsJudge(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsJudge=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isCurseBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isCurseBit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isCurseBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Byte v;
			checkType(l,2,out v);
			self.isCurseBit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsCurse(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsCurse);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsCurse(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsCurse=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isCoatingBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isCoatingBit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isCoatingBit(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Byte v;
			checkType(l,2,out v);
			self.isCoatingBit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsCoating(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsCoating);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsCoating(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsCoating=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ExcelData(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			// ExcelData has a getter only and is registered with a null setter.
			pushValue(l,self.ExcelData);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_JudgedName(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.JudgedName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsUse(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsUse);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsPickup(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsPickup);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsPutOn(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsPutOn);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsThrow(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsThrow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PercentOfRelease(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.PercentOfRelease);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PercentOfStolen(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.PercentOfStolen);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsInReadyItem(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsInReadyItem);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsIntoReadyItem(IntPtr l) {
		try {
			RogueLib.ItemData self=(RogueLib.ItemData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsIntoReadyItem);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.ItemData");
		addMember(l,AddDurability);
		addMember(l,IsValue);
		addMember(l,SetBool);
		addMember(l,Reset);
		addMember(l,Copy);
		// true registers the member on instances, so scripts use item.itemNo. The getter and
		// setter pair makes it both readable and writable.
		addMember(l,"itemNo",get_itemNo,set_itemNo,true);
		addMember(l,"parentNo",get_parentNo,set_parentNo,true);
		addMember(l,"excelId",get_excelId,set_excelId,true);
		addMember(l,"durability",get_durability,set_durability,true);
		addMember(l,"attackAdjust",get_attackAdjust,set_attackAdjust,true);
		addMember(l,"defenseAdjust",get_defenseAdjust,set_defenseAdjust,true);
		addMember(l,"attackPercent",get_attackPercent,set_attackPercent,true);
		addMember(l,"defensePercent",get_defensePercent,set_defensePercent,true);
		addMember(l,"stackCount",get_stackCount,set_stackCount,true);
		addMember(l,"fitted",get_fitted,set_fitted,true);
		addMember(l,"param",get_param,set_param,true);
		addMember(l,"paramJson",get_paramJson,set_paramJson,true);
		// Each flag below is exposed twice, as a raw byte field and as a bool property, and every
		// one of these is writable.
		addMember(l,"isGetNotificationBit",get_isGetNotificationBit,set_isGetNotificationBit,true);
		addMember(l,"IsGetNotification",get_IsGetNotification,set_IsGetNotification,true);
		addMember(l,"isPickupedBit",get_isPickupedBit,set_isPickupedBit,true);
		addMember(l,"IsPickuped",get_IsPickuped,set_IsPickuped,true);
		addMember(l,"isJudgeBit",get_isJudgeBit,set_isJudgeBit,true);
		addMember(l,"IsJudge",get_IsJudge,set_IsJudge,true);
		addMember(l,"isCurseBit",get_isCurseBit,set_isCurseBit,true);
		addMember(l,"IsCurse",get_IsCurse,set_IsCurse,true);
		addMember(l,"isCoatingBit",get_isCoatingBit,set_isCoatingBit,true);
		addMember(l,"IsCoating",get_IsCoating,set_IsCoating,true);
		// From here on every member has a null setter, so these values are read-only from Lua.
		addMember(l,"ExcelData",get_ExcelData,null,true);
		addMember(l,"JudgedName",get_JudgedName,null,true);
		addMember(l,"IsUse",get_IsUse,null,true);
		addMember(l,"IsPickup",get_IsPickup,null,true);
		addMember(l,"IsPutOn",get_IsPutOn,null,true);
		addMember(l,"IsThrow",get_IsThrow,null,true);
		addMember(l,"PercentOfRelease",get_PercentOfRelease,null,true);
		addMember(l,"PercentOfStolen",get_PercentOfStolen,null,true);
		addMember(l,"IsInReadyItem",get_IsInReadyItem,null,true);
		addMember(l,"IsIntoReadyItem",get_IsIntoReadyItem,null,true);
		// Passing constructor lets Lua create an ItemData by calling the class table. The static
		// classes above pass null instead.
		createTypeMetatable(l,constructor, typeof(RogueLib.ItemData));
	}
}
