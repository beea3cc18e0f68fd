using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for TreasureBonus; scripts make these in CalculateTreasurePoint and hand them back
/// in a table.
/// </summary>
public class Lua_TreasureBonus : LuaObject {
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      TreasureBonus o;
      // Scripts get a fresh TreasureBonus here and then set Name and Point on it.
      o=new TreasureBonus();
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Name(IntPtr l) {
    try {
      TreasureBonus self=(TreasureBonus)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Name);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Name(IntPtr l) {
    try {
      TreasureBonus self=(TreasureBonus)checkSelf(l);
      System.String v;
      checkType(l,2,out v);
      self.Name=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Point(IntPtr l) {
    try {
      TreasureBonus self=(TreasureBonus)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Point);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Point(IntPtr l) {
    try {
      TreasureBonus self=(TreasureBonus)checkSelf(l);
      System.Int32 v;
      // Point is read as an Int32.
      checkType(l,2,out v);
      self.Point=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"TreasureBonus");
    // Both members are instance properties that Lua can read and write.
    addMember(l,"Name",get_Name,set_Name,true);
    addMember(l,"Point",get_Point,set_Point,true);
    createTypeMetatable(l,constructor, typeof(TreasureBonus));
  }
}
