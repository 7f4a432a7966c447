/// <summary>
/// Exposes the static helpers of Fish.LuaUtils, one static flag and an equality metamethod to Lua
/// scripts through ToLua. Register runs against a LuaState: it opens a class table for
/// Fish.LuaUtils on top of MonoBehaviour's bindings, binds each Lua name to a static callback in
/// this class, and then closes that table. Each callback reads its arguments from the Lua stack by
/// position, converts them to C# types, calls the matching Fish.LuaUtils member, pushes any result
/// and returns how many values it pushed. Methods with several C# overloads pick one by argument
/// count, and exceptions are turned into Lua errors instead of escaping into native code.
/// </summary>
public class Fish_LuaUtilsWrap
{
	/// <summary>
	/// Must run while the LuaState is being set up, before any script uses Fish.LuaUtils; only the
	/// names listed here are visible from Lua.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming MonoBehaviour as the base lets Lua reach inherited bindings through Fish.LuaUtils
		// values. BeginClass must come before every RegFunction and RegVar below, because those
		// add entries to the class it opens.
		L.BeginClass(typeof(Fish.LuaUtils), typeof(UnityEngine.MonoBehaviour), null);
		// Each RegFunction pairs a Lua-side name with a static callback of the LuaCSFunction
		// shape; the Lua name and the C# method name match throughout this list.
		L.RegFunction("IsDestroy", IsDestroy);
		L.RegFunction("IsInvestNewUser", IsInvestNewUser);
		L.RegFunction("IsFromFishGame", IsFromFishGame);
		L.RegFunction("GetFireGunLevel", GetFireGunLevel);
		L.RegFunction("SetPlayerPrefsInt", SetPlayerPrefsInt);
		L.RegFunction("GetPlayerPrefsInt", GetPlayerPrefsInt);
		L.RegFunction("BindButton", BindButton);
		L.RegFunction("GetItemCount", GetItemCount);
		L.RegFunction("CalcCountdown", CalcCountdown);
		L.RegFunction("CalcWeekLeft", CalcWeekLeft);
		L.RegFunction("CalcDayLeft", CalcDayLeft);
		L.RegFunction("SetLayer", SetLayer);
		L.RegFunction("DecodeBase64", DecodeBase64);
		L.RegFunction("GetWarcraftTipSign", GetWarcraftTipSign);
		L.RegFunction("CalcLeftTime", CalcLeftTime);
		L.RegFunction("CopyToClipboard", CopyToClipboard);
		L.RegFunction("AddComponent", AddComponent);
		L.RegFunction("RemoveComponent", RemoveComponent);
		L.RegFunction("GetComponentInChildren", GetComponentInChildren);
		L.RegFunction("Convert2UINode", Convert2UINode);
		L.RegFunction("ListenEvent", ListenEvent);
		L.RegFunction("IgnoreEvent", IgnoreEvent);
		L.RegFunction("TriggerEvent", TriggerEvent);
		L.RegFunction("ListenMessage", ListenMessage);
		L.RegFunction("IgnoreMessage", IgnoreMessage);
		L.RegFunction("InitBundle", InitBundle);
		L.RegFunction("DoFile", DoFile);
		L.RegFunction("HasTable", HasTable);
		L.RegFunction("GetTable", GetTable);
		L.RegFunction("RemoveTable", RemoveTable);
		L.RegFunction("Call", Call);
		L.RegFunction("Reset", Reset);
		L.RegFunction("Buy", Buy);
		L.RegFunction("BuyFishCoin", BuyFishCoin);
		L.RegFunction("BuyPeach", BuyPeach);
		L.RegFunction("LuckyStrikeDraw", LuckyStrikeDraw);
		L.RegFunction("LuckyStrikeBox", LuckyStrikeBox);
		L.RegFunction("ThemeSetRemind", ThemeSetRemind);
		L.RegFunction("ThemeGet", ThemeGet);
		L.RegFunction("ThemeExchange", ThemeExchange);
		L.RegFunction("BaicaishenPut", BaicaishenPut);
		L.RegFunction("GotoVIP", GotoVIP);
		L.RegFunction("JumpToNewDice", JumpToNewDice);
		L.RegFunction("JumpToWarcraftFreeCoinRoulette", JumpToWarcraftFreeCoinRoulette);
		// __eq is the Lua metamethod behind the == operator, so comparing two bound objects in Lua
		// runs op_Equality below.
		L.RegFunction("__eq", op_Equality);
		// __tostring uses ToLua's shared helper, so tostring() on a bound value needs no callback
		// of its own here.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Makes isLuckyStrikeDraw a readable and writable field in Lua; each read calls the getter
		// and each assignment calls the setter at the end of this class.
		L.RegVar("isLuckyStrikeDraw", get_isLuckyStrikeDraw, set_isLuckyStrikeDraw);
		// Ends the class opened by BeginClass, so it has to stay after every registration above.
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method through a function pointer, which
	/// ahead-of-time compiled platforms need for callbacks from native code. The int result is the
	/// number of values left on the Lua stack for the caller.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsDestroy(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly one argument was passed, so extra
			// trailing values are rejected instead of ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The argument must be a UnityEngine.Object; any other Lua value raises an error
			// before Fish.LuaUtils.IsDestroy runs.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.CheckObject<UnityEngine.Object>(L, 1);
			bool o = Fish.LuaUtils.IsDestroy(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so the Lua caller receives exactly one return value.
			return 1;
		}
		catch(System.Exception e)
		{
			// toluaL_exception turns the managed exception into a Lua error, so the exception
			// never unwinds through native Lua frames. Every callback in this class ends with the
			// same catch.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsInvestNewUser(System.IntPtr L)
	{
		try
		{
			// Zero arguments are required; passing any value, even nil, fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			bool o = Fish.LuaUtils.IsInvestNewUser();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsFromFishGame(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			bool o = Fish.LuaUtils.IsFromFishGame();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFireGunLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			int o = Fish.LuaUtils.GetFireGunLevel();
			// The int result is pushed with lua_pushinteger, so Lua gets a whole number.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPlayerPrefsInt(System.IntPtr L)
	{
		try
		{
			// Both the key and the integer must be present; a missing second argument fails here
			// rather than in the C# call.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// luaL_checknumber yields a double and the cast drops the fractional part toward zero:
			// 3.9 becomes 3 and -2.5 becomes -2. Every int argument in this class is read this
			// way.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Fish.LuaUtils.SetPlayerPrefsInt(arg0, arg1);
			// Returning 0 tells Lua the call has no results.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlayerPrefsInt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// Same truncating conversion as in SetPlayerPrefsInt, so the second argument arrives
			// as a whole number.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int o = Fish.LuaUtils.GetPlayerPrefsInt(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BindButton(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed; it chooses between the three- and
			// four-parameter overloads, and any other count reaches the error branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				// The first argument must be a GameObject; CheckObject raises a Lua error for
				// anything else before the C# method runs.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				// CheckLuaFunction requires a Lua function value and wraps it as a LuaFunction the
				// C# side can hold and call later.
				LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
				Fish.LuaUtils.BindButton(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
				// ToVarObject accepts any Lua value and converts it to a C# object, so this extra
				// argument is not type-checked here.
				object arg3 = LuaInterface.ToLua.ToVarObject(L, 4);
				Fish.LuaUtils.BindButton(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.LuaUtils.BindButton");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetItemCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			// GetItemCount returns a double, and lua_pushnumber passes it to Lua unchanged,
			// fractions included.
			double o = Fish.LuaUtils.GetItemCount(arg0);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CalcCountdown(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The string argument is handed to Fish.LuaUtils.CalcCountdown as is; whatever format
			// it must have is checked there, not here.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Fish.LuaUtils.CalcCountdown(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CalcWeekLeft(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The second argument is truncated to an int before CalcWeekLeft sees it, for example
			// 2.5 arrives as 2.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string o = Fish.LuaUtils.CalcWeekLeft(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CalcDayLeft(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// Same two-argument shape as CalcWeekLeft: a string followed by a number truncated to
			// int.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string o = Fish.LuaUtils.CalcDayLeft(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLayer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The first argument must be a Transform, not a GameObject, unlike most methods in
			// this class.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Fish.LuaUtils.SetLayer(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DecodeBase64(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			byte[] o = Fish.LuaUtils.DecodeBase64(arg0);
			// The byte array goes back through ToLua's generic Push, so the Lua caller gets
			// whatever ToLua produces for byte[].
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetWarcraftTipSign(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The boolean result from the string lookup is pushed as a Lua boolean.
			bool o = Fish.LuaUtils.GetWarcraftTipSign(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CalcLeftTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = Fish.LuaUtils.CalcLeftTime(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CopyToClipboard(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Exactly one string is required; nothing is returned to Lua.
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Fish.LuaUtils.CopyToClipboard(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddComponent(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The component type is given by name in the second argument, and the added Component
			// is pushed back to Lua.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.Component o = Fish.LuaUtils.AddComponent(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveComponent(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Takes the same GameObject and name pair as AddComponent but returns nothing.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Fish.LuaUtils.RemoveComponent(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetComponentInChildren(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Branch order matters. Both two-argument forms are told apart by checking the runtime
			// types of arguments 1 and 2, and the static (Transform, string) form is tried first.
			// A two-argument call matching neither form falls through to the error branch, because
			// 3 is the only other accepted count.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Transform, string>(L, 1))
			{
				// ToObject and ToString are used without checks because CheckTypes has already
				// confirmed both types.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 1);
				string arg0 = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Component o = Fish.LuaUtils.GetComponentInChildren(obj, arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<Fish.LuaUtils, System.Type>(L, 1))
			{
				Fish.LuaUtils obj = (Fish.LuaUtils)LuaInterface.ToLua.ToObject(L, 1);
				System.Type arg0 = (System.Type)LuaInterface.ToLua.ToObject(L, 2);
				// This is the instance overload that Fish.LuaUtils inherits as a Unity component,
				// so the search starts at obj itself and not at a passed Transform.
				UnityEngine.Component o = obj.GetComponentInChildren(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				// With three arguments the Check calls validate each value and raise a Lua error
				// on a mismatch; there is no fallback to the other forms.
				Fish.LuaUtils obj = (Fish.LuaUtils)LuaInterface.ToLua.CheckObject<Fish.LuaUtils>(L, 1);
				System.Type arg0 = LuaInterface.ToLua.CheckMonoType(L, 2);
				// The third argument becomes the extra boolean of Unity's
				// GetComponentInChildren(Type, bool) overload.
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				UnityEngine.Component o = obj.GetComponentInChildren(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.LuaUtils.GetComponentInChildren");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Convert2UINode(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// One to five arguments are accepted. Each count maps to the Convert2UINode overload
			// with that many parameters: a GameObject followed by count minus one booleans. For
			// example, four arguments pass the GameObject and three booleans.
			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				Fish.LuaUtils.Convert2UINode(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				// luaL_checkboolean needs a real Lua boolean in this position; any other value
				// raises an error.
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				Fish.LuaUtils.Convert2UINode(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				Fish.LuaUtils.Convert2UINode(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				Fish.LuaUtils.Convert2UINode(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				Fish.LuaUtils.Convert2UINode(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.LuaUtils.Convert2UINode");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ListenEvent(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The Lua function is passed to ListenEvent as a LuaFunction object.
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			Fish.LuaUtils.ListenEvent(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IgnoreEvent(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// One argument calls the name-only overload of IgnoreEvent, and two arguments also
			// pass the Lua function; any other count raises an error.
			if (count == 1)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				Fish.LuaUtils.IgnoreEvent(arg0);
				return 0;
			}
			else if (count == 2)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
				Fish.LuaUtils.IgnoreEvent(arg0, arg1);
				return 0;
			}
			else
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.LuaUtils.IgnoreEvent");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int TriggerEvent(System.IntPtr L)
	{
		try
		{
			// No fixed count is checked here. The first argument is the event name and every later
			// argument is packed into an object array. For TriggerEvent("e", 1, true), count is 3,
			// so ToParamsObject reads 2 values starting at index 2. With only the name, it is
			// asked for zero values.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			object[] arg1 = LuaInterface.ToLua.ToParamsObject(L, 2, count - 1);
			Fish.LuaUtils.TriggerEvent(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ListenMessage(System.IntPtr L)
	{
		try
		{
			// Takes the same name and function pair as ListenEvent, but registers through
			// ListenMessage.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			Fish.LuaUtils.ListenMessage(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IgnoreMessage(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Mirrors IgnoreEvent: one argument passes only the name, two add the Lua function.
			if (count == 1)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				Fish.LuaUtils.IgnoreMessage(arg0);
				return 0;
			}
			else if (count == 2)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
				Fish.LuaUtils.IgnoreMessage(arg0, arg1);
				return 0;
			}
			else
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.LuaUtils.IgnoreMessage");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitBundle(System.IntPtr L)
	{
		try
		{
			// No arguments are accepted, and nothing is pushed back.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Fish.LuaUtils.InitBundle();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The second argument must be a GameObject, and the string result of DoFile is
			// returned to Lua.
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			string o = Fish.LuaUtils.DoFile(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int HasTable(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// HasTable, GetTable and RemoveTable all take the same GameObject and string pair, so
			// a Lua caller can test, fetch and drop an entry with identical arguments.
			bool o = Fish.LuaUtils.HasTable(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTable(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaTable o = Fish.LuaUtils.GetTable(arg0, arg1);
			// The LuaTable result is pushed back onto the Lua stack through ToLua's Push.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveTable(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Fish.LuaUtils.RemoveTable(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Call(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The second argument can be any Lua value; ToVarObject converts it to a C# object
			// without a type check.
			object arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
			Fish.LuaUtils.Call(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		try
		{
			// Takes no arguments and returns nothing; calling it with any value fails the count
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Fish.LuaUtils.Reset();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Buy(System.IntPtr L)
	{
		try
		{
			// Four, five or six arguments select the Buy overload of that arity. Arguments 1, 3, 4
			// and 5 must be strings, and arguments 2 and 6 are numbers truncated to int.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				string arg2 = LuaInterface.ToLua.CheckString(L, 3);
				string arg3 = LuaInterface.ToLua.CheckString(L, 4);
				Fish.LuaUtils.Buy(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				string arg2 = LuaInterface.ToLua.CheckString(L, 3);
				string arg3 = LuaInterface.ToLua.CheckString(L, 4);
				string arg4 = LuaInterface.ToLua.CheckString(L, 5);
				Fish.LuaUtils.Buy(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				string arg2 = LuaInterface.ToLua.CheckString(L, 3);
				string arg3 = LuaInterface.ToLua.CheckString(L, 4);
				string arg4 = LuaInterface.ToLua.CheckString(L, 5);
				// Only the six-argument form has this trailing number, which is truncated to int
				// like argument 2.
				int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				Fish.LuaUtils.Buy(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.LuaUtils.Buy");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BuyFishCoin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both arguments are numbers truncated to int; BuyPeach below reads its arguments the
			// same way.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Fish.LuaUtils.BuyFishCoin(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BuyPeach(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Fish.LuaUtils.BuyPeach(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LuckyStrikeDraw(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// A single number truncated to int; LuckyStrikeBox, ThemeGet and ThemeExchange share
			// this one-integer shape.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Fish.LuaUtils.LuckyStrikeDraw(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LuckyStrikeBox(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Fish.LuaUtils.LuckyStrikeBox(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ThemeSetRemind(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			// The second argument must be a Lua boolean, after an integer first argument.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Fish.LuaUtils.ThemeSetRemind(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ThemeGet(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Fish.LuaUtils.ThemeGet(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ThemeExchange(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Fish.LuaUtils.ThemeExchange(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BaicaishenPut(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckNumberArray<int> turns the first argument into an int[] and raises a Lua error
			// when it cannot.
			int[] arg0 = LuaInterface.ToLua.CheckNumberArray<int>(L, 1);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Fish.LuaUtils.BaicaishenPut(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GotoVIP(System.IntPtr L)
	{
		try
		{
			// Takes no arguments and returns nothing to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Fish.LuaUtils.GotoVIP();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int JumpToNewDice(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both arguments are truncated to int; JumpToWarcraftFreeCoinRoulette below reads its
			// two numbers the same way.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Fish.LuaUtils.JumpToNewDice(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int JumpToWarcraftFreeCoinRoulette(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Fish.LuaUtils.JumpToWarcraftFreeCoinRoulette(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check here. If a value is not a UnityEngine.Object, the cast
			// throws, and the catch turns that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// The comparison uses UnityEngine.Object's overloaded ==, which is true for the same
			// object and also treats a destroyed object as equal to null.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isLuckyStrikeDraw(System.IntPtr L)
	{
		try
		{
			// The getter takes no arguments and pushes the static field's current value on each
			// read.
			LuaInterface.LuaDLL.lua_pushboolean(L, Fish.LuaUtils.isLuckyStrikeDraw);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isLuckyStrikeDraw(System.IntPtr L)
	{
		try
		{
			// The assigned value is read from stack index 2, not index 1. luaL_checkboolean raises
			// a Lua error when the value is not a boolean, so the field keeps its old value.
			Fish.LuaUtils.isLuckyStrikeDraw = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
