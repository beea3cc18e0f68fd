public partial class Lua_HomeManager : SLua.LuaObject {
    public Lua_HomeManager() {}
    /// <summary>
    /// The attribute marks this static method as a callback of the LuaCSFunction delegate type.
    /// Mono and IL2CPP ahead-of-time builds need that mark before a managed static method can be
    /// handed to native Lua code and called back from it.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int constructor(System.IntPtr l) {
        try {
            HomeManager o = new HomeManager();
            // The leading true is the success flag that every entry point in this class pushes
            // first. A Lua caller reads it before any real result, so a returned object or value
            // always sits in the second slot.
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,o);
            // Two values were pushed, the flag and the new object, so the count must be 2.
            // Returning 1 would hand Lua only the flag and leave the object unreachable.
            return 2;
        }
        catch(System.Exception e) {
            // error places the failure result on the Lua stack, and its return value is the number
            // of values it pushed. That number is passed straight back as this function's result
            // count.
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OnInviteDialog(System.IntPtr l) {
        try {
            // checkSelf takes the receiver from stack slot 1, where a method-style call such as
            // home:OnInviteDialog() puts the object. The cast to HomeManager throws if that slot
            // holds a different managed type, and the catch below turns the throw into a Lua-side
            // error.
            HomeManager self=(HomeManager)checkSelf(l);
            // No argument is read, so any extra values Lua passes after the receiver are ignored.
            self.OnInviteDialog();
            SLua.LuaObject.pushValue(l,true);
            // OnInviteDialog returns nothing, so only the success flag goes back and the Lua call
            // yields a single value.
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OnInviteDialogClose(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // Same shape as OnInviteDialog: receiver from slot 1, no arguments, flag only on
            // return.
            self.OnInviteDialogClose();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int RefreshUserData(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // RefreshUserData takes no arguments; whatever it updates happens inside HomeManager,
            // and Lua gets just the flag.
            self.RefreshUserData();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int LoadScreen(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // The enum value is declared first because checkEnum fills it through an out
            // parameter.
            HomeRedirectEnum a1;
            // Slot 2 is the first argument after the receiver. For example, home:LoadScreen(v)
            // puts home at slot 1 and v at slot 2. checkEnum converts v to HomeRedirectEnum, and a
            // value that fails the check never reaches LoadScreen.
            SLua.LuaObject.checkEnum<HomeRedirectEnum>(l,2,out a1);
            self.LoadScreen(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CheckCfsHash(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // The result is captured before anything is pushed, so a throw inside CheckCfsHash
            // leaves the stack without a dangling success flag.
            var ret=self.CheckCfsHash();
            SLua.LuaObject.pushValue(l,true);
            // The result is pushed after the flag. The pushValue overload is chosen from the
            // static type of ret, so the shape Lua receives follows CheckCfsHash's declared return
            // type.
            SLua.LuaObject.pushValue(l,ret);
            // Flag plus result makes two values. Lua callers read the hash check outcome as the
            // second return.
            return 2;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UpdateUserAllForce(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // The callback is declared as a plain System.Action, so the Lua function it wraps gets
            // no arguments when invoked.
            System.Action a1;
            // checkDelegate turns the Lua function at slot 2 into a System.Action.
            // UpdateUserAllForce receives only that delegate; when or whether it runs is decided
            // inside that method, not here.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            // The call returns before the callback necessarily fires, and the flag below reports
            // only that the call itself did not throw.
            self.UpdateUserAllForce(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int RefreshInfoBar(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // RefreshInfoBar needs no arguments; only the receiver is read.
            self.RefreshInfoBar();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenBeltDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenBeltDialog pairs with CloseBeltDialog further down; both take only the receiver.
            self.OpenBeltDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int AutoEquipFriendFangs(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // AutoEquipFriendFangs takes no arguments from Lua.
            self.AutoEquipFriendFangs();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int MakeEventEquipFang(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.String a1;
            // Arguments are read in slot order. Slot 2 must hold a string, matching the first
            // parameter of MakeEventEquipFang.
            checkType(l,2,out a1);
            System.Boolean a2;
            // Slot 3 must hold a boolean. For example, home:MakeEventEquipFang("x", true) passes
            // "x" and true; swapping them makes the slot 2 string check fail before the method
            // runs.
            checkType(l,3,out a2);
            self.MakeEventEquipFang(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int GotoDungeon(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Int32 a1;
            // Slot 2 is read as Int32, so the Lua number passed as the first argument is converted
            // to a 32-bit integer.
            checkType(l,2,out a1);
            System.Boolean a2;
            // Slot 3 is the boolean second argument. Both checks must pass before GotoDungeon is
            // called, so a bad second argument still leaves the first unused.
            checkType(l,3,out a2);
            self.GotoDungeon(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int GotoGame(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // GotoGame takes no arguments from Lua; any scene or state change it performs happens
            // inside HomeManager.
            self.GotoGame();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int GotoSoloDuel(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // GotoSoloDuel has no arguments and returns nothing to Lua but the flag.
            self.GotoSoloDuel();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int GetSoloDuelDungeonNo(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // The dungeon number is returned as the second value, after the flag.
            var ret=self.GetSoloDuelDungeonNo();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,ret);
            // Two values go back. A Lua caller that wants the number must take the second return,
            // not the first.
            return 2;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenAreaSelect(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean a1;
            // OpenAreaSelect takes a single boolean at slot 2.
            checkType(l,2,out a1);
            self.OpenAreaSelect(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenDungeonSelectAuto(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenDungeonSelectAuto needs only the receiver.
            self.OpenDungeonSelectAuto();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenEventSelectFiveRock(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenEventSelectFiveRock needs only the receiver.
            self.OpenEventSelectFiveRock();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenEventSelect(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean a1;
            // OpenEventSelect reads one boolean at slot 2, the same shape as OpenAreaSelect.
            checkType(l,2,out a1);
            self.OpenEventSelect(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenDungeonSelect(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Int32 a1;
            // OpenDungeonSelect reads one Int32 at slot 2. A non-number there fails the check and
            // is reported through the catch.
            checkType(l,2,out a1);
            self.OpenDungeonSelect(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CloseBeltDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // CloseBeltDialog is the counterpart of OpenBeltDialog and also takes no arguments.
            self.CloseBeltDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenShop(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenShop takes no arguments.
            self.OpenShop();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int EnableShopButton(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean a1;
            // EnableShopButton reads its boolean from slot 2. Passing nothing there fails the
            // check instead of defaulting to false.
            checkType(l,2,out a1);
            self.EnableShopButton(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenItemInShop(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenItemInShop takes no arguments.
            self.OpenItemInShop();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OnActionPlayMovie(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.String a1;
            // OnActionPlayMovie takes two strings in order. The first is read from slot 2.
            checkType(l,2,out a1);
            System.String a2;
            // The second string comes from slot 3. Both must be present and convertible before the
            // method is called.
            checkType(l,3,out a2);
            self.OnActionPlayMovie(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OnActionPlayNativePlayer(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.String a1;
            // OnActionPlayNativePlayer has the same two-string shape as OnActionPlayMovie, read
            // from slots 2 and 3.
            checkType(l,2,out a1);
            System.String a2;
            checkType(l,3,out a2);
            self.OnActionPlayNativePlayer(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenInfo(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenInfo takes no arguments.
            self.OpenInfo();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenOption(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenOption takes no arguments.
            self.OpenOption();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenItemBox(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenItemBox takes no arguments.
            self.OpenItemBox();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenGacha(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenGacha takes no arguments; the draw methods further down carry the arguments and
            // callbacks.
            self.OpenGacha();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenDialogLotsMaxError(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Boolean a1;
            // OpenDialogLotsMaxError reads a single boolean at slot 2.
            checkType(l,2,out a1);
            self.OpenDialogLotsMaxError(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OnButtonGachaToMonster(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OnButtonGachaToMonster takes no arguments.
            self.OnButtonGachaToMonster();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenArmamentMenu(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Action a1;
            // OpenArmamentMenu receives a Lua function at slot 2, wrapped as a no-argument
            // System.Action.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            self.OpenArmamentMenu(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CloseDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // CloseDialog returns nothing but the flag. CloseDialogSequence below is the variant
            // that also returns a value.
            self.CloseDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CloseDialogSequence(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // The result of CloseDialogSequence is captured before the flag is pushed.
            var ret=self.CloseDialogSequence();
            SLua.LuaObject.pushValue(l,true);
            SLua.LuaObject.pushValue(l,ret);
            // Two values go back to Lua: the flag and what CloseDialogSequence returned.
            return 2;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int makeEffectTouch(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // makeEffectTouch takes no arguments.
            self.makeEffectTouch();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int makeEffectLevelUp(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // makeEffectLevelUp takes no arguments.
            self.makeEffectLevelUp();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int SetGame(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // SetGame takes no arguments.
            self.SetGame();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenMonsterMenu(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Action a1;
            // OpenMonsterMenu receives its Lua callback at slot 2 as a System.Action, like
            // OpenArmamentMenu.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            self.OpenMonsterMenu(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }
	
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenMonsterMenuAndSell(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenMonsterMenuAndSell, and the Merge and Expand variants that follow, take no
            // callback, unlike OpenMonsterMenu.
            self.OpenMonsterMenuAndSell();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenMonsterMenuAndMerge(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenMonsterMenuAndMerge takes no arguments.
            self.OpenMonsterMenuAndMerge();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenMonsterMenuAndExpand(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenMonsterMenuAndExpand takes no arguments.
            self.OpenMonsterMenuAndExpand();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int PushMonsterMergeEnd(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // PushMonsterMergeEnd takes no arguments.
            self.PushMonsterMergeEnd();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int SetMonsterFang(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // SetMonsterFang takes no arguments.
            self.SetMonsterFang();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaNormalPlay(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // This callback type carries an Int32 and a List of MonsterFang. When HomeManager
            // invokes it, the wrapped Lua function receives those two values as its arguments.
            System.Action<System.Int32,System.Collections.Generic.List<MonsterFang>> a1;
            // The Lua function at slot 2 is converted to that two-parameter delegate. A value that
            // is not a function fails the check before gachaNormalPlay runs.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            self.gachaNormalPlay(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaNormalPlay10(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Action<System.Int32,System.Collections.Generic.List<MonsterFang>> a1;
            // gachaNormalPlay10 takes the same callback shape as gachaNormalPlay, also at slot 2.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            self.gachaNormalPlay10(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaPremiumPlay(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Action<System.Int32,System.Collections.Generic.List<MonsterFang>> a1;
            // gachaPremiumPlay takes the same Int32 and List callback as the normal draws, at slot
            // 2.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            self.gachaPremiumPlay(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaPremiumPlay10(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Action<System.Int32,System.Collections.Generic.List<MonsterFang>> a1;
            // gachaPremiumPlay10 takes the same callback as gachaPremiumPlay.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            self.gachaPremiumPlay10(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaTicketPlay(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.String a1;
            // The ticket draw takes a string at slot 2 before its callback.
            checkType(l,2,out a1);
            System.Action a2;
            // The callback here is a plain System.Action at slot 3, so unlike the normal and
            // premium draws it receives no count or list.
            SLua.LuaDelegation.checkDelegate(l,3,out a2);
            self.gachaTicketPlay(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaTutorialTicketPlay(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.String a1;
            // gachaTutorialTicketPlay takes only a string at slot 2 and no callback.
            checkType(l,2,out a1);
            self.gachaTutorialTicketPlay(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaTicketPlayMulti(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.String a1;
            // gachaTicketPlayMulti takes three arguments in order. The string comes first, from
            // slot 2.
            checkType(l,2,out a1);
            System.Int32 a2;
            // The Int32 comes second, from slot 3.
            checkType(l,3,out a2);
            System.Action a3;
            // The System.Action comes from slot 4. For example, home:gachaTicketPlayMulti("t", 3,
            // f) places "t", 3 and f at slots 2, 3 and 4.
            SLua.LuaDelegation.checkDelegate(l,4,out a3);
            self.gachaTicketPlayMulti(a1,a2,a3);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaPresentPlay(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            System.Int32 a1;
            // gachaPresentPlay reads one Int32 at slot 2.
            checkType(l,2,out a1);
            self.gachaPresentPlay(a1);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int gachaFriendPlay(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // gachaFriendPlay takes no arguments and no callback.
            self.gachaFriendPlay();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int DrawGachaEx(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            HomeManager.DrawGachaOption a1;
            // The DrawGachaOption value is read from slot 2 with checkType. It must already be a
            // value SLua can convert to that nested HomeManager type.
            checkType(l,2,out a1);
            System.Action<System.Int32,System.Collections.Generic.List<MonsterFang>> a2;
            // The callback at slot 3 has the same Int32 and List of MonsterFang shape as the
            // normal and premium draws.
            SLua.LuaDelegation.checkDelegate(l,3,out a2);
            self.DrawGachaEx(a1,a2);
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenNoEmeraldDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenNoEmeraldDialog takes no arguments.
            self.OpenNoEmeraldDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenNoScaleDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenNoScaleDialog takes no arguments.
            self.OpenNoScaleDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenNoStaminaDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenNoStaminaDialog takes no arguments.
            self.OpenNoStaminaDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int RecoverStaminaDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // RecoverStaminaDialog takes no arguments.
            self.RecoverStaminaDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenStaminaRecoveryDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenStaminaRecoveryDialog takes no arguments.
            self.OpenStaminaRecoveryDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            return SLua.LuaObject.error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenNoStaminaMaxDialog(System.IntPtr l) {
        try {
            HomeManager self=(HomeManager)checkSelf(l);
            // OpenNoStaminaMaxDialog takes no arguments; like every void entry point here, it
            // returns just the success flag.
            self.OpenNoStaminaMaxDialog();
            SLua.LuaObject.pushValue(l,true);
            return 1;
        }
        catch(System.Exception e) {
            // As in every entry point here, a failure is returned through error rather than
            // thrown, so the Lua caller always gets a result on the stack.
            return SLua.LuaObject.error(l,e);
        }
    }
}
