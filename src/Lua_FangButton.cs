/*
 * Exposes the FangButton component to Lua scripts through SLua. Each static wrapper takes the raw
 * Lua state, reads the target button from stack slot 1 and any arguments from slot 2 onward, and
 * forwards them to the matching FangButton member. It then pushes a true status flag followed by
 * any result. Methods return one value; field getters return two (flag, then value); field setters
 * read the new value from slot 2 and return the flag alone. reg must run against the Lua state
 * before scripts use FangButton, since it builds the type table that binds each Lua name to these
 * wrappers and links it to MonoBehaviour.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// All stack helpers used below (checkSelf, checkType, pushValue, error, addMember and the
/// type-table calls) come from the LuaObject base, so the class keeps no state of its own and every
/// wrapper works only on the Lua stack it is handed.
/// </summary>
public class Lua_FangButton : LuaObject {
	/// <summary>
	/// Nothing needs an instance: Lua reaches this class only through the static wrappers
	/// registered in reg, so the constructor is empty.
	/// </summary>
	public Lua_FangButton()
	{
	}

	/// <summary>
	/// The attribute marks the static method as a callback that native Lua code can invoke through
	/// a LuaCSFunction delegate; ahead-of-time compiled players such as IL2CPP need it to build the
	/// native entry point, so any wrapper added here must carry it too.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Initialized(System.IntPtr l)
	{
		// The try block covers the argument reads as well as the call, so a bad receiver and an
		// exception thrown inside FangButton itself take the same error path.
		try{
			// Slot 1 holds the receiver because Lua's colon syntax, btn:Initialized(), passes btn
			// as the first argument; if that value is not a FangButton the cast throws and the
			// catch below reports it before anything is called.
			FangButton self=(FangButton)checkSelf(l);
			self.Initialized();
			// The leading true is the status flag pushed before any results; Initialized returns
			// nothing, so the flag is the only value pushed.
			pushValue(l,true);
			// The return value tells Lua how many values were pushed and must match the pushValue
			// calls above, here one.
			return 1;
		}
		catch(Exception e)
		{
			// A managed exception must not unwind into native Lua frames, so it is handed to
			// error, and the count error returns becomes this wrapper's result.
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMonster(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			System.Int32 a1;
			// Arguments are numbered after self: for btn:SetMonster(7, fang, true, false), slot 2
			// is 7, slot 3 is fang, slot 4 is true and slot 5 is false.
			checkType(l,2,out a1);
			MonsterFang a2;
			// The generic checkType form is used for reference types such as MonsterFang, reading
			// the userdata at slot 3 back as that type.
			checkType<MonsterFang>(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			System.Boolean a4;
			checkType(l,5,out a4);
			// The four values are forwarded in slot order, so swapping the two Boolean arguments
			// on the Lua side swaps their meaning here; both are read by the same Boolean check,
			// so no type error would reveal the swap.
			self.SetMonster(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetAbilityUpMark(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			Armament a1;
			// A single Armament is read from slot 2; no other slot is read, so extra Lua arguments
			// are ignored.
			checkType<Armament>(l,2,out a1);
			self.SetAbilityUpMark(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamLevel(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			// This wrapper and the other SetParam wrappers down to SetParamShieldAbility read
			// nothing beyond slot 1, and Lua receives only the status flag whatever the call does.
			self.SetParamLevel();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamCost(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamCost();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamAttack(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamAttack();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamDefense(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamDefense();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamRarity(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamRarity();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamHp(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamHp();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamGold(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamGold();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamLimitBreak(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamLimitBreak();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamWeaponAblity(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamWeaponAblity();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetParamShieldAbility(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetParamShieldAbility();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetDefault(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			// SetDefault and ClearMonster below follow the same no-argument shape; the order in
			// which Lua calls them is passed through unchanged, because neither wrapper inspects
			// the button first.
			self.SetDefault();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ClearMonster(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.ClearMonster();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SimulateClick(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			System.Boolean a1;
			// The single Boolean for SimulateClick comes from slot 2, so btn:SimulateClick(true)
			// yields a1 = true.
			checkType(l,2,out a1);
			self.SimulateClick(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetSelected(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			System.Int32 a1;
			// SetSelected reads an Int32 from slot 2 and a Boolean from slot 3; btn:SetSelected(2,
			// true) ends in self.SetSelected(2, true).
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.SetSelected(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UnsetSelected(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			// UnsetSelected is its own entry with no arguments rather than SetSelected with a
			// false flag, and this wrapper does not reuse the values last passed to SetSelected.
			self.UnsetSelected();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetDisable(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			// SetDisable and SetEnable below are separate no-argument calls; neither wrapper
			// returns the resulting state, only the status flag.
			self.SetDisable();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetEnable(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetEnable();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetCostOver(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetCostOver();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetBusy(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetBusy();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetBusyPVP(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			// SetBusyPVP and SetPVPBusy below wrap two distinct FangButton methods, each
			// registered under its own name, so a script must use the exact spelling of the one it
			// means.
			self.SetBusyPVP();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetPVPBusy(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetPVPBusy();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetBaseMonster(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			// The Boolean for SetBaseMonster is read from slot 2, the same way as SimulateClick's
			// argument.
			self.SetBaseMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetProtect(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetProtect();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetEquip(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetEquip();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetPVPEquip(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetPVPEquip();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetAttribute(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetAttribute();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetLimitBreakAvailable(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			// Of the three limit-break calls, only SetLimitBreakFeeds takes an argument; this one
			// and SetLimitBreakItem read only self.
			self.SetLimitBreakAvailable();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetLimitBreakFeeds(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			MonsterFang a1;
			// SetLimitBreakFeeds takes a MonsterFang at slot 2, the same type stored in the Fang
			// field, but this wrapper neither reads nor assigns that field.
			checkType<MonsterFang>(l,2,out a1);
			self.SetLimitBreakFeeds(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetLimitBreakItem(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			self.SetLimitBreakItem();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteMonster(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			// Getters push the flag first and the field value second, so Lua receives two results
			// and the wrapper returns 2; reordering these calls would hand the flag to Lua as the
			// value.
			pushValue(l,true);
			pushValue(l,self.spriteMonster);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteMonster(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			// Setters take the new value from slot 2, because an assignment from Lua arrives with
			// the object in slot 1 and the assigned value after it.
			checkType<UISprite>(l,2,out v);
			// Only the reference read from slot 2 is stored; nothing here checks where that sprite
			// sits in the scene.
			self.spriteMonster=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteMonsterCircle(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteMonsterCircle);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteMonsterCircle(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteMonsterCircle=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteMonsterBack(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteMonsterBack);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteMonsterBack(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteMonsterBack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteProtect(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteProtect);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteProtect(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			// This wrapper only assigns the spriteProtect reference; it does not call SetProtect,
			// which is a separate registered method.
			self.spriteProtect=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteFang(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteFang);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteFang(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteFang=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteMark(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteMark);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteMark(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteMark=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spritePlus(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spritePlus);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spritePlus(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spritePlus=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteEquip(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteEquip);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteEquip(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteEquip=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spritePVPEquip(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spritePVPEquip);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spritePVPEquip(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			// Equip and PVPEquip each have their own sprite field and their own method; this
			// setter touches only the PVP sprite reference and calls neither SetEquip nor
			// SetPVPEquip.
			self.spritePVPEquip=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteAttribute(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteAttribute);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteAttribute(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.spriteAttribute=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelPlus(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			// UILabel fields are pushed the same way as the UISprite ones, so Lua receives the
			// label component itself, not its text.
			pushValue(l,self.labelPlus);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelPlus(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelPlus=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelSpecial(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelSpecial);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelSpecial(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelSpecial=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelToppaCount(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelToppaCount);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelToppaCount(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelToppaCount=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_spriteKirari(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteKirari);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_spriteKirari(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UISprite v;
			// spriteKirari is the last UISprite field; every exposed field from labelAttack
			// through StatusLabelShadow is a UILabel.
			checkType<UISprite>(l,2,out v);
			self.spriteKirari=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelAttack(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelAttack);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelAttack(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelAttack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelDefence(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDefence);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelDefence(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelDefence=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelHealth(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelHealth);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelHealth(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelHealth=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelCost(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelCost);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelCost(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelCost=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelBrave(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelBrave);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelBrave(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.labelBrave=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_labelLevel(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelLevel);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_labelLevel(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			// This setter does not call SetParamLevel; the label reference and that method are
			// reached separately from Lua.
			self.labelLevel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_bottomLabel(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.bottomLabel);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_bottomLabel(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.bottomLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_StatusLabel(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.StatusLabel);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_StatusLabel(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.StatusLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_StatusLabelShadow(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.StatusLabelShadow);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_StatusLabelShadow(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			UILabel v;
			checkType<UILabel>(l,2,out v);
			self.StatusLabelShadow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Fang(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			// Fang is pushed as a MonsterFang, the same type that SetMonster and
			// SetLimitBreakFeeds accept, so a value read here can be passed straight back to
			// either.
			pushValue(l,self.Fang);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Fang(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			MonsterFang v;
			// Unlike SetMonster, this setter takes only the MonsterFang; the Int32 and the two
			// Boolean values that SetMonster forwards play no part here.
			checkType<MonsterFang>(l,2,out v);
			self.Fang=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_FangMenuManager(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.FangMenuManager);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_FangMenuManager(System.IntPtr l)
	{
		try{
			FangButton self=(FangButton)checkSelf(l);
			FangMenuManager v;
			// The manager is read from slot 2 as a FangMenuManager and assigned as given.
			checkType<FangMenuManager>(l,2,out v);
			self.FangMenuManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	/// <summary>
	/// reg fills the Lua type table for FangButton; it has to run before any script indexes a
	/// FangButton, or the names registered here will not be found.
	/// </summary>
	static public void reg(IntPtr l) {
		// getTypeTable opens the tables that the following addMember calls fill, and
		// createTypeMetatable at the end completes them, so every member entry must sit between
		// the two calls.
		getTypeTable(l,"FangButton");
		// Method entries take their Lua name from the wrapper's C# method name, so renaming a
		// wrapper renames what Lua scripts must call.
		addMember(l,Initialized);
		addMember(l,SetMonster);
		addMember(l,SetAbilityUpMark);
		addMember(l,SetParamLevel);
		addMember(l,SetParamCost);
		addMember(l,SetParamAttack);
		addMember(l,SetParamDefense);
		addMember(l,SetParamRarity);
		addMember(l,SetParamHp);
		addMember(l,SetParamGold);
		addMember(l,SetParamLimitBreak);
		addMember(l,SetParamWeaponAblity);
		addMember(l,SetParamShieldAbility);
		addMember(l,SetDefault);
		addMember(l,ClearMonster);
		addMember(l,SimulateClick);
		addMember(l,SetSelected);
		addMember(l,UnsetSelected);
		addMember(l,SetDisable);
		addMember(l,SetEnable);
		addMember(l,SetCostOver);
		addMember(l,SetBusy);
		addMember(l,SetBusyPVP);
		addMember(l,SetPVPBusy);
		addMember(l,SetBaseMonster);
		addMember(l,SetProtect);
		addMember(l,SetEquip);
		addMember(l,SetPVPEquip);
		addMember(l,SetAttribute);
		addMember(l,SetLimitBreakAvailable);
		addMember(l,SetLimitBreakFeeds);
		addMember(l,SetLimitBreakItem);
		// Field entries name the member explicitly and pair a getter with a setter; the final true
		// marks them as instance members, reached through an object rather than through the type
		// table.
		addMember(l,"spriteMonster",get_spriteMonster,set_spriteMonster,true);
		addMember(l,"spriteMonsterCircle",get_spriteMonsterCircle,set_spriteMonsterCircle,true);
		addMember(l,"spriteMonsterBack",get_spriteMonsterBack,set_spriteMonsterBack,true);
		addMember(l,"spriteProtect",get_spriteProtect,set_spriteProtect,true);
		addMember(l,"spriteFang",get_spriteFang,set_spriteFang,true);
		addMember(l,"spriteMark",get_spriteMark,set_spriteMark,true);
		addMember(l,"spritePlus",get_spritePlus,set_spritePlus,true);
		addMember(l,"spriteEquip",get_spriteEquip,set_spriteEquip,true);
		addMember(l,"spritePVPEquip",get_spritePVPEquip,set_spritePVPEquip,true);
		addMember(l,"spriteAttribute",get_spriteAttribute,set_spriteAttribute,true);
		addMember(l,"labelPlus",get_labelPlus,set_labelPlus,true);
		addMember(l,"labelSpecial",get_labelSpecial,set_labelSpecial,true);
		addMember(l,"labelToppaCount",get_labelToppaCount,set_labelToppaCount,true);
		addMember(l,"spriteKirari",get_spriteKirari,set_spriteKirari,true);
		addMember(l,"labelAttack",get_labelAttack,set_labelAttack,true);
		addMember(l,"labelDefence",get_labelDefence,set_labelDefence,true);
		addMember(l,"labelHealth",get_labelHealth,set_labelHealth,true);
		addMember(l,"labelCost",get_labelCost,set_labelCost,true);
		addMember(l,"labelBrave",get_labelBrave,set_labelBrave,true);
		addMember(l,"labelLevel",get_labelLevel,set_labelLevel,true);
		addMember(l,"bottomLabel",get_bottomLabel,set_bottomLabel,true);
		addMember(l,"StatusLabel",get_StatusLabel,set_StatusLabel,true);
		addMember(l,"StatusLabelShadow",get_StatusLabelShadow,set_StatusLabelShadow,true);
		addMember(l,"Fang",get_Fang,set_Fang,true);
		addMember(l,"FangMenuManager",get_FangMenuManager,set_FangMenuManager,true);
		// Passing null registers no Lua constructor, so scripts cannot construct a FangButton
		// through this table; naming MonoBehaviour as the parent lets lookups fall back to that
		// type's members.
		createTypeMetatable(l,null, typeof(FangButton),typeof(UnityEngine.MonoBehaviour));
	}
}
