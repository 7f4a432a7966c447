/// <summary>
/// Exposes the Fish.BagBuyItem window to Lua through tolua. Register defines a Lua class on top of
/// the Fish.WindowBase binding and maps names to the static callbacks below. Method callbacks check
/// the argument count, fetch the receiver from slot 1 with CheckObject and forward the call. The
/// two TextMeshProUGUI fields get getter and setter pairs, and __eq compares windows with Unity's
/// object equality. Each callback returns the number of values it pushed and turns managed
/// exceptions into Lua errors.
/// </summary>
public class Fish_BagBuyItemWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing typeof(Fish.WindowBase) as the base means Lua lookups that find nothing on
		// BagBuyItem fall through to the members bound for WindowBase.
		L.BeginClass(typeof(Fish.BagBuyItem), typeof(Fish.WindowBase), null);
		L.RegFunction("SetData", SetData);
		L.RegFunction("OnBtnOK", OnBtnOK);
		L.RegFunction("OnBtnCancel", OnBtnCancel);
		L.RegFunction("OnBtnAdd", OnBtnAdd);
		L.RegFunction("OnBtnSub", OnBtnSub);
		L.RegFunction("OnBtnPress", OnBtnPress);
		L.RegFunction("OnBtnPressCancel", OnBtnPressCancel);
		L.RegFunction("OnBtnPressUp", OnBtnPressUp);
		L.RegFunction("OnBtnSubPress", OnBtnSubPress);
		L.RegFunction("OnBtnSubPressCancel", OnBtnSubPressCancel);
		L.RegFunction("OnBtnSubPressUp", OnBtnSubPressUp);
		// __eq is bound so that Lua's == on two BagBuyItem values uses UnityEngine.Object
		// equality, handled in op_Equality below.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("_diamondNum", get__diamondNum, set__diamondNum);
		L.RegVar("_buyNum", get__buyNum, set__buyNum);
		L.EndClass();
	}

	/// <summary>
	/// SetData needs exactly self plus one number. The number is truncated toward zero into an int,
	/// so SetData(4.8) passes 4, and a non-number in slot 2 raises a Lua error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetData(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Each button handler from here down to OnBtnSubPressUp accepts only self. CheckArgsCount
	/// raises a Lua error for any extra argument, and CheckObject rejects a receiver that is not a
	/// BagBuyItem, before the matching instance method runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnOK(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnOK();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnCancel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnCancel();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnAdd(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnAdd();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnSub(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnSub();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The press, press-cancel and press-up callbacks for the add and subtract buttons are bound as
	/// separate entries. This binding keeps no state between them, so any pairing of press and
	/// release is left to BagBuyItem itself.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnPress(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnPress();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnPressCancel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnPressCancel();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnPressUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnPressUp();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnSubPress(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnSubPress();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnSubPressCancel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnSubPressCancel();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBtnSubPressUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Fish.BagBuyItem obj = (Fish.BagBuyItem)LuaInterface.ToLua.CheckObject<Fish.BagBuyItem>(L, 1);
			obj.OnBtnSubPressUp();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both operands are read with ToObject and cast to UnityEngine.Object, so nil becomes null and
	/// UnityEngine.Object's == applies, which also counts a destroyed object as equal to null. An
	/// operand that is not a UnityEngine.Object fails the cast, and the catch turns that into a Lua
	/// error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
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

	/// <summary>
	/// Pushes the text component with ToLua.Push. A nil receiver makes the field access throw, and
	/// the catch reports it with the nil-index message, using obj declared outside the try.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__diamondNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.BagBuyItem o = (Fish.BagBuyItem)obj;
			TMPro.TextMeshProUGUI ret = o._diamondNum;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index _diamondNum on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__buyNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);

			Fish.BagBuyItem o = (Fish.BagBuyItem)obj;
			TMPro.TextMeshProUGUI ret = o._buyNum;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index _buyNum on a nil value");
		}
	}

	/// <summary>
	/// The new component in slot 2 is type-checked as TextMeshProUGUI before the assignment, so a
	/// value of the wrong type raises a Lua error and leaves the field unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__diamondNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.BagBuyItem o = (Fish.BagBuyItem)obj;
			TMPro.TextMeshProUGUI arg0 = (TMPro.TextMeshProUGUI)LuaInterface.ToLua.CheckObject<TMPro.TextMeshProUGUI>(L, 2);
			o._diamondNum = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index _diamondNum on a nil value");
		}
	}

	/// <summary>
	/// Works the same way as set__diamondNum, but for the purchase-count text field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__buyNum(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Fish.BagBuyItem o = (Fish.BagBuyItem)obj;
			TMPro.TextMeshProUGUI arg0 = (TMPro.TextMeshProUGUI)LuaInterface.ToLua.CheckObject<TMPro.TextMeshProUGUI>(L, 2);
			o._buyNum = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index _buyNum on a nil value");
		}
	}
}
