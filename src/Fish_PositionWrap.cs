/// <summary>
/// Exposes the static members of Fish.Position to Lua scripts through ToLua. Register builds one
/// Lua class table and binds each Lua-side function or property name to a static callback in this
/// class. Each callback checks the argument count on the Lua stack, reads and converts the
/// arguments, calls the matching Fish.Position member, pushes any result, and returns how many
/// values it pushed. Every callback wraps its work in try/catch and hands any C# exception to
/// toluaL_exception, so it surfaces in Lua as an error. The eight size values are read and written
/// directly as static state of Fish.Position, with one getter and one setter each.
/// </summary>
public class Fish_PositionWrap {
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass, because they
	/// attach their names to the class table that BeginClass opened.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		// Opens the Lua class table for Fish.Position with System.Object as its base type; the
		// names registered below become members of that table.
		L.BeginClass(typeof(Fish.Position), typeof(System.Object), null);
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("GetSeatPositionUI", new LuaInterface.LuaCSFunction(GetSeatPositionUI));
		L.RegFunction("GetSeatPositionView", new LuaInterface.LuaCSFunction(GetSeatPositionView));
		L.RegFunction("GetBatteryPositionUI", new LuaInterface.LuaCSFunction(GetBatteryPositionUI));
		L.RegFunction("GetFirePositionUI", new LuaInterface.LuaCSFunction(GetFirePositionUI));
		L.RegFunction("GetFirePositionView", new LuaInterface.LuaCSFunction(GetFirePositionView));
		L.RegFunction("GetCannonPositionUI", new LuaInterface.LuaCSFunction(GetCannonPositionUI));
		L.RegFunction("GetSwingPositionUI", new LuaInterface.LuaCSFunction(GetSwingPositionUI));
		L.RegFunction("GetPropertyPositionUI", new LuaInterface.LuaCSFunction(GetPropertyPositionUI));
		L.RegFunction("GetWaittiongPanelPositionUI", new LuaInterface.LuaCSFunction(GetWaittiongPanelPositionUI));
		L.RegFunction("GetBossScorePanelPositionUI", new LuaInterface.LuaCSFunction(GetBossScorePanelPositionUI));
		// These coordinate conversions all take one Vector2 from Lua and return one Vector2.
		L.RegFunction("Screen2UI", new LuaInterface.LuaCSFunction(Screen2UI));
		L.RegFunction("Screen2View", new LuaInterface.LuaCSFunction(Screen2View));
		L.RegFunction("View2UI", new LuaInterface.LuaCSFunction(View2UI));
		L.RegFunction("View2Screen", new LuaInterface.LuaCSFunction(View2Screen));
		L.RegFunction("UI2Screen", new LuaInterface.LuaCSFunction(UI2Screen));
		L.RegFunction("UI2View", new LuaInterface.LuaCSFunction(UI2View));
		L.RegFunction("Design2View", new LuaInterface.LuaCSFunction(Design2View));
		L.RegFunction("View2Design", new LuaInterface.LuaCSFunction(View2Design));
		// GetRelativeSeat and GetSeatIdByRelativeSeat take and return integers rather than
		// vectors.
		L.RegFunction("GetRelativeSeat", new LuaInterface.LuaCSFunction(GetRelativeSeat));
		L.RegFunction("GetSeatIdByRelativeSeat", new LuaInterface.LuaCSFunction(GetSeatIdByRelativeSeat));
		L.RegFunction("ConvertPtUI", new LuaInterface.LuaCSFunction(ConvertPtUI));
		L.RegFunction("ConvertPtView", new LuaInterface.LuaCSFunction(ConvertPtView));
		L.RegFunction("Value2PercentUI", new LuaInterface.LuaCSFunction(Value2PercentUI));
		L.RegFunction("Percent2ValueUI", new LuaInterface.LuaCSFunction(Percent2ValueUI));
		L.RegFunction("CheckInScreenView", new LuaInterface.LuaCSFunction(CheckInScreenView));
		L.RegFunction("CheckInScreenViewPerspective", new LuaInterface.LuaCSFunction(CheckInScreenViewPerspective));
		L.RegFunction("GetCollisionEdgePosView", new LuaInterface.LuaCSFunction(GetCollisionEdgePosView));
		// Lua creates instances with Fish.Position.New(), which routes to _CreateFish_Position.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_Position));
		// __tostring makes Lua's tostring() on a Fish.Position object use ToLua's generic string
		// conversion.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so reading Fish.Position.uiWidth in Lua calls
		// get_uiWidth and assigning to it calls set_uiWidth; the same holds for the seven
		// variables below.
		L.RegVar("uiWidth", new LuaInterface.LuaCSFunction(get_uiWidth), new LuaInterface.LuaCSFunction(set_uiWidth));
		L.RegVar("uiHeight", new LuaInterface.LuaCSFunction(get_uiHeight), new LuaInterface.LuaCSFunction(set_uiHeight));
		L.RegVar("viewWidth", new LuaInterface.LuaCSFunction(get_viewWidth), new LuaInterface.LuaCSFunction(set_viewWidth));
		L.RegVar("viewHeight", new LuaInterface.LuaCSFunction(get_viewHeight), new LuaInterface.LuaCSFunction(set_viewHeight));
		L.RegVar("halfUIWidth", new LuaInterface.LuaCSFunction(get_halfUIWidth), new LuaInterface.LuaCSFunction(set_halfUIWidth));
		L.RegVar("halfUIHeight", new LuaInterface.LuaCSFunction(get_halfUIHeight), new LuaInterface.LuaCSFunction(set_halfUIHeight));
		L.RegVar("halfViewWidth", new LuaInterface.LuaCSFunction(get_halfViewWidth), new LuaInterface.LuaCSFunction(set_halfViewWidth));
		L.RegVar("halfViewHeight", new LuaInterface.LuaCSFunction(get_halfViewHeight), new LuaInterface.LuaCSFunction(set_halfViewHeight));
		// Closes the class table; names registered after this call would not belong to
		// Fish.Position.
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a callback that native Lua code may call directly,
	/// which ahead-of-time compiled platforms need in order to call back into managed code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_Position(System.IntPtr L) {
		try {
			// lua_gettop gives the number of arguments Lua passed, since this callback's stack
			// holds only those arguments.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is bound, so New() with any argument at all
			// reaches the luaL_throw branch instead.
			if (count == 0) {
				Fish.Position obj = new Fish.Position();
				// The new object is pushed onto the Lua stack, and returning 1 tells Lua that one
				// result was left there.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				// luaL_throw raises a Lua error with this message; its return value is only
				// returned to satisfy the int signature.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Position.New");
			}
		}
		catch(System.Exception e) {
			// Converts the C# exception into a Lua error so it does not propagate across the
			// native call boundary.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L) {
		try {
            // 参数为0
            LuaInterface.ToLua.CheckArgsCount(L, 0);
            // 调用方法
            Fish.Position.Init();
			// Returns 0 because Init produces no value for Lua.
			return 0;
		}
        // 捕获异常
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSeatPositionUI(System.IntPtr L) {
		try {
			// CheckArgsCount raises a Lua error unless exactly one argument was passed, so both
			// f(1, 2) and f() fail here.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber raises a Lua error for a non-numeric argument; the double is then
			// cast to Int32, which truncates toward zero, so 2.7 becomes seat 2 and -2.7 becomes
			// -2.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetSeatPositionUI(arg0);
			// The Vector2 result is pushed through ToLua's Vector2 conversion, and returning 1
			// reports one result.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSeatPositionView(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The same integer reading as GetSeatPositionUI applies, so fractional seat numbers
			// are truncated here too.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetSeatPositionView(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBatteryPositionUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Same single-integer pattern: a wrong argument count or a non-number raises a Lua
			// error before Fish.Position is called.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetBatteryPositionUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFirePositionUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetFirePositionUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFirePositionView(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// GetFirePositionView shares its integer argument handling with GetFirePositionUI and
			// differs only in the static method it calls.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetFirePositionView(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCannonPositionUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetCannonPositionUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSwingPositionUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The integer cast truncates here as well, so callers should pass whole seat numbers
			// to get the position they expect.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetSwingPositionUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPropertyPositionUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetPropertyPositionUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetWaittiongPanelPositionUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The method name is registered and called with the same spelling on both sides, so
			// Lua scripts must use GetWaittiongPanelPositionUI exactly as written.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector2 o = Fish.Position.GetWaittiongPanelPositionUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBossScorePanelPositionUI(System.IntPtr L) {
		try {
			// Unlike the other panel and seat getters, this one takes no argument, so passing a
			// seat number raises a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UnityEngine.Vector2 o = Fish.Position.GetBossScorePanelPositionUI();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Screen2UI(System.IntPtr L) {
		try {
			// From here the conversion functions read a Vector2 instead of a number; the count
			// check still requires exactly one argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// ToVector2 reads stack slot 1 as a Vector2 value from Lua, not as a plain number.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.Screen2UI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Screen2View(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Screen2View, like Screen2UI above, returns a new Vector2 that is pushed back to Lua.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.Screen2View(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int View2UI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.View2UI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int View2Screen(System.IntPtr L) {
		try {
			// View2Screen follows the same one-Vector2-in, one-Vector2-out pattern as the other
			// conversions.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.View2Screen(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UI2Screen(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.UI2Screen(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UI2View(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.UI2View(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Design2View(System.IntPtr L) {
		try {
			// Design2View and View2Design below share this pattern, each converting one Vector2
			// argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.Design2View(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int View2Design(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.View2Design(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRelativeSeat(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The seat number is truncated to Int32 in the same way as in the position getters.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = Fish.Position.GetRelativeSeat(arg0);
			// The Int32 result is pushed with lua_pushinteger, so Lua receives an integer rather
			// than a Vector2.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSeatIdByRelativeSeat(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The argument is read and truncated like GetRelativeSeat's, and the Int32 result is
			// again pushed as a Lua integer.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = Fish.Position.GetSeatIdByRelativeSeat(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ConvertPtUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// ConvertPtUI and ConvertPtView below both take a single Vector2 and return a Vector2.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.ConvertPtUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ConvertPtView(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.ConvertPtView(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Value2PercentUI(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Value2PercentUI takes its input as one Vector2, while Percent2ValueUI below takes
			// two separate numbers.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 o = Fish.Position.Value2PercentUI(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Percent2ValueUI(System.IntPtr L) {
		try {
			// Exactly two numeric arguments are required, for example Percent2ValueUI(0.5, 0.25);
			// passing a single Vector2 instead fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Each Lua number is a double and is narrowed to float here, so very precise values
			// lose digits before the call.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector2 o = Fish.Position.Percent2ValueUI(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CheckInScreenView(System.IntPtr L) {
		try {
			// This function has two C# overloads, so the argument count picks one instead of a
			// fixed CheckArgsCount.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// One argument calls the single-Vector2 overload of CheckInScreenView.
			if (count == 1) {
				UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
				System.Boolean o = Fish.Position.CheckInScreenView(arg0);
				// The bool result reaches Lua as true or false through lua_pushboolean.
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2) {
				UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
				UnityEngine.Vector2 arg1 = LuaInterface.ToLua.ToVector2(L, 2);
				System.Boolean o = Fish.Position.CheckInScreenView(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else {
				// Any other count, including zero or three arguments, raises this Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Position.CheckInScreenView");
			}
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CheckInScreenViewPerspective(System.IntPtr L) {
		try {
			// CheckInScreenViewPerspective has only one form, so it keeps the strict one-argument
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			System.Boolean o = Fish.Position.CheckInScreenViewPerspective(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCollisionEdgePosView(System.IntPtr L) {
		try {
			// Both arguments are Vector2 values, and exactly two are required.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 1);
			UnityEngine.Vector2 arg1 = LuaInterface.ToLua.ToVector2(L, 2);
			// The two vectors are passed in the same order Lua supplied them.
			UnityEngine.Vector2 o = Fish.Position.GetCollisionEdgePosView(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiWidth(System.IntPtr L) {
		try {
			// Getters do not check the stack; they push the current static value as a Lua number,
			// widened from float to double.
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.uiWidth);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiHeight(System.IntPtr L) {
		try {
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.uiHeight);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_viewWidth(System.IntPtr L) {
		try {
			// viewWidth is read fresh on each access, so Lua sees any change made on the C# side
			// immediately.
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.viewWidth);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_viewHeight(System.IntPtr L) {
		try {
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.viewHeight);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_halfUIWidth(System.IntPtr L) {
		try {
			// halfUIWidth is fetched as its own member here and is not computed from uiWidth.
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.halfUIWidth);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_halfUIHeight(System.IntPtr L) {
		try {
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.halfUIHeight);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_halfViewWidth(System.IntPtr L) {
		try {
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.halfViewWidth);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_halfViewHeight(System.IntPtr L) {
		try {
			// Same as the getters above: no argument is read, and exactly one value is returned.
			LuaInterface.LuaDLL.lua_pushnumber(L, Fish.Position.halfViewHeight);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiWidth(System.IntPtr L) {
		try {
			// The assigned value is read from stack slot 2, and slot 1 is not touched; a
			// non-numeric value raises a Lua error, and the double is narrowed to float.
			Fish.Position.uiWidth = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Returns 0 because an assignment yields no value to Lua.
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiHeight(System.IntPtr L) {
		try {
			// Writes only uiHeight; nothing in this setter changes halfUIHeight or any other size
			// member.
			Fish.Position.uiHeight = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_viewWidth(System.IntPtr L) {
		try {
			// viewWidth is assigned on its own, in the same way as uiWidth.
			Fish.Position.viewWidth = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_viewHeight(System.IntPtr L) {
		try {
			Fish.Position.viewHeight = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_halfUIWidth(System.IntPtr L) {
		try {
			// This setter writes halfUIWidth alone and does not derive it from uiWidth or update
			// uiWidth from it.
			Fish.Position.halfUIWidth = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_halfUIHeight(System.IntPtr L) {
		try {
			Fish.Position.halfUIHeight = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_halfViewWidth(System.IntPtr L) {
		try {
			// Writes halfViewWidth only, with the value taken from stack slot 2 like the other
			// setters.
			Fish.Position.halfViewWidth = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_halfViewHeight(System.IntPtr L) {
		try {
			// halfViewHeight follows the same rule: the new value is narrowed to float, and a
			// non-numeric value raises a Lua error.
			Fish.Position.halfViewHeight = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
