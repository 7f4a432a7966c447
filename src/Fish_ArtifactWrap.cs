/*
 * Exposes the Fish.Artifact component to Lua scripts through the ToLua binding layer. Register
 * runs against a LuaState and declares the class with MonoBehaviour as its Lua base. It then binds
 * the other static functions by name: five instance methods, an equality metamethod, a tostring
 * metamethod and nineteen getter/setter pairs. Every bound function gets only the raw Lua state
 * pointer and reads its arguments from stack slots: slot 1 holds the receiver for instance
 * members, and slot 2 holds the argument or new value. Each function returns how many results it
 * pushed. Each one catches any exception from its body and hands it to toluaL_exception, which
 * reports it to Lua as an error.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static members, so its whole use is through Register and the function pointers
/// Register hands to Lua.
/// </summary>
public class Fish_ArtifactWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call attaches to the class opened by BeginClass, so they must
	/// stay between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing MonoBehaviour as the base lets Lua resolve members not registered here through
		// the MonoBehaviour binding.
		L.BeginClass(typeof(Fish.Artifact), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SelectItem", new LuaCSFunction(SelectItem));
		L.RegFunction("OnBtnUse", new LuaCSFunction(OnBtnUse));
		L.RegFunction("OnBtnDesc", new LuaCSFunction(OnBtnDesc));
		L.RegFunction("OnBtnDescClose", new LuaCSFunction(OnBtnDescClose));
		L.RegFunction("OnBtnClose", new LuaCSFunction(OnBtnClose));
		// Binding __eq means Lua's == on two Artifact values runs op_Equality below instead of
		// comparing userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter under one Lua field name. initArtifact is the
		// one static field, so its pair never reads a receiver.
		L.RegVar("initArtifact", new LuaCSFunction(get_initArtifact), new LuaCSFunction(set_initArtifact));
		L.RegVar("models", new LuaCSFunction(get_models), new LuaCSFunction(set_models));
		L.RegVar("items", new LuaCSFunction(get_items), new LuaCSFunction(set_items));
		L.RegVar("title", new LuaCSFunction(get_title), new LuaCSFunction(set_title));
		L.RegVar("currPrivilege", new LuaCSFunction(get_currPrivilege), new LuaCSFunction(set_currPrivilege));
		L.RegVar("currDesc", new LuaCSFunction(get_currDesc), new LuaCSFunction(set_currDesc));
		L.RegVar("nextPrivilege", new LuaCSFunction(get_nextPrivilege), new LuaCSFunction(set_nextPrivilege));
		L.RegVar("nextTitle", new LuaCSFunction(get_nextTitle), new LuaCSFunction(set_nextTitle));
		L.RegVar("nextDesc", new LuaCSFunction(get_nextDesc), new LuaCSFunction(set_nextDesc));
		L.RegVar("infoTitle", new LuaCSFunction(get_infoTitle), new LuaCSFunction(set_infoTitle));
		L.RegVar("iconFrame", new LuaCSFunction(get_iconFrame), new LuaCSFunction(set_iconFrame));
		L.RegVar("icon", new LuaCSFunction(get_icon), new LuaCSFunction(set_icon));
		L.RegVar("count", new LuaCSFunction(get_count), new LuaCSFunction(set_count));
		L.RegVar("btnUse", new LuaCSFunction(get_btnUse), new LuaCSFunction(set_btnUse));
		L.RegVar("useAnimator", new LuaCSFunction(get_useAnimator), new LuaCSFunction(set_useAnimator));
		L.RegVar("useEffect", new LuaCSFunction(get_useEffect), new LuaCSFunction(set_useEffect));
		L.RegVar("useText", new LuaCSFunction(get_useText), new LuaCSFunction(set_useText));
		L.RegVar("desc", new LuaCSFunction(get_desc), new LuaCSFunction(set_desc));
		L.RegVar("descText", new LuaCSFunction(get_descText), new LuaCSFunction(set_descText));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as callable from native code, which ahead-of-time
	/// compiled platforms need before a managed function pointer can be given to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SelectItem(IntPtr L)
	{
		int result;
		try
		{
			// Two arguments means the receiver plus the index, matching a colon call such as
			// obj:SelectItem(i). Any other count raises a Lua error before the component is
			// touched.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject raises a Lua error if slot 1 is not a Fish.Artifact, so the cast after
			// it cannot fail for a checked value.
			Fish.Artifact artifact = (Fish.Artifact)ToLua.CheckObject<Fish.Artifact>(L, 1);
			// luaL_checknumber yields a double, and the int cast drops the fraction toward zero:
			// 2.7 becomes 2, and -1.5 becomes -1.
			int index = (int)LuaDLL.luaL_checknumber(L, 2);
			artifact.SelectItem(index);
			// Zero results: the Lua caller receives no return value.
			result = 0;
		}
		catch (Exception e)
		{
			// The value from toluaL_exception is returned as-is, so the error handling stays
			// inside that helper.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBtnUse(IntPtr L)
	{
		int result;
		try
		{
			// Only the receiver is expected. A dot call such as obj.OnBtnUse() passes no receiver
			// and fails this count check.
			ToLua.CheckArgsCount(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)ToLua.CheckObject<Fish.Artifact>(L, 1);
			artifact.OnBtnUse();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBtnDesc(IntPtr L)
	{
		int result;
		try
		{
			// Same shape as OnBtnUse: one receiver argument, no results pushed back.
			ToLua.CheckArgsCount(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)ToLua.CheckObject<Fish.Artifact>(L, 1);
			artifact.OnBtnDesc();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBtnDescClose(IntPtr L)
	{
		int result;
		try
		{
			// Also takes only the receiver. The Lua caller does not learn whether the description
			// closed.
			ToLua.CheckArgsCount(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)ToLua.CheckObject<Fish.Artifact>(L, 1);
			artifact.OnBtnDescClose();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBtnClose(IntPtr L)
	{
		int result;
		try
		{
			// The receiver check comes before the call, so a wrong type in slot 1 never reaches
			// OnBtnClose.
			ToLua.CheckArgsCount(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)ToLua.CheckObject<Fish.Artifact>(L, 1);
			artifact.OnBtnClose();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			// Both operands are required because Lua's __eq always passes the left and right
			// values.
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. A value that is not a UnityEngine.Object makes the cast
			// throw, and the catch turns that into a Lua error.
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Because both variables are typed UnityEngine.Object, == resolves to Unity's
			// overloaded operator. That operator treats a destroyed object as equal to null, so a
			// destroyed Artifact compared with nil gives true.
			bool b = x == y;
			// Pushes exactly one boolean, which is why the result count is 1.
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_initArtifact(IntPtr L)
	{
		int result;
		try
		{
			// Reads the static field directly, so no stack slot is examined and any receiver
			// passed is ignored.
			LuaDLL.lua_pushstring(L, Fish.Artifact.initArtifact);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_models(IntPtr L)
	{
		// obj is declared before the try so the catch block can still see it when the failure
		// happens after it was read.
		object obj = null;
		int result;
		try
		{
			// If slot 1 is nil, obj stays null and the field access below throws. If slot 1 holds
			// another type, the cast throws instead.
			obj = ToLua.ToObject(L, 1);
			Fish.ArtifactModels models = ((Fish.Artifact)obj).models;
			ToLua.Push(L, models);
			result = 1;
		}
		catch (Exception e)
		{
			// The receiver and a fallback message go to toluaL_exception. When the receiver is
			// null, the Lua error can then name the field being indexed.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index models on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_items(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.ArtifactItem[] items = ((Fish.Artifact)obj).items;
			// The whole array is handed to ToLua.Push, which decides how the element array is
			// represented on the Lua side.
			ToLua.Push(L, items);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index items on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_title(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// A Text reference goes out through the general Push, which picks the Lua metatable
			// from the object's runtime type.
			UnityEngine.UI.Text title = ((Fish.Artifact)obj).title;
			ToLua.Push(L, title);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index title on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_currPrivilege(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject currPrivilege = ((Fish.Artifact)obj).currPrivilege;
			// PushSealed is used because GameObject is a sealed type, so the metatable can be
			// chosen from the static type without checking for subclasses.
			ToLua.PushSealed(L, currPrivilege);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index currPrivilege on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_currDesc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextMeshProUGUI currDesc = ((Fish.Artifact)obj).currDesc;
			// TextMeshProUGUI fields use the general Push path like the other UI components here.
			ToLua.Push(L, currDesc);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index currDesc on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nextPrivilege(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject nextPrivilege = ((Fish.Artifact)obj).nextPrivilege;
			// Same sealed push path as currPrivilege, since this field is also a GameObject.
			ToLua.PushSealed(L, nextPrivilege);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nextPrivilege on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nextTitle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Image nextTitle = ((Fish.Artifact)obj).nextTitle;
			// The getters for nextTitle, infoTitle, iconFrame and icon all push an Image,
			// differing only in which field they read.
			ToLua.Push(L, nextTitle);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nextTitle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nextDesc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextMeshProUGUI nextDesc = ((Fish.Artifact)obj).nextDesc;
			ToLua.Push(L, nextDesc);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nextDesc on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_infoTitle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Image infoTitle = ((Fish.Artifact)obj).infoTitle;
			ToLua.Push(L, infoTitle);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index infoTitle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_iconFrame(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Image iconFrame = ((Fish.Artifact)obj).iconFrame;
			ToLua.Push(L, iconFrame);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index iconFrame on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_icon(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Image icon = ((Fish.Artifact)obj).icon;
			ToLua.Push(L, icon);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index icon on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_count(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TMPro.TextMeshProUGUI count = ((Fish.Artifact)obj).count;
			// The text component itself is returned, not its contents, so Lua must read its
			// properties to get the displayed count.
			ToLua.Push(L, count);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index count on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_btnUse(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Button btnUse = ((Fish.Artifact)obj).btnUse;
			// Returns the Button component reference, so Lua can reach its members through the
			// Button binding.
			ToLua.Push(L, btnUse);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index btnUse on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_useAnimator(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Animator useAnimator = ((Fish.Artifact)obj).useAnimator;
			// Hands back the Animator reference as stored, with no check that it is still alive.
			ToLua.Push(L, useAnimator);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index useAnimator on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_useEffect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject useEffect = ((Fish.Artifact)obj).useEffect;
			// GameObject again, so the sealed push path is used.
			ToLua.PushSealed(L, useEffect);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index useEffect on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_useText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Text useText = ((Fish.Artifact)obj).useText;
			ToLua.Push(L, useText);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index useText on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_desc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.GameObject desc = ((Fish.Artifact)obj).desc;
			// desc is a GameObject. The separate descText field holds the Text component.
			ToLua.PushSealed(L, desc);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index desc on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_descText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.UI.Text descText = ((Fish.Artifact)obj).descText;
			// Last getter. Like the others, it reads its receiver from slot 1 and pushes one
			// value.
			ToLua.Push(L, descText);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index descText on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_initArtifact(IntPtr L)
	{
		int result;
		try
		{
			// The new value is taken from slot 2, consistent with the instance setters.
			// CheckString raises a Lua error when that slot is not a string.
			Fish.Artifact.initArtifact = ToLua.CheckString(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_models(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// The receiver is read without a type check and only cast on the next line. A wrong
			// type therefore fails at the cast, and nil fails at the assignment, both landing in
			// the catch.
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// The new value is type-checked against Fish.ArtifactModels before anything is
			// written, so a failed check leaves the field unchanged.
			Fish.ArtifactModels models = (Fish.ArtifactModels)ToLua.CheckObject<Fish.ArtifactModels>(L, 2);
			artifact.models = models;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index models on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_items(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// CheckObjectArray converts the Lua value in slot 2 into a Fish.ArtifactItem array,
			// raising a Lua error if it cannot.
			Fish.ArtifactItem[] items = ToLua.CheckObjectArray<Fish.ArtifactItem>(L, 2);
			// The field receives the array produced by the conversion above.
			artifact.items = items;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index items on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_title(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// Setters return 0 because a Lua assignment expects no results.
			UnityEngine.UI.Text title = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			artifact.title = title;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index title on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_currPrivilege(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// GameObject fields use the non-generic CheckObject with an explicit Type, then cast
			// the returned object.
			UnityEngine.GameObject currPrivilege = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			artifact.currPrivilege = currPrivilege;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index currPrivilege on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_currDesc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// The value check happens before the assignment, so a bad value never overwrites the
			// current reference.
			TMPro.TextMeshProUGUI currDesc = (TMPro.TextMeshProUGUI)ToLua.CheckObject<TMPro.TextMeshProUGUI>(L, 2);
			artifact.currDesc = currDesc;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index currDesc on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nextPrivilege(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// Same GameObject path as currPrivilege.
			UnityEngine.GameObject nextPrivilege = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			artifact.nextPrivilege = nextPrivilege;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nextPrivilege on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nextTitle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// Image setters all repeat this check-then-assign pattern against
			// UnityEngine.UI.Image.
			UnityEngine.UI.Image nextTitle = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			artifact.nextTitle = nextTitle;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nextTitle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nextDesc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// nextDesc takes a TextMeshProUGUI, like currDesc and count.
			TMPro.TextMeshProUGUI nextDesc = (TMPro.TextMeshProUGUI)ToLua.CheckObject<TMPro.TextMeshProUGUI>(L, 2);
			artifact.nextDesc = nextDesc;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nextDesc on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_infoTitle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// Reassigning infoTitle changes only this reference; the Image it held before is not
			// touched.
			UnityEngine.UI.Image infoTitle = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			artifact.infoTitle = infoTitle;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index infoTitle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_iconFrame(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// iconFrame and icon are separate fields, so setting one leaves the other unchanged.
			UnityEngine.UI.Image iconFrame = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			artifact.iconFrame = iconFrame;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index iconFrame on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_icon(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// A value of the wrong component type in slot 2 raises a Lua error here, before icon
			// is replaced.
			UnityEngine.UI.Image icon = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			artifact.icon = icon;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index icon on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_count(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// The assignment replaces which component the count field points to, not the text
			// shown by that component.
			TMPro.TextMeshProUGUI count = (TMPro.TextMeshProUGUI)ToLua.CheckObject<TMPro.TextMeshProUGUI>(L, 2);
			artifact.count = count;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index count on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_btnUse(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// Only the Button reference is swapped; nothing here attaches listeners to it.
			UnityEngine.UI.Button btnUse = (UnityEngine.UI.Button)ToLua.CheckObject<UnityEngine.UI.Button>(L, 2);
			artifact.btnUse = btnUse;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index btnUse on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_useAnimator(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// Any value in slot 2 must pass the Animator type check before it is stored.
			UnityEngine.Animator useAnimator = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 2);
			artifact.useAnimator = useAnimator;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index useAnimator on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_useEffect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// GameObject setters share this explicit-Type form of CheckObject.
			UnityEngine.GameObject useEffect = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			artifact.useEffect = useEffect;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index useEffect on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_useText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// useText expects a UnityEngine.UI.Text, not the TextMeshPro type used by the desc
			// fields above.
			UnityEngine.UI.Text useText = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			artifact.useText = useText;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index useText on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_desc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// desc is the GameObject counterpart to descText, so each setter checks a different
			// type.
			UnityEngine.GameObject desc = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			artifact.desc = desc;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index desc on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_descText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Fish.Artifact artifact = (Fish.Artifact)obj;
			// Last setter. A nil receiver fails at the assignment below, and the error message
			// then names descText.
			UnityEngine.UI.Text descText = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			artifact.descText = descText;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index descText on a nil value");
		}
		return result;
	}
}
