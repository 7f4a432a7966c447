// Stand-in for the ToLua runtime (LuaInterface), over KeraLua: the Lua state, its modules and classes, and the C# objects it holds.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    /// <summary>
    /// A Lua 5.4 state with C# classes bound to it. Modules are Lua tables (BeginModule/EndModule
    /// nest them); a class is a table holding its functions, which is also the metatable of the
    /// class's instances. A C# object reaches Lua as a full userdata holding an id into this state's
    /// object table; the same object pushes the same userdata while that userdata lives.
    /// </summary>
    public sealed class LuaState : IDisposable
    {
        // The two error sentinels a C# callback returns in front of its message (see LuaDLL.luaL_throw).
        internal static readonly IntPtr Sentinel = Marshal.AllocHGlobal(2);
        internal static readonly IntPtr RawSentinel = Sentinel + 1;
        internal const int Magic = 0x7A1C0DE5;

        // Every live state by its main lua_State, and the one a thread used last (states may live on several threads).
        private static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        [ThreadStatic] private static LuaState last;

        private KeraLua.Lua lua;
        internal IntPtr L;
        private bool disposed;
        private readonly List<Delegate> keep = new List<Delegate>();

        // The object table: id -> object, and object -> id of its live userdata.
        private readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        private readonly Dictionary<object, int> ids = new Dictionary<object, int>(new ObjectComparer());
        private readonly Stack<int> freeIds = new Stack<int>();
        private int nextId = 1;

        // Registry references of the Lua-side helpers.
        private int helpersRef;
        internal int uboxRef, vec2MetaRef, arrayMetaRef, fallbackRef;

        private sealed class ClassInfo { public int tableRef; public bool registered; }
        private readonly Dictionary<Type, ClassInfo> classes = new Dictionary<Type, ClassInfo>();
        private readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        private readonly Stack<int> modules = new Stack<int>();
        private ClassInfo current;

        // References whose LuaBaseRef was collected by .NET, released on the Lua thread later.
        private readonly ConcurrentQueue<int> deadRefs = new ConcurrentQueue<int>();

        private const string Bootstrap = @"
local sentinel, rawsentinel, gc, aget, aset, alen, tostr = ...
local rawget, rawset, error, setmetatable, tostring, next, type, format = rawget, rawset, error, setmetatable, tostring, next, type, string.format
local gets, sets, bases, H = {}, {}, {}, {}
-- Every registered C# function runs through wrap: a callback that failed returned (sentinel, message),
-- and the error is raised here, in Lua, at the caller's level (rawsentinel: a Lua error's message,
-- which already carries its position).
local function check(...)
    local s = ...
    if s == sentinel then local _, msg = ...; error(msg, 2)
    elseif s == rawsentinel then local _, msg = ...; error(msg, 0) end
    return ...
end
local function wrap(f) return function(...) return check(f(...)) end end
-- obj.k and Class.k: the class's functions, then its getters, then the base class's, and so on.
local function lookup(c, k)
    repeat
        local v = rawget(c, k)
        if v ~= nil then return v end
        local g = gets[c][k]
        if g ~= nil then return nil, g end
        c = bases[c]
    until c == nil
end
local function setter(c, k)
    repeat
        local s = sets[c][k]
        if s ~= nil then return s end
        if gets[c][k] ~= nil then return nil, true end
        c = bases[c]
    until c == nil
end
local function noset(k, readonly)
    error('field or property ' .. tostring(k) .. (readonly and ' is read-only' or ' does not exist'), 3)
end
-- A class table is the metatable of its instances; classmeta gives the table itself its statics.
local classmeta = {
    __index = function(c, k) local v, g = lookup(c, k); if g ~= nil then return g(c) end; return v end,
    __newindex = function(c, k, v) local s, ro = setter(c, k); if s ~= nil then return s(c, v) end; noset(k, ro) end,
}
function H.newclass(name)
    local c = {}
    gets[c], sets[c] = {}, {}
    c.__index = function(o, k) local v, g = lookup(c, k); if g ~= nil then return g(o) end; return v end
    c.__newindex = function(o, k, v) local s, ro = setter(c, k); if s ~= nil then return s(o, v) end; noset(k, ro) end
    c.__gc = gc
    c.__name = name
    return setmetatable(c, classmeta)
end
function H.setbase(c, b) bases[c] = b end
function H.regfunc(c, name, f) rawset(c, name, wrap(f)) end
function H.regvar(c, name, g, s)
    if g ~= nil then gets[c][name] = wrap(g) end
    if s ~= nil then sets[c][name] = wrap(s) end
