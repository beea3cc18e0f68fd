// Stands in for SLua's LuaObject: the helpers the generated Lua_*.cs binders call. Each binder
// registers a C# type as a Lua class (getTypeTable, addMember, createTypeMetatable); C# objects go to
// Lua as userdata with their class's metatable, through an object cache; Lua values come back
// converted to the C# types the binders ask for. The Lua side runs on KeraLua's native Lua 5.4.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;

namespace SLua
{
    public class LuaObject
    {
        // The class machinery on the Lua side. A binder function answers true and its results, or
        // false and a message; check turns the false into a Lua error at the script's call. A class
        // record holds the instance methods and properties, the static ones and its static table
        // (the global at its dotted name); lookups go on to the nearest registered base class.
        const string libSource = @"
local gc, tostr = ...
local classes = {}
local function check(ok, ...)
	if ok then return ... end
	error((...), 2)
end
local function wrap(f)
	if f then return function(...) return check(f(...)) end end
	return false
end
local function parent(rec)
	for _, k in ipairs(rec.bases) do
		local p = classes[k]
		if p then return p end
	end
end
local function find(rec, field, k)
	repeat
		local v = rec[field][k]
		if v ~= nil then return v end
		rec = parent(rec)
	until not rec
end
-- C# operators, registered under their op_ names, become these metamethods of the objects.
local ops = { op_Addition = '__add', op_Subtraction = '__sub', op_Multiply = '__mul', op_Division = '__div',
	op_UnaryNegation = '__unm', op_Equality = '__eq', op_LessThan = '__lt', op_LessThanOrEqual = '__le' }
local objmt = { __cs = true, __name = 'object', __gc = gc, __tostring = wrap(tostr) }
local lib = { classes = classes, objmt = objmt, cache = setmetatable({}, { __mode = 'v' }) }
function lib.path(name)
	local t = _G
	for part in string.gmatch(name, '[^%.]+') do
		local n = rawget(t, part)
		if n == nil then
			n = {}
			rawset(t, part, n)
		end
		t = n
	end
	return t
end
function lib.begin(name)
	return { name = name, static = lib.path(name), methods = {}, ops = {}, getters = {}, setters = {}, sgetters = {}, ssetters = {} }
end
function lib.method(rec, name, f, static)
	if static then rawset(rec.static, name, wrap(f))
	elseif ops[name] then rec.ops[ops[name]] = wrap(f)
	else rec.methods[name] = wrap(f) end
end
function lib.property(rec, name, get, set, instance)
	if instance then
		rec.getters[name], rec.setters[name] = get or false, set or false
	else
		rec.sgetters[name], rec.ssetters[name] = get or false, set or false
	end
end
function lib.finish(rec, ctor, key, bases)
	local name = rec.name
	rec.bases = bases
	rec.mt = {
		__cs = true, __name = name, __gc = gc, __tostring = objmt.__tostring,
		__index = function(self, k)
			local m = find(rec, 'methods', k)
			if m ~= nil then return m end
			local g = find(rec, 'getters', k)
			if g then return check(g(self)) end
		end,
		__newindex = function(self, k, v)
			local s = find(rec, 'setters', k)
			if not s then error(name .. '.' .. tostring(k) .. (s == false and ' is read-only' or ' is not found'), 2) end
			local ok, err = s(self, v)
			if not ok then error(err, 2) end
		end,
	}
	local r = rec
	repeat
		for k, f in pairs(r.ops) do
			if rec.mt[k] == nil then rec.mt[k] = f end
		end
		r = parent(r)
	until not r
	setmetatable(rec.static, {
		__index = function(t, k)
			local g = find(rec, 'sgetters', k)
			if g then return check(g(t)) end
			local p = parent(rec)
			if p then return p.static[k] end
		end,
		__newindex = function(t, k, v)
			local s = find(rec, 'ssetters', k)
			if s then
				local ok, err = s(t, v)
				if not ok then error(err, 2) end
				return
			end
			if s == false then error(name .. '.' .. tostring(k) .. ' is read-only', 2) end
			rawset(t, k, v)
		end,
		__call = ctor and wrap(ctor) or nil,
	})
	classes[key] = rec
end
function lib.traceback(msg)
	return debug.traceback(tostring(msg), 2)
end
return lib
";

