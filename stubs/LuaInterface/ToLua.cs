// Stand-in for the ToLua runtime (LuaInterface), over KeraLua: ToLua, reading C# values off the Lua stack and pushing them on.
using System;
using System.Linq;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Conversions between Lua values and C# values. The Check* calls throw a LuaException where the
    /// value does not fit (the wrappers' catch turns it into a Lua error); the To* calls never throw.
    /// </summary>
    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int c = LuaNative.lua_gettop(L);
            if (c != count) throw new LuaException("no overload for method takes '" + c + "' arguments");
        }

        /// <summary>nil gives null; a userdata holding a T gives it; anything else throws.</summary>
        public static object CheckObject<T>(IntPtr L, int stackPos) where T : class
        {
            return CheckObject(L, stackPos, typeof(T));
        }

        /// <summary>nil gives null; a userdata holding an object of type (or derived) gives it; anything else throws.</summary>
        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TNIL || t == LuaNative.TNONE) return null;
            object o = t == LuaNative.TUSERDATA ? LuaState.Get(L).GetObject(L, stackPos) : null;
            if (o != null && type.IsInstanceOfType(o)) return o;
            throw LuaDLL.ArgError(L, stackPos, GetTypeName(type));
        }

        /// <summary>The object of a userdata; null for anything else. No type check.</summary>
        public static object ToObject(IntPtr L, int stackPos)
        {
            if (LuaNative.lua_type(L, stackPos) != LuaNative.TUSERDATA) return null;
            return LuaState.Get(L).GetObject(L, stackPos);
        }

        /// <summary>nil gives null, a string itself, a number its text; anything else throws.</summary>
        public static string CheckString(IntPtr L, int stackPos)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TNIL || t == LuaNative.TNONE) return null;
            if (t == LuaNative.TSTRING || t == LuaNative.TNUMBER) return LuaNative.ToText(L, stackPos);
            if (t == LuaNative.TUSERDATA && ToObject(L, stackPos) is string s) return s;
            throw LuaDLL.ArgError(L, stackPos, "string");
        }

        /// <summary>A string or a userdata holding one; anything else gives null.</summary>
        public static string ToString(IntPtr L, int stackPos)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TSTRING) return LuaNative.ToStringRaw(L, stackPos);
            return t == LuaNative.TUSERDATA ? ToObject(L, stackPos) as string : null;
        }

        /// <summary>A table of strings (or numbers) as a new string[]; nil gives null.</summary>
        public static string[] CheckStringArray(IntPtr L, int stackPos)
        {
            return CheckArray(L, stackPos, "string[]", (l, i) =>
            {
                int t = LuaNative.lua_type(l, i);
                if (t == LuaNative.TNIL || t == LuaNative.TSTRING || t == LuaNative.TNUMBER) return LuaNative.ToText(l, i);
                throw new LuaException("string expected in array, got " + GotName(l, i));
            });
        }

        /// <summary>A table of T userdata (or a pushed T[]) as a T[]; nil gives null.</summary>
        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos) where T : class
        {
            return CheckArray(L, stackPos, GetTypeName(typeof(T[])), (l, i) => (T)CheckObject(l, i, typeof(T)));
        }

        /// <summary>A table of numbers (or a pushed T[]) as a T[], each truncated like a single number argument; nil gives null.</summary>
        public static T[] CheckNumberArray<T>(IntPtr L, int stackPos) where T : struct
        {
            return CheckArray(L, stackPos, GetTypeName(typeof(T[])), (l, i) => (T)ConvertNumber(LuaDLL.luaL_checknumber(l, i), typeof(T)));
        }

        private static T[] CheckArray<T>(IntPtr L, int stackPos, string expected, Func<IntPtr, int, T> element)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TNIL || t == LuaNative.TNONE) return null;
            if (t == LuaNative.TUSERDATA && ToObject(L, stackPos) is T[] same) return same;
            if (t != LuaNative.TTABLE) throw LuaDLL.ArgError(L, stackPos, expected);
            int pos = Abs(L, stackPos);
            int n = (int)LuaNative.lua_rawlen(L, pos);
            T[] array = new T[n];
            for (int k = 0; k < n; k++)
            {
                LuaNative.lua_rawgeti(L, pos, k + 1);
                try { array[k] = element(L, LuaNative.lua_gettop(L)); }
                finally { LuaNative.lua_settop(L, -2); }
            }
            return array;
        }

        /// <summary>nil gives null, a function a new LuaFunction; anything else throws.</summary>
        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TNIL || t == LuaNative.TNONE) return null;
            if (t != LuaNative.TFUNCTION) throw LuaDLL.ArgError(L, stackPos, "function");
            return new LuaFunction(LuaState.Get(L), L, stackPos);
        }

        /// <summary>nil gives null, a pushed System.Type gives it; anything else throws.</summary>
        public static Type CheckMonoType(IntPtr L, int stackPos)
        {
            return (Type)CheckObject(L, stackPos, typeof(Type));
        }

        /// <summary>Any Lua value as an object: integer → long, other number → double, string, bool, table → LuaTable (a Vector2 table → Vector2), function → LuaFunction, userdata → its object, nil → null.</summary>
        public static object ToVarObject(IntPtr L, int stackPos)
        {
            switch (LuaNative.lua_type(L, stackPos))
            {
                case LuaNative.TBOOLEAN: return LuaNative.lua_toboolean(L, stackPos) != 0;
                case LuaNative.TNUMBER:
                    if (LuaNative.lua_isinteger(L, stackPos) != 0) return LuaNative.lua_tointegerx(L, stackPos, out _);
                    return LuaNative.lua_tonumberx(L, stackPos, out _);
                case LuaNative.TSTRING: return LuaNative.ToStringRaw(L, stackPos);
                case LuaNative.TTABLE:
                    if (IsVector2(L, stackPos)) return ToVector2(L, stackPos);
                    return new LuaTable(LuaState.Get(L), L, stackPos);
                case LuaNative.TFUNCTION: return new LuaFunction(LuaState.Get(L), L, stackPos);
                case LuaNative.TUSERDATA: return ToObject(L, stackPos);
                default: return null;
            }
        }

        /// <summary>count values from start as an object[] (see ToVarObject); null when count &lt;= 0.</summary>
        public static object[] ToParamsObject(IntPtr L, int start, int count)
        {
            if (count <= 0) return null;
            object[] list = new object[count];
            for (int k = 0; k < count; k++) list[k] = ToVarObject(L, start + k);
            return list;
        }

        /// <summary>The x and y of a table (or a userdata holding a Vector2); anything else gives (0, 0).</summary>
        public static Vector2 ToVector2(IntPtr L, int stackPos)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TUSERDATA && ToObject(L, stackPos) is Vector2 v) return v;
            if (t != LuaNative.TTABLE) return default(Vector2);
            int pos = Abs(L, stackPos);
            LuaNative.RawGetField(L, pos, "x");
            float x = (float)LuaNative.lua_tonumberx(L, -1, out _);
            LuaNative.RawGetField(L, pos, "y");
            float y = (float)LuaNative.lua_tonumberx(L, -1, out _);
            LuaNative.lua_settop(L, -3);
            return new Vector2(x, y);
        }

        // ---- pushing ----

        /// <summary>A Unity object as its userdata; null or destroyed gives nil.</summary>
        public static void Push(IntPtr L, UnityEngine.Object obj)
        {
            if (obj == null) LuaNative.lua_pushnil(L);
            else LuaState.Get(L).PushUserData(L, obj);
        }

        /// <summary>An array as a userdata holding it (indexed from 0 in Lua, with Length).</summary>
        public static void Push(IntPtr L, Array array)
        {
            if (array == null) LuaNative.lua_pushnil(L);
            else LuaState.Get(L).PushUserData(L, array);
        }

        /// <summary>The boxed enum value as a userdata (one userdata per value).</summary>
        public static void Push(IntPtr L, Enum e)
        {
            if (e == null) LuaNative.lua_pushnil(L);
            else LuaState.Get(L).PushUserData(L, e);
        }

        /// <summary>A new table {x =, y =} whose tostring is Unity's "(x, y)".</summary>
        public static void Push(IntPtr L, Vector2 v)
        {
            LuaNative.lua_createtable(L, 0, 2);
            LuaNative.PushString(L, "x");
            LuaDLL.lua_pushnumber(L, v.x);
            LuaNative.lua_rawset(L, -3);
            LuaNative.PushString(L, "y");
            LuaDLL.lua_pushnumber(L, v.y);
            LuaNative.lua_rawset(L, -3);
            LuaNative.PushRef(L, LuaState.Get(L).vec2MetaRef);
            LuaNative.lua_setmetatable(L, -2);
        }

        /// <summary>The Lua value a LuaFunction or LuaTable refers to; null or disposed gives nil.</summary>
        public static void Push(IntPtr L, LuaBaseRef lbr)
        {
            if (lbr == null || !lbr.IsAlive) LuaNative.lua_pushnil(L);
            else lbr.PushValue(L);
        }

        public static void Push(IntPtr L, string str) { LuaNative.PushString(L, str); }

        public static void Push(IntPtr L, bool b) { LuaNative.lua_pushboolean(L, b ? 1 : 0); }

        public static void Push(IntPtr L, int n) { LuaNative.lua_pushinteger(L, n); }

        public static void Push(IntPtr L, long n) { LuaNative.lua_pushinteger(L, n); }

        public static void Push(IntPtr L, double d) { LuaDLL.lua_pushnumber(L, d); }

        /// <summary>Any value: null → nil, strings, booleans and numbers as Lua values, Vector2 as a table, LuaFunction/LuaTable as their value, the rest (enums, arrays, objects) as userdata.</summary>
        public static void Push(IntPtr L, object obj)
        {
            switch (obj)
            {
                case null: LuaNative.lua_pushnil(L); break;
                case string s: LuaNative.PushString(L, s); break;
                case bool b: LuaNative.lua_pushboolean(L, b ? 1 : 0); break;
                case int n: LuaNative.lua_pushinteger(L, n); break;
                case long n: LuaNative.lua_pushinteger(L, n); break;
                case short n: LuaNative.lua_pushinteger(L, n); break;
                case byte n: LuaNative.lua_pushinteger(L, n); break;
                case sbyte n: LuaNative.lua_pushinteger(L, n); break;
                case ushort n: LuaNative.lua_pushinteger(L, n); break;
                case uint n: LuaNative.lua_pushinteger(L, n); break;
                case ulong n: LuaNative.lua_pushinteger(L, (long)n); break;
                case char c: LuaNative.lua_pushinteger(L, c); break;
                case float f: LuaDLL.lua_pushnumber(L, f); break;
                case double d: LuaDLL.lua_pushnumber(L, d); break;
                case decimal m: LuaDLL.lua_pushnumber(L, (double)m); break;
                case Vector2 v: Push(L, v); break;
                case LuaBaseRef r: Push(L, r); break;
                case UnityEngine.Object u: Push(L, u); break;
                default: LuaState.Get(L).PushUserData(L, obj); break;
            }
        }

        /// <summary>Pushes a value of a type that cannot be subclassed (GameObject, List&lt;GameObject&gt;); null gives nil.</summary>
        public static void PushSealed<T>(IntPtr L, T o)
        {
            Push(L, (object)o);
        }

        /// <summary>Pushes a plain C# object (not a Unity one) as its userdata; null gives nil.</summary>
        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        /// <summary>__tostring of the instances: obj.ToString() of the userdata at 1, or nil.</summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            try
            {
                object obj = ToObject(L, 1);
                if (obj != null) LuaNative.PushString(L, obj.ToString());
                else LuaNative.lua_pushnil(L);
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        // ---- arrays (the metatable of a pushed Array) ----

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        internal static int ArrayIndex(IntPtr L)
        {
            try
            {
                Array a = (Array)ToObject(L, 1);
                int t = LuaNative.lua_type(L, 2);
                if (t == LuaNative.TNUMBER) Push(L, a.GetValue(ArrayPos(L, a)));
                else if (t == LuaNative.TSTRING && LuaNative.ToStringRaw(L, 2) == "Length") LuaNative.lua_pushinteger(L, a.Length);
                else LuaNative.lua_pushnil(L);
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        internal static int ArrayNewIndex(IntPtr L)
        {
            try
            {
                Array a = (Array)ToObject(L, 1);
                if (LuaNative.lua_type(L, 2) != LuaNative.TNUMBER) throw LuaDLL.ArgError(L, 2, "number");
                long k = ArrayPos(L, a);
                a.SetValue(ConvertTo(L, 3, a.GetType().GetElementType()), k);
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        internal static int ArrayLength(IntPtr L)
        {
            try
            {
                LuaNative.lua_pushinteger(L, ((Array)ToObject(L, 1)).Length);
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        private static long ArrayPos(IntPtr L, Array a)
        {
            long k = (long)LuaNative.lua_tonumberx(L, 2, out _);
            if (k < 0 || k >= a.Length) throw new LuaException("array index out of bounds: " + k + " (length " + a.Length + ")");
            return k;
        }

        // ---- conversions ----

        /// <summary>The value at stackPos as a type (numbers truncated like the wrappers' casts); throws where it does not fit.</summary>
        internal static object ConvertTo(IntPtr L, int stackPos, Type type)
        {
            int pos = Abs(L, stackPos);
            int t = LuaNative.lua_type(L, pos);
            if (type == typeof(object)) return ToVarObject(L, pos);
            if (type == typeof(string)) return CheckString(L, pos);
            if (type == typeof(bool)) return LuaDLL.luaL_checkboolean(L, pos);
            if (type == typeof(long)) return LuaDLL.tolua_checkint64(L, pos);
            if (type == typeof(ulong)) return (ulong)LuaDLL.tolua_checkint64(L, pos);
            if (type.IsPrimitive || type == typeof(decimal)) return ConvertNumber(LuaDLL.luaL_checknumber(L, pos), type);
            if (type == typeof(Vector2))
            {
                if (t != LuaNative.TTABLE && !(ToObject(L, pos) is Vector2)) throw LuaDLL.ArgError(L, pos, "UnityEngine.Vector2");
                return ToVector2(L, pos);
            }
            if (type == typeof(LuaFunction)) return CheckLuaFunction(L, pos);
            if (type == typeof(LuaTable) || type == typeof(LuaBaseRef))
            {
                if (t == LuaNative.TNIL || t == LuaNative.TNONE) return null;
                if (t != LuaNative.TTABLE) throw LuaDLL.ArgError(L, pos, "table");
                return new LuaTable(LuaState.Get(L), L, pos);
            }
            if (type.IsEnum && t == LuaNative.TNUMBER) return Enum.ToObject(type, (long)LuaNative.lua_tonumberx(L, pos, out _));
            object o = CheckObject(L, pos, type);
            if (o == null && type.IsValueType) throw LuaDLL.ArgError(L, pos, GetTypeName(type));
            return o;
        }

        internal static object ConvertNumber(double d, Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Int32: return (int)d;
                case TypeCode.Int64: return (long)d;
                case TypeCode.Single: return (float)d;
                case TypeCode.Double: return d;
                case TypeCode.Int16: return (short)d;
                case TypeCode.UInt16: return (ushort)d;
                case TypeCode.UInt32: return (uint)(long)d;
                case TypeCode.UInt64: return (ulong)d;
                case TypeCode.Byte: return (byte)d;
                case TypeCode.SByte: return (sbyte)d;
                case TypeCode.Char: return (char)d;
                case TypeCode.Decimal: return (decimal)d;
                default: throw new LuaException(GetTypeName(type) + " is not a number type");
            }
        }

        private static bool IsVector2(IntPtr L, int stackPos)
        {
            int pos = Abs(L, stackPos);
            if (LuaNative.lua_getmetatable(L, pos) == 0) return false;
            LuaNative.PushRef(L, LuaState.Get(L).vec2MetaRef);
            bool same = LuaNative.lua_rawequal(L, -1, -2) != 0;
            LuaNative.lua_settop(L, -3);
            return same;
        }

        private static int Abs(IntPtr L, int stackPos)
        {
            return stackPos < 0 && stackPos > LuaNative.REGISTRYINDEX ? LuaNative.lua_gettop(L) + stackPos + 1 : stackPos;
        }

        /// <summary>What an error message says was found: the C# type of a userdata's object, else the Lua type.</summary>
        internal static string GotName(IntPtr L, int stackPos)
        {
            int t = LuaNative.lua_type(L, stackPos);
            if (t == LuaNative.TUSERDATA)
            {
                object o = ToObject(L, stackPos);
                if (o != null) return GetTypeName(o.GetType());
            }
            return LuaNative.TypeName(t);
        }

        /// <summary>A type's name as C# writes it: Fish.AutoFire.AutoMode, System.Collections.Generic.List&lt;UnityEngine.GameObject&gt;, string[].</summary>
        internal static string GetTypeName(Type t)
        {
            if (t.IsArray) return GetTypeName(t.GetElementType()) + "[]";
            if (!t.IsGenericType) return (t.FullName ?? t.Name).Replace('+', '.');
            string n = t.Name;
            int tick = n.IndexOf('`');
            if (tick >= 0) n = n.Substring(0, tick);
            string outer = t.IsNested ? GetTypeName(t.DeclaringType) + "." : string.IsNullOrEmpty(t.Namespace) ? "" : t.Namespace + ".";
            return outer + n + "<" + string.Join(", ", t.GetGenericArguments().Select(GetTypeName)) + ">";
        }
    }
}
