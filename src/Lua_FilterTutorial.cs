/*
 * Exposes the members of the FilterTutorial MonoBehaviour to Lua scripts through SLua. Each static
 * wrapper takes the Lua state pointer, gets the instance from stack index 1 with checkSelf, reads
 * any further arguments by position with checkType, and then calls the method or touches the
 * field. On success each wrapper pushes true as a leading status value before any result.
 * Exceptions go through error(l, e). reg must run once per Lua state so that Lua code can look up
 * these wrappers by name on a FilterTutorial object.
 */
using LuaInterface;
using SLua;
using System;
using UnityEngine;
public class Lua_FilterTutorial : LuaObject
{
	/// <summary>
	/// Marks the static method as a LuaCSFunction callback so the native Lua runtime can call it
	/// directly. Every wrapper in this class uses the same try/catch shape, so a new binding should
	/// copy it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnTouch(IntPtr l)
	{
		try
		{
			// Index 1 holds the receiver, as in Lua's colon call tut:OnTouch(). If that value is
			// not a FilterTutorial, the cast throws InvalidCastException, and the catch below
			// reports it instead of calling OnTouch.
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			self.OnTouch();
			// The return value is the number of values left on the Lua stack for the caller. Here
			// that is only the status flag, because OnTouch returns nothing.
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			// The exception is turned into a Lua-side error result, and error's return value
			// becomes the result count. A failure therefore never crosses the native boundary as a
			// managed exception.
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetText(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			System.String a1;
			// Arguments start at index 2 because index 1 is self. For tut:SetText("hi", 3, 4),
			// index 2 is "hi", index 3 is 3 and index 4 is 4.
			checkType(l, 2, out a1);
			System.Int32 a2;
			checkType(l, 3, out a2);
			System.Int32 a3;
			checkType(l, 4, out a3);
			// All three reads come before this call. If any read fails, control leaves before
			// SetText runs, so the method is never called with a partial set of arguments.
			self.SetText(a1, a2, a3);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UserAskClick(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			System.Single a1;
			// Lua numbers are read into Single here, so a value like 0.1 is narrowed to float
			// precision before it reaches UserAskClick. The four floats at indices 2 to 5 keep
			// their Lua order.
			checkType(l, 2, out a1);
			System.Single a2;
			checkType(l, 3, out a2);
			System.Single a3;
			checkType(l, 4, out a3);
			System.Single a4;
			checkType(l, 5, out a4);
			self.UserAskClick(a1, a2, a3, a4);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UserAskRightClick(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			System.Single a1;
			checkType(l, 2, out a1);
			System.Single a2;
			checkType(l, 3, out a2);
			System.Single a3;
			checkType(l, 4, out a3);
			System.Single a4;
			checkType(l, 5, out a4);
			// This uses the same four-float layout as UserAskClick. Only the target method
			// differs, so callers pass arguments in the same order.
			self.UserAskRightClick(a1, a2, a3, a4);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UserFocus(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			System.Single a1;
			checkType(l, 2, out a1);
			System.Single a2;
			checkType(l, 3, out a2);
			System.Single a3;
			checkType(l, 4, out a3);
			System.Single a4;
			checkType(l, 5, out a4);
			// The four floats at indices 2 to 5 are passed to UserFocus in the order they were
			// read. Swapping the Lua arguments swaps their meaning.
			self.UserFocus(a1, a2, a3, a4);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Click(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			// Nothing past index 1 is read here. Extra Lua arguments are ignored and cannot cause
			// an error.
			self.Click();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClickAround(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			// This matches Click: the call takes no arguments, and only the status flag is
			// returned.
			self.ClickAround();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UserWait(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			System.Single a1;
			// Only index 2 is read. For tut:UserWait(1.5), a1 is 1.5f.
			checkType(l, 2, out a1);
			self.UserWait(a1);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HighlightContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			// Getters return two values, the status flag followed by the field value. A Lua-side
			// caller reading a property takes the second one.
			pushValue(l, true);
			pushValue(l, self.HighlightContainer);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HighlightContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UnityEngine.GameObject v;
			// A property setter receives the receiver at index 1 and the assigned value at index
			// 2. The only result is the status flag.
			checkType(l, 2, out v);
			self.HighlightContainer = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BlockerContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			// The pattern matches get_HighlightContainer: the flag is pushed first, then the
			// GameObject field, for two results.
			pushValue(l, self.BlockerContainer);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BlockerContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l, 2, out v);
			self.BlockerContainer = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Fairy(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			// The Fairy field is pushed as the second of two results, after the status flag.
			pushValue(l, self.Fairy);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Fairy(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l, 2, out v);
			self.Fairy = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LeftSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.LeftSprite);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LeftSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UISprite v;
			// The value at index 2 must convert to UISprite. Otherwise the read fails before the
			// field is touched, so the old sprite stays in place.
			checkType(l, 2, out v);
			self.LeftSprite = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_RightSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.RightSprite);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_RightSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UISprite v;
			checkType(l, 2, out v);
			self.RightSprite = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TopSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.TopSprite);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TopSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UISprite v;
			checkType(l, 2, out v);
			// As with the other sprite setters, a failing read leaves TopSprite unchanged, because
			// the assignment comes after checkType.
			self.TopSprite = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BottomSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.BottomSprite);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BottomSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UISprite v;
			checkType(l, 2, out v);
			self.BottomSprite = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CircleSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.CircleSprite);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CircleSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UISprite v;
			checkType(l, 2, out v);
			self.CircleSprite = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ClickContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.ClickContainer);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ClickContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l, 2, out v);
			// ClickContainer is assigned only after the GameObject read succeeds, following the
			// same order as the other container setters.
			self.ClickContainer = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BalloonContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.BalloonContainer);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BalloonContainer(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l, 2, out v);
			self.BalloonContainer = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BalloonSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.BalloonSprite);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BalloonSprite(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UISprite v;
			checkType(l, 2, out v);
			self.BalloonSprite = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BalloonText(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.BalloonText);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BalloonText(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			UILabel v;
			// This setter reads a UILabel rather than a UISprite. A sprite passed here fails the
			// read, and BalloonText keeps its old value.
			checkType(l, 2, out v);
			self.BalloonText = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_touchFilter(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.touchFilter);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_touchFilter(IntPtr l)
	{
		try
		{
			FilterTutorial self = (FilterTutorial)checkSelf(l);
			System.Boolean v;
			// The value is read as a Lua boolean into touchFilter. A failed read leaves the field
			// unchanged.
			checkType(l, 2, out v);
			self.touchFilter = v;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Builds the Lua type table for FilterTutorial on state l. Calls must stay in order:
	/// getTypeTable opens the table, every addMember adds to it, and createTypeMetatable finishes
	/// it.
	/// </summary>
	static public void reg(IntPtr l)
	{
		getTypeTable(l, "FilterTutorial");
		// Method wrappers are registered without an explicit name, so the Lua-side name comes from
		// the delegate passed, such as OnTouch.
		addMember(l, OnTouch);
		addMember(l, SetText);
		addMember(l, UserAskClick);
		addMember(l, UserAskRightClick);
		addMember(l, UserFocus);
		addMember(l, Click);
		addMember(l, ClickAround);
		addMember(l, UserWait);
		// Each property pairs a getter and a setter under the given Lua name. The trailing true
		// registers it as an instance member, read and written through an object rather than the
		// type.
		addMember(l, "HighlightContainer", get_HighlightContainer, set_HighlightContainer, true);
		addMember(l, "BlockerContainer", get_BlockerContainer, set_BlockerContainer, true);
		addMember(l, "Fairy", get_Fairy, set_Fairy, true);
		addMember(l, "LeftSprite", get_LeftSprite, set_LeftSprite, true);
		addMember(l, "RightSprite", get_RightSprite, set_RightSprite, true);
		addMember(l, "TopSprite", get_TopSprite, set_TopSprite, true);
		addMember(l, "BottomSprite", get_BottomSprite, set_BottomSprite, true);
		addMember(l, "CircleSprite", get_CircleSprite, set_CircleSprite, true);
		addMember(l, "ClickContainer", get_ClickContainer, set_ClickContainer, true);
		addMember(l, "BalloonContainer", get_BalloonContainer, set_BalloonContainer, true);
		addMember(l, "BalloonSprite", get_BalloonSprite, set_BalloonSprite, true);
		addMember(l, "BalloonText", get_BalloonText, set_BalloonText, true);
		// The Lua name keeps the field's lowercase spelling, so scripts must write touchFilter
		// exactly.
		addMember(l, "touchFilter", get_touchFilter, set_touchFilter, true);
		// No constructor function is passed, so this registration gives Lua no way to create new
		// instances. UnityEngine.MonoBehaviour is given as the parent type, so members not found
		// here are looked up through its registered metatable.
		createTypeMetatable(l, null, typeof(FilterTutorial), typeof(UnityEngine.MonoBehaviour));
	}
}
