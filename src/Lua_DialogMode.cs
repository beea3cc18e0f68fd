using System;
using SLua;
using LuaInterface;
/// <summary>
/// The numbers bound here must match the C# DialogMode values, because scripts pass these numbers
/// back as the enum.
/// </summary>
public class Lua_DialogMode : LuaObject {
  static public void reg(IntPtr l) {
    getEnumTable(l,"DialogMode");
    addMember(l,0,"Info");
    addMember(l,1,"Confirm");
    LuaDLL.lua_pop(l, 1);
  }
}
