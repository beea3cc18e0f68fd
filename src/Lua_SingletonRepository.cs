/*
 * Binds the static GetInstance and SetInstance of SingletonRepository for Lua, plus a
 * parameterless constructor. The static calls take no self, so the string key is read from slot 1
 * and, for SetInstance, the object from slot 2.
 */
using System;
using LuaInterface;

using SLua;
using UnityEngine;
using System;
public class Lua_SingletonRepository : LuaObject {
  public Lua_SingletonRepository() {}
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      SingletonRepository o;
      o=new SingletonRepository();
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetInstance_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Object o;
      // Whatever object GetInstance returns for the key is pushed after the success flag, so Lua
      // receives two values.
      o=SingletonRepository.GetInstance(a1);
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int SetInstance_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Object a2;
      checkType(l,2,out a2);
      // Only the success flag is pushed after SetInstance, so the Lua caller gets back no value
      // from the call.
      SingletonRepository.SetInstance(a1,a2);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"SingletonRepository");
    addMember(l,GetInstance_s);
    addMember(l,SetInstance_s);
    createTypeMetatable(l,constructor, typeof(SingletonRepository));
  }
}
