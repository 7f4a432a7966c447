using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Helpers shared by C# and the Lua scripts: events and server messages both ways, buttons,
    /// the Lua tables kept for GameObjects, components, values and the actions the scripts start.
    /// </summary>
    public class LuaUtils : MonoBehaviour
    {
        private const int UILayer = 5;

        /// <summary>
        /// A lucky strike draw has been asked for and not yet answered.
        /// </summary>
        public static bool isLuckyStrikeDraw;

        private class LuaListener
        {
            public LuaFunction func;
            public EventCenter.Handler handler;
        }

        private static Dictionary<string, List<LuaListener>> eventListeners = new Dictionary<string, List<LuaListener>>();
        private static Dictionary<string, List<LuaListener>> messageListeners = new Dictionary<string, List<LuaListener>>();

        /// <summary>
        /// The tables DoFile made, by GameObject and file name.
        /// </summary>
        private static Dictionary<GameObject, Dictionary<string, LuaTable>> tables = new Dictionary<GameObject, Dictionary<string, LuaTable>>();

        private static LuaState Lua
        {
            get { return Framework4Unity.Instance.luaState; }
        }

        // ---- events and messages ----

        public static void ListenEvent(string name, LuaFunction func)
        {
            Listen(eventListeners, name, func);
        }

        public static void IgnoreEvent(string name)
        {
            Ignore(eventListeners, name, null);
        }

        public static void IgnoreEvent(string name, LuaFunction func)
        {
            Ignore(eventListeners, name, func);
        }

        /// <summary>
        /// Raises an event for C# and Lua listeners alike.
        /// </summary>
        public static void TriggerEvent(string name, params object[] args)
        {
            EventCenter.Trigger(name, args ?? new object[0]);
        }

        /// <summary>
        /// A server message, named as the dispatcher raises it (its class, e.g. "MsgChg"), reaches
        /// the function with the message.
        /// </summary>
        public static void ListenMessage(string name, LuaFunction func)
        {
            Listen(messageListeners, name, func);
        }

        public static void IgnoreMessage(string name)
        {
            Ignore(messageListeners, name, null);
        }

        public static void IgnoreMessage(string name, LuaFunction func)
        {
            Ignore(messageListeners, name, func);
        }

        private static void Listen(Dictionary<string, List<LuaListener>> listeners, string name, LuaFunction func)
        {
            LuaListener listener = new LuaListener() { func = func };
            listener.handler = args => func.Call(args);
            List<LuaListener> list;
            if (!listeners.TryGetValue(name, out list))
            {
                list = new List<LuaListener>();
                listeners[name] = list;
            }
            list.Add(listener);
            EventCenter.Listen(name, listener.handler);
        }

        /// <summary>
        /// Without a function, every Lua listener of the name goes.
        /// </summary>
        private static void Ignore(Dictionary<string, List<LuaListener>> listeners, string name, LuaFunction func)
        {
            List<LuaListener> list;
            if (!listeners.TryGetValue(name, out list))
            {
                return;
            }
            foreach (LuaListener listener in list.FindAll(l => func == null || l.func.Equals(func)))
            {
                EventCenter.Ignore(name, listener.handler);
                list.Remove(listener);
            }
        }

        // ---- buttons and Lua tables ----

        /// <summary>
        /// A click on the button at path under go calls func, with data when given.
        /// </summary>
        public static void BindButton(GameObject go, string path, LuaFunction func)
        {
            go.transform.Find(path).GetComponent<Button>().onClick.AddListener(() => func.Call());
        }

        public static void BindButton(GameObject go, string path, LuaFunction func, object data)
        {
            go.transform.Find(path).GetComponent<Button>().onClick.AddListener(() => func.Call(data));
        }

        /// <summary>
        /// Lets require find the scripts of the lua bundle.
        /// </summary>
        public static void InitBundle()
        {
            string folder = System.IO.Path.Combine(Application.streamingAssetsPath, "lua").Replace("\\", "/");
            Lua.DoString("package.path = '" + folder + "/?.lua;' .. package.path");
        }

        /// <summary>
        /// Runs a script of the lua bundle, which returns a table, and keeps the table for the
        /// GameObject under the script's name (returned); the table's gameObject is go.
        /// </summary>
        public static string DoFile(string name, GameObject go)
        {
            LuaTable table = Lua.DoString<LuaTable>(Asset.LoadText(name, "lua"), name);
            table["gameObject"] = go;
            Dictionary<string, LuaTable> ofObject;
            if (!tables.TryGetValue(go, out ofObject))
            {
                ofObject = new Dictionary<string, LuaTable>();
                tables[go] = ofObject;
            }
            ofObject[name] = table;
            return name;
        }

        public static bool HasTable(GameObject go, string name)
        {
            return GetTable(go, name) != null;
        }

        public static LuaTable GetTable(GameObject go, string name)
        {
            Dictionary<string, LuaTable> ofObject;
            LuaTable table;
            return tables.TryGetValue(go, out ofObject) && ofObject.TryGetValue(name, out table) ? table : null;
        }

        public static void RemoveTable(GameObject go, string name)
        {
            Dictionary<string, LuaTable> ofObject;
            if (tables.TryGetValue(go, out ofObject))
            {
                ofObject.Remove(name);
            }
        }

        /// <summary>
        /// Calls the method of that name, with the argument, on every kept table that has one.
        /// </summary>
        public static void Call(string funcName, object arg)
        {
            foreach (Dictionary<string, LuaTable> ofObject in new List<Dictionary<string, LuaTable>>(tables.Values))
            {
                foreach (LuaTable table in new List<LuaTable>(ofObject.Values))
                {
                    LuaFunction func = table[funcName] as LuaFunction;
                    if (func != null)
                    {
                        func.Call(table, arg);
                    }
                }
            }
        }

        /// <summary>
        /// Forgets the kept tables and the Lua listeners.
        /// </summary>
        public static void Reset()
        {
            foreach (string name in new List<string>(eventListeners.Keys))
            {
                IgnoreEvent(name);
            }
            foreach (string name in new List<string>(messageListeners.Keys))
            {
                IgnoreMessage(name);
            }
            tables.Clear();
        }

        // ---- components and objects ----

        public static bool IsDestroy(UnityEngine.Object obj)
        {
            return obj == null;
        }

        /// <summary>
        /// A component of the type with that name, of the game, the engine, its UI or TextMesh Pro.
        /// </summary>
        public static Component AddComponent(GameObject go, string typeName)
        {
            foreach (System.Reflection.Assembly assembly in new[] { typeof(LuaUtils).Assembly, typeof(Component).Assembly, typeof(Button).Assembly,
                typeof(TMPro.TextMeshProUGUI).Assembly })
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.Name == typeName && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        return go.AddComponent(type);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes, at once, the components of the object that are of a type with that name or
        /// derive from one.
        /// </summary>
        public static void RemoveComponent(GameObject go, string typeName)
        {
            foreach (Component component in go.GetComponents<Component>())
            {
                if (IsOfType(component, typeName))
                {
                    DestroyImmediate(component);
                }
            }
        }

        public static Component GetComponentInChildren(Transform node, string typeName)
        {
            foreach (Component component in node.GetComponentsInChildren<Component>(true))
            {
                if (IsOfType(component, typeName))
                {
                    return component;
                }
            }
            return null;
        }

        private static bool IsOfType(Component component, string typeName)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                if (type.Name == typeName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Puts the node and its children on the named layer.
        /// </summary>
        public static void SetLayer(Transform node, string layerName)
        {
            SetLayer(node, LayerMask.NameToLayer(layerName), true);
        }

        /// <summary>
        /// Makes a 3D node part of the UI: on the UI layer (with its children when children is
        /// set), drawn in the UI's order through a SortingNode, and, with scaleToUI, scaled from
        /// view units to UI units.
        /// </summary>
        public static void Convert2UINode(GameObject go, bool scaleToUI = false, bool uiLayer = true, bool sorting = true, bool children = true)
        {
            if (scaleToUI)
            {
                go.transform.localScale *= Position.uiHeight / Position.viewHeight;
            }
            if (uiLayer)
            {
                SetLayer(go.transform, UILayer, children);
            }
            if (sorting && go.GetComponent<SortingNode>() == null)
            {
                go.AddComponent<SortingNode>();
            }
        }

        private static void SetLayer(Transform node, int layer, bool children)
        {
            node.gameObject.layer = layer;
            if (children)
            {
                foreach (Transform child in node)
                {
                    SetLayer(child, layer, true);
                }
            }
        }

        // ---- values ----

        public static void SetPlayerPrefsInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetPlayerPrefsInt(string key, int def)
        {
            return PlayerPrefs.GetInt(key, def);
        }

        public static double GetItemCount(int itemId)
        {
            return HandlerPlayerProperty.inst.GetItemCount(itemId);
        }

        /// <summary>
        /// The multiple of the weapon the player fires.
        /// </summary>
        public static int GetFireGunLevel()
        {
            Config.Weapon weapon = Config.GetWeapon(Me.weaponId);
            return weapon == null ? 0 : weapon.multiple;
        }

        public static bool IsInvestNewUser()
        {
            return Me.isInvestNewUser;
        }

        public static bool IsFromFishGame()
        {
            return Me.isFromFishGame;
        }

        /// <summary>
        /// Whether the Warcraft tip of that key has been shown before; it counts as shown from now.
        /// </summary>
        public static bool GetWarcraftTipSign(string key)
        {
            string prefsKey = "warcraft_tip_" + key;
            bool shown = PlayerPrefs.GetInt(prefsKey, 0) > 0;
            PlayerPrefs.SetInt(prefsKey, 1);
            return shown;
        }

        /// <summary>
        /// The time left until endTime (server seconds) as HH:MM:SS; "" for a time that is not a
        /// number, "00:00:00" once it has passed.
        /// </summary>
        public static string CalcCountdown(string endTime)
        {
            long left;
            if (!SecondsLeft(endTime, out left))
            {
                return "";
            }
            return string.Format("{0:D2}:{1:D2}:{2:D2}", left / 3600, left % 3600 / 60, left % 60);
        }

        /// <summary>
        /// As CalcCountdown, but a wait above a day shows days and hours.
        /// </summary>
        public static string CalcLeftTime(string endTime)
        {
            long left;
            if (!SecondsLeft(endTime, out left))
            {
                return "";
            }
            if (left > 24 * 3600)
            {
                return string.Format("{0}天{1}小时", left / (24 * 3600), left % (24 * 3600) / 3600);
            }
            return CalcCountdown(endTime);
        }

        /// <summary>
        /// The days left of a period of days days that began at startTime (server seconds), a
        /// started day counting whole.
        /// </summary>
        public static string CalcDayLeft(string startTime, int days)
        {
            long start;
            if (!long.TryParse(startTime, out start))
            {
                return "";
            }
            return DaysLeft(start + days * 24 * 3600L);
        }

        /// <summary>
        /// As CalcDayLeft, for a period of weeks weeks.
        /// </summary>
        public static string CalcWeekLeft(string startTime, int weeks)
        {
            long start;
            if (!long.TryParse(startTime, out start))
            {
                return "";
            }
            return DaysLeft(start + weeks * 7 * 24 * 3600L);
        }

        private static string DaysLeft(long end)
        {
            long left = Math.Max(0, end - Utils.GetTimeStamp());
            return string.Format(Config.Str("string_shengyutian"), (left + 24 * 3600 - 1) / (24 * 3600));
        }

        private static bool SecondsLeft(string endTime, out long left)
        {
            long end;
            left = 0;
            if (!long.TryParse(endTime, out end))
            {
                return false;
            }
            left = Math.Max(0, end - Utils.GetTimeStamp());
            return true;
        }

        public static byte[] DecodeBase64(string text)
        {
            return Convert.FromBase64String(text);
        }

        public static void CopyToClipboard(string text)
        {
            GUIUtility.systemCopyBuffer = text;
        }

        // ---- actions ----

        /// <summary>
        /// Buys count of a product with money; tag names where the purchase was made.
        /// </summary>
        public static void Buy(string productId, int price, string name, string extra, string tag = "", int count = 1)
        {
            StoreEx.inst.Buy(productId, tag.Length > 0 ? extra + "|" + tag : extra, name, price * count);
        }

        public static void BuyFishCoin(int coinId, int price)
        {
            StoreEx.inst.Buy("fish_coin_" + coinId, "捕鱼币", price);
        }

        public static void BuyPeach(int peachId, int price)
        {
            StoreEx.inst.Buy("peach_" + peachId, "蟠桃", price);
        }

        public static void LuckyStrikeDraw(int times)
        {
            isLuckyStrikeDraw = true;
            NetSender.SendFishMsg("game", "lucky_strike_draw", "times", times);
        }

        public static void LuckyStrikeBox(int boxId)
        {
            NetSender.SendFishMsg("game", "lucky_strike_box", "boxId", boxId);
        }

        public static void ThemeSetRemind(int themeId, bool remind)
        {
            NetSender.SendFishMsg("game", "theme_set_remind", "themeId", themeId, "remind", remind);
        }

        public static void ThemeGet(int themeId)
        {
            NetSender.SendFishMsg("game", "theme_get", "themeId", themeId);
        }

        public static void ThemeExchange(int themeId)
        {
            NetSender.SendFishMsg("game", "theme_exchange", "themeId", themeId);
        }

        /// <summary>
        /// Offers the items to the god of wealth; auto keeps offering.
        /// </summary>
        public static void BaicaishenPut(int[] itemIds, bool auto)
        {
            NetSender.SendFishMsg("game", "baicaishen_put", "items", itemIds, "auto", auto);
        }

        public static void GotoVIP()
        {
            UIPopup.Load("ui_lobby", "vip");
        }

        /// <summary>
        /// Opens the dice board (the mission and step are the board's to show).
        /// </summary>
        public static void JumpToNewDice(int missionId, int step)
        {
            UIPopup.Load("ui_monopoly", "monopoly");
        }

        public static void JumpToWarcraftFreeCoinRoulette(int tab, int index)
        {
            UIPopup.Load("ui_warcraft", "warcraft_main");
        }
    }
}
