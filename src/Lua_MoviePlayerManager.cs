/*
 * Exposes MoviePlayerManager to Lua: reg fills a type table with two playback calls, two ways to
 * fetch the shared instance and a read-only isPlay property, then builds the metatable with
 * MonoBehaviour as the base type. Each wrapper reads the receiver and arguments from the Lua
 * stack, calls the C# member, and pushes true before any results, so the returned count includes
 * that status flag. Exceptions go to LuaObject.error instead.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_MoviePlayerManager : LuaObject
{
	public Lua_MoviePlayerManager()
	{
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PlayOneShot(IntPtr l)
	{
		int result;
		try
		{
			MoviePlayerManager moviePlayerManager = (MoviePlayerManager)LuaObject.checkSelf(l);
			string moviePath;
			// Argument 1 is the receiver taken by checkSelf, so the movie path is argument 2 and
			// the flag is argument 3.
			LuaObject.checkType(l, 2, out moviePath);
			bool playFromStart;
			LuaObject.checkType(l, 3, out playFromStart);
			moviePlayerManager.PlayOneShot(moviePath, playFromStart);
			LuaObject.pushValue(l, true);
			// The count is 1 because only the true status flag is pushed; PlayOneShot returns
			// nothing to forward.
			result = 1;
			return result;
		}
		catch (Exception e)
		{
			// The exception becomes a Lua error, and the value error returns is passed back as the
			// result count.
			result = LuaObject.error(l, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PlayForHome(IntPtr l)
	{
		int result;
		try
		{
			MoviePlayerManager moviePlayerManager = (MoviePlayerManager)LuaObject.checkSelf(l);
			string moviePath;
			LuaObject.checkType(l, 2, out moviePath);
			string homeMoviePath;
			LuaObject.checkType(l, 3, out homeMoviePath);
			moviePlayerManager.PlayForHome(moviePath, homeMoviePath);
			LuaObject.pushValue(l, true);
			result = 1;
			return result;
		}
		catch (Exception e)
		{
			result = LuaObject.error(l, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetInstance_s(IntPtr l)
	{
		int result;
		try
		{
			MoviePlayerManager instance = MoviePlayerManager.GetInstance();
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, instance);
			// Two values were pushed: the status flag and the instance.
			result = 2;
			return result;
		}
		catch (Exception e)
		{
			result = LuaObject.error(l, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Instance(IntPtr l)
	{
		int result;
		try
		{
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, MoviePlayerManager.Instance);
			result = 2;
			return result;
		}
		catch (Exception e)
		{
			result = LuaObject.error(l, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_isPlay(IntPtr l)
	{
		int result;
		try
		{
			MoviePlayerManager moviePlayerManager = (MoviePlayerManager)LuaObject.checkSelf(l);
			LuaObject.pushValue(l, true);
			LuaObject.pushValue(l, moviePlayerManager.isPlay);
			result = 2;
			return result;
		}
		catch (Exception e)
		{
			result = LuaObject.error(l, e);
		}
		return result;
	}

	public static void reg(IntPtr l)
	{
		LuaObject.getTypeTable(l, "MoviePlayerManager");
		LuaObject.addMember(l, new LuaCSFunction(Lua_MoviePlayerManager.PlayOneShot));
		LuaObject.addMember(l, new LuaCSFunction(Lua_MoviePlayerManager.PlayForHome));
		LuaObject.addMember(l, new LuaCSFunction(Lua_MoviePlayerManager.GetInstance_s));
		// A null setter keeps Instance read-only from Lua; false registers it as static, while
		// isPlay below passes true because it is read from each object.
		LuaObject.addMember(l, "Instance", new LuaCSFunction(Lua_MoviePlayerManager.get_Instance), null, false);
		LuaObject.addMember(l, "isPlay", new LuaCSFunction(Lua_MoviePlayerManager.get_isPlay), null, true);
		LuaObject.createTypeMetatable(l, null, typeof(MoviePlayerManager), typeof(UnityEngine.MonoBehaviour));
	}
}
