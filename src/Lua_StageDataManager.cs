/*
 * Exposes the StageDataManager component to Lua scripts through SLua. Each static function takes
 * the Lua state pointer, reads the target instance from stack slot 1 with checkSelf and any
 * argument from slot 2, and forwards the call to the matching instance method or field. It reports
 * back by pushing a true status, then any result. The integer each function returns is the number
 * of values pushed, so a lookup returns 2 and a void call or setter returns 1. reg attaches all of
 * these to the "StageDataManager" type table, so it must run before scripts use that type.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
/// <summary>
/// Inherits checkSelf, checkType, pushValue, error and the registration helpers from LuaObject;
/// every function below is built only from those calls plus one member access on StageDataManager.
/// </summary>
public class Lua_StageDataManager : LuaObject {
	/// <summary>
	/// The attribute lets the native Lua runtime call this static method through a function
	/// pointer; every wrapper here carries it so it can be registered as a Lua C function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Bind(IntPtr l) {
		try {
			// Slot 1 holds the object the script called the method on. If that object is not a
			// StageDataManager, the cast throws and the catch turns the failure into the error
			// path.
			StageDataManager self = (StageDataManager)checkSelf(l);
			// Bind takes no arguments, so nothing past slot 1 is read and extra script arguments
			// are ignored.
			self.Bind(	);
			// Bind returns nothing, so only the status is pushed and the count is 1.
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			// Exceptions from checkSelf, the cast or Bind land here. Every push comes after the
			// call succeeds, so a failure never leaves a status pushed by this function; the count
			// error returns is handed back to Lua.
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageSetData(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Int32 a1;
			// Slot 2 carries the integer id; slot 1 is already taken by self, so a script call
			// like mgr:GetStageSetData(5) puts 5 here.
			checkType(l, 2, out a1);
			var ret = self.GetStageSetData(a1);
			// The status goes first and the lookup result second, so the script receives two
			// values, true and then the set data, matching the return of 2.
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			// The lookup and every later wrapper use this same catch, so a missing instance or a
			// throwing lookup is reported the same way for each one.
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetEnemySetData(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Int32 a1;
			// The id from slot 2 is passed to GetEnemySetData unchanged; no range check is made
			// here, so any limits are up to that method.
			checkType(l, 2, out a1);
			var ret = self.GetEnemySetData(a1);
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetItemSetData(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Int32 a1;
			// Same shape as the enemy lookup: one Int32 from slot 2, one result pushed after the
			// status.
			checkType(l, 2, out a1);
			var ret = self.GetItemSetData(a1);
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetTrapSetData(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Int32 a1;
			// Same shape again, with the integer forwarded to GetTrapSetData.
			checkType(l, 2, out a1);
			var ret = self.GetTrapSetData(a1);
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int prepareArea(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			// prepareArea takes no argument and returns nothing, so like Bind it yields a count of
			// 1.
			self.prepareArea(	);
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetMapchipNoData(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.String a1;
			// Unlike the id lookups, GetMapchipNoData is keyed by a String read from slot 2.
			checkType(l, 2, out a1);
			var ret = self.GetMapchipNoData(a1);
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStageData(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Int32 a1;
			checkType(l, 2, out a1);
			// The integer from slot 2 goes straight to GetStageData, and its result is pushed as
			// the second value.
			var ret = self.GetStageData(a1);
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetTmxBuffer(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			// ResetTmxBuffer takes no argument; only the status is pushed.
			self.ResetTmxBuffer(	);
			pushValue(l, true);
			return 1;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DecodeTmx(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.String a1;
			// DecodeTmx also reads a String from slot 2 rather than an integer.
			checkType(l, 2, out a1);
			var ret = self.DecodeTmx(a1);
			pushValue(l, true);
			// Whatever DecodeTmx returns is pushed after the status, giving two values.
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetDungeonData(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Int32 a1;
			checkType(l, 2, out a1);
			// Same integer-in, one-result-out shape as the stage lookups.
			var ret = self.GetDungeonData(a1);
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetAreaIdFromDungeonId(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Int32 a1;
			checkType(l, 2, out a1);
			// The Int32 from slot 2 is forwarded to GetAreaIdFromDungeonId, and its return value
			// becomes the second result.
			var ret = self.GetAreaIdFromDungeonId(a1);
			pushValue(l, true);
			pushValue(l, ret);
			return 2;
		}
		catch(Exception e) {
			return error(l, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_areas(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.areas);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_areas(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.List<Master.AreaData> v;
			// A setter reads the new value from slot 2, because slot 1 is self. The value must
			// convert to a List of Master.AreaData.
			checkType(l,2,out v);
			// The field is replaced as a whole. Scripts that want to change a single entry would
			// instead get the list and work on it.
			self.areas = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_tutoAreas(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tutoAreas);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_tutoAreas(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.List<Master.AreaData> v;
			// Same setter shape as areas; tutoAreas takes the same List of Master.AreaData type.
			checkType(l,2,out v);
			self.tutoAreas = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_areaDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.areaDataDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_areaDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,Master.AreaData> v;
			// For the dictionary setters, the value in slot 2 must convert to a dictionary with
			// the key and value types declared just above, here Int32 keys.
			checkType(l,2,out v);
			self.areaDataDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dungeonDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.dungeonDataDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dungeonDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,Master.DungeonData> v;
			// Dictionary of Master.DungeonData keyed by Int32, assigned over the existing field.
			checkType(l,2,out v);
			self.dungeonDataDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_stageDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.stageDataDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_stageDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,Master.StageData> v;
			// Dictionary of Master.StageData keyed by Int32.
			checkType(l,2,out v);
			self.stageDataDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_worldmapList(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.worldmapList);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_worldmapList(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.List<Master.WorldmapData> v;
			// List of Master.WorldmapData, replacing worldmapList.
			checkType(l,2,out v);
			self.worldmapList = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_messageList(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.messageList);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_messageList(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.String,System.String> v;
			// Both keys and values are strings in messageList.
			checkType(l,2,out v);
			self.messageList = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_stagePbx(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.stagePbx);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_stagePbx(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.List<PbxFile> v;
			// stagePbx and stageSetPbx share the same List of PbxFile type.
			checkType(l,2,out v);
			self.stagePbx = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_stageSetDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.stageSetDataDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_stageSetDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,Master.StageSetData> v;
			// Dictionary of Master.StageSetData keyed by Int32.
			checkType(l,2,out v);
			self.stageSetDataDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_stageSetPbx(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.stageSetPbx);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_stageSetPbx(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.List<PbxFile> v;
			checkType(l,2,out v);
			self.stageSetPbx = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_goalSetDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.goalSetDataDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_goalSetDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,Master.GoalSetData> v;
			// Dictionary of Master.GoalSetData keyed by Int32.
			checkType(l,2,out v);
			self.goalSetDataDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_roomDataList(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.roomDataList);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_roomDataList(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.List<Master.RoomData> v;
			// List of Master.RoomData.
			checkType(l,2,out v);
			self.roomDataList = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_animDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.animDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_animDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.String,Master.MapAnimation> v;
			// animDict is keyed by String, with Master.MapAnimation values.
			checkType(l,2,out v);
			self.animDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mapchipNoDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mapchipNoDataDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mapchipNoDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.String,StageDataManager.MapchipNoData> v;
			// The value type is the nested StageDataManager.MapchipNoData, keyed by String.
			checkType(l,2,out v);
			self.mapchipNoDataDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_tmxDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tmxDataDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_tmxDataDict(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.String,StageDataManager.TmxData> v;
			// The value type is the nested StageDataManager.TmxData, keyed by String.
			checkType(l,2,out v);
			self.tmxDataDict = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_loadedStages(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.loadedStages);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_loadedStages(IntPtr l) {
		try {
			StageDataManager self = (StageDataManager)checkSelf(l);
			System.Collections.Generic.Dictionary<System.String,System.Boolean> v;
			// loadedStages maps strings to Boolean values.
			checkType(l,2,out v);
			self.loadedStages = v;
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
			// Instance is static, so checkSelf is never called. This getter works without an
			// instance in slot 1 and still returns 2: the status and the shared object.
			pushValue(l,true);
			pushValue(l,StageDataManager.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable opens the table that the following addMember calls fill.
		// createTypeMetatable at the end finishes it, so all registrations must stay between those
		// two calls.
		getTypeTable(l,"StageDataManager");
		// Method wrappers are registered without an explicit name, unlike the field pairs below,
		// which name their Lua key.
		addMember(l,Bind);
		addMember(l,GetStageSetData);
		addMember(l,GetEnemySetData);
		addMember(l,GetItemSetData);
		addMember(l,GetTrapSetData);
		addMember(l,prepareArea);
		addMember(l,GetMapchipNoData);
		addMember(l,GetStageData);
		addMember(l,ResetTmxBuffer);
		addMember(l,DecodeTmx);
		addMember(l,GetDungeonData);
		addMember(l,GetAreaIdFromDungeonId);
		// Each field is registered with a getter, a setter and true. The same true is passed for
		// every instance field, while the static Instance gets false.
		addMember(l,"areas",get_areas,set_areas,true);
		addMember(l,"tutoAreas",get_tutoAreas,set_tutoAreas,true);
		addMember(l,"areaDataDict",get_areaDataDict,set_areaDataDict,true);
		addMember(l,"dungeonDataDict",get_dungeonDataDict,set_dungeonDataDict,true);
		addMember(l,"stageDataDict",get_stageDataDict,set_stageDataDict,true);
		addMember(l,"worldmapList",get_worldmapList,set_worldmapList,true);
		addMember(l,"messageList",get_messageList,set_messageList,true);
		addMember(l,"stagePbx",get_stagePbx,set_stagePbx,true);
		addMember(l,"stageSetDataDict",get_stageSetDataDict,set_stageSetDataDict,true);
		addMember(l,"stageSetPbx",get_stageSetPbx,set_stageSetPbx,true);
		addMember(l,"goalSetDataDict",get_goalSetDataDict,set_goalSetDataDict,true);
		addMember(l,"roomDataList",get_roomDataList,set_roomDataList,true);
		addMember(l,"animDict",get_animDict,set_animDict,true);
		addMember(l,"mapchipNoDataDict",get_mapchipNoDataDict,set_mapchipNoDataDict,true);
		addMember(l,"tmxDataDict",get_tmxDataDict,set_tmxDataDict,true);
		addMember(l,"loadedStages",get_loadedStages,set_loadedStages,true);
		// Instance has a null setter, so Lua can read it but cannot assign it.
		addMember(l,"Instance",get_Instance,null,false);
		// The type is registered with MonoBehaviour as its parent, the last argument here.
		createTypeMetatable(l,null, typeof(StageDataManager),typeof(UnityEngine.MonoBehaviour));
	}
}
