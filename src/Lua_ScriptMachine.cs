using System;
using LuaInterface;
using SLua;
using UnityEngine;
/// <summary>
/// Lua binding for ScriptMachine: the static helpers scripts call on the ScriptMachine table
/// (UpdateReady, Require, Puts, ...) and the hooks and threads of the instance. Every wrapper
/// returns a success flag first, then any result.
/// </summary>
public class Lua_ScriptMachine : LuaObject {
  /// <summary>
  /// Static wrapper: nothing is read with checkSelf, so no instance is needed, and the call yields
  /// the flag and then the instance.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetInstance_s(IntPtr l) {
    try {
      ScriptMachine ret=ScriptMachine.GetInstance();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Instance wrappers read the ScriptMachine from slot 1 with checkSelf and take their arguments
  /// from slot 2. A Lua call must use the colon form or pass the instance first, or every argument
  /// shifts by one.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int StopUpdate(IntPtr l) {
    try {
      ScriptMachine self=(ScriptMachine)checkSelf(l);
      self.StopUpdate();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// The count passed to matchType includes the receiver. Each branch starts matching at slot 2 and
  /// lists the whole argument list it accepts after self.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int LoadFile(IntPtr l) {
    try {
      int argc = LuaDLL.lua_gettop(l);
      if(matchType(l,argc,2,typeof(System.String))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        self.LoadFile(a1);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(System.String),typeof(System.Boolean))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        System.Boolean a2;
        checkType(l,3,out a2);
        self.LoadFile(a1,a2);
        pushValue(l,true);
        return 1;
      }
      pushValue(l,false);
      LuaDLL.lua_pushstring(l,"No matched override function to call");
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int DoExecute(IntPtr l) {
    try {
      int argc = LuaDLL.lua_gettop(l);
      // The name-only form is tried first, and the two-string overload is used only when a second
      // string is supplied.
      if(matchType(l,argc,2,typeof(System.String))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        self.DoExecute(a1);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(System.String),typeof(System.String))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        System.String a2;
        checkType(l,3,out a2);
        self.DoExecute(a1,a2);
        pushValue(l,true);
        return 1;
      }
      pushValue(l,false);
      LuaDLL.lua_pushstring(l,"No matched override function to call");
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int HasFunction(IntPtr l) {
    try {
      ScriptMachine self=(ScriptMachine)checkSelf(l);
      System.String a1;
      checkType(l,2,out a1);
      System.Boolean ret=self.HasFunction(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteSafe(IntPtr l) {
    try {
      ScriptMachine self=(ScriptMachine)checkSelf(l);
      System.String a1;
      checkType(l,2,out a1);
      System.Object[] a2;
      // Everything from slot 3 onward is collected into the argument array, so the values are
      // passed loose after the name.
      checkParams(l,3,out a2);
      System.Object ret=self.ExecuteSafe(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Two overloads of Execute: one takes just a name, the other takes a name followed by any number
  /// of values.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Execute(IntPtr l) {
    try {
      int argc = LuaDLL.lua_gettop(l);
      if(matchType(l,argc,2,typeof(System.String))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        System.Object ret=self.Execute(a1);
        pushValue(l,true);
        pushValue(l,ret);
        return 2;
      }
      else if(argc>=2 && matchType(l,2,2,typeof(System.String))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        System.Object[] a2;
        checkParams(l,3,out a2);
        System.Object ret=self.Execute(a1,a2);
        pushValue(l,true);
        pushValue(l,ret);
        return 2;
      }
      pushValue(l,false);
      LuaDLL.lua_pushstring(l,"No matched override function to call");
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ConvertObservableUnitToObject_s(IntPtr l) {
    try {
      System.IObservable<UniRx.Unit> a1;
      checkType(l,1,out a1);
      System.IObservable<System.Object> ret=ScriptMachine.ConvertObservableUnitToObject(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Unlike Execute and ExecuteSafe, the arguments here are read with checkArray at slot 3. They
  /// must therefore arrive as one table, with an optional completion callback at slot 4.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteInCoroutine(IntPtr l) {
    try {
      int argc = LuaDLL.lua_gettop(l);
      if(matchType(l,argc,2,typeof(SLua.LuaFunction),typeof(System.Object[]))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        SLua.LuaFunction a1;
        checkType(l,2,out a1);
        System.Object[] a2;
        checkArray(l,3,out a2);
        System.Collections.IEnumerator ret=self.ExecuteInCoroutine(a1,a2);
        pushValue(l,true);
        pushValue(l,ret);
        return 2;
      }
      else if(matchType(l,argc,2,typeof(SLua.LuaFunction),typeof(System.Object[]),typeof(System.Action))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        SLua.LuaFunction a1;
        checkType(l,2,out a1);
        System.Object[] a2;
        checkArray(l,3,out a2);
        System.Action a3;
        // checkDelegate turns the Lua value at slot 4 into the Action that is handed to the
        // coroutine.
        LuaDelegation.checkDelegate(l,4,out a3);
        System.Collections.IEnumerator ret=self.ExecuteInCoroutine(a1,a2,a3);
        pushValue(l,true);
        pushValue(l,ret);
        return 2;
      }
      pushValue(l,false);
      LuaDLL.lua_pushstring(l,"No matched override function to call");
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Six overloads are tried in order. The three LuaFunction forms (function; function and table;
  /// function, table and callback) come before the three forms that take a function name as a
  /// string.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteThread(IntPtr l) {
    try {
      int argc = LuaDLL.lua_gettop(l);
      if(matchType(l,argc,2,typeof(SLua.LuaFunction))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        SLua.LuaFunction a1;
        checkType(l,2,out a1);
        self.ExecuteThread(a1);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(SLua.LuaFunction),typeof(System.Object[]))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        SLua.LuaFunction a1;
        checkType(l,2,out a1);
        System.Object[] a2;
        // The argument list is one table read with checkArray, not loose values, in every
        // ExecuteThread form that has one.
        checkArray(l,3,out a2);
        self.ExecuteThread(a1,a2);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(SLua.LuaFunction),typeof(System.Object[]),typeof(System.Action))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        SLua.LuaFunction a1;
        checkType(l,2,out a1);
        System.Object[] a2;
        checkArray(l,3,out a2);
        System.Action a3;
        LuaDelegation.checkDelegate(l,4,out a3);
        self.ExecuteThread(a1,a2,a3);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(System.String))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        self.ExecuteThread(a1);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(System.String),typeof(System.Object[]))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        System.Object[] a2;
        checkArray(l,3,out a2);
        self.ExecuteThread(a1,a2);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(System.String),typeof(System.Object[]),typeof(System.Action))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        System.Object[] a2;
        checkArray(l,3,out a2);
        System.Action a3;
        LuaDelegation.checkDelegate(l,4,out a3);
        self.ExecuteThread(a1,a2,a3);
        pushValue(l,true);
        return 1;
      }
      pushValue(l,false);
      LuaDLL.lua_pushstring(l,"No matched override function to call");
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int JsonSelect_s(IntPtr l) {
    try {
      Newtonsoft.Json.Linq.JToken a1;
      checkType(l,1,out a1);
      System.String a2;
      checkType(l,2,out a2);
      System.Object ret=ScriptMachine.JsonSelect(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int JsonFromString_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Object ret=ScriptMachine.JsonFromString(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteThreadFromLua_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      ScriptMachine.ExecuteThreadFromLua(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Optional completion callback: with one string only, the single-argument overload runs. With a
  /// string and a function, the function becomes the Action.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteThreadWithString(IntPtr l) {
    try {
      int argc = LuaDLL.lua_gettop(l);
      if(matchType(l,argc,2,typeof(System.String))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        self.ExecuteThreadWithString(a1);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,2,typeof(System.String),typeof(System.Action))){
        ScriptMachine self=(ScriptMachine)checkSelf(l);
        System.String a1;
        checkType(l,2,out a1);
        System.Action a2;
        LuaDelegation.checkDelegate(l,3,out a2);
        self.ExecuteThreadWithString(a1,a2);
        pushValue(l,true);
        return 1;
      }
      pushValue(l,false);
      LuaDLL.lua_pushstring(l,"No matched override function to call");
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteThreadWithFunctionName_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Object[] a2;
      // Static with loose arguments: slot 1 holds the function name and everything after it
      // becomes the array passed on.
      checkParams(l,2,out a2);
      System.IObservable<System.Object> ret=ScriptMachine.ExecuteThreadWithFunctionName(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteThreadWithFunction_s(IntPtr l) {
    try {
      SLua.LuaFunction a1;
      checkType(l,1,out a1);
      System.Object[] a2;
      // Same rule as the name form above: slot 1 holds the LuaFunction and all later values are
      // gathered by checkParams.
      checkParams(l,2,out a2);
      System.IObservable<System.Object> ret=ScriptMachine.ExecuteThreadWithFunction(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteFunction_s(IntPtr l) {
    try {
      SLua.LuaFunction a1;
      checkType(l,1,out a1);
      System.Object[] a2;
      checkParams(l,2,out a2);
      System.Object ret=ScriptMachine.ExecuteFunction(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// The name is used as it stands. The Lua side calls it by the registered member name, so it must
  /// match.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ExecuteThreadWithFuncionFromLua_s(IntPtr l) {
    try {
      SLua.LuaFunction a1;
      checkType(l,1,out a1);
      ScriptMachine.ExecuteThreadWithFuncionFromLua(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetLua_s(IntPtr l) {
    try {
      SLua.LuaSvr ret=ScriptMachine.GetLua();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int WaitForSecondL_s(IntPtr l) {
    try {
      System.Single a1;
      checkType(l,1,out a1);
      System.IObservable<System.Object> ret=ScriptMachine.WaitForSecondL(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int IsVersionReady_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Boolean ret=ScriptMachine.IsVersionReady(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Require_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      ScriptMachine.Require(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int RequireIfExist_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      ScriptMachine.RequireIfExist(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetSceneType_s(IntPtr l) {
    try {
      System.String ret=ScriptMachine.GetSceneType();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetOs_s(IntPtr l) {
    try {
      System.String ret=ScriptMachine.GetOs();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetNow_s(IntPtr l) {
    try {
      System.Single ret=ScriptMachine.GetNow();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Puts_s(IntPtr l) {
    try {
      System.Object a1;
      // Read as System.Object, so any Lua value is accepted here; no type check limits what
      // reaches Puts.
      checkType(l,1,out a1);
      ScriptMachine.Puts(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int LockScreen_s(IntPtr l) {
    try {
      ScriptMachine.LockScreen();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int UnlockScreen_s(IntPtr l) {
    try {
      ScriptMachine.UnlockScreen();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int MessageInGameScene_s(IntPtr l) {
    try {
      System.String[] a1;
      // A single table at slot 1 is read with checkArray, unlike ShowMessage in SpecialUtil, which
      // takes its strings loose.
      checkArray(l,1,out a1);
      ScriptMachine.MessageInGameScene(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Three overloads: no arguments, a boolean, or a boolean followed by one table of strings.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int MessageInGameSceneWithOptions_s(IntPtr l) {
    try {
      int argc = LuaDLL.lua_gettop(l);
      // matchType with no types listed matches only a call without arguments.
      if(matchType(l,argc,1)){
        ScriptMachine.MessageInGameSceneWithOptions();
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,1,typeof(System.Boolean))){
        System.Boolean a1;
        checkType(l,1,out a1);
        ScriptMachine.MessageInGameSceneWithOptions(a1);
        pushValue(l,true);
        return 1;
      }
      else if(matchType(l,argc,1,typeof(System.Boolean),typeof(System.String[]))){
        System.Boolean a1;
        checkType(l,1,out a1);
        System.String[] a2;
        // The strings arrive as one table at slot 2, read with checkArray.
        checkArray(l,2,out a2);
        ScriptMachine.MessageInGameSceneWithOptions(a1,a2);
        pushValue(l,true);
        return 1;
      }
      pushValue(l,false);
      LuaDLL.lua_pushstring(l,"No matched override function to call");
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int MessageInHomeScene_s(IntPtr l) {
    try {
      System.String[] a1;
      checkArray(l,1,out a1);
      ScriptMachine.MessageInHomeScene(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int MessageFinishedInHomeScene_s(IntPtr l) {
    try {
      System.Boolean ret=ScriptMachine.MessageFinishedInHomeScene();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int MessageInTestScene_s(IntPtr l) {
    try {
      System.String[] a1;
      checkArray(l,1,out a1);
      ScriptMachine.MessageInTestScene(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int MapBGRefresh_s(IntPtr l) {
    try {
      ScriptMachine.MapBGRefresh();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int DoCommand_s(IntPtr l) {
    try {
      SLua.LuaFunction a1;
      checkType(l,1,out a1);
      ScriptMachine.DoCommand(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Run_s(IntPtr l) {
    try {
      SLua.LuaFunction a1;
      checkType(l,1,out a1);
      ScriptMachine.Run(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int FindChild_s(IntPtr l) {
    try {
      System.Object a1;
      // The target is read as System.Object, so no type check happens here; whatever FindChild
      // accepts decides what is valid.
      checkType(l,1,out a1);
      System.String a2;
      checkType(l,2,out a2);
      UnityEngine.GameObject ret=ScriptMachine.FindChild(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int SetActive_s(IntPtr l) {
    try {
      System.Object a1;
      checkType(l,1,out a1);
      System.Boolean a2;
      checkType(l,2,out a2);
      ScriptMachine.SetActive(a1,a2);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int SendCommand_s(IntPtr l) {
    try {
      System.Object a1;
      checkType(l,1,out a1);
      System.String a2;
      checkType(l,2,out a2);
      System.String a3;
      checkType(l,3,out a3);
      ScriptMachine.SendCommand(a1,a2,a3);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PlayBGM_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      ScriptMachine.PlayBGM(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PlaySE_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      ScriptMachine.PlaySE(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int StopBGM_s(IntPtr l) {
    try {
      ScriptMachine.StopBGM();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int UpdateReady_s(IntPtr l) {
    try {
      ScriptMachine.UpdateReady();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PlayMovie_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Boolean a2;
      checkType(l,2,out a2);
      ScriptMachine.PlayMovie(a1,a2);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Rand_s(IntPtr l) {
    try {
      System.Int32 a1;
      checkType(l,1,out a1);
      System.Int32 ret=ScriptMachine.Rand(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PlayEffect_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.String a2;
      checkType(l,2,out a2);
      System.String a3;
      checkType(l,3,out a3);
      System.Single a4;
      checkType(l,4,out a4);
      ScriptMachine.PlayEffect(a1,a2,a3,a4);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int UseSkillForPlayer_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      ScriptMachine.UseSkillForPlayer(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int OpenPresentReward_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.String a2;
      checkType(l,2,out a2);
      System.IObservable<UniRx.Unit> ret=ScriptMachine.OpenPresentReward(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int SetUITexture_s(IntPtr l) {
    try {
      UITexture a1;
      checkType(l,1,out a1);
      UnityEngine.Texture2D a2;
      checkType(l,2,out a2);
      ScriptMachine.SetUITexture(a1,a2);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int FangTemplateDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.FangTemplate> ret=ScriptMachine.FangTemplateDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int SkillDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.ActionSkill> ret=ScriptMachine.SkillDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PassiveSkillDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.PassiveSkill> ret=ScriptMachine.PassiveSkillDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PvpSkillDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.PvpSkill> ret=ScriptMachine.PvpSkillDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PvpSoulDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.PvpSoul> ret=ScriptMachine.PvpSoulDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int StackItemTemplateDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.StackItemTemplate> ret=ScriptMachine.StackItemTemplateDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int PvpUnificationRuleDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.PvpUnificationRule> ret=ScriptMachine.PvpUnificationRuleDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ArmamentTemplateDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.ArmamentTemplate> ret=ScriptMachine.ArmamentTemplateDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int AbilityTemplateDict_s(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,Master.AbilityTemplate> ret=ScriptMachine.AbilityTemplateDict();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetEnemyIds_s(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> ret=ScriptMachine.GetEnemyIds();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int GetEnemy_s(IntPtr l) {
    try {
      System.Int32 a1;
      checkType(l,1,out a1);
      Master.Enemy ret=ScriptMachine.GetEnemy(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int SetCfsReplaceTable_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.String a2;
      checkType(l,2,out a2);
      ScriptMachine.SetCfsReplaceTable(a1,a2);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Static property getter: it calls no checkSelf and reads ScriptMachine.IsScreenLock directly.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_IsScreenLock(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,ScriptMachine.IsScreenLock);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_IsScreenLock(IntPtr l) {
    try {
      System.Boolean v;
      // The new value is read from slot 2, as in the instance setters, even though this property
      // is static.
      checkType(l,2,out v);
      ScriptMachine.IsScreenLock=v;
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
      pushValue(l,ScriptMachine.Instance);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Instance property: the accessor needs the receiver from checkSelf, unlike IsScreenLock and
  /// SceneType.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_IsUpdateReady(IntPtr l) {
    try {
      ScriptMachine self=(ScriptMachine)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.IsUpdateReady);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_IsUpdateReady(IntPtr l) {
    try {
      ScriptMachine self=(ScriptMachine)checkSelf(l);
      System.Boolean v;
      checkType(l,2,out v);
      self.IsUpdateReady=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_luaState(IntPtr l) {
    try {
      ScriptMachine self=(ScriptMachine)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.luaState);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_SceneType(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,ScriptMachine.SceneType);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int set_SceneType(IntPtr l) {
    try {
      System.String v;
      checkType(l,2,out v);
      ScriptMachine.SceneType=v;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  /// <summary>
  /// Members here are added without explicit names, so the Lua-side name follows the wrapper
  /// method's name. Renaming a wrapper changes what scripts must call.
  /// </summary>
  static public void reg(IntPtr l) {
    getTypeTable(l,"ScriptMachine");
    addMember(l,GetInstance_s);
    addMember(l,StopUpdate);
    addMember(l,LoadFile);
    addMember(l,DoExecute);
    addMember(l,HasFunction);
    addMember(l,ExecuteSafe);
    addMember(l,Execute);
    addMember(l,ConvertObservableUnitToObject_s);
    addMember(l,ExecuteInCoroutine);
    addMember(l,ExecuteThread);
    addMember(l,JsonSelect_s);
    addMember(l,JsonFromString_s);
    addMember(l,ExecuteThreadFromLua_s);
    addMember(l,ExecuteThreadWithString);
    addMember(l,ExecuteThreadWithFunctionName_s);
    addMember(l,ExecuteThreadWithFunction_s);
    addMember(l,ExecuteFunction_s);
    addMember(l,ExecuteThreadWithFuncionFromLua_s);
    addMember(l,GetLua_s);
    addMember(l,WaitForSecondL_s);
    addMember(l,IsVersionReady_s);
    addMember(l,Require_s);
    addMember(l,RequireIfExist_s);
    addMember(l,GetSceneType_s);
    addMember(l,GetOs_s);
    addMember(l,GetNow_s);
    addMember(l,Puts_s);
    addMember(l,LockScreen_s);
    addMember(l,UnlockScreen_s);
    addMember(l,MessageInGameScene_s);
    addMember(l,MessageInGameSceneWithOptions_s);
    addMember(l,MessageInHomeScene_s);
    addMember(l,MessageFinishedInHomeScene_s);
    addMember(l,MessageInTestScene_s);
    addMember(l,MapBGRefresh_s);
    addMember(l,DoCommand_s);
    addMember(l,Run_s);
    addMember(l,FindChild_s);
    addMember(l,SetActive_s);
    addMember(l,SendCommand_s);
    addMember(l,PlayBGM_s);
    addMember(l,PlaySE_s);
    addMember(l,StopBGM_s);
    addMember(l,UpdateReady_s);
    addMember(l,PlayMovie_s);
    addMember(l,Rand_s);
    addMember(l,PlayEffect_s);
    addMember(l,UseSkillForPlayer_s);
    addMember(l,OpenPresentReward_s);
    addMember(l,SetUITexture_s);
    addMember(l,FangTemplateDict_s);
    addMember(l,SkillDict_s);
    addMember(l,PassiveSkillDict_s);
    addMember(l,PvpSkillDict_s);
    addMember(l,PvpSoulDict_s);
    addMember(l,StackItemTemplateDict_s);
    addMember(l,PvpUnificationRuleDict_s);
    addMember(l,ArmamentTemplateDict_s);
    addMember(l,AbilityTemplateDict_s);
    addMember(l,GetEnemyIds_s);
    addMember(l,GetEnemy_s);
    addMember(l,SetCfsReplaceTable_s);
    // The last flag is false for the static properties (IsScreenLock, Instance, SceneType) and
    // true for IsUpdateReady and luaState, whose accessors call checkSelf. It must agree with each
    // accessor.
    addMember(l,"IsScreenLock",get_IsScreenLock,set_IsScreenLock,false);
    // A null setter makes Instance read-only from Lua, and the same holds for luaState below.
    addMember(l,"Instance",get_Instance,null,false);
    addMember(l,"IsUpdateReady",get_IsUpdateReady,set_IsUpdateReady,true);
    addMember(l,"luaState",get_luaState,null,true);
    addMember(l,"SceneType",get_SceneType,set_SceneType,false);
    // No constructor is passed, so Lua cannot create a ScriptMachine. Scripts reach one through
    // GetInstance or Instance. MonoBehaviour is named as the base type.
    createTypeMetatable(l,null, typeof(ScriptMachine), typeof(UnityEngine.MonoBehaviour));
  }
}
