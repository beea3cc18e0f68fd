using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.PVPEngine for Lua scripts: the engine of a PVP battle.
/// </summary>
public class Lua_RogueLib_PVPEngine : LuaObject {
	/// <summary>
	/// Builds a new PVPEngine directly. No arguments are read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.PVPEngine o;
			o=new RogueLib.PVPEngine();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OverKillReset(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.OverKillReset();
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.ResetDungeon();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// StageLoad's own bool comes after the success flag. A result of true, false means the call
	/// ran and StageLoad reported false.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StageLoad(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
	/// <summary>
	/// Two enums are read with checkEnum and the integer after them. Script argument order must
	/// match SetRule's parameters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetRule(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			RoguePVP.Rule.BATTLETYPE a1;
			checkEnum(l,2,out a1);
			RoguePVP.Rule.TURNTYPE a2;
			checkEnum(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			self.SetRule(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The MonsterFang must be the second script argument. The Character that SetCharacter returns
	/// is pushed after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetCharacter(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			MonsterFang a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			RoguePVP.Character ret=self.SetCharacter(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetCoverCharacter(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			MonsterFang a2;
			checkType(l,3,out a2);
			System.Boolean ret=self.SetCoverCharacter(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetFormation(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			RoguePVP.FORMATION.TYPE a2;
			checkEnum(l,3,out a2);
			self.SetFormation(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// checkParams gathers every argument from index 2 onward into one Int32 array. Scripts pass
	/// the values loose, not as a single table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetTakeField(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32[] a1;
			checkParams(l,2,out a1);
			System.Boolean ret=self.SetTakeField(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateFrame(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.UpdateFrame();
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.ExitGame();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageSeed(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.UpdateNextStage();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// STAGE is read with checkValueType, the path for value types. CreateStage works on its own
	/// copy, so changes it makes do not reach the Lua value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateStage(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
	static public int StartRule(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.StartRule();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnificationRule(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.UnificationRule(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UseBootSkill(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.UseBootSkill(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FriendBoost(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.FriendBoost(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartStage(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.StartStage();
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.Run();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageData(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
	static public int GetMapMaskType(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32 ret=self.GetMapMaskType();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Two integers are passed in order, and the room number returned comes after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetRoomNo(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
	static public int ResetInputWait(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.ResetInputWait();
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			self.RemoveEventWait();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// PushInfo fills three out lists. They are pushed in parameter order after the flag, which
	/// gives 4 results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PushInfo(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Collections.Generic.List<SoloDuelHistory.FangStatusData> a1;
			System.Collections.Generic.List<SoloDuelHistory.FriendFangStatsData> a2;
			System.Collections.Generic.List<SoloDuelHistory.BossStatusData> a3;
			self.PushInfo(out a1,out a2,out a3);
			pushValue(l,true);
			pushValue(l,a1);
			pushValue(l,a2);
			pushValue(l,a3);
			return 4;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// PopInfo takes three arrays at indices 2 to 4, in the same order PushInfo returns its lists.
	/// They are read with checkArray, not as lists.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PopInfo(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			SoloDuelHistory.FangStatusData[] a1;
			checkArray(l,2,out a1);
			SoloDuelHistory.FriendFangStatsData[] a2;
			checkArray(l,3,out a2);
			SoloDuelHistory.BossStatusData[] a3;
			checkArray(l,4,out a3);
			self.PopInfo(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// ResetBaseHp takes the list by ref. The value in a1 after the call is pushed back, because
	/// the callee may have replaced it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetBaseHp(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Collections.Generic.List<SoloDuelHistory.FangStatusData> a1;
			checkType(l,2,out a1);
			self.ResetBaseHp(ref a1);
			pushValue(l,true);
			pushValue(l,a1);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Static field: no self is read, and it is registered with instance set to false, so scripts
	/// reach it on the class table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mapManager(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.mapManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Assigning replaces the single static MapManager shared by every PVPEngine, not a
	/// per-instance value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mapManager(IntPtr l) {
		try {
			RogueLib.MapManager v;
			checkType(l,2,out v);
			RogueLib.PVPEngine.mapManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CameraPosition(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.CameraPosition);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// CameraPosition is static as well. Setting it from any engine changes it for all of them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CameraPosition(IntPtr l) {
		try {
			RogueLib.POINT v;
			checkType(l,2,out v);
			RogueLib.PVPEngine.CameraPosition=v;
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
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.enemyManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Replaces the static enemy manager for every engine. playerManager below works the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enemyManager(IntPtr l) {
		try {
			RogueLib.PVPEnemyManager v;
			checkType(l,2,out v);
			RogueLib.PVPEngine.enemyManager=v;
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
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.playerManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_playerManager(IntPtr l) {
		try {
			RogueLib.PVPPlayerManager v;
			checkType(l,2,out v);
			RogueLib.PVPEngine.playerManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Instance property: read through self at index 1 and registered with instance set to true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsOverKillMode(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsOverKillMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsOverKillMode(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsOverKillMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsSkipTurnToNext(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsSkipTurnToNext);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsSkipTurnToNext(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsSkipTurnToNext=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TargetEnemyNo(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TargetEnemyNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TargetEnemyNo(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.TargetEnemyNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FromPos(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.FromPos);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_FromPos(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			RogueLib.POINT v;
			checkType(l,2,out v);
			self.FromPos=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Enums cross to Lua as their integer value through pushEnum, and set_FromDir reads them back
	/// with checkEnum. mainloop and phase follow the same rule.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FromDir(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushEnum(l,(int)self.FromDir);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_FromDir(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			RogueLib.DIRECTION v;
			checkEnum(l,2,out v);
			self.FromDir=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_OverKillNoList(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OverKillNoList);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Replaces the whole list with the one passed in; it does not copy elements into the existing
	/// list.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OverKillNoList(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Collections.Generic.List<System.Int32> v;
			checkType(l,2,out v);
			self.OverKillNoList=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_OverKillCombo(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OverKillCombo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OverKillCombo(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.OverKillCombo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UsedCandy(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.UsedCandy);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UsedCandy(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.UsedCandy=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsUsedPvpSkill(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsUsedPvpSkill);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsUsedPvpSkill(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsUsedPvpSkill=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Instance has no setter. Scripts can read the static engine but cannot replace it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SystemData(IntPtr l) {
		try {
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
			pushValue(l,true);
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
			RogueLib.PVPEngine self=(RogueLib.PVPEngine)checkSelf(l);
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
	/// <summary>
	/// rule, partys and characters are static, with no setter. Scripts read them but cannot assign
	/// them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rule(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.rule);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_partys(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.partys);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_characters(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.PVPEngine.characters);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Methods are registered under their C# names. Each property passes its instance flag
	/// explicitly: false for the static fields, true for per-engine state.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.PVPEngine");
		addMember(l,OverKillReset);
		addMember(l,ResetGame);
		addMember(l,ResetDungeon);
		addMember(l,StageLoad);
		addMember(l,SetRule);
		addMember(l,SetCharacter);
		addMember(l,SetCoverCharacter);
		addMember(l,SetFormation);
		addMember(l,SetTakeField);
		addMember(l,UpdateFrame);
		addMember(l,ExitGame);
		addMember(l,GetStageSeed);
		addMember(l,GetStageTitle);
		addMember(l,GetFloorNo);
		addMember(l,UpdateNextStage);
		addMember(l,CreateStage);
		addMember(l,StartRule);
		addMember(l,UnificationRule);
		addMember(l,UseBootSkill);
		addMember(l,FriendBoost);
		addMember(l,StartStage);
		addMember(l,PauseFlip);
		addMember(l,Pause);
		addMember(l,Run);
		addMember(l,GetStageData);
		addMember(l,GetMapMaskType);
		addMember(l,GetRoomNo);
		addMember(l,ResetInputWait);
		addMember(l,RemoveEventWait);
		addMember(l,PushInfo);
		addMember(l,PopInfo);
		addMember(l,ResetBaseHp);
		// The string key must match what scripts use. The false flag puts the member on the class
		// table.
		addMember(l,"mapManager",get_mapManager,set_mapManager,false);
		addMember(l,"CameraPosition",get_CameraPosition,set_CameraPosition,false);
		addMember(l,"enemyManager",get_enemyManager,set_enemyManager,false);
		addMember(l,"playerManager",get_playerManager,set_playerManager,false);
		addMember(l,"IsOverKillMode",get_IsOverKillMode,set_IsOverKillMode,true);
		addMember(l,"IsSkipTurnToNext",get_IsSkipTurnToNext,set_IsSkipTurnToNext,true);
		addMember(l,"TargetEnemyNo",get_TargetEnemyNo,set_TargetEnemyNo,true);
		addMember(l,"FromPos",get_FromPos,set_FromPos,true);
		addMember(l,"FromDir",get_FromDir,set_FromDir,true);
		addMember(l,"OverKillNoList",get_OverKillNoList,set_OverKillNoList,true);
		addMember(l,"OverKillCombo",get_OverKillCombo,set_OverKillCombo,true);
		addMember(l,"UsedCandy",get_UsedCandy,set_UsedCandy,true);
		addMember(l,"IsUsedPvpSkill",get_IsUsedPvpSkill,set_IsUsedPvpSkill,true);
		addMember(l,"Instance",get_Instance,null,false);
		addMember(l,"SystemData",get_SystemData,null,true);
		addMember(l,"Stage",get_Stage,null,true);
		addMember(l,"mainloop",get_mainloop,set_mainloop,true);
		addMember(l,"phase",get_phase,set_phase,true);
		addMember(l,"rule",get_rule,null,false);
		addMember(l,"partys",get_partys,null,false);
		addMember(l,"characters",get_characters,null,false);
		// MonoBehaviour as the base type gives scripts the Unity component members on an engine
		// without binding them here.
		createTypeMetatable(l,constructor, typeof(RogueLib.PVPEngine),typeof(UnityEngine.MonoBehaviour));
	}
}
