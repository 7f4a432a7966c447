/*
 * Exposes Fish.Logic to Lua through tolua. Register binds a constructor, three static methods and
 * the static enterRoomId field. EnterRoom and EnterGameRoom choose a branch by Lua argument count
 * and fill omitted arguments with 0 and false. Every callback turns exceptions into Lua errors.
 */
using System;
using LuaInterface;

public class Fish_LogicWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Fish.Logic), typeof(System.Object), null);
		L.RegFunction("EnterRoom", EnterRoom);
		L.RegFunction("CanFire", CanFire);
		L.RegFunction("EnterGameRoom", EnterGameRoom);
		L.RegFunction("New", _CreateFish_Logic);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("enterRoomId", get_enterRoomId, set_enterRoomId);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFish_Logic(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is bound, so passing any argument to New raises a
			// Lua error.
			if (count == 0)
			{
				Fish.Logic obj = new Fish.Logic();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Fish.Logic.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnterRoom(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With no arguments, the room id defaults to 0 and the flag to false; with one
			// argument, only the id is supplied.
			if (count == 0)
			{
				Fish.Logic.EnterRoom(0, false);
				return 0;
			}
			else if (count == 1)
			{
				// luaL_checknumber returns a Lua number, and the int cast truncates toward zero,
				// so 3.7 becomes 3.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				Fish.Logic.EnterRoom(arg0, false);
				return 0;
			}
			else if (count == 2)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				Fish.Logic.EnterRoom(arg0, arg1);
				return 0;
			}
			else
			{
				// More than two arguments match no branch and raise a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Logic.EnterRoom");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanFire(IntPtr L)
	{
		try
		{
			// CanFire accepts no arguments and pushes one boolean result.
			ToLua.CheckArgsCount(L, 0);
			bool o = Fish.Logic.CanFire();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnterGameRoom(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Fish.Logic.EnterGameRoom(0, false);
				return 0;
			}
			else if (count == 1)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				Fish.Logic.EnterGameRoom(arg0, false);
				return 0;
			}
			else if (count == 2)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				Fish.Logic.EnterGameRoom(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Fish.Logic.EnterGameRoom");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enterRoomId(IntPtr L)
	{
		try
		{
			// This is a static field, so no receiver is read from the stack.
			LuaDLL.lua_pushinteger(L, Fish.Logic.enterRoomId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enterRoomId(IntPtr L)
	{
		try
		{
			// The value is taken from index 2, and index 1 is not read. It goes through the same
			// truncating int cast as the method arguments.
			Fish.Logic.enterRoomId = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
