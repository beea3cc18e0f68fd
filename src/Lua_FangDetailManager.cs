using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds FangDetailManager for Lua scripts: the fang detail screen and its widgets.
/// </summary>
public class Lua_FangDetailManager : LuaObject {
	/// <summary>
	/// Lua-side constructor for FangDetailManager. The attribute lets this static method be handed
	/// to the native Lua runtime as a callback, which ahead-of-time compiled platforms require for
	/// every method Lua calls directly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			FangDetailManager o;
			o=new FangDetailManager();
			// The leading true is the success flag that every wrapper in this class pushes before
			// its results. Lua gets the new object as the second value, so the return count of 2
			// covers the flag plus the instance.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Any exception is turned into a Lua error instead of unwinding through the native Lua
			// frames. That includes a failed cast or argument check.
			return error(l,e);
		}
	}
	/// <summary>
	/// Open(fang, int, bool, callback). Stack slot 1 holds the instance and the four arguments come
	/// from slots 2 to 5 in declaration order. A Lua caller must use colon syntax and pass them by
	/// position, e.g. mgr:Open(f, 3, true, fn).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Open(IntPtr l) {
		try {
			// checkSelf reads slot 1. The cast throws when that value is not a FangDetailManager,
			// and the catch below reports that as a Lua error.
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			MonsterFang a1;
			// Each check either fills its out variable or throws. Nothing after a failing check
			// runs, so self.Open is never reached with a partial argument list.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			System.Action a4;
			// The Lua function in slot 5 is wrapped as a System.Action, so FangDetailManager can
			// invoke it later as an ordinary C# delegate.
			LuaDelegation.checkDelegate(l,5,out a4);
			self.Open(a1,a2,a3,a4);
			// Void calls push only the success flag, hence return 1.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The parameterless method wrappers that follow share one shape: read self, call, push true,
	/// return 1. Only slot 1 is read, so any extra Lua arguments are not used.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClickSkillDialog(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.ClickSkillDialog();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CloseWindow(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.CloseWindow();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int onFinishTweenAlpha(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.onFinishTweenAlpha();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ProtectMonster(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.ProtectMonster();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnOpenDetailStatus(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnOpenDetailStatus();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnEnemyAttack(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnEnemyAttack();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAutoDir(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.SetAutoDir();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnPVPInfo(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnPVPInfo();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnPVPAttributeInfo(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnPVPAttributeInfo();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnJewelInfoButton(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnJewelInfoButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnJewelChangeButton(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnJewelChangeButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnDollDispButton(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnDollDispButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnCatalogButton(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnCatalogButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnLimitBreakButton(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.OnLimitBreakButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetJewelIcon(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.SetJewelIcon();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// ChangeSpeed reads one value from slot 2 into a System.Single. A Lua number therefore reaches
	/// C# as a 32-bit float, not as a double.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChangeSpeed(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			self.ChangeSpeed(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayAnimation(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			self.PlayAnimation();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Field getters push the flag and then the current field value, so Lua receives two results
	/// and the return count is 2. The field is read at call time, so a value set from C# or Lua
	/// shows up on the next read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelName(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Field setters take the new value from slot 2, because slot 1 is the instance. They push only
	/// the flag. Assignment replaces the reference the field holds and does not change the UILabel
	/// that was there before.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelName(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelHP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelHP);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelHP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelHP=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelAttack(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelAttack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelAttack(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelAttack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDefense(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDefense);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDefense(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDefense=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPlusHP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelPlusHP);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPlusHP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelPlusHP=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPlusAttack(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelPlusAttack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPlusAttack(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelPlusAttack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelPlusDefense(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelPlusDefense);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelPlusDefense(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelPlusDefense=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelLevel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelLevel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelLevel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelLevel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelCost(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelCost);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelCost(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelCost=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelExp(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelExp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelExp(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelExp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelExpNext(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelExpNext);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelExpNext(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelExpNext=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkill(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelFangSkill);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkill(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelFangSkill=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillTurn(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelFangSkillTurn);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillTurn(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelFangSkillTurn=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillLevel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelFangSkillLevel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillLevel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelFangSkillLevel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelFangSkillDscrpt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelFangSkillDscrpt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelFangSkillDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelFangSkillDscrpt2);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelFangSkillDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelFangSkillDscrpt2=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMonsSkill(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelMonsSkill);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMonsSkill(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelMonsSkill=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMonsSkillDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelMonsSkillDscrpt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMonsSkillDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelMonsSkillDscrpt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMonsSkillDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelMonsSkillDscrpt2);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMonsSkillDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelMonsSkillDscrpt2=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelSerif(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelSerif);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelSerif(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelSerif=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelSpecialText(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelSpecialText);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelSpecialText(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelSpecialText=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelLuck(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelLuck);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelLuck(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelLuck=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// barExpNext is typed UIProgressBar, unlike the surrounding label fields, so the value in slot
	/// 2 must be a UIProgressBar.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_barExpNext(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.barExpNext);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_barExpNext(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UIProgressBar v;
			checkType(l,2,out v);
			self.barExpNext=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_barSkillExp(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.barSkillExp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_barSkillExp(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UIProgressBar v;
			checkType(l,2,out v);
			self.barSkillExp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bgObject(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.bgObject);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Array-typed fields are read with checkArray instead of checkType. The Lua value in slot 2
	/// must be convertible to a UISprite array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bgObject(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UISprite[] v;
			checkArray(l,2,out v);
			self.bgObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// effectAura is a single ParticleSystem. effectAuraObjects below is the array form and uses
	/// checkArray.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_effectAura(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.effectAura);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_effectAura(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.ParticleSystem v;
			checkType(l,2,out v);
			self.effectAura=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_effectAuraObjects(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.effectAuraObjects);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The slot 2 value must be convertible to a ParticleSystem array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_effectAuraObjects(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.ParticleSystem[] v;
			checkArray(l,2,out v);
			self.effectAuraObjects=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_customSoulSprite(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.customSoulSprite);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// customSoulSprite is a UISprite array, read with checkArray in the same way as bgObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_customSoulSprite(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UISprite[] v;
			checkArray(l,2,out v);
			self.customSoulSprite=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelBrave(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelBrave);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelBrave(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelBrave=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LimitBreakDollCount(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LimitBreakDollCount);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// LimitBreakDollCount is typed GameObject, so Lua must pass a GameObject here, not a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LimitBreakDollCount(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.LimitBreakDollCount=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_plateDuel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.plateDuel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_plateDuel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.plateDuel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkill(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDSkill);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkill(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDSkill=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkillTurn(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDSkillTurn);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkillTurn(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDSkillTurn=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkillDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDSkillDscrpt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkillDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDSkillDscrpt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSkillDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDSkillDscrpt2);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSkillDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDSkillDscrpt2=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSoul(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDSoul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSoul(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDSoul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSoulDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDSoulDscrpt);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSoulDscrpt(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDSoulDscrpt=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelDSoulDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelDSoulDscrpt2);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelDSoulDscrpt2(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelDSoulDscrpt2=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteArrow(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteArrow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteArrow(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.spriteArrow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonPVP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonPVP);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// buttonPVP is typed UIButton. Slot 2 must hold a UIButton, not the GameObject it sits on.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonPVP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonPVP=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogAttribute(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.dialogAttribute);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogAttribute(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.dialogAttribute=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fangSkillHeader(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fangSkillHeader);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fangSkillHeader(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.fangSkillHeader=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelMVP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelMVP);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelMVP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelMVP=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogAbility(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.dialogAbility);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogAbility(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.dialogAbility=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AbilityNameLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AbilityNameLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AbilityNameLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.AbilityNameLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AbilityDescLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AbilityDescLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AbilityDescLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.AbilityDescLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Ability2NameLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Ability2NameLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Ability2NameLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.Ability2NameLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Ability2DescLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Ability2DescLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Ability2DescLabel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.Ability2DescLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FangContainer(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.FangContainer);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_FangContainer(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.FangContainer=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_skillDetailPopUp(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.skillDetailPopUp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_skillDetailPopUp(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.skillDetailPopUp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FanDetailAnimation(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.FanDetailAnimation);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_FanDetailAnimation(IntPtr l) {
		// FanDetailAnimation is a UnityEngine.Animation component. The Lua key registered for it
		// in reg uses this exact spelling.
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.Animation v;
			checkType(l,2,out v);
			self.FanDetailAnimation=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteIcon(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteIcon);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteIcon(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.spriteIcon=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteButtonProtect(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteButtonProtect);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteButtonProtect(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.spriteButtonProtect=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_generalWindow(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.generalWindow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_generalWindow(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.generalWindow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__monsterManager(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._monsterManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// _monsterManager is typed FangMenuManager, and slot 2 must hold that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__monsterManager(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			FangMenuManager v;
			checkType(l,2,out v);
			self._monsterManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fang(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fang);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// set_fang only replaces the MonsterFang field. It does not call Open or any other method, so
	/// nothing on screen is refreshed by this assignment alone.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fang(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			MonsterFang v;
			checkType(l,2,out v);
			self.fang=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteGachaRarity(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteGachaRarity);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteGachaRarity(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.spriteGachaRarity=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_GachaRarity(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.GachaRarity);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_GachaRarity(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.GachaRarity=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// EmblemSpriteDict is static. Neither wrapper calls checkSelf, and both use the class field,
	/// so Lua can reach it without an instance. Keys are Int32 and values are String.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_EmblemSpriteDict(IntPtr l) {
		try {
			pushValue(l,true);
			// The static field is read directly and there is one shared dictionary, whichever
			// object Lua reached it through.
			pushValue(l,FangDetailManager.EmblemSpriteDict);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The setter replaces the shared dictionary for every FangDetailManager at once. The new value
	/// is still taken from slot 2, the same slot the instance setters use.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_EmblemSpriteDict(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> v;
			checkType(l,2,out v);
			FangDetailManager.EmblemSpriteDict=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_is_burst(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.is_burst);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// is_burst is a System.Boolean. Lua passes true or false in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_is_burst(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.is_burst=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelLoading(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelLoading);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelLoading(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.labelLoading=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ParenetContainer(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ParenetContainer);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ParenetContainer(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.ParenetContainer=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PlayerDetailAnimation(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.PlayerDetailAnimation);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PlayerDetailAnimation(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.Animation v;
			checkType(l,2,out v);
			self.PlayerDetailAnimation=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_scopeGrid(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.scopeGrid);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_scopeGrid(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			SkillScopeGridManager v;
			checkType(l,2,out v);
			self.scopeGrid=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteButtonAutoDir(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteButtonAutoDir);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteButtonAutoDir(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UISprite v;
			checkType(l,2,out v);
			self.spriteButtonAutoDir=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonAttrBase(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonAttrBase);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonAttrBase(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.buttonAttrBase=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_widgetJewel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.widgetJewel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_widgetJewel(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.widgetJewel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonDoll(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonDoll);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonDoll(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.buttonDoll=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_widgetCatalog(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.widgetCatalog);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_widgetCatalog(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.widgetCatalog=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelSpecies(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelSpecies);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelSpecies(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelSpecies=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_strSpeciesJP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.strSpeciesJP);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// strSpeciesJP is a string array and is read with checkArray.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_strSpeciesJP(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			System.String[] v;
			checkArray(l,2,out v);
			self.strSpeciesJP=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_widgetJewelIcons(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.widgetJewelIcons);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_widgetJewelIcons(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.widgetJewelIcons=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// IsOpening and IsShow have getters only. reg registers them with a null setter, so Lua can
	/// read them but has no setter to call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsOpening(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsOpening);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsShow(IntPtr l) {
		try {
			FangDetailManager self=(FangDetailManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsShow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers every wrapper under the Lua type name FangDetailManager. The addMember calls fill
	/// the type table opened by getTypeTable, and createTypeMetatable runs last to build the type
	/// from it. Keep new registrations between those two calls.
	/// </summary>
	static public void reg(IntPtr l) {
		// This string is the name Lua scripts use for the type. It has to stay in step with the
		// type passed to createTypeMetatable below.
		getTypeTable(l,"FangDetailManager");
		// Methods are registered by delegate alone, so their Lua name comes from the wrapper
		// method's own name. Renaming a wrapper renames what Lua scripts call.
		addMember(l,Open);
		addMember(l,ClickSkillDialog);
		addMember(l,CloseWindow);
		addMember(l,onFinishTweenAlpha);
		addMember(l,ProtectMonster);
		addMember(l,OnOpenDetailStatus);
		addMember(l,OnEnemyAttack);
		addMember(l,SetAutoDir);
		addMember(l,OnPVPInfo);
		addMember(l,OnPVPAttributeInfo);
		addMember(l,OnJewelInfoButton);
		addMember(l,OnJewelChangeButton);
		addMember(l,OnDollDispButton);
		addMember(l,OnCatalogButton);
		addMember(l,OnLimitBreakButton);
		addMember(l,SetJewelIcon);
		addMember(l,ChangeSpeed);
		addMember(l,PlayAnimation);
		// For fields, the string is the key Lua indexes. The final true marks it as an instance
		// member, reached through an object.
		addMember(l,"labelName",get_labelName,set_labelName,true);
		addMember(l,"labelHP",get_labelHP,set_labelHP,true);
		addMember(l,"labelAttack",get_labelAttack,set_labelAttack,true);
		addMember(l,"labelDefense",get_labelDefense,set_labelDefense,true);
		addMember(l,"labelPlusHP",get_labelPlusHP,set_labelPlusHP,true);
		addMember(l,"labelPlusAttack",get_labelPlusAttack,set_labelPlusAttack,true);
		addMember(l,"labelPlusDefense",get_labelPlusDefense,set_labelPlusDefense,true);
		addMember(l,"labelLevel",get_labelLevel,set_labelLevel,true);
		addMember(l,"labelCost",get_labelCost,set_labelCost,true);
		addMember(l,"labelExp",get_labelExp,set_labelExp,true);
		addMember(l,"labelExpNext",get_labelExpNext,set_labelExpNext,true);
		addMember(l,"labelFangSkill",get_labelFangSkill,set_labelFangSkill,true);
		addMember(l,"labelFangSkillTurn",get_labelFangSkillTurn,set_labelFangSkillTurn,true);
		addMember(l,"labelFangSkillLevel",get_labelFangSkillLevel,set_labelFangSkillLevel,true);
		addMember(l,"labelFangSkillDscrpt",get_labelFangSkillDscrpt,set_labelFangSkillDscrpt,true);
		addMember(l,"labelFangSkillDscrpt2",get_labelFangSkillDscrpt2,set_labelFangSkillDscrpt2,true);
		addMember(l,"labelMonsSkill",get_labelMonsSkill,set_labelMonsSkill,true);
		addMember(l,"labelMonsSkillDscrpt",get_labelMonsSkillDscrpt,set_labelMonsSkillDscrpt,true);
		addMember(l,"labelMonsSkillDscrpt2",get_labelMonsSkillDscrpt2,set_labelMonsSkillDscrpt2,true);
		addMember(l,"labelSerif",get_labelSerif,set_labelSerif,true);
		addMember(l,"labelSpecialText",get_labelSpecialText,set_labelSpecialText,true);
		addMember(l,"labelLuck",get_labelLuck,set_labelLuck,true);
		addMember(l,"barExpNext",get_barExpNext,set_barExpNext,true);
		addMember(l,"barSkillExp",get_barSkillExp,set_barSkillExp,true);
		addMember(l,"bgObject",get_bgObject,set_bgObject,true);
		addMember(l,"effectAura",get_effectAura,set_effectAura,true);
		addMember(l,"effectAuraObjects",get_effectAuraObjects,set_effectAuraObjects,true);
		addMember(l,"customSoulSprite",get_customSoulSprite,set_customSoulSprite,true);
		addMember(l,"labelBrave",get_labelBrave,set_labelBrave,true);
		addMember(l,"LimitBreakDollCount",get_LimitBreakDollCount,set_LimitBreakDollCount,true);
		addMember(l,"plateDuel",get_plateDuel,set_plateDuel,true);
		addMember(l,"labelDSkill",get_labelDSkill,set_labelDSkill,true);
		addMember(l,"labelDSkillTurn",get_labelDSkillTurn,set_labelDSkillTurn,true);
		addMember(l,"labelDSkillDscrpt",get_labelDSkillDscrpt,set_labelDSkillDscrpt,true);
		addMember(l,"labelDSkillDscrpt2",get_labelDSkillDscrpt2,set_labelDSkillDscrpt2,true);
		addMember(l,"labelDSoul",get_labelDSoul,set_labelDSoul,true);
		addMember(l,"labelDSoulDscrpt",get_labelDSoulDscrpt,set_labelDSoulDscrpt,true);
		addMember(l,"labelDSoulDscrpt2",get_labelDSoulDscrpt2,set_labelDSoulDscrpt2,true);
		addMember(l,"spriteArrow",get_spriteArrow,set_spriteArrow,true);
		addMember(l,"buttonPVP",get_buttonPVP,set_buttonPVP,true);
		addMember(l,"dialogAttribute",get_dialogAttribute,set_dialogAttribute,true);
		addMember(l,"fangSkillHeader",get_fangSkillHeader,set_fangSkillHeader,true);
		addMember(l,"labelMVP",get_labelMVP,set_labelMVP,true);
		addMember(l,"dialogAbility",get_dialogAbility,set_dialogAbility,true);
		addMember(l,"AbilityNameLabel",get_AbilityNameLabel,set_AbilityNameLabel,true);
		addMember(l,"AbilityDescLabel",get_AbilityDescLabel,set_AbilityDescLabel,true);
		addMember(l,"Ability2NameLabel",get_Ability2NameLabel,set_Ability2NameLabel,true);
		addMember(l,"Ability2DescLabel",get_Ability2DescLabel,set_Ability2DescLabel,true);
		addMember(l,"FangContainer",get_FangContainer,set_FangContainer,true);
		addMember(l,"skillDetailPopUp",get_skillDetailPopUp,set_skillDetailPopUp,true);
		// The Lua key keeps the field's spelling FanDetailAnimation. Scripts must index it that
		// way.
		addMember(l,"FanDetailAnimation",get_FanDetailAnimation,set_FanDetailAnimation,true);
		addMember(l,"spriteIcon",get_spriteIcon,set_spriteIcon,true);
		addMember(l,"spriteButtonProtect",get_spriteButtonProtect,set_spriteButtonProtect,true);
		addMember(l,"generalWindow",get_generalWindow,set_generalWindow,true);
		// The leading underscore is part of the Lua key, matching the field name.
		addMember(l,"_monsterManager",get__monsterManager,set__monsterManager,true);
		addMember(l,"fang",get_fang,set_fang,true);
		addMember(l,"spriteGachaRarity",get_spriteGachaRarity,set_spriteGachaRarity,true);
		addMember(l,"GachaRarity",get_GachaRarity,set_GachaRarity,true);
		// false marks EmblemSpriteDict as a static member, matching its wrappers, which never read
		// an instance.
		addMember(l,"EmblemSpriteDict",get_EmblemSpriteDict,set_EmblemSpriteDict,false);
		addMember(l,"is_burst",get_is_burst,set_is_burst,true);
		addMember(l,"labelLoading",get_labelLoading,set_labelLoading,true);
		// The Lua key keeps the field's spelling ParenetContainer.
		addMember(l,"ParenetContainer",get_ParenetContainer,set_ParenetContainer,true);
		addMember(l,"PlayerDetailAnimation",get_PlayerDetailAnimation,set_PlayerDetailAnimation,true);
		addMember(l,"scopeGrid",get_scopeGrid,set_scopeGrid,true);
		addMember(l,"spriteButtonAutoDir",get_spriteButtonAutoDir,set_spriteButtonAutoDir,true);
		addMember(l,"buttonAttrBase",get_buttonAttrBase,set_buttonAttrBase,true);
		addMember(l,"widgetJewel",get_widgetJewel,set_widgetJewel,true);
		addMember(l,"buttonDoll",get_buttonDoll,set_buttonDoll,true);
		addMember(l,"widgetCatalog",get_widgetCatalog,set_widgetCatalog,true);
		addMember(l,"labelSpecies",get_labelSpecies,set_labelSpecies,true);
		addMember(l,"strSpeciesJP",get_strSpeciesJP,set_strSpeciesJP,true);
		addMember(l,"widgetJewelIcons",get_widgetJewelIcons,set_widgetJewelIcons,true);
		// A null setter leaves the member read-only from Lua, matching the absence of
		// set_IsOpening and set_IsShow.
		addMember(l,"IsOpening",get_IsOpening,null,true);
		addMember(l,"IsShow",get_IsShow,null,true);
		// The constructor wrapper serves FangDetailManager() calls from Lua. MonoBehaviour is
		// passed as the base type, so members registered for the base stay reachable through the
		// parent metatable.
		createTypeMetatable(l,constructor, typeof(FangDetailManager),typeof(UnityEngine.MonoBehaviour));
	}
}
