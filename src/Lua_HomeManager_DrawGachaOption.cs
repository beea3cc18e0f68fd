using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for HomeManager.DrawGachaOption, the options scripts pass to DrawGachaEx.
/// </summary>
public class Lua_HomeManager_DrawGachaOption : LuaObject {
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      HomeManager.DrawGachaOption o;
      o=new HomeManager.DrawGachaOption();
      // Every binding pushes true first as a success flag, and the returned count includes it, so
      // this returns 2: the flag and the new option.
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Kind(IntPtr l) {
    try {
      HomeManager.DrawGachaOption self=(HomeManager.DrawGachaOption)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Kind);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Kind(IntPtr l) {
    try {
      // Index 1 holds the instance fetched by checkSelf, so the new value is read from index 2.
      HomeManager.DrawGachaOption self=(HomeManager.DrawGachaOption)checkSelf(l);
      System.String v;
      checkType(l,2,out v);
      self.Kind=v;
      pushValue(l,true);
      // A setter returns 1 because it pushes only the success flag and no value.
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Mode(IntPtr l) {
    try {
      HomeManager.DrawGachaOption self=(HomeManager.DrawGachaOption)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Mode);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Mode(IntPtr l) {
    try {
      HomeManager.DrawGachaOption self=(HomeManager.DrawGachaOption)checkSelf(l);
      System.Int32 v;
      checkType(l,2,out v);
      self.Mode=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Num(IntPtr l) {
    try {
      HomeManager.DrawGachaOption self=(HomeManager.DrawGachaOption)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Num);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Num(IntPtr l) {
    try {
      HomeManager.DrawGachaOption self=(HomeManager.DrawGachaOption)checkSelf(l);
      System.Int32 v;
      checkType(l,2,out v);
      self.Num=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"HomeManager.DrawGachaOption");
    // The trailing true registers Kind as an instance member, read and written on an option object
    // rather than on the type.
    addMember(l,"Kind",get_Kind,set_Kind,true);
    addMember(l,"Mode",get_Mode,set_Mode,true);
    addMember(l,"Num",get_Num,set_Num,true);
    // Runs after the addMember calls so the type table opened by getTypeTable already holds Kind,
    // Mode and Num when the metatable and constructor are bound to it.
    createTypeMetatable(l,constructor, typeof(HomeManager.DrawGachaOption));
  }
}
