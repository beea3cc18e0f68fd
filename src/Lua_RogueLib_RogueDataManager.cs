using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.RogueDataManager for Lua scripts: its instance and the dungeon random.
/// </summary>
public class Lua_RogueLib_RogueDataManager : LuaObject {
	/// <summary>
	/// MonoPInvokeCallback lets this static method be handed to native Lua as a function pointer
	/// under AOT builds. The leading true tells the Lua side the call succeeded, and the object
	/// follows it, so 2 values are returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.RogueDataManager o;
			o=new RogueLib.RogueDataManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InitializeRandom(IntPtr l) {
		try {
			// Lua index 1 holds self, so the two Int32 arguments come from indices 2 and 3.
			RogueLib.RogueDataManager self=(RogueLib.RogueDataManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			RogueLib.Random.RandomXS ret=self.InitializeRandom(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.RogueDataManager.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Random(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,RogueLib.RogueDataManager.Random);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.RogueDataManager");
		addMember(l,InitializeRandom);
		// The final false registers Instance and Random as static members. The null setter leaves
		// both read-only from Lua.
		addMember(l,"Instance",get_Instance,null,false);
		addMember(l,"Random",get_Random,null,false);
		// This runs after every addMember so the type table is complete. MonoBehaviour is given as
		// the parent type for member lookup.
		createTypeMetatable(l,constructor, typeof(RogueLib.RogueDataManager),typeof(UnityEngine.MonoBehaviour));
	}
}