        // Native code holds only function pointers; these keep their delegates alive.
        static readonly Dictionary<LuaCSFunction, KeraLua.LuaFunction> pinned = new Dictionary<LuaCSFunction, KeraLua.LuaFunction>();
        static readonly LuaCSFunction gcFunction = gcObject;
        static readonly LuaCSFunction tostringFunction = tostringObject;

        internal static void init(LuaState s)
        {
            Lua L = s.L;
            if (L.LoadString(libSource, "=slua") != LuaStatus.OK)
            {
                throw new Exception(L.ToString(-1, false));
            }
            pushFunction(L, gcFunction);
            pushFunction(L, tostringFunction);
            callLib(L, 2, 1);
            L.PushCopy(-1);
            s.libRef = L.Ref(LuaRegistry.Index);
            L.GetField(-1, "traceback");
            s.tracebackRef = L.Ref(LuaRegistry.Index);
            L.Pop(1);
        }

        // Pushes the function, or nil for none.
        static void pushFunction(Lua L, LuaCSFunction f)
        {
            if (f == null)
            {
                L.PushNil();
                return;
            }
            KeraLua.LuaFunction native;
            if (!pinned.TryGetValue(f, out native))
            {
                native = new KeraLua.LuaFunction(f);
                pinned[f] = native;
            }
            L.PushCFunction(native);
        }

        static void pushLib(Lua L, string field)
        {
            L.RawGetInteger(LuaRegistry.Index, LuaState.get(L.Handle).libRef);
            L.GetField(-1, field);
            L.Remove(-2);
        }

        static void callLib(Lua L, int nargs, int nresults)
        {
            if (L.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                string err = L.ToString(-1, false);
                L.Pop(1);
                throw new Exception(err);
            }
        }

        static string typeKey(Type t)
        {
            return t.AssemblyQualifiedName ?? t.Name;
        }

        // Class registration

        /// <summary>Opens the class record of a type; addMember fills it and createTypeMetatable closes it.</summary>
        public static void getTypeTable(IntPtr l, string t)
        {
            Lua L = Lua.FromIntPtr(l);
            pushLib(L, "begin");
            L.PushString(t);
            callLib(L, 1, 1);
        }

        /// <summary>Adds a method under its wrapper's name; a name ending in "_s" is a static method, called on the class table.</summary>
        public static void addMember(IntPtr l, LuaCSFunction func)
        {
            Lua L = Lua.FromIntPtr(l);
            string name = func.Method.Name;
            bool isStatic = name.EndsWith("_s");
            pushLib(L, "method");
            L.PushCopy(-2);
            L.PushString(isStatic ? name.Substring(0, name.Length - 2) : name);
            pushFunction(L, func);
            L.PushBoolean(isStatic);
            callLib(L, 4, 0);
        }

        /// <summary>Adds a property of the objects (instance) or of the class table; a null setter makes it read-only.</summary>
        public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
        {
            Lua L = Lua.FromIntPtr(l);
            pushLib(L, "property");
            L.PushCopy(-2);
            L.PushString(name);
            pushFunction(L, get);
            pushFunction(L, set);
            L.PushBoolean(instance);
            callLib(L, 5, 0);
        }

        /// <summary>Sets one value of the enum table getEnumTable left on the stack.</summary>
        public static void addMember(IntPtr l, int v, string name)
        {
            Lua L = Lua.FromIntPtr(l);
            L.PushInteger(v);
            L.SetField(-2, name);
        }

        /// <summary>
        /// Closes the class record getTypeTable opened: makes the metatable of the type's objects and
        /// of its class table (con, when given, is what calling the class table runs). Members not
        /// found are looked up in the nearest registered class among parent (or the type's base) and
        /// its bases.
        /// </summary>
        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent = null)
        {
            Lua L = Lua.FromIntPtr(l);
            pushLib(L, "finish");
            L.PushCopy(-2);
            pushFunction(L, con);
            L.PushString(typeKey(self));
            L.NewTable();
            int i = 1;
            for (Type t = parent ?? self.BaseType; t != null; t = t.BaseType)
            {
                L.PushString(typeKey(t));
                L.RawSetInteger(-2, i++);
            }
            callLib(L, 4, 0);
            L.Pop(1);
            LuaState.get(l).metatables.Clear();
        }

