/*
 * Lets Lua scripts construct a FangMedalManager, call its methods and read or write its fields
 * through SLua. Each static function is a native Lua callback on a Lua state pointer. It takes the
 * instance from stack slot 1 with checkSelf, converts any arguments from slot 2 onward, and calls
 * the matching member. It then pushes true plus any result and returns how many values it pushed,
 * while exceptions become Lua errors. reg must run on a Lua state to build the type table that
 * attaches every callback and to finish it with the constructor and the
 * MonoSingleton<FangMedalManager> base type.
 */
using System;
using LuaInterface;

/// <summary>
/// Adds no fields of its own; it derives from SLua.LuaObject only to reach the static push, check,
/// error and registration helpers used below.
/// </summary>
public class Lua_FangMedalManager : SLua.LuaObject {
	public Lua_FangMedalManager() {
	}
	/// <summary>
	/// The MonoPInvokeCallback attribute marks the method as a LuaCSFunction that native Lua code
	/// can call directly, which lets reg hand it to SLua as a function pointer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			// Takes no Lua arguments and builds the instance with a plain new, so nothing from the
			// Lua stack reaches the constructor.
			FangMedalManager o = new FangMedalManager();
			// The leading true is the status value the Lua caller checks before using the object
			// pushed after it, so the result count is 2: flag plus instance.
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Any exception, including a failed cast or argument conversion, is reported to Lua
			// through error, whose return value becomes this callback's result count; without the
			// catch the exception would escape into native Lua code.
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SelectFang(System.IntPtr l) {
		try {
			// Slot 1 holds the receiver of a method-style call; the explicit cast throws
			// InvalidCastException if Lua passed some other object type, and the catch below turns
			// that into a Lua error.
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// The first real argument sits in slot 2 because slot 1 is the instance; a value that
			// cannot convert to Int32 throws before SelectFang is ever called.
			SLua.LuaObject.checkType(l,2,out a1);
			self.SelectFang(a1);
			// SelectFang returns nothing, so only the success flag is pushed and the count is 1.
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UnselectFang(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			// Takes no arguments beyond the instance; extra Lua arguments are not read.
			self.UnselectFang();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ActivateFangSkill(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			// Same shape as UnselectFang: instance only, then a lone success flag.
			self.ActivateFangSkill();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ShowSkillButton(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// Int32 from slot 2, converted before ShowSkillButton runs.
			SLua.LuaObject.checkType(l,2,out a1);
			self.ShowSkillButton(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int HideSkillButton(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			self.HideSkillButton();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ClickSkillButton(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// The integer in slot 2 is handed unchanged to ClickSkillButton; no range check
			// happens here, so any limits are up to FangMedalManager.
			SLua.LuaObject.checkType(l,2,out a1);
			self.ClickSkillButton(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateStatus(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			self.UpdateStatus();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateBurstPoint(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			// A Lua boolean in slot 2 is converted to System.Boolean; conversion failure lands in
			// the catch.
			SLua.LuaObject.checkType(l,2,out a1);
			self.UpdateBurstPoint(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Draw(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			self.Draw();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int MakeCutinBurst(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// Arguments map by position: for a Lua call obj:MakeCutinBurst(3, 7), slot 2 holds 3
			// and becomes a1, and slot 3 holds 7 and becomes a2.
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 a2;
			// Slot 3 supplies the second parameter; both values are converted before the call, so
			// a bad second argument means MakeCutinBurst never runs.
			SLua.LuaObject.checkType(l,3,out a2);
			self.MakeCutinBurst(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateFangBurstPoint(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// Same positional mapping as MakeCutinBurst: slot 2 becomes the first Int32 and slot 3
			// the second.
			SLua.LuaObject.checkType(l,2,out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l,3,out a2);
			self.UpdateFangBurstPoint(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_BurstGaugeBG(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// Getters push the success flag first and the field value second, which is why they
			// return 2 while void methods return 1.
			SLua.LuaObject.pushValue(l,self.BurstGaugeBG);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_BurstGaugeBG(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			// The generic checkType requires slot 2 to hold a UnityEngine.GameObject; the
			// converted value is then assigned straight to the field.
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v);
			self.BurstGaugeBG=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_spriteFangs(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.spriteFangs);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_spriteFangs(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			FangMedalSprite[] v;
			// checkArray converts the Lua value in slot 2 into a FangMedalSprite array, which
			// replaces the whole field rather than editing elements in place.
			SLua.LuaObject.checkArray(l,2,out v);
			self.spriteFangs=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_skillManager(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.skillManager);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_skillManager(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			ActiveSkillDialogManager v;
			// Slot 2 must convert to ActiveSkillDialogManager before the assignment happens.
			SLua.LuaObject.checkType<ActiveSkillDialogManager>(l,2,out v);
			self.skillManager=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_pvpPartyNo(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.pvpPartyNo);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_pvpPartyNo(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			// pvpPartyNo takes a plain Int32 from slot 2; the setter stores it without validation.
			SLua.LuaObject.checkType(l,2,out v);
			self.pvpPartyNo=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_skillButtonSprite(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.skillButtonSprite);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_skillButtonSprite(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			UISprite[] v;
			// Replaces the whole skillButtonSprite array with the one converted from slot 2.
			SLua.LuaObject.checkArray(l,2,out v);
			self.skillButtonSprite=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_skillButtonSpriteReady(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.skillButtonSpriteReady);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_skillButtonSpriteReady(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			UISprite[] v;
			// Like skillButtonSprite, this swaps in a complete UISprite array.
			SLua.LuaObject.checkArray(l,2,out v);
			self.skillButtonSpriteReady=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_skillButtonLabel(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.skillButtonLabel);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_skillButtonLabel(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			UILabel[] v;
			// Converts slot 2 into a UILabel array and assigns it as the new skillButtonLabel.
			SLua.LuaObject.checkArray(l,2,out v);
			self.skillButtonLabel=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_enemyManagers(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.enemyManagers);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_enemyManagers(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			EnemyManager[] v;
			// The enemyManagers array is replaced as a whole.
			SLua.LuaObject.checkArray(l,2,out v);
			self.enemyManagers=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsOpen(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// IsOpen has no matching set_ callback, and reg passes null for its setter, so Lua can
			// only read it.
			SLua.LuaObject.pushValue(l,self.IsOpen);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Index(System.IntPtr l) {
		try {
			FangMedalManager self=(FangMedalManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// Index is read-only from Lua for the same reason as IsOpen: reg registers no setter.
			SLua.LuaObject.pushValue(l,self.Index);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Must run against a Lua state before scripts can use FangMedalManager there.
	/// </summary>
	static public void reg(System.IntPtr l) {
		// Opens the type table named FangMedalManager; every following addMember writes into it,
		// so this call must come first and createTypeMetatable last.
		SLua.LuaObject.getTypeTable(l,"FangMedalManager");
		// Methods are registered by delegate with no explicit name string, unlike the properties
		// below, which pass their Lua-visible names.
		SLua.LuaObject.addMember(l,SelectFang);
		SLua.LuaObject.addMember(l,UnselectFang);
		SLua.LuaObject.addMember(l,ActivateFangSkill);
		SLua.LuaObject.addMember(l,ShowSkillButton);
		SLua.LuaObject.addMember(l,HideSkillButton);
		SLua.LuaObject.addMember(l,ClickSkillButton);
		SLua.LuaObject.addMember(l,UpdateStatus);
		SLua.LuaObject.addMember(l,UpdateBurstPoint);
		SLua.LuaObject.addMember(l,Draw);
		SLua.LuaObject.addMember(l,MakeCutinBurst);
		SLua.LuaObject.addMember(l,UpdateFangBurstPoint);
		// Each property pairs a getter and a setter under the name given as a string, so Lua-side
		// reads and writes of BurstGaugeBG go through the callbacks above.
		SLua.LuaObject.addMember(l,"BurstGaugeBG",get_BurstGaugeBG,set_BurstGaugeBG,true);
		SLua.LuaObject.addMember(l,"spriteFangs",get_spriteFangs,set_spriteFangs,true);
		SLua.LuaObject.addMember(l,"skillManager",get_skillManager,set_skillManager,true);
		SLua.LuaObject.addMember(l,"pvpPartyNo",get_pvpPartyNo,set_pvpPartyNo,true);
		SLua.LuaObject.addMember(l,"skillButtonSprite",get_skillButtonSprite,set_skillButtonSprite,true);
		SLua.LuaObject.addMember(l,"skillButtonSpriteReady",get_skillButtonSpriteReady,set_skillButtonSpriteReady,true);
		SLua.LuaObject.addMember(l,"skillButtonLabel",get_skillButtonLabel,set_skillButtonLabel,true);
		SLua.LuaObject.addMember(l,"enemyManagers",get_enemyManagers,set_enemyManagers,true);
		// A null setter registers IsOpen as a read-only property, as with Index on the next line.
		SLua.LuaObject.addMember(l,"IsOpen",get_IsOpen,null,true);
		SLua.LuaObject.addMember(l,"Index",get_Index,null,true);
		// Closes the table built above. It supplies the constructor callback so Lua can create
		// instances and passes MonoSingleton<FangMedalManager> as the base type for this binding.
		SLua.LuaObject.createTypeMetatable(l,constructor, typeof(FangMedalManager),typeof(MonoSingleton<FangMedalManager>));
	}
}
