/*
 * Exposes a FangMenuManager instance's methods and members to Lua through SLua, with one static
 * wrapper per member. Each wrapper takes the Lua state pointer, casts stack slot 1 to
 * FangMenuManager, reads any arguments from slot 2 onward, calls the instance, and pushes true
 * ahead of any value. Method wrappers therefore yield one result and member getters yield two.
 * Exceptions from the cast, from reading arguments or from the instance member are caught inside
 * each wrapper and passed to error. reg ties it together: it opens the type table, attaches every
 * wrapper under its name, then closes the table with a metatable whose parent is MonoBehaviour.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SLua;
using UnityEngine;

/// <summary>
/// Holds no fields of its own. All state lives on the FangMenuManager that Lua passes in, so the
/// wrappers depend on nothing but their arguments and can run against any number of instances.
/// Deriving from LuaObject is what lets checkSelf, checkType, checkArray, pushValue, error,
/// addMember, getTypeTable and createTypeMetatable be called without qualification throughout the
/// class.
/// </summary>
public class Lua_FangMenuManager : LuaObject
{
    /// <summary>
    /// Wraps Initialize, which takes no arguments. With Lua colon syntax, mgr:Initialize() puts mgr
    /// in slot 1, and nothing beyond slot 1 is read, so extra Lua arguments have no effect. The
    /// MonoPInvokeCallback attribute lets a static method be handed to native Lua as a callback on
    /// ahead-of-time platforms such as IL2CPP; every wrapper below carries it for the same reason.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Initialize(IntPtr l)
    {
        // The try covers the cast, the call and the push. A wrong receiver and an exception thrown
        // inside Initialize both land in the same catch, so no exception leaves the wrapper.
        try
        {
            // The explicit cast throws InvalidCastException when slot 1 holds some other object,
            // for example a dot-syntax call whose first argument is not the manager. That
            // exception is handled by the catch below like any other.
            var self = (FangMenuManager)checkSelf(l);
            self.Initialize();
            // The true is a status flag for the Lua side. The count returned on the next line must
            // equal the number of values pushed, here one, because Lua takes that many values from
            // the top of the stack as results.
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            // error receives the exception, and its return value becomes the result count. On
            // failure the Lua caller therefore sees whatever error pushes instead of the true
            // flag.
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateMonsterList(bool). For mgr:UpdateMonsterList(true) the stack holds mgr in slot 1
    /// and true in slot 2, so a1 is true when the instance method runs.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateMonsterList(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool a1;
            // Index 2 is the first real argument because slot 1 holds the receiver already
            // consumed by checkSelf. The same numbering applies in every wrapper in this class.
            checkType(l, 2, out a1);
            self.UpdateMonsterList(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps ResetMonsterListScrollPoint. Only the receiver is read, and the single true is the
    /// only result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ResetMonsterListScrollPoint(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.ResetMonsterListScrollPoint();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps ResetMonsterListScrollPointForce. reg registers it as a separate entry from
    /// ResetMonsterListScrollPoint, so Lua picks one or the other by name. Neither wrapper reads
    /// past slot 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ResetMonsterListScrollPointForce(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.ResetMonsterListScrollPointForce();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps ExpandMonsterButtons, which takes no arguments and returns one result, the status
    /// flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ExpandMonsterButtons(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.ExpandMonsterButtons();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps OpenPreviousMode. Nothing beyond the receiver is read, so whatever the method acts on
    /// must already be held by the instance.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int OpenPreviousMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.OpenPreviousMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMonsterList and takes no arguments, unlike UpdateMonsterList, which reads a bool
    /// from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMonsterList(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMonsterList();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetBaseMonster(long). The 64-bit value comes from slot 2, so mgr:SetBaseMonster(5001)
    /// leaves a1 at 5001.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetBaseMonster(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            // a1 needs no initial value because the out parameter of checkType is guaranteed to be
            // assigned before the call below reads it.
            long a1;
            checkType(l, 2, out a1);
            self.SetBaseMonster(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps FangRightClicked(int, long). Slot 2 supplies the int and slot 3 the long:
    /// mgr:FangRightClicked(4, 90012) gives a1 = 4 and a2 = 90012. Swapping the Lua arguments swaps
    /// what the method receives.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int FangRightClicked(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int a1;
            checkType(l, 2, out a1);
            long a2;
            // Both arguments are read before the call. If slot 3 fails to convert,
            // FangRightClicked never runs and the catch takes over, so a partly read argument list
            // never reaches the instance.
            checkType(l, 3, out a2);
            self.FangRightClicked(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps FangLeftClicked with the same int-then-long layout as FangRightClicked. The two
    /// wrappers differ only in which instance method they reach.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int FangLeftClicked(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int a1;
            checkType(l, 2, out a1);
            long a2;
            checkType(l, 3, out a2);
            self.FangLeftClicked(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps OpenDetail(int, long). As in the click wrappers, slot 2 is read as int and slot 3 as
    /// long, in that order.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int OpenDetail(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int a1;
            checkType(l, 2, out a1);
            long a2;
            checkType(l, 3, out a2);
            self.OpenDetail(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps DecideFeedsMulti. It takes no arguments, so whatever selection it works on must
    /// already be stored on the instance.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int DecideFeedsMulti(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.DecideFeedsMulti();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetTopMenuMode: receiver only, one result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetTopMenuMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetTopMenuMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetListMode(bool) with the flag taken from slot 2. mgr:SetListMode(false) passes
    /// false.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetListMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool a1;
            checkType(l, 2, out a1);
            self.SetListMode(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeBaseMode, which takes no arguments. It is registered separately from the
    /// PowerUp and LimitBreak variants further down, and each is reached by its own name.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeBaseMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeBaseMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateListForUnEquip; only the receiver is read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateListForUnEquip(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.UpdateListForUnEquip();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeBaseModePowerUp, with no arguments beyond the receiver.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeBaseModePowerUp(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeBaseModePowerUp();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeBaseModeLimitBreak, with no arguments beyond the receiver.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeBaseModeLimitBreak(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeBaseModeLimitBreak();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeFeedCustomSoulMode; only the receiver is read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeFeedCustomSoulMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeFeedCustomSoulMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeFeedOnlyFang(int) with the int from slot 2. mgr:SetMergeFeedOnlyFang(2) passes
    /// 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeFeedOnlyFang(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int a1;
            checkType(l, 2, out a1);
            self.SetMergeFeedOnlyFang(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeFeedChangeJewelMode, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeFeedChangeJewelMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeFeedChangeJewelMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeFeedsMode, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeFeedsMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeFeedsMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeFeedsMultiModeSelected. It is a separate entry from SetMergeFeedsMultiMode
    /// below, though both take only the receiver.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeFeedsMultiModeSelected(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeFeedsMultiModeSelected();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetMergeFeedsMultiMode, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetMergeFeedsMultiMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetMergeFeedsMultiMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetArmamentMergeMode(long[], int). Slot 2 is read with checkArray because the
    /// parameter is an array, and slot 3 with checkType. For mgr:SetArmamentMergeMode({101, 102},
    /// 1) the method receives an array holding 101 and 102, plus the int 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetArmamentMergeMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            long[] a1;
            // The array is read first to match the parameter order. If either read throws,
            // SetArmamentMergeMode is skipped entirely.
            checkArray(l, 2, out a1);
            int a2;
            checkType(l, 3, out a2);
            self.SetArmamentMergeMode(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateFangListInSortOrder; only the receiver is read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateFangListInSortOrder(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.UpdateFangListInSortOrder();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetAddAbilityMode, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetAddAbilityMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetAddAbilityMode();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetArmament, which takes no arguments; only the receiver is read from the stack.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetArmament(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetArmament();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetSellModeSelect. It is distinct from SetSellMode below, which reads a bool.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetSellModeSelect(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.SetSellModeSelect();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetSellMode(bool) with the flag from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetSellMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool a1;
            checkType(l, 2, out a1);
            self.SetSellMode(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetUpEquipMode(bool) with the flag from slot 2. mgr:SetUpEquipMode(true) passes true.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetUpEquipMode(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool a1;
            checkType(l, 2, out a1);
            self.SetUpEquipMode(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps PlayClickingSe, which takes no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlayClickingSe(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.PlayClickingSe();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps ClearPanel, which takes no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearPanel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.ClearPanel();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetSelectedMonsterMark(int, long, bool), reading slots 2, 3 and 4 in that order.
    /// mgr:SetSelectedMonsterMark(0, 7003, true) gives a1 = 0, a2 = 7003 and a3 = true.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetSelectedMonsterMark(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int a1;
            checkType(l, 2, out a1);
            long a2;
            checkType(l, 3, out a2);
            bool a3;
            checkType(l, 4, out a3);
            // All three values are read and converted before this call, so a bad bool in slot 4
            // prevents the mark from being set at all.
            self.SetSelectedMonsterMark(a1, a2, a3);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UnsetSelectedMonsterMark(long), which reads only slot 2. A Lua call that repeats the
    /// three arguments of SetSelectedMonsterMark would pass its int from slot 2 as the long, and
    /// slots 3 and 4 would go unread.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UnsetSelectedMonsterMark(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            long a1;
            checkType(l, 2, out a1);
            self.UnsetSelectedMonsterMark(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateCurrentEquippedMonster, with no arguments. It is a separate entry from
    /// UpdateEquippedMonster below.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateCurrentEquippedMonster(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.UpdateCurrentEquippedMonster();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateEquippedMonster(bool) with the flag from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateEquippedMonster(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool a1;
            checkType(l, 2, out a1);
            self.UpdateEquippedMonster(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateMonsterListCostCheck(int) with the int from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateMonsterListCostCheck(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int a1;
            checkType(l, 2, out a1);
            self.UpdateMonsterListCostCheck(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps SetDetailUID(long) with the value from slot 2. mgr:SetDetailUID(88) passes 88.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetDetailUID(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            long a1;
            checkType(l, 2, out a1);
            self.SetDetailUID(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps ClosePnaelMerge; only the receiver is read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClosePnaelMerge(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.ClosePnaelMerge();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateAbilityUpMonster(Armament). checkType must turn slot 2 into an Armament object,
    /// such as one previously handed to Lua by the mergeBaseArm getter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateAbilityUpMonster(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            Armament a1;
            checkType(l, 2, out a1);
            self.UpdateAbilityUpMonster(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps OnBackButton; only the receiver is read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int OnBackButton(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.OnBackButton();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateLimitBreakAvailableMonster, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateLimitBreakAvailableMonster(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.UpdateLimitBreakAvailableMonster();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps AvailableFilter(Predicate&lt;MonsterFang&gt;). LuaDelegation.checkDelegate turns the
    /// Lua value in slot 2 into the predicate. Unlike the onFangSelected-style setters further
    /// down, this wrapper discards the int that checkDelegate returns, so the predicate always goes
    /// straight to the method.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AvailableFilter(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            System.Predicate<MonsterFang> a1;
            LuaDelegation.checkDelegate(l, 2, out a1);
            self.AvailableFilter(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps OnPushLimitBreakModeButton, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int OnPushLimitBreakModeButton(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.OnPushLimitBreakModeButton();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps OnPushPowerUpModeButton, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int OnPushPowerUpModeButton(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.OnPushPowerUpModeButton();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateLimitBreakMergeFeedsMonster(MonsterFang), converting slot 2 to MonsterFang
    /// before the call.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateLimitBreakMergeFeedsMonster(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            MonsterFang a1;
            checkType(l, 2, out a1);
            self.UpdateLimitBreakMergeFeedsMonster(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps UpdateLimitBreakItemMonster, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int UpdateLimitBreakItemMonster(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.UpdateLimitBreakItemMonster();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps AddArmamentMergeList(long) with the value from slot 2. mgr:AddArmamentMergeList(301)
    /// passes 301.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddArmamentMergeList(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            long a1;
            checkType(l, 2, out a1);
            self.AddArmamentMergeList(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps DecideUpAbilityFang, with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int DecideUpAbilityFang(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.DecideUpAbilityFang();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Wraps DecideAddAbilityFang, with no arguments. It is a separate entry from
    /// DecideUpAbilityFang.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int DecideAddAbilityFang(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            self.DecideAddAbilityFang();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads the _detailManager member. Like every getter below, it pushes true and then the value,
    /// returning 2, so Lua receives the status flag followed by the FangDetailManager.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__detailManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self._detailManager);
            // The count is 2 because both the flag and the member value are now on the stack.
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns _detailManager from slot 2, the slot right after the receiver. The conversion
    /// through checkType happens before the assignment, so a failed conversion leaves the old value
    /// in place.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__detailManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            FangDetailManager v;
            checkType(l, 2, out v);
            self._detailManager = v;
            pushValue(l, true);
            // A setter reports only the flag and does not echo the assigned value back to Lua.
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads _mergeManager, returning the flag and the FangMergeManager.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__mergeManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self._mergeManager);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns _mergeManager from a FangMergeManager in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__mergeManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            FangMergeManager v;
            checkType(l, 2, out v);
            self._mergeManager = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads _sellManager, returning the flag and the FangSellModeManager.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__sellManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self._sellManager);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns _sellManager from a FangSellModeManager in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__sellManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            FangSellModeManager v;
            checkType(l, 2, out v);
            self._sellManager = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads fangSwordManager, returning the flag and the FangSwordManager.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_fangSwordManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.fangSwordManager);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns fangSwordManager from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_fangSwordManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            FangSwordManager v;
            checkType(l, 2, out v);
            self.fangSwordManager = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads Bg, a GameObject, as the second result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Bg(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Bg);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns Bg from a GameObject in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Bg(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.Bg = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads spriteIcon and pushes the whole UISprite array as one value after the flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_spriteIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.spriteIcon);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns spriteIcon. checkArray is used instead of checkType because the member is an array.
    /// The assignment swaps in a new array reference, so C# code that kept the old array keeps
    /// seeing the old one.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_spriteIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UISprite[] v;
            checkArray(l, 2, out v);
            self.spriteIcon = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads buttonIcon, the UIButton array, as one value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_buttonIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.buttonIcon);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns buttonIcon through checkArray, replacing the whole array reference rather than
    /// changing elements.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_buttonIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UIButton[] v;
            checkArray(l, 2, out v);
            self.buttonIcon = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads labelInfo, a UILabel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_labelInfo(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.labelInfo);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns labelInfo from a UILabel in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_labelInfo(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelInfo = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads labelBox, a second UILabel member separate from labelInfo.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_labelBox(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.labelBox);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns labelBox from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_labelBox(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.labelBox = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads scrollView, the UIScrollView.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_scrollView(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.scrollView);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns scrollView from a UIScrollView in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_scrollView(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UIScrollView v;
            checkType(l, 2, out v);
            self.scrollView = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads uIPanel, typed UIPanel. It is unlike the panel members below, which are plain
    /// GameObjects.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_uIPanel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.uIPanel);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns uIPanel from a UIPanel in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_uIPanel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UIPanel v;
            checkType(l, 2, out v);
            self.uIPanel = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads panelSell, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panelSell(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.panelSell);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns panelSell. This and the following panel setters all read a GameObject from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panelSell(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.panelSell = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads panelMergeMulti.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panelMergeMulti(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.panelMergeMulti);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panelMergeMulti(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.panelMergeMulti = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads panelFangOver.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panelFangOver(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.panelFangOver);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panelFangOver(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.panelFangOver = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads panelEquip.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panelEquip(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.panelEquip);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panelEquip(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.panelEquip = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads panelMerge.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panelMerge(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.panelMerge);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panelMerge(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.panelMerge = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads panelTopMenu.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panelTopMenu(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.panelTopMenu);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panelTopMenu(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.panelTopMenu = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads panelDetail.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panelDetail(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.panelDetail);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panelDetail(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.panelDetail = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads scrollBar, which is typed as a GameObject rather than as a scroll component.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_scrollBar(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.scrollBar);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns scrollBar from a GameObject in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_scrollBar(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.scrollBar = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads menuPanel, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_menuPanel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.menuPanel);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_menuPanel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.menuPanel = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads numberWidget, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_numberWidget(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.numberWidget);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_numberWidget(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.numberWidget = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads abilityInfoObj, a single GameObject, as opposed to the abilityInfoObjects list further
    /// down.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_abilityInfoObj(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.abilityInfoObj);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_abilityInfoObj(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.abilityInfoObj = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads abilityNameLabel, a UILabel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_abilityNameLabel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.abilityNameLabel);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_abilityNameLabel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.abilityNameLabel = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads abilityDescLabel, a UILabel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_abilityDescLabel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.abilityDescLabel);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_abilityDescLabel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.abilityDescLabel = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads successRateLabel, a UILabel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_successRateLabel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.successRateLabel);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_successRateLabel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.successRateLabel = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads abilityInfoObjects and pushes the List&lt;GameObject&gt; as one value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_abilityInfoObjects(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.abilityInfoObjects);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns abilityInfoObjects. checkType is used instead of checkArray because the member is a
    /// List, not an array, and the assignment replaces the list reference held by the instance.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_abilityInfoObjects(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            System.Collections.Generic.List<UnityEngine.GameObject> v;
            checkType(l, 2, out v);
            self.abilityInfoObjects = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads MonsterButtonBase, typed PoolBehavior.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MonsterButtonBase(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.MonsterButtonBase);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns MonsterButtonBase from a PoolBehavior in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MonsterButtonBase(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            PoolBehavior v;
            checkType(l, 2, out v);
            self.MonsterButtonBase = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads sortButtonManager, a FangSortButtonManager.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_sortButtonManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.sortButtonManager);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns sortButtonManager from slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_sortButtonManager(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            FangSortButtonManager v;
            checkType(l, 2, out v);
            self.sortButtonManager = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads HeaderTxt, a UILabel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_HeaderTxt(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.HeaderTxt);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_HeaderTxt(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.HeaderTxt = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads HeaderShadowTxt, a UILabel separate from HeaderTxt. Setting one through these wrappers
    /// does not touch the other.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_HeaderShadowTxt(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.HeaderShadowTxt);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_HeaderShadowTxt(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.HeaderShadowTxt = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads spriteModeButton, a UISprite array.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_spriteModeButton(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.spriteModeButton);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns spriteModeButton through checkArray because the member is an array.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_spriteModeButton(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UISprite[] v;
            checkArray(l, 2, out v);
            self.spriteModeButton = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Sets the onFangSelected callback. reg registers no getter for it, so Lua can attach handlers
    /// but not read them back. checkDelegate builds an Action&lt;MonsterFang&gt; from the Lua value
    /// in slot 2 and returns an operation code.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_onFangSelected(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            System.Action<MonsterFang> v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            // Code 0 replaces every existing handler, 1 adds v to the invocation list, and 2
            // removes it. With handler A attached, code 1 with B yields A then B, code 0 with B
            // yields only B, and code 2 with B on a list lacking B leaves it unchanged. Any other
            // code leaves the member as it was.
            if (op == 0) self.onFangSelected = v;
            else if (op == 1) self.onFangSelected += v;
            else if (op == 2) self.onFangSelected -= v;
            // true is pushed whichever operation code came back, including one that matched none
            // of the three branches.
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Sets the onClose callback, a plain Action with no parameters. The 0, 1 and 2 codes follow
    /// the same replace, add and remove pattern as onFangSelected.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_onClose(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            System.Action v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            // += on a null delegate yields just v, and -= of a handler not in the list leaves the
            // delegate unchanged, so neither branch throws on an empty field.
            if (op == 0) self.onClose = v;
            else if (op == 1) self.onClose += v;
            else if (op == 2) self.onClose -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Sets onClickFang, which has the same Action&lt;MonsterFang&gt; type as onFangSelected but is
    /// a separate member with its own handler list.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_onClickFang(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            System.Action<MonsterFang> v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            if (op == 0) self.onClickFang = v;
            else if (op == 1) self.onClickFang += v;
            else if (op == 2) self.onClickFang -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Sets onClickFangWithInfo, whose handlers receive an Armament.AppendAbilityInfo. The global::
    /// qualifier makes the name resolve from the global namespace.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_onClickFangWithInfo(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            System.Action<global::Armament.AppendAbilityInfo> v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            if (op == 0) self.onClickFangWithInfo = v;
            else if (op == 1) self.onClickFangWithInfo += v;
            else if (op == 2) self.onClickFangWithInfo -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads WeaponAbilityBaseFangId. Because it is a long, Lua receives the value as it stands at
    /// the moment of the read; later changes on the instance need a fresh read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_WeaponAbilityBaseFangId(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.WeaponAbilityBaseFangId);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns WeaponAbilityBaseFangId from the long in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_WeaponAbilityBaseFangId(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            long v;
            checkType(l, 2, out v);
            self.WeaponAbilityBaseFangId = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads mergeBaseArm, an Armament. That object can later be passed back into
    /// UpdateAbilityUpMonster.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_mergeBaseArm(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.mergeBaseArm);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns mergeBaseArm from an Armament in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_mergeBaseArm(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            Armament v;
            checkType(l, 2, out v);
            self.mergeBaseArm = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads SelectedFangList, the List&lt;long&gt;, as one value after the flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_SelectedFangList(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.SelectedFangList);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns SelectedFangList by replacing the list reference, so code holding the previous list
    /// keeps its own contents.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_SelectedFangList(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            System.Collections.Generic.List<long> v;
            checkType(l, 2, out v);
            self.SelectedFangList = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads EquipIcon, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_EquipIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.EquipIcon);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_EquipIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.EquipIcon = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads MergeIcon, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MergeIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.MergeIcon);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MergeIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.MergeIcon = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads ListBreakIcon, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_ListBreakIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.ListBreakIcon);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_ListBreakIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.ListBreakIcon = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads SellIcon, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_SellIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.SellIcon);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_SellIcon(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.SellIcon = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads HeaderTxtContainer, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_HeaderTxtContainer(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.HeaderTxtContainer);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_HeaderTxtContainer(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.HeaderTxtContainer = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads FangCountTxt, a UILabel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_FangCountTxt(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.FangCountTxt);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns FangCountTxt from a UILabel in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_FangCountTxt(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            UILabel v;
            checkType(l, 2, out v);
            self.FangCountTxt = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads FooterButtonContainer, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_FooterButtonContainer(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.FooterButtonContainer);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_FooterButtonContainer(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.FooterButtonContainer = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads limit_cost. As an int it is pushed by value, so the Lua copy does not follow later
    /// changes.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_limit_cost(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.limit_cost);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns limit_cost from the int in slot 2. mgr.limit_cost = 40 through this setter stores
    /// 40.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_limit_cost(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.limit_cost = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads the IsLimitBreakMerge flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsLimitBreakMerge(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsLimitBreakMerge);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns IsLimitBreakMerge. The setters for this and the other Is flags below are independent
    /// plain assignments, so setting one does not clear another.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsLimitBreakMerge(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool v;
            checkType(l, 2, out v);
            self.IsLimitBreakMerge = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads the IsCustomSoul flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsCustomSoul(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsCustomSoul);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsCustomSoul(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool v;
            checkType(l, 2, out v);
            self.IsCustomSoul = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads the IsChangeJewel flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsChangeJewel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsChangeJewel);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsChangeJewel(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool v;
            checkType(l, 2, out v);
            self.IsChangeJewel = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads the IsKyokugenBreak flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsKyokugenBreak(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsKyokugenBreak);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsKyokugenBreak(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool v;
            checkType(l, 2, out v);
            self.IsKyokugenBreak = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads IsKyokugenBreakAnime, a flag separate from IsKyokugenBreak.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsKyokugenBreakAnime(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsKyokugenBreakAnime);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsKyokugenBreakAnime(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            bool v;
            checkType(l, 2, out v);
            self.IsKyokugenBreakAnime = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads ChangeJewelNo, an int pushed by value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_ChangeJewelNo(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.ChangeJewelNo);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns ChangeJewelNo from the int in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_ChangeJewelNo(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            int v;
            checkType(l, 2, out v);
            self.ChangeJewelNo = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads limitBreakModeButtons, a single GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_limitBreakModeButtons(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.limitBreakModeButtons);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_limitBreakModeButtons(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.limitBreakModeButtons = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads MonsterDataDummy, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MonsterDataDummy(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.MonsterDataDummy);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MonsterDataDummy(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.MonsterDataDummy = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Reads MonsterDataMarker, a GameObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MonsterDataMarker(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.MonsterDataMarker);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Assigns MonsterDataMarker from slot 2. This is the last member wrapper before reg.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MonsterDataMarker(IntPtr l)
    {
        try
        {
            var self = (FangMenuManager)checkSelf(l);
            GameObject v;
            checkType(l, 2, out v);
            self.MonsterDataMarker = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Registers every wrapper with the given Lua state. The order matters: the type table must be
    /// open before any addMember call, and createTypeMetatable must come last to close it. Until
    /// reg has run on a state, none of these wrappers can be reached from Lua there.
    /// </summary>
    static public void reg(IntPtr l)
    {
        // Opens the table for the type name FangMenuManager, which receives all of the addMember
        // entries that follow.
        getTypeTable(l, "FangMenuManager");
        // Method entries pass only the wrapper. The 51 entries from here down to
        // DecideAddAbilityFang cover every method wrapper above.
        addMember(l, Initialize);
        addMember(l, UpdateMonsterList);
        addMember(l, ResetMonsterListScrollPoint);
        addMember(l, ResetMonsterListScrollPointForce);
        addMember(l, ExpandMonsterButtons);
        addMember(l, OpenPreviousMode);
        addMember(l, SetMonsterList);
        addMember(l, SetBaseMonster);
        addMember(l, FangRightClicked);
        addMember(l, FangLeftClicked);
        addMember(l, OpenDetail);
        addMember(l, DecideFeedsMulti);
        addMember(l, SetTopMenuMode);
        addMember(l, SetListMode);
        addMember(l, SetMergeBaseMode);
        addMember(l, UpdateListForUnEquip);
        addMember(l, SetMergeBaseModePowerUp);
        addMember(l, SetMergeBaseModeLimitBreak);
        addMember(l, SetMergeFeedCustomSoulMode);
        addMember(l, SetMergeFeedOnlyFang);
        addMember(l, SetMergeFeedChangeJewelMode);
        addMember(l, SetMergeFeedsMode);
        addMember(l, SetMergeFeedsMultiModeSelected);
        addMember(l, SetMergeFeedsMultiMode);
        addMember(l, SetArmamentMergeMode);
        addMember(l, UpdateFangListInSortOrder);
        addMember(l, SetAddAbilityMode);
        addMember(l, SetArmament);
        addMember(l, SetSellModeSelect);
        addMember(l, SetSellMode);
        addMember(l, SetUpEquipMode);
        addMember(l, PlayClickingSe);
        addMember(l, ClearPanel);
        addMember(l, SetSelectedMonsterMark);
        addMember(l, UnsetSelectedMonsterMark);
        addMember(l, UpdateCurrentEquippedMonster);
        addMember(l, UpdateEquippedMonster);
        addMember(l, UpdateMonsterListCostCheck);
        addMember(l, SetDetailUID);
        addMember(l, ClosePnaelMerge);
        addMember(l, UpdateAbilityUpMonster);
        addMember(l, OnBackButton);
        addMember(l, UpdateLimitBreakAvailableMonster);
        addMember(l, AvailableFilter);
        addMember(l, OnPushLimitBreakModeButton);
        addMember(l, OnPushPowerUpModeButton);
        addMember(l, UpdateLimitBreakMergeFeedsMonster);
        addMember(l, UpdateLimitBreakItemMonster);
        addMember(l, AddArmamentMergeList);
        addMember(l, DecideUpAbilityFang);
        addMember(l, DecideAddAbilityFang);
        // Member entries pass a name, a getter, a setter and true, which marks each as an instance
        // member that is read and written on a FangMenuManager value.
        addMember(l, "_detailManager", get__detailManager, set__detailManager, true);
        addMember(l, "_mergeManager", get__mergeManager, set__mergeManager, true);
        addMember(l, "_sellManager", get__sellManager, set__sellManager, true);
        addMember(l, "fangSwordManager", get_fangSwordManager, set_fangSwordManager, true);
        addMember(l, "Bg", get_Bg, set_Bg, true);
        addMember(l, "spriteIcon", get_spriteIcon, set_spriteIcon, true);
        addMember(l, "buttonIcon", get_buttonIcon, set_buttonIcon, true);
        addMember(l, "labelInfo", get_labelInfo, set_labelInfo, true);
        addMember(l, "labelBox", get_labelBox, set_labelBox, true);
        addMember(l, "scrollView", get_scrollView, set_scrollView, true);
        addMember(l, "uIPanel", get_uIPanel, set_uIPanel, true);
        addMember(l, "panelSell", get_panelSell, set_panelSell, true);
        addMember(l, "panelMergeMulti", get_panelMergeMulti, set_panelMergeMulti, true);
        addMember(l, "panelFangOver", get_panelFangOver, set_panelFangOver, true);
        addMember(l, "panelEquip", get_panelEquip, set_panelEquip, true);
        addMember(l, "panelMerge", get_panelMerge, set_panelMerge, true);
        addMember(l, "panelTopMenu", get_panelTopMenu, set_panelTopMenu, true);
        addMember(l, "panelDetail", get_panelDetail, set_panelDetail, true);
        addMember(l, "scrollBar", get_scrollBar, set_scrollBar, true);
        addMember(l, "menuPanel", get_menuPanel, set_menuPanel, true);
        addMember(l, "numberWidget", get_numberWidget, set_numberWidget, true);
        addMember(l, "abilityInfoObj", get_abilityInfoObj, set_abilityInfoObj, true);
        addMember(l, "abilityNameLabel", get_abilityNameLabel, set_abilityNameLabel, true);
        addMember(l, "abilityDescLabel", get_abilityDescLabel, set_abilityDescLabel, true);
        addMember(l, "successRateLabel", get_successRateLabel, set_successRateLabel, true);
        addMember(l, "abilityInfoObjects", get_abilityInfoObjects, set_abilityInfoObjects, true);
        addMember(l, "MonsterButtonBase", get_MonsterButtonBase, set_MonsterButtonBase, true);
        addMember(l, "sortButtonManager", get_sortButtonManager, set_sortButtonManager, true);
        addMember(l, "HeaderTxt", get_HeaderTxt, set_HeaderTxt, true);
        addMember(l, "HeaderShadowTxt", get_HeaderShadowTxt, set_HeaderShadowTxt, true);
        addMember(l, "spriteModeButton", get_spriteModeButton, set_spriteModeButton, true);
        // The four callback members get null as their getter, which is why Lua can assign or
        // combine handlers on them but has no way to read them.
        addMember(l, "onFangSelected", null, set_onFangSelected, true);
        addMember(l, "onClose", null, set_onClose, true);
        addMember(l, "onClickFang", null, set_onClickFang, true);
        addMember(l, "onClickFangWithInfo", null, set_onClickFangWithInfo, true);
        // Ordinary getter and setter pairs resume here, after the four write-only callback
        // entries.
        addMember(l, "WeaponAbilityBaseFangId", get_WeaponAbilityBaseFangId, set_WeaponAbilityBaseFangId, true);
        addMember(l, "mergeBaseArm", get_mergeBaseArm, set_mergeBaseArm, true);
        addMember(l, "SelectedFangList", get_SelectedFangList, set_SelectedFangList, true);
        addMember(l, "EquipIcon", get_EquipIcon, set_EquipIcon, true);
        addMember(l, "MergeIcon", get_MergeIcon, set_MergeIcon, true);
        addMember(l, "ListBreakIcon", get_ListBreakIcon, set_ListBreakIcon, true);
        addMember(l, "SellIcon", get_SellIcon, set_SellIcon, true);
        addMember(l, "HeaderTxtContainer", get_HeaderTxtContainer, set_HeaderTxtContainer, true);
        addMember(l, "FangCountTxt", get_FangCountTxt, set_FangCountTxt, true);
        addMember(l, "FooterButtonContainer", get_FooterButtonContainer, set_FooterButtonContainer, true);
        addMember(l, "limit_cost", get_limit_cost, set_limit_cost, true);
        addMember(l, "IsLimitBreakMerge", get_IsLimitBreakMerge, set_IsLimitBreakMerge, true);
        addMember(l, "IsCustomSoul", get_IsCustomSoul, set_IsCustomSoul, true);
        addMember(l, "IsChangeJewel", get_IsChangeJewel, set_IsChangeJewel, true);
        addMember(l, "IsKyokugenBreak", get_IsKyokugenBreak, set_IsKyokugenBreak, true);
        addMember(l, "IsKyokugenBreakAnime", get_IsKyokugenBreakAnime, set_IsKyokugenBreakAnime, true);
        addMember(l, "ChangeJewelNo", get_ChangeJewelNo, set_ChangeJewelNo, true);
        addMember(l, "limitBreakModeButtons", get_limitBreakModeButtons, set_limitBreakModeButtons, true);
        addMember(l, "MonsterDataDummy", get_MonsterDataDummy, set_MonsterDataDummy, true);
        addMember(l, "MonsterDataMarker", get_MonsterDataMarker, set_MonsterDataMarker, true);
        // Closes the table and links MonoBehaviour as the parent type, so members not listed in
        // this binding resolve through MonoBehaviour's own binding.
        createTypeMetatable(l, null, typeof(FangMenuManager), typeof(UnityEngine.MonoBehaviour));
    }
}