end
function H.module(m, name)
    local t = rawget(m, name)
    if t == nil then t = {}; rawset(m, name, t) end
    return t
end
function H.bind(m, name, c)
    local old = rawget(m, name)
    if type(old) == 'table' and old ~= c then
        for k, v in next, old do if rawget(c, k) == nil then rawset(c, k, v) end end
    end
    rawset(m, name, c)
end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
H.ubox = setmetatable({}, { __mode = 'v' })
H.vec2meta = { __name = 'UnityEngine.Vector2',
    __tostring = function(v) return format('(%.2f, %.2f)', rawget(v, 'x') or 0, rawget(v, 'y') or 0) end }
H.arraymeta = { __name = 'System.Array', __index = wrap(aget), __newindex = wrap(aset), __len = wrap(alen),
    __tostring = wrap(tostr), __gc = gc }
H.fallback = H.newclass('System.Object')
rawset(H.fallback, '__tostring', wrap(tostr))
return H
";

        public LuaState()
        {
            lua = new KeraLua.Lua(true);
            L = lua.Handle;
            lock (states) states[L] = this;
            last = this;
            int top = LuaNative.lua_gettop(L);
            Load(Bootstrap, "@LuaInterface");
            LuaNative.lua_pushlightuserdata(L, Sentinel);
            LuaNative.lua_pushlightuserdata(L, RawSentinel);
            PushFunction(L, Gc);
            PushFunction(L, ToLua.ArrayIndex);
            PushFunction(L, ToLua.ArrayNewIndex);
            PushFunction(L, ToLua.ArrayLength);
            PushFunction(L, ToLua.op_ToString);
            Call(7, 1);
            helpersRef = LuaNative.Ref(L);
            uboxRef = HelperRef("ubox");
            vec2MetaRef = HelperRef("vec2meta");
            arrayMetaRef = HelperRef("arraymeta");
            fallbackRef = HelperRef("fallback");
            LuaNative.lua_settop(L, top);
        }

        /// <summary>Nothing to start: the libraries are open and the helpers loaded by the constructor.</summary>
        public void Start() { }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            lua.Dispose();
            lock (states) states.Remove(L);
            if (last == this) last = null;
            objects.Clear();
            ids.Clear();
            keep.Clear();
            L = IntPtr.Zero;
        }

        internal bool Disposed { get { return disposed; } }

        /// <summary>The state a callback's L (the main thread or a coroutine) belongs to.</summary>
        internal static LuaState Get(IntPtr L)
        {
            LuaState s = last;
            if (s != null && s.L == L) return s;
            lock (states)
            {
                if (!states.TryGetValue(L, out s))
                {
                    LuaNative.lua_rawgeti(L, LuaNative.REGISTRYINDEX, LuaNative.RIDX_MAINTHREAD);
                    IntPtr main = LuaNative.lua_tothread(L, -1);
                    LuaNative.lua_settop(L, -2);
                    if (!states.TryGetValue(main, out s)) throw new LuaException("no LuaState owns this lua_State");
                }
            }
            last = s;
            return s;
        }

        // ---- modules and classes ----

        /// <summary>Enters the module table name inside the current one (created when missing); null = the global table.</summary>
        public void BeginModule(string name)
        {
            CheckAlive();
            int top = LuaNative.lua_gettop(L);
            if (name == null || modules.Count == 0)
            {
                LuaNative.lua_rawgeti(L, LuaNative.REGISTRYINDEX, LuaNative.RIDX_GLOBALS);
                modules.Push(LuaNative.Ref(L));
                if (name == null) return;
            }
            PushHelper("module");
            LuaNative.PushRef(L, modules.Peek());
            LuaNative.PushString(L, name);
            Call(2, 1);
            modules.Push(LuaNative.Ref(L));
            LuaNative.lua_settop(L, top);
        }

        public void EndModule()
        {
            CheckAlive();
            if (modules.Count > 0) LuaNative.luaL_unref(L, LuaNative.REGISTRYINDEX, modules.Pop());
        }

        /// <summary>
        /// Starts the class table of t in the current module, under name (null = t's simple name).
        /// Lookups that miss it go on to baseType's table, when that type is registered too.
        /// </summary>
        public void BeginClass(Type t, Type baseType, string name = null)
        {
            CheckAlive();
            if (modules.Count == 0) BeginModule(null);
            int top = LuaNative.lua_gettop(L);
            ClassInfo info = GetClass(t);
            if (baseType != null && baseType != t)
            {
                ClassInfo b = GetClass(baseType);
                PushHelper("setbase");
                LuaNative.PushRef(L, info.tableRef);
                LuaNative.PushRef(L, b.tableRef);
                Call(2, 0);
            }
            PushHelper("bind");
            LuaNative.PushRef(L, modules.Peek());
            LuaNative.PushString(L, name ?? SimpleName(t));
            LuaNative.PushRef(L, info.tableRef);
            Call(3, 0);
            info.registered = true;
            metaCache.Clear();
            current = info;
            LuaNative.lua_settop(L, top);
        }

        public void EndClass() { current = null; }

        /// <summary>Puts f in the current class (or module) table; names such as __eq and __tostring become metamethods of the instances.</summary>
        public void RegFunction(string name, LuaCSFunction f)
        {
            CheckAlive();
            if (current == null && modules.Count == 0) BeginModule(null);
            int top = LuaNative.lua_gettop(L);
            PushHelper("regfunc");
            LuaNative.PushRef(L, current != null ? current.tableRef : modules.Peek());
            LuaNative.PushString(L, name);
            PushFunction(L, f);
            Call(3, 0);
            LuaNative.lua_settop(L, top);
        }

        /// <summary>A field or property of the current class: get is called with the object (or the class table) at 1, set with the value at 2 too.</summary>
        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            CheckAlive();
            if (current == null) throw new InvalidOperationException("RegVar outside BeginClass/EndClass: " + name);
            int top = LuaNative.lua_gettop(L);
            PushHelper("regvar");
            LuaNative.PushRef(L, current.tableRef);
            LuaNative.PushString(L, name);
            if (get != null) PushFunction(L, get); else LuaNative.lua_pushnil(L);
            if (set != null) PushFunction(L, set); else LuaNative.lua_pushnil(L);
            Call(4, 0);
            LuaNative.lua_settop(L, top);
        }

        // ---- running code ----

        /// <summary>Runs a chunk; a Lua error becomes a LuaException with Lua's message.</summary>
        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            CheckAlive();
            int top = LuaNative.lua_gettop(L);
            try
            {
                Load(chunk, "@" + chunkName);
                Call(0, 0);
            }
            finally { LuaNative.lua_settop(L, top); }
        }

        /// <summary>Runs a chunk and returns its first result converted to T.</summary>
        public T DoString<T>(string chunk, string chunkName = "LuaState.cs")
        {
            CheckAlive();
            int top = LuaNative.lua_gettop(L);
            try
            {
                Load(chunk, "@" + chunkName);
                Call(0, 1);
                return (T)ToLua.ConvertTo(L, -1, typeof(T));
            }
            finally { LuaNative.lua_settop(L, top); }
        }

        /// <summary>Runs the Lua file at path.</summary>
        public void DoFile(string path)
        {
            DoString(File.ReadAllText(path), path);
        }

        private void Load(string chunk, string chunkName)
        {
            byte[] b = Encoding.UTF8.GetBytes(chunk ?? "");
            if (LuaNative.luaL_loadbufferx(L, b, (UIntPtr)b.Length, chunkName, null) != 0)
            {
                string msg = ErrorText(L, -1);
                LuaNative.lua_settop(L, -2);
                throw LuaException.FromLua(msg);
            }
        }

        /// <summary>Calls the function under nargs arguments in protected mode; a Lua error throws a LuaException.</summary>
        internal void Call(int nargs, int nresults)
        {
            CollectRefs(L);
            if (LuaNative.lua_pcallk(L, nargs, nresults, 0, IntPtr.Zero, IntPtr.Zero) != 0)
            {
                string msg = ErrorText(L, -1);
                LuaNative.lua_settop(L, -2);
                throw LuaException.FromLua(msg);
            }
        }

        internal static string ErrorText(IntPtr L, int idx)
        {
            int t = LuaNative.lua_type(L, idx);
            if (t == LuaNative.TSTRING || t == LuaNative.TNUMBER) return LuaNative.ToText(L, idx);
            if (t == LuaNative.TNIL) return "nil";
            return "(error object is a " + LuaNative.TypeName(t) + " value)";
        }

        // ---- helpers ----

        private void CheckAlive()
        {
            if (disposed) throw new ObjectDisposedException("LuaState");
        }

        internal void PushHelper(string name)
        {
            LuaNative.PushRef(L, helpersRef);
            LuaNative.RawGetField(L, -1, name);
            LuaNative.Remove(L, -2);
        }

        private int HelperRef(string name)
        {
            PushHelper(name);
            return LuaNative.Ref(L);
        }

        /// <summary>Pushes a C# function as a Lua C function, keeping its delegate alive as long as the state.</summary>
        internal void PushFunction(IntPtr l, LuaCSFunction f)
        {
            keep.Add(f);
            LuaNative.lua_pushcclosure(l, Marshal.GetFunctionPointerForDelegate(f), 0);
        }

        private static string SimpleName(Type t)
        {
            string n = t.Name;
            int tick = n.IndexOf('`');
            return tick < 0 ? n : n.Substring(0, tick);
        }

        private ClassInfo GetClass(Type t)
        {
            if (classes.TryGetValue(t, out ClassInfo info)) return info;
            PushHelper("newclass");
            LuaNative.PushString(L, ToLua.GetTypeName(t));
            Call(1, 1);
            info = new ClassInfo { tableRef = LuaNative.Ref(L) };
            classes[t] = info;
            return info;
        }

        /// <summary>The metatable for an object: its runtime type's class, or the nearest registered base's.</summary>
        private int MetaFor(object o)
        {
            if (o is Array) return arrayMetaRef;
            Type t = o.GetType();
            if (metaCache.TryGetValue(t, out int r)) return r;
            r = fallbackRef;
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (classes.TryGetValue(b, out ClassInfo info) && info.registered) { r = info.tableRef; break; }
            }
            metaCache[t] = r;
            return r;
        }

        // ---- the object table ----

        /// <summary>Pushes o (not null) as its userdata, the existing one when it still lives.</summary>
        internal void PushUserData(IntPtr l, object o)
        {
            if (ids.TryGetValue(o, out int id))
            {
                LuaNative.PushRef(l, uboxRef);
                if (LuaNative.lua_rawgeti(l, -1, id) == LuaNative.TUSERDATA)
                {
                    LuaNative.Remove(l, -2);
                    return;
                }
                LuaNative.lua_settop(l, -3);
            }
            int meta = MetaFor(o);
            id = freeIds.Count > 0 ? freeIds.Pop() : nextId++;
            IntPtr p = LuaNative.lua_newuserdatauv(l, (UIntPtr)8, 0);
            Marshal.WriteInt32(p, Magic);
            Marshal.WriteInt32(p, 4, id);
            LuaNative.PushRef(l, meta);
            LuaNative.lua_setmetatable(l, -2);
            objects[id] = o;
            ids[o] = id;
            LuaNative.PushRef(l, uboxRef);
            LuaNative.lua_pushvalue(l, -2);
            LuaNative.lua_rawseti(l, -2, id);
            LuaNative.lua_settop(l, -2);
        }

        /// <summary>The object of the userdata at idx; null for anything else.</summary>
        internal object GetObject(IntPtr l, int idx)
        {
            if (LuaNative.lua_type(l, idx) != LuaNative.TUSERDATA || LuaNative.lua_rawlen(l, idx) != 8) return null;
            IntPtr p = LuaNative.lua_touserdata(l, idx);
            if (Marshal.ReadInt32(p) != Magic) return null;
            objects.TryGetValue(Marshal.ReadInt32(p, 4), out object o);
            return o;
        }

        // __gc of every instance: frees its id (the userdata is already gone from the weak ubox table).
        private int Gc(IntPtr l)
        {
            try
            {
                if (LuaNative.lua_rawlen(l, 1) != 8) return 0;
                IntPtr p = LuaNative.lua_touserdata(l, 1);
                if (p == IntPtr.Zero || Marshal.ReadInt32(p) != Magic) return 0;
                int id = Marshal.ReadInt32(p, 4);
                if (objects.Remove(id, out object o))
                {
                    if (ids.TryGetValue(o, out int cur) && cur == id) ids.Remove(o);
                    freeIds.Push(id);
                }
            }
            catch (Exception) { }
            return 0;
        }

        // ---- references ----

        /// <summary>Pops the top value into a registry reference.</summary>
        internal int MakeRef(IntPtr l)
        {
            CollectRefs(l);
            return LuaNative.Ref(l);
        }

        internal void ReleaseLater(int reference)
        {
            if (!disposed) deadRefs.Enqueue(reference);
        }

        internal void Release(int reference)
        {
            if (!disposed) LuaNative.luaL_unref(L, LuaNative.REGISTRYINDEX, reference);
        }

        private void CollectRefs(IntPtr l)
        {
            while (deadRefs.TryDequeue(out int r)) LuaNative.luaL_unref(l, LuaNative.REGISTRYINDEX, r);
        }

        // Enums compare by value (so a boxed enum value keeps one userdata); everything else by reference.
        private sealed class ObjectComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return x is Enum ? x.Equals(y) : ReferenceEquals(x, y); }

            public int GetHashCode(object o) { return o is Enum ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o); }
        }
    }
}
