/*
 * Binds SoloDuelHistory to Lua: a parameterless constructor, the GetId method, a getter and setter
 * for each instance field, and the static Cache. Instance accessors take the record from slot 1
 * with checkSelf, and setters read the new value from slot 2 with the reader that fits the field
 * type: checkType for numbers, strings and single objects, checkValueType for the DateTime, and
 * checkArray for array fields. Getters push true and the value and return 2; setters push only
 * true and return 1. Exceptions, including a failed cast of self, are caught and passed to error.
 * Nothing is reachable from Lua until reg adds it to the type table.
 */
using System;
using LuaInterface;
using System;
using SLua;
public class Lua_SoloDuelHistory : LuaObject {
  public Lua_SoloDuelHistory() {}
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      SoloDuelHistory o;
      // No argument is read from the stack; the new record is pushed after the success flag.
      o=new SoloDuelHistory();
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetId(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      // GetId is a method distinct from the Id property below; both hand an Int64 back to Lua.
      System.Int64 ret=self.GetId();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Id(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Id);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Id(IntPtr l) {
    try {
      // If slot 1 does not hold a SoloDuelHistory, this cast throws and the catch turns it into a
      // Lua error; the field is assigned only after both the cast and the read have returned.
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      System.Int64 v;
      // Id is read as Int64, while DungeonId, StageId, StageNum, OverkillScore and AssistGauge
      // below are read as Int32.
      checkType(l,2,out v);
      self.Id=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_DungeonId(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.DungeonId);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_DungeonId(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      System.Int32 v;
      checkType(l,2,out v);
      self.DungeonId=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_StageId(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.StageId);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_StageId(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      System.Int32 v;
      checkType(l,2,out v);
      self.StageId=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_StageNum(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.StageNum);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_StageNum(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      System.Int32 v;
      checkType(l,2,out v);
      self.StageNum=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Seed(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Seed);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Seed(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      System.String v;
      // Seed is held as a string, so it is read and stored as text, not as a number.
      checkType(l,2,out v);
      self.Seed=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_OverkillScore(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.OverkillScore);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_OverkillScore(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      System.Int32 v;
      checkType(l,2,out v);
      self.OverkillScore=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_AssistGauge(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.AssistGauge);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_AssistGauge(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      System.Int32 v;
      checkType(l,2,out v);
      self.AssistGauge=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_RecoveryDate(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.RecoveryDate);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_RecoveryDate(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      DateTime v;
      // DateTime is a struct, so this setter uses checkValueType where the other setters use
      // checkType or checkArray.
      checkValueType(l,2,out v);
      self.RecoveryDate=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Fangs(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Fangs);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Fangs(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      MonsterFang[] v;
      // The Lua value in slot 2 is turned into a MonsterFang array by checkArray and replaces the
      // whole Fangs field; existing elements are not merged.
      checkArray(l,2,out v);
      self.Fangs=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FangStatuses(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.FangStatuses);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_FangStatuses(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      SoloDuelHistory.FangStatusData[] v;
      // FangStatuses holds the nested FangStatusData type, while the friend statuses below hold
      // FriendFangStatsData, so a value built for one of these setters does not fit the other.
      checkArray(l,2,out v);
      self.FangStatuses=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Friend(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Friend);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Friend(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      Master.FriendInfo v;
      // Friend is a single Master.FriendInfo object, read with checkType rather than checkArray.
      checkType(l,2,out v);
      self.Friend=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FriendFangs(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.FriendFangs);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_FriendFangs(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      MonsterFang[] v;
      // FriendFangs uses the same MonsterFang element type as Fangs and is replaced in the same
      // whole-array way.
      checkArray(l,2,out v);
      self.FriendFangs=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FriendFangStatuses(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.FriendFangStatuses);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_FriendFangStatuses(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      SoloDuelHistory.FriendFangStatsData[] v;
      // The element type here is the nested FriendFangStatsData, not the FangStatusData used by
      // FangStatuses.
      checkArray(l,2,out v);
      self.FriendFangStatuses=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_BossStatuses(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.BossStatuses);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_BossStatuses(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      SoloDuelHistory.BossStatusData[] v;
      // BossStatuses is replaced as a whole array of the nested BossStatusData type.
      checkArray(l,2,out v);
      self.BossStatuses=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_StatsInfo(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.StatsInfo);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_StatsInfo(IntPtr l) {
    try {
      SoloDuelHistory self=(SoloDuelHistory)checkSelf(l);
      SoloDuelHistory.StatsInfoData v;
      // StatsInfo is one nested StatsInfoData object, read with checkType like Friend.
      checkType(l,2,out v);
      self.StatsInfo=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Cache(IntPtr l) {
    try {
      // Cache is a static field of SoloDuelHistory, so this getter calls no checkSelf and reads
      // nothing from the stack.
      pushValue(l,true);
      pushValue(l,SoloDuelHistory.Cache);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Cache(IntPtr l) {
    try {
      RecordCache<SoloDuelHistory> v;
      // The new cache is still read from slot 2, the slot the instance setters use, even though
      // nothing is taken from slot 1. Assigning it replaces the single Cache field on the type,
      // not a field of any one record.
      checkType(l,2,out v);
      SoloDuelHistory.Cache=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"SoloDuelHistory");
    // GetId is added as a plain method, and each field below is added as a named property with its
    // getter and setter.
    addMember(l,GetId);
    addMember(l,"Id",get_Id,set_Id,true);
    addMember(l,"DungeonId",get_DungeonId,set_DungeonId,true);
    addMember(l,"StageId",get_StageId,set_StageId,true);
    addMember(l,"StageNum",get_StageNum,set_StageNum,true);
    addMember(l,"Seed",get_Seed,set_Seed,true);
    addMember(l,"OverkillScore",get_OverkillScore,set_OverkillScore,true);
    addMember(l,"AssistGauge",get_AssistGauge,set_AssistGauge,true);
    addMember(l,"RecoveryDate",get_RecoveryDate,set_RecoveryDate,true);
    addMember(l,"Fangs",get_Fangs,set_Fangs,true);
    addMember(l,"FangStatuses",get_FangStatuses,set_FangStatuses,true);
    addMember(l,"Friend",get_Friend,set_Friend,true);
    addMember(l,"FriendFangs",get_FriendFangs,set_FriendFangs,true);
    addMember(l,"FriendFangStatuses",get_FriendFangStatuses,set_FriendFangStatuses,true);
    addMember(l,"BossStatuses",get_BossStatuses,set_BossStatuses,true);
    addMember(l,"StatsInfo",get_StatsInfo,set_StatsInfo,true);
    // Cache is the only member flagged false, matching the accessors that read no self; every
    // other property is flagged true and goes through checkSelf.
    addMember(l,"Cache",get_Cache,set_Cache,false);
    // The constructor is attached while the metatable is built, and no base type is passed here.
    createTypeMetatable(l,constructor, typeof(SoloDuelHistory));
  }
}
