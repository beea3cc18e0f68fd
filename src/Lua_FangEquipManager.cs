/*
 * Exposes the Unity component FangEquipManager to Lua scripts through SLua, so script code can
 * call its fang-equip methods and read or replace its public fields. Every wrapper follows the
 * same pattern: it fetches the component instance from the first Lua stack slot, reads any further
 * arguments from slots 2 onward, calls the method or touches the field, and pushes true as a
 * success flag, followed by any result. A thrown exception is caught and handed to error, whose
 * return value becomes the wrapper's result count. The function reg must run while the Lua state
 * is being set up, before scripts use FangEquipManager, because it builds the type table and
 * metatable that route script calls to these wrappers.
 */
using System;

using SLua;
using LuaInterface;

/// <summary>
/// Static glue only, holding no state of its own; it inherits from LuaObject to get the checkSelf,
/// checkType, checkArray, pushValue and error helpers that every wrapper below uses.
/// </summary>
public class Lua_FangEquipManager : LuaObject {
    /// <summary>
    /// The attribute marks the static method as a callback from native code, which Unity's
    /// ahead-of-time builds need before a managed method can be handed to the Lua runtime as a
    /// LuaCSFunction.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int Initialize(IntPtr l) {
        // The try block covers argument reading as well as the call itself, so a wrong self type
        // and a failure inside Initialize both end up in the catch below.
        try {
            // Slot 1 holds the object a Lua colon call was made on, so obj:Initialize() lands here
            // with obj as self; the cast throws if that slot holds some other type.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.Initialize();
            // The leading true is the success flag that every wrapper in this class pushes first;
            // a void method has nothing else to return, so the count is 1.
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            // Errors are not rethrown into native code; error receives the exception, and its
            // return value is passed back to Lua as this function's result count.
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetDialogMode(IntPtr l) {
        try {
            // Same shape as Initialize: no arguments beyond self and no return value, so Lua
            // receives only the success flag.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.SetDialogMode();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetEquipMode(IntPtr l) {
        try {
            // Switching modes is done entirely inside the component; this wrapper only forwards
            // the call and reports success.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.SetEquipMode();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GoFangSelect(IntPtr l) {
        try {
            // Forwards with no arguments; any state change happens in the component's own
            // GoFangSelect.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.GoFangSelect();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int GetCurrentLimitCost(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            // This is the first wrapper with a result: the Int32 is captured so it can be pushed
            // after the success flag.
            System.Int32 ret = self.GetCurrentLimitCost();
            pushValue(l, true);
            // Pushed second, after the true flag, so a Lua caller receives two values, for example
            // true and 30 when the limit cost is 30.
            pushValue(l, ret);
            // The count must match the two values pushed just above; returning 1 would hand Lua
            // only the flag and drop the cost.
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int DecideEquipMonsterByUID(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            System.Int64 a1;
            // The monster UID is read from slot 2 as a 64-bit integer; checkType throws if the
            // slot cannot be converted, and the catch then reports the error instead of calling
            // the method.
            checkType(l, 2, out a1);
            self.DecideEquipMonsterByUID(a1);
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int BackEquipMonster(IntPtr l) {
        try {
            // Takes no arguments besides self and forwards straight to the component.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.BackEquipMonster();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int UnequipMonster(IntPtr l) {
        try {
            // Like BackEquipMonster, only self is read, and Lua receives just the success flag.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.UnequipMonster();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetUnequipMode(IntPtr l) {
        try {
            // Forwards the mode switch with no arguments.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.SetUnequipMode();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int UpdateIcon(IntPtr l) {
        try {
            // Whatever icon refresh happens is done in the component; this wrapper adds nothing
            // beyond the call and the flag.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.UpdateIcon();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ClickFang(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            System.Int32 a1;
            // ClickFang takes two arguments in a fixed order: an Int32 from slot 2 and then a
            // Boolean from slot 3, so a call from Lua looks like obj:ClickFang(3, true).
            checkType(l, 2, out a1);
            System.Boolean a2;
            // If slot 3 is not a Boolean, checkType throws after slot 2 has already been read, and
            // ClickFang is not called at all.
            checkType(l, 3, out a2);
            self.ClickFang(a1, a2);
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int UnequipAll(IntPtr l) {
        try {
            // Forwards the unequip-all request with no arguments.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.UnequipAll();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int CloseSubMenu(IntPtr l) {
        try {
            // Forwards with no arguments; closing the sub menu happens in the component.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.CloseSubMenu();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int AutoChangeFang(IntPtr l) {
        try {
            // Forwards with no arguments, and any fang selection is made by the component.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.AutoChangeFang();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int ChangeFang(IntPtr l) {
        try {
            // Forwards with no arguments, unlike ClickFang, which carries an index and a flag.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.ChangeFang();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int UnequipFang(IntPtr l) {
        try {
            // Forwards with no arguments and returns only the success flag.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            self.UnequipFang();
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int SetEquipNo(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            System.Int32 a1;
            // The number comes from slot 2 and is passed to the component's SetEquipNo method,
            // unlike set_equipNo below, which writes the field directly.
            checkType(l, 2, out a1);
            self.SetEquipNo(a1);
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_equipNo(IntPtr l) {
        try {
            // Field getters follow the same two-value shape as GetCurrentLimitCost: true, then the
            // current value.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // Reads the equipNo field as it is right now, whether it was last set through
            // SetEquipNo or through set_equipNo.
            pushValue(l, self.equipNo);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_equipNo(IntPtr l) {
        try {
            // For property setters, slot 1 is the instance and slot 2 is the value assigned in
            // Lua, so obj.equipNo = 2 arrives here with 2 in slot 2.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            System.Int32 v;
            checkType(l, 2, out v);
            // This writes the field directly and skips the component's SetEquipNo method.
            self.equipNo = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get__fangMenuManager(IntPtr l) {
        try {
            // The double underscore in the wrapper name is just the get_ prefix joined to a field
            // name that itself starts with an underscore.
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // This pushes the FangMenuManager object reference to Lua, and the result can be nil
            // if the field is unset.
            pushValue(l, self._fangMenuManager);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set__fangMenuManager(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            FangMenuManager v;
            // The value must convert to FangMenuManager; otherwise checkType throws and the field
            // keeps its old reference.
            checkType(l, 2, out v);
            self._fangMenuManager = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_panelBelt(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // This pushes the GameObject reference held in panelBelt.
            pushValue(l, self.panelBelt);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_panelBelt(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // Assigns a new GameObject reference; it does not change the old object in the scene.
            self.panelBelt = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_objectData(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // The whole MonsterEquipManagerFang array is pushed as one value, not its elements one
            // by one.
            pushValue(l, self.objectData);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_objectData(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            MonsterEquipManagerFang[] v;
            // Arrays are read with checkArray rather than checkType, and the assignment swaps the
            // whole array reference instead of editing the existing array's elements.
            checkArray(l, 2, out v);
            self.objectData = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelCost(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.labelCost);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelCost(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UILabel v;
            checkType(l, 2, out v);
            // UILabel setters are all the same: one checked conversion from slot 2, then a direct
            // field assignment.
            self.labelCost = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelBrave(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // This returns the UILabel reference so Lua can change its properties itself.
            pushValue(l, self.labelBrave);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelBrave(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UILabel v;
            checkType(l, 2, out v);
            self.labelBrave = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelAdjustHP(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // This pushes the labelAdjustHP reference after the success flag.
            pushValue(l, self.labelAdjustHP);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelAdjustHP(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UILabel v;
            checkType(l, 2, out v);
            // This replaces the labelAdjustHP reference with the label given in slot 2.
            self.labelAdjustHP = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelAdjustAttack(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // This pushes the labelAdjustAttack reference after the success flag.
            pushValue(l, self.labelAdjustAttack);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelAdjustAttack(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UILabel v;
            checkType(l, 2, out v);
            self.labelAdjustAttack = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelAdjustDefense(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            // This pushes the labelAdjustDefense reference after the success flag.
            pushValue(l, self.labelAdjustDefense);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelAdjustDefense(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UILabel v;
            checkType(l, 2, out v);
            self.labelAdjustDefense = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_objectStatus(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.objectStatus);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_objectStatus(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // This stores the GameObject from slot 2 in objectStatus, without checking whether it
            // is active.
            self.objectStatus = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_plateForDialog(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.plateForDialog);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_plateForDialog(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // This replaces the dialog plate reference, and plateForEquip is handled the same way
            // below.
            self.plateForDialog = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_plateForEquip(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.plateForEquip);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_plateForEquip(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // This stores the given GameObject as the equip plate.
            self.plateForEquip = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelElementalDamage(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.labelElementalDamage);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelElementalDamage(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UILabel[] v;
            // Like objectData, the label array is replaced as a whole via checkArray, so its
            // length is whatever the Lua side supplies.
            checkArray(l, 2, out v);
            self.labelElementalDamage = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_currentFangSprites(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.currentFangSprites);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_currentFangSprites(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UISprite[] v;
            // This replaces the whole currentFangSprites array reference.
            checkArray(l, 2, out v);
            self.currentFangSprites = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_fangButtons(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.fangButtons);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_fangButtons(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            MonsterButtonSimple[] v;
            // This replaces the whole fangButtons array of MonsterButtonSimple references.
            checkArray(l, 2, out v);
            self.fangButtons = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_buttonStart(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.buttonStart);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_buttonStart(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // This stores the start button's GameObject reference.
            self.buttonStart = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_buttonUnequip(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.buttonUnequip);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_buttonUnequip(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // This stores the unequip button's GameObject reference.
            self.buttonUnequip = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelGuideUnequip(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.labelGuideUnequip);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelGuideUnequip(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // Despite its label-like name, this field is typed as a GameObject and is read as one
            // from slot 2.
            self.labelGuideUnequip = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_dialogSubMenu(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.dialogSubMenu);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_dialogSubMenu(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UnityEngine.GameObject v;
            checkType(l, 2, out v);
            // This stores the sub menu's GameObject reference.
            self.dialogSubMenu = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_labelSetNo(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            pushValue(l, true);
            pushValue(l, self.labelSetNo);
            return 2;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_labelSetNo(IntPtr l) {
        try {
            FangEquipManager self = (FangEquipManager)checkSelf(l);

            UILabel v;
            checkType(l, 2, out v);
            // This is the last field setter, with the same pattern as the other UILabel setters.
            self.labelSetNo = v;
            pushValue(l, true);
            return 1;
        } catch(Exception e) {
            return error(l, e);
        }
    }
    /// <summary>
    /// This builds the Lua-side type: it opens the type table, adds every method and property
    /// wrapper, then closes it into a metatable, and that order must be kept.
    /// </summary>
    static public void reg(IntPtr l) {
        // This opens the table that the addMember calls below fill in; the string is the type name
        // Lua scripts see.
        LuaObject.getTypeTable(l, "FangEquipManager");
        // For method entries, SLua takes the Lua-visible name from the delegate's C# method name,
        // so renaming a wrapper renames the script function.
        LuaObject.addMember(l, new LuaCSFunction(Initialize));
        LuaObject.addMember(l, new LuaCSFunction(SetDialogMode));
        LuaObject.addMember(l, new LuaCSFunction(SetEquipMode));
        LuaObject.addMember(l, new LuaCSFunction(GoFangSelect));
        LuaObject.addMember(l, new LuaCSFunction(GetCurrentLimitCost));
        LuaObject.addMember(l, new LuaCSFunction(DecideEquipMonsterByUID));
        LuaObject.addMember(l, new LuaCSFunction(BackEquipMonster));
        LuaObject.addMember(l, new LuaCSFunction(UnequipMonster));
        LuaObject.addMember(l, new LuaCSFunction(SetUnequipMode));
        LuaObject.addMember(l, new LuaCSFunction(UpdateIcon));
        LuaObject.addMember(l, new LuaCSFunction(ClickFang));
        LuaObject.addMember(l, new LuaCSFunction(UnequipAll));
        LuaObject.addMember(l, new LuaCSFunction(CloseSubMenu));
        LuaObject.addMember(l, new LuaCSFunction(AutoChangeFang));
        LuaObject.addMember(l, new LuaCSFunction(ChangeFang));
        LuaObject.addMember(l, new LuaCSFunction(UnequipFang));
        LuaObject.addMember(l, new LuaCSFunction(SetEquipNo));
        // Property entries give the Lua name as a string with a getter and setter pair; the final
        // true registers it as an instance member, accessed through an object rather than the
        // type.
        LuaObject.addMember(l, "equipNo", get_equipNo, set_equipNo, true);
        LuaObject.addMember(l, "_fangMenuManager", get__fangMenuManager, set__fangMenuManager, true);
        LuaObject.addMember(l, "panelBelt", get_panelBelt, set_panelBelt, true);
        LuaObject.addMember(l, "objectData", get_objectData, set_objectData, true);
        LuaObject.addMember(l, "labelCost", get_labelCost, set_labelCost, true);
        LuaObject.addMember(l, "labelBrave", get_labelBrave, set_labelBrave, true);
        LuaObject.addMember(l, "labelAdjustHP", get_labelAdjustHP, set_labelAdjustHP, true);
        LuaObject.addMember(l, "labelAdjustAttack", get_labelAdjustAttack, set_labelAdjustAttack, true);
        LuaObject.addMember(l, "labelAdjustDefense", get_labelAdjustDefense, set_labelAdjustDefense, true);
        LuaObject.addMember(l, "objectStatus", get_objectStatus, set_objectStatus, true);
        LuaObject.addMember(l, "plateForDialog", get_plateForDialog, set_plateForDialog, true);
        LuaObject.addMember(l, "plateForEquip", get_plateForEquip, set_plateForEquip, true);
        LuaObject.addMember(l, "labelElementalDamage", get_labelElementalDamage, set_labelElementalDamage, true);
        LuaObject.addMember(l, "currentFangSprites", get_currentFangSprites, set_currentFangSprites, true);
        LuaObject.addMember(l, "fangButtons", get_fangButtons, set_fangButtons, true);
        LuaObject.addMember(l, "buttonStart", get_buttonStart, set_buttonStart, true);
        LuaObject.addMember(l, "buttonUnequip", get_buttonUnequip, set_buttonUnequip, true);
        LuaObject.addMember(l, "labelGuideUnequip", get_labelGuideUnequip, set_labelGuideUnequip, true);
        LuaObject.addMember(l, "dialogSubMenu", get_dialogSubMenu, set_dialogSubMenu, true);
        // A field added to the bindings needs its own get_ and set_ wrappers and an entry here, or
        // Lua cannot see it.
        LuaObject.addMember(l, "labelSetNo", get_labelSetNo, set_labelSetNo, true);
        // This completes the type; null fills the constructor slot, so no constructor is
        // registered here, and MonoBehaviour is given as the parent type, so members inherited
        // from it are looked up through that type's bindings.
        LuaObject.createTypeMetatable(l, null, typeof(FangEquipManager), typeof(UnityEngine.MonoBehaviour));
    }
}
