using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for RogueLib.MAP.CONST: the map constants, read-only on the class table.
/// </summary>
public class Lua_RogueLib_MAP_CONST : LuaObject {
  /// <summary>
  /// Builds a CONST instance for Lua. The constants below are static getters, so scripts read them
  /// on the class table and never need this instance.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      RogueLib.MAP.CONST o;
      o=new RogueLib.MAP.CONST();
      // The leading true is the success flag every binding here pushes before its results. The
      // return count includes it, so 2 means the flag plus one value.
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      // The exception becomes a Lua error result here, so no managed exception unwinds through the
      // native Lua call.
      return error(l,e);
    }
  }
  /// <summary>
  /// Static getter: nothing is read from the stack. Every constant getter below has this same shape
  /// and returns the flag plus the value.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAX_WIDTH(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAX_WIDTH);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAX_HEIGHT(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAX_HEIGHT);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FLOOR_WIDTH(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.FLOOR_WIDTH);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FLOOR_HEIGHT(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.FLOOR_HEIGHT);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FLOOR_LEFT(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.FLOOR_LEFT);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FLOOR_TOP(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.FLOOR_TOP);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FLOOR_RIGHT(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.FLOOR_RIGHT);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_FLOOR_BOTTOM(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.FLOOR_BOTTOM);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAX_FOOR_ITEM(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAX_FOOR_ITEM);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAX_FOOR_TRAP(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAX_FOOR_TRAP);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAX_FOOR_EVENT(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAX_FOOR_EVENT);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAP_VIEW_DX(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAP_VIEW_DX);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAP_VIEW_DY(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAP_VIEW_DY);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_ITEM_DROP_INDEX_START(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.ITEM_DROP_INDEX_START);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_ITEM_ENEMY_INDEX_START(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.ITEM_ENEMY_INDEX_START);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_ITEM_INDEX_START(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.ITEM_INDEX_START);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAX_ITEM_NO(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAX_ITEM_NO);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAX_ITEM_ADJUST(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAX_ITEM_ADJUST);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_MAPCHIP_WALL_FLOOR(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,RogueLib.MAP.CONST.MAPCHIP_WALL_FLOOR);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Registers each constant on the type table named RogueLib.MAP.CONST. The string given to
  /// addMember is the exact key Lua scripts use, so renaming it breaks every script that reads the
  /// constant.
  /// </summary>
  static public void reg(IntPtr l) {
    getTypeTable(l,"RogueLib.MAP.CONST");
    // A null setter with instance set to false makes a static, read-only member. Lua has no setter
    // to call, so it cannot change these values.
    addMember(l,"MAX_WIDTH",get_MAX_WIDTH,null,false);
    addMember(l,"MAX_HEIGHT",get_MAX_HEIGHT,null,false);
    addMember(l,"FLOOR_WIDTH",get_FLOOR_WIDTH,null,false);
    addMember(l,"FLOOR_HEIGHT",get_FLOOR_HEIGHT,null,false);
    addMember(l,"FLOOR_LEFT",get_FLOOR_LEFT,null,false);
    addMember(l,"FLOOR_TOP",get_FLOOR_TOP,null,false);
    addMember(l,"FLOOR_RIGHT",get_FLOOR_RIGHT,null,false);
    addMember(l,"FLOOR_BOTTOM",get_FLOOR_BOTTOM,null,false);
    addMember(l,"MAX_FOOR_ITEM",get_MAX_FOOR_ITEM,null,false);
    addMember(l,"MAX_FOOR_TRAP",get_MAX_FOOR_TRAP,null,false);
    addMember(l,"MAX_FOOR_EVENT",get_MAX_FOOR_EVENT,null,false);
    addMember(l,"MAP_VIEW_DX",get_MAP_VIEW_DX,null,false);
    addMember(l,"MAP_VIEW_DY",get_MAP_VIEW_DY,null,false);
    addMember(l,"ITEM_DROP_INDEX_START",get_ITEM_DROP_INDEX_START,null,false);
    addMember(l,"ITEM_ENEMY_INDEX_START",get_ITEM_ENEMY_INDEX_START,null,false);
    addMember(l,"ITEM_INDEX_START",get_ITEM_INDEX_START,null,false);
    addMember(l,"MAX_ITEM_NO",get_MAX_ITEM_NO,null,false);
    addMember(l,"MAX_ITEM_ADJUST",get_MAX_ITEM_ADJUST,null,false);
    addMember(l,"MAPCHIP_WALL_FLOOR",get_MAPCHIP_WALL_FLOOR,null,false);
    // Keep this call last. It completes the tables opened by getTypeTable, and the members added
    // above must already be in them.
    createTypeMetatable(l,constructor, typeof(RogueLib.MAP.CONST));
  }
}
