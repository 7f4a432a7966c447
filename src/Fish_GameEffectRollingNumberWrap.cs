/*
 * Binds a rolling-number effect component to Lua through ToLua. It exposes an overloaded Init,
 * equality and tostring metamethods, and five fields, including two 64-bit gains (preGain and
 * gain). Register fills the class table between BeginClass and EndClass, with MonoBehaviour as its
 * base type. Init chooses between its two C# overloads by stack height alone. Each field getter or
 * setter reads the component from slot 1 and converts a single value. Every callback catches
 * exceptions, reports them through toluaL_exception, and otherwise returns the count of values it
 * pushed.
 */
using LuaInterface;

public class Fish_GameEffectRollingNumberWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Fish.GameEffectRollingNumber), typeof(UnityEngine.MonoBehaviour), null);
		// Registered as a method, so the component arrives as slot 1 and counts toward the stack
		// height that Init's dispatch tests.
		L.RegFunction("Init", Init);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("preGain", get_preGain, set_preGain);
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
			// The stack height, including the component in slot 1, is the only thing that picks
			// the overload. Argument types are checked afterwards by the per-slot check calls.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Four slots map to Init(int, float, bool). For example, obj:Init(500, 2.0, true)
			// pushes self plus three arguments.
			if (count == 4)
			{
				Fish.GameEffectRollingNumber obj = (Fish.GameEffectRollingNumber)LuaInterface.ToLua.CheckObject<Fish.GameEffectRollingNumber>(L, 1);
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				obj.Init(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				Fish.GameEffectRollingNumber obj = (Fish.GameEffectRollingNumber)LuaInterface.ToLua.CheckObject<Fish.GameEffectRollingNumber>(L, 1);
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				obj.Init(arg0, arg1, arg2, arg3);
				return 0;
			}

			// Any other stack height falls through to this Lua error naming the method, for
			// example a dot call without the component or a call with an extra argument.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.GameEffectRollingNumber.Init");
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
			// Casting both operands to UnityEngine.Object routes the comparison through Unity's
			// overloaded ==, which treats destroyed objects as equal to null.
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
	private static int get_preGain(System.IntPtr L)
	{
		object obj = null;

		try
		{
			// obj is kept outside the try so the catch can pass it along with the nil-index
			// message. A nil slot 1 leaves it null, and the field read then throws.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long ret = ((Fish.GameEffectRollingNumber)obj).preGain;
			// preGain is a long, so it uses the 64-bit push; a double-based Lua number would lose
			// integer precision above 2^53.
			LuaInterface.LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index preGain on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_gain(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long ret = ((Fish.GameEffectRollingNumber)obj).gain;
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
			float ret = ((Fish.GameEffectRollingNumber)obj).rollTime;
			// The float is widened to a double on push, so reading it back is exact.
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
			bool ret = ((Fish.GameEffectRollingNumber)obj).isRollingEndFlash;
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
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.GameEffectRollingNumber)obj).text;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_preGain(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectRollingNumber self = (Fish.GameEffectRollingNumber)obj;
			// tolua_checkint64 reads the full 64-bit value from slot 2, matching the 64-bit push
			// in get_preGain.
			long v = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			self.preGain = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index preGain on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_gain(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectRollingNumber self = (Fish.GameEffectRollingNumber)obj;
			// Same 64-bit read as preGain. Writing gain here does not touch preGain.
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
			Fish.GameEffectRollingNumber self = (Fish.GameEffectRollingNumber)obj;
			// The Lua double is narrowed to float, so 0.1 is stored as about 0.100000001.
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
			Fish.GameEffectRollingNumber self = (Fish.GameEffectRollingNumber)obj;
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
			Fish.GameEffectRollingNumber self = (Fish.GameEffectRollingNumber)obj;
			// CheckObject verifies that slot 2 holds a Text before the field is replaced.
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
