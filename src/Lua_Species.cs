/*
 * Registers the Species enum for Lua, mapping names None through Demihuman to values 0 to 5.
 */
using System;
using SLua;
using LuaInterface;
public class Lua_Species : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"Species");
		addMember(l,0,"None");
		addMember(l,1,"Demon");
		addMember(l,2,"God");
		addMember(l,3,"Dragon");
		addMember(l,4,"Spirit");
		addMember(l,5,"Demihuman");
		// Pops the enum table.
		LuaDLL.lua_pop(l, 1);
	}
}
