public partial class Lua_HomeManager : SLua.LuaObject {
	/// <summary>
	/// The attribute lets native Lua call this static method through a LuaCSFunction pointer.
	/// Ahead-of-time builds need it on each callback, because the runtime reaches the method by
	/// address and not through managed dispatch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_accountLockDialogManager(System.IntPtr l) {
		// The whole body sits inside try. A failed self lookup, a failed type check or a failed
		// assignment therefore ends in SLua.LuaObject.error, not in an exception unwinding into
		// the native caller.
		try {
			// Stack slot 1 holds the target. checkSelf fetches it, and the cast throws
			// InvalidCastException when the object is not a HomeManager. The catch below then
			// reports that exception.
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			AccountLockDialogManager v;
			// Slot 2 holds the new value, which the generic overload reads as an
			// AccountLockDialogManager. The out variable is used only if this call returns without
			// throwing.
			SLua.LuaObject.checkType<AccountLockDialogManager>(l,2,out v);
			// The field is written only after both the self read and the value read have
			// succeeded. A rejected argument therefore leaves the previous reference in place.
			self.accountLockDialogManager=v;
			// A setter pushes one true as its success flag and no value.
			SLua.LuaObject.pushValue(l,true);
			// The returned integer tells Lua how many results this call left on the stack. Here
			// that is one: the flag pushed just above.
			return 1;
		}
		catch(System.Exception e) {
			// The result of error becomes the callback's return count. On failure Lua receives
			// whatever SLua's error path put on the stack, not the normal results.
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Getter for homeExpBar on the HomeManager at slot 1, paired with the setter that follows it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_homeExpBar(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			// The true flag is pushed first, so it lies below the value. Lua code then receives
			// the flag as the first result and the field as the second.
			SLua.LuaObject.pushValue(l,true);
			// The stored UIProgressBar reference is handed to pushValue as it is. This method does
			// no conversion of its own.
			SLua.LuaObject.pushValue(l,self.homeExpBar);
			// Two results: the flag at the lower position and the value above it. Changing the
			// push order or this count without changing the Lua callers would shift what they
			// read.
			return 2;
		}
		catch(System.Exception e) {
			// Failures here take the same path as in every other accessor in the class, so Lua
			// sees one error shape whatever the field.
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for homeExpBar. It takes slot 1 as the HomeManager and slot 2 as the new
	/// UIProgressBar.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_homeExpBar(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UIProgressBar v;
			// The generic parameter names the type that slot 2 must convert to. It has to match
			// the field's declared type for the assignment below to compile.
			SLua.LuaObject.checkType<UIProgressBar>(l,2,out v);
			self.homeExpBar=v;
			SLua.LuaObject.pushValue(l,true);
			// Only the flag is returned. Lua gets no echo of the value it assigned.
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the inviteDialogManager reference after the true flag, as a pair of results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_inviteDialogManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.inviteDialogManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Assigns an InviteDialogManager taken from slot 2 to inviteDialogManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_inviteDialogManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			InviteDialogManager v;
			SLua.LuaObject.checkType<InviteDialogManager>(l,2,out v);
			self.inviteDialogManager=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Reads informationManager and returns it behind the success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_informationManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.informationManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Replaces informationManager with the InformationManager found at slot 2. The assignment is
	/// skipped if the read throws.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_informationManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			InformationManager v;
			SLua.LuaObject.checkType<InformationManager>(l,2,out v);
			self.informationManager=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns labelHouseLv, a UILabel field, so Lua code can reach that label through the
	/// HomeManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_labelHouseLv(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.labelHouseLv);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Writes a UILabel into labelHouseLv. Example: with the HomeManager at slot 1 and a label at
	/// slot 2, the field becomes that label and the call returns 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_labelHouseLv(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l,2,out v);
			self.labelHouseLv=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the staminaBar field, whose declared type is StaminaBar, behind the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_staminaBar(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.staminaBar);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for staminaBar. It expects slot 2 to hold a StaminaBar, not a generic component.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_staminaBar(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			StaminaBar v;
			// If slot 2 holds a different type, the value never reaches the field; the catch
			// handles any exception checkType raises.
			SLua.LuaObject.checkType<StaminaBar>(l,2,out v);
			self.staminaBar=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns dialogHomeLevelUp, which is stored as a plain UnityEngine.GameObject and not as a
	/// component type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_dialogHomeLevelUp(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.dialogHomeLevelUp);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Assigns a GameObject from slot 2 to dialogHomeLevelUp.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_dialogHomeLevelUp(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			// The check here is against UnityEngine.GameObject itself. A component attached to the
			// object is a different type, and Lua must pass its gameObject instead.
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.dialogHomeLevelUp=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Getter for the UILabel held in labelPriceLevelUp.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_labelPriceLevelUp(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.labelPriceLevelUp);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for labelPriceLevelUp. It converts slot 2 to UILabel before storing it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_labelPriceLevelUp(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l,2,out v);
			self.labelPriceLevelUp=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns panelResultDialog, a GameObject field, after the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelResultDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.panelResultDialog);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Stores the GameObject from slot 2 in panelResultDialog.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelResultDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.panelResultDialog=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the UILabel in labelResultHeader.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_labelResultHeader(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.labelResultHeader);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Replaces labelResultHeader with the UILabel at slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_labelResultHeader(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l,2,out v);
			self.labelResultHeader=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Getter for labelResultBody, which is typed as UILabel like the header field above.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_labelResultBody(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.labelResultBody);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for labelResultBody, with the same UILabel check as labelResultHeader.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_labelResultBody(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l,2,out v);
			self.labelResultBody=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns homeLevelDialog, whose type is HomeLevelDialogManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_homeLevelDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.homeLevelDialog);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Assigns a HomeLevelDialogManager from slot 2 to homeLevelDialog.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_homeLevelDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			HomeLevelDialogManager v;
			SLua.LuaObject.checkType<HomeLevelDialogManager>(l,2,out v);
			self.homeLevelDialog=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the emeraldDialog reference behind the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_emeraldDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.emeraldDialog);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for emeraldDialog. The value read from slot 2 is checked as a HomeLevelDialogManager,
	/// the same type that homeLevelDialog uses.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_emeraldDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			HomeLevelDialogManager v;
			// Because the generic argument is HomeLevelDialogManager, only objects of that type,
			// or of a type derived from it, can be stored in emeraldDialog.
			SLua.LuaObject.checkType<HomeLevelDialogManager>(l,2,out v);
			self.emeraldDialog=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Getter for trophyDialog, typed TrophyDialogManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_trophyDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.trophyDialog);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Writes the TrophyDialogManager at slot 2 into trophyDialog.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_trophyDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			TrophyDialogManager v;
			SLua.LuaObject.checkType<TrophyDialogManager>(l,2,out v);
			self.trophyDialog=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns missionLabel. Despite the name, the field holds a GameObject and not a UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_missionLabel(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.missionLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for missionLabel. It checks slot 2 against UnityEngine.GameObject, so a UILabel
	/// component passed directly does not match that type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_missionLabel(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.missionLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns missionSpriteOpen, stored as a GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_missionSpriteOpen(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.missionSpriteOpen);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Assigns the GameObject from slot 2 to missionSpriteOpen.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_missionSpriteOpen(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.missionSpriteOpen=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns gachaLabel, which, unlike missionLabel, is a UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_gachaLabel(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.gachaLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for gachaLabel. It requires a UILabel at slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_gachaLabel(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l,2,out v);
			self.gachaLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the InfoWebView held in webView.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_webView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.webView);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Stores an InfoWebView from slot 2 in webView.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_webView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			InfoWebView v;
			// The type argument is InfoWebView, so objects of unrelated types fail here and are
			// not assigned.
			SLua.LuaObject.checkType<InfoWebView>(l,2,out v);
			self.webView=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns lsManager, which is typed RogueLib.LoadSaveManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_lsManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.lsManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for lsManager. It reads slot 2 as RogueLib.LoadSaveManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_lsManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			RogueLib.LoadSaveManager v;
			// The namespace-qualified type matters: a LoadSaveManager declared elsewhere would be
			// a different type and would not convert.
			SLua.LuaObject.checkType<RogueLib.LoadSaveManager>(l,2,out v);
			self.lsManager=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the GameObject kept in autoPilot.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_autoPilot(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.autoPilot);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Assigns a GameObject from slot 2 to autoPilot.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_autoPilot(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.autoPilot=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the boolean is_loading_background. Lua receives two booleans: the success flag, then
	/// the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_is_loading_background(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.is_loading_background);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for is_loading_background, which takes a boolean from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_is_loading_background(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			// The non-generic checkType overload is picked by the out bool argument. Value types
			// go through their own overloads, not the generic object path used for component
			// fields.
			SLua.LuaObject.checkType(l,2,out v);
			self.is_loading_background=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the boolean is_disp_login_bonus behind the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_is_disp_login_bonus(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.is_disp_login_bonus);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Stores the boolean at slot 2 in is_disp_login_bonus.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_is_disp_login_bonus(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.is_disp_login_bonus=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Getter for the is_disp_tips_dialog boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_is_disp_tips_dialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.is_disp_tips_dialog);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for is_disp_tips_dialog, with the same bool overload as the other flag setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_is_disp_tips_dialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.is_disp_tips_dialog=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns is_version_checked. As with each boolean getter, the first result is always true on
	/// success, so callers must read the second result for the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_is_version_checked(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.is_version_checked);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Writes the boolean from slot 2 into is_version_checked.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_is_version_checked(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.is_version_checked=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns resolutionList, a UIPopupList component.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_resolutionList(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.resolutionList);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for resolutionList. It expects a UIPopupList at slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_resolutionList(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UIPopupList v;
			SLua.LuaObject.checkType<UIPopupList>(l,2,out v);
			self.resolutionList=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the UILabel in resolutionLabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_resolutionLabel(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.resolutionLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Assigns the UILabel from slot 2 to resolutionLabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_resolutionLabel(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l,2,out v);
			self.resolutionLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns weaponEquipTopManager, typed WeaponEquipTopManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_weaponEquipTopManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.weaponEquipTopManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Stores the WeaponEquipTopManager from slot 2 in weaponEquipTopManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_weaponEquipTopManager(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			WeaponEquipTopManager v;
			SLua.LuaObject.checkType<WeaponEquipTopManager>(l,2,out v);
			self.weaponEquipTopManager=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns ShopButton, a GameObject field whose name starts with a capital letter; the Lua
	/// accessor name keeps that casing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ShopButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.ShopButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Setter for ShopButton. It checks slot 2 as a GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ShopButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.ShopButton=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Returns the boolean isDispDungeonStory.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isDispDungeonStory(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isDispDungeonStory);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Writes the boolean at slot 2 into isDispDungeonStory, through the bool overload of
	/// checkType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isDispDungeonStory(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isDispDungeonStory=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Getter for IsSoloDuelReady. It follows the same pattern as the other getters: the
	/// HomeManager comes from slot 1, and the true flag is pushed before the value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsSoloDuelReady(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// Whatever IsSoloDuelReady evaluates to on the HomeManager is pushed as the second
			// result.
			SLua.LuaObject.pushValue(l,self.IsSoloDuelReady);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
}
