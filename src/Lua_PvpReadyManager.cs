/*
 * Exposes PvpReadyManager to Lua scripts through SLua. Each static wrapper takes the Lua state
 * pointer, gets the C# instance from argument 1 with checkSelf, reads any further arguments from
 * index 2 onward, calls the matching member and pushes the results back. On success every wrapper
 * pushes true first, so its return value counts that flag plus any result: 1 for void calls and
 * setters, and 2 for getters and calls that return something. Any exception is caught and passed
 * to error, whose return becomes the result count. reg binds these wrappers to names in a Lua type
 * table.
 */
using System;
using SLua;
using System.Collections.Generic;
using UniRx;
using LuaInterface;
using System.Collections;
using UnityEngine.EventSystems;
using Type = System.Type;
/// <summary>
/// The class holds only static functions and no fields, so all state lives on the PvpReadyManager
/// instance passed in from Lua.
/// </summary>
public class Lua_PvpReadyManager : LuaObject {
	/// <summary>
	/// The attribute marks each wrapper as a native callback of the LuaCSFunction delegate type,
	/// which is needed to hand it to the Lua runtime as a function pointer on ahead-of-time
	/// compiled platforms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		// No Lua arguments are read; the manager is created with its parameterless constructor.
		try {
			PvpReadyManager o;
			o=new PvpReadyManager();
			pushValue(l,true);
			// The new object follows the success flag, so the result count is 2.
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// A throw anywhere in the try block, including from the constructor, goes to error
			// instead of returning the flag.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFrameStart(IntPtr l) {
		try {
			// checkSelf reads argument 1, the object the method was called on with Lua colon
			// syntax. The cast throws if that object is some other type, and the catch turns the
			// throw into a Lua error.
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			FrameOption option;
			// FrameOption comes from argument 2, right after self. A caller using dot syntax
			// without passing self shifts the arguments, and this check then sees the wrong value.
			checkType<FrameOption>(l,2,out option);
			System.IObservable<UniRx.Unit> o;
			// The observable is pushed to Lua as is; this wrapper never subscribes to it, so
			// subscribing is left to the Lua caller.
			o=self.OnFrameStart(option);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFrameActivate(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			System.IObservable<UniRx.Unit> o;
			// Same shape as OnFrameStart but reads nothing after self, so any extra Lua arguments
			// are ignored.
			o=self.OnFrameActivate();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFrameFinish(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			System.IObservable<UniRx.Unit> o;
			// Returns the finish observable after the flag, like the other two frame hooks.
			o=self.OnFrameFinish();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnLeftClick(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			// The click handlers take no input beyond self and return nothing, so Lua gets back
			// only the success flag and a count of 1.
			self.OnLeftClick();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnRightClick(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			self.OnRightClick();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnBattleClick(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			// Same pattern as the other clicks; any effect of the call is visible to Lua only
			// through later reads of the instance.
			self.OnBattleClick();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnRecordClick(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			self.OnRecordClick();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnRecordNoMicClick(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			self.OnRecordNoMicClick();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnAutoEquipClick(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			self.OnAutoEquipClick();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartPvp(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			PVPManagerParamRecordMode recordParam;
			// checkEnum converts argument 2 into a PVPManagerParamRecordMode value before the
			// call.
			checkEnum(l,2,out recordParam);
			System.Collections.IEnumerator o;
			// The IEnumerator is pushed to Lua without being stepped here; nothing in this wrapper
			// iterates it, so the caller has to drive it.
			o=self.StartPvp(recordParam);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartPvpReplay(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			PVPManagerParamRecordMode replayParam;
			// The replay mode is read from argument 2 the same way as in StartPvp.
			checkEnum(l,2,out replayParam);
			// Unlike StartPvp, this call returns void, so only the flag is pushed.
			self.StartPvpReplay(replayParam);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ConfirmRestoreDp(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			// ConfirmRestoreDp takes no arguments, so Lua sees only the flag or a raised error.
			self.ConfirmRestoreDp();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fangButtons(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			// Getters push the flag and then the field's current value, for 2 results.
			pushValue(l,self.fangButtons);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fangButtons(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			FangButtonManager[] v;
			// checkArray converts argument 2 into a FangButtonManager array, and the field is then
			// set to that array, replacing the previous reference.
			checkArray(l,2,out v);
			self.fangButtons=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_partyNoLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			// The label getters differ only in which field they read.
			pushValue(l,self.partyNoLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_partyNoLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			// Setters read the new value from argument 2, after self, and assign it with no
			// further checks, returning only the flag.
			checkType(l,2,out v);
			// Assigning replaces the field's reference; the object previously held there is not
			// touched.
			self.partyNoLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_costLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.costLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_costLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.costLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_braveLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.braveLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_braveLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.braveLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_attackLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.attackLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_attackLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.attackLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_hpLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.hpLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_hpLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.hpLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_defenseLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.defenseLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_defenseLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.defenseLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_startButtonLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.startButtonLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_startButtonLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.startButtonLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_leftButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			// leftButton, rightButton, RecordButton, RecordNoMicButton and autoEquipButton are
			// UIButton fields. The other fields here are UILabel, and each setter's checkType
			// reads the matching type.
			pushValue(l,self.leftButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_leftButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.leftButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rightButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rightButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rightButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.rightButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RecordButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.RecordButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RecordButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			// RecordButton keeps its capitalised name, and reg registers it under exactly that
			// spelling.
			self.RecordButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RecordNoMicButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.RecordNoMicButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RecordNoMicButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.RecordNoMicButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LabelCantRec(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LabelCantRec);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LabelCantRec(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			// LabelCantRec is a UILabel and follows the same getter and setter pattern as the
			// other labels.
			self.LabelCantRec=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_autoEquipButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.autoEquipButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_autoEquipButton(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			// autoEquipButton is read back by get_autoEquipButton from the same field.
			self.autoEquipButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_confirmLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.confirmLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_confirmLabel(IntPtr l) {
		try {
			PvpReadyManager self=(PvpReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.confirmLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable opens the table for the name "PvpReadyManager" on the Lua stack. The
		// addMember calls that follow add entries to that table, so they must come after it and
		// before createTypeMetatable.
		getTypeTable(l,"PvpReadyManager");
		// Methods are registered under their own C# names, so Lua calls them by the same names.
		addMember(l,OnFrameStart);
		addMember(l,OnFrameActivate);
		addMember(l,OnFrameFinish);
		addMember(l,OnLeftClick);
		addMember(l,OnRightClick);
		addMember(l,OnBattleClick);
		addMember(l,OnRecordClick);
		addMember(l,OnRecordNoMicClick);
		addMember(l,OnAutoEquipClick);
		addMember(l,StartPvp);
		addMember(l,StartPvpReplay);
		addMember(l,ConfirmRestoreDp);
		// Each field is registered with both a getter and a setter under its name, so Lua can read
		// and assign it as a property. The final true registers it as an instance member.
		addMember(l,"fangButtons",get_fangButtons,set_fangButtons,true);
		addMember(l,"partyNoLabel",get_partyNoLabel,set_partyNoLabel,true);
		addMember(l,"costLabel",get_costLabel,set_costLabel,true);
		addMember(l,"braveLabel",get_braveLabel,set_braveLabel,true);
		addMember(l,"attackLabel",get_attackLabel,set_attackLabel,true);
		addMember(l,"hpLabel",get_hpLabel,set_hpLabel,true);
		addMember(l,"defenseLabel",get_defenseLabel,set_defenseLabel,true);
		addMember(l,"startButtonLabel",get_startButtonLabel,set_startButtonLabel,true);
		addMember(l,"leftButton",get_leftButton,set_leftButton,true);
		addMember(l,"rightButton",get_rightButton,set_rightButton,true);
		addMember(l,"RecordButton",get_RecordButton,set_RecordButton,true);
		addMember(l,"RecordNoMicButton",get_RecordNoMicButton,set_RecordNoMicButton,true);
		addMember(l,"LabelCantRec",get_LabelCantRec,set_LabelCantRec,true);
		addMember(l,"autoEquipButton",get_autoEquipButton,set_autoEquipButton,true);
		addMember(l,"confirmLabel",get_confirmLabel,set_confirmLabel,true);
		// createTypeMetatable completes the registration. constructor becomes the function Lua
		// calls to create instances, and FrameWindowBase is given as the parent type, so member
		// lookups not found here can fall back to the FrameWindowBase binding.
		createTypeMetatable(l,constructor, typeof(PvpReadyManager),typeof(FrameWindowBase));
	}
}
