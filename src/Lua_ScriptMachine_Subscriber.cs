/*
 * Exposes ScriptMachine.Subscriber to Lua scripts: a constructor, the static Convert, and the
 * read-write Finished and Result properties, all installed into the Lua type table by reg. Each
 * callback reads its arguments off the Lua stack and calls the managed member. It then pushes
 * true, followed by any result, and returns how many values it pushed. Any exception thrown on the
 * way is caught and handed to error instead of escaping the callback.
 */
using System;
using LuaInterface;

using SLua;
using UnityEngine;
using System;
public class Lua_ScriptMachine_Subscriber : LuaObject {
  public Lua_ScriptMachine_Subscriber() {}
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      ScriptMachine.Subscriber o;
      System.Object a1;
      // The constructor argument is read from slot 2, while the static Convert_s reads slot 1, so
      // the constructor expects one value ahead of its argument on the stack.
      checkType(l,2,out a1);
      o=new ScriptMachine.Subscriber(a1);
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Convert_s(IntPtr l) {
    try {
      System.Object a1;
      // Convert_s takes no self, so its only argument sits in slot 1.
      checkType(l,1,out a1);
      System.IObservable<System.Object> o;
      o=ScriptMachine.Subscriber.Convert(a1);
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Finished(IntPtr l) {
    try {
      // If slot 1 does not hold a Subscriber, this cast throws, and the catch passes the exception
      // to error.
      ScriptMachine.Subscriber self=(ScriptMachine.Subscriber)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Finished);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Finished(IntPtr l) {
    try {
      ScriptMachine.Subscriber self=(ScriptMachine.Subscriber)checkSelf(l);
      System.Boolean v;
      checkType(l,2,out v);
      self.Finished=v;
      // Setters push only the success flag, so they return 1 where getters return 2.
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Result(IntPtr l) {
    try {
      ScriptMachine.Subscriber self=(ScriptMachine.Subscriber)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Result);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_Result(IntPtr l) {
    try {
      ScriptMachine.Subscriber self=(ScriptMachine.Subscriber)checkSelf(l);
      System.Object v;
      checkType(l,2,out v);
      self.Result=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"ScriptMachine.Subscriber");
    addMember(l,Convert_s);
    // The true flag marks Finished and Result as instance properties, whose accessors take self
    // from slot 1 through checkSelf.
    addMember(l,"Finished",get_Finished,set_Finished,true);
    addMember(l,"Result",get_Result,set_Result,true);
    createTypeMetatable(l,constructor, typeof(ScriptMachine.Subscriber));
  }
}
