/*
 * Binds the Fish.PushPushMove component to Lua. Register creates a class table based on
 * MonoBehaviour with four instance methods, Unity-aware equality, string conversion and a
 * getter/setter pair for each of fourteen public fields. Each callback takes the receiver from Lua
 * stack slot 1 and, where there is an argument or new value, reads it from slot 2, then returns
 * the number of values it pushed. Exceptions are caught in every callback and handed to
 * toluaL_exception; field callbacks also pass the receiver and a nil-receiver message. Register
 * must run before Lua code touches this class, since the table only exists once EndClass has been
 * reached.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class Fish_PushPushMoveWrap
{
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base type lets members not registered here be looked up on
		// the base class registration.
		L.BeginClass(typeof(Fish.PushPushMove), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("InitGame", new LuaCSFunction(InitGame));
		L.RegFunction("OnBeginDrag", new LuaCSFunction(OnBeginDrag));
		L.RegFunction("OnEndPoint", new LuaCSFunction(OnEndPoint));
		L.RegFunction("OnClick", new LuaCSFunction(OnClick));
		// Lua calls __eq only when both operands are userdata or tables, so comparing against nil
		// never reaches this function.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and setter so Lua reads and assignments of the field go
		// straight to the C# instance.
		L.RegVar("stones", new LuaCSFunction(get_stones), new LuaCSFunction(set_stones));
		L.RegVar("isEnding", new LuaCSFunction(get_isEnding), new LuaCSFunction(set_isEnding));
		L.RegVar("allowGame", new LuaCSFunction(get_allowGame), new LuaCSFunction(set_allowGame));
		L.RegVar("canvas", new LuaCSFunction(get_canvas), new LuaCSFunction(set_canvas));
		L.RegVar("role", new LuaCSFunction(get_role), new LuaCSFunction(set_role));
		L.RegVar("rewardFrame", new LuaCSFunction(get_rewardFrame), new LuaCSFunction(set_rewardFrame));
		L.RegVar("roleStone", new LuaCSFunction(get_roleStone), new LuaCSFunction(set_roleStone));
		L.RegVar("penguinGo", new LuaCSFunction(get_penguinGo), new LuaCSFunction(set_penguinGo));
		L.RegVar("stoneRoot", new LuaCSFunction(get_stoneRoot), new LuaCSFunction(set_stoneRoot));
		L.RegVar("roleAnimator", new LuaCSFunction(get_roleAnimator), new LuaCSFunction(set_roleAnimator));
		L.RegVar("progressIcon", new LuaCSFunction(get_progressIcon), new LuaCSFunction(set_progressIcon));
		// The name rewardFraneCost is kept exactly as the C# field spells it; renaming either side
		// breaks the lookup from Lua.
		L.RegVar("rewardFraneCost", new LuaCSFunction(get_rewardFraneCost), new LuaCSFunction(set_rewardFraneCost));
		L.RegVar("rewardFrameCost1", new LuaCSFunction(get_rewardFrameCost1), new LuaCSFunction(set_rewardFrameCost1));
		L.RegVar("rewardFrameCost3", new LuaCSFunction(get_rewardFrameCost3), new LuaCSFunction(set_rewardFrameCost3));
		L.EndClass();
	}

	/// <summary>
	/// Runs obj:InitGame() from Lua; CheckArgsCount(L, 1) means only the receiver may be passed, so
	/// calling with a dot and no object fails.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitGame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error when slot 1 is not a Fish.PushPushMove, so the method
			// is never called on a wrong type.
			Fish.PushPushMove obj = (Fish.PushPushMove)ToLua.CheckObject<Fish.PushPushMove>(L, 1);
			obj.InitGame();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnBeginDrag(IntPtr L)
	{
		try
		{
			// A count of 2 is the receiver plus the event data; Lua-side handlers must pass
			// exactly one argument.
			ToLua.CheckArgsCount(L, 2);
			Fish.PushPushMove obj = (Fish.PushPushMove)ToLua.CheckObject<Fish.PushPushMove>(L, 1);
			// The argument must be a BaseEventData or a subclass such as PointerEventData; any
			// other value throws before OnBeginDrag runs.
			UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEndPoint(IntPtr L)
	{
		try
		{
			// Same shape as OnBeginDrag: the receiver plus one event object, checked before the
			// call is made.
			ToLua.CheckArgsCount(L, 2);
			Fish.PushPushMove obj = (Fish.PushPushMove)ToLua.CheckObject<Fish.PushPushMove>(L, 1);
			UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
			obj.OnEndPoint(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnClick(IntPtr L)
	{
		try
		{
			// OnClick follows the same two-slot pattern, so a click forwarded from Lua without its
			// event data is rejected.
			ToLua.CheckArgsCount(L, 2);
			Fish.PushPushMove obj = (Fish.PushPushMove)ToLua.CheckObject<Fish.PushPushMove>(L, 1);
			UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
			obj.OnClick(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so either slot may hold nil; a value that is not a
			// UnityEngine.Object throws InvalidCastException and becomes a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so two references to one object compare
			// true and a destroyed object compares equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_stones(IntPtr L)
	{
		// Declared outside the try so the catch can still pass the receiver, null when slot 1 was
		// nil, to the error conversion.
		object o = null;

		try
		{
			// With a nil receiver the cast gives null and reading stones throws, sending control
			// to the catch with o still null.
			o = ToLua.ToObject(L, 1);
			System.Collections.Generic.List<UnityEngine.GameObject> ret = ((Fish.PushPushMove)o).stones;
			// The list itself is pushed, not a copy, so changes Lua makes to it through the
			// binding show up in the component's stones.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index stones on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isEnding(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Booleans are pushed as native Lua booleans, so Lua sees true or false rather than an
			// object.
			bool ret = ((Fish.PushPushMove)o).isEnding;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isEnding on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_allowGame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// allowGame is only read here; assigning it from Lua goes through set_allowGame.
			bool ret = ((Fish.PushPushMove)o).allowGame;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index allowGame on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_canvas(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((Fish.PushPushMove)o).canvas;
			// Push is used for Transform and Animator fields, while the GameObject and List fields
			// use PushSealed; an unassigned field may reach Lua as nil.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canvas on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_role(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((Fish.PushPushMove)o).role;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index role on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rewardFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.PushPushMove)o).rewardFrame;
			// The GameObject fields (rewardFrame, stoneRoot and the three cost frames) all use
			// this same PushSealed path.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFrame on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_roleStone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((Fish.PushPushMove)o).roleStone;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roleStone on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_penguinGo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((Fish.PushPushMove)o).penguinGo;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index penguinGo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_stoneRoot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.PushPushMove)o).stoneRoot;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index stoneRoot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_roleAnimator(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Returns the Animator reference held by the component; Lua can then call its members
			// through that type's own binding.
			UnityEngine.Animator ret = ((Fish.PushPushMove)o).roleAnimator;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roleAnimator on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_progressIcon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((Fish.PushPushMove)o).progressIcon;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index progressIcon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rewardFraneCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Reads the field under its own spelling; the getter name and error text use the same
			// spelling so messages match the Lua key.
			UnityEngine.GameObject ret = ((Fish.PushPushMove)o).rewardFraneCost;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFraneCost on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rewardFrameCost1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.PushPushMove)o).rewardFrameCost1;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFrameCost1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rewardFrameCost3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.PushPushMove)o).rewardFrameCost3;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFrameCost3 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_stones(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			// The new list must come from Lua as a List<GameObject> object; a Lua table is not
			// converted here, and a rejected value throws before the assignment.
			System.Collections.Generic.List<UnityEngine.GameObject> arg0 = (System.Collections.Generic.List<UnityEngine.GameObject>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.GameObject>));
			// Replaces the reference, not the contents, so Lua code still holding the old list no
			// longer affects the component.
			obj.stones = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index stones on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isEnding(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			// luaL_checkboolean rejects non-boolean values, so numbers such as 0 or 1 cannot be
			// used to set isEnding.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isEnding = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isEnding on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_allowGame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			// The same strict boolean check applies to allowGame; a failing check leaves the field
			// untouched.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.allowGame = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index allowGame on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_canvas(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			// The generic CheckObject form validates the new value as a Transform before it is
			// stored on the component.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.canvas = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canvas on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_role(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.role = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index role on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rewardFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			// GameObject setters use the non-generic CheckObject with an explicit type; the result
			// is cast and stored just as in the generic form.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.rewardFrame = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFrame on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_roleStone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.roleStone = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roleStone on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_penguinGo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.penguinGo = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index penguinGo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_stoneRoot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.stoneRoot = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index stoneRoot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_roleAnimator(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			// A value that is not an Animator throws before the assignment, so roleAnimator keeps
			// its previous reference.
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 2);
			obj.roleAnimator = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roleAnimator on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_progressIcon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.progressIcon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index progressIcon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rewardFraneCost(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			// Assigns through the field's own spelling, matching the Lua key registered in
			// Register.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.rewardFraneCost = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFraneCost on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rewardFrameCost1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.rewardFrameCost1 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFrameCost1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rewardFrameCost3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 is nil, obj is null and this assignment throws; the catch then reports it
			// with the rewardFrameCost3 message.
			Fish.PushPushMove obj = (Fish.PushPushMove)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.rewardFrameCost3 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rewardFrameCost3 on a nil value");
		}
	}
}
