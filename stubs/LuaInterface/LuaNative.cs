// Stand-in for the ToLua runtime (LuaInterface), over KeraLua: the raw Lua 5.4 C API calls, from KeraLua's native lua54 library.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    /// <summary>
    /// The Lua C functions this library calls. Only functions that cannot raise a Lua error (apart
    /// from running out of memory) are called from inside a C# callback; everything else runs in
    /// protected mode.
    /// </summary>
    internal static class LuaNative
    {
        private const string Lib = "lua54";

        public const int REGISTRYINDEX = -1000000 - 1000;
        public const int RIDX_MAINTHREAD = 1;
        public const int RIDX_GLOBALS = 2;
        public const int MULTRET = -1;

        public const int TNONE = -1, TNIL = 0, TBOOLEAN = 1, TLIGHTUSERDATA = 2, TNUMBER = 3, TSTRING = 4;
        public const int TTABLE = 5, TFUNCTION = 6, TUSERDATA = 7, TTHREAD = 8;

        private static readonly string[] typeNames = { "no value", "nil", "boolean", "userdata", "number", "string", "table", "function", "userdata", "thread" };

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_gettop(IntPtr L);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rotate(IntPtr L, int idx, int n);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_checkstack(IntPtr L, int n);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_type(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern double lua_tonumberx(IntPtr L, int idx, out int isnum);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern long lua_tointegerx(IntPtr L, int idx, out int isnum);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_isinteger(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_toboolean(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern ulong lua_rawlen(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_tothread(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_topointer(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushinteger(IntPtr L, long n);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushboolean(IntPtr L, int b);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushlightuserdata(IntPtr L, IntPtr p);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawget(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawgeti(IntPtr L, int idx, long n);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawseti(IntPtr L, int idx, long n);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_newuserdatauv(IntPtr L, UIntPtr size, int nuvalue);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawequal(IntPtr L, int idx1, int idx2);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int errfunc, IntPtr ctx, IntPtr k);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_loadbufferx(IntPtr L, byte[] buff, UIntPtr sz, string name, string mode);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_unref(IntPtr L, int t, int r);

        public static void Pop(IntPtr L, int n) { lua_settop(L, -n - 1); }

        public static void Remove(IntPtr L, int idx) { lua_rotate(L, idx, -1); lua_settop(L, -2); }

        public static void PushString(IntPtr L, string s)
        {
            if (s == null) { lua_pushnil(L); return; }
            byte[] b = Encoding.UTF8.GetBytes(s);
            // The byte length is passed, so a string holding "\0" characters is pushed whole,
            // where lua_pushstring would stop at the first zero byte.
            lua_pushlstring(L, b, (UIntPtr)b.Length);
        }

        /// <summary>The string at idx (a string value only: a number is not converted in place).</summary>
        public static string ToStringRaw(IntPtr L, int idx)
        {
            IntPtr p = lua_tolstring(L, idx, out UIntPtr len);
            return p == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(p, (int)len);
        }

        /// <summary>A string or a number at idx as text (the number is converted on a copy); else null.</summary>
        public static string ToText(IntPtr L, int idx)
        {
            int t = lua_type(L, idx);
            if (t == TSTRING) return ToStringRaw(L, idx);
            if (t != TNUMBER) return null;
            // Unlike calling lua_tolstring on idx, which turns a number there into a string in
            // place, the number is copied to the top and converted there, so the value at idx
            // stays a number; the copy is then popped again.
            lua_pushvalue(L, idx);
            string s = ToStringRaw(L, -1);
            lua_settop(L, -2);
            return s;
        }

        public static string TypeName(int t) { return typeNames[t + 1]; }

        /// <summary>Pushes the value of a registry reference.</summary>
        public static void PushRef(IntPtr L, int r) { lua_rawgeti(L, REGISTRYINDEX, r); }

        /// <summary>Pops the top value into a new registry reference.</summary>
        public static int Ref(IntPtr L) { return luaL_ref(L, REGISTRYINDEX); }

        /// <summary>Pushes t[key] of the table at idx without metamethods; returns its type.</summary>
        public static int RawGetField(IntPtr L, int idx, string key)
        {
            // Unlike lua_getfield, this skips metamethods and pushes the key itself first, so a
            // relative idx is made absolute beforehand: with top 3, idx -1 becomes 3 and the key
            // then lands at 4. Pseudo-indices at or below REGISTRYINDEX are left as they are.
            int abs = idx < 0 && idx > REGISTRYINDEX ? lua_gettop(L) + idx + 1 : idx;
            PushString(L, key);
            return lua_rawget(L, abs);
        }
    }
}
