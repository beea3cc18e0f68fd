/*
 * Exposes five UserData types to Lua scripts through SLua, turning each Lua call into a read or a
 * write of one member on the wrapped object and reporting the result on the Lua stack. Each
 * wrapper's reg method runs against a Lua state. It opens the type's table by name, attaches each
 * member's getter and optional setter, and finishes by building the metatable with the constructor
 * and the CLR type. Every callback uses the same protocol: push true, then push any results, and
 * return how many values were pushed. If an exception is thrown, the callback passes it to error
 * and returns that count instead. The wrappers keep no state of their own; the only thing they
 * share is the Lua state pointer passed into each static call.
 */
using System;
using LuaInterface;
using SLua;

/// <summary>
/// Binds UserData.FriendStatInfo so Lua can create one and read or write its two Int32 members,
/// UserId and FriendLotNum.
/// </summary>
public class Lua_UserData_FriendStatInfo : LuaObject
{
    public Lua_UserData_FriendStatInfo()
    {

    }

    /// <summary>
    /// Runs when Lua constructs the type; it reads no arguments and builds a default instance with
    /// the parameterless constructor.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            UserData.FriendStatInfo o = new UserData.FriendStatInfo();
            pushValue(l, true);
            pushValue(l, o);
            // Two values were pushed, the true flag first and then the new object, so the count
            // returned is 2.
            return 2;

        }
        catch (Exception e)
        {
            // Construction failures reach Lua through error, and the count error returns becomes
            // this callback's result.
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_UserId(IntPtr l)
    {
        try
        {
            // checkSelf fetches the target object from the stack; if it is not a FriendStatInfo,
            // the cast throws and the catch below reports it.
            UserData.FriendStatInfo self = (UserData.FriendStatInfo)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.UserId);
            // For a UserId of 7, the stack ends with true and then 7, which is why the count is 2.
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_UserId(IntPtr l)
    {
        try
        {
            UserData.FriendStatInfo self = (UserData.FriendStatInfo)checkSelf(l);
            System.Int32 v;
            // The new value sits at index 2, after the object at index 1; for a Lua statement
            // obj.UserId = 5, v becomes 5.
            checkType(l, 2, out v);
            self.UserId = v;
            pushValue(l, true);
            // Setters push only the true flag and no value, so they return 1 where getters return
            // 2.
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_FriendLotNum(IntPtr l)
    {
        try
        {
            UserData.FriendStatInfo self = (UserData.FriendStatInfo)checkSelf(l);
            pushValue(l, true);
            // Pushes FriendLotNum as read at this moment; later changes on the C# side are not
            // reflected in the value Lua already holds.
            pushValue(l, self.FriendLotNum);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_FriendLotNum(IntPtr l)
    {
        try
        {
            UserData.FriendStatInfo self = (UserData.FriendStatInfo)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // No range check is made, so any Int32 value, including 0 or a negative number, is
            // stored.
            self.FriendLotNum = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// getTypeTable opens the table named UserData.FriendStatInfo and createTypeMetatable closes it
    /// with the constructor and CLR type, so both addMember calls must sit between them.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "UserData.FriendStatInfo");
        addMember(l, "UserId", get_UserId, set_UserId, true);
        addMember(l, "FriendLotNum", get_FriendLotNum, set_FriendLotNum, true);
        createTypeMetatable(l, constructor, typeof(UserData.FriendStatInfo));
    }
}

/// <summary>
/// Same binding pattern for UserData.FriendSummaryClass, exposing its Int32 members Unopened and
/// Signaled for both reading and writing.
/// </summary>
public class Lua_UserData_FriendSummaryClass : LuaObject
{
    public Lua_UserData_FriendSummaryClass()
    {

    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // Creates a default instance; Lua passes no arguments, and none are read.
            UserData.FriendSummaryClass o = new UserData.FriendSummaryClass();
            pushValue(l, true);
            pushValue(l, o);
            return 2;

        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Unopened(IntPtr l)
    {
        try
        {
            // The object to read from comes from the stack via checkSelf, and the cast requires it
            // to be a FriendSummaryClass.
            UserData.FriendSummaryClass self = (UserData.FriendSummaryClass)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Unopened);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Unopened(IntPtr l)
    {
        try
        {
            UserData.FriendSummaryClass self = (UserData.FriendSummaryClass)checkSelf(l);
            System.Int32 v;
            // The field is assigned only after checkType returns, so a failure while reading index
            // 2 leaves Unopened unchanged.
            checkType(l, 2, out v);
            self.Unopened = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Signaled(IntPtr l)
    {
        try
        {
            UserData.FriendSummaryClass self = (UserData.FriendSummaryClass)checkSelf(l);
            pushValue(l, true);
            // Returns true followed by the current Signaled value, for a count of 2.
            pushValue(l, self.Signaled);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Signaled(IntPtr l)
    {
        try
        {
            UserData.FriendSummaryClass self = (UserData.FriendSummaryClass)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // For obj.Signaled = 3, v is 3 and Signaled becomes 3; the setter adds no validation.
            self.Signaled = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Registers Unopened and Signaled with both accessors, then builds the metatable that ties the
    /// constructor to UserData.FriendSummaryClass.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "UserData.FriendSummaryClass");
        addMember(l, "Unopened", get_Unopened, set_Unopened, true);
        addMember(l, "Signaled", get_Signaled, set_Signaled, true);
        createTypeMetatable(l, constructor, typeof(UserData.FriendSummaryClass));
    }
}

/// <summary>
/// Binds UserData.Mission, giving Lua read and write access to three Int32 members: Id, DungeonId
/// and MissionIdx.
/// </summary>
public class Lua_UserData_Mission : LuaObject
{
    public Lua_UserData_Mission()
    {

    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // Builds a Mission with its parameterless constructor and returns it to Lua after the
            // true flag.
            UserData.Mission o = new UserData.Mission();
            pushValue(l, true);
            pushValue(l, o);
            return 2;

        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Id(IntPtr l)
    {
        try
        {
            // checkSelf supplies the Mission being read; a value of any other type makes the cast
            // throw into the catch.
            UserData.Mission self = (UserData.Mission)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Id);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Id(IntPtr l)
    {
        try
        {
            UserData.Mission self = (UserData.Mission)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // Id is written directly with whatever Int32 arrived at index 2; nothing here compares
            // it with other Missions, so duplicate values are accepted.
            self.Id = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DungeonId(IntPtr l)
    {
        try
        {
            UserData.Mission self = (UserData.Mission)checkSelf(l);
            pushValue(l, true);
            // Pushes DungeonId after the true flag, so Lua receives two values.
            pushValue(l, self.DungeonId);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DungeonId(IntPtr l)
    {
        try
        {
            UserData.Mission self = (UserData.Mission)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // The assignment touches only DungeonId; Id and MissionIdx keep their previous values.
            self.DungeonId = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MissionIdx(IntPtr l)
    {
        try
        {
            UserData.Mission self = (UserData.Mission)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.MissionIdx);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MissionIdx(IntPtr l)
    {
        try
        {
            UserData.Mission self = (UserData.Mission)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // For obj.MissionIdx = 0, v is 0 and MissionIdx is set to 0 with no bounds check.
            self.MissionIdx = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Adds the three Mission members between getTypeTable and createTypeMetatable, each with both
    /// a getter and a setter.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "UserData.Mission");
        addMember(l, "Id", get_Id, set_Id, true);
        addMember(l, "DungeonId", get_DungeonId, set_DungeonId, true);
        addMember(l, "MissionIdx", get_MissionIdx, set_MissionIdx, true);
        createTypeMetatable(l, constructor, typeof(UserData.Mission));
    }
}

/// <summary>
/// Binds UserData.QuestSummaryClass, exposing four Int32 members for reading and writing: Found,
/// Achieved, LastFound and LastAchieved.
/// </summary>
public class Lua_UserData_QuestSummaryClass : LuaObject
{
    public Lua_UserData_QuestSummaryClass()
    {

    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // Makes a default QuestSummaryClass; the pushed true flag comes before the object, so
            // the count is 2.
            UserData.QuestSummaryClass o = new UserData.QuestSummaryClass();
            pushValue(l, true);
            pushValue(l, o);
            return 2;

        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Found(IntPtr l)
    {
        try
        {
            // The object to read comes from checkSelf, and the cast requires it to be a
            // QuestSummaryClass.
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Found);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Found(IntPtr l)
    {
        try
        {
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // Stores v into Found only; the setter does not change Achieved, LastFound or
            // LastAchieved.
            self.Found = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Achieved(IntPtr l)
    {
        try
        {
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Achieved);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Achieved(IntPtr l)
    {
        try
        {
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // Each setter writes one member independently, so Lua has to assign related counters
            // one at a time.
            self.Achieved = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_LastFound(IntPtr l)
    {
        try
        {
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            pushValue(l, true);
            // Pushes LastFound as currently held, after the success flag.
            pushValue(l, self.LastFound);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_LastFound(IntPtr l)
    {
        try
        {
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // As in the other setters, LastFound is written only once checkType has produced v.
            self.LastFound = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_LastAchieved(IntPtr l)
    {
        try
        {
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.LastAchieved);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_LastAchieved(IntPtr l)
    {
        try
        {
            UserData.QuestSummaryClass self = (UserData.QuestSummaryClass)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // For obj.LastAchieved = 12, v is 12, LastAchieved becomes 12, and only the true flag
            // is returned.
            self.LastAchieved = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    /// <summary>
    /// Registers all four QuestSummaryClass members with both accessors, then finishes the
    /// metatable with the constructor and CLR type.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "UserData.QuestSummaryClass");
        addMember(l, "Found", get_Found, set_Found, true);
        addMember(l, "Achieved", get_Achieved, set_Achieved, true);
        addMember(l, "LastFound", get_LastFound, set_LastFound, true);
        addMember(l, "LastAchieved", get_LastAchieved, set_LastAchieved, true);
        createTypeMetatable(l, constructor, typeof(UserData.QuestSummaryClass));
    }
}

/// <summary>
/// Binds UserData.StackItem, with four members Lua can write (Id, StackItemId, Num, Template) and
/// six it can only read.
/// </summary>
public class Lua_UserData_StackItem : LuaObject
{
    public Lua_UserData_StackItem()
    {

    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // Creates a StackItem with the parameterless constructor and pushes it after the true
            // flag.
            UserData.StackItem o = new UserData.StackItem();
            pushValue(l, true);
            pushValue(l, o);
            return 2;

        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Id(IntPtr l)
    {
        try
        {
            // checkSelf supplies the StackItem being read; any other type makes the cast throw,
            // which the catch reports.
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Id);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Id(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // Id is stored as given, with no check against StackItemId or any other StackItem.
            self.Id = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_StackItemId(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.StackItemId);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_StackItemId(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // Writes StackItemId from index 2; it is a separate member from Id, and each has its
            // own setter.
            self.StackItemId = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Num(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Num);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Num(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            // Num accepts any Int32, so 0 or a negative count is stored unchanged.
            self.Num = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Template(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            // Pushes the Template object itself after the true flag, so Lua receives the wrapped
            // template rather than a number.
            pushValue(l, self.Template);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Template(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            Master.StackItemTemplate v;
            // Template is a Master.StackItemTemplate rather than an Int32, so this checkType
            // overload reads that object type from index 2 before it is assigned.
            checkType(l, 2, out v);
            self.Template = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Type(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            // Type has only a getter; its value is whatever StackItem reports for Type at the
            // moment of the call.
            pushValue(l, self.Type);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Special(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            // Read-only like Type, and Special has no matching setter.
            pushValue(l, self.Special);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Param(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            // Param is pushed as the member's own type, and pushValue's overload is chosen at
            // compile time from that type.
            pushValue(l, self.Param);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Name(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            // Name is fetched fresh on each call, so it reflects the StackItem's current state.
            pushValue(l, self.Name);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Order(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            // Order is read through self the same way as the other getters and returns two values.
            pushValue(l, self.Order);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Desc(IntPtr l)
    {
        try
        {
            UserData.StackItem self = (UserData.StackItem)checkSelf(l);
            pushValue(l, true);
            // Desc is the last read-only member; like the others, it reports a failure through
            // error and not through a partial result.
            pushValue(l, self.Desc);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "UserData.StackItem");
        addMember(l, "Id", get_Id, set_Id, true);
        addMember(l, "StackItemId", get_StackItemId, set_StackItemId, true);
        addMember(l, "Num", get_Num, set_Num, true);
        addMember(l, "Template", get_Template, set_Template, true);
        // Passing null as the setter registers Type, Special, Param, Name, Order and Desc with no
        // way to assign them from Lua through this binding.
        addMember(l, "Type", get_Type, null, true);
        addMember(l, "Special", get_Special, null, true);
        addMember(l, "Param", get_Param, null, true);
        addMember(l, "Name", get_Name, null, true);
        addMember(l, "Order", get_Order, null, true);
        addMember(l, "Desc", get_Desc, null, true);
        // Builds the StackItem metatable last, after all ten members have been added to the open
        // type table.
        createTypeMetatable(l, constructor, typeof(UserData.StackItem));
    }
}
