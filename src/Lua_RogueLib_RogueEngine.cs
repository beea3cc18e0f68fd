using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.RogueEngine for Lua scripts: the engine of a dungeon run.
/// </summary>
public class Lua_RogueLib_RogueEngine : LuaObject {
	/// <summary>
	/// Every wrapper here follows one protocol. It pushes true first, then any result, and returns
	/// how many values it pushed. On an exception it returns error(l,e) instead, so nothing is
	/// thrown past the native callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.RogueEngine o;
			o=new RogueLib.RogueEngine();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// There is no checkSelf because the _s suffix marks a static method, called from Lua without
	/// an instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			RogueLib.RogueEngine ret=RogueLib.RogueEngine.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Index 1 is always self and arguments start at index 2. Methods with no result push only true
	/// and return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateFrame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Boolean a1;
			// checkType raises for a missing or mistyped argument, and the catch below turns that
			// into a Lua error, so UpdateFrame is never reached.
			checkType(l,2,out a1);
			self.UpdateFrame(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetGame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ResetGame();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetDungeon(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ResetDungeon();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ContinueGame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ContinueGame();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExitGame(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ExitGame();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsFirstStage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Boolean ret=self.IsFirstStage();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetFirstStageId(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			// The argument order on the Lua side must match a1, a2 and so on exactly. Nothing here
			// reorders or defaults them.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 ret=self.GetFirstStageId(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetNextDungeonId(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 ret=self.GetNextDungeonId(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageCount(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 ret=self.GetStageCount(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StageLoad(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Boolean ret=self.StageLoad(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageSeed(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			// Two Int32 arguments are read from indices 2 and 3 and passed on in that order.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 ret=self.GetStageSeed(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageTitle(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.String ret=self.GetStageTitle();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetFloorNo(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 ret=self.GetFloorNo();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateNextStage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.UpdateNextStage();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateStage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			// STAGE is read with checkValueType, the reader for value types, rather than
			// checkType.
			RogueLib.STRUCT.STAGE a1;
			checkValueType(l,2,out a1);
			System.Boolean ret=self.CreateStage(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartStage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StartStage();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateLoadReset(IntPtr l) {
		// StateLoadReset takes fourteen arguments at Lua indices 2 through 15. Their types are
		// int, three strings, float, three ints, bool, four ints, bool. If a caller drops one,
		// every later index shifts and the first type mismatch raises a Lua error.
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			System.String a4;
			checkType(l,5,out a4);
			// Index 6 is read as Single, so a Lua number here is narrowed to a float.
			System.Single a5;
			checkType(l,6,out a5);
			System.Int32 a6;
			checkType(l,7,out a6);
			System.Int32 a7;
			checkType(l,8,out a7);
			System.Int32 a8;
			checkType(l,9,out a8);
			System.Boolean a9;
			checkType(l,10,out a9);
			System.Int32 a10;
			checkType(l,11,out a10);
			System.Int32 a11;
			checkType(l,12,out a11);
			System.Int32 a12;
			checkType(l,13,out a12);
			System.Int32 a13;
			checkType(l,14,out a13);
			System.Boolean a14;
			checkType(l,15,out a14);
			self.StateLoadReset(a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11,a12,a13,a14);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PauseFlip(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.PauseFlip();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Pause(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.Pause();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Run(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.Run();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RemoveEventWait(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.RemoveEventWait();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetInputWait(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ResetInputWait();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemSwing(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.ItemSwing(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemShot(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.ItemShot(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemPickUp(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.ItemPickUp();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemUse(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.ItemUse(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemDrop(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.ItemDrop(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemThrow(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.ItemThrow(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FloorItemUse(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.FloorItemUse();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FloorItemThrow(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.FloorItemThrow();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FloorItemPickupAndPutDownBagItem(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.FloorItemPickupAndPutDownBagItem(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Both Int32 arguments are required. Passing only one fails the check at index 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemPlayerFolderItem(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.ItemPlayerFolderItem(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FloorItemPlayerFolderItem(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.FloorItemPlayerFolderItem(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ItemAdd(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			// The item is named by a string here, while ItemUse, ItemDrop and ItemThrow take an
			// Int32.
			System.String a1;
			checkType(l,2,out a1);
			self.ItemAdd(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MoveItemForSilent(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.MoveItemForSilent(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerDirection(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.DIRECTION a1;
			// DIRECTION arrives as an integer and checkEnum converts it to the enum.
			checkEnum(l,2,out a1);
			System.Boolean a2;
			// The second argument is a bool at index 3, after the direction.
			checkType(l,3,out a2);
			self.PlayerDirection(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SearchPlayerAutoDirection(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			RogueLib.DIRECTION ret=self.SearchPlayerAutoDirection(a1);
			pushValue(l,true);
			// The enum result goes back as its int value through pushEnum, the same form checkEnum
			// accepts on the way in.
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoNearMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.PlayerAutoNearMove(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoFarMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			// PlayerAutoFarMove takes a third bool at index 4 that PlayerAutoNearMove does not
			// have.
			System.Boolean a3;
			checkType(l,4,out a3);
			self.PlayerAutoFarMove(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoMoveRelative(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.PlayerAutoMoveRelative(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			// The Lua argument at index 2 is converted into a List of POINT before the call.
			System.Collections.Generic.List<RogueLib.POINT> a1;
			checkType(l,2,out a1);
			self.PlayerAutoMove(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoAttack(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.DIRECTION a1;
			checkEnum(l,2,out a1);
			self.PlayerAutoAttack(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerAutoMoveCancel(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.PlayerAutoMoveCancel();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayerReadyAutoMove(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			// The bool result is pushed after true, so Lua receives two values.
			System.Boolean ret=self.PlayerReadyAutoMove(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetPlayerDirection(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.DIRECTION a1;
			checkEnum(l,2,out a1);
			self.SetPlayerDirection(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateCheck(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Boolean ret=self.StateCheck();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateLoad(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Boolean ret=self.StateLoad();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSave(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSave();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSaveWaitTimes(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSaveWaitTimes();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateDelete(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateDelete();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSaveEnable(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSaveEnable();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StateSaveDisable(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.StateSaveDisable();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SortInventory(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.SortInventory();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInventory(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			// GetInventory takes three arguments and returns the whole List as a single Lua value
			// after true.
			System.Collections.Generic.List<RogueLib.STRUCT.INVENTORY> ret=self.GetInventory(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageData(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.STRUCT.STAGE ret=self.GetStageData();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GoalForDungeonClear(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.GoalForDungeonClear();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GoalForStageClear(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.GoalForStageClear();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMapMaskType(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 ret=self.GetMapMaskType();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetRoomNo(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 ret=self.GetRoomNo(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DropItem(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// DropItem reads the item string at index 2, the POINT at 3 and the bool at 4.
			RogueLib.POINT a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			RogueLib.MAP.ITEM.DATA ret=self.DropItem(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DropItem2(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// DropItem2 has an extra Int32 at index 3, which moves the POINT to index 4 and the
			// bool to index 5.
			System.Int32 a2;
			checkType(l,3,out a2);
			RogueLib.POINT a3;
			checkType(l,4,out a3);
			System.Boolean a4;
			checkType(l,5,out a4);
			RogueLib.MAP.ITEM.DATA ret=self.DropItem2(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddStepCount(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			self.AddStepCount();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsPlayerCommandReady(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Boolean ret=self.IsPlayerCommandReady();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_loadsaveManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.loadsaveManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_loadsaveManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			// Setters read the new value from index 2 and assign it directly. They push only true
			// and return 1.
			RogueLib.LoadSaveManager v;
			checkType(l,2,out v);
			self.loadsaveManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsPlayLuaEventFlag(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsPlayLuaEventFlag);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsPlayLuaEventFlag(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsPlayLuaEventFlag=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mapManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mapManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mapManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.MapManager v;
			checkType(l,2,out v);
			self.mapManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_playerManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.playerManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_playerManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.PlayerManager v;
			checkType(l,2,out v);
			self.playerManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enemyManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enemyManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enemyManager(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.EnemyManager v;
			checkType(l,2,out v);
			self.enemyManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MoveRestriction(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.MoveRestriction);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MoveRestriction(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			// MoveRestriction is a POINT read with checkType, unlike STAGE, which uses
			// checkValueType.
			RogueLib.POINT v;
			checkType(l,2,out v);
			self.MoveRestriction=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.RogueEngine.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SystemData(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SystemData);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Stage(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Stage);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mainloop(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			// mainloop is exposed as its int value. set_mainloop reads it back with checkEnum.
			pushEnum(l,(int)self.mainloop);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mainloop(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.MAINLOOP v;
			checkEnum(l,2,out v);
			self.mainloop=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_phase(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			// phase is exposed as its int value, mirrored by checkEnum in set_phase.
			pushEnum(l,(int)self.phase);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_phase(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			RogueLib.PHASE v;
			checkEnum(l,2,out v);
			self.phase=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsMainLoop(IntPtr l) {
		try {
			RogueLib.RogueEngine self=(RogueLib.RogueEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsMainLoop);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// All methods and properties must be added to the type table before createTypeMetatable runs
	/// at the end.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.RogueEngine");
		// Methods added without a name use the function's own name. The _s suffix on GetInstance_s
		// marks it as static.
		addMember(l,GetInstance_s);
		addMember(l,UpdateFrame);
		addMember(l,ResetGame);
		addMember(l,ResetDungeon);
		addMember(l,ContinueGame);
		addMember(l,ExitGame);
		addMember(l,IsFirstStage);
		addMember(l,GetFirstStageId);
		addMember(l,GetNextDungeonId);
		addMember(l,GetStageCount);
		addMember(l,StageLoad);
		addMember(l,GetStageSeed);
		addMember(l,GetStageTitle);
		addMember(l,GetFloorNo);
		addMember(l,UpdateNextStage);
		addMember(l,CreateStage);
		addMember(l,StartStage);
		addMember(l,StateLoadReset);
		addMember(l,PauseFlip);
		addMember(l,Pause);
		addMember(l,Run);
		addMember(l,RemoveEventWait);
		addMember(l,ResetInputWait);
		addMember(l,ItemSwing);
		addMember(l,ItemShot);
		addMember(l,ItemPickUp);
		addMember(l,ItemUse);
		addMember(l,ItemDrop);
		addMember(l,ItemThrow);
		addMember(l,FloorItemUse);
		addMember(l,FloorItemThrow);
		addMember(l,FloorItemPickupAndPutDownBagItem);
		addMember(l,ItemPlayerFolderItem);
		addMember(l,FloorItemPlayerFolderItem);
		addMember(l,ItemAdd);
		addMember(l,MoveItemForSilent);
		addMember(l,PlayerDirection);
		addMember(l,SearchPlayerAutoDirection);
		addMember(l,PlayerAutoNearMove);
		addMember(l,PlayerAutoFarMove);
		addMember(l,PlayerAutoMoveRelative);
		addMember(l,PlayerAutoMove);
		addMember(l,PlayerAutoAttack);
		addMember(l,PlayerAutoMoveCancel);
		addMember(l,PlayerReadyAutoMove);
		addMember(l,SetPlayerDirection);
		addMember(l,StateCheck);
		addMember(l,StateLoad);
		addMember(l,StateSave);
		addMember(l,StateSaveWaitTimes);
		addMember(l,StateDelete);
		addMember(l,StateSaveEnable);
		addMember(l,StateSaveDisable);
		addMember(l,SortInventory);
		addMember(l,GetInventory);
		addMember(l,GetStageData);
		addMember(l,GoalForDungeonClear);
		addMember(l,GoalForStageClear);
		addMember(l,GetMapMaskType);
		addMember(l,GetRoomNo);
		addMember(l,DropItem);
		addMember(l,DropItem2);
		addMember(l,AddStepCount);
		addMember(l,IsPlayerCommandReady);
		// The final true makes these instance properties that are resolved through self. A null
		// setter, as on SystemData, Stage and IsMainLoop, makes the property read-only from Lua.
		addMember(l,"loadsaveManager",get_loadsaveManager,set_loadsaveManager,true);
		addMember(l,"IsPlayLuaEventFlag",get_IsPlayLuaEventFlag,set_IsPlayLuaEventFlag,true);
		addMember(l,"mapManager",get_mapManager,set_mapManager,true);
		addMember(l,"playerManager",get_playerManager,set_playerManager,true);
		addMember(l,"enemyManager",get_enemyManager,set_enemyManager,true);
		addMember(l,"MoveRestriction",get_MoveRestriction,set_MoveRestriction,true);
		// Instance alone is registered with false, because it is read without an object.
		addMember(l,"Instance",get_Instance,null,false);
		addMember(l,"SystemData",get_SystemData,null,true);
		addMember(l,"Stage",get_Stage,null,true);
		addMember(l,"mainloop",get_mainloop,set_mainloop,true);
		addMember(l,"phase",get_phase,set_phase,true);
		addMember(l,"IsMainLoop",get_IsMainLoop,null,true);
		// MonoBehaviour is passed as the parent type, so members not found here are looked up on
		// it.
		createTypeMetatable(l,constructor, typeof(RogueLib.RogueEngine),typeof(UnityEngine.MonoBehaviour));
	}
}
