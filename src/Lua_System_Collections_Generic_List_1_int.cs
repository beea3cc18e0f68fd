using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for List<int> (GetEnemyIds and the like). getItem and setItem stand for the
/// indexer and take the C# index, which starts at 0.
/// </summary>
public class Lua_System_Collections_Generic_List_1_int : LuaObject {
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> o;
      o=new System.Collections.Generic.List<System.Int32>();
      pushValue(l,true);
      pushValue(l,o);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Add(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      self.Add(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Clear(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      self.Clear();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Contains(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      System.Boolean ret=self.Contains(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int IndexOf(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      // IndexOf returns -1 when the value is absent and the first position when it occurs more
      // than once. In {5,7,5}, IndexOf(5) is 0.
      System.Int32 ret=self.IndexOf(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Insert(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      System.Int32 a2;
      checkType(l,3,out a2);
      // The index may run from 0 to Count. Count appends, anything outside throws
      // ArgumentOutOfRangeException, and later items shift up by one.
      self.Insert(a1,a2);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Remove(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      // Only the first match is removed, and the result is false when there is none.
      // {5,7,5}.Remove(5) leaves {7,5}.
      System.Boolean ret=self.Remove(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int RemoveAt(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      // The index must be in 0..Count-1, or the call throws. The following items shift down, so
      // indices taken before the call move.
      self.RemoveAt(a1);
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ToArray(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      // ToArray builds a new array, so later changes to the list do not appear in it.
      System.Int32[] ret=self.ToArray();
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int getItem(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      // The index is C#'s, starting at 0. Lua index 1 here is the second element, and an index of
      // Count or more throws.
      System.Int32 ret=self[a1];
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int setItem(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      System.Int32 a2;
      checkType(l,3,out a2);
      // setItem only replaces an existing slot. An index equal to Count throws, which Insert would
      // accept.
      self[a1]=a2;
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Count(IntPtr l) {
    try {
      System.Collections.Generic.List<System.Int32> self=(System.Collections.Generic.List<System.Int32>)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Count);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"System.Collections.Generic.List_int");
    addMember(l,Add);
    addMember(l,Clear);
    addMember(l,Contains);
    addMember(l,IndexOf);
    addMember(l,Insert);
    addMember(l,Remove);
    addMember(l,RemoveAt);
    addMember(l,ToArray);
    addMember(l,getItem);
    addMember(l,setItem);
    addMember(l,"Count",get_Count,null,true);
    createTypeMetatable(l,constructor, typeof(System.Collections.Generic.List<System.Int32>));
  }
}
