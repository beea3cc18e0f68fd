using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds GameEffectCreator for Lua scripts: the effects made on a parent, the effect root,
/// the map or the UI root, and the cut-ins.
/// </summary>
public class Lua_GameEffectCreator : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			// Builds a new object on every call instead of going through GetInstance.
			GameEffectCreator o;
			o=new GameEffectCreator();
			// Every wrapper pushes true first as a success flag. The returned count includes it,
			// so here flag plus instance gives 2.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Any exception from argument checks or the call is handed to error(l,e), so it never
			// crosses the native callback boundary.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			GameEffectCreator ret=GameEffectCreator.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateEffectOnParent(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Stack slot 1 holds self, so argument matching starts at slot 2. Overloads are told
			// apart by argument count and types, and the form without a Vector3 is tried first.
			if(matchType(l,argc,2,typeof(System.String),typeof(UnityEngine.GameObject),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				UnityEngine.GameObject a2;
				checkType(l,3,out a2);
				System.Action<UnityEngine.GameObject> a3;
				LuaDelegation.checkDelegate(l,4,out a3);
				self.CreateEffectOnParent(a1,a2,a3);
				// CreateEffectOnParent returns nothing, so only the success flag goes back and the
				// count is 1.
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(System.String),typeof(UnityEngine.GameObject),typeof(UnityEngine.Vector3),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				UnityEngine.GameObject a2;
				checkType(l,3,out a2);
				UnityEngine.Vector3 a3;
				checkValueType(l,4,out a3);
				System.Action<UnityEngine.GameObject> a4;
				LuaDelegation.checkDelegate(l,5,out a4);
				self.CreateEffectOnParent(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			// When no signature matches, this returns false plus a message instead of raising an
			// error, so Lua callers must check the first result.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateEffectOnEffectRoot(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(System.String),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Action<UnityEngine.GameObject> a2;
				LuaDelegation.checkDelegate(l,3,out a2);
				self.CreateEffectOnEffectRoot(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(System.String),typeof(UnityEngine.Vector3),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				UnityEngine.Vector3 a2;
				checkValueType(l,3,out a2);
				System.Action<UnityEngine.GameObject> a3;
				LuaDelegation.checkDelegate(l,4,out a3);
				self.CreateEffectOnEffectRoot(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateEffectOnMapRoot(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Map-root overloads take two ints after the name. The Vector3 form inserts it at slot
			// 5 and moves the callback to slot 6.
			if(matchType(l,argc,2,typeof(System.String),typeof(System.Int32),typeof(System.Int32),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				System.Action<UnityEngine.GameObject> a4;
				LuaDelegation.checkDelegate(l,5,out a4);
				self.CreateEffectOnMapRoot(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(System.String),typeof(System.Int32),typeof(System.Int32),typeof(UnityEngine.Vector3),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				UnityEngine.Vector3 a4;
				checkValueType(l,5,out a4);
				System.Action<UnityEngine.GameObject> a5;
				LuaDelegation.checkDelegate(l,6,out a5);
				self.CreateEffectOnMapRoot(a1,a2,a3,a4,a5);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateEffectOnUIRoot(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(System.String),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Action<UnityEngine.GameObject> a2;
				LuaDelegation.checkDelegate(l,3,out a2);
				self.CreateEffectOnUIRoot(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(System.String),typeof(UnityEngine.Vector3),typeof(System.Action<UnityEngine.GameObject>))){
				GameEffectCreator self=(GameEffectCreator)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				UnityEngine.Vector3 a2;
				checkValueType(l,3,out a2);
				System.Action<UnityEngine.GameObject> a3;
				LuaDelegation.checkDelegate(l,4,out a3);
				self.CreateEffectOnUIRoot(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeArrow(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			// The float result is pushed after the flag, so Lua receives two values: true and the
			// number.
			System.Single ret=self.MakeArrow(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeCutinFloorStart(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.MakeCutinFloorStart(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeItemThrow(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			System.Single ret=self.MakeItemThrow(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeDungeonOut(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			self.MakeDungeonOut();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakePickupGold(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			UnityEngine.GameObject a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.MakePickupGold(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeFadeOut(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			self.MakeFadeOut();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeSkillCutin(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.MakeSkillCutin(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeSkillCutinPVP(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.MakeSkillCutinPVP(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Delay(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			System.Action a2;
			// Delay takes a callback with no arguments, unlike the GameObject callbacks taken by
			// the CreateEffect methods.
			LuaDelegation.checkDelegate(l,3,out a2);
			self.Delay(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeNewRoom(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			System.Int32 a6;
			checkType(l,7,out a6);
			System.Single ret=self.MakeNewRoom(a1,a2,a3,a4,a5,a6);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MakeDropFang(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			UnityEngine.GameObject a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			self.MakeDropFang(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_gameManager(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.gameManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_gameManager(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			GameManager v;
			checkType(l,2,out v);
			self.gameManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TextBakingCamera(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TextBakingCamera);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TextBakingCamera(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			UnityEngine.Camera v;
			checkType(l,2,out v);
			self.TextBakingCamera=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_m_srcEffects(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.m_srcEffects);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_m_srcEffects(IntPtr l) {
		try {
			GameEffectCreator self=(GameEffectCreator)checkSelf(l);
			System.Collections.Generic.Dictionary<System.String,UnityEngine.GameObject> v;
			checkType(l,2,out v);
			// Replaces the whole dictionary reference; entries from the previous map are not
			// merged.
			self.m_srcEffects=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Must run before Lua touches GameEffectCreator, since this is where every wrapper below gets
	/// its name in the type table.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameEffectCreator");
		addMember(l,GetInstance_s);
		addMember(l,CreateEffectOnParent);
		addMember(l,CreateEffectOnEffectRoot);
		addMember(l,CreateEffectOnMapRoot);
		addMember(l,CreateEffectOnUIRoot);
		addMember(l,MakeArrow);
		addMember(l,MakeCutinFloorStart);
		addMember(l,MakeItemThrow);
		addMember(l,MakeDungeonOut);
		addMember(l,MakePickupGold);
		addMember(l,MakeFadeOut);
		addMember(l,MakeSkillCutin);
		addMember(l,MakeSkillCutinPVP);
		addMember(l,Delay);
		addMember(l,MakeNewRoom);
		addMember(l,MakeDropFang);
		// The trailing true registers these as instance properties, so reading or assigning them
		// from Lua goes through the get_ and set_ wrappers.
		addMember(l,"gameManager",get_gameManager,set_gameManager,true);
		addMember(l,"TextBakingCamera",get_TextBakingCamera,set_TextBakingCamera,true);
		addMember(l,"m_srcEffects",get_m_srcEffects,set_m_srcEffects,true);
		// Finishes the type table begun by getTypeTable, registering constructor and naming
		// MonoSingleton<GameEffectCreator> as the parent type, so members not listed above are
		// looked up through that base.
		createTypeMetatable(l,constructor, typeof(GameEffectCreator),typeof(MonoSingleton<GameEffectCreator>));
	}
}