        /// <summary>Pushes the enum table at the dotted name (made when missing); the caller pops it.</summary>
        public static void getEnumTable(IntPtr l, string t)
        {
            Lua L = Lua.FromIntPtr(l);
            pushLib(L, "path");
            L.PushString(t);
            callLib(L, 1, 1);
        }

        // Values to Lua

        public static int error(IntPtr l, Exception e)
        {
            Lua L = Lua.FromIntPtr(l);
            L.PushBoolean(false);
            L.PushString(e.ToString());
            return 2;
        }

        public static void pushEnum(IntPtr l, int e)
        {
            Lua.FromIntPtr(l).PushInteger(e);
        }

        /// <summary>Pushes nil, a boolean, a number (enums as numbers), a string, a held Lua value, or any other object as userdata.</summary>
        public static void pushValue(IntPtr l, object o)
        {
            Lua L = Lua.FromIntPtr(l);
            switch (o)
            {
                case null:
                    L.PushNil();
                    break;
                case bool b:
                    L.PushBoolean(b);
                    break;
                case string s:
                    L.PushString(s);
                    break;
                case float f:
                    L.PushNumber(f);
                    break;
                case double d:
                    L.PushNumber(d);
                    break;
                case decimal m:
                    L.PushNumber((double)m);
                    break;
                case Enum e:
                    L.PushInteger(Convert.ToInt64(e));
                    break;
                case LuaVar v:
                    v.push(L);
                    break;
                default:
                    if (o.GetType().IsPrimitive && !(o is char) && !(o is IntPtr) && !(o is UIntPtr))
                    {
                        L.PushInteger(Convert.ToInt64(o));
                    }
                    else
                    {
                        pushObject(L, o);
                    }
                    break;
            }
        }

        static void pushObject(Lua L, object o)
        {
            LuaState s = LuaState.get(L.Handle);
            pushLib(L, "cache");
            int id;
            if (!o.GetType().IsValueType && s.objectIds.TryGetValue(o, out id))
            {
                if (L.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    L.Remove(-2);
                    return;
                }
                // Its userdata was collected and waits for __gc: hand over a new one.
                L.Pop(1);
            }
            id = s.addObject(o);
            Marshal.WriteInt32(L.NewUserData(sizeof(int)), id);
            pushMetatable(L, s, o.GetType());
            L.SetMetaTable(-2);
            L.PushCopy(-1);
            L.RawSetInteger(-3, id);
            L.Remove(-2);
        }

