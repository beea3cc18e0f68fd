/*
 * Lets Lua call Click on a SimulateUIButtonClick component; reg registers that one method and
 * builds the metatable with a null constructor and UnityEngine.MonoBehaviour as the base type.
 */
using System;
using LuaInterface;

using SLua;
using UnityEngine;
using System;
public class Lua_SimulateUIButtonClick : LuaObject {
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
  static public int Click(IntPtr l) {
    try {
      SimulateUIButtonClick self=(SimulateUIButtonClick)checkSelf(l);
      self.Click();
      pushValue(l,true);
      return 1;
    }
    catch(Exception e) {
      return error(l,e);
    }
  }
  static public void reg(IntPtr l) {
    getTypeTable(l,"SimulateUIButtonClick");
    addMember(l,Click);
    createTypeMetatable(l,null, typeof(SimulateUIButtonClick),typeof(UnityEngine.MonoBehaviour));
  }
}
