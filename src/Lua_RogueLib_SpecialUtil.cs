using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.SpecialUtil for Lua scripts: the specials made from skill data and their
/// effects. The generic copy helpers cannot be called from Lua and are left out.
/// </summary>
public class Lua_RogueLib_SpecialUtil : LuaObject {
	/// <summary>
	/// Lua builds an instance through this because reg passes it to createTypeMetatable. The flag
	/// is pushed before the new object, so the call yields two values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.SpecialUtil o;
			o=new RogueLib.SpecialUtil();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Static wrapper with no receiver, so arguments start at slot 1: the skill JSON first, then
	/// the character. Any exception from reading an argument or from the call itself ends in the
	/// catch and is reported through error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreatePassiveSpecial_s(IntPtr l) {
		try {
			Newtonsoft.Json.Linq.JToken a1;
			checkType(l,1,out a1);
			RogueLib.CharacterData a2;
			checkType(l,2,out a2);
			System.Collections.Generic.IEnumerable<RogueLib.Special> ret=RogueLib.SpecialUtil.CreatePassiveSpecial(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateSpecialFromSkillJson_s(IntPtr l) {
		try {
			Newtonsoft.Json.Linq.JToken a1;
			checkType(l,1,out a1);
			RogueLib.MapManager a2;
			checkType(l,2,out a2);
			// Both enum arguments (slots 3 and 5) are read with checkEnum, not checkType. Moving
			// an argument to another slot needs the matching reader.
			RogueLib.SpecialScope.TargetType a3;
			checkEnum(l,3,out a3);
			MonsterFang a4;
			checkType(l,4,out a4);
			RogueLib.AttackType a5;
			checkEnum(l,5,out a5);
			RogueLib.Special ret=RogueLib.SpecialUtil.CreateSpecialFromSkillJson(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TestEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.Single a3;
			checkType(l,3,out a3);
			System.String a4;
			checkType(l,4,out a4);
			System.Single ret=RogueLib.SpecialUtil.TestEffect(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Two overloads share this entry point, and the type of the second argument picks one of them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowJsonEffect_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The JToken form is tested first, so a call that fits both shapes reaches the JToken
			// overload and the string form is never tried.
			if(matchType(l,argc,1,typeof(RogueLib.SpecialScope),typeof(Newtonsoft.Json.Linq.JToken))){
				RogueLib.SpecialScope a1;
				checkType(l,1,out a1);
				Newtonsoft.Json.Linq.JToken a2;
				checkType(l,2,out a2);
				System.Single ret=RogueLib.SpecialUtil.ShowJsonEffect(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.SpecialScope),typeof(System.String))){
				RogueLib.SpecialScope a1;
				checkType(l,1,out a1);
				System.String a2;
				checkType(l,2,out a2);
				System.Single ret=RogueLib.SpecialUtil.ShowJsonEffect(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// When no branch matches, the wrapper does not throw. It returns false with a message
			// string as the second value.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowSelfEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			System.Single a4;
			checkType(l,4,out a4);
			System.Single ret=RogueLib.SpecialUtil.ShowSelfEffect(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowRotateEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.Int32 a3;
			checkType(l,3,out a3);
			System.Int32 a4;
			checkType(l,4,out a4);
			System.Single a5;
			checkType(l,5,out a5);
			System.String a6;
			checkType(l,6,out a6);
			System.Single a7;
			checkType(l,7,out a7);
			System.Single ret=RogueLib.SpecialUtil.ShowRotateEffect(a1,a2,a3,a4,a5,a6,a7);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowWaveEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.Single a3;
			checkType(l,3,out a3);
			System.String a4;
			checkType(l,4,out a4);
			System.Single a5;
			checkType(l,5,out a5);
			System.Single ret=RogueLib.SpecialUtil.ShowWaveEffect(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowThrowEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			System.Boolean a4;
			checkType(l,4,out a4);
			System.Single a5;
			checkType(l,5,out a5);
			System.String a6;
			checkType(l,6,out a6);
			System.Single a7;
			checkType(l,7,out a7);
			System.Single ret=RogueLib.SpecialUtil.ShowThrowEffect(a1,a2,a3,a4,a5,a6,a7);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowRoomEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.Single a3;
			checkType(l,3,out a3);
			System.String a4;
			checkType(l,4,out a4);
			System.Single a5;
			checkType(l,5,out a5);
			System.Single ret=RogueLib.SpecialUtil.ShowRoomEffect(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowAroundEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.Single a3;
			checkType(l,3,out a3);
			System.String a4;
			checkType(l,4,out a4);
			System.Single a5;
			checkType(l,5,out a5);
			System.Single ret=RogueLib.SpecialUtil.ShowAroundEffect(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowTeamWaveEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.Single a3;
			checkType(l,3,out a3);
			System.Int32 a4;
			checkType(l,4,out a4);
			System.String a5;
			checkType(l,5,out a5);
			System.Single a6;
			checkType(l,6,out a6);
			System.Single ret=RogueLib.SpecialUtil.ShowTeamWaveEffect(a1,a2,a3,a4,a5,a6);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowTeamRotateEffect_s(IntPtr l) {
		try {
			RogueLib.SpecialScope a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			System.Single a4;
			checkType(l,4,out a4);
			System.Single ret=RogueLib.SpecialUtil.ShowTeamRotateEffect(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// ShowEffect returns nothing, so only the success flag is pushed and the count is 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowEffect_s(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			System.Single a4;
			checkType(l,4,out a4);
			System.String a5;
			checkType(l,5,out a5);
			RogueLib.SpecialUtil.ShowEffect(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowFlashScreen_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			System.String a4;
			checkType(l,4,out a4);
			System.Single a5;
			checkType(l,5,out a5);
			RogueLib.SpecialUtil.ShowFlashScreen(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowMessage_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String[] a2;
			// checkParams gathers every argument from slot 2 onward into the array, so the message
			// lines are passed loose rather than as one table.
			checkParams(l,2,out a2);
			RogueLib.SpecialUtil.ShowMessage(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckNeedBrave_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			System.Boolean ret=RogueLib.SpecialUtil.CheckNeedBrave(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExecuteFloorDamageAndStatus_s(IntPtr l) {
		try {
			RogueLib.Special a1;
			checkType(l,1,out a1);
			RogueLib.Special a2;
			checkType(l,2,out a2);
			RogueLib.CharacterData a3;
			checkType(l,3,out a3);
			RogueLib.SpecialUtil.ExecuteFloorDamageAndStatus(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSpecialID_s(IntPtr l) {
		try {
			RogueLib.ELEMENT.TYPE a1;
			checkEnum(l,1,out a1);
			System.String ret=RogueLib.SpecialUtil.GetSpecialID(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Only members added between getTypeTable and createTypeMetatable can be reached from Lua
	/// under the "RogueLib.SpecialUtil" table. A new wrapper must be listed here too.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.SpecialUtil");
		addMember(l,CreatePassiveSpecial_s);
		addMember(l,CreateSpecialFromSkillJson_s);
		addMember(l,TestEffect_s);
		addMember(l,ShowJsonEffect_s);
		addMember(l,ShowSelfEffect_s);
		addMember(l,ShowRotateEffect_s);
		addMember(l,ShowWaveEffect_s);
		addMember(l,ShowThrowEffect_s);
		addMember(l,ShowRoomEffect_s);
		addMember(l,ShowAroundEffect_s);
		addMember(l,ShowTeamWaveEffect_s);
		addMember(l,ShowTeamRotateEffect_s);
		addMember(l,ShowEffect_s);
		addMember(l,ShowFlashScreen_s);
		addMember(l,ShowMessage_s);
		addMember(l,CheckNeedBrave_s);
		addMember(l,ExecuteFloorDamageAndStatus_s);
		addMember(l,GetSpecialID_s);
		// Passing constructor, rather than null, is what lets Lua create SpecialUtil instances.
		createTypeMetatable(l,constructor, typeof(RogueLib.SpecialUtil));
	}
}
