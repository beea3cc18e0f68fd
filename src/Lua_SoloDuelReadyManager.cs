using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds SoloDuelReadyManager for Lua scripts: the screen before a solo duel.
/// </summary>
public class Lua_SoloDuelReadyManager : LuaObject {
	/// <summary>
	/// Every wrapper must stay static and keep this attribute, because it is handed to native Lua
	/// as a raw callback and ahead-of-time builds need the marker to create that entry point. This
	/// one backs the Lua call that creates a SoloDuelReadyManager and takes no arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			SoloDuelReadyManager o;
			o=new SoloDuelReadyManager();
			// Return convention for every wrapper: push true first, then any result, and return
			// the count of pushed values including the flag. The count here is 2, for the flag and
			// the new object.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Exceptions must not cross into native Lua code. error(l,e) turns them into a
			// Lua-side failure, and its value is returned as the result count.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFrameStart(IntPtr l) {
		try {
			// The receiver sits at stack index 1, so explicit arguments start at index 2.
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			FrameOption a1;
			// The FrameOption is read from index 2, the first argument after the receiver.
			checkType(l,2,out a1);
			// The observable is handed to Lua as is. This wrapper does not subscribe to it, so Lua
			// must subscribe for anything tied to it to run.
			System.IObservable<UniRx.Unit> ret=self.OnFrameStart(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFrameActivate(IntPtr l) {
		try {
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			// As with OnFrameStart, the observable is returned unsubscribed.
			System.IObservable<UniRx.Unit> ret=self.OnFrameActivate();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFrameFinish(IntPtr l) {
		try {
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			// As with OnFrameStart, the observable is returned unsubscribed.
			System.IObservable<UniRx.Unit> ret=self.OnFrameFinish();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnLeftClick(IntPtr l) {
		try {
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			self.OnLeftClick();
			pushValue(l,true);
			// Void methods still report success, so the count is 1: only the flag, with no value.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnRightClick(IntPtr l) {
		try {
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			PVPManagerParamRecordMode a1;
			// The record mode is read as an enum, so Lua passes its numeric value, not an object.
			checkEnum(l,2,out a1);
			// The enumerator is only returned, never stepped here. Nothing in StartPvp beyond
			// creating the enumerator happens until the Lua side drives it, for example as a
			// coroutine.
			System.Collections.IEnumerator ret=self.StartPvp(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fangButtons(IntPtr l) {
		try {
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			pushValue(l,true);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			FangButtonManager[] v;
			// The Lua value is converted into a new FangButtonManager array, and the field is
			// pointed at it. The previous array is replaced, not merged.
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
	static public int get_AssistfangButtons(IntPtr l) {
		try {
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AssistfangButtons);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AssistfangButtons(IntPtr l) {
		try {
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			FangButtonManager[] v;
			// Same conversion and replacement as set_fangButtons.
			checkArray(l,2,out v);
			self.AssistfangButtons=v;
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			pushValue(l,true);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			UILabel v;
			// A mismatched type at index 2 throws inside checkType and goes back to Lua as an
			// error. When that happens the field is left unchanged.
			checkType(l,2,out v);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			pushValue(l,true);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
			SoloDuelReadyManager self=(SoloDuelReadyManager)checkSelf(l);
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
	/// <summary>
	/// Registers every wrapper above on the Lua type table. A wrapper not listed here cannot be
	/// reached from Lua.
	/// </summary>
	static public void reg(IntPtr l) {
		// This pushes the table that the addMember calls below fill, so it must come before them.
		getTypeTable(l,"SoloDuelReadyManager");
		// Methods are registered without an explicit name, so Lua sees the C# wrapper's method
		// name. Renaming a wrapper renames the Lua function.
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
		// Properties pair a getter and a setter under the given Lua name. The trailing true
		// registers them as instance members, so they are read through an object, not through the
		// type table.
		addMember(l,"fangButtons",get_fangButtons,set_fangButtons,true);
		addMember(l,"AssistfangButtons",get_AssistfangButtons,set_AssistfangButtons,true);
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
		// This runs last because it finishes the table built above and attaches the constructor.
		// Naming FrameWindowBase as the parent lets Lua find members not listed here through that
		// base type's bindings.
		createTypeMetatable(l,constructor, typeof(SoloDuelReadyManager),typeof(FrameWindowBase));
	}
}
