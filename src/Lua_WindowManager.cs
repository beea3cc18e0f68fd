using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds WindowManager for Lua scripts: the frame stack, modal frames, dialogs and the screen lock.
/// </summary>
public class Lua_WindowManager : LuaObject {
	/// <summary>
	/// This is the constructor passed to createTypeMetatable below, so calling WindowManager from
	/// Lua builds a new instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			WindowManager o;
			o=new WindowManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// As in every binding here, exceptions go back to Lua through error instead of leaving
			// the callback.
			return error(l,e);
		}
	}
	/// <summary>
	/// Functions ending in _s are static and read their arguments from Lua slot 1. Instance
	/// functions read the WindowManager from slot 1 through checkSelf and their arguments from slot
	/// 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetDefaultOption_s(IntPtr l) {
		try {
			FrameOption ret=WindowManager.GetDefaultOption();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoPushDummyFrame(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.DoPushDummyFrame(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoPushOldTypeFrame(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UnityEngine.GameObject a1;
			checkType(l,2,out a1);
			FrameOption a2;
			checkType(l,3,out a2);
			self.DoPushOldTypeFrame(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoPushFrame(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UnityEngine.GameObject a1;
			checkType(l,2,out a1);
			FrameOption a2;
			checkType(l,3,out a2);
			// The observable is handed to Lua as an object. This binding neither subscribes to it
			// nor waits for it.
			System.IObservable<UniRx.Unit> ret=self.DoPushFrame(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoPopFrame(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			FrameOption a1;
			checkType(l,2,out a1);
			System.IObservable<UniRx.Unit> ret=self.DoPopFrame(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResizeBorder(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UnityEngine.GameObject a1;
			checkType(l,2,out a1);
			self.ResizeBorder(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoClearAllFrame(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			FrameOption a1;
			checkType(l,2,out a1);
			self.DoClearAllFrame(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnBackKeyPushed(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			self.OnBackKeyPushed();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoChangeBackground(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			UnityEngine.Color a2;
			// Color is a struct, so it is read with checkValueType rather than checkType.
			checkValueType(l,3,out a2);
			self.DoChangeBackground(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoLockScreen(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			WindowManager.LockScreenOption a1;
			checkType(l,2,out a1);
			self.DoLockScreen(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DoUnlockScreen(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			self.DoUnlockScreen();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushDummyFrame_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			WindowManager.PushDummyFrame(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushOldTypeFrame_s(IntPtr l) {
		try {
			UnityEngine.GameObject a1;
			checkType(l,1,out a1);
			FrameOption a2;
			checkType(l,2,out a2);
			WindowManager.PushOldTypeFrame(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushFrame_s(IntPtr l) {
		try {
			// argc is the number of values on the Lua stack, and it is used to pick an overload.
			int argc = LuaDLL.lua_gettop(l);
			// Overloads are tried in order. The GameObject form pushes only the flag, and the
			// String form also pushes an observable, so the return count is 1 or 2.
			if(matchType(l,argc,1,typeof(UnityEngine.GameObject),typeof(FrameOption))){
				UnityEngine.GameObject a1;
				checkType(l,1,out a1);
				FrameOption a2;
				checkType(l,2,out a2);
				WindowManager.PushFrame(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.String),typeof(FrameOption))){
				System.String a1;
				checkType(l,1,out a1);
				FrameOption a2;
				checkType(l,2,out a2);
				System.IObservable<UnityEngine.GameObject> ret=WindowManager.PushFrame(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// When no overload matches, false and a message are returned as ordinary results
			// rather than raised through error. The caller has to check the first value.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PopFrame_s(IntPtr l) {
		try {
			FrameOption a1;
			checkType(l,1,out a1);
			WindowManager.PopFrame(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearAllFrame_s(IntPtr l) {
		try {
			FrameOption a1;
			checkType(l,1,out a1);
			WindowManager.ClearAllFrame(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HasFrame_s(IntPtr l) {
		try {
			System.Boolean ret=WindowManager.HasFrame();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushFrameL_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			FrameOption a2;
			checkType(l,2,out a2);
			System.IObservable<System.Object> ret=WindowManager.PushFrameL(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowModal_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The GameObject form is tried before the String form, and only the String form gives
			// Lua a value back.
			if(matchType(l,argc,1,typeof(UnityEngine.GameObject))){
				UnityEngine.GameObject a1;
				checkType(l,1,out a1);
				WindowManager.ShowModal(a1);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				System.IObservable<UnityEngine.GameObject> ret=WindowManager.ShowModal(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// The same no-match convention applies here: false plus a message, with no Lua error
			// raised.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowModalFrame_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			FrameOption a2;
			checkType(l,2,out a2);
			System.IObservable<WindowManager.IFrameWindow> ret=WindowManager.ShowModalFrame(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowModalFrameL_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			FrameOption a2;
			checkType(l,2,out a2);
			System.IObservable<System.Object> ret=WindowManager.ShowModalFrameL(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseModalFrame_s(IntPtr l) {
		try {
			WindowManager.CloseModalFrame();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowModalGenericDialog_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.IObservable<System.Int32> ret=WindowManager.ShowModalGenericDialog(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChangeBackground_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Both forms begin with a String. argc lets matchType tell the one-argument call apart
			// from the call that adds a Color.
			if(matchType(l,argc,1,typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				WindowManager.ChangeBackground(a1);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.String),typeof(UnityEngine.Color))){
				System.String a1;
				checkType(l,1,out a1);
				UnityEngine.Color a2;
				// The Color is read as a value type from slot 2, because this static overload has
				// no instance in slot 1.
				checkValueType(l,2,out a2);
				WindowManager.ChangeBackground(a1,a2);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LockScreen_s(IntPtr l) {
		try {
			WindowManager.LockScreenOption a1;
			checkType(l,1,out a1);
			WindowManager.LockScreen(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnlockScreen_s(IntPtr l) {
		try {
			WindowManager.UnlockScreen();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsScreenLocked_s(IntPtr l) {
		try {
			System.Boolean ret=WindowManager.IsScreenLocked();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowDialog_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			DialogOption a3;
			checkType(l,3,out a3);
			System.IObservable<System.Int32> ret=WindowManager.ShowDialog(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowDialogL_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			DialogOption a3;
			checkType(l,3,out a3);
			System.IObservable<System.Object> ret=WindowManager.ShowDialogL(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rootWindow(IntPtr l) {
		try {
			// In property accessors, slot 1 holds the instance. Setters read the new value from
			// slot 2.
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rootWindow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rootWindow(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.rootWindow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rootWindowCenter(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rootWindowCenter);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rootWindowCenter(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.rootWindowCenter=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_backgrounds(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.backgrounds);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_backgrounds(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UIWidget[] v;
			// The Lua value is converted into a UIWidget array, which replaces the previous array
			// reference on the instance.
			checkArray(l,2,out v);
			self.backgrounds=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mainBg(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mainBg);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mainBg(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.mainBg=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ScreenBorder(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ScreenBorder);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ScreenBorder(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UIWidget v;
			checkType(l,2,out v);
			self.ScreenBorder=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_backButton(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.backButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_backButton(IntPtr l) {
		try {
			WindowManager self=(WindowManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.backButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Static and instance functions are registered in one type table named WindowManager.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"WindowManager");
		addMember(l,GetDefaultOption_s);
		addMember(l,DoPushDummyFrame);
		addMember(l,DoPushOldTypeFrame);
		addMember(l,DoPushFrame);
		addMember(l,DoPopFrame);
		addMember(l,ResizeBorder);
		addMember(l,DoClearAllFrame);
		addMember(l,OnBackKeyPushed);
		addMember(l,DoChangeBackground);
		addMember(l,DoLockScreen);
		addMember(l,DoUnlockScreen);
		addMember(l,PushDummyFrame_s);
		addMember(l,PushOldTypeFrame_s);
		addMember(l,PushFrame_s);
		addMember(l,PopFrame_s);
		addMember(l,ClearAllFrame_s);
		addMember(l,HasFrame_s);
		addMember(l,PushFrameL_s);
		addMember(l,ShowModal_s);
		addMember(l,ShowModalFrame_s);
		addMember(l,ShowModalFrameL_s);
		addMember(l,CloseModalFrame_s);
		addMember(l,ShowModalGenericDialog_s);
		addMember(l,ChangeBackground_s);
		addMember(l,LockScreen_s);
		addMember(l,UnlockScreen_s);
		addMember(l,IsScreenLocked_s);
		addMember(l,ShowDialog_s);
		addMember(l,ShowDialogL_s);
		// Each field is registered with a getter and setter pair, so Lua can both read and assign
		// it.
		addMember(l,"rootWindow",get_rootWindow,set_rootWindow,true);
		addMember(l,"rootWindowCenter",get_rootWindowCenter,set_rootWindowCenter,true);
		addMember(l,"backgrounds",get_backgrounds,set_backgrounds,true);
		addMember(l,"mainBg",get_mainBg,set_mainBg,true);
		addMember(l,"ScreenBorder",get_ScreenBorder,set_ScreenBorder,true);
		addMember(l,"backButton",get_backButton,set_backButton,true);
		// The constructor is registered here, and MonoSingleton<WindowManager> is passed as the
		// parent type in the metatable.
		createTypeMetatable(l,constructor, typeof(WindowManager),typeof(MonoSingleton<WindowManager>));
	}
}
