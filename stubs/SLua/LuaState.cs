// Stands in for SLua's LuaState, LuaVar, LuaFunction and LuaTable: one Lua 5.4 state of KeraLua, and
// C# handles on the Lua functions and tables it holds (kept alive by references in its registry).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace SLua
{
    public class LuaState
    {
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();

        internal readonly Lua L;
        internal int libRef;
        internal int tracebackRef;

        // The object cache: a userdata handed to Lua holds an index into objects; objectIds finds
        // the index of an object already handed over, so Lua sees the same userdata for it again.
        internal readonly List<object> objects = new List<object>();
        internal readonly Stack<int> freeIds = new Stack<int>();
        internal readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        // Metatable references by C# type, found once per type (cleared when a type is registered).
        internal readonly Dictionary<Type, int> metatables = new Dictionary<Type, int>();
        // Delegates made from Lua functions, so "-=" removes the very delegate "+=" added.
        internal readonly Dictionary<(IntPtr, Type), Delegate> delegates = new Dictionary<(IntPtr, Type), Delegate>();
        // Registry references of collected LuaVars, released on the next call from the main thread.
        internal readonly ConcurrentQueue<int> deadRefs = new ConcurrentQueue<int>();

        public LuaState()
        {
            L = new Lua();
            L.Encoding = Encoding.UTF8;
            states[L.Handle] = this;
            LuaObject.init(this);
        }

        internal static LuaState get(IntPtr l)
        {
            return states[Lua.FromIntPtr(l).MainThread.Handle];
        }

        internal int addObject(object o)
        {
            int id;
            if (freeIds.Count > 0)
            {
                id = freeIds.Pop();
                objects[id] = o;
            }
            else
            {
                id = objects.Count;
                objects.Add(o);
            }
            if (!o.GetType().IsValueType)
            {
                objectIds[o] = id;
            }
            return id;
        }

        internal void freeObject(int id)
        {
            object o = objects[id];
            objects[id] = null;
            freeIds.Push(id);
            int cur;
            if (o != null && !o.GetType().IsValueType && objectIds.TryGetValue(o, out cur) && cur == id)
            {
                objectIds.Remove(o);
            }
        }

        internal void collect()
        {
            int r;
            while (deadRefs.TryDequeue(out r))
            {
                L.Unref(LuaRegistry.Index, r);
            }
        }

        /// <summary>Finds a function by its dotted name from the globals ("Hooks.OnPushFrame"); null when there is none.</summary>
        public LuaFunction getFunction(string key)
        {
            collect();
            int top = L.GetTop();
            L.PushGlobalTable();
            foreach (string part in key.Split('.'))
            {
                if (L.Type(-1) != LuaType.Table)
                {
                    L.SetTop(top);
                    return null;
                }
                L.PushString(part);
                L.RawGet(-2);
                L.Remove(-2);
            }
            LuaFunction f = null;
            if (L.Type(-1) == LuaType.Function)
            {
                f = new LuaFunction(this, L.Ref(LuaRegistry.Index));
            }
            L.SetTop(top);
            return f;
        }

        /// <summary>Runs a chunk; its first result comes back in ret. A load or run error throws with Lua's message and traceback.</summary>
        public bool doBuffer(byte[] bytes, string fn, out object ret)
        {
            collect();
            int top = L.GetTop();
            L.RawGetInteger(LuaRegistry.Index, tracebackRef);
            if (L.LoadBuffer(bytes, "@" + fn) != LuaStatus.OK)
            {
                string err = L.ToString(-1, false);
                L.SetTop(top);
                throw new Exception(err);
            }
            ret = invoke(top + 1, 0, typeof(object));
            return true;
        }

        public object doString(string str)
        {
            object ret;
            doBuffer(Encoding.UTF8.GetBytes(str), "doString", out ret);
            return ret;
        }

        // Calls the function above the traceback handler at errIdx with the nargs values above it,
        // converts its first result to type and leaves the stack as it was below errIdx.
        internal object invoke(int errIdx, int nargs, Type type)
        {
            if (L.PCall(nargs, -1, errIdx) != LuaStatus.OK)
            {
                string err = L.ToString(-1, false);
                L.SetTop(errIdx - 1);
                throw new Exception(err);
            }
            object ret = null;
            if (L.GetTop() > errIdx)
            {
                ret = LuaObject.checkVar(L.Handle, errIdx + 1, type);
            }
            L.SetTop(errIdx - 1);
            return ret;
        }
    }

    /// <summary>A Lua value held from C# through a registry reference.</summary>
    public class LuaVar
    {
        internal readonly LuaState state;
        internal readonly int valueref;

        internal LuaVar(LuaState state, int valueref)
        {
            this.state = state;
            this.valueref = valueref;
        }

        ~LuaVar()
        {
            state.deadRefs.Enqueue(valueref);
        }

        internal void push(Lua L)
        {
            L.RawGetInteger(LuaRegistry.Index, valueref);
        }
    }

    public class LuaFunction : LuaVar
    {
        internal LuaFunction(LuaState state, int valueref) : base(state, valueref)
        {
        }

        /// <summary>Calls the function with the arguments; returns its first result, or null. A Lua error throws.</summary>
        public object call(params object[] args)
        {
            return call(typeof(object), args);
        }

        internal object call(Type type, object[] args)
        {
            state.collect();
            Lua L = state.L;
            int top = L.GetTop();
            L.RawGetInteger(LuaRegistry.Index, state.tracebackRef);
            push(L);
            int n = args == null ? 0 : args.Length;
            for (int i = 0; i < n; i++)
            {
                LuaObject.pushValue(L.Handle, args[i]);
            }
            return state.invoke(top + 1, n, type);
        }
    }

    public class LuaTable : LuaVar, IEnumerable<LuaTable.TablePair>
    {
        public struct TablePair
        {
            public object key;
            public object value;
        }

        internal LuaTable(LuaState state, int valueref) : base(state, valueref)
        {
        }

        public IEnumerator<TablePair> GetEnumerator()
        {
            Lua L = state.L;
            int top = L.GetTop();
            var pairs = new List<TablePair>();
            push(L);
            L.PushNil();
            while (L.Next(top + 1))
            {
                pairs.Add(new TablePair
                {
                    key = LuaObject.checkVar(L.Handle, top + 2, typeof(object)),
                    value = LuaObject.checkVar(L.Handle, top + 3, typeof(object)),
                });
                L.Pop(1);
            }
            L.SetTop(top);
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
