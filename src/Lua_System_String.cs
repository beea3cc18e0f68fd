using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for the static helpers of System.String; Lua strings come in and go out as
/// plain Lua strings.
/// </summary>
public class Lua_System_String : LuaObject {
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int IsNullOrEmpty_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Boolean ret=System.String.IsNullOrEmpty(a1);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Format_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.Object[] a2;
      checkParams(l,2,out a2);
      // String.Format throws FormatException when a placeholder number reaches past a2. "{0}-{1}"
      // with 1 and 2 gives "1-2".
      System.String ret=System.String.Format(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Join_s(IntPtr l) {
    try {
      System.String a1;
      checkType(l,1,out a1);
      System.String[] a2;
      // checkArray reads the Lua value at index 2 as a string[]. Join(",", {"a","b"}) gives "a,b".
      checkArray(l,2,out a2);
      System.String ret=System.String.Join(a1,a2);
      pushValue(l,true);
      pushValue(l,ret);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int get_Empty(IntPtr l) {
    try {
      pushValue(l,true);
      pushValue(l,System.String.Empty);
      return 2;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"System.String");
    addMember(l,IsNullOrEmpty_s);
    addMember(l,Format_s);
    addMember(l,Join_s);
    addMember(l,"Empty",get_Empty,null,false);
    // With a null constructor, this table gives no way to construct a System.String. Only the
    // static members above are bound.
    createTypeMetatable(l,null, typeof(System.String));
  }
}
