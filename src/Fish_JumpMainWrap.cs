/*
 * Exposes the Fish.JumpMain component, a MonoBehaviour, to Lua through tolua. Register declares
 * the class and binds each Lua name to one of the static callbacks below. Each callback reads its
 * arguments from the Lua stack, forwards them to the component or to one of its static methods,
 * and returns how many values it pushed back. Instance calls and field accessors take the
 * component as the first Lua argument. BoxState, EnableInputState and LineInputState are static
 * and take only their single parameter.
 */
using System;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;
public class Fish_JumpMainWrap
{
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base links the class so that inherited members not listed
		// here still resolve on JumpMain values.
		L.BeginClass(typeof(Fish.JumpMain), typeof(MonoBehaviour), null);
		L.RegFunction("OnPointDown", OnPointDown);
		L.RegFunction("OnPointUp", OnPointUp);
		L.RegFunction("BoxState", BoxState);
		L.RegFunction("EnableInputState", EnableInputState);
		L.RegFunction("LineInputState", LineInputState);
		// Lua's == on two wrapped values is routed to op_Equality below.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter so Lua reads and assigns these like plain
		// fields; for example, jm.slider = s calls set_slider.
		L.RegVar("slider", get_slider, set_slider);
		L.RegVar("curve", get_curve, set_curve);
		L.RegVar("xiaojiMove", get_xiaojiMove, set_xiaojiMove);
		L.RegVar("xiaojiRotation", get_xiaojiRotation, set_xiaojiRotation);
		L.RegVar("xuli", get_xuli, set_xuli);
		L.RegVar("jumpmain_tishi01", get_jumpmain_tishi01, set_jumpmain_tishi01);
		L.RegVar("line", get_line, set_line);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback reachable from native Lua code, which
	/// ahead-of-time compiled platforms need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointDown(IntPtr L)
	{
		try
		{
			// Exactly one argument is accepted, the component itself, which Lua passes as self
			// with colon syntax; any other count raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			Fish.JumpMain obj = (Fish.JumpMain)ToLua.CheckObject<Fish.JumpMain>(L, 1);
			obj.OnPointDown();
			// Nothing is pushed back to Lua, so the result count is 0.
			return 0;
		}
		catch (Exception e)
		{
			// Converts the managed exception into a Lua error instead of letting it unwind through
			// native frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Fish.JumpMain obj = (Fish.JumpMain)ToLua.CheckObject<Fish.JumpMain>(L, 1);
			obj.OnPointUp();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BoxState(IntPtr L)
	{
		try
		{
			// Static call: the single argument is the GameObject to pass on, with no JumpMain
			// receiver on the stack.
			ToLua.CheckArgsCount(L, 1);
			GameObject arg0 = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
			Fish.JumpMain.BoxState(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnableInputState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// luaL_checkboolean requires an actual boolean and raises a Lua error for other
			// values, rather than applying Lua truthiness.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			Fish.JumpMain.EnableInputState(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LineInputState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			Fish.JumpMain.LineInputState(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so either side may be nil. Casting to
			// UnityEngine.Object makes == use Unity's overload, under which a destroyed object
			// compares equal to nil.
			Object arg0 = (Object)ToLua.ToObject(L, 1);
			Object arg1 = (Object)ToLua.ToObject(L, 2);
			bool b = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, b);
			// One boolean was pushed, so 1 is returned.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_slider(IntPtr L)
	{
		// obj is declared outside the try so the catch can hand it to toluaL_exception together
		// with the field-named message.
		object obj = null;

		try
		{
			// There is no argument count or type check here; a nil or wrong receiver surfaces as
			// an exception from the cast or the field read.
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Slider ret = ((Fish.JumpMain)obj).slider;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index slider on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curve(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.AnimationCurve ret = ((Fish.JumpMain)obj).curve;
			// AnimationCurve is pushed with PushObject as an ordinary managed object.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index curve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_xiaojiMove(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.JumpMain)obj).xiaojiMove;
			// GameObject is a sealed type, so it is pushed with PushSealed.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index xiaojiMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_xiaojiRotation(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.JumpMain)obj).xiaojiRotation;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index xiaojiRotation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_xuli(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.JumpMain)obj).xuli;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index xuli on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_jumpmain_tishi01(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.JumpMain)obj).jumpmain_tishi01;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index jumpmain_tishi01 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_line(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((Fish.JumpMain)obj).line;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index line on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_slider(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.JumpMain self = (Fish.JumpMain)obj;
			// Index 1 holds the receiver and index 2 the assigned value; CheckObject raises a Lua
			// error when the value is of the wrong type.
			UnityEngine.UI.Slider arg0 = (UnityEngine.UI.Slider)ToLua.CheckObject<UnityEngine.UI.Slider>(L, 2);
			self.slider = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index slider on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curve(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.JumpMain self = (Fish.JumpMain)obj;
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			self.curve = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index curve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_xiaojiMove(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.JumpMain self = (Fish.JumpMain)obj;
			// GameObject values are checked through the non-generic CheckObject overload, which
			// takes the expected Type.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			self.xiaojiMove = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index xiaojiMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_xiaojiRotation(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.JumpMain self = (Fish.JumpMain)obj;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			self.xiaojiRotation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index xiaojiRotation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_xuli(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.JumpMain self = (Fish.JumpMain)obj;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			self.xuli = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index xuli on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_jumpmain_tishi01(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.JumpMain self = (Fish.JumpMain)obj;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			self.jumpmain_tishi01 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index jumpmain_tishi01 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_line(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.JumpMain self = (Fish.JumpMain)obj;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			self.line = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index line on a nil value");
		}
	}
}
