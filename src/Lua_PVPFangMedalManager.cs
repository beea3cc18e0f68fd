using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds PVPFangMedalManager for Lua scripts: the fang medals of a PVP battle.
/// </summary>
public class Lua_PVPFangMedalManager : LuaObject {
	/// <summary>
	/// The attribute lets native Lua call this static method on ahead-of-time compiled platforms,
	/// where managed callbacks must be marked in advance. The return value is how many values were
	/// pushed onto the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			PVPFangMedalManager o;
			o=new PVPFangMedalManager();
			// The leading true is a success flag that the Lua side reads before any result. That
			// is why the constructor returns 2: the flag, then the new object.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// error(l,e) reports the exception back to Lua as a failed call. This keeps the
			// exception from propagating out of a callback invoked from native code.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateSkillText(IntPtr l) {
		try {
			// checkSelf reads stack slot 1, the receiver of a colon call from Lua. Method
			// arguments therefore start at slot 2.
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.UpdateSkillText();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetFang(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.ResetFang();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetEnchantBurst(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			// Slots 2, 3 and 4 are read in the same order as the parameters of SetEnchantBurst.
			// Reordering the checkType calls would silently swap the two string arguments. A value
			// that does not convert fails here, before the method runs.
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			self.SetEnchantBurst(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearEnchantBurst(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.ClearEnchantBurst();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDuelSoulText(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.SetDuelSoulText(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DispSoulText(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.DispSoulText(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnSwitchAssistSkill(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.OnSwitchAssistSkill();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CutInSword(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			self.CutInSword(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CutOutSword(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.CutOutSword();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckAssistSkillAvailable(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			// Methods that return a value push two results: the success flag, then the value
			// itself.
			System.Boolean ret=self.CheckAssistSkillAvailable();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateText(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.UpdateText();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OpenFangStatus(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.OpenFangStatus();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartRecoveryHitpoint(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean ret=self.StartRecoveryHitpoint();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetAssistSkillPower(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// The int argument in slot 2 is passed through unchanged. Any range rule on it is up
			// to GetAssistSkillPower.
			System.Int32 ret=self.GetAssistSkillPower(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAssistSkillPower(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.SetAssistSkillPower(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChargeAssistSkillPower(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.ChargeAssistSkillPower(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateStatusDisp(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.UpdateStatusDisp(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateHPGauge(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			self.UpdateHPGauge();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetEnemyNo(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// This returns 2 as well: the flag, then the value GetEnemyNo produced for the
			// argument in slot 2.
			System.Int32 ret=self.GetEnemyNo(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAura(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			// The index in slot 2 comes before the flag in slot 3. Lua callers must pass them in
			// that order.
			self.SetAura(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetSelected(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.SetSelected(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetOverKillMode(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.SetOverKillMode(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetBackUseAssistSkill(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.SetBackUseAssistSkill(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteFangs(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			// A getter pushes the flag and then the current field value, so it also returns 2.
			pushValue(l,self.spriteFangs);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteFangs(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			FangMedalSprite[] v;
			// The Lua argument is converted to a FangMedalSprite array and assigned as a whole.
			// The field is replaced outright, not merged element by element into the existing
			// array.
			checkArray(l,2,out v);
			self.spriteFangs=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pvpPartyNo(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pvpPartyNo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pvpPartyNo(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// The value goes straight into the field with no range check. Whatever bounds
			// pvpPartyNo needs must be kept by its users.
			self.pvpPartyNo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsFang(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsFang);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsFang(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsFang=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsSupport(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsSupport);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsSupport(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsSupport=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsSword(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsSword);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsSword(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsSword=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsIntermission(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsIntermission);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsIntermission(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsIntermission=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_labelSouls(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.labelSouls);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_labelSouls(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			UILabel v;
			// The value in slot 2 must convert to UILabel. A setter returns 1 because it pushes
			// only the success flag.
			checkType(l,2,out v);
			self.labelSouls=v;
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
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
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
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			MonsterDetailManager v;
			checkType(l,2,out v);
			self._detailManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_assistSkillGauge(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.assistSkillGauge);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_assistSkillGauge(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			AssistGaugeManager v;
			checkType(l,2,out v);
			self.assistSkillGauge=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_OverKillMode(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OverKillMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OverKillMode(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.OverKillMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_is_selected(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.is_selected);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_is_selected(IntPtr l) {
		try {
			PVPFangMedalManager self=(PVPFangMedalManager)checkSelf(l);
			System.Boolean[] v;
			// The whole is_selected array is replaced, the same as spriteFangs. SetSelected, which
			// takes an index and a flag, is the per-entry alternative.
			checkArray(l,2,out v);
			self.is_selected=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable opens the type table that every following addMember call fills.
		// createTypeMetatable must come last, after all members are added.
		getTypeTable(l,"PVPFangMedalManager");
		// Plain methods are registered under their C# method name, so Lua calls them by the same
		// name.
		addMember(l,UpdateSkillText);
		addMember(l,ResetFang);
		addMember(l,SetEnchantBurst);
		addMember(l,ClearEnchantBurst);
		addMember(l,SetDuelSoulText);
		addMember(l,DispSoulText);
		addMember(l,OnSwitchAssistSkill);
		addMember(l,CutInSword);
		addMember(l,CutOutSword);
		addMember(l,CheckAssistSkillAvailable);
		addMember(l,UpdateText);
		addMember(l,OpenFangStatus);
		addMember(l,StartRecoveryHitpoint);
		addMember(l,GetAssistSkillPower);
		addMember(l,SetAssistSkillPower);
		addMember(l,ChargeAssistSkillPower);
		addMember(l,UpdateStatusDisp);
		addMember(l,UpdateHPGauge);
		addMember(l,GetEnemyNo);
		addMember(l,SetAura);
		addMember(l,SetSelected);
		addMember(l,SetOverKillMode);
		addMember(l,SetBackUseAssistSkill);
		// Each property gets a getter and a setter under the given Lua name. The final true marks
		// it as an instance member rather than a static one.
		addMember(l,"spriteFangs",get_spriteFangs,set_spriteFangs,true);
		addMember(l,"pvpPartyNo",get_pvpPartyNo,set_pvpPartyNo,true);
		addMember(l,"IsFang",get_IsFang,set_IsFang,true);
		addMember(l,"IsSupport",get_IsSupport,set_IsSupport,true);
		addMember(l,"IsSword",get_IsSword,set_IsSword,true);
		addMember(l,"IsIntermission",get_IsIntermission,set_IsIntermission,true);
		addMember(l,"labelSouls",get_labelSouls,set_labelSouls,true);
		// The Lua name keeps the leading underscore of the field, so Lua code must use
		// _detailManager exactly.
		addMember(l,"_detailManager",get__detailManager,set__detailManager,true);
		addMember(l,"assistSkillGauge",get_assistSkillGauge,set_assistSkillGauge,true);
		addMember(l,"OverKillMode",get_OverKillMode,set_OverKillMode,true);
		addMember(l,"is_selected",get_is_selected,set_is_selected,true);
		// Naming MonoBehaviour as the base type links this metatable to the base binding's table.
		// Members not registered above are then looked up there. The constructor registered here
		// is what a Lua-side call to the type runs.
		createTypeMetatable(l,constructor, typeof(PVPFangMedalManager),typeof(UnityEngine.MonoBehaviour));
	}
}
