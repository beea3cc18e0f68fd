using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds HomePanelManager for Lua scripts: opening and closing the home screen panels and
/// their modal windows.
/// </summary>
public class Lua_HomePanelManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			HomePanelManager o;
			o=new HomePanelManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// error(l,e) turns a C# exception into a Lua error, so a failed construction never
			// reaches the caller as a half-built object.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Start(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			self.Start();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetInitialized(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			self.SetInitialized();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			System.Action a3;
			// The Lua function at index 4 is wrapped by LuaDelegation as a System.Action, so
			// HomePanelManager can invoke the script callback like any C# delegate.
			LuaDelegation.checkDelegate(l,4,out a3);
			DG.Tweening.Tween ret=self.Open(a1,a2,a3);
			pushValue(l,true);
			// The Tween from Open goes back to Lua as the second result after the flag, so a
			// script can keep a handle to the transition it started.
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenUrl(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			HillMode a4;
			// HillMode is read with checkEnum rather than checkType, so the script supplies the
			// enum value itself and not a string name.
			checkEnum(l,5,out a4);
			System.IObservable<UnityEngine.GameObject> ret=self.OpenUrl(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenModal(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			UnityEngine.GameObject a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			System.Boolean a4;
			checkType(l,5,out a4);
			HillMode a5;
			// OpenModal takes five arguments after the instance, at indexes 2 to 6, and the last
			// is the same HillMode enum that OpenUrl reads.
			checkEnum(l,6,out a5);
			DG.Tweening.Tween ret=self.OpenModal(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseModal(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			// CloseModal takes no argument past the instance and still returns two values: the
			// flag and its Tween.
			DG.Tweening.Tween ret=self.CloseModal();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Close(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			// The bool at index 2 is passed straight to Close, and the resulting Tween is returned
			// after the flag.
			DG.Tweening.Tween ret=self.Close(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LockScreen(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			System.Object a1;
			// The argument is taken as System.Object, so a Lua value of any type can be passed as
			// the lock key.
			checkType(l,2,out a1);
			self.LockScreen(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnlockScreen(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			System.Object a1;
			// UnlockScreen reads its key the same way as LockScreen, from index 2 as
			// System.Object.
			checkType(l,2,out a1);
			System.Boolean ret=self.UnlockScreen(a1);
			pushValue(l,true);
			// The bool from UnlockScreen is the second return value and follows the success flag.
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_defaultPanelId(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.defaultPanelId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_defaultPanelId(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.defaultPanelId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Backgrounds(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Backgrounds);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Backgrounds(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			HomePanelBackground[] v;
			// checkArray reads the whole HomePanelBackground[] from index 2, and the assignment
			// replaces the field's reference at once rather than changing single elements.
			checkArray(l,2,out v);
			self.Backgrounds=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Transitions(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Transitions);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Transitions(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			HomeTransition[] v;
			// Transitions and Panels follow the same rule: each set replaces the entire array held
			// by the field.
			checkArray(l,2,out v);
			self.Transitions=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Panels(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Panels);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Panels(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			HomePanel[] v;
			checkArray(l,2,out v);
			self.Panels=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LockerSprite(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LockerSprite);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LockerSprite(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.LockerSprite=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ExtraFade(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ExtraFade);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ExtraFade(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.ExtraFade=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BackgroundPanel(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.BackgroundPanel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BackgroundPanel(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			UIPanel v;
			checkType(l,2,out v);
			self.BackgroundPanel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Hill(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Hill);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Hill(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			HillManager v;
			checkType(l,2,out v);
			self.Hill=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CurrentPanel(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CurrentPanel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DefaultPanel(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DefaultPanel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsBackButtonEnable(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsBackButtonEnable);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsBackButtonEnable(IntPtr l) {
		try {
			HomePanelManager self=(HomePanelManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsBackButtonEnable=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"HomePanelManager");
		// Methods are registered under their C# names, and each binding reads the instance from
		// index 1, so Lua calls them with the instance first, for example through colon syntax.
		addMember(l,Start);
		addMember(l,SetInitialized);
		addMember(l,Open);
		addMember(l,OpenUrl);
		addMember(l,OpenModal);
		addMember(l,CloseModal);
		addMember(l,Close);
		addMember(l,LockScreen);
		addMember(l,UnlockScreen);
		addMember(l,"defaultPanelId",get_defaultPanelId,set_defaultPanelId,true);
		addMember(l,"Backgrounds",get_Backgrounds,set_Backgrounds,true);
		addMember(l,"Transitions",get_Transitions,set_Transitions,true);
		addMember(l,"Panels",get_Panels,set_Panels,true);
		addMember(l,"LockerSprite",get_LockerSprite,set_LockerSprite,true);
		addMember(l,"ExtraFade",get_ExtraFade,set_ExtraFade,true);
		addMember(l,"BackgroundPanel",get_BackgroundPanel,set_BackgroundPanel,true);
		addMember(l,"Hill",get_Hill,set_Hill,true);
		// Passing null as the setter makes CurrentPanel and DefaultPanel read-only from Lua, while
		// the other fields here can be both read and assigned.
		addMember(l,"CurrentPanel",get_CurrentPanel,null,true);
		addMember(l,"DefaultPanel",get_DefaultPanel,null,true);
		addMember(l,"IsBackButtonEnable",get_IsBackButtonEnable,set_IsBackButtonEnable,true);
		// Naming UnityEngine.MonoBehaviour as the base type lets member lookups on a
		// HomePanelManager fall through to the members bound for MonoBehaviour.
		createTypeMetatable(l,constructor, typeof(HomePanelManager),typeof(UnityEngine.MonoBehaviour));
	}
}
