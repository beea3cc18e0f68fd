public partial class Lua_GameManager : SLua.LuaObject {
	/// <summary>
	/// Lua setter for the _enemyPrefab array. The callback attribute lets this static method be
	/// registered with the native Lua runtime as a C function, which ahead-of-time compiled
	/// runtimes require. Like every accessor below, it reads the instance from the Lua stack, then
	/// reads the new value from stack index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__enemyPrefab(System.IntPtr l) {
		try {
			// The explicit cast throws InvalidCastException if the resolved object is not a
			// GameManager. The catch block then turns that into a Lua error before any field is
			// written.
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject[] arg0;
			// Index 2 is the first argument after the instance. If checkArray throws, control
			// jumps to the catch, the assignment below is skipped, and the previous array stays on
			// the GameManager.
			checkArray(l, 2, out arg0);
			self._enemyPrefab = arg0;
			// The flag is pushed only after the store has happened. A Lua caller that receives
			// true therefore knows the field now holds the new array.
			pushValue(l, true);
			// The return value tells Lua how many pushed values are results. Here it is one: the
			// success flag.
			return 1;
		}
		catch (System.Exception e) {
			// Any exception from checkSelf, the cast, checkArray or the assignment ends here.
			// Whatever error returns is handed back to Lua as this function's result count.
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter shape shared by every get_ method here: push true, then push the field, then report
	/// two results. From Lua the call yields (true, value), so the caller takes the second result
	/// for the field. Reading never writes to the GameManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_enemyObjectArray(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			// The flag goes first so the field value lands in the second result slot. Callers
			// unpack in that order.
			pushValue(l, true);
			pushValue(l, self.enemyObjectArray);
			// Two matches the two pushValue calls above. If a push were added or removed without
			// changing this count, Lua would pick up the wrong stack entries as results.
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Setter for enemyObjectArray. It converts with checkArray exactly as set__enemyPrefab does,
	/// but the two fields are separate. Assigning one leaves the other as it was.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_enemyObjectArray(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject[] v;
			checkArray(l, 2, out v);
			// The field is replaced by whatever array reference checkArray produced. Later
			// get_enemyObjectArray calls return that same reference.
			self.enemyObjectArray = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the single item prefab. It returns (true, prefab) to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__itemPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._itemPrefab);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__itemPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			// checkType is used rather than checkArray because _itemPrefab holds one GameObject,
			// not an array. The argument is still read from index 2.
			checkType(l, 2, out v);
			self._itemPrefab = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the trap prefab, following the two-result shape.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__trapPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._trapPrefab);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__trapPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			// A failed conversion at index 2 throws before the store, so _trapPrefab keeps its old
			// value and Lua gets an error instead of true.
			checkType(l, 2, out v);
			self._trapPrefab = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the effect prefab field. Lua receives (true, the GameObject).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__effectHelheimPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._effectHelheimPrefab);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__effectHelheimPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The new prefab is read from index 2 as a GameObject. The store and the true flag
			// only follow if that read succeeds.
			checkType(l, 2, out v);
			self._effectHelheimPrefab = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for _eventPrefab. The second result is the stored GameObject reference.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__eventPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._eventPrefab);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__eventPrefab(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			// Same guarded order as the other setters: convert, assign, then report success with a
			// single result.
			checkType(l, 2, out v);
			self._eventPrefab = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the minimap manager component. It is pushed as a MiniMapManager object, not a
	/// GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_miniMapManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.miniMapManager);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_miniMapManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			MiniMapManager v;
			// The argument must convert to MiniMapManager. A different component type at index 2
			// makes the read throw, and the existing manager stays assigned.
			checkType(l, 2, out v);
			self.miniMapManager = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the MessageLogManager reference held by the GameManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_logManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.logManager);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_logManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			MessageLogManager v;
			// Converts slot 2 to MessageLogManager before replacing logManager. On failure, only
			// an error result reaches Lua.
			checkType(l, 2, out v);
			self.logManager = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the status UILabel. Lua gets the label component itself, so it can read or change
	/// its properties through further bindings.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelStatus(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelStatus);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelStatus(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			// UILabel conversion at index 2. The same guard applies: no store happens unless the
			// read succeeds.
			checkType(l, 2, out v);
			self.labelStatus = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the stair dialog GameObject. It returns (true, dialog).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogStair(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._dialogStair);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogStair(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			// The dialog object is read as a plain GameObject. Nothing here checks which object it
			// is, so any GameObject passed from Lua is stored.
			checkType(l, 2, out v);
			self._dialogStair = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the game-over dialog GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogGameOver(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._dialogGameOver);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogGameOver(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			// Reads the replacement game-over dialog from index 2. Success yields one result,
			// true.
			checkType(l, 2, out v);
			self._dialogGameOver = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the fang pickup dialog GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogPickupFang(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._dialogPickupFang);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogPickupFang(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l, 2, out v);
			self._dialogPickupFang = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the fang list dialog GameObject. It uses the same two-result layout as the other
	/// dialog getters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogFangList(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._dialogFangList);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogFangList(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l, 2, out v);
			self._dialogFangList = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for _fangDetail. The pushed value is typed FangDetailManager rather than GameObject,
	/// unlike the neighbouring dialog fields.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__fangDetail(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._fangDetail);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__fangDetail(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			FangDetailManager v;
			// The argument must convert to FangDetailManager. If the read throws, _fangDetail is
			// untouched.
			checkType(l, 2, out v);
			self._fangDetail = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the despair dialog GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__dialogDespair(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._dialogDespair);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__dialogDespair(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l, 2, out v);
			self._dialogDespair = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the max-HP label. It, the attack and defense labels, and their three Adjust
	/// counterparts each have their own accessor pair, so setting one label never changes another.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelMaxHP(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelMaxHP);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelMaxHP(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			// Reads the new max-HP UILabel from index 2 and stores it only if that read succeeds.
			checkType(l, 2, out v);
			self.labelMaxHP = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the attack label. It returns (true, UILabel).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelAttack(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelAttack);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelAttack(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.labelAttack = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the defense label.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelDefense(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelDefense);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelDefense(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.labelDefense = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for labelMaxHP2Adjust. It is a separate UILabel field from labelMaxHP, and each has
	/// its own getter and setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelMaxHP2Adjust(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelMaxHP2Adjust);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelMaxHP2Adjust(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.labelMaxHP2Adjust = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the attack adjustment label.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelAttackAdjust(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelAttackAdjust);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelAttackAdjust(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.labelAttackAdjust = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the defense adjustment label.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelDefenseAdjust(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelDefenseAdjust);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelDefenseAdjust(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			checkType(l, 2, out v);
			self.labelDefenseAdjust = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for a bool field. The first result is always the success flag, not the field. When
	/// isCriticalDamage is false, Lua receives (true, false), so callers must test the second
	/// result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isCriticalDamage(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.isCriticalDamage);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isCriticalDamage(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			bool v;
			// The bool is read from index 2. The true pushed afterwards is the success flag,
			// whatever value was stored.
			checkType(l, 2, out v);
			self.isCriticalDamage = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the isMove bool, returned as the second result after the flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isMove(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.isMove);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isMove(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			bool v;
			// Reads the new isMove value as a bool from index 2. If the read throws, the previous
			// value remains.
			checkType(l, 2, out v);
			self.isMove = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for _itemManager, typed ItemMenuManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get__itemManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self._itemManager);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set__itemManager(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			ItemMenuManager v;
			// The argument must convert to ItemMenuManager before it replaces _itemManager.
			checkType(l, 2, out v);
			self._itemManager = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the RenriRia.LogBuffer instance held by the GameManager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_logBuffer(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.logBuffer);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_logBuffer(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			RenriRia.LogBuffer v;
			// The argument must already be a RenriRia.LogBuffer. This accessor performs no
			// conversion from a Lua table.
			checkType(l, 2, out v);
			self.logBuffer = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for viewCommandList. The pushed value is the List of RogueLib.COMMAND.DATA held in
	/// the field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_viewCommandList(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.viewCommandList);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_viewCommandList(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			System.Collections.Generic.List<RogueLib.COMMAND.DATA> v;
			// Reads a List<RogueLib.COMMAND.DATA> from index 2. The field then refers to that
			// list, so later get_viewCommandList calls return it.
			checkType(l, 2, out v);
			self.viewCommandList = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the isNeedLoadData bool. A result pair of (true, true) means the call succeeded
	/// and the flag is set.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_isNeedLoadData(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.isNeedLoadData);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_isNeedLoadData(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			bool v;
			// Bool read from index 2. The assignment and the success flag happen only if the read
			// succeeds.
			checkType(l, 2, out v);
			self.isNeedLoadData = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the main timer UILabel.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_mainTimerLabel(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.mainTimerLabel);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_mainTimerLabel(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			// Converts index 2 to UILabel and, only if that succeeds, replaces mainTimerLabel.
			checkType(l, 2, out v);
			self.mainTimerLabel = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for the arrow label. It returns (true, UILabel).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelArrow(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelArrow);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int set_labelArrow(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			UILabel v;
			// Reads the replacement arrow label from index 2. If the read throws, the catch below
			// handles it and no store happens.
			checkType(l, 2, out v);
			self.labelArrow = v;
			pushValue(l, true);
			return 1;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// Getter for labelItem, returning (true, UILabel) to Lua. As in the other getters, a failed
	/// self lookup or cast produces an error result instead of a value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int get_labelItem(System.IntPtr l) {
		try {
			GameManager self = (GameManager)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.labelItem);
			return 2;
		}
		catch (System.Exception e) {
			return error(l, e);
		}
	}
}
