/*
 * Exposes fields of a HomeManager instance to Lua scripts through pairs of static get_ and set_
 * callbacks that each take the raw Lua state pointer. Each callback first resolves the HomeManager
 * from stack slot 1 with checkSelf. Getters push true and then the field value, returning 2, so
 * Lua receives a success flag followed by the value. Setters read the new value from slot 2,
 * assign it straight to the field, push true and return 1. An exception in any of them is passed
 * to error(l,e), whose result becomes the callback's return count. The HomeManager object is the
 * only state they share, and they can be called in any order.
 */
using System;
using SLua;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
public partial class Lua_HomeManager : LuaObject {
    /// <summary>
    /// MonoPInvokeCallback marks the method as a LuaCSFunction callback that native Lua code can
    /// invoke, which Unity's ahead-of-time builds need for managed methods called from native code.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsSoloDuelReady(IntPtr l) {
        try {
            // The cast throws if the object in slot 1 is not a HomeManager, and the catch below
            // turns that exception into a Lua error instead of letting it escape into native code.
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean v;
            // Slot 2 is read because slot 1 already holds the instance, so the value argument
            // always sits one position after self.
            checkType(l,2,out v);
            self.IsSoloDuelReady=v;
            // A setter has no value to hand back, so only the success flag is pushed, and the
            // return of 1 tells Lua that exactly one value is on the stack.
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            // Every callback in this class ends with this same catch, so a failed cast or type
            // check gives Lua an error rather than a partial result.
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_SvSoloDuelHistories(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // The flag must be pushed before the value, because Lua reads the first result as the
            // status and the second as the field.
            pushValue(l,true);
            pushValue(l,self.SvSoloDuelHistories);
            // The count of 2 must match the two pushes above; a smaller count would drop the
            // value, and a larger one would expose unrelated stack slots to Lua.
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_SvSoloDuelHistories(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Collections.Generic.List<SoloDuelHistory> v;
            // The generic type argument names the full list type, so checkType reads slot 2 as
            // that exact collection.
            checkType<System.Collections.Generic.List<SoloDuelHistory>>(l,2,out v);
            // The assignment swaps in the list reference passed from Lua; nothing here merges its
            // entries with the list that was stored before.
            self.SvSoloDuelHistories=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_dialogBuyTicketList(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.dialogBuyTicketList);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_dialogBuyTicketList(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            GeneralDialogManager v;
            checkType<GeneralDialogManager>(l,2,out v);
            // Only the field reference changes here; this code neither opens nor closes the
            // dialog.
            self.dialogBuyTicketList=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_effectLevelUpPrefab(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.effectLevelUpPrefab);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_effectLevelUpPrefab(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            // The explicit type argument makes checkType read slot 2 as a UnityEngine.GameObject,
            // the field's declared type.
            checkType<UnityEngine.GameObject>(l,2,out v);
            self.effectLevelUpPrefab=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__panelRoot(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._panelRoot);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__panelRoot(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._panelRoot=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__noEmeraldDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._noEmeraldDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__noEmeraldDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._noEmeraldDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__noScaleDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._noScaleDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__noScaleDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._noScaleDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__noStaminaDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._noStaminaDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__noStaminaDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._noStaminaDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__noStaminaMaxDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._noStaminaMaxDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__noStaminaMaxDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._noStaminaMaxDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__recoverStaminaDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._recoverStaminaDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__recoverStaminaDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._recoverStaminaDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__staminaRecoveryDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._staminaRecoveryDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__staminaRecoveryDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._staminaRecoveryDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_now_gacha_play(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.now_gacha_play);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_now_gacha_play(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean v;
            // The non-generic call infers bool from the out variable, so slot 2 is read as a
            // Boolean.
            checkType(l,2,out v);
            self.now_gacha_play=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_now_friend_gacha_play(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.now_friend_gacha_play);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_now_friend_gacha_play(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            self.now_friend_gacha_play=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_friendRoom(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.friendRoom);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_friendRoom(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            FriendGachaRoomManager v;
            checkType<FriendGachaRoomManager>(l,2,out v);
            self.friendRoom=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_friendGachaFangs(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.friendGachaFangs);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_friendGachaFangs(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Collections.Generic.List<FriendLotResult.FangInfo> v;
            // The nested type FriendLotResult.FangInfo must match exactly, so checkType reads slot
            // 2 as a List of that element type.
            checkType<System.Collections.Generic.List<FriendLotResult.FangInfo>>(l,2,out v);
            self.friendGachaFangs=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_friendGachaFangsIndex(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.friendGachaFangsIndex);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_friendGachaFangsIndex(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Int32 v;
            checkType(l,2,out v);
            // The index is stored as given; this setter and the one for friendGachaFangs are
            // separate calls, and nothing here checks the index against that list's count.
            self.friendGachaFangsIndex=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_homeBackground(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.homeBackground);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_homeBackground(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            HomeBackground v;
            checkType<HomeBackground>(l,2,out v);
            self.homeBackground=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DialogMonsterDetail(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.DialogMonsterDetail);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DialogMonsterDetail(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self.DialogMonsterDetail=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DialogGacha10Result(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.DialogGacha10Result);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DialogGacha10Result(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self.DialogGacha10Result=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DialogFangDetail(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.DialogFangDetail);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DialogFangDetail(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            FangDetailManager v;
            checkType<FangDetailManager>(l,2,out v);
            self.DialogFangDetail=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__mergeObj(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._mergeObj);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__mergeObj(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self._mergeObj=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__particleFangAppear(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._particleFangAppear);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__particleFangAppear(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.ParticleSystem v;
            checkType<UnityEngine.ParticleSystem>(l,2,out v);
            self._particleFangAppear=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get__particleGachaAppear(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self._particleGachaAppear);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set__particleGachaAppear(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.ParticleSystem v;
            checkType<UnityEngine.ParticleSystem>(l,2,out v);
            self._particleGachaAppear=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_fairyDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.fairyDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_fairyDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            FairyDialogManager v;
            checkType<FairyDialogManager>(l,2,out v);
            self.fairyDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_tipsDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.tipsDialog);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_tipsDialog(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            TipsDialogManager v;
            checkType<TipsDialogManager>(l,2,out v);
            self.tipsDialog=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_labelPresent(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.labelPresent);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_labelPresent(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UILabel v;
            checkType<UILabel>(l,2,out v);
            self.labelPresent=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_spritePresentOpen(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.spritePresentOpen);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_spritePresentOpen(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UISprite v;
            checkType<UISprite>(l,2,out v);
            self.spritePresentOpen=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_houseManager(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.houseManager);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_houseManager(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            HouseManager v;
            checkType<HouseManager>(l,2,out v);
            self.houseManager=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_dialogNoEquip(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.dialogNoEquip);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_dialogNoEquip(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType<UnityEngine.GameObject>(l,2,out v);
            self.dialogNoEquip=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_dialogEquipCostOver(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.dialogEquipCostOver);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_dialogEquipCostOver(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            // No type argument is written, so C# overload resolution chooses the checkType
            // overload from the GameObject out parameter.
            checkType(l,2,out v);
            self.dialogEquipCostOver=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_DialogAcceptRec(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.DialogAcceptRec);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_DialogAcceptRec(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l,2,out v);
            self.DialogAcceptRec=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_dialogUseCamera(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.dialogUseCamera);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_dialogUseCamera(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l,2,out v);
            self.dialogUseCamera=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_buttonBack(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.buttonBack);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_buttonBack(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            UnityEngine.GameObject v;
            checkType(l,2,out v);
            self.buttonBack=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_IsButtonBack(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.IsButtonBack);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_IsButtonBack(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            self.IsButtonBack=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_is_special_cutin_play(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.is_special_cutin_play);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_is_special_cutin_play(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean v;
            checkType(l,2,out v);
            self.is_special_cutin_play=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_dialogGetEmerald(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.dialogGetEmerald);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int set_dialogGetEmerald(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            GetEmeraldDialogManager v;
            // The out variable's type, GetEmeraldDialogManager, determines which checkType
            // overload reads slot 2.
            checkType(l,2,out v);
            self.dialogGetEmerald=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static public int get_DungeonId(IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            pushValue(l,true);
            pushValue(l,self.DungeonId);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
}
