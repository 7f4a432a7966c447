/*
 * Exposes Fish.PropertyEvents to Lua: Register builds a class table with a no-argument
 * constructor, string conversion and two static string variables whose callbacks read or write the
 * C# static fields directly, so a value set on either side is seen by the other.
 */
using System;
using LuaInterface;

public class Fish_PropertyEventsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.PropertyEvents), typeof(object), null);
		L.RegFunction("New", new LuaCSFunction(_CreateFish_PropertyEvents));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("event_add_property", new LuaCSFunction(get_event_add_property), new LuaCSFunction(set_event_add_property));
		L.RegVar("event_add_property_lua", new LuaCSFunction(get_event_add_property_lua), new LuaCSFunction(set_event_add_property_lua));
		L.EndClass();
	}

	/// <summary>
	/// Every callback returns how many values it left on the Lua stack, and any C# exception is
	/// turned into a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_PropertyEvents(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only an argument-less call builds an instance; calling with a colon passes the class
			// table, making count 1 and reaching the error branch.
			if (count == 0)
			{
				Fish.PropertyEvents obj = new Fish.PropertyEvents();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.PropertyEvents.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_event_add_property(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, Fish.PropertyEvents.event_add_property);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_event_add_property_lua(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, Fish.PropertyEvents.event_add_property_lua);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_event_add_property(IntPtr L)
	{
		try
		{
			// The value comes from slot 2 and slot 1 is not read; if CheckString throws, the
			// assignment is skipped and the field keeps its old value.
			Fish.PropertyEvents.event_add_property = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_event_add_property_lua(IntPtr L)
	{
		try
		{
			Fish.PropertyEvents.event_add_property_lua = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
