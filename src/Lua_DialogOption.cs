using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for DialogOption; Mode goes to Lua as the number of its DialogMode value.
/// </summary>
public class Lua_DialogOption : LuaObject {
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      DialogOption o;
      o=new DialogOption();
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Mode(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      pushValue(l,true);
      // The enum goes out as its integer, so Lua scripts compare Mode with numbers, and set_Mode
      // expects a number back.
      pushEnum(l,(int)self.Mode);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Mode(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      DialogMode v;
      // The value is read back as a number and cast to DialogMode, matching what get_Mode pushes.
      checkEnum(l,2,out v);
      self.Mode=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_CloseText(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.CloseText);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_CloseText(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      System.String v;
      checkType(l,2,out v);
      self.CloseText=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_OkText(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.OkText);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_OkText(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      System.String v;
      checkType(l,2,out v);
      self.OkText=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_CancelText(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.CancelText);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_CancelText(IntPtr l) {
    try {
      DialogOption self=(DialogOption)checkSelf(l);
      System.String v;
      checkType(l,2,out v);
      self.CancelText=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Default(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,DialogOption.Default);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"DialogOption");
    addMember(l,"Mode",get_Mode,set_Mode,true);
    addMember(l,"CloseText",get_CloseText,set_CloseText,true);
    addMember(l,"OkText",get_OkText,set_OkText,true);
    addMember(l,"CancelText",get_CancelText,set_CancelText,true);
    // Default is static and read-only; the other four members are per instance and writable from
    // Lua.
    addMember(l,"Default",get_Default,null,false);
    // Because a constructor is given, Lua can call DialogOption() to get a fresh instance from the
    // parameterless constructor.
    createTypeMetatable(l,constructor, typeof(DialogOption));
  }
}
