/*
 * Registers two RogueLib.SpecialScope enums with Lua as tables that map each member name to its
 * integer value, so scripts can write names such as ScopeType.BEAM instead of raw numbers.
 */
using System;
using SLua;
using LuaInterface;
public class Lua_RogueLib_SpecialScope_ScopeType : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"RogueLib.SpecialScope.ScopeType");
		addMember(l,0,"SELF");
		addMember(l,1,"PLAYER");
		addMember(l,2,"DIRECT_ATTACK");
		addMember(l,3,"STRAIGHT");
		addMember(l,4,"THREEWAY");
		addMember(l,5,"FIVEWAY");
		addMember(l,6,"EIGHTWAY");
		addMember(l,7,"AROUND");
		addMember(l,8,"ROOM");
		addMember(l,9,"FLOOR");
		addMember(l,10,"BEAM");
		addMember(l,11,"CROSS");
		// getEnumTable left the enum table on the stack, and this pop removes it so the stack is
		// balanced when reg returns.
		LuaDLL.lua_pop(l, 1);
	}
}
public class Lua_RogueLib_SpecialScope_TargetType : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"RogueLib.SpecialScope.TargetType");
		addMember(l,0,"PLAYER");
		addMember(l,1,"ENEMY");
		addMember(l,2,"BOTH");
		addMember(l,3,"FLOOR");
		addMember(l,4,"PVP_ENEMY");
		addMember(l,5,"PVP_PLAYER");
		LuaDLL.lua_pop(l, 1);
	}
}
