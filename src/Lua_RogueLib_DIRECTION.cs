using System;
using SLua;
using LuaInterface;
/// <summary>
/// The numbers bound here must match the C# DIRECTION values, because scripts pass these numbers
/// back as the enum.
/// </summary>
public class Lua_RogueLib_DIRECTION : LuaObject {
  static public void reg(IntPtr l) {
    getEnumTable(l,"RogueLib.DIRECTION");
    addMember(l,0,"NONE");
    addMember(l,16,"WEST");
    addMember(l,128,"SOUTHWEST");
    addMember(l,32,"SOUTHEAST");
    addMember(l,8,"EAST");
    addMember(l,4,"NORTHWEST");
    addMember(l,1,"NORTHEAST");
    addMember(l,64,"SOUTH");
    addMember(l,2,"NORTH");
    LuaDLL.lua_pop(l, 1);
  }
}
