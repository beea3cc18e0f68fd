/// <summary>
/// Exposes PVPManager to Lua through SLua. Each static function here reads its arguments off the
/// Lua stack, calls the PVPManager member of the same name and pushes any result back. Instance
/// wrappers take the receiver from stack slot 1 through checkSelf, so their explicit arguments
/// start at slot 2. Every wrapper pushes true before any result and returns how many values it
/// pushed: 1 for a call with no result, 2 when a value follows. Every wrapper also turns exceptions
/// into a Lua error with error(l, e). reg must run against a Lua state to install the methods, the
/// member accessors and the constructor in PVPManager's type table.
/// </summary>
public class Lua_PVPManager : SLua.LuaObject {
	/// <summary>
	/// Parameterless instance constructor; every wrapper in this class is static, and nothing here
	/// creates an instance of Lua_PVPManager.
	/// </summary>
	public Lua_PVPManager() {}
	/// <summary>
	/// Lua-side constructor, handed to createTypeMetatable in reg. It reads nothing from the stack,
	/// so any arguments given in Lua are ignored, and it always builds PVPManager with its
	/// parameterless constructor. It pushes true, then the new object, hence the return of 2. The
	/// attribute marks each function in this class as a LuaCSFunction callback (IntPtr state in,
	/// int count out) that the Lua state invokes.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			PVPManager o;
			o=new PVPManager();
			// The flag goes first and the object second; the returned count of 2 covers both
			// values.
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			// The same catch closes every wrapper in this class, so a failure in argument reading
			// or in the PVPManager call is reported through error(l, e) rather than propagating
			// out of the callback.
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Instance call with no arguments. For mgr:OnStartBattle() in Lua, mgr sits in slot 1 and
	/// checkSelf returns it. A receiver that is not a PVPManager fails in checkSelf or at the cast,
	/// ends in the catch, and OnStartBattle never runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnStartBattle(System.IntPtr l) {
		try {
			// The cast is unchecked beyond what checkSelf does, so a wrong receiver type surfaces
			// here as an exception rather than as a nil result.
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnStartBattle();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Calls IsStarted and pushes its bool after the flag. If IsStarted returns false, the stack
	/// ends with true, false, and the function returns 2, so the Lua caller sees false as the
	/// call's result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int IsStarted(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean o;
			o=self.IsStarted();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads the RogueLib.STRUCT.STAGE argument from slot 2 with checkValueType, the only place in
	/// this class that uses that reader instead of checkType. It then passes the value to
	/// floorResetP and returns only the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int floorResetP(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			RogueLib.STRUCT.STAGE a1;
			SLua.LuaObject.checkValueType<RogueLib.STRUCT.STAGE>(l,2,out a1);
			self.floorResetP(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Takes two booleans from slots 2 and 3 in that order. mgr:updateMap(true, false) gives a1 =
	/// true and a2 = false, passed positionally, so swapping them in Lua swaps their meaning here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateMap(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Boolean a2;
			SLua.LuaObject.checkType(l,3,out a2);
			self.updateMap(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Slot 2 is read as a RogueLib.EnemyClass and slot 3 as a RogueLib.POINT, both through the
	/// generic checkType&lt;T&gt;. They are passed to UpdateEnemyPosition in that order, and only
	/// the flag is returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateEnemyPosition(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			RogueLib.EnemyClass a1;
			SLua.LuaObject.checkType<RogueLib.EnemyClass>(l,2,out a1);
			RogueLib.POINT a2;
			SLua.LuaObject.checkType<RogueLib.POINT>(l,3,out a2);
			self.UpdateEnemyPosition(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Three arguments: an Int32 from slot 2, then two RogueLib.POINT values from slots 3 and 4.
	/// For mgr:UpdateEnemy(5, p, q) the call becomes UpdateEnemy(5, p, q). Both POINT slots share a
	/// type, so nothing here catches them being passed in the wrong order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateEnemy(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			RogueLib.POINT a2;
			SLua.LuaObject.checkType<RogueLib.POINT>(l,3,out a2);
			RogueLib.POINT a3;
			SLua.LuaObject.checkType<RogueLib.POINT>(l,4,out a3);
			self.UpdateEnemy(a1,a2,a3);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads an EnemyClass (slot 2), an Int32 (slot 3) and a Boolean (slot 4), and forwards them to
	/// ShowEnemy positionally. mgr:ShowEnemy(e, 2, true) maps to ShowEnemy(e, 2, true).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ShowEnemy(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			RogueLib.EnemyClass a1;
			SLua.LuaObject.checkType<RogueLib.EnemyClass>(l,2,out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l,3,out a2);
			System.Boolean a3;
			SLua.LuaObject.checkType(l,4,out a3);
			self.ShowEnemy(a1,a2,a3);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No arguments beyond the receiver; forwards to updateItemTrap and returns only the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateItemTrap(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.updateItemTrap();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// The one argument is read as System.Single, so a Lua number such as 0.5 arrives as 0.5f.
	/// Digits beyond float precision are dropped by that conversion before MessageWait sees the
	/// value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int MessageWait(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.MessageWait(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to NextMessage; Lua gets only the success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int NextMessage(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.NextMessage();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to EndMapMove; Lua gets only the success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int EndMapMove(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.EndMapMove();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads one Int32 from slot 2 and passes it to UpdateStatus; nothing from the call is pushed
	/// back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateStatus(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.UpdateStatus(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Calls the IsGameOver method and pushes its bool after the flag. This is separate from the
	/// IsGameOverFlag accessors further down, which read and write a member directly without going
	/// through this method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int IsGameOver(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean o;
			o=self.IsGameOver();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Takes no arguments, unlike updateMap, which needs two booleans; forwards to updateMapDirect
	/// and returns the flag alone.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateMapDirect(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.updateMapDirect();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads an Int32 from slot 2 and forwards it to UpdateEnemyStatusIcon; the count of 1 reflects
	/// that only the flag is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateEnemyStatusIcon(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.UpdateEnemyStatusIcon(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to eventReady.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int eventReady(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.eventReady();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to FallDown.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int FallDown(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.FallDown();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to ExitApplication; anything that method does happens before the flag
	/// is pushed, and an exception from it still comes back through error(l, e).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ExitApplication(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.ExitApplication();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Lets Lua call OnApplicationPause directly, with the bool from slot 2 as its only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnApplicationPause(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.OnApplicationPause(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnRetireBackHome; it differs from OnBackHome below, which needs a
	/// bool.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnRetireBackHome(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnRetireBackHome();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a bool from slot 2 and passes it to OnBackHome.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnBackHome(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.OnBackHome(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnReplay; IsReplayMode, registered read-only in reg, is a separate
	/// member this wrapper does not touch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnReplay(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnReplay();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnChangeSpeed; no speed value crosses the boundary here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnChangeSpeed(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnChangeSpeed();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnPause, distinct from OnApplicationPause above, which takes a
	/// bool.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnPause(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnPause();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to ContinueSoloDuel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ContinueSoloDuel(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.ContinueSoloDuel();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to RetireSoloDuel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int RetireSoloDuel(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.RetireSoloDuel();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnLoseSoloDuel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnLoseSoloDuel(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnLoseSoloDuel();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnResult.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnResult(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnResult();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to the PVPManager method of the same name.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int StopLobiCapture(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.StopLobiCapture();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OpenPVPLogWindow.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenPVPLogWindow(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OpenPVPLogWindow();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a UnityEngine.GameObject from slot 2 with checkType&lt;GameObject&gt; and passes it to
	/// MakeAnimation.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int MakeAnimation(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject a1;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out a1);
			self.MakeAnimation(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Calls GetBattleName and pushes the returned string after the flag, so Lua receives it as the
	/// call's single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetBattleName(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.String o;
			o=self.GetBattleName();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnTapScreen.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnTapScreen(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnTapScreen();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a bool from slot 2 and passes it to OnUnlock.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnUnlock(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.OnUnlock(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnSkipDemo; the is_silent_demo accessors below are separate and are
	/// not read here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnSkipDemo(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnSkipDemo();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnTapHPGauge.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnTapHPGauge(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnTapHPGauge();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Slot 2 is read as Int64, so a Lua id such as 1234 reaches GetOldFang as 1234L. The
	/// MonsterFang it returns is pushed after the flag. The oldFangs array accessors further down
	/// are a separate path to stored fangs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetOldFang(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int64 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			MonsterFang o;
			o=self.GetOldFang(a1);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Same shape and Int64 argument handling as GetOldFang. The only difference is that GetNewFang
	/// supplies the MonsterFang that is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetNewFang(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int64 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			MonsterFang o;
			o=self.GetNewFang(a1);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the Int32 from GetOldGrade. This calls the method, while the oldGrade accessors below
	/// go straight to the member, so the two can be changed independently.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetOldGrade(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 o;
			o=self.GetOldGrade();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the Int32 from GetOldPoint. Like GetOldGrade, it is a method call distinct from the
	/// oldPoint member accessors registered in reg.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetOldPoint(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 o;
			o=self.GetOldPoint();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the Int32 from GetNewGrade after the flag; no member accessor for a new grade is
	/// registered here, so this call is the only route to it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetNewGrade(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 o;
			o=self.GetNewGrade();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the Int32 from GetNewPoint after the flag; like GetNewGrade, it has no member
	/// accessor counterpart in this binding.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetNewPoint(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 o;
			o=self.GetNewPoint();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to NextUploadPVP.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int NextUploadPVP(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.NextUploadPVP();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to HideResultButton.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int HideResultButton(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.HideResultButton();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to ShowResultButton.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ShowResultButton(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.ShowResultButton();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnPushTurnStopMode.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnPushTurnStopMode(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnPushTurnStopMode();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to OnTurnStart; the prefabTurnStart members exposed below are not
	/// involved here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnTurnStart(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.OnTurnStart();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// checkDelegate turns slot 2 into a System.Action&lt;bool&gt;, so Lua passes a function taking
	/// one boolean. The wrapper hands that delegate to ReqRetire and never invokes it itself; any
	/// call back into Lua comes from ReqRetire.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ReqRetire(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Action<System.Boolean> a1;
			SLua.LuaDelegation.checkDelegate(l,2,out a1);
			self.ReqRetire(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// The callback comes first (slot 2, turned into Action&lt;bool&gt; by checkDelegate) and a
	/// bool second (slot 3). For example, mgr:ReqInterMission(function(ok) end, true) passes that
	/// function as a1 and true as a2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ReqInterMission(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Action<System.Boolean> a1;
			SLua.LuaDelegation.checkDelegate(l,2,out a1);
			System.Boolean a2;
			SLua.LuaObject.checkType(l,3,out a2);
			self.ReqInterMission(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads an Int32 from slot 2 and forwards it to dispAssistFang.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int dispAssistFang(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.dispAssistFang(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads an Int32 from slot 2 and forwards it to ResetFangChange; resetFangMedal below, despite
	/// the similar name, takes no argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ResetFangChange(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.ResetFangChange(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to resetFangMedal.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int resetFangMedal(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.resetFangMedal();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Calls CheckAssistSkillNotUse but captures nothing from it, so Lua only ever sees the success
	/// flag, never a check outcome.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int CheckAssistSkillNotUse(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.CheckAssistSkillNotUse();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// No-argument forwarder to UpdateHPGaugeAll; the partyGuage array exposed below is reached
	/// separately.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateHPGaugeAll(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			self.UpdateHPGaugeAll();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// The only method wrapper without checkSelf, since it reads no receiver. Lua can call it
	/// without holding a PVPManager and gets the object from the static GetPVPInstance pushed after
	/// the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetPVPInstance_s(System.IntPtr l) {
		try {
			PVPManager o;
			o=PVPManager.GetPVPInstance();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for _BattleStartAnimation. Like every getter below, it reads the member from the
	/// receiver in slot 1 and pushes the flag and then the value, returning 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__BattleStartAnimation(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self._BattleStartAnimation);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Setter for _BattleStartAnimation. Like every setter below, the new value sits in slot 2,
	/// right after the receiver, and only the flag comes back, so a Lua assignment yields no value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__BattleStartAnimation(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self._BattleStartAnimation=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the PVPPartyHitPointGuage array held in partyGuage.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_partyGuage(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.partyGuage);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// checkArray builds a PVPPartyHitPointGuage[] from slot 2, and the member is replaced by that
	/// array as a whole; no single element is set through this path.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_partyGuage(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			PVPPartyHitPointGuage[] v;
			SLua.LuaObject.checkArray(l,2,out v);
			self.partyGuage=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for history_id, pushed as the Int64 it is stored as.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_history_id(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.history_id);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Slot 2 is read as Int64 before assignment, so ids beyond the Int32 range still fit;
	/// mvp_fang_id uses the same reading.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_history_id(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int64 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.history_id=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for stage_id.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_stage_id(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.stage_id);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads stage_id from slot 2 as Int32; unlike history_id, it is narrowed to 32 bits.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_stage_id(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.stage_id=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the bool member IsEnemyHpGauge.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsEnemyHpGauge(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsEnemyHpGauge);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Assigns a bool from slot 2 to IsEnemyHpGauge; the assignment alone does nothing else, since
	/// no PVPManager method is called here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IsEnemyHpGauge(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.IsEnemyHpGauge=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the bool member IsDispSouls.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsDispSouls(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsDispSouls);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Assigns a bool from slot 2 to IsDispSouls.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IsDispSouls(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.IsDispSouls=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the GameObject member objSoulHacker.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_objSoulHacker(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.objSoulHacker);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a GameObject from slot 2 with checkType&lt;GameObject&gt; and stores it in
	/// objSoulHacker.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_objSoulHacker(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.objSoulHacker=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for oldFangs. It pushes the member as stored, while GetOldFang above reaches fangs by
	/// Int64 id through a method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_oldFangs(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.oldFangs);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// checkArray builds a MonsterFang[] from slot 2, and it replaces oldFangs as a whole.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_oldFangs(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			MonsterFang[] v;
			SLua.LuaObject.checkArray(l,2,out v);
			self.oldFangs=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for oldGrade, read directly from the member rather than through GetOldGrade.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_oldGrade(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.oldGrade);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Writes an Int32 from slot 2 straight to oldGrade; GetOldGrade is not consulted or updated by
	/// this setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_oldGrade(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.oldGrade=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for oldPoint, read directly from the member.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_oldPoint(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.oldPoint);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Writes an Int32 from slot 2 straight to oldPoint, without going through GetOldPoint.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_oldPoint(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.oldPoint=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the GameObject member objBossMessage.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_objBossMessage(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.objBossMessage);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores the GameObject from slot 2 in objBossMessage; labelBossMessage is a separate member
	/// with its own accessors.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_objBossMessage(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.objBossMessage=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for labelBossMessage, pushed as the UILabel it is stored as.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_labelBossMessage(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.labelBossMessage);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads slot 2 with checkType&lt;UILabel&gt; and assigns it to labelBossMessage.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_labelBossMessage(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l,2,out v);
			self.labelBossMessage=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for BattleReward, a Master.PresentCommand.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_BattleReward(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.BattleReward);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a Master.PresentCommand from slot 2 and assigns it to BattleReward.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_BattleReward(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			Master.PresentCommand v;
			SLua.LuaObject.checkType<Master.PresentCommand>(l,2,out v);
			self.BattleReward=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the GameObject member prefabTurnStart.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_prefabTurnStart(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.prefabTurnStart);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores the GameObject from slot 2 in prefabTurnStart.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_prefabTurnStart(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.prefabTurnStart=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the GameObject member prefabTurnStartStop.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_prefabTurnStartStop(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.prefabTurnStartStop);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores the GameObject from slot 2 in prefabTurnStartStop.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_prefabTurnStartStop(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.prefabTurnStartStop=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for mvp_fang_id, pushed as Int64.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_mvp_fang_id(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.mvp_fang_id);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads mvp_fang_id from slot 2 as Int64, the same width GetOldFang and GetNewFang take for
	/// their argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_mvp_fang_id(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int64 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.mvp_fang_id=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the bool member IsAssistCutinType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsAssistCutinType(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsAssistCutinType);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Assigns a bool from slot 2 to IsAssistCutinType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IsAssistCutinType(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.IsAssistCutinType=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the Int32 member AssistSkillPower.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_AssistSkillPower(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.AssistSkillPower);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads an Int32 from slot 2 and assigns it to AssistSkillPower.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_AssistSkillPower(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.AssistSkillPower=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for IsInterMission. It reads the member only and does not call ReqInterMission.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsInterMission(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsInterMission);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Writes a bool from slot 2 straight to IsInterMission, bypassing ReqInterMission and its
	/// callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IsInterMission(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.IsInterMission=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the GameObject member objOverKillFilter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_objOverKillFilter(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.objOverKillFilter);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores the GameObject from slot 2 in objOverKillFilter; ObjOverKill is a different member
	/// with its own pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_objOverKillFilter(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.objOverKillFilter=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for IsGameOverFlag, read from the member rather than through the IsGameOver method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsGameOverFlag(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsGameOverFlag);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Writes a bool from slot 2 to IsGameOverFlag without calling IsGameOver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IsGameOverFlag(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.IsGameOverFlag=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for pvpparam, a PVPManagerParam.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pvpparam(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.pvpparam);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a PVPManagerParam from slot 2 and assigns it to pvpparam.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_pvpparam(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			PVPManagerParam v;
			SLua.LuaObject.checkType<PVPManagerParam>(l,2,out v);
			self.pvpparam=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for pvpengine, a RogueLib.PVPEngine.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pvpengine(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.pvpengine);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a RogueLib.PVPEngine from slot 2 and assigns it to pvpengine.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_pvpengine(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			RogueLib.PVPEngine v;
			SLua.LuaObject.checkType<RogueLib.PVPEngine>(l,2,out v);
			self.pvpengine=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the bool member is_silent_demo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_is_silent_demo(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.is_silent_demo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Assigns a bool from slot 2 to is_silent_demo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_is_silent_demo(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.is_silent_demo=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the GameObject member ObjSilentDemoFilter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ObjSilentDemoFilter(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.ObjSilentDemoFilter);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores the GameObject from slot 2 in ObjSilentDemoFilter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ObjSilentDemoFilter(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.ObjSilentDemoFilter=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the GameObject member ObjOverKill.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ObjOverKill(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.ObjOverKill);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores the GameObject from slot 2 in ObjOverKill.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ObjOverKill(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.ObjOverKill=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the bool member is_play_game.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_is_play_game(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.is_play_game);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Assigns a bool from slot 2 to is_play_game.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_is_play_game(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.is_play_game=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the Int32 member charaBossEnemyNo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_charaBossEnemyNo(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.charaBossEnemyNo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads an Int32 from slot 2 and assigns it to charaBossEnemyNo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_charaBossEnemyNo(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.charaBossEnemyNo=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for dialogGameOver, a DialogGameOver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_dialogGameOver(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.dialogGameOver);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads a DialogGameOver from slot 2 and assigns it to dialogGameOver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_dialogGameOver(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			DialogGameOver v;
			SLua.LuaObject.checkType<DialogGameOver>(l,2,out v);
			self.dialogGameOver=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the bool member IsLeaderChangeEnd.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsLeaderChangeEnd(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsLeaderChangeEnd);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Assigns a bool from slot 2 to IsLeaderChangeEnd; it is the last member exposed here with a
	/// setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IsLeaderChangeEnd(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.IsLeaderChangeEnd=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter only: reg registers IsPvpPlayMode with a null setter, so Lua can read it but has no
	/// way to assign it through this binding.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsPvpPlayMode(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsPvpPlayMode);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter only, registered with a null setter like IsPvpPlayMode; OnReplay above is the
	/// separate method call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsReplayMode(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsReplayMode);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter only for IsSoloDuelMode; no setter is registered, so none of the solo-duel wrappers
	/// above change it through this binding.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsSoloDuelMode(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsSoloDuelMode);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter only for IsCoverParty, registered with a null setter in reg.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsCoverParty(System.IntPtr l) {
		try {
			PVPManager self=(PVPManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsCoverParty);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Installs the whole binding on state l. getTypeTable opens PVPManager's table, the addMember
	/// calls fill it with methods and accessors, and createTypeMetatable completes the type. Any
	/// wrapper above that is not listed here is never installed, so renaming or adding a PVPManager
	/// member means changing both its wrapper and its line in this method.
	/// </summary>
	static public void reg(System.IntPtr l) {
		// Must come before every addMember call, because those calls add to the table this call
		// prepares under the name "PVPManager".
		SLua.LuaObject.getTypeTable(l,"PVPManager");
		// Single-argument addMember registers a method wrapper; from here to GetPVPInstance_s each
		// listed function becomes callable from Lua.
		SLua.LuaObject.addMember(l,OnStartBattle);
		SLua.LuaObject.addMember(l,IsStarted);
		SLua.LuaObject.addMember(l,floorResetP);
		SLua.LuaObject.addMember(l,updateMap);
		SLua.LuaObject.addMember(l,UpdateEnemyPosition);
		SLua.LuaObject.addMember(l,UpdateEnemy);
		SLua.LuaObject.addMember(l,ShowEnemy);
		SLua.LuaObject.addMember(l,updateItemTrap);
		SLua.LuaObject.addMember(l,MessageWait);
		SLua.LuaObject.addMember(l,NextMessage);
		SLua.LuaObject.addMember(l,EndMapMove);
		SLua.LuaObject.addMember(l,UpdateStatus);
		SLua.LuaObject.addMember(l,IsGameOver);
		SLua.LuaObject.addMember(l,updateMapDirect);
		SLua.LuaObject.addMember(l,UpdateEnemyStatusIcon);
		SLua.LuaObject.addMember(l,eventReady);
		SLua.LuaObject.addMember(l,FallDown);
		SLua.LuaObject.addMember(l,ExitApplication);
		SLua.LuaObject.addMember(l,OnApplicationPause);
		SLua.LuaObject.addMember(l,OnRetireBackHome);
		SLua.LuaObject.addMember(l,OnBackHome);
		SLua.LuaObject.addMember(l,OnReplay);
		SLua.LuaObject.addMember(l,OnChangeSpeed);
		SLua.LuaObject.addMember(l,OnPause);
		SLua.LuaObject.addMember(l,ContinueSoloDuel);
		SLua.LuaObject.addMember(l,RetireSoloDuel);
		SLua.LuaObject.addMember(l,OnLoseSoloDuel);
		SLua.LuaObject.addMember(l,OnResult);
		SLua.LuaObject.addMember(l,StopLobiCapture);
		SLua.LuaObject.addMember(l,OpenPVPLogWindow);
		SLua.LuaObject.addMember(l,MakeAnimation);
		SLua.LuaObject.addMember(l,GetBattleName);
		SLua.LuaObject.addMember(l,OnTapScreen);
		SLua.LuaObject.addMember(l,OnUnlock);
		SLua.LuaObject.addMember(l,OnSkipDemo);
		SLua.LuaObject.addMember(l,OnTapHPGauge);
		SLua.LuaObject.addMember(l,GetOldFang);
		SLua.LuaObject.addMember(l,GetNewFang);
		SLua.LuaObject.addMember(l,GetOldGrade);
		SLua.LuaObject.addMember(l,GetOldPoint);
		SLua.LuaObject.addMember(l,GetNewGrade);
		SLua.LuaObject.addMember(l,GetNewPoint);
		SLua.LuaObject.addMember(l,NextUploadPVP);
		SLua.LuaObject.addMember(l,HideResultButton);
		SLua.LuaObject.addMember(l,ShowResultButton);
		SLua.LuaObject.addMember(l,OnPushTurnStopMode);
		SLua.LuaObject.addMember(l,OnTurnStart);
		SLua.LuaObject.addMember(l,ReqRetire);
		SLua.LuaObject.addMember(l,ReqInterMission);
		SLua.LuaObject.addMember(l,dispAssistFang);
		SLua.LuaObject.addMember(l,ResetFangChange);
		SLua.LuaObject.addMember(l,resetFangMedal);
		SLua.LuaObject.addMember(l,CheckAssistSkillNotUse);
		SLua.LuaObject.addMember(l,UpdateHPGaugeAll);
		// GetPVPInstance_s is registered like the rest, but its wrapper never calls checkSelf, so
		// Lua needs no PVPManager receiver to call it.
		SLua.LuaObject.addMember(l,GetPVPInstance_s);
		// From here each member is registered with an explicit Lua name plus getter and setter.
		// The trailing true marks an instance member, matching the checkSelf call inside every
		// accessor.
		SLua.LuaObject.addMember(l,"_BattleStartAnimation",get__BattleStartAnimation,set__BattleStartAnimation,true);
		SLua.LuaObject.addMember(l,"partyGuage",get_partyGuage,set_partyGuage,true);
		SLua.LuaObject.addMember(l,"history_id",get_history_id,set_history_id,true);
		SLua.LuaObject.addMember(l,"stage_id",get_stage_id,set_stage_id,true);
		SLua.LuaObject.addMember(l,"IsEnemyHpGauge",get_IsEnemyHpGauge,set_IsEnemyHpGauge,true);
		SLua.LuaObject.addMember(l,"IsDispSouls",get_IsDispSouls,set_IsDispSouls,true);
		SLua.LuaObject.addMember(l,"objSoulHacker",get_objSoulHacker,set_objSoulHacker,true);
		SLua.LuaObject.addMember(l,"oldFangs",get_oldFangs,set_oldFangs,true);
		SLua.LuaObject.addMember(l,"oldGrade",get_oldGrade,set_oldGrade,true);
		SLua.LuaObject.addMember(l,"oldPoint",get_oldPoint,set_oldPoint,true);
		SLua.LuaObject.addMember(l,"objBossMessage",get_objBossMessage,set_objBossMessage,true);
		SLua.LuaObject.addMember(l,"labelBossMessage",get_labelBossMessage,set_labelBossMessage,true);
		SLua.LuaObject.addMember(l,"BattleReward",get_BattleReward,set_BattleReward,true);
		SLua.LuaObject.addMember(l,"prefabTurnStart",get_prefabTurnStart,set_prefabTurnStart,true);
		SLua.LuaObject.addMember(l,"prefabTurnStartStop",get_prefabTurnStartStop,set_prefabTurnStartStop,true);
		SLua.LuaObject.addMember(l,"mvp_fang_id",get_mvp_fang_id,set_mvp_fang_id,true);
		SLua.LuaObject.addMember(l,"IsAssistCutinType",get_IsAssistCutinType,set_IsAssistCutinType,true);
		SLua.LuaObject.addMember(l,"AssistSkillPower",get_AssistSkillPower,set_AssistSkillPower,true);
		SLua.LuaObject.addMember(l,"IsInterMission",get_IsInterMission,set_IsInterMission,true);
		SLua.LuaObject.addMember(l,"objOverKillFilter",get_objOverKillFilter,set_objOverKillFilter,true);
		SLua.LuaObject.addMember(l,"IsGameOverFlag",get_IsGameOverFlag,set_IsGameOverFlag,true);
		SLua.LuaObject.addMember(l,"pvpparam",get_pvpparam,set_pvpparam,true);
		SLua.LuaObject.addMember(l,"pvpengine",get_pvpengine,set_pvpengine,true);
		SLua.LuaObject.addMember(l,"is_silent_demo",get_is_silent_demo,set_is_silent_demo,true);
		SLua.LuaObject.addMember(l,"ObjSilentDemoFilter",get_ObjSilentDemoFilter,set_ObjSilentDemoFilter,true);
		SLua.LuaObject.addMember(l,"ObjOverKill",get_ObjOverKill,set_ObjOverKill,true);
		SLua.LuaObject.addMember(l,"is_play_game",get_is_play_game,set_is_play_game,true);
		SLua.LuaObject.addMember(l,"charaBossEnemyNo",get_charaBossEnemyNo,set_charaBossEnemyNo,true);
		SLua.LuaObject.addMember(l,"dialogGameOver",get_dialogGameOver,set_dialogGameOver,true);
		SLua.LuaObject.addMember(l,"IsLeaderChangeEnd",get_IsLeaderChangeEnd,set_IsLeaderChangeEnd,true);
		// The last four members pass null as setter, leaving them read-only from Lua; they are the
		// getters above that have no set_ counterpart.
		SLua.LuaObject.addMember(l,"IsPvpPlayMode",get_IsPvpPlayMode,null,true);
		SLua.LuaObject.addMember(l,"IsReplayMode",get_IsReplayMode,null,true);
		SLua.LuaObject.addMember(l,"IsSoloDuelMode",get_IsSoloDuelMode,null,true);
		SLua.LuaObject.addMember(l,"IsCoverParty",get_IsCoverParty,null,true);
		// Must run after all addMember calls. constructor becomes the Lua-side way to build a
		// PVPManager, and GameManager is named as the parent type, linking this table to that
		// type's binding.
		SLua.LuaObject.createTypeMetatable(l,constructor, typeof(PVPManager),typeof(GameManager));
	}
}
