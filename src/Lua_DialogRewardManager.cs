/*
 * Binds DialogRewardManager for Lua in the same SLua pattern: the object comes from slot 1, any
 * argument from slot 2, and a leading true flag is pushed. Getters return 2 values, methods and
 * setters return 1, and exceptions are passed to error. It exposes three methods and three fields,
 * including prst, which has the UserData.Present type that SetReward takes. reg registers them
 * under "DialogRewardManager" with MonoBehaviour as the parent type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_DialogRewardManager : LuaObject
{
	/// <summary>
	/// Lua passes the object and a UserData.Present; slot 2 is converted to the nested Present type
	/// before the call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetReward(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			UserData.Present a1;
			checkType(l,2,out a1);
			self.SetReward(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	/// <summary>
	/// OnClose and OnCloseDeactive are bound as separate entries; each takes only the object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnClose(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			self.OnClose();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnCloseDeactive(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			self.OnCloseDeactive();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteReward(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			// The flag comes first, then the UISprite, giving the 2 values the return count
			// states.
			pushValue(l,true);
			pushValue(l,self.spriteReward);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteReward(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.spriteReward=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelReward(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelReward);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelReward(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelReward=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_prst(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.prst);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_prst(IntPtr l)
	{
		try
		{
			DialogRewardManager self=(DialogRewardManager)checkSelf(l);
			// Accepts the same UserData.Present type as SetReward's argument, read from slot 2.
			UserData.Present v;
			checkType(l,2,out v);
			self.prst=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// getTypeTable opens the table, the three methods and three fields are added, and
	/// createTypeMetatable closes it with a null constructor slot.
	/// </summary>
	static public void reg(IntPtr l)
	{
		getTypeTable(l,"DialogRewardManager");
		addMember(l,SetReward);
		addMember(l,OnClose);
		addMember(l,OnCloseDeactive);
		addMember(l,"spriteReward",get_spriteReward,set_spriteReward,true);
		addMember(l,"labelReward",get_labelReward,set_labelReward,true);
		addMember(l,"prst",get_prst,set_prst,true);
		createTypeMetatable(l,null, typeof(DialogRewardManager),typeof(UnityEngine.MonoBehaviour));
	}
}
