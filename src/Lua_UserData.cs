/*
 * Lets Lua scripts use UserData through SLua. Each static int method here is a Lua-callable
 * function: it reads its receiver and arguments off the Lua stack, calls the matching UserData
 * member, and on success pushes a leading true followed by any result. The return value is the
 * count of values it pushed. Method wrappers, property getters and setters, and the static
 * accessors all follow that shape. Each wraps its body in try/catch so a failure goes to SLua's
 * error helper. reg ties the wrappers together: it opens the UserData type table, adds each
 * wrapper, then builds the metatable with the singleton base type as parent.
 */
using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// The class keeps no fields of its own. Every wrapper is static and, where it needs an instance,
/// takes the UserData object from stack index 1 on each call, so no wrapper is bound to one
/// particular instance.
/// </summary>
public class Lua_UserData : SLua.LuaObject {
	/// <summary>
	/// The parameterless constructor does nothing. No wrapper reads instance state of this class,
	/// so creating one has no effect on the bindings.
	/// </summary>
	public Lua_UserData() {}
	/// <summary>
	/// This is the zero-argument method shape. checkSelf casts stack index 1 to UserData; a Lua
	/// call written as ud:CallSetEquipFangsApi() puts ud there. Since the target returns nothing,
	/// only the success flag is pushed, which is why the count returned is 1 and not 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CallSetEquipFangsApi(System.IntPtr l) {
		// Any exception from the self cast, the argument reads or the UserData call lands in the
		// catch. No managed exception then unwinds through the native Lua frames that invoked this
		// callback; the same guard surrounds every wrapper in the class.
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			self.CallSetEquipFangsApi();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			// The value returned by error(l,e) becomes this function's result count, so the
			// failure path reports through SLua's error helper instead of the pushed-true path
			// above.
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This wrapper has the same zero-argument shape. Whatever Clear resets is visible to Lua at
	/// once through the property getters registered in reg, because those getters read the live
	/// object on each access and cache nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Clear(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			self.Clear();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is the first wrapper that returns a value. The string sits at index 2, and two values
	/// go back: the success flag, then the boolean. A Lua caller therefore receives (true, result),
	/// and the literal 2 must stay in step with the number of pushValue calls.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsServerAfter(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			// Argument indices start at 2 because index 1 is taken by the receiver. In
			// ud:IsServerAfter(s), s is read from index 2 into a1.
			SLua.LuaObject.checkType(l,2,out a1);
			System.Boolean ret=self.IsServerAfter(a1);
			SLua.LuaObject.pushValue(l,true);
			// The boolean goes on top of the success flag. Reversing these two pushes would swap
			// the order in which the caller receives them.
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateEmerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			Newtonsoft.Json.Linq.JToken a1;
			SLua.LuaObject.checkType(l,2,out a1);
			// Only the success flag comes back. Any change UpdateEmerald makes is seen in Lua
			// through the Emerald, FreeEmerald and PaidEmerald getters, not through a return
			// value.
			self.UpdateEmerald(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Init(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			Newtonsoft.Json.Linq.JToken a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.Init(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Update(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			Newtonsoft.Json.Linq.JToken a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.Update(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Index 2 is read through SLua.LuaDelegation.checkDelegate, not checkType. That turns a Lua
	/// function into a System.Action that SavePref can keep and invoke later. Only the success flag
	/// returns here, so any completion signal reaches Lua through that callback, if SavePref calls
	/// it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SavePref(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Action a1;
			// A Lua function passed at index 2 becomes a1. Whatever SavePref does with a1 runs the
			// Lua function from C#, possibly after this wrapper has already returned.
			SLua.LuaDelegation.checkDelegate(l,2,out a1);
			self.SavePref(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The id is read as Int64, unlike FindFangByCardIds, which takes an Int32. Whatever
	/// FindFangById returns is pushed as the second result without any check, so a failed lookup
	/// reaches Lua as whatever value FindFangById returns for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FindFangById(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int64 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			MonsterFang ret=self.FindFangById(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 goes in and a List&lt;MonsterFang&gt; comes out. pushValue hands the list object to
	/// Lua as a single value after the flag, so a caller gets exactly two results whatever the list
	/// length is.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FindFangByCardIds(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Collections.Generic.List<MonsterFang> ret=self.FindFangByCardIds(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int64 id goes in and an Int32 index comes out. The index is pushed untouched, so whatever
	/// value FindFangIndexById uses for a missing fang reaches Lua unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FindFangIndexById(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int64 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 ret=self.FindFangIndexById(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is the first of three overloaded wrappers. A single Lua name covers two C# overloads,
	/// and the wrapper picks one by testing the argument at index 2 at run time.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsFangEquiped(System.IntPtr l) {
		try {
			// argc counts every value on the stack, receiver included. ud:IsFangEquiped(3) gives
			// argc 2, with the 3 at index 2.
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// The Int32 test runs first, so a value that passes both type tests always takes this
			// branch. Reordering the two tests would change which overload such values reach.
			if(matchType(l,argc,2,typeof(System.Int32))){
				// Inside these branches, checkSelf, checkType, pushValue and error are written
				// without a prefix. They resolve to the members inherited from SLua.LuaObject, the
				// same ones the other wrappers call by full name.
				UserData self=(UserData)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.IsFangEquiped(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(MonsterFang))){
				UserData self=(UserData)checkSelf(l);
				MonsterFang a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.IsFangEquiped(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// This is reached when neither test passes, for example ud:IsFangEquiped("abc"). The
			// wrapper throws nothing: it returns two values like the success path, but with false
			// and a message, so a Lua caller must check the first value to tell the two apart.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}

	/// <summary>
	/// This uses the same two-overload dispatch as IsFangEquiped, routed to IsPVPFangEquiped. A
	/// change to the type order or the fallback in one of the three sibling wrappers should be
	/// repeated in the others to keep their behaviour alike.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsPVPFangEquiped(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// The Int32 test again comes before the MonsterFang test. With ud:IsPVPFangEquiped(5),
			// argc is 2, index 2 holds 5, and this branch runs.
			if(matchType(l,argc,2,typeof(System.Int32))){
				UserData self=(UserData)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.IsPVPFangEquiped(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(MonsterFang))){
				UserData self=(UserData)checkSelf(l);
				MonsterFang a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.IsPVPFangEquiped(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// For an unmatched argument, the result is false plus the message, the same two values
			// the IsFangEquiped fallback produces.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}

	/// <summary>
	/// This is the third wrapper with the same dispatch, here routed to IsFriendFangEquiped. Only
	/// the target method differs from the two wrappers above.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsFriendFangEquiped(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(System.Int32))){
				UserData self=(UserData)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.IsFriendFangEquiped(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(MonsterFang))){
				UserData self=(UserData)checkSelf(l);
				MonsterFang a1;
				checkType(l,2,out a1);
				System.Boolean ret=self.IsFriendFangEquiped(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// When no overload fits, the caller receives false and a message instead of an
			// exception, exactly as in the two sibling wrappers.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;IEnumerable&lt;MonsterFang&gt;&gt; reads index 2 against the
	/// interface type, not a concrete collection. The MonsterFang[] that UpdateFangs returns is
	/// pushed as one array value after the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.IEnumerable<MonsterFang> a1;
			SLua.LuaObject.checkType<System.Collections.Generic.IEnumerable<MonsterFang>>(l,2,out a1);
			MonsterFang[] ret=self.UpdateFangs(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads two Int32 arguments, from indices 2 and 3, in that order. ud:IsNewDungeon(4, 7)
	/// puts 4 in a1 and 7 in a2, then calls IsNewDungeon(4, 7). Swapping the two checkType calls
	/// would swap the arguments.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsNewDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l,3,out a2);
			System.Boolean ret=self.IsNewDungeon(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Sort accepts either a SortOption or a string, and SortOption is tested first. Both matched
	/// branches return only the success flag because Sort returns void. The unmatched path returns
	/// two values, false and a message, so on failure Lua sees a different result count than on
	/// success.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Sort(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// A value at index 2 that passes the SortOption test never reaches the string branch
			// below, even if it would also pass that test.
			if(matchType(l,argc,2,typeof(SortOption))){
				UserData self=(UserData)checkSelf(l);
				SortOption a1;
				checkType(l,2,out a1);
				self.Sort(a1);
				pushValue(l,true);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string))){
				UserData self=(UserData)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				self.Sort(a1);
				pushValue(l,true);
				return 1;
			}
			// Unlike the success branches above, this fallback returns 2 and not 1, so a caller
			// that reads only the first result still sees false.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}

	/// <summary>
	/// This takes no arguments. The SortOption from GetLastSortOption is pushed as the second
	/// result, so Lua can read back what the last sort used.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetLastSortOption(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SortOption ret=self.GetLastSortOption();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A string key at index 2 selects which stored SortOption is returned. SetSortOption below
	/// takes the same kind of key as its first argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetSortOption(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l,2,out a1);
			SortOption ret=self.GetSortOption(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Two arguments are read: the key from index 2 and the SortOption from index 3.
	/// ud:SetSortOption(key, opt) stores opt under key, and a later GetSortOption(key) call goes to
	/// the same UserData instance.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetSortOption(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l,2,out a1);
			SortOption a2;
			SLua.LuaObject.checkType(l,3,out a2);
			self.SetSortOption(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This takes no arguments and returns the List&lt;UserData.Present&gt; that UnreadPresents
	/// builds. ReadDonePresents below has the same shape and the same element type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UnreadPresents(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<UserData.Present> ret=self.UnreadPresents();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// ReadDonePresents mirrors UnreadPresents. The list it produces is pushed as one value, and
	/// the wrapper adds no filtering of its own.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ReadDonePresents(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<UserData.Present> ret=self.ReadDonePresents();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 selects the event dungeon. The UserData.EventDungeon result, whatever
	/// FindEnabledEventDungeon yields for an unknown id, is passed straight to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FindEnabledEventDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			UserData.EventDungeon ret=self.FindEnabledEventDungeon(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A string key from index 2 looks up a UserData.TimeTable. GetTimeTableContent and
	/// GetTimeTableContentWithPrefix below take the same kind of key.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FindTimeTable(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l,2,out a1);
			UserData.TimeTable ret=self.FindTimeTable(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This uses the same string key as FindTimeTable but returns a single string, pushed unchanged
	/// after the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetTimeTableContent(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.String ret=self.GetTimeTableContent(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This returns a string[] instead of one string. The array is pushed as one value, so the
	/// caller still receives exactly two results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetTimeTableContentWithPrefix(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.String[] ret=self.GetTimeTableContentWithPrefix(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is a no-argument predicate. The boolean IsRyujinFesta computes is the second result;
	/// the wrapper adds no state of its own.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsRyujinFesta(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean ret=self.IsRyujinFesta();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is another no-argument predicate. The caller receives (true, CheckVersion()) unless the
	/// call throws, in which case the catch handles it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CheckVersion(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean ret=self.CheckVersion();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;MonsterFang&gt; reads index 2 as a MonsterFang object. The boolean
	/// from FangIsLimitBreakReady is returned as the second value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FangIsLimitBreakReady(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			MonsterFang a1;
			SLua.LuaObject.checkType<MonsterFang>(l,2,out a1);
			System.Boolean ret=self.FangIsLimitBreakReady(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 item id from index 2 goes in, and a UserData.StackItem comes out. StackItems below
	/// exposes the dictionary that such ids can key into.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FindStackItemById(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			UserData.StackItem ret=self.FindStackItemById(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This takes a UserData.StackItem object from index 2 through the generic checkType. Nothing
	/// is returned besides the flag, so Lua reads any effect back through FindStackItemById or
	/// StackItems.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateStackItem(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.StackItem a1;
			SLua.LuaObject.checkType<UserData.StackItem>(l,2,out a1);
			self.UpdateStackItem(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads two Int32 values, from index 2 and then index 3. ud:IsMissionAchieved(1, 2) calls
	/// IsMissionAchieved(1, 2) with the arguments in that order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsMissionAchieved(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l,3,out a2);
			System.Boolean ret=self.IsMissionAchieved(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This takes a UserData.Mission object from index 2. The wrapper returns only the flag; the
	/// Missions property below exposes the list such objects live in.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int AchieveMission(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.Mission a1;
			SLua.LuaObject.checkType<UserData.Mission>(l,2,out a1);
			self.AchieveMission(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads a StackItem from index 2 and a Boolean from index 3, then returns the
	/// IObservable&lt;bool&gt; from UseItem as the second value. Nothing here subscribes to it; any
	/// subscription is left to the Lua side or to whoever it passes the observable to.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UseItem(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.StackItem a1;
			SLua.LuaObject.checkType<UserData.StackItem>(l,2,out a1);
			System.Boolean a2;
			SLua.LuaObject.checkType(l,3,out a2);
			// The observable is created here but not started by this wrapper, so what it
			// eventually yields depends on UseItem and on later subscribers.
			System.IObservable<System.Boolean> ret=self.UseItem(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A string key from index 2 goes in, and an Int32 comes out. IncreaseStat and UpdateStat below
	/// change the values this reads, and the Stat property exposes the dictionary as a whole.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetStatNum(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 ret=self.GetStatNum(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads a string key from index 2 and an Int32 amount from index 3. ud:IncreaseStat(key,
	/// 5) calls IncreaseStat(key, 5); only the success flag comes back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IncreaseStat(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l,3,out a2);
			self.IncreaseStat(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads a jagged Int32[][] from index 2 through checkArray, which builds the nested
	/// arrays from the Lua value. The wrapper does not check the inner array lengths; that is left
	/// to UpdateStat.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateStat(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32[][] a1;
			SLua.LuaObject.checkArray(l,2,out a1);
			self.UpdateStat(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The Boolean parameter is named any_return. It is read from index 2 and passed through, and
	/// the boolean result follows the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ValidateFangCount(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean any_return;
			SLua.LuaObject.checkType(l,2,out any_return);
			System.Boolean ret=self.ValidateFangCount(any_return);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads a Boolean from index 2 and returns only the flag. UpdateFriendFangs and
	/// SaveFriendFangs below work on the same friend fang data.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int AutoEquipFriendFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			SLua.LuaObject.checkType(l,2,out a1);
			self.AutoEquipFriendFangs(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is a zero-argument call with a flag-only result, like Clear.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateFriendFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			self.UpdateFriendFangs();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is a zero-argument call that returns an IObservable&lt;UniRx.Unit&gt;. As with UseItem,
	/// the wrapper only pushes the observable and does not subscribe to it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SaveFriendFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.IObservable<UniRx.Unit> ret=self.SaveFriendFangs();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 amount from index 2 goes in and a boolean comes out. The Emerald, FreeEmerald and
	/// PaidEmerald properties expose the values that check is made against.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int HasEmerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Boolean ret=self.HasEmerald(a1);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads three arguments: Int32 from index 2, Int32 from index 3 and MonsterFang from
	/// index 4. ud:UpdateEquipFangSet(0, 2, fang) calls UpdateEquipFangSet(0, 2, fang), and only
	/// the success flag is returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateEquipFangSet(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l,3,out a2);
			MonsterFang a3;
			// The generic checkType<MonsterFang> reads the fang object from the fourth stack slot,
			// after the receiver and the two integers.
			SLua.LuaObject.checkType<MonsterFang>(l,4,out a3);
			self.UpdateEquipFangSet(a1,a2,a3);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This static entry reads nothing from the stack and never calls checkSelf, so it needs no
	/// UserData receiver. The instance from UserData.GetUserDataInstance is pushed after the flag,
	/// which gives Lua a way to obtain the object the other wrappers expect at index 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetUserDataInstance_s(System.IntPtr l) {
		try {
			UserData ret=UserData.GetUserDataInstance();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This static getter reads UserData.MAX_FANG_SET and calls no checkSelf. reg registers it with
	/// a null setter and the flag false, so it is the only property here that doesn't take an
	/// instance.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_MAX_FANG_SET(System.IntPtr l) {
		try {
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,UserData.MAX_FANG_SET);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is the getter shape used by every property below. It reads the live value from self and
	/// pushes (true, value). Nothing is cached, so each Lua read sees the current C# value,
	/// including changes made by C# code after the previous read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Id(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Id);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This is the setter shape. The new value is at index 2 because the object occupies index 1.
	/// The value is assigned to the property and only the success flag is returned, so the count is
	/// 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Id(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Id=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// UserCode is an Int32 exposed for reading; set_UserCode below writes it with the same setter
	/// shape.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UserCode(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.UserCode);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 read from index 2 replaces UserCode. Any validation of the value would have to be
	/// in the UserData property, since this wrapper adds none.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_UserCode(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.UserCode=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Name is a string and is pushed as is. Its setter reads a System.String from index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Name(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Name);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The string from index 2 is assigned directly to Name.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Name(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Name=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// InviteId is read here as a string. The related InviteInfo object is exposed separately
	/// further down.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_InviteId(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.InviteId);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The string at index 2 replaces InviteId. InviteInfo is not touched by this wrapper.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_InviteId(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.InviteId=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// SecretCode is a string property with both a getter and a setter registered, so Lua can read
	/// and assign it like any other member listed in reg.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_SecretCode(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.SecretCode);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The string from index 2 is assigned to SecretCode with no extra step in this wrapper.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_SecretCode(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.SecretCode=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Role is exposed as a string with a read/write pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Role(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Role);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The string from index 2 becomes Role.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Role(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Role=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Gold is an Int32 and is pushed after the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Gold(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Gold);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 overwrites Gold.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Gold(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Gold=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Emerald, FreeEmerald and PaidEmerald each have a separate getter and setter pair here.
	/// UpdateEmerald above is the method route that takes JSON for them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Emerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Emerald);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This assigns only Emerald. Any link between it and FreeEmerald or PaidEmerald would have to
	/// live in UserData itself, because this wrapper sets a single property.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Emerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Emerald=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// FreeEmerald is read independently of Emerald.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FreeEmerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.FreeEmerald);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces FreeEmerald alone.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_FreeEmerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.FreeEmerald=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// PaidEmerald is read independently of Emerald.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_PaidEmerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.PaidEmerald);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces PaidEmerald alone.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_PaidEmerald(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.PaidEmerald=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Scale is an Int32 with a standard getter and setter pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Scale(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Scale);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 is assigned to Scale.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Scale(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Scale=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// ClearDungeon is one of five Int32 progress fields, exposed with NewClearDungeon,
	/// NewClearArea, StoryClearDungeon and StoryClearArea. Each has its own pair, and none of the
	/// wrappers updates another.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ClearDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.ClearDungeon);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This writes only ClearDungeon, taking the Int32 from index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ClearDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.ClearDungeon=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// NewClearDungeon is read on its own, separately from ClearDungeon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_NewClearDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.NewClearDungeon);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces NewClearDungeon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_NewClearDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.NewClearDungeon=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// NewClearArea is read on its own.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_NewClearArea(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.NewClearArea);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces NewClearArea.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_NewClearArea(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.NewClearArea=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// StoryClearDungeon is read on its own.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StoryClearDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.StoryClearDungeon);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces StoryClearDungeon.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StoryClearDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.StoryClearDungeon=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// StoryClearArea is read on its own.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StoryClearArea(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.StoryClearArea);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces StoryClearArea.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StoryClearArea(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.StoryClearArea=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// WarehouseMax, MonsterBoxMax and BagItemMax are three Int32 capacity values, each with a
	/// read/write pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_WarehouseMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.WarehouseMax);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces WarehouseMax.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_WarehouseMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.WarehouseMax=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// MonsterBoxMax is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_MonsterBoxMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.MonsterBoxMax);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces MonsterBoxMax.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_MonsterBoxMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.MonsterBoxMax=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// BagItemMax is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_BagItemMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.BagItemMax);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces BagItemMax.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_BagItemMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.BagItemMax=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Stamina is the stored Int32. StaminaNow and StaminaRestSeconds near the end are separate
	/// read-only getters, so reading Stamina here does not go through them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Stamina(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Stamina);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces Stamina. LastStaminaChangedAt has its own setter and is not
	/// changed here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Stamina(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Stamina=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// StaminaMax is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StaminaMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.StaminaMax);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces StaminaMax.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StaminaMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.StaminaMax=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// CostMax is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CostMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.CostMax);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces CostMax.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CostMax(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.CostMax=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// HouseLevel, HouseImage and HouseImagePrev are three Int32 values with separate pairs.
	/// Writing one through these wrappers leaves the others as they were.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_HouseLevel(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.HouseLevel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces HouseLevel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_HouseLevel(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.HouseLevel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// HouseImage is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_HouseImage(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.HouseImage);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces HouseImage; HouseImagePrev is not updated by this wrapper.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_HouseImage(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.HouseImage=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// HouseImagePrev is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_HouseImagePrev(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.HouseImagePrev);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces HouseImagePrev.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_HouseImagePrev(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.HouseImagePrev=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Exp, CurExpTotal and NextExpTotal are each exposed as an Int32 pair. The wrappers compute
	/// nothing between them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Exp(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Exp);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces Exp.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Exp(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Exp=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// CurExpTotal is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CurExpTotal(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.CurExpTotal);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces CurExpTotal.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CurExpTotal(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.CurExpTotal=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// NextExpTotal is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_NextExpTotal(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.NextExpTotal);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces NextExpTotal.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_NextExpTotal(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.NextExpTotal=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// NewDungeon is a Boolean property, separate from the IsNewDungeon(int, int) method wrapped
	/// above.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_NewDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.NewDungeon);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This reads a Boolean from index 2, not an Int32 like most setters here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_NewDungeon(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.NewDungeon=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// LastStaminaChangedAt is a System.DateTime, pushed as one value after the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LastStaminaChangedAt(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.LastStaminaChangedAt);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// DateTime is a struct, so the setter reads it with checkValueType instead of checkType.
	/// TimeDiff and RateUpDisabledAt use the same call for their struct values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LastStaminaChangedAt(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.DateTime v;
			// checkValueType fills v from index 2 for the struct type, and v is then assigned to
			// the property.
			SLua.LuaObject.checkValueType(l,2,out v);
			self.LastStaminaChangedAt=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// TimeTravel is a Boolean pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_TimeTravel(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.TimeTravel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A Boolean from index 2 replaces TimeTravel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_TimeTravel(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.TimeTravel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// TimeDiff is a System.TimeSpan.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_TimeDiff(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.TimeDiff);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// TimeSpan is a struct, so checkValueType reads it, as with the DateTime setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_TimeDiff(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.TimeSpan v;
			SLua.LuaObject.checkValueType(l,2,out v);
			self.TimeDiff=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// AreaNo and DungeonNo are two Int32 pairs, each written independently.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_AreaNo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.AreaNo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces AreaNo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_AreaNo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.AreaNo=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// DungeonNo is read as an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_DungeonNo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.DungeonNo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces DungeonNo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_DungeonNo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.DungeonNo=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Pref holds a JToken. SavePref above is the method that takes a callback, while this pair
	/// only reads and replaces the token.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Pref(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Pref);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The JToken from index 2 replaces Pref. Assigning it here does not call SavePref.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Pref(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			Newtonsoft.Json.Linq.JToken v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Pref=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Presents is the whole List&lt;UserData.Present&gt;. UnreadPresents and ReadDonePresents
	/// return separate lists built by UserData.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Presents(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Presents);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Whatever list checkType produces from index 2 is assigned as the new Presents.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Presents(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<UserData.Present> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Presents=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Event is a UserData.EventInfo object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Event(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Event);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserData.EventInfo&gt; reads index 2 before assigning it to Event.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Event(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.EventInfo v;
			SLua.LuaObject.checkType<UserData.EventInfo>(l,2,out v);
			self.Event=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// TimeTables is the List&lt;UserData.TimeTable&gt; that the FindTimeTable and
	/// GetTimeTableContent wrappers work from.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_TimeTables(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.TimeTables);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This replaces the whole TimeTables list with the value from index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_TimeTables(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<UserData.TimeTable> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.TimeTables=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// EquipFangs is a MonsterFang array.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_EquipFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.EquipFangs);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Arrays are read with checkArray, as in UpdateStat, RateUpTypes, FriendParties and the other
	/// array setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_EquipFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			MonsterFang[] v;
			SLua.LuaObject.checkArray(l,2,out v);
			self.EquipFangs=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// EquipFangSets is a List of List&lt;MonsterFang&gt;. CurrentEquipFangSet, further down, is
	/// the Int32 paired with it, and MAX_FANG_SET is the static constant.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_EquipFangSets(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.EquipFangSets);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The nested list from index 2 replaces EquipFangSets. The wrapper checks neither its length
	/// against MAX_FANG_SET nor its relation to CurrentEquipFangSet.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_EquipFangSets(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<System.Collections.Generic.List<MonsterFang>> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.EquipFangSets=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// InviteInfo is a UserData.InviteInfoData object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_InviteInfo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.InviteInfo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserData.InviteInfoData&gt; reads index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_InviteInfo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.InviteInfoData v;
			SLua.LuaObject.checkType<UserData.InviteInfoData>(l,2,out v);
			self.InviteInfo=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Settings is a UserData.SettingsData object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Settings(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Settings);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserData.SettingsData&gt; reads index 2 before the assignment.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Settings(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.SettingsData v;
			SLua.LuaObject.checkType<UserData.SettingsData>(l,2,out v);
			self.Settings=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Trophy is a UserData.TrophyData object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Trophy(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Trophy);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserData.TrophyData&gt; reads index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Trophy(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.TrophyData v;
			SLua.LuaObject.checkType<UserData.TrophyData>(l,2,out v);
			self.Trophy=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// StackItems is a Dictionary&lt;Int32, UserData.StackItem&gt;, the collection that
	/// FindStackItemById and UpdateStackItem relate to.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StackItems(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.StackItems);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This replaces the entire dictionary with the one read from index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StackItems(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,UserData.StackItem> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.StackItems=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Missions is a List&lt;UserData.Mission&gt;, separate from the IsMissionAchieved and
	/// AchieveMission methods.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Missions(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Missions);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The list from index 2 replaces Missions.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Missions(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<UserData.Mission> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Missions=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// PackNo is an Int32 pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_PackNo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.PackNo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces PackNo.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_PackNo(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.PackNo=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// CustomButtons is a JToken, like Pref.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CustomButtons(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.CustomButtons);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The JToken from index 2 replaces CustomButtons.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CustomButtons(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			Newtonsoft.Json.Linq.JToken v;
			SLua.LuaObject.checkType(l,2,out v);
			self.CustomButtons=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Pvp is a UserPvp object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Pvp(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Pvp);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserPvp&gt; reads index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Pvp(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserPvp v;
			SLua.LuaObject.checkType<UserPvp>(l,2,out v);
			self.Pvp=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// RateUpType and RateUpDesc are strings, RateUpTypes is a string array and RateUpDisabledAt is
	/// a DateTime. The four have separate pairs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RateUpType(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.RateUpType);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A string from index 2 replaces RateUpType.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RateUpType(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.RateUpType=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// RateUpDesc is read as a string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RateUpDesc(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.RateUpDesc);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A string from index 2 replaces RateUpDesc.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RateUpDesc(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.RateUpDesc=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// RateUpTypes is a string[] pushed as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RateUpTypes(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.RateUpTypes);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The string array is read with checkArray.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RateUpTypes(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String[] v;
			SLua.LuaObject.checkArray(l,2,out v);
			self.RateUpTypes=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// RateUpDisabledAt is a DateTime.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RateUpDisabledAt(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.RateUpDisabledAt);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// DateTime is read with checkValueType, as in set_LastStaminaChangedAt.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_RateUpDisabledAt(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.DateTime v;
			SLua.LuaObject.checkValueType(l,2,out v);
			self.RateUpDisabledAt=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// QuestSummary is a UserData.QuestSummaryClass. QuestChanged below is a separate Boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_QuestSummary(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.QuestSummary);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserData.QuestSummaryClass&gt; reads index 2; QuestChanged is left
	/// as it is.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_QuestSummary(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.QuestSummaryClass v;
			SLua.LuaObject.checkType<UserData.QuestSummaryClass>(l,2,out v);
			self.QuestSummary=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// FriendSummary is a UserData.FriendSummaryClass.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FriendSummary(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.FriendSummary);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserData.FriendSummaryClass&gt; reads index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_FriendSummary(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserData.FriendSummaryClass v;
			SLua.LuaObject.checkType<UserData.FriendSummaryClass>(l,2,out v);
			self.FriendSummary=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// QuestChanged is a Boolean pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_QuestChanged(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.QuestChanged);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A Boolean from index 2 replaces QuestChanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_QuestChanged(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.QuestChanged=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// FriendParties is an Int64[][], while FriendPartyFangs is a MonsterFang[][].
	/// CurrentFriendParty is an Int32 kept beside them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FriendParties(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.FriendParties);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A jagged Int64 array is read with checkArray. The wrapper does not check its shape against
	/// FriendPartyFangs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_FriendParties(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int64[][] v;
			SLua.LuaObject.checkArray(l,2,out v);
			self.FriendParties=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// FriendPartyFangs is a jagged MonsterFang array.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FriendPartyFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.FriendPartyFangs);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A jagged MonsterFang array is read with checkArray.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_FriendPartyFangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			MonsterFang[][] v;
			SLua.LuaObject.checkArray(l,2,out v);
			self.FriendPartyFangs=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// CurrentFriendParty is an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CurrentFriendParty(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.CurrentFriendParty);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces CurrentFriendParty. No range check is made here against the
	/// length of FriendParties.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CurrentFriendParty(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.CurrentFriendParty=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// CurrentSoloDuelPartyIdx is an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CurrentSoloDuelPartyIdx(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.CurrentSoloDuelPartyIdx);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces CurrentSoloDuelPartyIdx.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CurrentSoloDuelPartyIdx(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.CurrentSoloDuelPartyIdx=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// FriendChanged is a Boolean pair, like QuestChanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FriendChanged(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.FriendChanged);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A Boolean from index 2 replaces FriendChanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_FriendChanged(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.FriendChanged=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// MaxFriend is an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_MaxFriend(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.MaxFriend);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces MaxFriend.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_MaxFriend(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.MaxFriend=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// SoloDuelPlaying is typed Int32, not Boolean, so Lua reads and writes it as a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_SoloDuelPlaying(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.SoloDuelPlaying);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The value is read as an Int32 from index 2, matching the property's type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_SoloDuelPlaying(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.SoloDuelPlaying=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// ActivePremiumLoginBonuses is an array of LoginBonusResult.LoginSheetElement.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ActivePremiumLoginBonuses(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.ActivePremiumLoginBonuses);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The element array is read with checkArray.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ActivePremiumLoginBonuses(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			LoginBonusResult.LoginSheetElement[] v;
			SLua.LuaObject.checkArray(l,2,out v);
			self.ActivePremiumLoginBonuses=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// DailyFriendPoint is an Int32 pair. FriendPoint near the end is registered read-only.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_DailyFriendPoint(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.DailyFriendPoint);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces DailyFriendPoint.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_DailyFriendPoint(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.DailyFriendPoint=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// UserArms is a UserArmament object, and Armaments below is a List&lt;Armament&gt;.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UserArms(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.UserArms);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The generic checkType&lt;UserArmament&gt; reads index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_UserArms(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UserArmament v;
			SLua.LuaObject.checkType<UserArmament>(l,2,out v);
			self.UserArms=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Armaments is the list pushed as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Armaments(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Armaments);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// The list from index 2 replaces Armaments.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Armaments(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.List<Armament> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Armaments=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// CfsHash is a string pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CfsHash(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.CfsHash);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A string from index 2 replaces CfsHash.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CfsHash(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.CfsHash=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Stat is a Dictionary&lt;Int32, Master.UserStat&gt;. GetStatNum, IncreaseStat and UpdateStat
	/// above are the method routes that work with stats.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Stat(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Stat);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// This replaces the whole Stat dictionary with the value from index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Stat(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Collections.Generic.Dictionary<System.Int32,Master.UserStat> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Stat=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// OnChange is a UniRx Subject&lt;Unit&gt;, pushed as an object so Lua can reach its members.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_OnChange(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.OnChange);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Assigning here replaces the Subject reference. Subscribers attached to the previous object
	/// stay attached to that object, not to the new one, unless the same object is assigned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_OnChange(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			UniRx.Subject<UniRx.Unit> v;
			SLua.LuaObject.checkType(l,2,out v);
			self.OnChange=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// IsReady is a Boolean pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsReady(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsReady);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// A Boolean from index 2 replaces IsReady.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IsReady(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.IsReady=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// Fangs has a getter only; reg passes null as its setter, so this wrapper is the only way Lua
	/// reaches it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Fangs(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Fangs);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// CurrentEquipFangSet is an Int32 used next to EquipFangSets.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CurrentEquipFangSet(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.CurrentEquipFangSet);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// An Int32 from index 2 replaces CurrentEquipFangSet, with no bound check against
	/// MAX_FANG_SET.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_CurrentEquipFangSet(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.CurrentEquipFangSet=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// FriendPoint is a read-only Int32 getter; no setter wrapper exists for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FriendPoint(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.FriendPoint);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// StaminaNow is a read-only getter, distinct from the stored Stamina. Whatever it derives is
	/// computed inside UserData when this runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StaminaNow(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.StaminaNow);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// StaminaRestSeconds is read-only and pushed after the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StaminaRestSeconds(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.StaminaRestSeconds);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// NewPresent is read-only.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_NewPresent(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.NewPresent);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// ServerNow is read-only. IsServerAfter above is the method wrapper that takes a string
	/// argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ServerNow(System.IntPtr l) {
		try {
			UserData self=(UserData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.ServerNow);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}

	/// <summary>
	/// reg registers every wrapper. getTypeTable comes first and createTypeMetatable last, with all
	/// addMember calls between them. A wrapper written above but not added here cannot be reached
	/// from Lua.
	/// </summary>
	static public void reg(System.IntPtr l) {
		// This opens the type table for "UserData", and the addMember calls that follow fill that
		// table.
		SLua.LuaObject.getTypeTable(l,"UserData");
		// Methods are added by delegate alone, with no explicit Lua name. Properties further down
		// pass a name string, a getter, a setter and a flag.
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(CallSetEquipFangsApi));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(Clear));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IsServerAfter));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UpdateEmerald));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(Init));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(Update));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SavePref));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(FindFangById));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(FindFangByCardIds));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(FindFangIndexById));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IsFangEquiped));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IsPVPFangEquiped));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IsFriendFangEquiped));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UpdateFangs));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IsNewDungeon));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(Sort));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetLastSortOption));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetSortOption));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SetSortOption));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UnreadPresents));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(ReadDonePresents));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(FindEnabledEventDungeon));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(FindTimeTable));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetTimeTableContent));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetTimeTableContentWithPrefix));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IsRyujinFesta));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(CheckVersion));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(FangIsLimitBreakReady));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(FindStackItemById));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UpdateStackItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IsMissionAchieved));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(AchieveMission));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UseItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetStatNum));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(IncreaseStat));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UpdateStat));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(ValidateFangCount));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(AutoEquipFriendFangs));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UpdateFriendFangs));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SaveFriendFangs));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(HasEmerald));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UpdateEquipFangSet));
		// The static accessor is added like an instance method even though it never calls
		// checkSelf.
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetUserDataInstance_s));
		// MAX_FANG_SET takes false here, the only property to do so; it reads a static field. Its
		// setter is null, so Lua has no wrapper to assign it through.
		SLua.LuaObject.addMember(l,"MAX_FANG_SET",new LuaInterface.LuaCSFunction(get_MAX_FANG_SET),null,false);
		// From here on, each property passes true and a getter that reads self. Most also pass a
		// setter.
		SLua.LuaObject.addMember(l,"Id",new LuaInterface.LuaCSFunction(get_Id),new LuaInterface.LuaCSFunction(set_Id),true);
		SLua.LuaObject.addMember(l,"UserCode",new LuaInterface.LuaCSFunction(get_UserCode),new LuaInterface.LuaCSFunction(set_UserCode),true);
		SLua.LuaObject.addMember(l,"Name",new LuaInterface.LuaCSFunction(get_Name),new LuaInterface.LuaCSFunction(set_Name),true);
		SLua.LuaObject.addMember(l,"InviteId",new LuaInterface.LuaCSFunction(get_InviteId),new LuaInterface.LuaCSFunction(set_InviteId),true);
		SLua.LuaObject.addMember(l,"SecretCode",new LuaInterface.LuaCSFunction(get_SecretCode),new LuaInterface.LuaCSFunction(set_SecretCode),true);
		SLua.LuaObject.addMember(l,"Role",new LuaInterface.LuaCSFunction(get_Role),new LuaInterface.LuaCSFunction(set_Role),true);
		SLua.LuaObject.addMember(l,"Gold",new LuaInterface.LuaCSFunction(get_Gold),new LuaInterface.LuaCSFunction(set_Gold),true);
		SLua.LuaObject.addMember(l,"Emerald",new LuaInterface.LuaCSFunction(get_Emerald),new LuaInterface.LuaCSFunction(set_Emerald),true);
		SLua.LuaObject.addMember(l,"FreeEmerald",new LuaInterface.LuaCSFunction(get_FreeEmerald),new LuaInterface.LuaCSFunction(set_FreeEmerald),true);
		SLua.LuaObject.addMember(l,"PaidEmerald",new LuaInterface.LuaCSFunction(get_PaidEmerald),new LuaInterface.LuaCSFunction(set_PaidEmerald),true);
		SLua.LuaObject.addMember(l,"Scale",new LuaInterface.LuaCSFunction(get_Scale),new LuaInterface.LuaCSFunction(set_Scale),true);
		SLua.LuaObject.addMember(l,"ClearDungeon",new LuaInterface.LuaCSFunction(get_ClearDungeon),new LuaInterface.LuaCSFunction(set_ClearDungeon),true);
		SLua.LuaObject.addMember(l,"NewClearDungeon",new LuaInterface.LuaCSFunction(get_NewClearDungeon),new LuaInterface.LuaCSFunction(set_NewClearDungeon),true);
		SLua.LuaObject.addMember(l,"NewClearArea",new LuaInterface.LuaCSFunction(get_NewClearArea),new LuaInterface.LuaCSFunction(set_NewClearArea),true);
		SLua.LuaObject.addMember(l,"StoryClearDungeon",new LuaInterface.LuaCSFunction(get_StoryClearDungeon),new LuaInterface.LuaCSFunction(set_StoryClearDungeon),true);
		SLua.LuaObject.addMember(l,"StoryClearArea",new LuaInterface.LuaCSFunction(get_StoryClearArea),new LuaInterface.LuaCSFunction(set_StoryClearArea),true);
		SLua.LuaObject.addMember(l,"WarehouseMax",new LuaInterface.LuaCSFunction(get_WarehouseMax),new LuaInterface.LuaCSFunction(set_WarehouseMax),true);
		SLua.LuaObject.addMember(l,"MonsterBoxMax",new LuaInterface.LuaCSFunction(get_MonsterBoxMax),new LuaInterface.LuaCSFunction(set_MonsterBoxMax),true);
		SLua.LuaObject.addMember(l,"BagItemMax",new LuaInterface.LuaCSFunction(get_BagItemMax),new LuaInterface.LuaCSFunction(set_BagItemMax),true);
		SLua.LuaObject.addMember(l,"Stamina",new LuaInterface.LuaCSFunction(get_Stamina),new LuaInterface.LuaCSFunction(set_Stamina),true);
		SLua.LuaObject.addMember(l,"StaminaMax",new LuaInterface.LuaCSFunction(get_StaminaMax),new LuaInterface.LuaCSFunction(set_StaminaMax),true);
		SLua.LuaObject.addMember(l,"CostMax",new LuaInterface.LuaCSFunction(get_CostMax),new LuaInterface.LuaCSFunction(set_CostMax),true);
		SLua.LuaObject.addMember(l,"HouseLevel",new LuaInterface.LuaCSFunction(get_HouseLevel),new LuaInterface.LuaCSFunction(set_HouseLevel),true);
		SLua.LuaObject.addMember(l,"HouseImage",new LuaInterface.LuaCSFunction(get_HouseImage),new LuaInterface.LuaCSFunction(set_HouseImage),true);
		SLua.LuaObject.addMember(l,"HouseImagePrev",new LuaInterface.LuaCSFunction(get_HouseImagePrev),new LuaInterface.LuaCSFunction(set_HouseImagePrev),true);
		SLua.LuaObject.addMember(l,"Exp",new LuaInterface.LuaCSFunction(get_Exp),new LuaInterface.LuaCSFunction(set_Exp),true);
		SLua.LuaObject.addMember(l,"CurExpTotal",new LuaInterface.LuaCSFunction(get_CurExpTotal),new LuaInterface.LuaCSFunction(set_CurExpTotal),true);
		SLua.LuaObject.addMember(l,"NextExpTotal",new LuaInterface.LuaCSFunction(get_NextExpTotal),new LuaInterface.LuaCSFunction(set_NextExpTotal),true);
		SLua.LuaObject.addMember(l,"NewDungeon",new LuaInterface.LuaCSFunction(get_NewDungeon),new LuaInterface.LuaCSFunction(set_NewDungeon),true);
		SLua.LuaObject.addMember(l,"LastStaminaChangedAt",new LuaInterface.LuaCSFunction(get_LastStaminaChangedAt),new LuaInterface.LuaCSFunction(set_LastStaminaChangedAt),true);
		SLua.LuaObject.addMember(l,"TimeTravel",new LuaInterface.LuaCSFunction(get_TimeTravel),new LuaInterface.LuaCSFunction(set_TimeTravel),true);
		SLua.LuaObject.addMember(l,"TimeDiff",new LuaInterface.LuaCSFunction(get_TimeDiff),new LuaInterface.LuaCSFunction(set_TimeDiff),true);
		SLua.LuaObject.addMember(l,"AreaNo",new LuaInterface.LuaCSFunction(get_AreaNo),new LuaInterface.LuaCSFunction(set_AreaNo),true);
		SLua.LuaObject.addMember(l,"DungeonNo",new LuaInterface.LuaCSFunction(get_DungeonNo),new LuaInterface.LuaCSFunction(set_DungeonNo),true);
		SLua.LuaObject.addMember(l,"Pref",new LuaInterface.LuaCSFunction(get_Pref),new LuaInterface.LuaCSFunction(set_Pref),true);
		SLua.LuaObject.addMember(l,"Presents",new LuaInterface.LuaCSFunction(get_Presents),new LuaInterface.LuaCSFunction(set_Presents),true);
		SLua.LuaObject.addMember(l,"Event",new LuaInterface.LuaCSFunction(get_Event),new LuaInterface.LuaCSFunction(set_Event),true);
		SLua.LuaObject.addMember(l,"TimeTables",new LuaInterface.LuaCSFunction(get_TimeTables),new LuaInterface.LuaCSFunction(set_TimeTables),true);
		SLua.LuaObject.addMember(l,"EquipFangs",new LuaInterface.LuaCSFunction(get_EquipFangs),new LuaInterface.LuaCSFunction(set_EquipFangs),true);
		SLua.LuaObject.addMember(l,"EquipFangSets",new LuaInterface.LuaCSFunction(get_EquipFangSets),new LuaInterface.LuaCSFunction(set_EquipFangSets),true);
		SLua.LuaObject.addMember(l,"InviteInfo",new LuaInterface.LuaCSFunction(get_InviteInfo),new LuaInterface.LuaCSFunction(set_InviteInfo),true);
		SLua.LuaObject.addMember(l,"Settings",new LuaInterface.LuaCSFunction(get_Settings),new LuaInterface.LuaCSFunction(set_Settings),true);
		SLua.LuaObject.addMember(l,"Trophy",new LuaInterface.LuaCSFunction(get_Trophy),new LuaInterface.LuaCSFunction(set_Trophy),true);
		SLua.LuaObject.addMember(l,"StackItems",new LuaInterface.LuaCSFunction(get_StackItems),new LuaInterface.LuaCSFunction(set_StackItems),true);
		SLua.LuaObject.addMember(l,"Missions",new LuaInterface.LuaCSFunction(get_Missions),new LuaInterface.LuaCSFunction(set_Missions),true);
		SLua.LuaObject.addMember(l,"PackNo",new LuaInterface.LuaCSFunction(get_PackNo),new LuaInterface.LuaCSFunction(set_PackNo),true);
		SLua.LuaObject.addMember(l,"CustomButtons",new LuaInterface.LuaCSFunction(get_CustomButtons),new LuaInterface.LuaCSFunction(set_CustomButtons),true);
		SLua.LuaObject.addMember(l,"Pvp",new LuaInterface.LuaCSFunction(get_Pvp),new LuaInterface.LuaCSFunction(set_Pvp),true);
		SLua.LuaObject.addMember(l,"RateUpType",new LuaInterface.LuaCSFunction(get_RateUpType),new LuaInterface.LuaCSFunction(set_RateUpType),true);
		SLua.LuaObject.addMember(l,"RateUpDesc",new LuaInterface.LuaCSFunction(get_RateUpDesc),new LuaInterface.LuaCSFunction(set_RateUpDesc),true);
		SLua.LuaObject.addMember(l,"RateUpTypes",new LuaInterface.LuaCSFunction(get_RateUpTypes),new LuaInterface.LuaCSFunction(set_RateUpTypes),true);
		SLua.LuaObject.addMember(l,"RateUpDisabledAt",new LuaInterface.LuaCSFunction(get_RateUpDisabledAt),new LuaInterface.LuaCSFunction(set_RateUpDisabledAt),true);
		SLua.LuaObject.addMember(l,"QuestSummary",new LuaInterface.LuaCSFunction(get_QuestSummary),new LuaInterface.LuaCSFunction(set_QuestSummary),true);
		SLua.LuaObject.addMember(l,"FriendSummary",new LuaInterface.LuaCSFunction(get_FriendSummary),new LuaInterface.LuaCSFunction(set_FriendSummary),true);
		SLua.LuaObject.addMember(l,"QuestChanged",new LuaInterface.LuaCSFunction(get_QuestChanged),new LuaInterface.LuaCSFunction(set_QuestChanged),true);
		SLua.LuaObject.addMember(l,"FriendParties",new LuaInterface.LuaCSFunction(get_FriendParties),new LuaInterface.LuaCSFunction(set_FriendParties),true);
		SLua.LuaObject.addMember(l,"FriendPartyFangs",new LuaInterface.LuaCSFunction(get_FriendPartyFangs),new LuaInterface.LuaCSFunction(set_FriendPartyFangs),true);
		SLua.LuaObject.addMember(l,"CurrentFriendParty",new LuaInterface.LuaCSFunction(get_CurrentFriendParty),new LuaInterface.LuaCSFunction(set_CurrentFriendParty),true);
		SLua.LuaObject.addMember(l,"CurrentSoloDuelPartyIdx",new LuaInterface.LuaCSFunction(get_CurrentSoloDuelPartyIdx),new LuaInterface.LuaCSFunction(set_CurrentSoloDuelPartyIdx),true);
		SLua.LuaObject.addMember(l,"FriendChanged",new LuaInterface.LuaCSFunction(get_FriendChanged),new LuaInterface.LuaCSFunction(set_FriendChanged),true);
		SLua.LuaObject.addMember(l,"MaxFriend",new LuaInterface.LuaCSFunction(get_MaxFriend),new LuaInterface.LuaCSFunction(set_MaxFriend),true);
		SLua.LuaObject.addMember(l,"SoloDuelPlaying",new LuaInterface.LuaCSFunction(get_SoloDuelPlaying),new LuaInterface.LuaCSFunction(set_SoloDuelPlaying),true);
		SLua.LuaObject.addMember(l,"ActivePremiumLoginBonuses",new LuaInterface.LuaCSFunction(get_ActivePremiumLoginBonuses),new LuaInterface.LuaCSFunction(set_ActivePremiumLoginBonuses),true);
		SLua.LuaObject.addMember(l,"DailyFriendPoint",new LuaInterface.LuaCSFunction(get_DailyFriendPoint),new LuaInterface.LuaCSFunction(set_DailyFriendPoint),true);
		SLua.LuaObject.addMember(l,"UserArms",new LuaInterface.LuaCSFunction(get_UserArms),new LuaInterface.LuaCSFunction(set_UserArms),true);
		SLua.LuaObject.addMember(l,"Armaments",new LuaInterface.LuaCSFunction(get_Armaments),new LuaInterface.LuaCSFunction(set_Armaments),true);
		SLua.LuaObject.addMember(l,"CfsHash",new LuaInterface.LuaCSFunction(get_CfsHash),new LuaInterface.LuaCSFunction(set_CfsHash),true);
		SLua.LuaObject.addMember(l,"Stat",new LuaInterface.LuaCSFunction(get_Stat),new LuaInterface.LuaCSFunction(set_Stat),true);
		SLua.LuaObject.addMember(l,"OnChange",new LuaInterface.LuaCSFunction(get_OnChange),new LuaInterface.LuaCSFunction(set_OnChange),true);
		SLua.LuaObject.addMember(l,"IsReady",new LuaInterface.LuaCSFunction(get_IsReady),new LuaInterface.LuaCSFunction(set_IsReady),true);
		// Fangs passes null as its setter. Together with FriendPoint, StaminaNow,
		// StaminaRestSeconds, NewPresent and ServerNow below, and MAX_FANG_SET above, that makes
		// seven properties with no setter.
		SLua.LuaObject.addMember(l,"Fangs",new LuaInterface.LuaCSFunction(get_Fangs),null,true);
		SLua.LuaObject.addMember(l,"CurrentEquipFangSet",new LuaInterface.LuaCSFunction(get_CurrentEquipFangSet),new LuaInterface.LuaCSFunction(set_CurrentEquipFangSet),true);
		SLua.LuaObject.addMember(l,"FriendPoint",new LuaInterface.LuaCSFunction(get_FriendPoint),null,true);
		SLua.LuaObject.addMember(l,"StaminaNow",new LuaInterface.LuaCSFunction(get_StaminaNow),null,true);
		SLua.LuaObject.addMember(l,"StaminaRestSeconds",new LuaInterface.LuaCSFunction(get_StaminaRestSeconds),null,true);
		SLua.LuaObject.addMember(l,"NewPresent",new LuaInterface.LuaCSFunction(get_NewPresent),null,true);
		SLua.LuaObject.addMember(l,"ServerNow",new LuaInterface.LuaCSFunction(get_ServerNow),null,true);
		// No constructor function is given, so this registration gives Lua no way to construct a
		// UserData; instances arrive through GetUserDataInstance_s or other returned values. The
		// last type argument names RenriRia.CS.Singleton<UserData> as the parent type for the
		// metatable.
		SLua.LuaObject.createTypeMetatable(l,null, typeof(UserData),typeof(RenriRia.CS.Singleton<UserData>));
	}
}
