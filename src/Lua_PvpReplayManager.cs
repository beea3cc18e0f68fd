/// <summary>
/// Exposes PvpReplayManager to Lua through SLua by wrapping its constructor, its public methods and
/// its UI reference fields as static functions that take the Lua state pointer. Every wrapper
/// follows the same protocol. It reads the instance with checkSelf and any argument from stack slot
/// 2, then calls the managed member. On success it pushes true followed by any result and returns
/// how many values it pushed. Any exception is caught and passed to LuaObject.error. The reg method
/// ties these together by filling the PvpReplayManager type table and linking it to
/// FrameWindowBase, so Lua code can only reach these wrappers after reg has run on that state.
/// </summary>
public class Lua_PvpReplayManager : SLua.LuaObject {
	/// <summary>
	/// Empty on purpose: all wrappers are static and get their context from the Lua state pointer
	/// l, so instances of this binding class carry no state.
	/// </summary>
	public Lua_PvpReplayManager() {
	}
	/// <summary>
	/// This attribute marks the static method as a native callback of the LuaCSFunction delegate
	/// type, which ahead-of-time platforms need before a managed method can be handed to Lua as a
	/// function pointer; every wrapper below carries it for the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			PvpReplayManager o;
			o=new PvpReplayManager();
			// The leading true is the success flag that every wrapper in this class pushes before
			// its result; Lua-side glue can then tell a normal return apart from the error path
			// below.
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			// Returns 2 because two values were pushed, the flag and the new object; the count
			// must match the pushes or Lua reads the wrong stack slots.
			return 2;
		}
		catch(System.Exception e) {
			// Any managed exception, including a failed argument check, ends up here, and the
			// value LuaObject.error returns becomes this function's result count, so no exception
			// escapes into native Lua code.
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameStart(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			FrameOption a1;
			// checkType converts the Lua value in slot 2 to FrameOption and throws on a mismatch,
			// which the catch below reports to Lua.
			SLua.LuaObject.checkType<FrameOption>(l,2,out a1);
			// The observable is pushed back unchanged; this wrapper neither subscribes to it nor
			// waits on it, so any work it represents depends on what the Lua caller does with it.
			System.IObservable<UniRx.Unit> ret=self.OnFrameStart(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameActivate(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			System.IObservable<UniRx.Unit> ret=self.OnFrameActivate();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnFrameFinish(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			System.IObservable<UniRx.Unit> ret=self.OnFrameFinish();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnLeftClick(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnLeftClick();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRightClick(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnRightClick();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnBattleClick(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnBattleClick();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRecordClick(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnRecordClick();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnRecordNoMicClick(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnRecordNoMicClick();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnAutoEquipClick(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.OnAutoEquipClick();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int StartPvp(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			PVPManagerParamRecordMode a1;
			// checkEnum converts the Lua value to the enum type; a value that cannot be converted
			// throws and is reported through the catch.
			SLua.LuaObject.checkEnum<PVPManagerParamRecordMode>(l,2,out a1);
			System.Collections.IEnumerator ret=self.StartPvp(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int StartPvpReplay(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			PVPManagerParamRecordMode a1;
			SLua.LuaObject.checkEnum<PVPManagerParamRecordMode>(l,2,out a1);
			self.StartPvpReplay(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ConfirmRestoreDp(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			self.ConfirmRestoreDp();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fangButtons(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.fangButtons);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fangButtons(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			FangButtonManager[] v;
			SLua.LuaObject.checkArray<FangButtonManager>(l,2,out v);
			// Assignment happens only after conversion succeeded, so a bad argument leaves the
			// existing field untouched.
			self.fangButtons=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_partyNoLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.partyNoLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_partyNoLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.partyNoLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_costLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.costLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_costLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.costLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_braveLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.braveLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_braveLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.braveLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_attackLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.attackLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_attackLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.attackLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_hpLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.hpLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_hpLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.hpLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_defenseLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.defenseLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_defenseLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.defenseLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_startButtonLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.startButtonLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_startButtonLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.startButtonLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_leftButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.leftButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_leftButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType(l,2,out v);
			self.leftButton=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_rightButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.rightButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_rightButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType(l,2,out v);
			self.rightButton=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RecordButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.RecordButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RecordButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType(l,2,out v);
			self.RecordButton=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RecordNoMicButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.RecordNoMicButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RecordNoMicButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType(l,2,out v);
			self.RecordNoMicButton=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LabelCantRec(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.LabelCantRec);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LabelCantRec(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.LabelCantRec=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_autoEquipButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.autoEquipButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_autoEquipButton(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType(l,2,out v);
			self.autoEquipButton=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_confirmLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.confirmLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_confirmLabel(System.IntPtr l) {
		try {
			PvpReplayManager self=(PvpReplayManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType(l,2,out v);
			self.confirmLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Builds the Lua-side type for PvpReplayManager; it has to run on a Lua state before any
	/// wrapper here is reachable from that state.
	/// </summary>
	static public void reg(System.IntPtr l) {
		// Opens the type table named PvpReplayManager, which the following addMember calls fill
		// in, so it must come first.
		SLua.LuaObject.getTypeTable(l,"PvpReplayManager");
		// Method wrappers are registered by delegate alone, so the Lua-visible name comes from the
		// registration helper, not from a string given here.
		SLua.LuaObject.addMember(l,OnFrameStart);
		SLua.LuaObject.addMember(l,OnFrameActivate);
		SLua.LuaObject.addMember(l,OnFrameFinish);
		SLua.LuaObject.addMember(l,OnLeftClick);
		SLua.LuaObject.addMember(l,OnRightClick);
		SLua.LuaObject.addMember(l,OnBattleClick);
		SLua.LuaObject.addMember(l,OnRecordClick);
		SLua.LuaObject.addMember(l,OnRecordNoMicClick);
		SLua.LuaObject.addMember(l,OnAutoEquipClick);
		SLua.LuaObject.addMember(l,StartPvp);
		SLua.LuaObject.addMember(l,StartPvpReplay);
		SLua.LuaObject.addMember(l,ConfirmRestoreDp);
		// Fields are registered by explicit name with a getter and setter pair; the Lua name must
		// match the field spelling exactly, including the capitalised RecordButton,
		// RecordNoMicButton and LabelCantRec.
		SLua.LuaObject.addMember(l,"fangButtons",get_fangButtons,set_fangButtons,true);
		SLua.LuaObject.addMember(l,"partyNoLabel",get_partyNoLabel,set_partyNoLabel,true);
		SLua.LuaObject.addMember(l,"costLabel",get_costLabel,set_costLabel,true);
		SLua.LuaObject.addMember(l,"braveLabel",get_braveLabel,set_braveLabel,true);
		SLua.LuaObject.addMember(l,"attackLabel",get_attackLabel,set_attackLabel,true);
		SLua.LuaObject.addMember(l,"hpLabel",get_hpLabel,set_hpLabel,true);
		SLua.LuaObject.addMember(l,"defenseLabel",get_defenseLabel,set_defenseLabel,true);
		SLua.LuaObject.addMember(l,"startButtonLabel",get_startButtonLabel,set_startButtonLabel,true);
		SLua.LuaObject.addMember(l,"leftButton",get_leftButton,set_leftButton,true);
		SLua.LuaObject.addMember(l,"rightButton",get_rightButton,set_rightButton,true);
		SLua.LuaObject.addMember(l,"RecordButton",get_RecordButton,set_RecordButton,true);
		SLua.LuaObject.addMember(l,"RecordNoMicButton",get_RecordNoMicButton,set_RecordNoMicButton,true);
		SLua.LuaObject.addMember(l,"LabelCantRec",get_LabelCantRec,set_LabelCantRec,true);
		SLua.LuaObject.addMember(l,"autoEquipButton",get_autoEquipButton,set_autoEquipButton,true);
		SLua.LuaObject.addMember(l,"confirmLabel",get_confirmLabel,set_confirmLabel,true);
		// Comes last so the metatable is built after all members are in place; it supplies the
		// constructor wrapper and names FrameWindowBase as the parent type, so lookups for members
		// not registered here can reach that type's registration.
		SLua.LuaObject.createTypeMetatable(l,constructor, typeof(PvpReplayManager),typeof(FrameWindowBase));
	}
}
