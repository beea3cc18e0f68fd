using System;
using SLua;
using LuaInterface;
/// <summary>
/// The numbers bound here must match the C# CharacterType values, because scripts pass these numbers
/// back as the enum.
/// </summary>
public class Lua_RogueLib_CharacterType : LuaObject {
  static public void reg(IntPtr l) {
    getEnumTable(l,"RogueLib.CharacterType");
    addMember(l,0,"Player");
    addMember(l,1,"Enemy");
    LuaDLL.lua_pop(l, 1);
  }
}
