public partial class Lua_GameManager : SLua.LuaObject {
	/// <summary>
	/// Forwards a Lua call to GameManager.PopChoicePosition. The attribute names the LuaCSFunction
	/// delegate type so that, under ahead-of-time compilation, this static method can be handed to
	/// the native Lua runtime as a callback. The int it returns is the number of values left on the
	/// Lua stack for the caller, per the Lua C API.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int PopChoicePosition(System.IntPtr l) {
		// Any exception, whether from reading arguments or from the game call, is caught here and
		// handed to error, so no managed exception escapes into the native Lua code that invoked
		// this callback.
		try {
			// checkSelf reads the receiver from stack slot 1, which is why real arguments in the
			// other methods start at slot 2; if that object is not a GameManager the cast throws
			// and control goes to the catch.
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.POINT a0_=self.PopChoicePosition();
			// The leading true is a status flag: the Lua side receives it before the real result,
			// so a caller reads two values, for example ok, pos = gm:PopChoicePosition().
			pushValue(l,true);
			pushValue(l,a0_);
			// Two values were pushed, the flag and the POINT, so two is reported to Lua; this
			// count must stay in step with the pushValue calls above.
			return 2;
		}
		catch(System.Exception e) {
			// Whatever error pushes for the exception, its return value is passed straight back as
			// the result count.
			return error(l,e);
		}
	}
	/// <summary>
	/// Same shape as PopChoicePosition, differing only in the GameManager method it forwards to;
	/// the POINT it gets back is pushed after the status flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int PeekChoicePosition(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.POINT a0_=self.PeekChoicePosition();
			pushValue(l,true);
			pushValue(l,a0_);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes two integers from the Lua call and forwards them in order, so gm:PushGoneDoors(3, 7)
	/// calls self.PushGoneDoors(3, 7).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int PushGoneDoors(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a0;
			// Slot 3 holds the second Lua argument because slot 1 is the receiver and slot 2 the
			// first argument; a value that cannot be read as Int32 makes checkType fail and ends
			// in the catch.
			checkType(l,2,out a0);
			System.Int32 a1;
			checkType(l,3,out a1);
			self.PushGoneDoors(a0,a1);
			// The game method returns nothing, so only the status flag is pushed and the count is
			// one.
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Identical argument layout to PushGoneDoors: the first Int32 comes from slot 2 and the second
	/// from slot 3, and they reach PushDoneDoors in that order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int PushDoneDoors(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a0;
			checkType(l,2,out a0);
			System.Int32 a1;
			checkType(l,3,out a1);
			self.PushDoneDoors(a0,a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes no arguments beyond the receiver; the Lua caller gets back only the status flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SetNewRoomDoors(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.SetNewRoomDoors();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Lets Lua run ActionAutoPlay on the instance; no arguments are read and nothing but the
	/// status flag is returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ActionAutoPlay(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.ActionAutoPlay();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Forwards to OnAutoButton with no arguments, so Lua code can run the same instance method
	/// without going through any UI event.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnAutoButton(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OnAutoButton();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Calls DisableAuto on the receiver and returns only the status flag; nothing the method
	/// changes is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int DisableAuto(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.DisableAuto();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// No arguments are read past the receiver; the call is forwarded as is and success is reported
	/// with a single flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SelectSacrificeFang(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.SelectSacrificeFang();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Same zero-argument forwarding as SelectSacrificeFang, but to SelectChangeFang.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SelectChangeFang(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.SelectChangeFang();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Calls OnBackClick on the receiver; the flag is pushed only after the call returns, so an
	/// exception inside it reaches Lua through error instead.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnBackClick(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OnBackClick();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Reads a MonsterFang and a Boolean and forwards both, so gm:OpenMonsterDetail(fang, true)
	/// calls self.OpenMonsterDetail(fang, true).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenMonsterDetail(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			MonsterFang a0;
			// The MonsterFang must be an object already known to the binding at slot 2; a wrong
			// type here makes the call fail before OpenMonsterDetail runs.
			checkType(l,2,out a0);
			System.Boolean a1;
			checkType(l,3,out a1);
			self.OpenMonsterDetail(a0,a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetPlayerItemAll(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// The whole BAG array returned by the game is pushed as one Lua value after the flag,
			// so the count stays at two however many entries it holds.
			RogueLib.PLAYER.BAG[] a0=self.GetPlayerItemAll();
			pushValue(l,true);
			pushValue(l,a0);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetInstance_s(System.IntPtr l) {
		try {
			// The returned instance is pushed as is; if GetInstance yields null, Lua receives the
			// status flag followed by that null value.
			GameManager a0=GameManager.GetInstance();
			pushValue(l,true);
			pushValue(l,a0);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int StepWalkableAuto_s(System.IntPtr l) {
		try {
			RogueLib.MapManager a0;
			checkType(l,1,out a0);
			RogueLib.EnemyManager a1;
			checkType(l,2,out a1);
			// The Stepable produced from both managers goes back to Lua as the second result,
			// where it can be passed to other bound calls.
			RogueLib.PathFinder.Stepable a2=GameManager.StepWalkableAuto(a0,a1);
			pushValue(l,true);
			pushValue(l,a2);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int StepWalkableAvoidTrap_s(System.IntPtr l) {
		try {
			RogueLib.MapManager a0;
			checkType(l,1,out a0);
			RogueLib.PathFinder.Stepable a1=GameManager.StepWalkableAvoidTrap(a0);
			pushValue(l,true);
			pushValue(l,a1);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_statusLabel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.statusLabel);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_statusLabel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.statusLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__floorMapObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._floorMapObject);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__floorMapObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._floorMapObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__mapRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._mapRoot);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__mapRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._mapRoot=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__floorMapBGObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._floorMapBGObject);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__floorMapBGObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._floorMapBGObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_darkMapManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.darkMapManager);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_darkMapManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			MapDarkManager v;
			checkType(l,2,out v);
			self.darkMapManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_mapName(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mapName);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_mapName(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.String[] v;
			checkArray(l,2,out v);
			self.mapName=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__fadeoutObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._fadeoutObject);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__fadeoutObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._fadeoutObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__fadeoutPanel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._fadeoutPanel);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__fadeoutPanel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._fadeoutPanel=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__loadingObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._loadingObject);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__loadingObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._loadingObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__effectRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._effectRoot);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__effectRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._effectRoot=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__UIEffectRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._UIEffectRoot);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__UIEffectRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._UIEffectRoot=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__mapEffectRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._mapEffectRoot);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__mapEffectRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._mapEffectRoot=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_effectPickup(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.effectPickup);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_effectPickup(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.effectPickup=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_effectFadeOut(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.effectFadeOut);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_effectFadeOut(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.effectFadeOut=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__uiController(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._uiController);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__uiController(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UIController v;
			checkType(l,2,out v);
			self._uiController=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_fairyAutoButton(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fairyAutoButton);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_fairyAutoButton(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			FairyAutoPlayButton v;
			checkType(l,2,out v);
			self.fairyAutoButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_stairGuide(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.stairGuide);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_stairGuide(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.stairGuide=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__playerSprite(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._playerSprite);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__playerSprite(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self._playerSprite=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__playerManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._playerManager);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__playerManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			PlayerDispManager v;
			checkType(l,2,out v);
			self._playerManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isWarp(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isWarp);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isWarp(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.isWarp=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_inRoomNo(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.inRoomNo);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_inRoomNo(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.inRoomNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__enemyPrefab(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._enemyPrefab);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
}
