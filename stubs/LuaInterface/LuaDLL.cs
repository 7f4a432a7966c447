// Stand-in for the ToLua runtime (LuaInterface), over KeraLua: LuaDLL, the stack calls the wrappers make, and how a callback reports an error.
using System;

namespace LuaInterface
{
    /// <summary>
    /// The Lua stack calls of the generated wrappers. A C# callback never raises a Lua error itself
    /// (a longjmp across managed frames would crash .NET): the Check* calls throw a LuaException,
    /// and luaL_throw / toluaL_exception push an error sentinel and the message, which the Lua-side
    /// wrapper of every registered function turns into error(message).
    /// </summary>
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) { return LuaNative.lua_gettop(L); }

        /// <summary>A number (or a numeric string) at stackPos; anything else throws.</summary>
        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            double d = LuaNative.lua_tonumberx(L, stackPos, out int isnum);
            if (isnum == 0) throw ArgError(L, stackPos, "number");
            return d;
        }

        /// <summary>A real boolean at stackPos: nil and numbers throw rather than count as false.</summary>
        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            if (LuaNative.lua_type(L, stackPos) != LuaNative.TBOOLEAN) throw ArgError(L, stackPos, "boolean");
            return LuaNative.lua_toboolean(L, stackPos) != 0;
        }

        /// <summary>A 64-bit integer: a Lua integer, a number (truncated) or a numeric string; anything else throws.</summary>
        public static long tolua_checkint64(IntPtr L, int stackPos)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TNUMBER || t == LuaNative.TSTRING)
            {
                long n = LuaNative.lua_tointegerx(L, stackPos, out int isint);
                if (isint != 0) return n;
                double d = LuaNative.lua_tonumberx(L, stackPos, out int isnum);
                if (isnum != 0) return (long)d;
            }
            throw ArgError(L, stackPos, "int64");
        }

        /// <summary>Pushes a Lua 5.4 integer: all 64 bits, every digit kept.</summary>
        public static void tolua_pushint64(IntPtr L, long n) { LuaNative.lua_pushinteger(L, n); }

        public static void lua_pushboolean(IntPtr L, bool value) { LuaNative.lua_pushboolean(L, value ? 1 : 0); }

        public static void lua_pushinteger(IntPtr L, int n) { LuaNative.lua_pushinteger(L, n); }

        public static void lua_pushinteger(IntPtr L, long n) { LuaNative.lua_pushinteger(L, n); }

        /// <summary>Pushes a number as ToLua's scripts see it: a whole value as a Lua integer (31 prints "31", not "31.0"), any other as a float.</summary>
        public static void lua_pushnumber(IntPtr L, double number)
        {
            if (number == Math.Floor(number) && Math.Abs(number) < 9.2e18) LuaNative.lua_pushinteger(L, (long)number);
            else LuaNative.lua_pushnumber(L, number);
        }

        /// <summary>Pushes str; null pushes nil.</summary>
        public static void lua_pushstring(IntPtr L, string str) { LuaNative.PushString(L, str); }

        public static void lua_pushnil(IntPtr L) { LuaNative.lua_pushnil(L); }

        /// <summary>Makes the calling Lua code raise msg: pushes the error sentinel and msg, returns 2 (return it from the callback).</summary>
        public static int luaL_throw(IntPtr L, string msg)
        {
            return Throw(L, LuaState.Sentinel, msg);
        }

        /// <summary>Makes the calling Lua code raise the exception's message (a Lua error's message keeps its own position).</summary>
        public static int toluaL_exception(IntPtr L, Exception e)
        {
            LuaException le = e as LuaException;
            return Throw(L, le != null && le.fromLua ? LuaState.RawSentinel : LuaState.Sentinel, e.Message);
        }

        /// <summary>As toluaL_exception(L, e), but raises msg when o is null or a destroyed UnityEngine.Object.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
        {
            if (o == null || o.Equals(null)) return luaL_throw(L, msg);
            return toluaL_exception(L, e);
        }

        private static int Throw(IntPtr L, IntPtr sentinel, string msg)
        {
            LuaNative.lua_checkstack(L, 2);
            LuaNative.lua_pushlightuserdata(L, sentinel);
            LuaNative.PushString(L, msg ?? "error");
            return 2;
        }

        internal static LuaException ArgError(IntPtr L, int stackPos, string expected)
        {
            return new LuaException("bad argument #" + stackPos + " (" + expected + " expected, got " + ToLua.GotName(L, stackPos) + ")");
        }
    }
}
