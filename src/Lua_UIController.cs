using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds UIController for Lua scripts: the buttons and panels of the dungeon screen.
/// </summary>
public class Lua_UIController : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UIController o;
			// The new UIController goes back to Lua after the success flag.
			o=new UIController();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetLockMiniMap(IntPtr l) {
		try {
			// checkSelf expects a UIController at index 1. Calling with dot syntax puts the first
			// argument there instead, and the call fails.
			UIController self=(UIController)checkSelf(l);
			self.ResetLockMiniMap();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsAttackButtonPress(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			// Each Is...Press query returns true and then the button state, so Lua reads the
			// second value.
			System.Boolean ret=self.IsAttackButtonPress();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsItemButtonPress(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean ret=self.IsItemButtonPress();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsArrowButtonPress(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean ret=self.IsArrowButtonPress();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsSkipButtonPress(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean ret=self.IsSkipButtonPress();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsDirectionButtonPress(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Int32 a1;
			// The direction is an Int32 at index 2. Its meaning is decided by
			// IsDirectionButtonPress, not by this binding.
			checkType(l,2,out a1);
			System.Boolean ret=self.IsDirectionButtonPress(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsUpSlidePad(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			// The four slide pad queries take no arguments beyond self and each return a bool
			// after the success flag.
			System.Boolean ret=self.IsUpSlidePad();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsDownSlidePad(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean ret=self.IsDownSlidePad();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsLeftSlidePad(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean ret=self.IsLeftSlidePad();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsRightSlidePad(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean ret=self.IsRightSlidePad();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetPickUpButton(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			// SetPickUpButton needs only self; nothing else is read from the stack.
			self.SetPickUpButton();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsChangeDirectionButtonPress(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// IsChangeDirectionButtonPress reads the same Int32 slot as IsDirectionButtonPress, at
			// index 2.
			System.Boolean ret=self.IsChangeDirectionButtonPress(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDirectDirection(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Int32 a1;
			// SetDirectDirection takes an Int32 at index 2 and returns only the success flag.
			checkType(l,2,out a1);
			self.SetDirectDirection(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetEnable(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.SetEnable();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsDirectionButtonPressTapTest(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// IsDirectionButtonPressTapTest takes the same Int32 argument and also returns a bool.
			System.Boolean ret=self.IsDirectionButtonPressTapTest(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TapAndMoveCommand(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			// TapAndMoveCommand takes no argument but returns a bool, so Lua gets true and then
			// the result.
			System.Boolean ret=self.TapAndMoveCommand();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TutorialLookAt(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Int32 a1;
			// TutorialLookAt reads two Int32s from indices 2 and 3. Lua must pass them in that
			// order.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.TutorialLookAt(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TutorialClick(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Int32 a1;
			// TutorialClick follows the same two-Int32 layout as TutorialLookAt.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.TutorialClick(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TutorialOpenAction(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean a1;
			// The bool for TutorialOpenAction is read from index 2. A non-boolean Lua value fails
			// checkType.
			checkType(l,2,out a1);
			self.TutorialOpenAction(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetLandscapeMode(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			// SetLandscapeMode and SetPortraitMode read only self and return just the success
			// flag.
			self.SetLandscapeMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetPortraitMode(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.SetPortraitMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDranButton(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Int32 a1;
			// SetDranButton takes an Int32. SetDranButtonAttack, SetDranButtonBow and
			// SetDranButtonSkip take nothing beyond self.
			checkType(l,2,out a1);
			self.SetDranButton(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDranButtonAttack(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.SetDranButtonAttack();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDranButtonBow(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.SetDranButtonBow();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDranButtonSkip(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.SetDranButtonSkip();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TapMoveArea(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.TapMoveArea();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int unsetChangeDirectionMode(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.unsetChangeDirectionMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetChangeDirectionMode(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			self.SetChangeDirectionMode();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetActiveUI(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean a1;
			// SetActiveUI and SetHalfActiveUI each take one bool at index 2.
			checkType(l,2,out a1);
			self.SetActiveUI(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetHalfActiveUI(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.SetHalfActiveUI(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// From here on, fields are bound as instance properties. Getters push the current field value,
	/// and setters assign it directly with no check beyond the type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_footerButton(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.footerButton);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_footerButton(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UnityEngine.GameObject v;
			// checkSelf and checkType both run before the assignment. A wrong type at either index
			// throws first and leaves footerButton unchanged.
			checkType(l,2,out v);
			self.footerButton=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__itemManager(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._itemManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__itemManager(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			ItemMenuManager v;
			// The value must be an ItemMenuManager to pass checkType.
			checkType(l,2,out v);
			self._itemManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__gameManager(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._gameManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__gameManager(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			GameManager v;
			// The value must be a GameManager to pass checkType.
			checkType(l,2,out v);
			self._gameManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__playerDispManager(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._playerDispManager);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__playerDispManager(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			PlayerDispManager v;
			// The value must be a PlayerDispManager to pass checkType.
			checkType(l,2,out v);
			self._playerDispManager=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fairyObject(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fairyObject);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fairyObject(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.fairyObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_tipsObject(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tipsObject);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_tipsObject(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.tipsObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__filterTutorial(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._filterTutorial);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__filterTutorial(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			FilterTutorial v;
			// The value must be a FilterTutorial to pass checkType.
			checkType(l,2,out v);
			self._filterTutorial=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pushSkip(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pushSkip);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pushSkip(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean v;
			// pushSkip, pushAttack and pushBow are plain bool fields. Lua can set them directly,
			// apart from the methods that use them.
			checkType(l,2,out v);
			self.pushSkip=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pushAttack(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pushAttack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pushAttack(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.pushAttack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pushBow(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pushBow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pushBow(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.pushBow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isTapMoveMode(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isTapMoveMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isTapMoveMode(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			System.Boolean v;
			// isTapMoveMode is a bool field that Lua can flip directly.
			checkType(l,2,out v);
			self.isTapMoveMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_Map(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_Map);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_Map(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			// The buttonNGUI_* setters all take a UIButton at index 2. Passing a GameObject fails
			// the type check.
			checkType(l,2,out v);
			self.buttonNGUI_Map=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_Arrow(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_Arrow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_Arrow(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_Arrow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_Item(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_Item);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_Item(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_Item=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_AutoMove(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_AutoMove);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_AutoMove(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_AutoMove=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_Skip(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_Skip);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_Skip(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_Skip=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_Attack(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_Attack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_Attack(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_Attack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_MapLock(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_MapLock);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_MapLock(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_MapLock=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_DoranSkip(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_DoranSkip);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_DoranSkip(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_DoranSkip=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_DoranAttack(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_DoranAttack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_DoranAttack(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_DoranAttack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonNGUI_DoranArrow(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonNGUI_DoranArrow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonNGUI_DoranArrow(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.buttonNGUI_DoranArrow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonTapMoveArea(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonTapMoveArea);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonTapMoveArea(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			// buttonTapMoveArea is a UIButton field, separate from the TapMoveArea method bound
			// above.
			self.buttonTapMoveArea=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_minimapLockObject(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.minimapLockObject);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_minimapLockObject(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UnityEngine.GameObject v;
			// minimapLockObject, gamePanel, buttonsLandscape and buttonsPortrait take a GameObject
			// at index 2.
			checkType(l,2,out v);
			self.minimapLockObject=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_gamePanel(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.gamePanel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_gamePanel(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.gamePanel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonsLandscape(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonsLandscape);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonsLandscape(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.buttonsLandscape=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_buttonsPortrait(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.buttonsPortrait);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_buttonsPortrait(IntPtr l) {
		try {
			UIController self=(UIController)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.buttonsPortrait=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// reg fills the UIController table. Methods and properties missing from this list cannot
		// be reached from Lua even though their bindings exist above.
		getTypeTable(l,"UIController");
		addMember(l,ResetLockMiniMap);
		addMember(l,IsAttackButtonPress);
		addMember(l,IsItemButtonPress);
		addMember(l,IsArrowButtonPress);
		addMember(l,IsSkipButtonPress);
		addMember(l,IsDirectionButtonPress);
		addMember(l,IsUpSlidePad);
		addMember(l,IsDownSlidePad);
		addMember(l,IsLeftSlidePad);
		addMember(l,IsRightSlidePad);
		addMember(l,SetPickUpButton);
		addMember(l,IsChangeDirectionButtonPress);
		addMember(l,SetDirectDirection);
		addMember(l,SetEnable);
		addMember(l,IsDirectionButtonPressTapTest);
		addMember(l,TapAndMoveCommand);
		addMember(l,TutorialLookAt);
		addMember(l,TutorialClick);
		addMember(l,TutorialOpenAction);
		addMember(l,SetLandscapeMode);
		addMember(l,SetPortraitMode);
		addMember(l,SetDranButton);
		addMember(l,SetDranButtonAttack);
		addMember(l,SetDranButtonBow);
		addMember(l,SetDranButtonSkip);
		addMember(l,TapMoveArea);
		addMember(l,unsetChangeDirectionMode);
		addMember(l,SetChangeDirectionMode);
		addMember(l,SetActiveUI);
		addMember(l,SetHalfActiveUI);
		// The trailing true on each property marks an instance member, read through a UIController
		// object.
		addMember(l,"footerButton",get_footerButton,set_footerButton,true);
		addMember(l,"_itemManager",get__itemManager,set__itemManager,true);
		addMember(l,"_gameManager",get__gameManager,set__gameManager,true);
		addMember(l,"_playerDispManager",get__playerDispManager,set__playerDispManager,true);
		addMember(l,"fairyObject",get_fairyObject,set_fairyObject,true);
		addMember(l,"tipsObject",get_tipsObject,set_tipsObject,true);
		addMember(l,"_filterTutorial",get__filterTutorial,set__filterTutorial,true);
		addMember(l,"pushSkip",get_pushSkip,set_pushSkip,true);
		addMember(l,"pushAttack",get_pushAttack,set_pushAttack,true);
		addMember(l,"pushBow",get_pushBow,set_pushBow,true);
		addMember(l,"isTapMoveMode",get_isTapMoveMode,set_isTapMoveMode,true);
		addMember(l,"buttonNGUI_Map",get_buttonNGUI_Map,set_buttonNGUI_Map,true);
		addMember(l,"buttonNGUI_Arrow",get_buttonNGUI_Arrow,set_buttonNGUI_Arrow,true);
		addMember(l,"buttonNGUI_Item",get_buttonNGUI_Item,set_buttonNGUI_Item,true);
		addMember(l,"buttonNGUI_AutoMove",get_buttonNGUI_AutoMove,set_buttonNGUI_AutoMove,true);
		addMember(l,"buttonNGUI_Skip",get_buttonNGUI_Skip,set_buttonNGUI_Skip,true);
		addMember(l,"buttonNGUI_Attack",get_buttonNGUI_Attack,set_buttonNGUI_Attack,true);
		addMember(l,"buttonNGUI_MapLock",get_buttonNGUI_MapLock,set_buttonNGUI_MapLock,true);
		addMember(l,"buttonNGUI_DoranSkip",get_buttonNGUI_DoranSkip,set_buttonNGUI_DoranSkip,true);
		addMember(l,"buttonNGUI_DoranAttack",get_buttonNGUI_DoranAttack,set_buttonNGUI_DoranAttack,true);
		addMember(l,"buttonNGUI_DoranArrow",get_buttonNGUI_DoranArrow,set_buttonNGUI_DoranArrow,true);
		addMember(l,"buttonTapMoveArea",get_buttonTapMoveArea,set_buttonTapMoveArea,true);
		addMember(l,"minimapLockObject",get_minimapLockObject,set_minimapLockObject,true);
		addMember(l,"gamePanel",get_gamePanel,set_gamePanel,true);
		addMember(l,"buttonsLandscape",get_buttonsLandscape,set_buttonsLandscape,true);
		addMember(l,"buttonsPortrait",get_buttonsPortrait,set_buttonsPortrait,true);
		// Lookups that miss in this table continue in the UnityEngine.MonoBehaviour table given as
		// the parent.
		createTypeMetatable(l,constructor, typeof(UIController),typeof(UnityEngine.MonoBehaviour));
	}
}
