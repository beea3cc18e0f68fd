using System;
using SLua;
using LuaInterface;
/// <summary>
/// The numbers bound here must match the C# ACTION values, because scripts pass these numbers
/// back as the enum.
/// </summary>
public class Lua_RogueLib_COMMAND_ACTION : LuaObject {
  static public void reg(IntPtr l) {
    getEnumTable(l,"RogueLib.COMMAND.ACTION");
    addMember(l,0,"NONE");
    addMember(l,1,"RESET");
    addMember(l,2,"IDLE");
    addMember(l,3,"MESSAGE");
    addMember(l,4,"PLAINTEXT");
    addMember(l,5,"EVENT");
    addMember(l,6,"NOTIFICATION");
    addMember(l,7,"SYSTEM");
    addMember(l,8,"BGM");
    addMember(l,9,"BGMFADE");
    addMember(l,10,"BGMCONTINUE");
    addMember(l,11,"SOUND");
    addMember(l,12,"MOVEPLAYER");
    addMember(l,13,"MOVEENEMY");
    addMember(l,14,"DIRECTIONENEMY");
    addMember(l,15,"ATTACK");
    addMember(l,16,"KNOCKOUT");
    addMember(l,17,"GAMEOVER");
    LuaDLL.lua_pop(l, 1);
  }
}
