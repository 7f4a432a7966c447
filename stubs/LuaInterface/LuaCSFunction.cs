// Stand-in for the ToLua runtime (LuaInterface), over KeraLua: the callback delegate, its AOT attribute and the exception.
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    /// <summary>A C# function Lua can call: it reads its arguments off L and returns how many results it pushed.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr L);

    /// <summary>Marks a callback handed to native Lua (needed under AOT in Unity); no behaviour here.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    /// <summary>
    /// A Lua error on the C# side: thrown by the Check* helpers (and turned back into a Lua error by
    /// the wrappers' catch), and by DoString and LuaFunction.Call when the Lua code fails.
    /// </summary>
    public class LuaException : Exception
    {
        // True when the message came from Lua and already carries its position.
        internal bool fromLua;

        public LuaException(string message) : base(message) { }

        public LuaException(string message, Exception innerException) : base(message, innerException) { }

        internal static LuaException FromLua(string message) { return new LuaException(message) { fromLua = true }; }
    }
}