        // The metatable of the nearest registered class of the type, or the plain object metatable.
        static void pushMetatable(Lua L, LuaState s, Type type)
        {
            int r;
            if (!s.metatables.TryGetValue(type, out r))
            {
                pushLib(L, "classes");
                bool found = false;
                for (Type t = type; t != null && !found; t = t.BaseType)
                {
                    found = L.GetField(-1, typeKey(t)) == LuaType.Table;
                    if (found)
                    {
                        L.GetField(-1, "mt");
                        L.Remove(-2);
                    }
                    else
                    {
                        L.Pop(1);
                    }
                }
                if (!found)
                {
                    pushLib(L, "objmt");
                }
                L.Remove(-2);
                r = L.Ref(LuaRegistry.Index);
                s.metatables[type] = r;
            }
            L.RawGetInteger(LuaRegistry.Index, r);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int gcObject(IntPtr l)
        {
            Lua L = Lua.FromIntPtr(l);
            LuaState.get(l).freeObject(Marshal.ReadInt32(L.ToUserData(1)));
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int tostringObject(IntPtr l)
        {
            try
            {
                object o = checkSelf(l);
                pushValue(l, true);
                pushValue(l, o.ToString());
                return 2;
            }
            catch (Exception e)
            {
                return error(l, e);
            }
        }

        // Values from Lua

        // The object of one of our userdata at p, or null for any other value.
        static object getObject(Lua L, int p)
        {
            if (L.Type(p) != LuaType.UserData || L.GetMetaField(p, "__cs") == LuaType.Nil)
            {
                return null;
            }
            L.Pop(1);
            return LuaState.get(L.Handle).objects[Marshal.ReadInt32(L.ToUserData(p))];
        }

        public static object checkSelf(IntPtr l)
        {
            Lua L = Lua.FromIntPtr(l);
            object o = getObject(L, 1);
            if (o == null)
            {
                throw new Exception("arg 1 expects self, got " + L.TypeName(1));
            }
            return o;
        }

        public static void checkType<T>(IntPtr l, int p, out T o)
        {
            o = (T)checkVar(l, p, typeof(T));
        }

        public static void checkArray<T>(IntPtr l, int p, out T[] ta)
        {
            ta = (T[])checkVar(l, p, typeof(T[]));
        }

        public static void checkEnum<T>(IntPtr l, int p, out T o) where T : struct
        {
            o = (T)checkVar(l, p, typeof(T));
        }

        public static void checkValueType<T>(IntPtr l, int p, out T o) where T : struct
        {
            o = (T)checkVar(l, p, typeof(T));
        }

        /// <summary>Reads the arguments from index p to the last as the elements of a params array.</summary>
        public static void checkParams<T>(IntPtr l, int p, out T[] pars)
        {
            int n = Math.Max(0, Lua.FromIntPtr(l).GetTop() - p + 1);
            pars = new T[n];
            for (int i = 0; i < n; i++)
            {
                pars[i] = (T)checkVar(l, p + i, typeof(T));
            }
        }

        /// <summary>Whether the arguments from index from up to total are exactly as many as t and each can be read as its type.</summary>
        public static bool matchType(IntPtr l, int total, int from, params Type[] t)
        {
            if (total - from + 1 != t.Length)
            {
                return false;
            }
            Lua L = Lua.FromIntPtr(l);
            for (int i = 0; i < t.Length; i++)
            {
                if (!matchType(L, from + i, t[i]))
                {
                    return false;
                }
            }
            return true;
        }

        static bool matchType(Lua L, int p, Type t)
        {
            if (t == typeof(object))
            {
                return true;
            }
            Type u = Nullable.GetUnderlyingType(t);
            switch (L.Type(p))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !t.IsValueType || u != null;
                case LuaType.Number:
                    t = u ?? t;
                    return t.IsEnum || (t.IsPrimitive && t != typeof(bool));
                case LuaType.String:
                    return t == typeof(string);
                case LuaType.Boolean:
                    return (u ?? t) == typeof(bool);
                case LuaType.Function:
                    return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case LuaType.Table:
                    return t == typeof(LuaTable) || t.IsArray;
                case LuaType.UserData:
                    return t.IsInstanceOfType(getObject(L, p));
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads the Lua value at p as type t: numbers as any numeric or enum type (a fraction is
        /// cut off for integer types), strings, booleans, functions as LuaFunction or a delegate,
        /// tables as LuaTable or an array, userdata as their object. As object, a value comes back
        /// as it is (integers as long, other numbers as double). Anything else throws.
        /// </summary>
        internal static object checkVar(IntPtr l, int p, Type t)
        {
            Lua L = Lua.FromIntPtr(l);
            p = L.AbsIndex(p);
            LuaType lt = L.Type(p);
            if (t == typeof(object))
            {
                return toObject(L, p);
            }
            Type u = Nullable.GetUnderlyingType(t);
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                if (t.IsValueType && u == null)
                {
                    throw new Exception(string.Format("arg {0} expects {1}, got nil", p, t.Name));
                }
                return null;
            }
            t = u ?? t;
            switch (lt)
            {
                case LuaType.Number:
                    if (t.IsEnum)
                    {
                        return Enum.ToObject(t, L.IsInteger(p) ? L.ToInteger(p) : (long)L.ToNumber(p));
                    }
                    if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                    {
                        return Convert.ChangeType(L.ToNumber(p), t);
                    }
                    if (t.IsPrimitive && t != typeof(bool))
                    {
                        return Convert.ChangeType(L.IsInteger(p) ? L.ToInteger(p) : (long)L.ToNumber(p), t);
                    }
                    if (t == typeof(string))
                    {
                        L.PushCopy(p);
                        string s = L.ToString(-1, false);
                        L.Pop(1);
                        return s;
                    }
                    break;
                case LuaType.String:
                    if (t == typeof(string))
                    {
                        return L.ToString(p, false);
                    }
                    break;
                case LuaType.Boolean:
                    if (t == typeof(bool))
                    {
                        return L.ToBoolean(p);
                    }
                    break;
                case LuaType.Function:
                    if (t == typeof(LuaFunction))
                    {
                        return toObject(L, p);
                    }
                    if (typeof(Delegate).IsAssignableFrom(t))
                    {
                        return makeDelegate(L, p, t);
                    }
                    break;
                case LuaType.Table:
                    if (t == typeof(LuaTable))
                    {
                        return toObject(L, p);
                    }
                    if (t.IsArray)
                    {
                        Type et = t.GetElementType();
                        int n = (int)L.RawLen(p);
                        Array a = Array.CreateInstance(et, n);
                        for (int i = 0; i < n; i++)
                        {
                            L.RawGetInteger(p, i + 1);
                            try
                            {
                                a.SetValue(checkVar(l, -1, et), i);
                            }
                            finally
                            {
                                L.Pop(1);
                            }
                        }
                        return a;
                    }
                    break;
                case LuaType.UserData:
                    object o = getObject(L, p);
                    if (t.IsInstanceOfType(o))
                    {
                        return o;
                    }
                    if (o != null)
                    {
                        throw new Exception(string.Format("arg {0} expects {1}, got {2}", p, t.Name, o.GetType().Name));
                    }
                    break;
            }
            throw new Exception(string.Format("arg {0} expects {1}, got {2}", p, t.Name, L.TypeName(lt)));
        }

        static object toObject(Lua L, int p)
        {
            switch (L.Type(p))
            {
                case LuaType.Boolean:
                    return L.ToBoolean(p);
                case LuaType.Number:
                    return L.IsInteger(p) ? (object)L.ToInteger(p) : L.ToNumber(p);
                case LuaType.String:
                    return L.ToString(p, false);
                case LuaType.UserData:
                    return getObject(L, p);
                case LuaType.LightUserData:
                    return L.ToUserData(p);
                case LuaType.Function:
                case LuaType.Table:
                case LuaType.Thread:
                    LuaState s = LuaState.get(L.Handle);
                    L.PushCopy(p);
                    int r = L.Ref(LuaRegistry.Index);
                    LuaType lt = L.Type(p);
                    return lt == LuaType.Function ? new LuaFunction(s, r) : lt == LuaType.Table ? new LuaTable(s, r) : new LuaVar(s, r);
                default:
                    return null;
            }
        }

        // A delegate of type t that calls the Lua function at p with its arguments and returns the
        // function's first result as the delegate's return type. One delegate per function and type.
        static Delegate makeDelegate(Lua L, int p, Type t)
        {
            LuaState s = LuaState.get(L.Handle);
            var key = (L.ToPointer(p), t);
            Delegate d;
            if (s.delegates.TryGetValue(key, out d))
            {
                return d;
            }
            var fn = (LuaFunction)toObject(L, p);
            MethodInfo invoke = t.GetMethod("Invoke");
            ParameterExpression[] ps = invoke.GetParameters().Select(x => Expression.Parameter(x.ParameterType, x.Name)).ToArray();
            Expression call = Expression.Call(
                Expression.Constant(fn),
                typeof(LuaFunction).GetMethod("call", BindingFlags.Instance | BindingFlags.NonPublic),
                Expression.Constant(invoke.ReturnType == typeof(void) ? typeof(object) : invoke.ReturnType),
                Expression.NewArrayInit(typeof(object), ps.Select(x => Expression.Convert(x, typeof(object)))));
            if (invoke.ReturnType != typeof(void))
            {
                call = Expression.Convert(call, invoke.ReturnType);
            }
            d = Expression.Lambda(t, call, ps).Compile();
            s.delegates[key] = d;
            return d;
        }
    }
}
