/*
 * Exercises LuaUtils from Lua and from C# in the program's Lua state. It covers events in both
 * directions, server messages reaching Lua listeners, button bindings, per-GameObject panel
 * tables, time strings, purchases, components found by type name, and stored values. The two empty
 * MonoBehaviour classes supply a base and a subclass for the lookups by base name. The constructor
 * calls LuaUtils.Reset before each test, and Run turns the text of a Lua function into a call.
 */
using System.Linq;
using System.Threading;
using Billing;
using LuaInterface;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Fish.Tests
{
    /// <summary>
    /// Empty base class that is looked up only by its name.
    /// </summary>
    public class PlayerWeapon : MonoBehaviour
    {
    }

    /// <summary>
    /// Added to a child object, so a lookup by the base name has to find a subclass.
    /// </summary>
    public class PlayerWeaponLaser : PlayerWeapon
    {
    }

    /// <summary>
    /// LuaUtils from Lua, in the program's own state.
    /// </summary>
    public class LuaUtilsTests
    {
        private LuaState lua;

        public LuaUtilsTests()
        {
            Boot.Start();
            lua = Framework4Unity.Instance.luaState;
            LuaUtils.Reset();
        }

        /// <summary>
        /// Runs a Lua function given as text with the arguments.
        /// </summary>
        private object[] Run(string function, params object[] args)
        {
            // Prefixing return makes DoString yield the function itself, which is then called with
            // the C# arguments. Its Lua results come back as an array.
            return lua.DoString<LuaFunction>("return " + function).Call(args);
        }

        [Fact]
        public void EventsGoBothWaysBetweenCSharpAndLua()
        {
            // A Lua listener receives click_bag_item with the item id. Lua numbers come back to C#
            // as long.
            lua.DoString("Fish.LuaUtils.ListenEvent('click_bag_item', function(id) clicked = id end)");
            Bag.inst.SetBagInfo(new MsgItemList(JObject.Parse("{\"result\":{\"tabs\":[{\"items\":[]}]}}")));
            BagItem cell = Asset.LoadPrefab<BagItem>(UI.canvas, "ui_bag", "bag_item");
            cell.SetItemData(Bag.inst.GetItemInfoById(3102));
            cell.OnClick();
            Assert.Equal(3102L, lua.DoString<long>("return clicked"));
            // After IgnoreEvent, a click leaves clicked nil. The global is cleared first, so a
            // stale 3102 can't make the assert pass.
            lua.DoString("Fish.LuaUtils.IgnoreEvent('click_bag_item')");
            cell.OnClick();
            lua.DoString("clicked = nil");
            cell.OnClick();
            Assert.Null(lua.DoString<object>("return clicked"));

            object[] heard = null;
            EventCenter.Handler onLua = args => heard = args;
            EventCenter.Listen("lua_evt", onLua);
            // TriggerEvent from Lua hands its extra arguments to C# handlers, with Lua integers
            // arriving as long. With no extra arguments the handler gets an empty array.
            lua.DoString("Fish.LuaUtils.TriggerEvent('lua_evt', 1, 'a')");
            Assert.Equal(new object[] { 1L, "a" }, heard);
            lua.DoString("Fish.LuaUtils.TriggerEvent('lua_evt')");
            EventCenter.Ignore("lua_evt", onLua);
            Assert.Empty(heard);
        }

        [Fact]
        public void ALuaListenerReceivesAServerMessage()
        {
            // The message class is named by its short name. The listener counts deliveries and
            // keeps tostring of the message.
            lua.DoString("Fish.LuaUtils.ListenMessage('MsgChatEmoji', function(msg) emojis = (emojis or 0) + 1; last = tostring(msg) end)");
            using (TestServer server = new TestServer())
            {
                server.Send("{'msgId':3008,'result':{'seatId':1,'msg':'e_02'}}");
                // The line arrives through the socket asynchronously, so frames run every 10 ms,
                // for at most 100 tries, until the listener has set emojis.
                for (int i = 0; i < 100 && lua.DoString<object>("return emojis") == null; i++)
                {
                    Thread.Sleep(10);
                    PlayerLoop.RunFrame();
                }
            }
            // Exactly one delivery arrived, and tostring gives the full type name.
            Assert.Equal(1L, lua.DoString<long>("return emojis"));
            Assert.Equal("Fish.MsgChatEmoji", lua.DoString<string>("return last"));
        }

        [Fact]
        public void BindButtonRunsTheLuaFunctionOnClick()
        {
            GameObject window = UIPopup.Load("ui_rating", "rating_main");
            // The fourth argument, 7, is handed to the callback on click. Without it the callback
            // gets no argument.
            Run("function(go) Fish.LuaUtils.BindButton(go, 'btnOk', function(data) pressed = data end, 7) end", window);
            Run("function(go) Fish.LuaUtils.BindButton(go, 'btnClose', function() closed = true end) end", window);
            window.transform.Find("btnOk").GetComponent<Button>().onClick.Invoke();
            window.transform.Find("btnClose").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(7L, lua.DoString<long>("return pressed"));
            Assert.True(lua.DoString<bool>("return closed"));
        }

        [Fact]
        public void DoFileKeepsAPanelTableForItsGameObject()
        {
            GameObject panel = new GameObject("panel");
            // DoFile returns the module name and keeps a table for this GameObject whose
            // gameObject field points back to it. Call('OnRefresh', 5) reaches that table, which
            // then holds count 5. RemoveTable drops the table.
            Assert.Equal("lucky_panel", Run("function(go) return Fish.LuaUtils.DoFile('lucky_panel', go) end", panel)[0]);
            Assert.True(LuaUtils.HasTable(panel, "lucky_panel"));
            Assert.Same(panel, LuaUtils.GetTable(panel, "lucky_panel")["gameObject"]);
            lua.DoString("Fish.LuaUtils.Call('OnRefresh', 5)");
            Assert.Equal(5L, LuaUtils.GetTable(panel, "lucky_panel")["count"]);
            Run("function(go) Fish.LuaUtils.RemoveTable(go, 'lucky_panel') end", panel);
            Assert.False(LuaUtils.HasTable(panel, "lucky_panel"));
        }

        [Fact]
        public void TimeStringsCountDownAndRejectBadTimes()
        {
            long now = Utils.GetTimeStamp();
            // 3725 s is 1 h 2 min 5 s. A past time gives zeros, and empty or non-numeric input
            // gives an empty string. 90005 s is one day, one hour and 5 s, with the seconds
            // dropped. A start one day ago with 3 days gives 2 left, and a start now with one week
            // gives 7 days.
            Assert.Equal("01:02:05", LuaUtils.CalcCountdown((now + 3725).ToString()));
            Assert.Equal("00:00:00", LuaUtils.CalcCountdown((now - 5).ToString()));
            Assert.Equal("", LuaUtils.CalcCountdown(""));
            Assert.Equal("", lua.DoString<string>("return Fish.LuaUtils.CalcLeftTime('soon')"));
            Assert.Equal("1天1小时", LuaUtils.CalcLeftTime((now + 90005).ToString()));
            Assert.Equal("剩余2天", LuaUtils.CalcDayLeft((now - 24 * 3600).ToString(), 3));
            Assert.Equal("剩余7天", LuaUtils.CalcWeekLeft(now.ToString(), 1));
        }

        [Fact]
        public void BuyGoesToTheStoreAndLuckyStrikeDrawAsks()
        {
            // purchases is cleared so the list holds only this test's product ids. BuyPeach(2, 30)
            // records product peach_2.
            BillingClient.purchases.Clear();
            using (TestServer server = new TestServer())
            {
                lua.DoString("Fish.LuaUtils.Buy('TY28P000600', 6, '礼包', '')");
                lua.DoString("Fish.LuaUtils.BuyPeach(2, 30)");
                Assert.Equal(new[] { "TY28P000600", "peach_2" }, BillingClient.purchases);
                // LuckyStrikeDraw sends lucky_strike_draw with times and sets the static flag,
                // which the test clears at the end.
                lua.DoString("Fish.LuaUtils.LuckyStrikeDraw(10)");
                JObject draw = server.Request();
                Assert.Equal("lucky_strike_draw", (string)draw["params"]["action"]);
                Assert.Equal(10, (int)draw["params"]["times"]);
                Assert.True(lua.DoString<bool>("return Fish.LuaUtils.isLuckyStrikeDraw"));
            }
            LuaUtils.isLuckyStrikeDraw = false;
        }

        [Fact]
        public void ComponentsAreFoundAndRemovedByTypeOrBaseName()
        {
            GameObject cannon = new GameObject("cannon");
            GameObject model = new GameObject("model");
            model.transform.SetParent(cannon.transform);
            model.AddComponent<PlayerWeaponLaser>();
            // The name PlayerWeapon finds the PlayerWeaponLaser on the child, and RemoveComponent
            // with the same base name removes it.
            Assert.IsType<PlayerWeaponLaser>(LuaUtils.GetComponentInChildren(cannon.transform, "PlayerWeapon"));
            LuaUtils.RemoveComponent(model, "PlayerWeapon");
            Assert.Null(model.GetComponent<PlayerWeapon>());
            // AddComponent accepts short type names from different namespaces and returns the new
            // component.
            Assert.IsType<SortingNode>(Run("function(go) return Fish.LuaUtils.AddComponent(go, 'SortingNode') end", cannon)[0]);
            Assert.IsType<TMPro.TextMeshProUGUI>(Run("function(go) return Fish.LuaUtils.AddComponent(go, 'TextMeshProUGUI') end", cannon)[0]);
            // SetLayer reaches the child as well. 5 is Unity's built-in UI layer.
            LuaUtils.SetLayer(cannon.transform, "UI");
            Assert.Equal(5, model.layer);
            // IsDestroy turns true once the object is destroyed, even though the C# reference is
            // still held.
            Assert.False(LuaUtils.IsDestroy(cannon));
            Object.DestroyImmediate(cannon);
            Assert.True(LuaUtils.IsDestroy(cannon));
        }

        [Fact]
        public void ValuesReadFromLua()
        {
            // The stored 4 wins over the default of 1.
            lua.DoString("Fish.LuaUtils.SetPlayerPrefsInt('lua_key', 4)");
            Assert.Equal(4L, lua.DoString<long>("return Fish.LuaUtils.GetPlayerPrefsInt('lua_key', 1)"));
            // The bag keeps item:13111 under id 3111, so GetItemCount(3111) reads the 31 from the
            // change message.
            Boot.Dispatch("{'msgId':1002,'result':{'userId':0,'itm':{'item:13111':31}}}");
            Assert.Equal("31", lua.DoString<string>("return tostring(Fish.LuaUtils.GetItemCount(3111))"));
            // The first call returns false and the second returns true. The test deletes
            // warcraft_tip_free_coin at the end.
            Assert.False(LuaUtils.GetWarcraftTipSign("free_coin"));
            Assert.True(LuaUtils.GetWarcraftTipSign("free_coin"));
            // AQID is the standard Base64 encoding of the bytes 1, 2 and 3.
            Assert.Equal(new byte[] { 1, 2, 3 }, LuaUtils.DecodeBase64("AQID"));
            lua.DoString("Fish.LuaUtils.CopyToClipboard('INVITE42')");
            Assert.Equal("INVITE42", GUIUtility.systemCopyBuffer);
            Me.weaponId = 2102;
            // The fire gun level equals the config multiple of the current weapon.
            Assert.Equal(Config.GetWeapon(2102).multiple, LuaUtils.GetFireGunLevel());
            PlayerPrefs.DeleteKey("warcraft_tip_free_coin");
        }
    }
}
