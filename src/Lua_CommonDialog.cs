/// <summary>
/// Exposes the CommonDialog component to Lua scripts through SLua: each static function here takes
/// the raw Lua state pointer, reads the target dialog from stack slot 1 and arguments from later
/// slots, calls the matching CommonDialog member, and pushes a leading true followed by any result.
/// The count returned tells Lua how many values were pushed, so calls with a result return 2 and
/// void calls or setters return 1. Any exception is caught and passed to SLua.LuaObject.error
/// instead of escaping into native code. reg attaches all these functions, as methods or as
/// property accessors, to the CommonDialog type table of a Lua state.
/// </summary>
public class Lua_CommonDialog : SLua.LuaObject {
	public Lua_CommonDialog() {
	}
	/// <summary>
	/// The attribute marks the static method as a callback for native Lua code; under ahead-of-time
	/// compilation a method handed to the native side needs it. Every wrapper below carries it for
	/// the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int YieldOpen(System.IntPtr l) {
		try {
			// checkSelf reads the receiver from stack slot 1, so Lua must call this with colon
			// syntax, as in dialog:YieldOpen(a, b, c); if that slot holds another type, the cast
			// throws and the catch below reports it.
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			System.String a1;
			// Slots 2 to 4 carry the three strings in the order CommonDialog.YieldOpen takes them;
			// if any check throws, the dialog method is never reached.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.String a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.String a3;
			SLua.LuaObject.checkType(l, 4, out a3);
			UnityEngine.YieldInstruction ret = self.YieldOpen(a1, a2, a3);
			// The true comes first and the YieldInstruction second, hence return 2; Lua code
			// reading the result must skip the leading flag to reach the instruction.
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e) {
			// Any exception, including a failed argument check, is routed here so it does not
			// unwind through the native Lua caller; the value error returns becomes this
			// function's result count.
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int Open2(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			System.String a1;
			SLua.LuaObject.checkType(l, 2, out a1);
			System.String a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.Action<System.Int32> a3;
			// Slot 4 must be a Lua function, which LuaDelegation turns into an Action taking one
			// Int32, so the Lua callback receives a single number when it is invoked.
			SLua.LuaDelegation.checkDelegate(l, 4, out a3);
			System.String a4;
			// Slots 5 to 7 hold three more strings, seven stack slots in all counting the
			// receiver; Open2 has a single signature, so unlike Open this wrapper does not branch
			// on lua_gettop.
			SLua.LuaObject.checkType(l, 5, out a4);
			System.String a5;
			SLua.LuaObject.checkType(l, 6, out a5);
			System.String a6;
			SLua.LuaObject.checkType(l, 7, out a6);
			self.Open2(a1, a2, a3, a4, a5, a6);
			SLua.LuaObject.pushValue(l, true);
			// A void call still pushes the success flag, so Lua gets exactly one value back.
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int Open(System.IntPtr l) {
		try {
			// lua_gettop returns how many values are on the stack, which counts the receiver too;
			// this count alone picks between the CommonDialog.Open overloads.
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// Two values means receiver plus one callback: dialog:Open(fn) gives argc 2 and calls
			// the single-argument Open.
			if (argc == 2) {
				CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
				System.Action<System.Int32> a1;
				SLua.LuaDelegation.checkDelegate(l, 2, out a1);
				self.Open(a1);
				SLua.LuaObject.pushValue(l, true);
				return 1;
			}
			else if (argc == 5) {
				CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
				System.String a1;
				SLua.LuaObject.checkType(l, 2, out a1);
				System.String a2;
				SLua.LuaObject.checkType(l, 3, out a2);
				System.Action<System.Int32> a3;
				SLua.LuaDelegation.checkDelegate(l, 4, out a3);
				System.String a4;
				SLua.LuaObject.checkType(l, 5, out a4);
				self.Open(a1, a2, a3, a4);
				SLua.LuaObject.pushValue(l, true);
				return 1;
			}
			// Any other count, such as 3 or 4, ends here without throwing: the result is false
			// plus a message string rather than a Lua error, so callers see the mismatch only by
			// checking the first returned value.
			SLua.LuaObject.pushValue(l, false);
			LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnClosePushed(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			// Runs CommonDialog.OnClosePushed on the receiver; the wrapper adds only the receiver
			// check and the success flag, and OnCloseExPushed and OnOtherPushed below follow the
			// same shape.
			self.OnClosePushed();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int Close(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			// Close takes no arguments, so any values Lua passes after the receiver are left
			// unread.
			self.Close();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnCloseExPushed(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			self.OnCloseExPushed();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int OnOtherPushed(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			self.OnOtherPushed();
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int GetInstance_s(System.IntPtr l) {
		try {
			// No receiver is read from the stack, so Lua code calls this without an instance; the
			// flag and the returned dialog make two results.
			CommonDialog o = CommonDialog.GetInstance();
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_OkButton(System.IntPtr l) {
		try {
			// Property getters mirror the method wrappers: flag first, field value second, so
			// every get_ function below returns 2.
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.OkButton);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_OkButton(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			// The new value comes from slot 2, after the receiver in slot 1; if the check throws,
			// the assignment below is skipped and the field keeps its old value.
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
			self.OkButton = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_OkLabel(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.OkLabel);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_OkLabel(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UILabel v;
			// Label fields are UILabel rather than GameObject, so each setter's checkType type
			// argument has to match the field's declared type.
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.OkLabel = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Ok2Button(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.Ok2Button);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_Ok2Button(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
			self.Ok2Button = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Ok2Label(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.Ok2Label);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_Ok2Label(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.Ok2Label = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Cancel2Button(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.Cancel2Button);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_Cancel2Button(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
			self.Cancel2Button = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Cancel2Label(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.Cancel2Label);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_Cancel2Label(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.Cancel2Label = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Other2Button(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.Other2Button);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_Other2Button(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;
			SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out v);
			self.Other2Button = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Other2Label(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.Other2Label);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_Other2Label(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.Other2Label = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_autoDestroy(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.autoDestroy);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_autoDestroy(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			// Boolean fields use the non-generic checkType overload, chosen by the type of the out
			// parameter; slot 2 again supplies the new value.
			SLua.LuaObject.checkType(l, 2, out v);
			self.autoDestroy = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_yielding(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.yielding);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_yielding(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l, 2, out v);
			// Setting yielding from Lua writes the field directly, with no call into any
			// CommonDialog method, so only code that reads the field later sees the change.
			self.yielding = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_TitleLabel(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.TitleLabel);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_TitleLabel(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.TitleLabel = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_MessageLabel(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.MessageLabel);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_MessageLabel(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UILabel v;
			SLua.LuaObject.checkType<UILabel>(l, 2, out v);
			self.MessageLabel = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_CloseButton(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.CloseButton);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_CloseButton(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UIButton v;
			// The two close-button fields hold UIButton components, unlike the Ok, Cancel and
			// Other button fields, which hold GameObjects.
			SLua.LuaObject.checkType<UIButton>(l, 2, out v);
			self.CloseButton = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_CloseButtonEx(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.CloseButtonEx);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_CloseButtonEx(System.IntPtr l) {
		try {
			CommonDialog self = (CommonDialog)SLua.LuaObject.checkSelf(l);
			UIButton v;
			SLua.LuaObject.checkType<UIButton>(l, 2, out v);
			self.CloseButtonEx = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_Instance(System.IntPtr l) {
		try {
			// Reads the static CommonDialog.Instance, so no receiver is checked and the stack
			// contents are ignored; GetInstance_s reaches the dialog through a method call
			// instead.
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, CommonDialog.Instance);
			return 2;
		}
		catch (System.Exception e) {
			return SLua.LuaObject.error(l, e);
		}
	}
	public static void reg(System.IntPtr l) {
		// getTypeTable opens the table that the addMember calls fill and createTypeMetatable
		// finishes it, so any new member must be added between those two calls.
		SLua.LuaObject.getTypeTable(l, "CommonDialog");
		// Method wrappers are registered by delegate alone, so the name Lua sees is taken from the
		// wrapper method; renaming a wrapper changes the Lua-side name.
		SLua.LuaObject.addMember(l, YieldOpen);
		SLua.LuaObject.addMember(l, Open2);
		SLua.LuaObject.addMember(l, Open);
		SLua.LuaObject.addMember(l, OnClosePushed);
		SLua.LuaObject.addMember(l, Close);
		SLua.LuaObject.addMember(l, OnCloseExPushed);
		SLua.LuaObject.addMember(l, OnOtherPushed);
		SLua.LuaObject.addMember(l, GetInstance_s);
		// Property entries pass a name, getter and setter; the final true marks them as instance
		// members, matching the checkSelf call inside each accessor.
		SLua.LuaObject.addMember(l, "OkButton", get_OkButton, set_OkButton, true);
		SLua.LuaObject.addMember(l, "OkLabel", get_OkLabel, set_OkLabel, true);
		SLua.LuaObject.addMember(l, "Ok2Button", get_Ok2Button, set_Ok2Button, true);
		SLua.LuaObject.addMember(l, "Ok2Label", get_Ok2Label, set_Ok2Label, true);
		SLua.LuaObject.addMember(l, "Cancel2Button", get_Cancel2Button, set_Cancel2Button, true);
		SLua.LuaObject.addMember(l, "Cancel2Label", get_Cancel2Label, set_Cancel2Label, true);
		SLua.LuaObject.addMember(l, "Other2Button", get_Other2Button, set_Other2Button, true);
		SLua.LuaObject.addMember(l, "Other2Label", get_Other2Label, set_Other2Label, true);
		SLua.LuaObject.addMember(l, "autoDestroy", get_autoDestroy, set_autoDestroy, true);
		SLua.LuaObject.addMember(l, "yielding", get_yielding, set_yielding, true);
		SLua.LuaObject.addMember(l, "TitleLabel", get_TitleLabel, set_TitleLabel, true);
		SLua.LuaObject.addMember(l, "MessageLabel", get_MessageLabel, set_MessageLabel, true);
		SLua.LuaObject.addMember(l, "CloseButton", get_CloseButton, set_CloseButton, true);
		SLua.LuaObject.addMember(l, "CloseButtonEx", get_CloseButtonEx, set_CloseButtonEx, true);
		// Instance has no setter, so it is read-only from Lua, and false marks it as a
		// non-instance member, matching the static read in get_Instance.
		SLua.LuaObject.addMember(l, "Instance", get_Instance, null, false);
		SLua.LuaObject.addMember(l, "Callback", null, null, true);
		// Naming MonoBehaviour as the parent type lets lookups that miss this table continue into
		// the MonoBehaviour bindings.
		SLua.LuaObject.createTypeMetatable(l, null, typeof(CommonDialog), typeof(UnityEngine.MonoBehaviour));
	}
}
