public partial class Lua_GameManager : SLua.LuaObject {
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelItem(System.IntPtr l) {
		// The body is wrapped in try because an exception must not unwind through the native Lua
		// call frame. Any failure is turned into a Lua error result by the catch, whether the
		// receiver is the wrong type or argument 2 cannot be read.
		try {
			// Argument 1 is the receiver passed from Lua. checkSelf resolves it to a managed
			// object, and the cast throws if that object is not a GameManager. The exception is
			// then reported through the catch and nothing is assigned.
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			// Argument 2 holds the new value. The generic checkType overload matches the Lua value
			// against the UILabel component type rather than a primitive. The assignment comes
			// after the read on the same line, so a failed read leaves labelItem unchanged.
			UILabel v;SLua.LuaObject.checkType<UILabel>(l,2,out v); self.labelItem = v;
			// A setter pushes only the success flag true, so Lua receives a single result.
			SLua.LuaObject.pushValue(l,true);
			// The returned count tells the Lua runtime how many values were pushed. It must equal
			// the number of pushValue calls on the success path: one here, two in the getters.
			return 1;
		}
		catch(System.Exception e) {
			// error converts the exception into the binding's failure result. The value returned
			// here is its own count of pushed values, passed straight back to Lua unchanged.
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for dungeonNo. The attribute lets ahead-of-time compiled platforms hand this static
	/// method to the Lua runtime as a native callback. Like every getter here, it pushes true and
	/// then the field, so Lua receives a status flag followed by the value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_dungeonNo(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			// The flag is pushed before the value. Callers reading the field take the second
			// result, so swapping these two lines would hand them the boolean instead.
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.dungeonNo);
			// Two values are now on the stack, the flag and the integer, so the count is 2.
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for dungeonNo. The int read from argument 2 is stored as given, with no range check
	/// here, so zero and negative numbers are accepted.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_dungeonNo(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			// The non-generic checkType overload is picked by the out parameter's type, int. If
			// the binding cannot read argument 2 as an int it throws, and the field keeps its old
			// value.
			int v;SLua.LuaObject.checkType(l,2,out v); self.dungeonNo = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for stageNo, with the same flag-then-value layout and return count of 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_stageNo(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.stageNo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for stageNo. As with dungeonNo, the int is written without any bounds check, and
	/// nothing here relates the two numbers to each other.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_stageNo(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			int v;SLua.LuaObject.checkType(l,2,out v); self.stageNo = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for currentDungeonId. It is a separate int field from dungeonNo, and reading one says
	/// nothing about the other.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_currentDungeonId(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.currentDungeonId);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for currentDungeonId. Writing it from Lua does not update dungeonNo or stageNo; each
	/// field has its own setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_currentDungeonId(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			int v;SLua.LuaObject.checkType(l,2,out v); self.currentDungeonId = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the isFairyStartWait boolean. It pushes the flag true followed by the field's
	/// current value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isFairyStartWait(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isFairyStartWait);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for isFairyStartWait. The bool overload of checkType reads argument 2, and the field
	/// is written only if that read succeeds.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isFairyStartWait(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.isFairyStartWait = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for _markerPrefab. It pushes the GameObject reference held in the field as the second
	/// result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__markerPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self._markerPrefab);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for _markerPrefab. checkType&lt;GameObject&gt; requires argument 2 to resolve to a
	/// GameObject; a value of another kind throws before the assignment.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__markerPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v); self._markerPrefab = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for _goldNumber. Despite the name, the field is a GameObject, so Lua receives an
	/// object handle here, not a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__goldNumber(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self._goldNumber);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for _goldNumber. Because the field is a GameObject, argument 2 must be a GameObject;
	/// passing a plain Lua number such as 100 makes checkType throw, and the call returns an error
	/// result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__goldNumber(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v); self._goldNumber = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for _hpGaugeController. It pushes the HPGaugeController component stored in the
	/// field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__hpGaugeController(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self._hpGaugeController);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for _hpGaugeController. The generic read matches argument 2 against HPGaugeController
	/// before replacing the stored component.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__hpGaugeController(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			HPGaugeController v;SLua.LuaObject.checkType<HPGaugeController>(l,2,out v); self._hpGaugeController = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for _bosshpGaugeController. This is a second, independent field of the same
	/// HPGaugeController type as _hpGaugeController.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__bosshpGaugeController(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self._bosshpGaugeController);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for _bosshpGaugeController. Assigning here leaves _hpGaugeController untouched, and
	/// the same component may be assigned to both fields.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__bosshpGaugeController(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			HPGaugeController v;SLua.LuaObject.checkType<HPGaugeController>(l,2,out v); self._bosshpGaugeController = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for panelGame. It pushes the ShakePanel component held in the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_panelGame(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.panelGame);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for panelGame. checkType&lt;ShakePanel&gt; rejects values that do not resolve to a
	/// ShakePanel before the field is written.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_panelGame(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			ShakePanel v;SLua.LuaObject.checkType<ShakePanel>(l,2,out v); self.panelGame = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the isDemo boolean, using the same two-value layout as the other getters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isDemo(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isDemo);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for isDemo. It reads a bool from argument 2 and stores it directly, with no other
	/// state changed by this wrapper.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isDemo(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.isDemo = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for MC_WIDTH. The float field is pushed as a Lua number, so Lua sees the float's
	/// exact value widened, not a rounded decimal.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_MC_WIDTH(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.MC_WIDTH);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for MC_WIDTH. Lua numbers are doubles and the field is a float, so the value is
	/// narrowed on store: 0.1 set from Lua reads back as roughly 0.100000001.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_MC_WIDTH(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			float v;SLua.LuaObject.checkType(l,2,out v); self.MC_WIDTH = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for MC_HEIGHT. It follows the same float handling as MC_WIDTH.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_MC_HEIGHT(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.MC_HEIGHT);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for MC_HEIGHT. The value is narrowed to float exactly as in the MC_WIDTH setter, and
	/// the two fields are written independently.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_MC_HEIGHT(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			float v;SLua.LuaObject.checkType(l,2,out v); self.MC_HEIGHT = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for m_effectCreator. It pushes the GameEffectCreator stored in the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_m_effectCreator(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.m_effectCreator);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for m_effectCreator. checkType&lt;GameEffectCreator&gt; validates argument 2 before
	/// the field is replaced.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_m_effectCreator(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			GameEffectCreator v;SLua.LuaObject.checkType<GameEffectCreator>(l,2,out v); self.m_effectCreator = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for dialogActiveSKill, a GameObject field. Lua code must use the field's exact
	/// spelling, including the capital K.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_dialogActiveSKill(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.dialogActiveSKill);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for dialogActiveSKill. Argument 2 must resolve to a GameObject, or the call fails
	/// through the catch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_dialogActiveSKill(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v); self.dialogActiveSKill = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for labelRestTurn. It pushes the UILabel component held in the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelRestTurn(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.labelRestTurn);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for labelRestTurn. This is the same UILabel pattern as labelItem: read argument 2 as
	/// a UILabel, then assign it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelRestTurn(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UILabel v;SLua.LuaObject.checkType<UILabel>(l,2,out v); self.labelRestTurn = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for gearRestTurn. This field is a GameObject, unlike labelRestTurn, which holds a
	/// UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_gearRestTurn(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.gearRestTurn);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for gearRestTurn. It expects a GameObject at argument 2, so passing a UILabel
	/// intended for labelRestTurn would not be accepted as-is.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_gearRestTurn(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v); self.gearRestTurn = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for medalManager. It pushes the FangMedalManager held in the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_medalManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.medalManager);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for medalManager. checkType&lt;FangMedalManager&gt; guards the assignment, so a value
	/// of another type throws before the field is written.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_medalManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			FangMedalManager v;SLua.LuaObject.checkType<FangMedalManager>(l,2,out v); self.medalManager = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for _progressNumber. Unlike _goldNumber, this field really is an int, so Lua receives
	/// a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__progressNumber(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self._progressNumber);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for _progressNumber. The int read from argument 2 is stored unchanged, with no
	/// clamping.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__progressNumber(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			int v;SLua.LuaObject.checkType(l,2,out v); self._progressNumber = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the IsHelHeim boolean. It pushes the flag true followed by the field's value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsHelHeim(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsHelHeim);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for IsHelHeim. It writes only this flag, and IsHelHeim2 is not changed by this call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsHelHeim(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.IsHelHeim = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for IsHelHeim2, a separate boolean from IsHelHeim.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsHelHeim2(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsHelHeim2);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for IsHelHeim2. It is independent of IsHelHeim, so both can be true or false at the
	/// same time as far as this wrapper is concerned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsHelHeim2(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.IsHelHeim2 = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the IsLobi boolean. It pushes the flag true followed by the field's value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsLobi(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsLobi);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for IsLobi. It stores the bool from argument 2 and does not touch objLobiRec.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsLobi(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.IsLobi = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the IsUnity boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsUnity(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsUnity);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for IsUnity. It writes the field directly from argument 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsUnity(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.IsUnity = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the IsNoContinue boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsNoContinue(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsNoContinue);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for IsNoContinue. The read is checked before the assignment, so an unreadable
	/// argument leaves the previous value in place.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsNoContinue(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.IsNoContinue = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the IsNormalDungeon boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsNormalDungeon(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsNormalDungeon);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for IsNormalDungeon. Only this flag is set; the other dungeon-mode booleans here,
	/// IsHelHeim and IsHelHeim2, are left as they were.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsNormalDungeon(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.IsNormalDungeon = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for objLobiRec. It pushes the GameObject held in the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_objLobiRec(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.objLobiRec);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for objLobiRec. Argument 2 must resolve to a GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_objLobiRec(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v); self.objLobiRec = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for buttonLogView. It pushes the GameObject held in the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_buttonLogView(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.buttonLogView);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for buttonLogView. It follows the GameObject setter pattern: typed read, assign, then
	/// push the success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_buttonLogView(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v); self.buttonLogView = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for footonButton. It pushes the GameObject held in the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_footonButton(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.footonButton);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for footonButton. checkType&lt;GameObject&gt; must succeed before the field is
	/// replaced.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_footonButton(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			UnityEngine.GameObject v;SLua.LuaObject.checkType<UnityEngine.GameObject>(l,2,out v); self.footonButton = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the waitFromLuaCoroutine boolean. Lua reads the current value as the second
	/// result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_waitFromLuaCoroutine(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.waitFromLuaCoroutine);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for waitFromLuaCoroutine. It stores the bool from argument 2 on the same GameManager
	/// resolved from argument 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_waitFromLuaCoroutine(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.waitFromLuaCoroutine = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the IsRunMainLoopFlag boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsRunMainLoopFlag(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsRunMainLoopFlag);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Setter for IsRunMainLoopFlag. It writes the bool directly, with no other side effect in this
	/// wrapper.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_IsRunMainLoopFlag(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			bool v;SLua.LuaObject.checkType(l,2,out v); self.IsRunMainLoopFlag = v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Getter for the IsAutoPlayFlag boolean. It keeps the same layout as the other getters: the
	/// flag true, then the field, returning 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_IsAutoPlayFlag(System.IntPtr l) {
		try {
			GameManager self = (GameManager)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.IsAutoPlayFlag);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
}
