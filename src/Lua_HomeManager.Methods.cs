public partial class Lua_HomeManager : SLua.LuaObject {
	/// <summary>
	/// The MonoPInvokeCallback attribute marks this static method as one that native Lua code calls
	/// through a function pointer, which ahead-of-time compiled builds require. Every binding in
	/// this class carries it and keeps the same shape: a static int that takes the raw Lua state
	/// pointer and returns how many values it pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int makeGachaPlay(System.IntPtr l) {
		// The body runs inside a try so that any exception, whether from reading arguments or from
		// the HomeManager call, goes through error(l,e) rather than unwinding across the native
		// Lua boundary.
		try {
			// checkSelf reads stack slot 1, the object the Lua side called the method on. If that
			// object is not a HomeManager, the cast throws and control goes to the catch below.
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			// Arguments start at slot 2 because slot 1 holds self. For a Lua call makeGachaPlay(5,
			// fang, true) on the manager, slot 2 holds 5, slot 3 holds the MonsterFang and slot 4
			// holds true.
			checkType(l,2,out a1);
			MonsterFang a2;
			checkType<MonsterFang>(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			// The values are passed in the order they were read, so the slot order above must
			// match the parameter order of HomeManager.makeGachaPlay.
			self.makeGachaPlay(a1,a2,a3);
			// The pushed true is a success flag. Returning 1 tells Lua that only this one value
			// was pushed, which is the pattern for every method that returns void.
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			// The count that error produces is returned instead of the normal result, so a Lua
			// caller can tell a failure apart from the true flag.
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int makeGachaTicketPlay(System.IntPtr l) {
		try {
			// Like every instance binding here, this one resolves self before reading any
			// argument, so a wrong receiver fails before the argument checks run.
			HomeManager self=(HomeManager)checkSelf(l);
			MonsterFang a1;
			checkType<MonsterFang>(l,2,out a1);
			System.Action a2;
			// checkDelegate turns the Lua value in slot 3 into a System.Action. The wrapper only
			// hands that Action to HomeManager and never invokes it, so the HomeManager method
			// decides when, or whether, the Lua callback runs.
			SLua.LuaDelegation.checkDelegate(l,3,out a2);
			self.makeGachaTicketPlay(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int makeGachaPlay10(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Collections.Generic.List<MonsterFang> a2;
			// The whole list arrives as one Lua value in slot 3 and is read with the generic
			// checkType. The array in makeGachaPlayByPresent10 below goes through checkArray
			// instead.
			checkType<System.Collections.Generic.List<MonsterFang>>(l,3,out a2);
			System.Action a3;
			// The callback comes last, in slot 4, after the integer and the list. Swapping them on
			// the Lua side makes one of the checks throw.
			SLua.LuaDelegation.checkDelegate(l,4,out a3);
			self.makeGachaPlay10(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int makeGachaPlayByPresent10(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			UserData.PresentCommandResult[] a2;
			// checkArray builds a PresentCommandResult array from the Lua value in slot 3. It is
			// then passed unchanged to HomeManager together with the integer from slot 2.
			checkArray(l,3,out a2);
			self.makeGachaPlayByPresent10(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int makeMergePlay(System.IntPtr l) {
		try {
			// makeMergePlay reads seven arguments, from slot 2 through slot 8: two MonsterFang
			// values, a list, a float, two booleans and a callback. A Lua call that leaves out any
			// of them fails in these checks before HomeManager is reached.
			HomeManager self=(HomeManager)checkSelf(l);
			MonsterFang a1;
			checkType<MonsterFang>(l,2,out a1);
			MonsterFang a2;
			checkType<MonsterFang>(l,3,out a2);
			System.Collections.Generic.List<MonsterFang> a3;
			checkType<System.Collections.Generic.List<MonsterFang>>(l,4,out a3);
			System.Single a4;
			// System.Single is a 32-bit float, so the Lua number in slot 5 is read as a float
			// here, not as a double.
			checkType(l,5,out a4);
			System.Boolean a5;
			checkType(l,6,out a5);
			System.Boolean a6;
			checkType(l,7,out a6);
			System.Action a7;
			// The callback is read from slot 8, the highest slot any binding in this class uses.
			SLua.LuaDelegation.checkDelegate(l,8,out a7);
			self.makeMergePlay(a1,a2,a3,a4,a5,a6,a7);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PlayFangParticle(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// Only self is read, so any extra values passed from Lua are ignored.
			self.PlayFangParticle();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PlayGachaParticle(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PlayGachaParticle();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int updateStaminaInfo(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean a1;
			// The single boolean for updateStaminaInfo comes from slot 2.
			checkType(l,2,out a1);
			self.updateStaminaInfo(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenResultDialog(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			// OpenResultDialog takes two strings from slots 2 and 3 and a boolean from slot 4, in
			// that order.
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			self.OpenResultDialog(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckFangEquipAndGoToGame(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// This binding and the four CheckFangEquipAndGoToGame variants after it each read only
			// self. They differ only in which HomeManager method they forward to.
			self.CheckFangEquipAndGoToGame();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int SetAcceptRec(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// SetAcceptRec reads no argument and forwards straight to HomeManager.
			self.SetAcceptRec();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckFangEquipAndGoToGameWithRec(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRec();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckFangEquipAndGoToGameWithRecWithCamera(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRecWithCamera();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckFangEquipAndGoToGameWithRecWithNoCamera(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRecWithNoCamera();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckFangEquipAndGoToGameWithRecNoMic(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CheckFangEquipAndGoToGameWithRecNoMic();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OnBackButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// OnBackButton reads only self.
			self.OnBackButton();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int SetBackButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			// The boolean read from slot 2 is passed as the only argument.
			self.SetBackButton(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int SetActiveAnchorUI(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			// As with SetBackButton, a single boolean from slot 2 is the only argument.
			self.SetActiveAnchorUI(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenWebView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			// The three strings come from slots 2, 3 and 4 and are passed in that same order.
			self.OpenWebView(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CloseWebView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseWebView();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckLoginBonusNow(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// A call with no arguments: self is checked, the method runs, and only the success
			// flag is pushed.
			self.CheckLoginBonusNow();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CloseWebViewAndOpenDungeonSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The one string argument comes from slot 2.
			self.CloseWebViewAndOpenDungeonSelect(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CloseWebViewAndOpenEventSelect(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.CloseWebViewAndOpenEventSelect();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenPresentBox(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// OpenPresentBox reads only self.
			self.OpenPresentBox();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int StartCheckSpecialCutin(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.StartCheckSpecialCutin();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int SetAutoEquipDuelFang(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The two auto-equip bindings here take no arguments beyond self.
			self.SetAutoEquipDuelFang();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int SetAutoEquipFang(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.SetAutoEquipFang();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PushHome(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The Push bindings here each read only self and push only the flag.
			self.PushHome();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PushEmerald(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushEmerald();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PushTrophy(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.PushTrophy();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenLobiChatByButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The Open bindings in this run take no arguments beyond self.
			self.OpenLobiChatByButton();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenMissionButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenMissionButton();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenFriendButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenFriendButton();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenTips(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenTips();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenLobiMovieByButton(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenLobiMovieByButton();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenDraFanWebView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OpenDraFanWebView();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenExchangeWebView(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// The integer from slot 2 is the only argument passed on.
			self.OpenExchangeWebView(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PlayEventGacha(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Action a2;
			// The string in slot 2 comes before the callback in slot 3. PlayEventGachaMulti below
			// uses the same two-slot layout.
			SLua.LuaDelegation.checkDelegate(l,3,out a2);
			self.PlayEventGacha(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PlayEventGachaMulti(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Action a2;
			SLua.LuaDelegation.checkDelegate(l,3,out a2);
			self.PlayEventGachaMulti(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int ParseUrlScheme(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// ParseUrlScheme takes no argument, while GotoUrlScheme and OpenUrl below each take
			// one string from slot 2.
			self.ParseUrlScheme();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GotoUrlScheme(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.GotoUrlScheme(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenUrl(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.OpenUrl(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int PlayBgm(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The string from slot 2 is passed to PlayBgm as is.
			self.PlayBgm(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int ResumeBgm(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.ResumeBgm();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetShopPackItems(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.Action<System.Collections.Generic.List<System.String>> a1;
			// The delegate read from slot 2 has the type Action<List<String>>, so the Lua function
			// it wraps receives a list of strings whenever HomeManager invokes it. The boolean is
			// read afterward, from slot 3.
			SLua.LuaDelegation.checkDelegate(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.GetShopPackItems(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OnAchievement(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			self.OnAchievement();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckLoginBonusSheet(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// CheckLoginBonusSheet reads only self.
			self.CheckLoginBonusSheet();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetApplicationRootDataPath(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The result is stored before anything is pushed, so an exception here leaves only
			// what error pushes on the stack.
			System.String a1=self.GetApplicationRootDataPath();
			pushValue(l,true);
			pushValue(l,a1);
			// Two values were pushed, the flag and then the path string, so the method returns 2.
			// This count must match the number of pushValue calls, or Lua reads the wrong values.
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetApplicationRootPersistentDataPath(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1=self.GetApplicationRootPersistentDataPath();
			pushValue(l,true);
			pushValue(l,a1);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetFileHash(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The path string from slot 2 goes to GetFileHash, and the string it returns is pushed
			// second, after the flag.
			System.String a2=self.GetFileHash(a1);
			pushValue(l,true);
			pushValue(l,a2);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenEscapeMenu(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// OpenEscapeMenu reads only self.
			self.OpenEscapeMenu();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetInstance_s(System.IntPtr l) {
		try {
			// No checkSelf appears here because GetInstance is called on the class, so the Lua
			// caller needs no instance to get the HomeManager.
			HomeManager o;
			o=HomeManager.GetInstance();
			pushValue(l,true);
			// The result is pushed second, after the flag. If GetInstance returns null, that value
			// is what Lua receives as the second result.
			pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_PremiumTicketId(System.IntPtr l) {
		try {
			pushValue(l,true);
			// A static member is read, so no self is checked and no stack slot is read before the
			// two values are pushed.
			pushValue(l,HomeManager.PremiumTicketId);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Param(System.IntPtr l) {
		try {
			pushValue(l,true);
			// Param is read statically, in the same way as PremiumTicketId above.
			pushValue(l,HomeManager.Param);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_Param(System.IntPtr l) {
		try {
			HomeManager.SceneParam v;
			// The new value is read from slot 2 even though no self is checked, so the setter
			// expects a value in slot 1 that it never reads.
			checkType<HomeManager.SceneParam>(l,2,out v);
			// The assignment goes to a static member, so the new SceneParam is seen through the
			// class, not through one instance.
			HomeManager.Param=v;
			pushValue(l,true);
			// A setter pushes only the flag and returns 1.
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_anchorUITop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// Unlike the static getters, this getter resolves self from slot 1 and pushes that
			// instance's GameObject reference after the flag.
			pushValue(l,self.anchorUITop);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_anchorUITop(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The GameObject for the setter comes from slot 2. The assignment replaces the
			// reference held by this one HomeManager.
			checkType<UnityEngine.GameObject>(l,2,out v);
			self.anchorUITop=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_anchorUICenter(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// anchorUICenter is read the same way as anchorUITop: self from slot 1, then the flag
			// and the reference are pushed.
			pushValue(l,self.anchorUICenter);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_anchorUICenter(System.IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType<UnityEngine.GameObject>(l,2,out v);
			// This assignment replaces only this instance's anchorUICenter, and the setter returns
			// 1 for the flag alone.
			self.anchorUICenter=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
}
