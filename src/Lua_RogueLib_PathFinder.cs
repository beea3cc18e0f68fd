using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.PathFinder for Lua scripts. A ref argument comes back as an extra result.
/// </summary>
public class Lua_RogueLib_PathFinder : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			RogueLib.PathFinder o;
			o=new RogueLib.PathFinder();
			// Every binding pushes true before its results and counts it in the return value. On
			// an exception, error(l,e) produces the failure result instead.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindPath(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.Algorithm.AStar.GridData[,] a1;
			// Arguments start at index 2 because index 1 holds the instance that checkSelf read.
			checkType(l,2,out a1);
			RogueLib.POINT a2;
			checkType(l,3,out a2);
			RogueLib.POINT a3;
			checkType(l,4,out a3);
			System.Boolean a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			// The grid goes in by ref and the callee may replace it. Pushing it after the path
			// gives Lua the results ok, path, grid, and the count of 3 includes the flag.
			System.Collections.Generic.List<RogueLib.Algorithm.AStar.PathFinderNode> ret=self.FindPath(ref a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a1);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindPathForStraightlineDistance(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.Algorithm.AStar.GridData[,] a1;
			checkType(l,2,out a1);
			RogueLib.POINT a2;
			checkType(l,3,out a2);
			RogueLib.POINT a3;
			checkType(l,4,out a3);
			System.Boolean a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			// The grid comes back the same way as in FindPath, as a third value after the path.
			System.Collections.Generic.List<RogueLib.Algorithm.AStar.PathFinderNode> ret=self.FindPathForStraightlineDistance(ref a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a1);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindStraight(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			RogueLib.DIRECTION a2;
			checkEnum(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Boolean a4;
			checkType(l,5,out a4);
			RogueLib.PathFinder.Stepable a5;
			// The Lua function at index 6 becomes a Stepable delegate, so the search can call back
			// into Lua.
			LuaDelegation.checkDelegate(l,6,out a5);
			System.Collections.Generic.List<RogueLib.POINT> ret=self.FindStraight(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindAround(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			System.Predicate<RogueLib.PathFinder.P> a4;
			// The Lua function at index 5 becomes the Predicate that FindAround is given.
			LuaDelegation.checkDelegate(l,5,out a4);
			System.Collections.Generic.List<RogueLib.POINT> ret=self.FindAround(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindFill(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			RogueLib.PathFinder.Stepable a3;
			LuaDelegation.checkDelegate(l,4,out a3);
			System.Collections.Generic.List<RogueLib.POINT> ret=self.FindFill(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindNearest(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			System.Predicate<RogueLib.PathFinder.P> a4;
			LuaDelegation.checkDelegate(l,5,out a4);
			RogueLib.POINT ret=self.FindNearest(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FindOneWay2(IntPtr l) {
		try {
			RogueLib.PathFinder self=(RogueLib.PathFinder)checkSelf(l);
			RogueLib.POINT a1;
			checkType(l,2,out a1);
			RogueLib.DIRECTION a2;
			checkEnum(l,3,out a2);
			System.Collections.Generic.List<RogueLib.POINT> ret=self.FindOneWay2(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BLOCKED(IntPtr l) {
		try {
			pushValue(l,true);
			// This is a static read, so no checkSelf is done and no instance is needed.
			pushValue(l,RogueLib.PathFinder.BLOCKED);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.PathFinder");
		addMember(l,FindPath);
		addMember(l,FindPathForStraightlineDistance);
		addMember(l,FindStraight);
		addMember(l,FindAround);
		addMember(l,FindFill);
		addMember(l,FindNearest);
		addMember(l,FindOneWay2);
		// The null setter makes BLOCKED read-only from Lua, and false registers it as a static
		// member rather than an instance one.
		addMember(l,"BLOCKED",get_BLOCKED,null,false);
		// This must follow the addMember calls, which fill the table that getTypeTable opened, and
		// it installs constructor for the type.
		createTypeMetatable(l,constructor, typeof(RogueLib.PathFinder));
	}
}
