using System;
using SLua;
using LuaInterface;
/// <summary>
/// The numbers bound here must match the C# AttackType values, because scripts pass these numbers
/// back as the enum.
/// </summary>
public class Lua_RogueLib_AttackType : LuaObject {
  static public void reg(IntPtr l) {
    getEnumTable(l,"RogueLib.AttackType");
    addMember(l,0,"ATTACK");
    addMember(l,1,"SKILL");
    addMember(l,2,"SOUL");
    addMember(l,3,"DSKILL");
    addMember(l,4,"OTHER");
    LuaDLL.lua_pop(l, 1);
  }
}
