/*
 * Exposes the fields of a HomeManager instance to Lua scripts as static callbacks, usually one
 * getter and one setter per field, each taking only the Lua state pointer. Every callback first
 * gets the target object from the first stack slot through checkSelf. It then either pushes the
 * field's current value, or reads a replacement from the second slot and assigns it. Each callback
 * pushes a true flag before any result, so getters report two return values and setters one. A
 * thrown exception is caught and handed to error rather than escaping into native Lua code. The
 * callbacks share no state beyond the HomeManager object they read and write.
 */
using System;
using SLua;
public partial class Lua_HomeManager : LuaObject {
	/// <summary>
	/// The MonoPInvokeCallback attribute marks the static method as a LuaCSFunction callback, so
	/// ahead-of-time compiled platforms can call it from native Lua. Every wrapper in this class
	/// carries it, and a new wrapper should too.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_anchorUIBottom(IntPtr l) {
		try {
			// checkSelf reads the object at stack index 1, which is the receiver in a Lua call
			// such as obj.anchorUIBottom. If the cast to HomeManager throws, the exception goes to
			// the catch block and nothing is pushed.
			HomeManager self=(HomeManager)checkSelf(l);
			// The true flag is pushed before the value in every callback here. The Lua side sees
			// success first and the payload second, so this order must not change.
			pushValue(l,true);
			pushValue(l,self.anchorUIBottom);
			// The return value is the count of values pushed: the flag and the field's value.
			return 2;
		}
		catch(Exception e) {
			// Any exception from checkSelf or pushValue ends up here. error reports the exception
			// to Lua, and its return value is passed back to Lua in place of a result count.
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_anchorUIBottom(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The new value comes from stack index 2, because index 1 holds the receiver. The
			// declared type of v selects the checkType overload that converts the Lua value, so it
			// must match the field's type.
			checkType(l,2,out v);
			// If checkType throws, this assignment is skipped and the field keeps its previous
			// value.
			self.anchorUIBottom=v;
			// A setter pushes only the success flag and does not echo the stored value back.
			pushValue(l,true);
			// One value is returned, the flag pushed just above, unlike the getters' two.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelHeader(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// Reads panelHeader the same way as anchorUIBottom: the flag first, then the current
			// field value.
			pushValue(l,self.panelHeader);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelHeader(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// As in the other setters, the value at index 2 is converted to a GameObject before
			// panelHeader is touched.
			checkType(l,2,out v);
			self.panelHeader=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelDungeonSelect(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelDungeonSelect is read with the same flag-then-value convention.
			pushValue(l,self.panelDungeonSelect);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelDungeonSelect(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for panelDungeonSelect is converted at index 2 before it is
			// assigned.
			checkType(l,2,out v);
			self.panelDungeonSelect=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelShop(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelShop is read with the same two pushes and a return count of 2.
			pushValue(l,self.panelShop);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelShop(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for panelShop is converted to a GameObject first, so a bad argument
			// leaves the old panel in place.
			checkType(l,2,out v);
			self.panelShop=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelInfoWeb(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelInfoWeb is returned the same way as the other GameObject fields.
			pushValue(l,self.panelInfoWeb);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelInfoWeb(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The argument at index 2 becomes panelInfoWeb only after the GameObject conversion
			// succeeds.
			checkType(l,2,out v);
			self.panelInfoWeb=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelMonsterMenu(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelMonsterMenu is read with the flag-then-value convention.
			pushValue(l,self.panelMonsterMenu);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelMonsterMenu(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for panelMonsterMenu is converted at index 2 before the assignment.
			checkType(l,2,out v);
			self.panelMonsterMenu=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelManager holds a HomePanelManager rather than a GameObject, but pushValue is
			// called the same way.
			pushValue(l,self.panelManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// v is declared as HomePanelManager to match panelManager, so checkType converts the
			// Lua argument to that type instead of to a GameObject.
			HomePanelManager v;
			checkType(l,2,out v);
			self.panelManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fairyManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// fairyManager is read like the other fields; only the field's type differs.
			pushValue(l,self.fairyManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fairyManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// v is declared as FairyManager to match fairyManager, which selects the checkType
			// conversion to that type.
			FairyManager v;
			checkType(l,2,out v);
			self.fairyManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelBeltDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelBeltDialog is read with the flag-then-value convention.
			pushValue(l,self.panelBeltDialog);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelBeltDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for panelBeltDialog is converted to a GameObject before it is
			// assigned.
			checkType(l,2,out v);
			self.panelBeltDialog=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fangMenuBeltDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// fangMenuBeltDialog is read the same way as the other GameObject fields.
			pushValue(l,self.fangMenuBeltDialog);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fangMenuBeltDialog(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The value at index 2 must convert to a GameObject before fangMenuBeltDialog changes.
			checkType(l,2,out v);
			self.fangMenuBeltDialog=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelHome(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelHome is read with the flag and the value, and the method returns 2.
			pushValue(l,self.panelHome);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelHome(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for panelHome is converted at index 2, so a failed conversion leaves
			// the field unchanged.
			checkType(l,2,out v);
			self.panelHome=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelMainBG(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// panelMainBG is read with the flag-then-value convention.
			pushValue(l,self.panelMainBG);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelMainBG(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for panelMainBG is converted to a GameObject before the assignment.
			checkType(l,2,out v);
			self.panelMainBG=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_windowBack(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// windowBack holds a WindowBackManager, which is pushed the same way as the GameObject
			// fields.
			pushValue(l,self.windowBack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_windowBack(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// v is declared as WindowBackManager to match the field's type, which selects the
			// checkType conversion.
			WindowBackManager v;
			checkType(l,2,out v);
			self.windowBack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__monsterManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._monsterManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__monsterManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// v is declared as MonsterManager, matching _monsterManager, so the argument at index
			// 2 is converted to that type.
			MonsterManager v;
			checkType(l,2,out v);
			self._monsterManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__fangPanel(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// _fangPanel is read with the same flag-then-value convention as the other fields.
			pushValue(l,self._fangPanel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__fangPanel(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for _fangPanel is converted to a GameObject before the assignment.
			checkType(l,2,out v);
			self._fangPanel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__fangMenuManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// _fangMenuManager is read like the other manager-typed fields.
			pushValue(l,self._fangMenuManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__fangMenuManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// v is declared as FangMenuManager to match _fangMenuManager, so checkType converts to
			// that type.
			FangMenuManager v;
			checkType(l,2,out v);
			self._fangMenuManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__shopManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// _shopManager is read with the flag first and the value second.
			pushValue(l,self._shopManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__shopManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// The field _shopManager is typed NewShopManager, so v uses that type. A different
			// type here would make the assignment below fail to compile.
			NewShopManager v;
			checkType(l,2,out v);
			self._shopManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_loginBonusManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// loginBonusManager is read with the same two pushes as the other getters.
			pushValue(l,self.loginBonusManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_loginBonusManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// v is declared as LoginBonusManager to match loginBonusManager, which selects the
			// checkType conversion.
			LoginBonusManager v;
			checkType(l,2,out v);
			self.loginBonusManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_DialogLotsMaxOverError(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// DialogLotsMaxOverError is read with the flag-then-value convention.
			pushValue(l,self.DialogLotsMaxOverError);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_DialogLotsMaxOverError(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for DialogLotsMaxOverError is converted to a GameObject before it is
			// assigned.
			checkType(l,2,out v);
			self.DialogLotsMaxOverError=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_DialogLotsMaxError(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// DialogLotsMaxError is read the same way as DialogLotsMaxOverError, with which it
			// shares a name prefix.
			pushValue(l,self.DialogLotsMaxError);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_DialogLotsMaxError(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The argument at index 2 becomes DialogLotsMaxError only after the GameObject
			// conversion succeeds.
			checkType(l,2,out v);
			self.DialogLotsMaxError=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_DialogFairy(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// DialogFairy is read with the flag and the value, and the method returns 2.
			pushValue(l,self.DialogFairy);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_DialogFairy(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for DialogFairy is converted at index 2 before the assignment.
			checkType(l,2,out v);
			self.DialogFairy=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_DialogItemOver(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// DialogItemOver is read with the flag-then-value convention.
			pushValue(l,self.DialogItemOver);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_DialogItemOver(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for DialogItemOver is converted to a GameObject first, so a bad
			// argument leaves the field unchanged.
			checkType(l,2,out v);
			self.DialogItemOver=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_touchEffectCircle(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// touchEffectCircle is read like the other GameObject fields.
			pushValue(l,self.touchEffectCircle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_touchEffectCircle(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The value at index 2 is converted to a GameObject before touchEffectCircle is
			// replaced.
			checkType(l,2,out v);
			self.touchEffectCircle=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__effectRoot(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// _effectRoot is read with the same two pushes; its callback name has a double
			// underscore because the field name begins with an underscore.
			pushValue(l,self._effectRoot);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__effectRoot(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The replacement for _effectRoot is converted to a GameObject before the assignment.
			checkType(l,2,out v);
			self._effectRoot=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_particleAppear(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// particleAppear holds a ParticleSystem component rather than a GameObject, and it is
			// pushed the same way.
			pushValue(l,self.particleAppear);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_particleAppear(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			// v is declared as UnityEngine.ParticleSystem to match particleAppear. checkType must
			// therefore produce that component, not the GameObject that carries it.
			UnityEngine.ParticleSystem v;
			checkType(l,2,out v);
			self.particleAppear=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_goldNumber(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// goldNumber holds a UILabel, which is pushed as the field's value after the flag.
			pushValue(l,self.goldNumber);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_goldNumber(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;
			// v is declared as UILabel to match goldNumber, so the argument at index 2 is
			// converted to that label type.
			checkType(l,2,out v);
			self.goldNumber=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_emeraldNumber(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// emeraldNumber is a UILabel field, read the same way as goldNumber.
			pushValue(l,self.emeraldNumber);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_emeraldNumber(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			UILabel v;
			// As in set_goldNumber, the argument is converted to a UILabel before emeraldNumber is
			// replaced.
			checkType(l,2,out v);
			self.emeraldNumber=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_maintenanceDialogManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// maintenanceDialogManager is read with the flag-then-value convention.
			pushValue(l,self.maintenanceDialogManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_maintenanceDialogManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			MaintenanceDialogManager v;
			// v is declared as MaintenanceDialogManager to match the field, which selects the
			// checkType conversion.
			checkType(l,2,out v);
			self.maintenanceDialogManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_accountLockDialogManager(IntPtr l) {
		try {
			HomeManager self=(HomeManager)checkSelf(l);
			pushValue(l,true);
			// accountLockDialogManager is read with the same convention as the other getters: the
			// success flag, then the value, with 2 returned.
			pushValue(l,self.accountLockDialogManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
