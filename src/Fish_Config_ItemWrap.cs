/// <summary>
/// Exposes Fish.Config.Item to Lua through the tolua runtime. Register builds the class table with
/// a zero-argument constructor, a __tostring handler and one getter/setter pair per field. Each
/// accessor is a static callback that Lua invokes with the receiver at stack slot 1. Getters read
/// the field and push one Lua value; setters check slot 2 for the field's type, assign it and push
/// nothing. Ints travel as Lua numbers, strings as Lua strings, and the two string-array fields go
/// through ToLua's array helpers. Every callback turns a thrown .NET exception into a Lua error
/// instead of letting it escape into native code.
/// </summary>
public class Fish_Config_ItemWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class definition. The RegFunction and RegVar calls below belong to it until
		// EndClass, so new members must be registered between these two calls. The second argument
		// registers System.Object as the base type.
		L.BeginClass(typeof(Fish.Config.Item), typeof(System.Object), null);
		// Lua scripts create an instance with Item.New(). The dot form matters: Item:New() passes
		// the class table as an extra argument, and the constructor rejects any argument count
		// other than zero.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFish_Config_Item));
		// Lets Lua's tostring() and print() render an Item through the shared ToLua handler rather
		// than one specific to this class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar binds a Lua field name to a getter and a setter. Reading item.itemId runs
		// get_itemId, and item.itemId = 5 runs set_itemId. Scripts use the string given here, not
		// the C# method name.
		L.RegVar("itemId", new LuaInterface.LuaCSFunction(get_itemId), new LuaInterface.LuaCSFunction(set_itemId));
		L.RegVar("skillId", new LuaInterface.LuaCSFunction(get_skillId), new LuaInterface.LuaCSFunction(set_skillId));
		L.RegVar("value", new LuaInterface.LuaCSFunction(get_value), new LuaInterface.LuaCSFunction(set_value));
		L.RegVar("maxNumber", new LuaInterface.LuaCSFunction(get_maxNumber), new LuaInterface.LuaCSFunction(set_maxNumber));
		L.RegVar("price", new LuaInterface.LuaCSFunction(get_price), new LuaInterface.LuaCSFunction(set_price));
		L.RegVar("icon", new LuaInterface.LuaCSFunction(get_icon), new LuaInterface.LuaCSFunction(set_icon));
		L.RegVar("bigIcon", new LuaInterface.LuaCSFunction(get_bigIcon), new LuaInterface.LuaCSFunction(set_bigIcon));
		L.RegVar("itemName", new LuaInterface.LuaCSFunction(get_itemName), new LuaInterface.LuaCSFunction(set_itemName));
		L.RegVar("itemDesc", new LuaInterface.LuaCSFunction(get_itemDesc), new LuaInterface.LuaCSFunction(set_itemDesc));
		L.RegVar("itemDesc2", new LuaInterface.LuaCSFunction(get_itemDesc2), new LuaInterface.LuaCSFunction(set_itemDesc2));
		// actions and actions2 are the only array fields. Their accessors move a whole string[] as
		// one value, so this class offers no per-element access.
		L.RegVar("actions", new LuaInterface.LuaCSFunction(get_actions), new LuaInterface.LuaCSFunction(set_actions));
		L.RegVar("actions2", new LuaInterface.LuaCSFunction(get_actions2), new LuaInterface.LuaCSFunction(set_actions2));
		// Each registration string matches the name of the field it wraps, so the snake_case names
		// appear unchanged on the Lua side.
		L.RegVar("trade_limit", new LuaInterface.LuaCSFunction(get_trade_limit), new LuaInterface.LuaCSFunction(set_trade_limit));
		L.RegVar("serve_id", new LuaInterface.LuaCSFunction(get_serve_id), new LuaInterface.LuaCSFunction(set_serve_id));
		L.RegVar("light_effect", new LuaInterface.LuaCSFunction(get_light_effect), new LuaInterface.LuaCSFunction(set_light_effect));
		L.RegVar("light_effect2", new LuaInterface.LuaCSFunction(get_light_effect2), new LuaInterface.LuaCSFunction(set_light_effect2));
		// Pairs with BeginClass above and ends the block of member registrations for Item.
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a callback handed to native Lua code, which ahead-of-time compiled
	/// runtimes need to expose a static method as a native function pointer. Every callback in this
	/// class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFish_Config_Item(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack for this call, which is the
			// number of arguments Lua passed to New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the zero-argument form is supported. It yields a fresh Item with whatever
			// values its parameterless constructor leaves.
			if (count == 0)
			{
				Fish.Config.Item obj = new Fish.Config.Item();
				// Leaves the new instance on the stack, and the return of 1 tells Lua that one
				// result was pushed.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument, as in New(1), reaches this branch and raises a Lua error with the
				// message below instead of returning an object.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Config.Item.New");
			}
		}
		catch(System.Exception e)
		{
			// Exceptions from the constructor become a Lua error here, so they never unwind
			// through the native Lua call frame.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_itemId(System.IntPtr L)
	{
		// Declared outside the try so the catch can pass the receiver to the error handler. It
		// stays null when ToObject itself throws; otherwise it holds whatever ToObject returned,
		// including null for a nil receiver.
		object obj = null;

		try
		{
			// Slot 1 holds the receiver (for item.itemId, that is item), and ToObject maps it back
			// to the C# object.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// The cast throws InvalidCastException when slot 1 holds some other C# type, and
			// reading a field through a null receiver throws NullReferenceException. Both end in
			// the catch below.
			int ret = ((Fish.Config.Item)obj).itemId;
			// Pushes a Lua integer, so a stored 42 reads as 42 in Lua with no fractional part.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			// Getters return 1 because exactly one value, the field, is left on the stack for the
			// caller.
			return 1;
		}
		catch(System.Exception e)
		{
			// The message names the field, so a script error points at the property that was read.
			// obj travels with the exception to the handler.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_skillId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.Config.Item)obj).skillId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index skillId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_value(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.Config.Item)obj).value;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index value on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_maxNumber(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.Config.Item)obj).maxNumber;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxNumber on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_price(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.Config.Item)obj).price;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index price on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_icon(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// String fields go through lua_pushstring, so the C# text arrives in Lua as a Lua
			// string.
			string ret = ((Fish.Config.Item)obj).icon;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index icon on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_bigIcon(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string ret = ((Fish.Config.Item)obj).bigIcon;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bigIcon on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_itemName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string ret = ((Fish.Config.Item)obj).itemName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemName on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_itemDesc(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string ret = ((Fish.Config.Item)obj).itemDesc;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemDesc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_itemDesc2(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string ret = ((Fish.Config.Item)obj).itemDesc2;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemDesc2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_actions(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string[] ret = ((Fish.Config.Item)obj).actions;
			// ToLua.Push takes the string[] as one value. The getter hands the array over as it
			// is, with no conversion of its own.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index actions on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_actions2(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string[] ret = ((Fish.Config.Item)obj).actions2;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index actions2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_trade_limit(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// trade_limit, serve_id and both light effects are ints and use the same integer push
			// as itemId.
			int ret = ((Fish.Config.Item)obj).trade_limit;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index trade_limit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_serve_id(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.Config.Item)obj).serve_id;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index serve_id on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_light_effect(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.Config.Item)obj).light_effect;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index light_effect on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_light_effect2(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((Fish.Config.Item)obj).light_effect2;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index light_effect2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_itemId(System.IntPtr L)
	{
		// Setters handle the receiver the same way as the getters: obj is kept outside the try for
		// the catch, and slot 1 is the object whose field is written.
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			// Slot 2 is the assigned value. luaL_checknumber raises a Lua error when it cannot be
			// read as a number. The (int) cast truncates toward zero, so item.itemId = 12.9 stores
			// 12 and -2.5 stores -2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.itemId = arg0;
			// Setters return 0 because an assignment gives no value back to Lua.
			return 0;
		}
		catch(System.Exception e)
		{
			// Reuses the getter's message, so a failed read and a failed write of itemId report
			// the same text.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_skillId(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.skillId = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index skillId on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_value(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.value = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index value on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_maxNumber(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.maxNumber = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxNumber on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_price(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.price = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index price on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_icon(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			// CheckString reads slot 2 as a string for the text fields. A value it rejects stops
			// the setter before the assignment runs, so icon keeps its old value.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.icon = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index icon on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_bigIcon(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.bigIcon = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bigIcon on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_itemName(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.itemName = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemName on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_itemDesc(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.itemDesc = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemDesc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_itemDesc2(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			self.itemDesc2 = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index itemDesc2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_actions(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			// CheckStringArray converts slot 2 into a string[] that replaces the whole actions
			// field. Elements are never updated one at a time here.
			string[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			self.actions = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index actions on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_actions2(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			string[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			self.actions2 = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index actions2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_trade_limit(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			// Uses the same truncating conversion as the other int setters, so trade_limit = 3.99
			// stores 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.trade_limit = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index trade_limit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_serve_id(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.serve_id = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index serve_id on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_light_effect(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.light_effect = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index light_effect on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_light_effect2(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.Config.Item self = (Fish.Config.Item)obj;
			// light_effect2 is written independently of light_effect; setting one leaves the other
			// unchanged.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			self.light_effect2 = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			// Any exception from reading slot 1, casting, or converting slot 2 ends here. Because
			// those steps all come before the assignment, the field keeps its previous value.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index light_effect2 on a nil value");
		}
	}
}
