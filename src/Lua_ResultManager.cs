using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds ResultManager for Lua scripts: the result screen after a dungeon.
/// </summary>
public class Lua_ResultManager : LuaObject {
	/// <summary>
	/// Lua can call ResultManager() directly. new creates a separate object on each call, distinct
	/// from any instance that existed before.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			ResultManager o;
			o=new ResultManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			ResultManager ret=ResultManager.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NextScene(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			self.NextScene();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SkipTouch(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			self.SkipTouch();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int makeEffectLevelUp(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			System.Int32 a1;
			// Four integers sit in slots 2 to 5, in the order makeEffectLevelUp declares them.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			self.makeEffectLevelUp(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NextUpload(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			self.NextUpload();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnSellButton(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			self.OnSellButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnSellAllButton(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			self.OnSellAllButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SellItemWithConfirm(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			Newtonsoft.Json.Linq.JArray a1;
			// Both arguments are read as Newtonsoft JArray objects, so Lua must pass JArray
			// instances.
			checkType(l,2,out a1);
			Newtonsoft.Json.Linq.JArray a2;
			checkType(l,3,out a2);
			self.SellItemWithConfirm(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_windowAddItem(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.windowAddItem);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_windowAddItem(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.windowAddItem=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelItemGold(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelItemGold);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelItemGold(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelItemGold=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelItemScale(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelItemScale);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelItemScale(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelItemScale=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DialogGacha10Result(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DialogGacha10Result);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DialogGacha10Result(IntPtr l) {
		try {
			ResultManager self=(ResultManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.DialogGacha10Result=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"ResultManager");
		addMember(l,GetInstance_s);
		addMember(l,NextScene);
		addMember(l,SkipTouch);
		addMember(l,makeEffectLevelUp);
		addMember(l,NextUpload);
		addMember(l,OnSellButton);
		addMember(l,OnSellAllButton);
		addMember(l,SellItemWithConfirm);
		// Each of these four instance members is both readable and writable from Lua.
		addMember(l,"windowAddItem",get_windowAddItem,set_windowAddItem,true);
		addMember(l,"labelItemGold",get_labelItemGold,set_labelItemGold,true);
		addMember(l,"labelItemScale",get_labelItemScale,set_labelItemScale,true);
		addMember(l,"DialogGacha10Result",get_DialogGacha10Result,set_DialogGacha10Result,true);
		// The constructor is registered, and the SingletonMonoBehaviour base is linked to this
		// type.
		createTypeMetatable(l,constructor, typeof(ResultManager),typeof(SingletonMonoBehaviour<ResultManager>));
	}
}
