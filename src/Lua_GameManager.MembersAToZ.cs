public partial class Lua_GameManager : SLua.LuaObject {
	/// <summary>
	/// Lua bindings for GameManager members. Every wrapper keeps one stack protocol: index 1 holds
	/// the receiver and arguments start at index 2. On success a boolean true is pushed first, then
	/// any result. The int returned is the number of values pushed and must match the pushValue
	/// calls exactly, or Lua reads a wrong stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int DestroyStoryChild(System.IntPtr l) {
		// Managed exceptions must not unwind through the native Lua frames that called in. They
		// are caught here and handed to error, and the wrapper returns whatever count error
		// yields.
		try {
			// checkSelf reads the receiver from index 1. Lua must therefore pass the GameManager
			// as the first argument, as a colon call does.
			GameManager self=(GameManager)checkSelf(l);
			self.DestroyStoryChild();
			// The status flag is pushed only after DestroyStoryChild returns, so a throw inside it
			// never reports success to Lua.
			pushValue(l,true);
			// A void member pushes only the status flag, so the count is 1.
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int EndMapMove(System.IntPtr l) {
		// Same protocol as DestroyStoryChild: no arguments, status flag only.
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.EndMapMove();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int FallDown(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.FallDown();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetEnemyObjectArray(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The argument comes from index 2 because index 1 is the receiver. It is read as Int32
			// before the call, so a failed read leaves GetEnemyObjectArray uncalled.
			checkType(l,2,out a1);
			UnityEngine.GameObject ret=self.GetEnemyObjectArray(a1);
			// Status first, result second: Lua receives (true, GameObject). Swapping these two
			// pushes would make callers read the GameObject as the status.
			pushValue(l,true);
			pushValue(l,ret);
			// Two values were pushed. Returning 1 would drop the GameObject and leave Lua with
			// only the flag.
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GoBackHome(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.GoBackHome();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GoToHome(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.GoToHome();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int HideBraveCursor(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.HideBraveCursor();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int IsGameOver(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// The status flag is pushed before this bool. Lua callers must take the second return
			// value for the game-over answer, because the first is true on every successful call.
			System.Boolean ret=self.IsGameOver();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int IsSaveNeeded(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// As in IsGameOver, the answer is the second value seen by Lua. The first only signals
			// that the call did not throw.
			System.Boolean ret=self.IsSaveNeeded();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int LoadEnemyPrefab(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The int key is read from index 2 before LoadEnemyPrefab runs.
			checkType(l,2,out a1);
			// The observable is passed to Lua as returned. Nothing in this wrapper subscribes to
			// it, and the wrapper returns as soon as LoadEnemyPrefab returns.
			System.IObservable<UnityEngine.GameObject> ret=self.LoadEnemyPrefab(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int LoadEnemyPrefabL(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// The element type here is System.Object rather than GameObject as in LoadEnemyPrefab.
			// Lua code consuming this stream must not assume each element is a GameObject.
			System.IObservable<System.Object> ret=self.LoadEnemyPrefabL(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int MessageWait(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Single a1;
			// The duration is read as Single, so a Lua number arrives narrowed to float precision
			// before MessageWait sees it.
			checkType(l,2,out a1);
			self.MessageWait(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int NextMessage(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.NextMessage();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenDialogBring(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OpenDialogBring();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenHelpPage(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OpenHelpPage();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OpenItemDetailDialog(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.OpenItemDetailDialog();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int RestartGame(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.RestartGame();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int Retire(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.Retire();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SaveData(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean a1;
			// The flag is forwarded unchanged. Its meaning is defined by SaveData itself, not by
			// this wrapper.
			checkType(l,2,out a1);
			self.SaveData(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SetFairyEnd(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.SetFairyEnd();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SetFilter1(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The int comes from index 2 and is passed on with no range check.
			checkType(l,2,out a1);
			self.SetFilter1(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SetLightMapMove(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.SetLightMapMove();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SetMarker1(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// Both arguments are Int32. Type checks cannot catch a caller that swaps them, so the
			// Lua order must match a1, a2 exactly.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.SetMarker1(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int SetMarker2(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// Same positional rule as SetMarker1: two Int32 values from indices 2 and 3, not
			// distinguishable by type.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.SetMarker2(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ShowAllEnemys(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.ShowAllEnemys();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ShowEnemy(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.EnemyClass a1;
			// Arguments are read in order from indices 2, 3 and 4: EnemyClass, Int32, Boolean. All
			// three are read before ShowEnemy is invoked, so a read that throws leaves ShowEnemy
			// uncalled.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			self.ShowEnemy(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int StairDown(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.StairDown();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int StairDownDirect(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.StairDownDirect();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int StairReset(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.StairReset();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int TutorialInjectAction(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The int from index 2 is forwarded unchanged to TutorialInjectAction.
			checkType(l,2,out a1);
			self.TutorialInjectAction(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int TutorialInjectCommand(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.String a1;
			// Both arguments are strings at indices 2 and 3. Swapping them in Lua passes every
			// type check, so the order must match a1, a2.
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			self.TutorialInjectCommand(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateBraveCursor(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.UpdateBraveCursor();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateEnemy(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The int identifier is read first, from index 2, ahead of the two points.
			checkType(l,2,out a1);
			RogueLib.POINT a2;
			// Two POINT values follow at indices 3 and 4. Because they share a type, a Lua caller
			// that swaps them is not rejected here.
			checkType(l,3,out a2);
			RogueLib.POINT a3;
			checkType(l,4,out a3);
			self.UpdateEnemy(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateEnemyPosition(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.EnemyClass a1;
			// EnemyClass at index 2, then POINT at index 3. Both are read before
			// UpdateEnemyPosition runs.
			checkType(l,2,out a1);
			RogueLib.POINT a2;
			checkType(l,3,out a2);
			self.UpdateEnemyPosition(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateEnemyStatusIcon(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The int from index 2 is forwarded unchanged to UpdateEnemyStatusIcon.
			checkType(l,2,out a1);
			self.UpdateEnemyStatusIcon(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateMapActive(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// Two Int32 values at indices 2 and 3. Their order is significant and not enforced by
			// type.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.UpdateMapActive(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateMapPlayer(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.POINT a1;
			// POINT at index 2, followed by three Boolean values at indices 3 to 5. The booleans
			// are interchangeable by type, so Lua must pass them in a2, a3, a4 order.
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			System.Boolean a4;
			checkType(l,5,out a4);
			self.UpdateMapPlayer(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateStatusAll(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.UpdateStatusAll();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int UpdateStatusNow(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.UpdateStatusNow();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int changeEnemyObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The int from index 2 is passed unchanged to changeEnemyObject.
			checkType(l,2,out a1);
			self.changeEnemyObject(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			// No receiver is read. Any stack arguments are ignored, and each call creates a new
			// GameManager.
			GameManager o;
			o=new GameManager();
			pushValue(l,true);
			// The new instance is the second value, after the status flag. Both are counted in the
			// returned 2.
			pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int eventReady(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Same no-argument protocol as DestroyStoryChild.
			self.eventReady();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int floorReset(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.floorReset();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int floorResetP(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.STRUCT.STAGE a1;
			// The STAGE argument is read from index 2 and passed to floorResetP.
			checkType(l,2,out a1);
			self.floorResetP(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int gameContinue(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.gameContinue();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int gameReset(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.gameReset();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_CloudMask(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CloudMask);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_DialogShop(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DialogShop);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IdleExecuteLuaFuctionName(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IdleExecuteLuaFuctionName);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsCancelStatusUpdate(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsCancelStatusUpdate);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsDispMap(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsDispMap);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsGameAutoPlayConfigEnemy(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsGameAutoPlayConfigEnemy);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsGameAutoPlayConfigItem(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsGameAutoPlayConfigItem);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsPVPDemoReady(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsPVPDemoReady);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsPVPReady(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsPVPReady);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsProcessingMapBookOrTresureBook(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsProcessingMapBookOrTresureBook);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsWaitingBeforeStart(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsWaitingBeforeStart);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_MirageMask(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.MirageMask);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__effectUIRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._effectUIRoot);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__statusManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._statusManager);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_autoPlayMode(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.autoPlayMode);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonAuto(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonAuto);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonAutoMove(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonAutoMove);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonFairyGuide(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonFairyGuide);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonFootOn(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonFootOn);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_errorMessageObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.errorMessageObject);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_fairyDialog(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fairyDialog);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isInventoryOpen(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isInventoryOpen);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isRetired(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isRetired);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isSkillDiaLogOpen(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isSkillDiaLogOpen);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_is_not_clear_autobutton(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.is_not_clear_autobutton);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelFang(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelFang);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelGold(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelGold);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_leftUIPanel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.leftUIPanel);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_listChoicePoint(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.listChoicePoint);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_listDoneDoors(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.listDoneDoors);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_listGoneDoors(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.listGoneDoors);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_listSelectPoint(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.listSelectPoint);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_objAutoPlayDisp(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.objAutoPlayDisp);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_objAutoPlayFilter(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.objAutoPlayFilter);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_particleGetGold(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.particleGetGold);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_progressNumber(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.progressNumber);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_spriteBag(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteBag);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_spriteMessageWindow(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteMessageWindow);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_storyManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.storyManager);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_tipsDialog(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tipsDialog);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_topUIPanel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.topUIPanel);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_useSkillElement(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.useSkillElement);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_useSkillFangNo(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.useSkillFangNo);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int makeEffectDevelop(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Same no-argument protocol as DestroyStoryChild.
			self.makeEffectDevelop();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int makeEffectFadeOut(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.makeEffectFadeOut();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int makeEffectPickup(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.makeEffectPickup();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int makeEffectPickupGold(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Two Int32 values from indices 2 and 3. Their positional order is not checked by
			// type.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.makeEffectPickupGold(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int makeEffectPickupGold2(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Three Int32 values from indices 2 to 4. Any permutation passes the type checks, so
			// the Lua order must match a1, a2, a3.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			self.makeEffectPickupGold2(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int makeMarkerObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// Three Int32 values from indices 2 to 4. As with makeEffectPickupGold2, only position
			// distinguishes them.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			self.makeMarkerObject(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int pickup(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.pickup();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_CloudMask(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			// The assignment only replaces the reference. The previously referenced GameObject is
			// not destroyed or disabled here.
			self.CloudMask=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_DialogShop(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.DialogShop=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IdleExecuteLuaFuctionName(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.String v;
			// The string is stored exactly as given. No check on its contents happens in this
			// wrapper.
			checkType(l,2,out v);
			self.IdleExecuteLuaFuctionName=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsAutoPlayFlag(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			// The bool from index 2 is assigned to IsAutoPlayFlag.
			checkType(l,2,out v);
			self.IsAutoPlayFlag=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsCancelStatusUpdate(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			// The bool from index 2 is assigned with no side effects in this wrapper.
			checkType(l,2,out v);
			self.IsCancelStatusUpdate=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsGameAutoPlayConfigEnemy(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsGameAutoPlayConfigEnemy=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsGameAutoPlayConfigItem(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsGameAutoPlayConfigItem=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsPVPDemoReady(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsPVPDemoReady=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsPVPReady(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsPVPReady=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_MirageMask(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.MirageMask=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__effectUIRoot(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self._effectUIRoot=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__statusManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			StatusManager v;
			// The StatusManager reference is replaced wholesale with the value at index 2.
			checkType(l,2,out v);
			self._statusManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_autoPlayMode(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 v;
			// No range check is done here. Any int that reads from index 2 is stored in
			// autoPlayMode.
			checkType(l,2,out v);
			self.autoPlayMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonAuto(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonAuto=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonAutoMove(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			AisleAutoMoveManager v;
			// The value is read as AisleAutoMoveManager, not UIButton. A Lua caller must pass that
			// type despite the button-like member name.
			checkType(l,2,out v);
			self.buttonAutoMove=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonFairyGuide(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.buttonFairyGuide=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonFootOn(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.buttonFootOn=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_errorMessageObject(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.errorMessageObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_fairyDialog(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			FairyDialogManager v;
			// The FairyDialogManager reference is replaced with the value at index 2.
			checkType(l,2,out v);
			self.fairyDialog=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_is_not_clear_autobutton(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.is_not_clear_autobutton=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelFang(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UILabel v;
			// The UILabel reference is replaced. The label's displayed text is not touched here.
			checkType(l,2,out v);
			self.labelFang=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelGold(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelGold=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_leftUIPanel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.leftUIPanel=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_listChoicePoint(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Collections.Generic.Stack<RogueLib.POINT> v;
			// The whole Stack is replaced. Items later pushed through a Lua-held reference to the
			// previous stack do not reach GameManager.
			checkType(l,2,out v);
			self.listChoicePoint=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_listDoneDoors(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Collections.Generic.List<RogueLib.POINT> v;
			// The whole list is replaced. Changes made through the previous list reference
			// afterward are not seen by GameManager.
			checkType(l,2,out v);
			self.listDoneDoors=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_listGoneDoors(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Collections.Generic.List<RogueLib.POINT> v;
			// Same as set_listDoneDoors: the list reference is swapped, not merged.
			checkType(l,2,out v);
			self.listGoneDoors=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_listSelectPoint(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Collections.Generic.Stack<RogueLib.POINT> v;
			// Same as set_listChoicePoint: the stack reference is swapped, not merged.
			checkType(l,2,out v);
			self.listSelectPoint=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_objAutoPlayDisp(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.objAutoPlayDisp=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_objAutoPlayFilter(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.objAutoPlayFilter=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_particleGetGold(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.particleGetGold=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_progressNumber(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 v;
			// No range check is done here. Any int read from index 2 becomes progressNumber.
			checkType(l,2,out v);
			self.progressNumber=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_spriteBag(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.spriteBag=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_spriteMessageWindow(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UISprite v;
			// The UISprite reference is replaced with the value at index 2.
			checkType(l,2,out v);
			self.spriteMessageWindow=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_storyManager(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.storyManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_tipsDialog(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			TipsDialogManager v;
			// The TipsDialogManager reference is replaced with the value at index 2.
			checkType(l,2,out v);
			self.tipsDialog=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_topUIPanel(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.topUIPanel=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_useSkillElement(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.String v;
			// The string is stored as given, with no check on its contents here.
			checkType(l,2,out v);
			self.useSkillElement=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_useSkillFangNo(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 v;
			// No range check is done here. The int from index 2 is stored directly.
			checkType(l,2,out v);
			self.useSkillFangNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int soundmute(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean a1;
			// The bool from index 2 is forwarded to soundmute. Its meaning is defined there.
			checkType(l,2,out a1);
			self.soundmute(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateDirectPlayer(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.POINT a1;
			// The POINT from index 2 is passed to updateDirectPlayer.
			checkType(l,2,out a1);
			self.updateDirectPlayer(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateItemTrap(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.updateItemTrap();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateMap(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Boolean a1;
			// Two Boolean values at indices 2 and 3. They cannot be told apart by type, so Lua
			// must keep a1, a2 order.
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.updateMap(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateMapDirect(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			self.updateMapDirect();
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int updateTrap(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			RogueLib.POINT a1;
			// The POINT from index 2 is passed to updateTrap.
			checkType(l,2,out a1);
			self.updateTrap(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int viewmode(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			// The int is returned as the second value, after the status flag.
			System.Int32 ret=self.viewmode();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int viewmodeP(System.IntPtr l) {
		try {
			GameManager self=(GameManager)checkSelf(l);
			System.Int32 a1;
			// The int from index 2 is passed to viewmodeP. Nothing is pushed besides the status
			// flag.
			checkType(l,2,out a1);
			self.viewmodeP(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
}
