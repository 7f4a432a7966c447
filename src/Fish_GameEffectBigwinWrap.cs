/*
 * Exposes a big-win effect component, which derives from MonoBehaviour, to Lua through the ToLua
 * binding layer. Register builds a class table that binds equality and tostring metamethods and
 * four fields as get/set properties. The getters and setters are static callbacks that read the
 * component from Lua stack slot 1, convert one value between Lua and C# types, and return how many
 * results they left on the stack. Each callback catches every exception and hands it to
 * toluaL_exception instead of letting it escape into native code.
 */
using LuaInterface;

public class Fish_GameEffectBigwinWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every registration between this call and EndClass goes into this class's table. The
		// second argument names MonoBehaviour as the base type the table is linked to.
		L.BeginClass(typeof(Fish.GameEffectBigwin), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so Lua reads and writes these fields as plain
		// properties, as in effect.gain = 500.
		L.RegVar("text", get_text, set_text);
		L.RegVar("gain", get_gain, set_gain);
		L.RegVar("evtId", get_evtId, set_evtId);
		L.RegVar("boxId", get_boxId, set_boxId);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object so Unity's overloaded == is used, and
			// under it a destroyed component compares equal to null. If an operand is not a
			// UnityEngine.Object, the cast throws and the catch reports it.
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
	private static int get_text(System.IntPtr L)
	{
		// Declared outside the try so the catch can pass the target to the error helper. It stays
		// null when slot 1 is nil, and the field read that follows then throws.
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.Text ret = ((Fish.GameEffectBigwin)obj).text;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_gain(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long ret = ((Fish.GameEffectBigwin)obj).gain;
			// gain is a long, so it goes through the 64-bit push rather than a Lua number. As a
			// double, a Lua number loses integer precision above 2^53.
			LuaInterface.LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index gain on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_evtId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.GameEffectBigwin)obj).evtId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index evtId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_boxId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.GameEffectBigwin)obj).boxId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index boxId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_text(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectBigwin self = (Fish.GameEffectBigwin)obj;
			// CheckObject verifies that slot 2 holds a Text before the field is overwritten, so a
			// value of the wrong type raises an error instead of being stored.
			UnityEngine.UI.Text v = (UnityEngine.UI.Text)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			self.text = v;
			return 0;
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
			Fish.GameEffectBigwin self = (Fish.GameEffectBigwin)obj;
			// Reads slot 2 as a full 64-bit integer, matching the 64-bit push used by get_gain.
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
	private static int set_evtId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectBigwin self = (Fish.GameEffectBigwin)obj;
			// luaL_checknumber returns a double and the cast truncates toward zero, so 7.9 sent
			// from Lua stores 7 in evtId.
			int v = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.evtId = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index evtId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_boxId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.GameEffectBigwin self = (Fish.GameEffectBigwin)obj;
			// Same truncation as evtId: -2.5 becomes -2.
			int v = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.boxId = v;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index boxId on a nil value");
		}
	}
}
