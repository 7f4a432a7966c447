/*
 * Runs Lua text in the program's Lua state after Boot.Start and checks members of the Fish table
 * from both sides. A value written or a call made in Lua must show up in C#, and C# values must
 * read the same from Lua. Each test sets back the shared statics it changed, such as Game.roomId,
 * Position, AutoFire.inst, Config rows and event names.
 */
using LuaInterface;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    /// <summary>
    /// Lua snippets run in the program's own state, on the classes its binder registered.
    /// </summary>
    public class LuaTests
    {
        private LuaState lua;

        public LuaTests()
        {
            Boot.Start();
            lua = Framework4Unity.Instance.luaState;
        }

        [Fact]
        public void LogicEntersRoomsAndAnswersCanFire()
        {
            using (TestServer server = new TestServer())
            {
                // EnterRoom sends enter_room with the room id and reconnect false. Without an
                // argument, roomId goes out as 0.
                lua.DoString("Fish.Logic.EnterRoom(280103)");
                JObject enter = server.Request();
                Assert.Equal("enter_room", (string)enter["params"]["action"]);
                Assert.Equal(280103, (int)enter["params"]["roomId"]);
                Assert.False((bool)enter["params"]["reconnect"]);
                lua.DoString("Fish.Logic.EnterRoom()");
                Assert.Equal(0, (int)server.Request()["params"]["roomId"]);
            }
            // CanFire answers false with roomId 0 and true once a room id is set.
            Game.roomId = 0;
            Assert.False(lua.DoString<bool>("return Fish.Logic.CanFire()"));
            Game.roomId = 280103;
            Assert.True(lua.DoString<bool>("return Fish.Logic.CanFire()"));
            Game.roomId = 0;
            // A write from Lua changes the C# static, and both sides then read the same 7.
            lua.DoString("Fish.Logic.enterRoomId = 7");
            Assert.Equal(7, Logic.enterRoomId);
            Assert.Equal(7, lua.DoString<int>("return Fish.Logic.enterRoomId"));
        }

        [Fact]
        public void PositionSeatsAndSpacesRoundTrip()
        {
            // With own seat 2, seat 2 is relative seat 0. GetSeatIdByRelativeSeat turns the
            // relative seat back into 3.
            Game.seatId = 2;
            Assert.Equal(0, lua.DoString<int>("return Fish.Position.GetRelativeSeat(2)"));
            Assert.Equal(3, lua.DoString<int>("return Fish.Position.GetSeatIdByRelativeSeat(Fish.Position.GetRelativeSeat(3))"));
            Game.seatId = 0;
            // Lua tables with x and y pass in as Vector2, and each chain of conversions must come
            // back to the start within 0.01.
            Vector2 back = lua.DoString<Vector2>("local P = Fish.Position; return P.View2UI(P.Screen2View(P.UI2Screen({x = 100, y = -50})))");
            Assert.True((back - new Vector2(100, -50)).magnitude < 0.01f);
            Vector2 design = lua.DoString<Vector2>("local P = Fish.Position; return P.View2Design(P.Design2View({x = 640, y = 360}))");
            Assert.True((design - new Vector2(640, 360)).magnitude < 0.01f);
            Assert.NotEqual(Position.GetBatteryPositionUI(0), Position.GetBatteryPositionUI(2));
            Assert.Equal(Position.GetBatteryPositionUI(1), lua.DoString<Vector2>("return Fish.Position.GetBatteryPositionUI(1)"));
            // halfUIWidth still reads 640 after uiWidth becomes 2000, so the write does not
            // recompute it. Position.Init is called after the asserts.
            lua.DoString("Fish.Position.uiWidth = 2000");
            Assert.Equal(2000f, Position.uiWidth);
            Assert.Equal(640f, lua.DoString<float>("return Fish.Position.halfUIWidth"));
            Position.Init();
        }

        [Fact]
        public void AutoFireFlagsAndModeFromLua()
        {
            AutoFire auto = AutoFire.inst;
            // StopAutoFire puts this defaultLock of 5 back into autoLockNum further down.
            auto.defaultLock = 5;
            // 1152921504606846977 is 2^60 + 1, which a double would round. The exact equality
            // shows the value reached C# as a 64-bit integer.
            lua.DoString("local a = Fish.AutoFire.Inst; a.isAutoFire = true; a.isAutoLock = true; a.autoLockNum = 2; a.leftTime = 1152921504606846977");
            Assert.True(auto.isAutoFire && auto.isAutoLock);
            Assert.Equal(2, auto.autoLockNum);
            Assert.Equal(1152921504606846977L, auto.leftTime);

            auto.autoMode = AutoFire.AutoMode.Timed;
            // Lua builds a second AutoFire, copies the mode into it and replaces the static inst.
            // C# sees the new object, and the old one is put back afterwards.
            lua.DoString("local a = Fish.AutoFire.Inst; local other = Fish.AutoFire.New(); other.autoMode = a.autoMode; Fish.AutoFire.inst = other");
            Assert.Equal(AutoFire.AutoMode.Timed, AutoFire.inst.autoMode);
            Assert.NotSame(auto, AutoFire.inst);
            AutoFire.inst = auto;
            // Assigning a plain number to the enum property raises an error naming AutoMode, and
            // pcall returns that error.
            string refused = lua.DoString<string>("local ok, err = pcall(function() Fish.AutoFire.Inst.autoMode = 1 end); return err");
            Assert.Contains("AutoMode", refused);

            lua.DoString("Fish.AutoFire.Inst:StopAutoFire()");
            Assert.False(auto.isAutoFire || auto.isAutoLock);
            Assert.Equal(5, auto.autoLockNum);
        }

        [Fact]
        public void ConfigItemRowsReadAndWrittenFromLua()
        {
            // The Lua function raises the price by one, replaces actions with a converted Lua
            // table and copies itemName into the global lastName. Config.Init is called at the
            // end, after these edits to the shared row.
            Config.Item item = Config.GetItem(3101);
            int price = item.price;
            LuaFunction edit = lua.DoString<LuaFunction>("return function(it) it.price = it.price + 1; it.actions = {'use', 'sell'}; lastName = it.itemName end");
            edit.Call(item);
            Assert.Equal(price + 1, item.price);
            Assert.Equal(new[] { "use", "sell" }, item.actions);
            Assert.Equal(item.itemName, lua.DoString<string>("return lastName"));
            Assert.IsType<Config.Item>(lua.DoString<object>("return Fish.Config.Item.New()"));
            Config.Init();
        }

        [Fact]
        public void PropertyEventNameChangedFromLua()
        {
            // The original event name is kept and written back once the Lua write has been
            // checked.
            string name = PropertyEvents.event_add_property;
            Assert.Equal(name, lua.DoString<string>("return Fish.PropertyEvents.event_add_property"));
            lua.DoString("Fish.PropertyEvents.event_add_property = 'property_from_lua'");
            Assert.Equal("property_from_lua", PropertyEvents.event_add_property);
            PropertyEvents.event_add_property = name;
        }

        [Fact]
        public void WrongArgumentsRaiseLuaErrorsThatPcallCatches()
        {
            // Each pcall returns the error text for one case: an extra argument, a string where a
            // number belongs, and a bad constructor argument. The last line shows the state still
            // runs code after these errors.
            string count = lua.DoString<string>("local ok, err = pcall(Fish.Logic.CanFire, 1); return err");
            Assert.Contains("no overload for method takes '1' arguments", count);
            string type = lua.DoString<string>("local ok, err = pcall(Fish.Logic.EnterRoom, 'lobby'); return err");
            Assert.Contains("number expected, got string", type);
            string ctor = lua.DoString<string>("local ok, err = pcall(Fish.Logic.New, 1); return err");
            Assert.Contains("invalid arguments to ctor method: Fish.Logic.New", ctor);
            Assert.Equal(3, lua.DoString<int>("return 1 + 2"));
        }
    }
}
