/*
 * Binds a rolling-number effect component to Lua through ToLua, exposing an Init method and four
 * fields: a 64-bit gain, a float roll time, an end-flash flag and a UI Text. Register fills the
 * class table between BeginClass and EndClass, with MonoBehaviour as its base type. When Lua calls
 * into the class, control lands in these static callbacks. Each callback reads the component from
 * stack slot 1, converts its arguments, and returns how many values it pushed. Exceptions raised
 * anywhere in a callback are caught and passed to toluaL_exception.
 */
using LuaInterface;

public class Fish_GameEffectRollingNumberChangeTimeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.GameEffectRollingNumberChangeTime), typeof(UnityEngine.MonoBehaviour), null);
		// Init is registered as a method, so Lua calls it with colon syntax and the component
		// arrives in the first stack slot.
		L.RegFunction("Init", Init);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("gain", get_gain, set_gain);
		L.RegVar("rollTime", get_rollTime, set_rollTime);
		L.RegVar("isRollingEndFlash", get_isRollingEndFlash, set_isRollingEndFlash);
		L.RegVar("text", get_text, set_text);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		try
		{
			// Exactly seven slots are required: the component plus six arguments. obj:Init(a, b,
			// c, d, e, f) passes this check, while a dot call without self or a call missing an
			// argument fails here before any conversion.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			Fish.GameEffectRollingNumberChangeTime obj = (Fish.GameEffectRollingNumberChangeTime)LuaInterface.ToLua.CheckObject<Fish.GameEffectRollingNumberChangeTime>(L, 1);
			// The first three numbers are truncated to int and the next two narrowed to float,
			// matching Init's int, int, int, float, float, bool parameters. For example, 2.5
			// becomes 2 and 0.1 becomes the nearest float.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			// Checks that slot 7 holds a boolean before it is passed as the last argument.
			bool arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
			obj.Init(arg0, arg1, arg2, arg3, arg4, arg5);
			// Init returns nothing to Lua, so the callback reports zero results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The cast to UnityEngine.Object makes Unity's overloaded == decide equality, so a
			// destroyed component equals nil on the Lua side.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_gain(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long ret = ((Fish.GameEffectRollingNumberChangeTime)obj).gain;
			// The 64-bit push keeps gain values above 2^53 exact, which a double-based Lua number
			// would not.
			LuaInterface.LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index gain on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_rollTime(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			float ret = ((Fish.GameEffectRollingNumberChangeTime)obj).rollTime;
			// rollTime is a float, and lua_pushnumber widens it to a double, so the value reads
			// back exactly as stored.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index rollTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isRollingEndFlash(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool ret = ((Fish.GameEffectRollingNumberChangeTime)obj).isRollingEndFlash;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isRollingEndFlash on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_text(System.IntPtr L)
	{
		object obj = null;

		try
		{
			// A nil slot 1 leaves obj null; the field read then throws and the catch reports the
			// nil-index message.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.GameEffectRollingNumberChangeTime)obj).text;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_gain(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectRollingNumberChangeTime self = (Fish.GameEffectRollingNumberChangeTime)obj;
			// Reads slot 2 as a full 64-bit integer, the counterpart of the 64-bit push in
			// get_gain.
			long v = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			self.gain = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index gain on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_rollTime(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectRollingNumberChangeTime self = (Fish.GameEffectRollingNumberChangeTime)obj;
			// Narrowing the Lua double to float drops precision, so 0.1 set from Lua reads back as
			// about 0.100000001.
			float v = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.rollTime = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index rollTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isRollingEndFlash(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectRollingNumberChangeTime self = (Fish.GameEffectRollingNumberChangeTime)obj;
			// Checks that slot 2 holds a boolean before the flag is assigned.
			bool v = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			self.isRollingEndFlash = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isRollingEndFlash on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_text(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectRollingNumberChangeTime self = (Fish.GameEffectRollingNumberChangeTime)obj;
			// CheckObject verifies that slot 2 is a Text before the field is replaced.
			UnityEngine.UI.Text v = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			self.text = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}
}
