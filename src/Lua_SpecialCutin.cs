/*
 * Exposes SpecialCutin to Lua through SLua: each static wrapper reads its arguments off the Lua
 * stack, calls the matching SpecialCutin member, and pushes a true status flag followed by any
 * result. Instance wrappers find the target object in stack slot 1, and their arguments start at
 * slot 2. Static wrappers have no self, so their arguments start at slot 1. reg must run for Lua
 * to see any of these: it builds the SpecialCutin type table, attaches the wrappers, and links the
 * metatable to MonoBehaviour.
 */
using System;
using SLua;
using LuaInterface;
public class Lua_SpecialCutin : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Init(IntPtr l) {
		try {
			// checkSelf reads stack slot 1, so the option and subject are taken from slots 2 and 3
			// in that order.
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			Master.SpecialCutinOption arg0;
			checkType<Master.SpecialCutinOption>(l, 2, out arg0);
			UniRx.AsyncSubject<UniRx.Unit> arg1;
			checkType<UniRx.AsyncSubject<UniRx.Unit>>(l, 3, out arg1);
			self.Init(arg0,arg1);
			// The true pushed here is the call-status flag, and the returned count includes it, so
			// 1 means the flag with no value.
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			// Any exception from argument checks or from Init is handed to error, and its return
			// value replaces the normal count.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseFromDialogManager(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			self.CloseFromDialogManager();
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnCloseClick(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			self.OnCloseClick();
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open_s(IntPtr l) {
		try {
			Master.SpecialCutinOption arg0;
			// There is no self for a static call, so the option sits at slot 1 rather than 2.
			checkType<Master.SpecialCutinOption>(l, 1, out arg0);
			System.IObservable<UniRx.Unit> o = SpecialCutin.Open(arg0);
			pushValue(l, true);
			pushValue(l, o);
			// Two values go back to Lua: the status flag first, then the observable returned by
			// Open.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenL_s(IntPtr l) {
		try {
			Master.SpecialCutinOption arg0;
			checkType<Master.SpecialCutinOption>(l, 1, out arg0);
			// Unlike Open, OpenL yields an observable of object rather than Unit; otherwise the
			// wrapper is identical.
			System.IObservable<System.Object> o = SpecialCutin.OpenL(arg0);
			pushValue(l, true);
			pushValue(l, o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_titleLabel(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.titleLabel);
			// Getters return 2 (flag plus field value), while the matching setters return 1 (flag
			// only).
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_titleLabel(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l, 2, out v);
			// The value is assigned as given, with no further checks beyond checkType's
			// conversion.
			self.titleLabel = v;
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_messageLabel(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.messageLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_messageLabel(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l, 2, out v);
			self.messageLabel = v;
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fairyContainer(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.fairyContainer);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fairyContainer(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			UnityEngine.GameObject v;
			checkType<UnityEngine.GameObject>(l, 2, out v);
			self.fairyContainer = v;
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_finishEffect(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.finishEffect);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_finishEffect(IntPtr l) {
		try {
			SpecialCutin self = (SpecialCutin)checkSelf(l);
			UnityEngine.GameObject v;
			checkType<UnityEngine.GameObject>(l, 2, out v);
			self.finishEffect = v;
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"SpecialCutin");
		addMember(l,Init);
		addMember(l,CloseFromDialogManager);
		addMember(l,OnCloseClick);
		// The _s suffix marks static wrappers; the two above it are instance methods.
		addMember(l,Open_s);
		addMember(l,OpenL_s);
		// Each field is registered under its plain name with a getter and a setter, so Lua reads
		// and assigns it like a property.
		addMember(l,"titleLabel",get_titleLabel,set_titleLabel,true);
		addMember(l,"messageLabel",get_messageLabel,set_messageLabel,true);
		addMember(l,"fairyContainer",get_fairyContainer,set_fairyContainer,true);
		addMember(l,"finishEffect",get_finishEffect,set_finishEffect,true);
		// Passing MonoBehaviour as the parent type lets Lua lookups fall through to members
		// registered for the base class.
		createTypeMetatable(l,null, typeof(SpecialCutin),typeof(UnityEngine.MonoBehaviour));
	}
}
