/// <summary>
/// Exposes ItemMenuManager to Lua through SLua. Each static callback takes the Lua state pointer,
/// pulls the manager from stack slot 1 and any arguments from later slots, forwards them to the
/// matching ItemMenuManager method or field, and pushes the results back. Every callback pushes
/// true first and returns how many values it left on the stack; any exception is handed to SLua's
/// error helper. Fields get a getter and setter pair, and five members get only a getter. reg opens
/// the ItemMenuManager type table, adds every callback, then builds the metatable with the
/// constructor and MonoSingleton&lt;ItemMenuManager&gt; as parent.
/// </summary>
public class Lua_ItemMenuManager : SLua.LuaObject {
	/// <summary>
	/// Nothing in this class needs an instance. Every callback is static and finds its
	/// ItemMenuManager on the Lua stack, so the class has no fields and this constructor does no
	/// work.
	/// </summary>
	public Lua_ItemMenuManager() {}
	/// <summary>
	/// Backs the Lua-side constructor that reg passes to createTypeMetatable. The attribute marks
	/// each callback as a LuaCSFunction that native Lua code can call through a function pointer,
	/// which ahead-of-time compiled platforms need for static methods handed to native code. The
	/// constructor makes a fresh ItemMenuManager with new and reads nothing from the stack, so any
	/// arguments Lua passes are ignored.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		// The try spans the whole body so that no managed exception escapes back into the native
		// Lua frames that called this function. Every callback in this class uses the same guard.
		try {
			ItemMenuManager o = new ItemMenuManager();
			// Order matters: the success flag goes first and the new object second, so Lua
			// receives two values, true and then the manager.
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			// The return value is the number of values pushed, here the flag plus the object.
			return 2;
		}
		catch(System.Exception e) {
			// SLua's error helper reports the exception to Lua, and whatever count it returns is
			// passed back unchanged as this callback's result.
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Forwards a call such as mgr:OpenFairyDialog(2, 7). The colon puts mgr in slot 1, so 2 lands
	/// in slot 2 and 7 in slot 3, and the manager is called as OpenFairyDialog(2, 7). Swapping the
	/// two checkType indices would silently swap the arguments, since both are Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenFairyDialog(System.IntPtr l) {
		try {
			// checkSelf reads slot 1, the object the method was invoked on. For an object of any
			// other type, the cast to ItemMenuManager throws InvalidCastException, which lands in
			// the catch below.
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// Both arguments are read into locals before the call, so the manager method only runs
			// once slots 2 and 3 have both been converted.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			self.OpenFairyDialog(a1,a2);
			// Only the flag is pushed after the call, so Lua gets a single value and nothing from
			// OpenFairyDialog itself.
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Nothing beyond slot 1 is read, so extra arguments given from Lua are ignored rather than
	/// rejected.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseFairyDialog(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.CloseFairyDialog();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Same shape as the closing call above: self from slot 1, no arguments, and a single true
	/// back. Whatever SortItemMenu does happens inside ItemMenuManager; this callback adds no
	/// checks or state of its own.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SortItemMenu(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.SortItemMenu();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// OpenItemMenuPage1 and OpenItemMenuPage2 are separate Lua members with no argument. Lua picks
	/// the page by choosing which name to call, not by passing a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenItemMenuPage1(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.OpenItemMenuPage1();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Mirror of the page-one callback; it differs only in the manager method it forwards to.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenItemMenuPage2(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.OpenItemMenuPage2();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Takes one Boolean from slot 2, so mgr:OpenItemMenuItem(true) calls OpenItemMenuItem(true).
	/// The flag is read with checkType and this code supplies no default, so a call that leaves
	/// slot 2 empty gets whatever SLua's conversion produces.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenItemMenuItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			self.OpenItemMenuItem(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Unlike OpenItemMenuItem, this takes no argument, so nothing beyond self is read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenItemMenuFang(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.OpenItemMenuFang();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// ChangeItemMenuItem and ChangeItemMenuFang each forward a call with no arguments; their
	/// effects live entirely in ItemMenuManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ChangeItemMenuItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.ChangeItemMenuItem();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ChangeItemMenuFang(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.ChangeItemMenuFang();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads two Booleans by position. mgr:UpdateItemData(true, false) yields a1 = true from slot 2
	/// and a2 = false from slot 3, then calls UpdateItemData(true, false). Both flags share a type,
	/// so their order in Lua is the only thing that tells them apart.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UpdateItemData(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			// Each checkType call targets a fixed slot, so the Lua call must supply both Booleans.
			// No overload in this class takes fewer.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Boolean a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			self.UpdateItemData(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Same two-Boolean pattern as UpdateItemData, forwarding to OpenItemMenu; the first Lua
	/// argument always becomes the first C# parameter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenItemMenu(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Boolean a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			self.OpenItemMenu(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Slot 2 must convert to Boolean and slot 3 to Int32. For mgr:PutMode(true, 4) the manager
	/// receives PutMode(true, 4); passing the arguments the other way round hands checkType the
	/// wrong kinds of value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int PutMode(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			// This is the only callback here that mixes a Boolean and an Int32 argument.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			self.PutMode(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Forwards to Pickup with no arguments and returns only the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Pickup(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.Pickup();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// CloseItemMenu is forwarded with no arguments. Nothing here updates isOpen or isMenuOpen, so
	/// any change to them must come from ItemMenuManager itself.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseItemMenu(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.CloseItemMenu();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads one Int32 from slot 2, so mgr:SelectItemNo(3) calls SelectItemNo(3). No range check
	/// happens here, so a negative or too-large number reaches the manager unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SelectItemNo(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			self.SelectItemNo(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads two Int32 values by position. mgr:SelectItem(5, 0) gives a1 = 5 and a2 = 0 and calls
	/// SelectItem(5, 0). As with SelectItemNo, any bounds checking is left to the manager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SelectItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Int32 a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			self.SelectItem(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Takes no index from Lua, unlike UseItem, DropItem, ThrowItem, ChangeItem and PutItem below,
	/// which each take an Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ShotItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.ShotItem();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// UseItem, DropItem, ThrowItem, ChangeItem and PutItem share one shape: self from slot 1, one
	/// Int32 from slot 2, the call, then a single true. For mgr:UseItem(2) the manager gets
	/// UseItem(2).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int UseItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// The index is passed through untouched. This binding neither clamps it nor compares
			// it against GetItemCount or GetItemMaxCount.
			SLua.LuaObject.checkType(l, 2, out a1);
			self.UseItem(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// DropItem(n) from Lua becomes DropItem(n) on the manager, with n converted from slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int DropItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			self.DropItem(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// ThrowItem follows the same one-integer pattern; only the manager method differs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ThrowItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			self.ThrowItem(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// ChangeItem takes its Int32 the same way. The ChangeItemMenuItem and ChangeItemMenuFang
	/// members above are separate calls with no argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ChangeItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			self.ChangeItem(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// PutItem reads one Int32. PutMode above is a different member that takes a Boolean and an
	/// Int32.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int PutItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			self.PutItem(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// CloseItemDialog is separate from CloseFairyDialog and CloseItemMenu; each name reaches its
	/// own ItemMenuManager method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int CloseItemDialog(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.CloseItemDialog();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// SwitchFangMode and SwitchItemMode take no arguments, so Lua chooses the mode only through
	/// which member it calls.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SwitchFangMode(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.SwitchFangMode();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SwitchItemMode(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.SwitchItemMode();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// OpenMenuDialog is forwarded with self only and returns the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenMenuDialog(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.OpenMenuDialog();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Returns a value as well as the flag. If GetItemCount yields 5, the stack gets true and then
	/// 5, and the callback returns 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetItemCount(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			// The count is fetched before anything is pushed, so an exception from GetItemCount
			// reaches the catch with no partial results on the stack.
			System.Int32 v=self.GetItemCount();
			// Flag first and then the count, the same order the constructor uses for its object.
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,v);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Same two-value shape as GetItemCount, with the result of GetItemMaxCount as the second
	/// value. A result of 20 gives true and 20, and a return of 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetItemMaxCount(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v=self.GetItemMaxCount();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,v);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// OpenFangStatus is forwarded with no arguments, and a single true comes back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenFangStatus(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			self.OpenFangStatus();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Getter for the itemCloseButton field. It reads the field at call time and pushes true and
	/// then the current value, so Lua always sees the latest assignment, including one made through
	/// the matching setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_itemCloseButton(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.itemCloseButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Setter for itemCloseButton. For mgr.itemCloseButton = go, self is in slot 1 and the assigned
	/// value in slot 2. The value is converted to a GameObject and stored directly in the field,
	/// replacing the previous reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_itemCloseButton(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			// No validation happens before the store; the field takes whatever slot 2 converted
			// to.
			self.itemCloseButton = v;
			// A setter returns only the flag, one value, unlike the getter's two.
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// The itemSortButton getter and setter repeat the itemCloseButton pattern: a GameObject value,
	/// with slot 2 as the setter's input.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_itemSortButton(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.itemSortButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_itemSortButton(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			// As in the other setters, the assignment happens before true is pushed, so a failed
			// conversion never reaches the store and the old value stays in place.
			SLua.LuaObject.checkType(l, 2, out v);
			self.itemSortButton = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// itemShotButton is exposed the same way. Nothing in this file links this field to the
	/// ShotItem callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_itemShotButton(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.itemShotButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_itemShotButton(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.itemShotButton = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// uiController is a GameObject field, read and written like the button fields.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_uiController(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.uiController);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_uiController(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.uiController = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_itemUseLabel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.itemUseLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// The UILabel setters use the generic checkType&lt;UILabel&gt; form, which names the target
	/// type explicitly. The GameObject and Int32 setters use the non-generic overloads.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_itemUseLabel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.itemUseLabel = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// itemTargetLabel is another UILabel field with the same getter and setter pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_itemTargetLabel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.itemTargetLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_itemTargetLabel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.itemTargetLabel = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the Int32 currently in selectedItem. The setter below writes the field directly,
	/// which bypasses the SelectItem and SelectItemNo methods and anything they do.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_selectedItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.selectedItem);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores any Int32 from slot 2 in selectedItem with no range check, so mgr.selectedItem = -1
	/// stores exactly -1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_selectedItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			// If conversion of slot 2 fails, the assignment is skipped and selectedItem keeps its
			// old value.
			SLua.LuaObject.checkType(l, 2, out v);
			self.selectedItem = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// selectedFolderItemNo works like selectedItem: an Int32 field that Lua can read and overwrite
	/// with no checks in between.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_selectedFolderItemNo(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.selectedFolderItemNo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_selectedFolderItemNo(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.selectedFolderItemNo = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// itemDescriptionLabel is a UILabel field exposed through the usual pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_itemDescriptionLabel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.itemDescriptionLabel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_itemDescriptionLabel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.itemDescriptionLabel = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Exposes the fairyDialog reference, typed FairyDialogManager. Writing it from Lua swaps the
	/// object, while OpenFairyDialog and CloseFairyDialog remain separate methods on
	/// ItemMenuManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fairyDialog(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.fairyDialog);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Slot 2 is converted with checkType&lt;FairyDialogManager&gt; before the store.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fairyDialog(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			FairyDialogManager v;
			SLua.LuaObject.checkType<FairyDialogManager>(l, 2, out v);
			self.fairyDialog = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// The leading underscore is part of the member name. Lua refers to it as _gameManager, and the
	/// callbacks are get__gameManager and set__gameManager, with two underscores.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__gameManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self._gameManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__gameManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			GameManager v;
			SLua.LuaObject.checkType<GameManager>(l, 2, out v);
			self._gameManager = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// panelItem and panelFang below are GameObject fields with plain getter and setter pairs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.panelItem);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.panelItem = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_panelFang(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.panelFang);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_panelFang(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.panelFang = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the whole UISprite array held in spriteMonster as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_spriteMonster(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.spriteMonster);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Array setters read slot 2 with checkArray instead of checkType and assign the resulting
	/// UISprite array to the field in one step, so the field is replaced as a whole.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_spriteMonster(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UISprite[] v;
			// checkArray is needed here because the field is an array type.
			SLua.LuaObject.checkArray(l, 2, out v);
			self.spriteMonster = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// spriteFang follows the spriteMonster pattern with another UISprite array.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_spriteFang(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.spriteFang);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_spriteFang(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UISprite[] v;
			SLua.LuaObject.checkArray(l, 2, out v);
			self.spriteFang = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// fangObject holds a GameObject array; its setter also uses checkArray.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fangObject(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.fangObject);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fangObject(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject[] v;
			SLua.LuaObject.checkArray(l, 2, out v);
			self.fangObject = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// gaugeObject is an array of UIProgressBar, read whole by the getter and replaced whole by the
	/// setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_gaugeObject(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.gaugeObject);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_gaugeObject(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UIProgressBar[] v;
			SLua.LuaObject.checkArray(l, 2, out v);
			self.gaugeObject = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Exposes itemListManager, typed ItemListManager, as a settable field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_itemListManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.itemListManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_itemListManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			ItemListManager v;
			SLua.LuaObject.checkType<ItemListManager>(l, 2, out v);
			self.itemListManager = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// fairyGuide holds a FairyGuideManager and is read and replaced like fairyDialog.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_fairyGuide(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.fairyGuide);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_fairyGuide(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			FairyGuideManager v;
			SLua.LuaObject.checkType<FairyGuideManager>(l, 2, out v);
			self.fairyGuide = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// vaseItemListManager is typed VaseItemListManager, a different type from itemListManager's
	/// ItemListManager, and each setter converts to its own type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_vaseItemListManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.vaseItemListManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_vaseItemListManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			VaseItemListManager v;
			SLua.LuaObject.checkType<VaseItemListManager>(l, 2, out v);
			self.vaseItemListManager = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// The three footer fields, footerButtonInGame, footerButtonInItem and footerButtonMenu, are
	/// GameObject fields with identical accessor pairs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_footerButtonInGame(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.footerButtonInGame);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_footerButtonInGame(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.footerButtonInGame = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_footerButtonInItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.footerButtonInItem);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_footerButtonInItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.footerButtonInItem = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_footerButtonMenu(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.footerButtonMenu);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_footerButtonMenu(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.footerButtonMenu = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// dialogMenu is a GameObject field. The OpenMenuDialog callback above is a method call and
	/// does not read or write this field in this file.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_dialogMenu(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.dialogMenu);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_dialogMenu(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.dialogMenu = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the Int32 in maxBagSize. GetItemMaxCount and the read-only MaxItem are separate
	/// members, and this file does not relate their values to this field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_maxBagSize(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.maxBagSize);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Stores any Int32 from slot 2 in maxBagSize, including 0 or a negative number; mgr.maxBagSize
	/// = 30 stores exactly 30.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_maxBagSize(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.maxBagSize = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// _detailManager keeps its leading underscore in the Lua name and holds a FangDetailManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__detailManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self._detailManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__detailManager(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			FangDetailManager v;
			SLua.LuaObject.checkType<FangDetailManager>(l, 2, out v);
			self._detailManager = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// armPanel is a GameObject field with the standard pair.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_armPanel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.armPanel);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_armPanel(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType(l, 2, out v);
			self.armPanel = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// armIcons is an ArmamentIconManager array, and its setter uses checkArray like the other
	/// array setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_armIcons(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.armIcons);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_armIcons(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			ArmamentIconManager[] v;
			// Arrays of component types go through the same checkArray call as the sprite and
			// game-object arrays.
			SLua.LuaObject.checkArray(l, 2, out v);
			self.armIcons = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// labelArmamentSetNo is a single UILabel, while labelElementalDamage below is a UILabel array.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_labelArmamentSetNo(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.labelArmamentSetNo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_labelArmamentSetNo(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.labelArmamentSetNo = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_labelElementalDamage(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.labelElementalDamage);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Reads slot 2 with checkArray, so Lua must assign the whole UILabel array at once through
	/// this member.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_labelElementalDamage(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			UILabel[] v;
			SLua.LuaObject.checkArray(l, 2, out v);
			self.labelElementalDamage = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// isOpen, MaxItem, FloorItem, IsPutMode and isMenuOpen have only getters. Each pushes true and
	/// the member's current value and returns 2, and reg registers no setter for them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isOpen(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.isOpen);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// MaxItem is read from ItemMenuManager on each call; this callback caches nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_MaxItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.MaxItem);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Pushes the current value of FloorItem; this callback only reads it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FloorItem(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.FloorItem);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// IsPutMode is a separate read-only member from the PutMode method; reading it does not call
	/// PutMode.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsPutMode(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.IsPutMode);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// isMenuOpen is read-only from Lua, like isOpen, so Lua cannot set either flag by assignment
	/// through this binding.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isMenuOpen(System.IntPtr l) {
		try {
			ItemMenuManager self = (ItemMenuManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.isMenuOpen);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	/// <summary>
	/// Registers everything with a Lua state. The calls must run in this order: getTypeTable first
	/// so there is a table to fill, then the addMember calls, and createTypeMetatable last to
	/// finish the type with its constructor and parent. A callback defined above but not added here
	/// would be unreachable from Lua.
	/// </summary>
	static public void reg(System.IntPtr l) {
		// Opens the table for the type named ItemMenuManager. Lua code uses this name string, so
		// it must match what scripts expect.
		SLua.LuaObject.getTypeTable(l,"ItemMenuManager");
		// This overload takes only the delegate, so the member's Lua name is the wrapped C#
		// method's name; renaming a callback above renames the Lua method too.
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenFairyDialog));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(CloseFairyDialog));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SortItemMenu));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenItemMenuPage1));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenItemMenuPage2));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenItemMenuItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenItemMenuFang));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(ChangeItemMenuItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(ChangeItemMenuFang));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UpdateItemData));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenItemMenu));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(PutMode));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(Pickup));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(CloseItemMenu));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SelectItemNo));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SelectItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(ShotItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(UseItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(DropItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(ThrowItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(ChangeItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(PutItem));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(CloseItemDialog));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SwitchFangMode));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SwitchItemMode));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenMenuDialog));
		// GetItemCount and GetItemMaxCount are registered the same way as the void methods; their
		// two-value return is handled inside the callbacks, not by registration.
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetItemCount));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GetItemMaxCount));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(OpenFangStatus));
		// Field registration passes the Lua name, the getter and the setter. The final true marks
		// the member as belonging to instances, so it is used as mgr.itemCloseButton rather than
		// on the type.
		SLua.LuaObject.addMember(l,"itemCloseButton",new LuaInterface.LuaCSFunction(get_itemCloseButton),new LuaInterface.LuaCSFunction(set_itemCloseButton),true);
		SLua.LuaObject.addMember(l,"itemSortButton",new LuaInterface.LuaCSFunction(get_itemSortButton),new LuaInterface.LuaCSFunction(set_itemSortButton),true);
		SLua.LuaObject.addMember(l,"itemShotButton",new LuaInterface.LuaCSFunction(get_itemShotButton),new LuaInterface.LuaCSFunction(set_itemShotButton),true);
		SLua.LuaObject.addMember(l,"uiController",new LuaInterface.LuaCSFunction(get_uiController),new LuaInterface.LuaCSFunction(set_uiController),true);
		SLua.LuaObject.addMember(l,"itemUseLabel",new LuaInterface.LuaCSFunction(get_itemUseLabel),new LuaInterface.LuaCSFunction(set_itemUseLabel),true);
		SLua.LuaObject.addMember(l,"itemTargetLabel",new LuaInterface.LuaCSFunction(get_itemTargetLabel),new LuaInterface.LuaCSFunction(set_itemTargetLabel),true);
		SLua.LuaObject.addMember(l,"selectedItem",new LuaInterface.LuaCSFunction(get_selectedItem),new LuaInterface.LuaCSFunction(set_selectedItem),true);
		SLua.LuaObject.addMember(l,"selectedFolderItemNo",new LuaInterface.LuaCSFunction(get_selectedFolderItemNo),new LuaInterface.LuaCSFunction(set_selectedFolderItemNo),true);
		SLua.LuaObject.addMember(l,"itemDescriptionLabel",new LuaInterface.LuaCSFunction(get_itemDescriptionLabel),new LuaInterface.LuaCSFunction(set_itemDescriptionLabel),true);
		SLua.LuaObject.addMember(l,"fairyDialog",new LuaInterface.LuaCSFunction(get_fairyDialog),new LuaInterface.LuaCSFunction(set_fairyDialog),true);
		// The name string keeps the single underscore of the field name, while the getter and
		// setter names add one more underscore after get and set.
		SLua.LuaObject.addMember(l,"_gameManager",new LuaInterface.LuaCSFunction(get__gameManager),new LuaInterface.LuaCSFunction(set__gameManager),true);
		SLua.LuaObject.addMember(l,"panelItem",new LuaInterface.LuaCSFunction(get_panelItem),new LuaInterface.LuaCSFunction(set_panelItem),true);
		SLua.LuaObject.addMember(l,"panelFang",new LuaInterface.LuaCSFunction(get_panelFang),new LuaInterface.LuaCSFunction(set_panelFang),true);
		SLua.LuaObject.addMember(l,"spriteMonster",new LuaInterface.LuaCSFunction(get_spriteMonster),new LuaInterface.LuaCSFunction(set_spriteMonster),true);
		SLua.LuaObject.addMember(l,"spriteFang",new LuaInterface.LuaCSFunction(get_spriteFang),new LuaInterface.LuaCSFunction(set_spriteFang),true);
		SLua.LuaObject.addMember(l,"fangObject",new LuaInterface.LuaCSFunction(get_fangObject),new LuaInterface.LuaCSFunction(set_fangObject),true);
		SLua.LuaObject.addMember(l,"gaugeObject",new LuaInterface.LuaCSFunction(get_gaugeObject),new LuaInterface.LuaCSFunction(set_gaugeObject),true);
		SLua.LuaObject.addMember(l,"itemListManager",new LuaInterface.LuaCSFunction(get_itemListManager),new LuaInterface.LuaCSFunction(set_itemListManager),true);
		SLua.LuaObject.addMember(l,"fairyGuide",new LuaInterface.LuaCSFunction(get_fairyGuide),new LuaInterface.LuaCSFunction(set_fairyGuide),true);
		SLua.LuaObject.addMember(l,"vaseItemListManager",new LuaInterface.LuaCSFunction(get_vaseItemListManager),new LuaInterface.LuaCSFunction(set_vaseItemListManager),true);
		SLua.LuaObject.addMember(l,"footerButtonInGame",new LuaInterface.LuaCSFunction(get_footerButtonInGame),new LuaInterface.LuaCSFunction(set_footerButtonInGame),true);
		SLua.LuaObject.addMember(l,"footerButtonInItem",new LuaInterface.LuaCSFunction(get_footerButtonInItem),new LuaInterface.LuaCSFunction(set_footerButtonInItem),true);
		SLua.LuaObject.addMember(l,"footerButtonMenu",new LuaInterface.LuaCSFunction(get_footerButtonMenu),new LuaInterface.LuaCSFunction(set_footerButtonMenu),true);
		SLua.LuaObject.addMember(l,"dialogMenu",new LuaInterface.LuaCSFunction(get_dialogMenu),new LuaInterface.LuaCSFunction(set_dialogMenu),true);
		// maxBagSize is registered with a setter, so Lua can change it, while the MaxItem member
		// registered further down has none.
		SLua.LuaObject.addMember(l,"maxBagSize",new LuaInterface.LuaCSFunction(get_maxBagSize),new LuaInterface.LuaCSFunction(set_maxBagSize),true);
		SLua.LuaObject.addMember(l,"_detailManager",new LuaInterface.LuaCSFunction(get__detailManager),new LuaInterface.LuaCSFunction(set__detailManager),true);
		SLua.LuaObject.addMember(l,"armPanel",new LuaInterface.LuaCSFunction(get_armPanel),new LuaInterface.LuaCSFunction(set_armPanel),true);
		SLua.LuaObject.addMember(l,"armIcons",new LuaInterface.LuaCSFunction(get_armIcons),new LuaInterface.LuaCSFunction(set_armIcons),true);
		SLua.LuaObject.addMember(l,"labelArmamentSetNo",new LuaInterface.LuaCSFunction(get_labelArmamentSetNo),new LuaInterface.LuaCSFunction(set_labelArmamentSetNo),true);
		SLua.LuaObject.addMember(l,"labelElementalDamage",new LuaInterface.LuaCSFunction(get_labelElementalDamage),new LuaInterface.LuaCSFunction(set_labelElementalDamage),true);
		// A null setter makes the member read-only from Lua; this holds for isOpen and the four
		// registrations after it.
		SLua.LuaObject.addMember(l,"isOpen",new LuaInterface.LuaCSFunction(get_isOpen),null,true);
		SLua.LuaObject.addMember(l,"MaxItem",new LuaInterface.LuaCSFunction(get_MaxItem),null,true);
		SLua.LuaObject.addMember(l,"FloorItem",new LuaInterface.LuaCSFunction(get_FloorItem),null,true);
		SLua.LuaObject.addMember(l,"IsPutMode",new LuaInterface.LuaCSFunction(get_IsPutMode),null,true);
		SLua.LuaObject.addMember(l,"isMenuOpen",new LuaInterface.LuaCSFunction(get_isMenuOpen),null,true);
		// Passes the constructor callback, the C# type, and MonoSingleton<ItemMenuManager> as base
		// type. Calling ItemMenuManager from Lua runs the constructor callback, which uses new
		// rather than any singleton accessor.
		SLua.LuaObject.createTypeMetatable(l, new LuaInterface.LuaCSFunction(constructor), typeof(ItemMenuManager),typeof(MonoSingleton<ItemMenuManager>));
	}
}
