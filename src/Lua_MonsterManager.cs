using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds MonsterManager for Lua scripts: the monster screen, its lists and its merge views.
/// </summary>
public class Lua_MonsterManager : LuaObject {
	/// <summary>
	/// Each wrapper is a static function the Lua runtime calls through a native pointer, which is
	/// why it carries this attribute. All wrappers share one protocol: push true as a success flag,
	/// push any result after it, and return how many values were pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		// The body runs inside try so no managed exception unwinds through the native Lua frames.
		// Instead, error(l,e) reports it to the calling script.
		try {
			MonsterManager o;
			// The instance is created with new rather than added to a GameObject. It goes back to
			// Lua as the second value, after the flag.
			o=new MonsterManager();
			pushValue(l,true);
			pushValue(l,o);
			// Two values go back: the success flag, then the new instance.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Initialize(IntPtr l) {
		try {
			// Stack slot 1 holds the receiver. The cast throws if that value is not a
			// MonsterManager, and the catch turns the throw into a Lua error.
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.Initialize();
			pushValue(l,true);
			// Calls with no result push only the success flag, so Lua sees a single true.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateMonsterList(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean a1;
			// Arguments begin at slot 2 because slot 1 is self. Here the Boolean from slot 2 is
			// passed straight to UpdateMonsterList.
			checkType(l,2,out a1);
			self.UpdateMonsterList(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetMonsterListScrollPoint(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.ResetMonsterListScrollPoint();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetMonsterListScrollPointForce(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.ResetMonsterListScrollPointForce();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ExpandMonsterButtons(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.ExpandMonsterButtons();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShrinkMonsterButtons(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.ShrinkMonsterButtons();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMonsterList(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMonsterList();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetSelectedMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 a1;
			// SetSelectedMonster and UnsetSelectedMonster take an Int32. The Mark variants take
			// Int32/Int64/Boolean and a lone Int64, so scripts must pass the kind each one
			// expects.
			checkType(l,2,out a1);
			self.SetSelectedMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnsetSelectedMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.UnsetSelectedMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetBaseMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int64 a1;
			// The argument is read as Int64, so the Lua number is converted to a 64-bit integer
			// before SetBaseMonster sees it.
			checkType(l,2,out a1);
			self.SetBaseMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenSortDialog(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.OpenSortDialog();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSortMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			// The sort mode string is the second value. Lua callers must skip the leading flag to
			// reach it.
			System.String ret=self.GetSortMode();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSortModeString(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			// Same two-value shape as GetSortMode: the flag first, then the string from
			// GetSortModeString.
			System.String ret=self.GetSortModeString();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenDetail(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 a1;
			// OpenDetail takes an Int32 from slot 2 and an Int64 from slot 3. Lua arguments must
			// come in that order, because the types differ and are not checked against each other.
			checkType(l,2,out a1);
			System.Int64 a2;
			checkType(l,3,out a2);
			self.OpenDetail(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DecideFeedsMulti(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.DecideFeedsMulti();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetTopMenuMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetTopMenuMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetListMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.SetListMode(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeBaseMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeBaseMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeBaseModePowerUp(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeBaseModePowerUp();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeBaseModeLimitBreak(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeBaseModeLimitBreak();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeFeedCustomSoulMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeFeedCustomSoulMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeFeedOnlyFang(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.SetMergeFeedOnlyFang(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeFeedChangeJewelMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeFeedChangeJewelMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeFeedsMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeFeedsMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeFeedsMultiModeSelected(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeFeedsMultiModeSelected();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMergeFeedsMultiMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetMergeFeedsMultiMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetArmamentMergeMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Collections.Generic.IEnumerable<MonsterFang> a1;
			// The collection is read with checkType as an IEnumerable<MonsterFang>, not with
			// checkArray as the MonsterFang[] parameters are. The Int32 follows in slot 3.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.SetArmamentMergeMode(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAddAbilityMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetAddAbilityMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetArmament(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetArmament();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetSellModeSelect(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetSellModeSelect();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetSellMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetSellMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetEquipMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.SetEquipMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetPvPEquipMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			MonsterFang[] a1;
			// checkArray converts slot 2 into a MonsterFang[], matching the array parameter of
			// SetPvPEquipMode.
			checkArray(l,2,out a1);
			self.SetPvPEquipMode(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int clearPanel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.clearPanel();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetSelectedMonsterMark(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int64 a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			// Three arguments in slots 2 to 4: Int32, Int64 and Boolean, in that order.
			checkType(l,4,out a3);
			self.SetSelectedMonsterMark(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UnsetSelectedMonsterMark(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int64 a1;
			checkType(l,2,out a1);
			// Unlike SetSelectedMonsterMark, the unset call takes only the Int64 from slot 2.
			self.UnsetSelectedMonsterMark(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateCurrentEquipedMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.UpdateCurrentEquipedMonster();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateCurrentEquipedPvpMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			MonsterFang[] a1;
			// Same array conversion as SetPvPEquipMode; slot 2 becomes a MonsterFang[].
			checkArray(l,2,out a1);
			self.UpdateCurrentEquipedPvpMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateEquipedMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean a1;
			// The Boolean from slot 2 is passed unchanged to UpdateEquipedMonster.
			checkType(l,2,out a1);
			self.UpdateEquipedMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateMonsterListCostCheck(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 a1;
			// The Int32 in slot 2 is passed straight through; this wrapper applies no range check.
			checkType(l,2,out a1);
			self.UpdateMonsterListCostCheck(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDetailUID(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int64 a1;
			checkType(l,2,out a1);
			self.SetDetailUID(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClosePnaelMerge(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.ClosePnaelMerge();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateAbilityUpMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			Armament a1;
			// Slot 2 must convert to an Armament, otherwise checkType throws and the catch reports
			// it.
			checkType(l,2,out a1);
			self.UpdateAbilityUpMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RecoverySetMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int64 a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			// RecoverySetMode takes an Int64 then a Boolean, from slots 2 and 3.
			checkType(l,3,out a2);
			self.RecoverySetMode(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsListMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			// The Boolean answer is the second value. The first value is always the success flag,
			// so a caller that reads only the first value gets true whatever the mode.
			System.Boolean ret=self.IsListMode();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsArmamentMergeMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			// Same two-value shape: flag first, then the result of IsArmamentMergeMode.
			System.Boolean ret=self.IsArmamentMergeMode();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddArmamentMergeList(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int64 a1;
			// The id is read as Int64 before AddArmamentMergeList receives it.
			checkType(l,2,out a1);
			self.AddArmamentMergeList(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateLimitBreakAvailableMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.UpdateLimitBreakAvailableMonster();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AvailableFilter(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Predicate<MonsterFang> a1;
			// The Lua function is wrapped as a Predicate<MonsterFang>. The op code checkDelegate
			// returns is not used, so the converted delegate is always passed straight to
			// AvailableFilter.
			LuaDelegation.checkDelegate(l,2,out a1);
			self.AvailableFilter(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnPushLimitBreakModeButton(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.OnPushLimitBreakModeButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnPushPowerUpModeButton(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.OnPushPowerUpModeButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateLimitBreakMergeFeedsMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			MonsterFang a1;
			// Slot 2 must convert to a MonsterFang for UpdateLimitBreakMergeFeedsMonster.
			checkType(l,2,out a1);
			self.UpdateLimitBreakMergeFeedsMonster(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateLimitBreakItemMonster(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.UpdateLimitBreakItemMonster();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DecideUpAbilityFang(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.DecideUpAbilityFang();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DecideAddAbilityFang(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			self.DecideAddAbilityFang();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CreateAbilityInfo(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			Ability a1;
			// Ability comes from slot 2, an Int32 from slot 3 and a Single from slot 4. The Lua
			// number in slot 4 is narrowed to Single.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Single a3;
			checkType(l,4,out a3);
			// The GameObject from CreateAbilityInfo goes back as the second value, after the flag.
			UnityEngine.GameObject ret=self.CreateAbilityInfo(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateAbilityInfo(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject a1;
			// The GameObject to update is slot 2, and slot 3 is narrowed to Single.
			checkType(l,2,out a1);
			System.Single a2;
			checkType(l,3,out a2);
			self.UpdateAbilityInfo(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__detailManager(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			// Field getters push the flag and then the field's current value; they never call a
			// method on the manager.
			pushValue(l,self._detailManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__detailManager(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			MonsterDetailManager v;
			checkType(l,2,out v);
			// Field setters overwrite the field with the value converted from slot 2. Nothing else
			// on the manager is refreshed here.
			self._detailManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__mergeManager(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._mergeManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__mergeManager(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			MonsterMergeManager v;
			checkType(l,2,out v);
			self._mergeManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__sellManager(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._sellManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__sellManager(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			MonsterSellModeManager v;
			checkType(l,2,out v);
			self._sellManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelInfo(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelInfo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelInfo(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelInfo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelSort(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelSort);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelSort(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelSort=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelBox(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelBox);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelBox(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.labelBox=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_scrollView(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.scrollView);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_scrollView(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UIScrollView v;
			checkType(l,2,out v);
			self.scrollView=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_uIPanel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.uIPanel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_uIPanel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UIPanel v;
			checkType(l,2,out v);
			self.uIPanel=v;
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
			MonsterManager self=(MonsterManager)checkSelf(l);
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
			MonsterManager self=(MonsterManager)checkSelf(l);
			UISprite[] v;
			// checkArray builds a UISprite[] from slot 2, and the field then holds that array in
			// place of the previous one.
			checkArray(l,2,out v);
			self.spriteIcon=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonIcon(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonIcon);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonIcon(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UIButton[] v;
			// Same array rule as spriteIcon, for a UIButton[].
			checkArray(l,2,out v);
			self.buttonIcon=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelSell(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelSell);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelSell(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelSell=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelMergeMulti(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelMergeMulti);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelMergeMulti(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelMergeMulti=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelFangOver(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelFangOver);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelFangOver(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelFangOver=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelEquip(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelEquip);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelEquip(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelEquip=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelEquipRemover(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelEquipRemover);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelEquipRemover(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelEquipRemover=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelMerge(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelMerge);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelMerge(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelMerge=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelTopMenu(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelTopMenu);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelTopMenu(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelTopMenu=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelDetail(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelDetail);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelDetail(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelDetail=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_scrollBar(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.scrollBar);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_scrollBar(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.scrollBar=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sortWidget(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sortWidget);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sortWidget(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.sortWidget=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_numberWidget(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.numberWidget);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_numberWidget(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.numberWidget=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_onFangSelected(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.onFangSelected);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_onFangSelected(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Action<MonsterFang> v;
			// The op code from checkDelegate decides how the Lua value is applied. 0 replaces
			// every handler already attached, 1 adds this one and 2 removes it. Any other value
			// leaves onFangSelected unchanged, yet the wrapper still returns the success flag.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onFangSelected=v;
			else if(op==1) self.onFangSelected+=v;
			else if(op==2) self.onFangSelected-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_onClose(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.onClose);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_onClose(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Action v;
			// Same op rule as onFangSelected. A plain assignment from Lua (op 0) overwrites the
			// whole invocation list, so handlers attached from C# are dropped with it.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onClose=v;
			else if(op==1) self.onClose+=v;
			else if(op==2) self.onClose-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_onDecide(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.onDecide);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_onDecide(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Action<MonsterFang> v;
			// onDecide follows the same rule: 0 assigns, 1 adds and 2 removes. Other op values
			// leave the delegate untouched but still report success.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onDecide=v;
			else if(op==1) self.onDecide+=v;
			else if(op==2) self.onDecide-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelAbilityUp(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelAbilityUp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelAbilityUp(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelAbilityUp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_panelAbilityAdd(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.panelAbilityAdd);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_panelAbilityAdd(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.panelAbilityAdd=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_abilityInfoObj(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.abilityInfoObj);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_abilityInfoObj(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.abilityInfoObj=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_abilityNameLabel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.abilityNameLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_abilityNameLabel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.abilityNameLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_abilityDescLabel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.abilityDescLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_abilityDescLabel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.abilityDescLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_successRateLabel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.successRateLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_successRateLabel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.successRateLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_abilityInfoObjects(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.abilityInfoObjects);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_abilityInfoObjects(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Collections.Generic.List<UnityEngine.GameObject> v;
			// The list from slot 2 replaces abilityInfoObjects outright; it is not merged with the
			// existing entries.
			checkType(l,2,out v);
			self.abilityInfoObjects=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AbilityBase);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			PoolBehavior v;
			// Each PoolBehavior field is replaced as a whole by the value converted from slot 2.
			checkType(l,2,out v);
			self.AbilityBase=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NativeAbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.NativeAbilityBase);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NativeAbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			PoolBehavior v;
			checkType(l,2,out v);
			self.NativeAbilityBase=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SealedAbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SealedAbilityBase);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SealedAbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			PoolBehavior v;
			checkType(l,2,out v);
			self.SealedAbilityBase=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_BlankAbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.BlankAbilityBase);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_BlankAbilityBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			PoolBehavior v;
			checkType(l,2,out v);
			self.BlankAbilityBase=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MonsterButtonBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.MonsterButtonBase);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MonsterButtonBase(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			PoolBehavior v;
			checkType(l,2,out v);
			self.MonsterButtonBase=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mergeBaseArm(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.mergeBaseArm);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mergeBaseArm(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			Armament v;
			checkType(l,2,out v);
			// mergeBaseArm is overwritten with the Armament from slot 2.
			self.mergeBaseArm=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_doneInit(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.doneInit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_doneInit(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// doneInit is writable from Lua, so a script can change the flag directly without
			// calling Initialize.
			self.doneInit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_limit_cost(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.limit_cost);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_limit_cost(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// limit_cost stores the Int32 exactly as given; the wrapper enforces no bound.
			self.limit_cost=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SelectedFangList(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SelectedFangList);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SelectedFangList(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Collections.Generic.List<System.Int64> v;
			checkType(l,2,out v);
			// SelectedFangList is replaced by the List<Int64> converted from slot 2.
			self.SelectedFangList=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SelectAbilityUid(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.SelectAbilityUid);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SelectAbilityUid(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int64 v;
			checkType(l,2,out v);
			// SelectAbilityUid is stored as an Int64 converted from the Lua number.
			self.SelectAbilityUid=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsLimitBreakMerge(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsLimitBreakMerge);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsLimitBreakMerge(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// The Boolean mode flags here and below are plain field writes. Setting one from Lua
			// does not run any of the Set...Mode methods above.
			self.IsLimitBreakMerge=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsCustomSoul(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsCustomSoul);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsCustomSoul(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsCustomSoul=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsChangeJewel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsChangeJewel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsChangeJewel(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsChangeJewel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsKyokugenBreak(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsKyokugenBreak);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsKyokugenBreak(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsKyokugenBreak=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsKyokugenBreakAnime(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsKyokugenBreakAnime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsKyokugenBreakAnime(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsKyokugenBreakAnime=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ChangeJewelNo(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ChangeJewelNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ChangeJewelNo(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// ChangeJewelNo takes the Int32 from slot 2 unchanged.
			self.ChangeJewelNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteModeButton(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteModeButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteModeButton(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UISprite[] v;
			checkArray(l,2,out v);
			// The UISprite[] from slot 2 replaces spriteModeButton.
			self.spriteModeButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_limitBreakModeButtons(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.limitBreakModeButtons);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_limitBreakModeButtons(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.limitBreakModeButtons=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsAddAbilityMode(IntPtr l) {
		try {
			MonsterManager self=(MonsterManager)checkSelf(l);
			pushValue(l,true);
			// This getter is the only Lua access to IsAddAbilityMode; the registration passes no
			// setter.
			pushValue(l,self.IsAddAbilityMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers every wrapper of this class on the given Lua state. The order is fixed: open the
	/// type table, add methods and properties, then create the metatable.
	/// </summary>
	static public void reg(IntPtr l) {
		// Opens the table that every following addMember writes into. The string is the type name
		// scripts see, so changing it affects every Lua caller of this type.
		getTypeTable(l,"MonsterManager");
		// Method entries added without a name string take their Lua name from the wrapper's own
		// method name. Renaming a wrapper therefore renames the member for scripts.
		addMember(l,Initialize);
		addMember(l,UpdateMonsterList);
		addMember(l,ResetMonsterListScrollPoint);
		addMember(l,ResetMonsterListScrollPointForce);
		addMember(l,ExpandMonsterButtons);
		addMember(l,ShrinkMonsterButtons);
		addMember(l,SetMonsterList);
		addMember(l,SetSelectedMonster);
		addMember(l,UnsetSelectedMonster);
		addMember(l,SetBaseMonster);
		addMember(l,OpenSortDialog);
		addMember(l,GetSortMode);
		addMember(l,GetSortModeString);
		addMember(l,OpenDetail);
		addMember(l,DecideFeedsMulti);
		addMember(l,SetTopMenuMode);
		addMember(l,SetListMode);
		addMember(l,SetMergeBaseMode);
		addMember(l,SetMergeBaseModePowerUp);
		addMember(l,SetMergeBaseModeLimitBreak);
		addMember(l,SetMergeFeedCustomSoulMode);
		addMember(l,SetMergeFeedOnlyFang);
		addMember(l,SetMergeFeedChangeJewelMode);
		addMember(l,SetMergeFeedsMode);
		addMember(l,SetMergeFeedsMultiModeSelected);
		addMember(l,SetMergeFeedsMultiMode);
		addMember(l,SetArmamentMergeMode);
		addMember(l,SetAddAbilityMode);
		addMember(l,SetArmament);
		addMember(l,SetSellModeSelect);
		addMember(l,SetSellMode);
		addMember(l,SetEquipMode);
		addMember(l,SetPvPEquipMode);
		addMember(l,clearPanel);
		addMember(l,SetSelectedMonsterMark);
		addMember(l,UnsetSelectedMonsterMark);
		addMember(l,UpdateCurrentEquipedMonster);
		addMember(l,UpdateCurrentEquipedPvpMonster);
		addMember(l,UpdateEquipedMonster);
		addMember(l,UpdateMonsterListCostCheck);
		addMember(l,SetDetailUID);
		addMember(l,ClosePnaelMerge);
		addMember(l,UpdateAbilityUpMonster);
		addMember(l,RecoverySetMode);
		addMember(l,IsListMode);
		addMember(l,IsArmamentMergeMode);
		addMember(l,AddArmamentMergeList);
		addMember(l,UpdateLimitBreakAvailableMonster);
		addMember(l,AvailableFilter);
		addMember(l,OnPushLimitBreakModeButton);
		addMember(l,OnPushPowerUpModeButton);
		addMember(l,UpdateLimitBreakMergeFeedsMonster);
		addMember(l,UpdateLimitBreakItemMonster);
		addMember(l,DecideUpAbilityFang);
		addMember(l,DecideAddAbilityFang);
		addMember(l,CreateAbilityInfo);
		addMember(l,UpdateAbilityInfo);
		// Property entries pair a getter and a setter under the quoted string, and that string is
		// the Lua-visible name, not the wrapper name. Each field below needs both wrappers to be
		// readable and writable from Lua.
		addMember(l,"_detailManager",get__detailManager,set__detailManager,true);
		addMember(l,"_mergeManager",get__mergeManager,set__mergeManager,true);
		addMember(l,"_sellManager",get__sellManager,set__sellManager,true);
		addMember(l,"labelInfo",get_labelInfo,set_labelInfo,true);
		addMember(l,"labelSort",get_labelSort,set_labelSort,true);
		addMember(l,"labelBox",get_labelBox,set_labelBox,true);
		addMember(l,"scrollView",get_scrollView,set_scrollView,true);
		addMember(l,"uIPanel",get_uIPanel,set_uIPanel,true);
		addMember(l,"spriteIcon",get_spriteIcon,set_spriteIcon,true);
		addMember(l,"buttonIcon",get_buttonIcon,set_buttonIcon,true);
		addMember(l,"panelSell",get_panelSell,set_panelSell,true);
		addMember(l,"panelMergeMulti",get_panelMergeMulti,set_panelMergeMulti,true);
		addMember(l,"panelFangOver",get_panelFangOver,set_panelFangOver,true);
		addMember(l,"panelEquip",get_panelEquip,set_panelEquip,true);
		addMember(l,"panelEquipRemover",get_panelEquipRemover,set_panelEquipRemover,true);
		addMember(l,"panelMerge",get_panelMerge,set_panelMerge,true);
		addMember(l,"panelTopMenu",get_panelTopMenu,set_panelTopMenu,true);
		addMember(l,"panelDetail",get_panelDetail,set_panelDetail,true);
		addMember(l,"scrollBar",get_scrollBar,set_scrollBar,true);
		addMember(l,"sortWidget",get_sortWidget,set_sortWidget,true);
		addMember(l,"numberWidget",get_numberWidget,set_numberWidget,true);
		// The three delegate properties use setters that honour the assign/add/remove op code,
		// unlike the plain field setters above.
		addMember(l,"onFangSelected",get_onFangSelected,set_onFangSelected,true);
		addMember(l,"onClose",get_onClose,set_onClose,true);
		addMember(l,"onDecide",get_onDecide,set_onDecide,true);
		addMember(l,"panelAbilityUp",get_panelAbilityUp,set_panelAbilityUp,true);
		addMember(l,"panelAbilityAdd",get_panelAbilityAdd,set_panelAbilityAdd,true);
		addMember(l,"abilityInfoObj",get_abilityInfoObj,set_abilityInfoObj,true);
		addMember(l,"abilityNameLabel",get_abilityNameLabel,set_abilityNameLabel,true);
		addMember(l,"abilityDescLabel",get_abilityDescLabel,set_abilityDescLabel,true);
		addMember(l,"successRateLabel",get_successRateLabel,set_successRateLabel,true);
		addMember(l,"abilityInfoObjects",get_abilityInfoObjects,set_abilityInfoObjects,true);
		addMember(l,"AbilityBase",get_AbilityBase,set_AbilityBase,true);
		addMember(l,"NativeAbilityBase",get_NativeAbilityBase,set_NativeAbilityBase,true);
		addMember(l,"SealedAbilityBase",get_SealedAbilityBase,set_SealedAbilityBase,true);
		addMember(l,"BlankAbilityBase",get_BlankAbilityBase,set_BlankAbilityBase,true);
		addMember(l,"MonsterButtonBase",get_MonsterButtonBase,set_MonsterButtonBase,true);
		addMember(l,"mergeBaseArm",get_mergeBaseArm,set_mergeBaseArm,true);
		addMember(l,"doneInit",get_doneInit,set_doneInit,true);
		addMember(l,"limit_cost",get_limit_cost,set_limit_cost,true);
		addMember(l,"SelectedFangList",get_SelectedFangList,set_SelectedFangList,true);
		addMember(l,"SelectAbilityUid",get_SelectAbilityUid,set_SelectAbilityUid,true);
		addMember(l,"IsLimitBreakMerge",get_IsLimitBreakMerge,set_IsLimitBreakMerge,true);
		addMember(l,"IsCustomSoul",get_IsCustomSoul,set_IsCustomSoul,true);
		addMember(l,"IsChangeJewel",get_IsChangeJewel,set_IsChangeJewel,true);
		addMember(l,"IsKyokugenBreak",get_IsKyokugenBreak,set_IsKyokugenBreak,true);
		addMember(l,"IsKyokugenBreakAnime",get_IsKyokugenBreakAnime,set_IsKyokugenBreakAnime,true);
		addMember(l,"ChangeJewelNo",get_ChangeJewelNo,set_ChangeJewelNo,true);
		addMember(l,"spriteModeButton",get_spriteModeButton,set_spriteModeButton,true);
		addMember(l,"limitBreakModeButtons",get_limitBreakModeButtons,set_limitBreakModeButtons,true);
		// The setter slot is null, so IsAddAbilityMode can be read from Lua but not written; only
		// a getter wrapper exists for it.
		addMember(l,"IsAddAbilityMode",get_IsAddAbilityMode,null,true);
		// Runs after every addMember so the table opened by getTypeTable already holds all members
		// when it becomes the type's metatable. constructor serves as the Lua-side factory, and
		// MonoBehaviour is given as the base type.
		createTypeMetatable(l,constructor, typeof(MonsterManager),typeof(UnityEngine.MonoBehaviour));
	}
}
