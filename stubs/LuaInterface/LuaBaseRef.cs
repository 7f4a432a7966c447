// Stand-in for the ToLua runtime (LuaInterface), over KeraLua: LuaBaseRef, LuaFunction and LuaTable, Lua values held from C# through registry references.
using System;

namespace LuaInterface
{
    /// <summary>
    /// A Lua value kept alive in the registry for C#. Two references to the same function or table
    /// are Equal. Dispose releases it; one that is only dropped is released after .NET collects it.
    /// </summary>
    public abstract class LuaBaseRef : IDisposable
    {
        internal readonly LuaState state;
        internal int reference;
        private readonly IntPtr pointer;

        internal LuaBaseRef(LuaState state, IntPtr L, int stackPos)
        {
            this.state = state;
            pointer = LuaNative.lua_topointer(L, stackPos);
            LuaNative.lua_pushvalue(L, stackPos);
            reference = state.MakeRef(L);
        }

        ~LuaBaseRef()
        {
            if (reference > 0) state.ReleaseLater(reference);
        }

        public void Dispose()
        {
            if (reference > 0) state.Release(reference);
            reference = 0;
            GC.SuppressFinalize(this);
        }

        internal bool IsAlive { get { return reference > 0 && !state.Disposed; } }

        internal void PushValue(IntPtr L) { LuaNative.PushRef(L, reference); }

        internal IntPtr CheckAlive()
        {
            if (!IsAlive) throw new LuaException(GetType().Name + " was disposed");
            return state.L;
        }

        public override bool Equals(object o)
        {
            LuaBaseRef r = o as LuaBaseRef;
            return r != null && r.state == state && r.pointer == pointer;
        }

        public override int GetHashCode() { return pointer.GetHashCode(); }
    }

    /// <summary>A Lua function C# can call.</summary>
    public class LuaFunction : LuaBaseRef
    {
        internal LuaFunction(LuaState state, IntPtr L, int stackPos) : base(state, L, stackPos) { }

        /// <summary>Calls the function with no arguments; a Lua error throws a LuaException.</summary>
        public void Call()
        {
            Invoke(null, false);
        }

        /// <summary>Calls the function with args (each pushed as ToLua.Push(object) does) and returns its results (as ToLua.ToVarObject reads them).</summary>
        public object[] Call(params object[] args)
        {
            return Invoke(args, true);
        }

        private object[] Invoke(object[] args, bool results)
        {
            IntPtr L = CheckAlive();
            int top = LuaNative.lua_gettop(L);
            int n = args == null ? 0 : args.Length;
            try
            {
                if (LuaNative.lua_checkstack(L, n + 4) == 0) throw new LuaException("stack overflow");
                PushValue(L);
                for (int k = 0; k < n; k++) ToLua.Push(L, args[k]);
                state.Call(n, results ? LuaNative.MULTRET : 0);
                if (!results) return null;
                object[] r = new object[LuaNative.lua_gettop(L) - top];
                for (int k = 0; k < r.Length; k++) r[k] = ToLua.ToVarObject(L, top + 1 + k);
                return r;
            }
            finally { LuaNative.lua_settop(L, top); }
        }
    }

    /// <summary>A Lua table C# can read and write (metamethods apply; a Lua error throws a LuaException).</summary>
    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(LuaState state, IntPtr L, int stackPos) : base(state, L, stackPos) { }

        public object this[string key]
        {
            get { return Get(key); }
            set { Set(key, value); }
        }

        public object this[int key]
        {
            get { return Get(key); }
            set { Set(key, value); }
        }

        private object Get(object key)
        {
            IntPtr L = CheckAlive();
            int top = LuaNative.lua_gettop(L);
            try
            {
                state.PushHelper("get");
                PushValue(L);
                ToLua.Push(L, key);
                state.Call(2, 1);
                return ToLua.ToVarObject(L, -1);
            }
            finally { LuaNative.lua_settop(L, top); }
        }

        private void Set(object key, object value)
        {
            IntPtr L = CheckAlive();
            int top = LuaNative.lua_gettop(L);
            try
            {
                state.PushHelper("set");
                PushValue(L);
                ToLua.Push(L, key);
                ToLua.Push(L, value);
                state.Call(3, 0);
            }
            finally { LuaNative.lua_settop(L, top); }
        }
    }
}
