/*
 * Exposes a GameManager's methods to Lua scripts as static functions with the LuaCSFunction
 * signature, each taking the raw Lua state pointer. Each function takes the GameManager from stack
 * slot 1 and reads any further arguments from slot 2 onward, in parameter order. It then calls the
 * same-named GameManager method and pushes true, followed by that method's return value when there
 * is one. The int it returns tells Lua how many values were pushed: 1 for calls without a result,
 * 2 for calls with one. Any exception raised while reading arguments or inside GameManager is
 * caught and handed to error, whose return value becomes the count instead. ExecuteSkill alone
 * chooses between two GameManager overloads by testing argument types before reading them.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Newtonsoft.Json.Linq;
using RogueLib;
using SLua;

public partial class Lua_GameManager : LuaObject
{
	/// <summary>
	/// Lua calls this with method syntax, so slot 1 holds the GameManager and slot 2 the party
	/// number; the attribute lets the method be passed to the native Lua runtime as a callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateStatus(IntPtr l)
	{
		try
		{
			// If slot 1 does not hold a GameManager, the cast throws and the catch turns it into a
			// Lua error, so UpdateStatus is never reached.
			GameManager self = (GameManager)checkSelf(l);
			int partyNo;
			checkType(l, 2, out partyNo);
			self.UpdateStatus(partyNo);
			// This true is the only value the caller receives, which is why the function returns 1
			// rather than 0.
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			// The exception goes to error, and whatever count error reports is returned unchanged
			// to Lua.
			return error(l, e);
		}
	}

	/// <summary>
	/// The two flags are read by position, so gm:SetMapMode(true, false) passes true as magneticMap
	/// and false as infraRayMap; swapping them in Lua swaps the modes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetMapMode(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool magneticMap;
			checkType(l, 2, out magneticMap);
			bool infraRayMap;
			checkType(l, 3, out infraRayMap);
			self.SetMapMode(magneticMap, infraRayMap);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Reads nothing beyond self, so extra values passed from Lua are ignored rather than rejected.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OpenShopPage(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.OpenShopPage();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int CloseShopPage(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.CloseShopPage();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int updateArrowInfo(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.updateArrowInfo();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Reads the party number exactly as UpdateStatus does, but forwards it to UpdateStatusParam
	/// instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateStatusParam(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int partyNo;
			checkType(l, 2, out partyNo);
			self.UpdateStatusParam(partyNo);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ExitApplication(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.ExitApplication();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Forwards the bool in slot 2 as the paused flag, letting a script trigger the same handler
	/// with either value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OnApplicationPause(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool paused;
			checkType(l, 2, out paused);
			self.OnApplicationPause(paused);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int adjustCritical(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.adjustCritical();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// The amount in slot 2 is forwarded unchanged; nothing here limits its sign or size, so any
	/// bounds are left to GameManager.PlusGold.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PlusGold(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int value;
			checkType(l, 2, out value);
			self.PlusGold(value);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Takes a party number from slot 2, like UpdateStatus.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OpenActiveSkillWindow(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int partyNo;
			checkType(l, 2, out partyNo);
			self.OpenActiveSkillWindow(partyNo);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// This is the first function here that returns a result: the success flag is pushed before the
	/// bool, so a Lua caller receives two values (ok, result) and the return of 2 must match those
	/// two pushes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int IsCheckDemo(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool result = self.IsCheckDemo();
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UseMonsterSkill(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.UseMonsterSkill();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OpenFangMenu(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.OpenFangMenu();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// The message is read from slot 2 as a string and passed on as is.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddMessage(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			string msg;
			checkType(l, 2, out msg);
			self.AddMessage(msg);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ChargeSkill(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.ChargeSkill();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ChargeSkillTwoMinus(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.ChargeSkillTwoMinus();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ClearBurstPoint(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.ClearBurstPoint();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MaxChargeBurstPoint(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.MaxChargeBurstPoint();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PrepareTutorial(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.PrepareTutorial();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int DevoteBurstSoul(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.DevoteBurstSoul();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int NextUpload(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.NextUpload();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OpenLogWindow(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.OpenLogWindow();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Bridges two GameManager.ExecuteSkill overloads that differ only in their first parameter: a
	/// JObject or a skill name string. The remaining four arguments are read identically in both
	/// branches.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ExecuteSkill(IntPtr l)
	{
		try
		{
			// argc is the full stack size with self included, so a complete call with five
			// arguments gives 6.
			int argc = LuaDLL.lua_gettop(l);
			// Checks the values from slot 2 onward against the JObject overload first; because of
			// this order, the JObject branch wins if a value could pass both checks.
			if (matchType(l, argc, 2, typeof(JObject), typeof(POINT), typeof(DIRECTION), typeof(SpecialScope.TargetType), typeof(CharacterData)))
			{
				GameManager self = (GameManager)checkSelf(l);
				JObject json;
				// The JObject is read as a plain object; the two enums below use checkEnum
				// instead, since they arrive as numbers.
				checkType<JObject>(l, 2, out json);
				POINT origin;
				checkType<POINT>(l, 3, out origin);
				DIRECTION direct;
				checkEnum<DIRECTION>(l, 4, out direct);
				SpecialScope.TargetType type;
				checkEnum<SpecialScope.TargetType>(l, 5, out type);
				CharacterData userData;
				checkType<CharacterData>(l, 6, out userData);
				self.ExecuteSkill(json, origin, direct, type, userData);
				pushValue(l, true);
				return 1;
			}
			// Reached only when the JObject check fails. Apart from slot 2, the checks are the
			// same as above.
			if (matchType(l, argc, 2, typeof(string), typeof(POINT), typeof(DIRECTION), typeof(SpecialScope.TargetType), typeof(CharacterData)))
			{
				GameManager self = (GameManager)checkSelf(l);
				string name;
				checkType(l, 2, out name);
				POINT origin;
				checkType<POINT>(l, 3, out origin);
				DIRECTION direct;
				checkEnum<DIRECTION>(l, 4, out direct);
				SpecialScope.TargetType type;
				checkEnum<SpecialScope.TargetType>(l, 5, out type);
				CharacterData userData;
				checkType<CharacterData>(l, 6, out userData);
				self.ExecuteSkill(name, origin, direct, type, userData);
				pushValue(l, true);
				return 1;
			}
			// If neither list matches, no exception is thrown: false and a message are pushed and
			// 2 is returned. A caller that checks only the first value sees the failure without
			// any Lua error being raised.
			pushValue(l, false);
			LuaDLL.lua_pushstring(l, "No matched override function to call");
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OpenItemMenu(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool tutorial;
			checkType(l, 2, out tutorial);
			self.OpenItemMenu(tutorial);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int UpdateFootOnButton(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.UpdateFootOnButton();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Takes no arguments and yields no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OnActionAutoPlay(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.OnActionAutoPlay();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetAutoPlay(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.SetAutoPlay();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int StopAutoPlay(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.StopAutoPlay();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetAutoAttack(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.SetAutoAttack();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Slot 2 is the x coordinate and slot 3 the y coordinate, in that order. The FLOOR result is
	/// pushed after the success flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetMapData(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int posX;
			checkType(l, 2, out posX);
			int posY;
			checkType(l, 3, out posY);
			RogueLib.MAP.FLOOR result = self.GetMapData(posX, posY);
			pushValue(l, true);
			// The cast to object makes the compiler choose the object overload of pushValue for
			// this value.
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Reads coordinates the same way as GetMapData, but yields an int from GetMapDataEnemyNo
	/// instead of a FLOOR.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetMapDataEnemyNo(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int posX;
			checkType(l, 2, out posX);
			int posY;
			checkType(l, 3, out posY);
			int result = self.GetMapDataEnemyNo(posX, posY);
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Takes no coordinates; only self is read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetMapDataAttackBitByPlayer(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool result = self.GetMapDataAttackBitByPlayer();
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// start, goal and avoidLevel come from slots 2, 3 and 4, with the two POINTs read by
	/// checkType&lt;POINT&gt;.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetFindPathAvoidTrap(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			POINT start;
			checkType<POINT>(l, 2, out start);
			POINT goal;
			checkType<POINT>(l, 3, out goal);
			int avoidLevel;
			checkType(l, 4, out avoidLevel);
			List<POINT> result = self.GetFindPathAvoidTrap(start, goal, avoidLevel);
			pushValue(l, true);
			// The whole path list is pushed as a single value, so the Lua caller receives ok plus
			// one list object, not one value per point.
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// The enemy list is pushed as one object after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetLiveEnemys(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			List<EnemyClass> result = self.GetLiveEnemys();
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetInRoomItems(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			List<POINT> result = self.GetInRoomItems();
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetInRoomGoals(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			List<POINT> result = self.GetInRoomGoals();
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Unlike the other GetInRoom functions, this one takes a name string from slot 2 and passes it
	/// to GetInRoomEvents.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetInRoomEvents(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			string name;
			checkType(l, 2, out name);
			List<POINT> result = self.GetInRoomEvents(name);
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetInRoomNewDoors(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			List<POINT> result = self.GetInRoomNewDoors();
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Like GetInRoomNewDoors, this takes only self and pushes the resulting POINT list as one
	/// object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetInRoomNewDoorsByDoneDoors(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			List<POINT> result = self.GetInRoomNewDoorsByDoneDoors();
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// The item number in slot 2 goes to IsFullItem, and the bool result follows the success flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int IsFullItem(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int itemNo;
			checkType(l, 2, out itemNo);
			bool result = self.IsFullItem(itemNo);
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Has the same shape as IsFullItem, but calls IsStackItem.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int IsStackItem(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int itemNo;
			checkType(l, 2, out itemNo);
			bool result = self.IsStackItem(itemNo);
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Yields a string, pushed after the flag, so the caller receives two values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetItemFittingType(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int itemNo;
			checkType(l, 2, out itemNo);
			string result = self.GetItemFittingType(itemNo);
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Takes no arguments and pushes the int from GetSlotNoChangeStackItem as the second value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetSlotNoChangeStackItem(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int result = self.GetSlotNoChangeStackItem();
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int IsAutoStackItem(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool result = self.IsAutoStackItem();
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int IsAutoUseSkill(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool result = self.IsAutoUseSkill();
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Pushes the int from GetAutoUseSkillFangNo after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetAutoUseSkillFangNo(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int result = self.GetAutoUseSkillFangNo();
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PushAttack(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			self.PushAttack();
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Returns the bool from CheckAndPushAutoAisleButton as the second value, so a caller can tell
	/// whether it acted.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int CheckAndPushAutoAisleButton(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			bool result = self.CheckAndPushAutoAisleButton();
			pushValue(l, true);
			pushValue(l, result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Slot 2 is x and slot 3 is y, so gm:PushDestPosition(3, 5) calls PushDestPosition(3, 5);
	/// nothing is returned beyond the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PushDestPosition(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int x;
			checkType(l, 2, out x);
			int y;
			checkType(l, 3, out y);
			self.PushDestPosition(x, y);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Reads x and y exactly as PushDestPosition does, but forwards them to PushDestPosition2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PushDestPosition2(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int x;
			checkType(l, 2, out x);
			int y;
			checkType(l, 3, out y);
			self.PushDestPosition2(x, y);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// The POINT from PopDestPosition is pushed as an object after the flag, giving two values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PopDestPosition(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			POINT result = self.PopDestPosition();
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Has the same shape as PopDestPosition, but calls PeekDestPosition.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PeekDestPosition(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			POINT result = self.PeekDestPosition();
			pushValue(l, true);
			pushValue(l, (object)result);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Reads x from slot 2 and y from slot 3, then forwards them to PushChoicePosition.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PushChoicePosition(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int x;
			checkType(l, 2, out x);
			int y;
			checkType(l, 3, out y);
			self.PushChoicePosition(x, y);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Reads coordinates the same way as PushChoicePosition, but calls PushChoicePosition2; it
	/// yields only the success flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int PushChoicePosition2(IntPtr l)
	{
		try
		{
			GameManager self = (GameManager)checkSelf(l);
			int x;
			checkType(l, 2, out x);
			int y;
			checkType(l, 3, out y);
			self.PushChoicePosition2(x, y);
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}
}
