using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RenriRia.CS.SystemPrefs for Lua scripts.
/// </summary>
public class Lua_RenriRia_CS_SystemPrefs : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DeviceId(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RenriRia.CS.SystemPrefs.DeviceId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DeviceId(IntPtr l) {
		try {
			System.String v;
			// This setter is static, yet the value still comes from slot 2.
			checkType(l,2,out v);
			RenriRia.CS.SystemPrefs.DeviceId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RenriRia.CS.SystemPrefs");
		// false marks DeviceId as a static property on the type.
		addMember(l,"DeviceId",get_DeviceId,set_DeviceId,false);
		createTypeMetatable(l,null, typeof(RenriRia.CS.SystemPrefs));
	}
}
