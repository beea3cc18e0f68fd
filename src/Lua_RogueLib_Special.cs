/*
 * Exposes RogueLib.Special to Lua scripts through SLua. Each static callback reads its arguments
 * from the Lua stack at l, calls the matching Special member, and pushes a true flag followed by
 * any result. Instance callbacks fetch the target object from slot 1 with checkSelf, so their own
 * arguments start at slot 2; the static factory Create_s has no receiver and reads from slot 1.
 * Each callback wraps its work in try/catch and routes exceptions through error, so a C# exception
 * is reported back to Lua instead of escaping the callback. reg builds the Lua type table once per
 * state: it attaches every method and property, then installs the metatable with constructor as
 * the creation hook.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SLua;
/// <summary>
/// Derives from LuaObject to get the checkSelf, checkType, checkEnum, pushValue, pushEnum, error
/// and registration helpers used below. The class holds no state of its own: every member is static
/// and works only on the Lua stack it is handed.
/// </summary>
public class Lua_RogueLib_Special : LuaObject {
	/// <summary>
	/// The attribute marks the static method as a native callback with the LuaCSFunction shape,
	/// which is why every callback here takes the state pointer and returns an int count of pushed
	/// values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			#region argument check

				// Uses the parameterless constructor. Any arguments the Lua caller passed are
				// never read, which is why the argument-check region holds no checks.
				RogueLib.Special o;
				o=new RogueLib.Special();
				// The flag is pushed before the object, and the return value 2 counts both slots:
				// true, then the new instance.
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			

			#endregion
		}
		catch(Exception e) {
			// The value error returns becomes this callback's result count, so failures reach Lua
			// through the same return path as success.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetParamStringFromLua(IntPtr l) {
		try {
			// checkSelf takes the receiver from slot 1. If that object is not a Special, the cast
			// throws, and the catch below turns the exception into an error result.
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.String a1;
			// Slot 2 holds the first real argument because slot 1 is the receiver. A value that
			// cannot be read as a string makes checkType throw into the catch.
			checkType(l,2,out a1);
			var ret=self.GetParamStringFromLua(a1);
			pushValue(l,true);
			pushValue(l,ret);
			// Two results, the flag and the string from the call, so a Lua caller writing one
			// assignment target gets only the flag.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetParam(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			Newtonsoft.Json.Linq.JToken a1;
			// The argument must convert to a Newtonsoft JToken. set_param and set_Effect further
			// down accept the same type.
			checkType(l,2,out a1);
			self.SetParam(a1);
			pushValue(l,true);
			// Only the flag is pushed for a void call, so Lua sees true and nothing else on
			// success.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetScope(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.SpecialScope a1;
			checkType(l,2,out a1);
			self.SetScope(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSoundName(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// Same pattern as GetParamStringFromLua: one string in at slot 2, the flag plus the
			// returned value out.
			var ret=self.GetSoundName(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetEffectName(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetEffectName(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetFrom(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.POINT a1;
			// RogueLib.POINT is read from slot 2 through checkType rather than checkEnum, so Lua
			// passes it as an object value, not a number.
			checkType(l,2,out a1);
			self.SetFrom(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowPath(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			// Takes no arguments beyond the receiver. Extra values a Lua caller pushes are left
			// unread.
			self.ShowPath();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Execute(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.POINT a1;
			// Execute reads three arguments in fixed slots: the point at 2, the list of points at
			// 3, and the direction at 4. Lua must pass them in this order.
			checkType(l,2,out a1);
			System.Collections.Generic.List<RogueLib.POINT> a2;
			checkType(l,3,out a2);
			RogueLib.DIRECTION a3;
			// checkEnum converts the Lua value in slot 4 into RogueLib.DIRECTION, whereas the
			// point and list above go through checkType.
			checkEnum(l,4,out a3);
			self.Execute(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CanEffectToCharacter(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData a1;
			checkType(l,2,out a1);
			// Returns the call's result after the flag, letting Lua test it directly as the second
			// return value.
			var ret=self.CanEffectToCharacter(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowEffect(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			// ShowEffect, BeforeExecute and AfterExecute below all share this shape: receiver
			// only, void call, flag-only result.
			self.ShowEffect();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int BeforeExecute(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			self.BeforeExecute();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AfterExecute(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			self.AfterExecute();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EffectToCharacter(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData a1;
			checkType(l,2,out a1);
			// The character argument comes from slot 2 exactly as in CanEffectToCharacter, so a
			// script can test with that call and then apply with this one on the same object.
			self.EffectToCharacter(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EffectToMap(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			// Unlike EffectToCharacter, this takes a map position, read as a POINT from slot 2.
			self.EffectToMap(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AmplifyDamage(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData a1;
			checkType(l,2,out a1);
			// The AmplifyDamageInfo result is pushed with pushValue as a single value after the
			// flag.
			RogueLib.AmplifyDamageInfo ret=self.AmplifyDamage(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnEvent(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			Newtonsoft.Json.Linq.JToken a1;
			checkType(l,2,out a1);
			// OnEvent takes its event as a JToken at slot 2 and returns the call's result as the
			// second value.
			var ret=self.OnEvent(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcBasicDamageNum(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData a1;
			checkType(l,2,out a1);
			// CalcBasicDamageNum and CalcBasicDamage take the same CharacterData argument; this
			// one pushes its result with a var-typed return, the other returns a DamageInfo.
			var ret=self.CalcBasicDamageNum(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcBasicDamage(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData a1;
			checkType(l,2,out a1);
			RogueLib.DamageInfo ret=self.CalcBasicDamage(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CalcBasicDamage2(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData a1;
			checkType(l,2,out a1);
			// Identical binding to CalcBasicDamage apart from the method called; both push a
			// DamageInfo after the flag.
			RogueLib.DamageInfo ret=self.CalcBasicDamage2(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckOnRevenge(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData a1;
			checkType(l,2,out a1);
			RogueLib.Special a2;
			// A second Special is read from slot 3, so Lua passes the character first and the
			// other Special second.
			checkType(l,3,out a2);
			var ret=self.CheckOnRevenge(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetElement(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			// SetElement takes no arguments. The element string, by contrast, can be assigned
			// through the element property, and elementType only has a getter.
			self.SetElement();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Create_s(IntPtr l) {
		try {
			#region argument check
			
			System.String a1;
			// No checkSelf here: the static factory has no receiver, so its single string argument
			// sits in slot 1.
			checkType(l,1,out a1);


			#endregion

			// The factory's result is pushed as-is after the flag; Lua receives whatever Create
			// returns for that string.
			var ret=RogueLib.Special.Create(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rogue(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rogue);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rogue(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.RogueEngine v;
			checkType(l,2,out v);
			// Property setters read the new value from slot 2 and assign it straight to the
			// member. Each returns only the flag.
			self.rogue=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_map(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.map);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_map(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.MapManager v;
			checkType(l,2,out v);
			// The map property takes a RogueLib.MapManager. A value of another type makes
			// checkType throw, and the catch reports it.
			self.map=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_effect(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.effect);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_effect(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			GameEffectCreator v;
			checkType(l,2,out v);
			// Assigns the lowercase effect member, typed GameEffectCreator. The capitalised Effect
			// member below is a separate JToken-typed property with its own pair of callbacks.
			self.effect=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fromCharacter(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fromCharacter);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fromCharacter(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.CharacterData v;
			checkType(l,2,out v);
			// The fromCharacter setter accepts a CharacterData from slot 2, the same type the
			// damage and effect methods take as their argument.
			self.fromCharacter=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_param(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.param);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_param(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			Newtonsoft.Json.Linq.JToken v;
			checkType(l,2,out v);
			// Writes the param member directly. SetParam is a separate method reached through its
			// own callback.
			self.param=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pow(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pow(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// The Int32 setters, here and for turn, amount, rand, direct, maxHpRate, Prob,
			// HitRate, targetMaxHpRate and UsedEnemyNo, rely on checkType to convert the Lua
			// number in slot 2 to an int.
			self.pow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_turn(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.turn);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_turn(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.turn=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_amount(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.amount);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_amount(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.amount=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rand(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rand);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rand(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.rand=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_direct(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.direct);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_direct(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.direct=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maxHpRate(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.maxHpRate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maxHpRate(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.maxHpRate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_effectName(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.effectName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_effectName(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.effectName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_option(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.option);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_option(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			// option and effectName both take a string from slot 2 and assign it unchanged.
			self.option=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Effect(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Effect);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Effect(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			Newtonsoft.Json.Linq.JToken v;
			checkType(l,2,out v);
			self.Effect=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Prob(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Prob);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Prob(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Prob=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsArrow(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsArrow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsArrow(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// IsArrow is read as System.Boolean, so Lua must pass a boolean value for checkType to
			// accept it.
			self.IsArrow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_targetFang(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.targetFang);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_targetFang(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			MonsterFang v;
			checkType(l,2,out v);
			// targetFang takes a MonsterFang object from slot 2 through checkType.
			self.targetFang=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HitRate(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.HitRate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HitRate(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.HitRate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_targetMaxHpRate(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.targetMaxHpRate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_targetMaxHpRate(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.targetMaxHpRate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Scope(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			// Scope has no setter callback; Lua changes it only through the SetScope method.
			pushValue(l,self.Scope);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_skillType(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			// The enum is cast to int and pushed with pushEnum, so Lua receives a number rather
			// than an object. set_skillType reverses this with checkEnum.
			pushEnum(l,(int)self.skillType);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_skillType(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.AttackType v;
			// checkEnum converts the Lua value in slot 2 back to RogueLib.AttackType before it is
			// assigned.
			checkEnum(l,2,out v);
			self.skillType=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_element(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.element);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_element(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.element=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_elementType(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			// elementType is pushed as an int through pushEnum like skillType, but it has no
			// setter.
			pushEnum(l,(int)self.elementType);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Delay(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Delay);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UsedEnemyNo(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.UsedEnemyNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UsedEnemyNo(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.UsedEnemyNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Attribute(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Attribute);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Attribute(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			RogueLib.Special.PvpAttribute v;
			// The Attribute setter takes the nested type RogueLib.Special.PvpAttribute, read with
			// checkType.
			checkType(l,2,out v);
			self.Attribute=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsMagicCircle(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsMagicCircle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SpecialID(IntPtr l) {
		try {
			RogueLib.Special self=(RogueLib.Special)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SpecialID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Must run against a Lua state before scripts use RogueLib.Special. The addMember calls fill
	/// the table opened by getTypeTable, and createTypeMetatable finishes it.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.Special");
		// Method registrations pass only the delegate, so each is exposed under the callback's own
		// name.
		addMember(l,GetParamStringFromLua);
		addMember(l,SetParam);
		addMember(l,SetScope);
		addMember(l,GetSoundName);
		addMember(l,GetEffectName);
		addMember(l,SetFrom);
		addMember(l,ShowPath);
		addMember(l,Execute);
		addMember(l,CanEffectToCharacter);
		addMember(l,ShowEffect);
		addMember(l,BeforeExecute);
		addMember(l,AfterExecute);
		addMember(l,EffectToCharacter);
		addMember(l,EffectToMap);
		addMember(l,AmplifyDamage);
		addMember(l,OnEvent);
		addMember(l,CalcBasicDamageNum);
		addMember(l,CalcBasicDamage);
		addMember(l,CalcBasicDamage2);
		addMember(l,CheckOnRevenge);
		addMember(l,SetElement);
		// Registered alongside the instance methods, but Create_s reads its argument from slot 1
		// with no receiver, so scripts must call it without a self argument.
		addMember(l,Create_s);
		// Property registrations pair a Lua field name with its getter and setter callbacks; the
		// trailing true marks each as an instance member.
		addMember(l,"rogue",get_rogue,set_rogue,true);
		addMember(l,"map",get_map,set_map,true);
		addMember(l,"effect",get_effect,set_effect,true);
		addMember(l,"fromCharacter",get_fromCharacter,set_fromCharacter,true);
		addMember(l,"param",get_param,set_param,true);
		addMember(l,"pow",get_pow,set_pow,true);
		addMember(l,"turn",get_turn,set_turn,true);
		addMember(l,"amount",get_amount,set_amount,true);
		addMember(l,"rand",get_rand,set_rand,true);
		addMember(l,"direct",get_direct,set_direct,true);
		addMember(l,"maxHpRate",get_maxHpRate,set_maxHpRate,true);
		addMember(l,"effectName",get_effectName,set_effectName,true);
		addMember(l,"option",get_option,set_option,true);
		addMember(l,"Effect",get_Effect,set_Effect,true);
		addMember(l,"Prob",get_Prob,set_Prob,true);
		addMember(l,"IsArrow",get_IsArrow,set_IsArrow,true);
		addMember(l,"targetFang",get_targetFang,set_targetFang,true);
		addMember(l,"HitRate",get_HitRate,set_HitRate,true);
		addMember(l,"targetMaxHpRate",get_targetMaxHpRate,set_targetMaxHpRate,true);
		// A null setter makes the field read-only from Lua. Scope, elementType, Delay,
		// IsMagicCircle and SpecialID are registered this way.
		addMember(l,"Scope",get_Scope,null,true);
		addMember(l,"skillType",get_skillType,set_skillType,true);
		addMember(l,"element",get_element,set_element,true);
		addMember(l,"elementType",get_elementType,null,true);
		addMember(l,"Delay",get_Delay,null,true);
		addMember(l,"UsedEnemyNo",get_UsedEnemyNo,set_UsedEnemyNo,true);
		addMember(l,"Attribute",get_Attribute,set_Attribute,true);
		addMember(l,"IsMagicCircle",get_IsMagicCircle,null,true);
		addMember(l,"SpecialID",get_SpecialID,null,true);
		// Closes registration by binding constructor as the creation callback and tying the table
		// to typeof(RogueLib.Special).
		createTypeMetatable(l,constructor, typeof(RogueLib.Special));
	}
}
