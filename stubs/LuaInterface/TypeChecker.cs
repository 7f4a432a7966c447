// Stand-in for the ToLua runtime (LuaInterface), over KeraLua: TypeChecker, the type tests behind overload dispatch.
using System;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>Whether Lua values fit C# parameter types, for wrappers that pick an overload by type.</summary>
    public static class TypeChecker
    {
        /// <summary>True when the values at pos and pos + 1 fit T1 and T2.</summary>
        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return CheckType(L, typeof(T1), pos) && CheckType(L, typeof(T2), pos + 1);
        }

        // nil fits any reference type (as CheckObject and CheckString accept it); a userdata fits when its object is of the type.
        private static bool CheckType(IntPtr L, Type t, int pos)
        {
            int lt = LuaNative.lua_type(L, pos);
            if (lt == LuaNative.TNONE) return false;
            if (t == typeof(object)) return true;
            bool nil = lt == LuaNative.TNIL;
            if (t == typeof(string)) return lt == LuaNative.TSTRING || nil;
            if (t == typeof(bool)) return lt == LuaNative.TBOOLEAN;
            if (t.IsPrimitive || t == typeof(decimal)) return lt == LuaNative.TNUMBER;
            if (t == typeof(Vector2)) return lt == LuaNative.TTABLE;
            if (t == typeof(LuaFunction)) return lt == LuaNative.TFUNCTION || nil;
            if (t == typeof(LuaTable)) return lt == LuaNative.TTABLE || nil;
            if (nil) return !t.IsValueType;
            return lt == LuaNative.TUSERDATA && t.IsInstanceOfType(ToLua.ToObject(L, pos));
        }
    }
}
