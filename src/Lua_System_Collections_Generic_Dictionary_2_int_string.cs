using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for Dictionary<int, string>. getItem and setItem stand for the indexer.
/// </summary>
public class Lua_System_Collections_Generic_Dictionary_2_int_string : LuaObject {
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int constructor(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,System.String> o;
      o=new System.Collections.Generic.Dictionary<System.Int32,System.String>();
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
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      System.String a2;
      checkType(l,3,out a2);
      // Dictionary.Add throws ArgumentException when the key is already present, and Lua sees that
      // as an error. Use setItem to add or overwrite without failing.
      self.Add(a1,a2);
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
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      self.Clear();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ContainsKey(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      System.Boolean ret=self.ContainsKey(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int ContainsValue(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      System.String a1;
      checkType(l,2,out a1);
      // ContainsValue checks entries one by one, so its cost grows with Count. ContainsKey is a
      // hash lookup.
      System.Boolean ret=self.ContainsValue(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Remove(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      // Remove returns false instead of failing when the key is absent.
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
  static public int getItem(IntPtr l) {
    try {
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      // Reading a missing key throws KeyNotFoundException, which reaches Lua as an error. Check
      // ContainsKey first when the key may be absent.
      System.String ret=self[a1];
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
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      System.Int32 a1;
      checkType(l,2,out a1);
      System.String a2;
      checkType(l,3,out a2);
      // The indexer setter adds the key when it is absent and overwrites it otherwise.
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
      System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
      pushValue(l,true);
      pushValue(l,self.Count);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    // Lua uses the flattened name Dictionary_int_string for this generic type.
    getTypeTable(l,"System.Collections.Generic.Dictionary_int_string");
    addMember(l,Add);
    addMember(l,Clear);
    addMember(l,ContainsKey);
    addMember(l,ContainsValue);
    addMember(l,Remove);
    addMember(l,getItem);
    addMember(l,setItem);
    // Count has a null setter, so it is read-only. It is an instance property.
    addMember(l,"Count",get_Count,null,true);
    createTypeMetatable(l,constructor, typeof(System.Collections.Generic.Dictionary<System.Int32,System.String>));
  }
}
