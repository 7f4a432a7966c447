/// <summary>
/// Exposes Fish.AutoFire to Lua scripts through the tolua runtime. Register declares the Lua class
/// and binds each name to one of the static callbacks below. Each callback reads its arguments from
/// the Lua stack, forwards them to an AutoFire instance or its static members, pushes any result
/// and returns how many values it pushed. Instance field accessors take the object from stack slot
/// 1 and a new value from slot 2, while the static setter reads only slot 2. Every callback turns a
/// managed exception into a Lua error instead of letting it cross into native code.
/// </summary>
public class Fish_AutoFireWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class definition that EndClass closes, and every RegFunction and
		// RegVar call for the class must sit between them; typeof(object) as the base links this
		// class to no other script-side class.
		L.BeginClass(typeof(Fish.AutoFire), typeof(object), null);
		L.RegFunction("StopAutoFire", StopAutoFire);
		L.RegFunction("CheckAutoFire", CheckAutoFire);
		L.RegFunction("New", _CreateFish_AutoFire);
		// __tostring lets Lua's tostring format the wrapped object through tolua's shared
		// formatter.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("inst", get_inst, set_inst);
		L.RegVar("leftTime", get_leftTime, set_leftTime);
		L.RegVar("isAutoFire", get_isAutoFire, set_isAutoFire);
		L.RegVar("isAutoLock", get_isAutoLock, set_isAutoLock);
		L.RegVar("isAutoFury", get_isAutoFury, set_isAutoFury);
		L.RegVar("autoMode", get_autoMode, set_autoMode);
		L.RegVar("defaultLock", get_defaultLock, set_defaultLock);
		L.RegVar("defaultFury", get_defaultFury, set_defaultFury);
		L.RegVar("autoLockNum", get_autoLockNum, set_autoLockNum);
		L.RegVar("autoFuryNum", get_autoFuryNum, set_autoFuryNum);
		// Inst is registered with a null setter, so Lua can read it but not assign it, unlike the
		// static field inst registered above.
		L.RegVar("Inst", get_Inst, null);
		L.EndClass();
	}

	/// <summary>
	/// Lua-side constructor AutoFire.New accepts only an empty argument list, so a call such as
	/// New(1) raises a Lua error; on success the new object is the single value returned to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateFish_AutoFire(System.IntPtr L)
	{
		try
		{
			if (LuaInterface.LuaDLL.lua_gettop(L) == 0)
			{
				Fish.AutoFire obj = new Fish.AutoFire();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.AutoFire.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lets Lua call StopAutoFire with or without its boolean: obj:StopAutoFire() passes true,
	/// obj:StopAutoFire(false) passes false, and any other argument count raises a Lua error. The
	/// colon call syntax puts self in slot 1, so both counts include it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopAutoFire(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				Fish.AutoFire obj = (Fish.AutoFire)LuaInterface.ToLua.CheckObject<Fish.AutoFire>(L, 1);
				obj.StopAutoFire(true);
				return 0;
			}
			else if (count == 2)
			{
				Fish.AutoFire obj = (Fish.AutoFire)LuaInterface.ToLua.CheckObject<Fish.AutoFire>(L, 1);
				// luaL_checkboolean raises a Lua error when slot 2 is not a boolean, so passing
				// nil is rejected rather than read as false.
				bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				obj.StopAutoFire(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.AutoFire.StopAutoFire");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckArgsCount rejects anything but the lone self argument before the object is fetched, so
	/// obj:CheckAutoFire(x) fails without reaching AutoFire.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckAutoFire(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.AutoFire obj = (Fish.AutoFire)LuaInterface.ToLua.CheckObject<Fish.AutoFire>(L, 1);
			obj.CheckAutoFire();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static getter that pushes the shared AutoFire.inst. No receiver is read from the stack, and
	/// PushObject hands a null reference to Lua as nil.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_inst(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushObject(L, Fish.AutoFire.inst);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Instance getters all take this shape. Slot 1 is read with ToObject rather than CheckObject
	/// and then cast, so a nil receiver becomes null and the field access throws. obj is declared
	/// before the try so the catch can pass it, together with the nil-index message, to
	/// toluaL_exception.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_leftTime(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			System.Int64 ret = o.leftTime;
			// The 64-bit value goes through tolua's int64 push rather than as a plain Lua number,
			// so values above 2^53, beyond a double's exact integer range, keep every digit.
			LuaInterface.LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index leftTime on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isAutoFire(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			bool ret = o.isAutoFire;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAutoFire on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isAutoLock(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			bool ret = o.isAutoLock;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAutoLock on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isAutoFury(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			bool ret = o.isAutoFury;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAutoFury on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_autoMode(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			// autoMode is an enum, so it is pushed with the general ToLua.Push overload instead of
			// lua_pushinteger like the int fields below.
			Fish.AutoFire.AutoMode ret = o.autoMode;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoMode on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_defaultLock(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			int ret = o.defaultLock;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultLock on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_defaultFury(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			int ret = o.defaultFury;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultFury on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_autoLockNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			int ret = o.autoLockNum;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoLockNum on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_autoFuryNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.AutoFire o = (Fish.AutoFire)obj;
			int ret = o.autoFuryNum;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoFuryNum on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Inst(System.IntPtr L)
	{
		try
		{
			// Inst is read on every access, so Lua sees whatever the property returns at that
			// moment.
			LuaInterface.ToLua.PushObject(L, Fish.AutoFire.Inst);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static setter: the assigned value arrives in slot 2 and slot 1 is never read. CheckObject
	/// raises a Lua error when the value is not an AutoFire.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_inst(System.IntPtr L)
	{
		try
		{
			Fish.AutoFire.inst = (Fish.AutoFire)LuaInterface.ToLua.CheckObject<Fish.AutoFire>(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Instance setters follow the getters' pattern. The receiver in slot 1 is fetched unchecked,
	/// the new value in slot 2 is type-checked, and the field is assigned only after both reads
	/// succeed, so a value of the wrong type leaves the field unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_leftTime(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			// tolua_checkint64 reads slot 2 as a 64-bit integer, matching the int64 push in
			// get_leftTime.
			System.Int64 arg0 = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			o.leftTime = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index leftTime on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isAutoFire(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.isAutoFire = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAutoFire on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isAutoLock(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.isAutoLock = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAutoLock on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isAutoFury(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.isAutoFury = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAutoFury on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_autoMode(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			// Slot 2 is checked against the AutoMode type and unboxed, and a value of any other
			// type raises a Lua error.
			Fish.AutoFire.AutoMode arg0 = (Fish.AutoFire.AutoMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Fish.AutoFire.AutoMode));
			o.autoMode = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoMode on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_defaultLock(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			// luaL_checknumber yields a double and the cast truncates toward zero, so assigning
			// 3.9 stores 3 and -2.5 stores -2. The same conversion applies to defaultFury,
			// autoLockNum and autoFuryNum below.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			o.defaultLock = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultLock on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_defaultFury(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			o.defaultFury = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultFury on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_autoLockNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			o.autoLockNum = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoLockNum on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_autoFuryNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.AutoFire o = (Fish.AutoFire)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			o.autoFuryNum = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index autoFuryNum on a nil value");
		}
	}
}
