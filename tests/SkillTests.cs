/*
 * Drives the game's skill effects end to end: each test boots the game, dispatches server messages
 * as single-quoted JSON, advances the player loop by frames or seconds, and checks the events
 * raised, the effect objects under UI.view and the requests the client sent. The constructor
 * listens to five events and records their names in heard, and Dispose unhooks the same handler
 * instances and releases the game, so each test starts with an empty record. Requests works with
 * TestServer by sending a wing_info request as a marker and reading everything before it, so a
 * test can inspect the requests sent so far without waiting on a read that never ends.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class SkillTests : System.IDisposable
    {
        private readonly List<string> heard = new List<string>();
        /// <summary>
        /// Kept so Dispose can pass Ignore the very delegates given to Listen; a freshly built
        /// lambda would be a different delegate instance.
        /// </summary>
        private readonly EventCenter.Handler[] handlers;
        private static readonly string[] events = { "laser_begin", "laser_fire", "rotate_battery", "nbomb_begin", "boss_end" };

        public SkillTests()
        {
            Boot.Start();
            // Each handler closes over its own event name e, so heard holds the names of the fired
            // events in firing order, whatever arguments they carried.
            handlers = events.Select(e => (EventCenter.Handler)(args => heard.Add(e))).ToArray();
            for (int i = 0; i < events.Length; i++)
            {
                EventCenter.Listen(events[i], handlers[i]);
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < events.Length; i++)
            {
                EventCenter.Ignore(events[i], handlers[i]);
            }
            Game.Release();
        }

        /// <summary>
        /// Builds one fish entry in the same single-quoted form as every dispatched message; only
        /// the id, resource id and position vary, and the path and enter time are fixed.
        /// </summary>
        private static string Fish(int fishId, int resId, float x, float y)
        {
            return "{'fishId':" + fishId + ",'fishResId':" + resId + ",'pathId':2810,'enterTime':100,'x':" + x + ",'y':" + y + "}";
        }

        private static void Enter(params string[] fishes)
        {
            // The shared tail of a player entry, closing its object: user id and seat are put in
            // front of it, so seat 0 (user 0) and seat 1 (user 9) get the same cannon, weapons and
            // gold.
            string player = "'cannonId':108,'weaponId':2101,'maxWeaponId':2103,'gold':1000}";
            // The fishes are joined into the room's fish list; called with no arguments, the list
            // is empty, as several tests below use.
            Boot.Dispatch("{'msgId':3011,'result':{'roomId':1,'seatId':0,'time':100,'cannons':[108],'players':[{'userId':0,'seatId':0," + player
                + ",{'userId':9,'seatId':1," + player + "],'fishes':[" + string.Join(",", fishes) + "]}}");
            // One frame lets the entered room take effect before the test dispatches skills into
            // it.
            PlayerLoop.RunFrame();
        }

        /// <summary>
        /// The host's finger: down at a UI point, dragged to another, lifted there.
        /// </summary>
        private static void Touch(Vector2 fromUI, Vector2 toUI)
        {
            // Press, move and release each get their own frame so the game sees three separate
            // states; the drag from fromUI to toUI is what sets the aim.
            Input.mousePosition = Position.UI2Screen(fromUI);
            Input.mouseButtonHeld = true;
            PlayerLoop.RunFrame();
            Input.mousePosition = Position.UI2Screen(toUI);
            PlayerLoop.RunFrame();
            Input.mouseButtonHeld = false;
            PlayerLoop.RunFrame();
        }

        /// <summary>
        /// The requests sent up to now, read up to a marker request.
        /// </summary>
        private static List<JObject> Requests(TestServer server)
        {
            // Only this request's place in the stream matters: reading stops at it, so the loop
            // returns exactly what was sent before and never blocks. The returned requests are
            // consumed, so a later call sees only newer ones.
            NetSender.GetWingInfo();
            var requests = new List<JObject>();
            for (JObject request = server.Request(); (string)request["params"]["action"] != "wing_info"; request = server.Request())
            {
                requests.Add(request);
            }
            return requests;
        }

        private static IEnumerable<int> Hits(List<JObject> requests, string action)
        {
            // Yields the fishId of each request with the given action, in sending order.
            return requests.Where(r => (string)r["params"]["action"] == action).Select(r => (int)r["params"]["fishId"]);
        }

        [Fact]
        public void LaserAimsByDragFiresOnReleaseBouncesAndReportsItsHits()
        {
            using (TestServer server = new TestServer())
            {
                // Fish 1 lies on the first leg of a shot at 45 degrees; fish 2 on no leg.
                Enter(Fish(1, 1101, -100, -10), Fish(2, 1101, 0, 300));
                // Beginning this skill for seat 0 must put the local player into laser mode before
                // any touch counts.
                Boot.Dispatch("{'msgId':3022,'result':{'seatId':0,'skillId':5106}}");
                Assert.True(Game.play.isSkillLaser);
                Vector2 fire = Position.GetFirePositionUI(0);
                // Pressed 100 units above the fire point and dragged 100 to the right, so the aim
                // ends at offset (100, 100) and release fires.
                Touch(fire + new Vector2(0, 100), fire + new Vector2(100, 100));
                // Begin comes from the skill message, rotation from the drag, and fire only from
                // the release.
                Assert.Equal(new[] { "laser_begin", "rotate_battery", "laser_fire" }, heard);
                JObject shot = Requests(server).Single(r => (string)r["params"]["action"] == "laser_fire");
                // The fire request carries the release point as a UI percentage, compared to three
                // decimals.
                Assert.Equal(Position.Value2PercentUI(fire + new Vector2(100, 100)).x, (float)shot["params"]["x"], 3);

                // The beam bounces three times: four bodies; the head is gone after about 2.3 s.
                PlayerLoop.Run(2.6f);
                Transform laser = UI.view.GetComponentInChildren<GameEffectLaser>().transform;
                Assert.Equal(4, laser.GetComponentsInChildren<Transform>().Count(t => t.name == "e_shandian_leve01"));
                Assert.DoesNotContain(laser.GetComponentsInChildren<Transform>(), t => t.name == "e_shandian_leve01_tou");
                // A fish that comes onto the last leg afterwards is still hit.
                Boot.Dispatch("{'msgId':3013,'result':{'fishes':[" + Fish(3, 1101, -286, 216) + "]}}");
                // A tenth of a second gives the laser frames to test the newly entered fish
                // against its legs.
                PlayerLoop.Run(0.1f);
                // The earlier Requests call consumed the fire request, so this collects every hit
                // reported since then.
                List<int> hits = Hits(Requests(server), "laser_hit_fish").ToList();
                Assert.Contains(1, hits);
                Assert.Contains(3, hits);
                Assert.DoesNotContain(2, hits);

                // The skill end clears laser mode at once, but the big win showing the 800 gain
                // appears only after about a second, by which time the laser effect is gone.
                Boot.Dispatch("{'msgId':3024,'result':{'seatId':0,'skillId':5106,'gain':800}}");
                Assert.False(Game.play.isSkillLaser);
                PlayerLoop.Run(1.1f);
                Assert.Equal(Utils.GetGainNumberString(800), UI.view.GetComponentInChildren<GameEffectBigwin>().text.text);
                Assert.Null(UI.view.GetComponentInChildren<GameEffectLaser>());

                // Another seat's laser draws from the server's point and reports nothing.
                Boot.Dispatch("{'msgId':3022,'result':{'seatId':1,'skillId':5107}}");
                // The server's x and y are percentages, like those in the local fire request.
                Boot.Dispatch("{'msgId':3023,'result':{'seatId':1,'skillId':5107,'x':0.5,'y':0.9}}");
                PlayerLoop.Run(0.5f);
                // Another seat's beam uses a different head object, with leve02 in its name.
                Assert.Contains(UI.view.GetComponentsInChildren<Transform>(), t => t.name == "e_shandian_leve02_tou");
                // No hit requests are sent for another seat's beam.
                Assert.Empty(Hits(Requests(server), "laser_hit_fish"));
            }
        }

        [Fact]
        public void NuclearBombFliesExplodesAndPaysOnlyItsOwnSeat()
        {
            using (TestServer server = new TestServer())
            {
                Enter(Fish(1, 1101, 0, 0), Fish(2, 1101, 15, 0), Fish(3, 1101, 600, 300));
                // Both seats begin the bomb, but only the local touch sends a fire request.
                Boot.Dispatch("{'msgId':3022,'result':{'seatId':0,'skillId':5110}}");
                Boot.Dispatch("{'msgId':3022,'result':{'seatId':1,'skillId':5110}}");
                // A tap at the UI origin is reported as x 0.5, the middle of the screen as a
                // percentage.
                Touch(Vector2.zero, Vector2.zero);
                JObject fire = Requests(server).Single(r => (string)r["params"]["action"] == "nbomb_fire");
                Assert.Equal(0.5f, (float)fire["params"]["x"], 3);

                // The server's echo of the fire point starts the flight; after 2.8 s the bomb has
                // exploded and sent its explode request.
                Boot.Dispatch("{'msgId':3023,'result':{'seatId':0,'skillId':5110,'x':0.5,'y':0.5}}");
                PlayerLoop.Run(2.8f);
                JObject explode = Requests(server).Single(r => (string)r["params"]["action"] == "nbomb_explode");
                // Fish 1 and 2 are in range but too close together for both; fish 3 is out of range.
                Assert.Equal(new[] { 1 }, explode["params"]["fishes"].Select(f => (int)f));

                // Seat 1's empty blast takes only its own bomb; the player's pays a big win.
                Boot.Dispatch("{'msgId':3024,'result':{'seatId':1,'skillId':5110,'gain':0}}");
                // Seat 1's zero gain opens no message box and removes only its own bomb effect,
                // leaving one.
                PlayerLoop.Run(2.1f);
                Assert.Single(UI.view.GetComponentsInChildren<GameEffectNbomb>());
                Assert.Empty(UI.canvas.GetComponentsInChildren<MessageBox>());
                Boot.Dispatch("{'msgId':3024,'result':{'seatId':0,'skillId':5110,'gain':900}}");
                PlayerLoop.Run(3.1f);
                Assert.Equal(Utils.GetGainNumberString(900), UI.view.GetComponentInChildren<GameEffectBigwin>().text.text);
            }
            // Checked after the server is disposed: both seats' begins raise nbomb_begin, and none
            // of the other listened events fire.
            Assert.Equal(new[] { "nbomb_begin", "nbomb_begin" }, heard);
        }

        [Fact]
        public void SkillGainsAreReleasedOnceAsGoldOfTheBigWin()
        {
            var held = new List<string>();
            // Each release is recorded as itemId:count so the order and count of releases can be
            // compared.
            EventCenter.Handler record = args => held.Add(args[0] + ":" + args[1]);
            EventCenter.Listen(PropertyEvents.event_add_property_lua, record);
            Enter();
            Boot.Dispatch("{'msgId':3022,'result':{'seatId':0,'skillId':5106}}");
            Boot.Dispatch("{'msgId':3024,'result':{'seatId':0,'skillId':5106,'gain':800}}");
            Boot.Dispatch("{'msgId':3022,'result':{'seatId':0,'skillId':5110}}");
            Boot.Dispatch("{'msgId':3024,'result':{'seatId':0,'skillId':5110,'gain':900}}");
            // Twenty seconds covers both held releases; each gain comes out once, in order, as
            // item 101.
            PlayerLoop.Run(20f);
            EventCenter.Ignore(PropertyEvents.event_add_property_lua, record);
            Assert.Equal(new[] { "101:800", "101:900" }, held);
        }

        [Fact]
        public void LasersOfTwoSeatsBothBegin()
        {
            Enter();
            // Another seat's laser beginning first must not stop the local one; both raise
            // laser_begin and the local player still enters laser mode.
            Boot.Dispatch("{'msgId':3022,'result':{'seatId':1,'skillId':5107}}");
            Boot.Dispatch("{'msgId':3022,'result':{'seatId':0,'skillId':5106}}");
            Assert.Equal(new[] { "laser_begin", "laser_begin" }, heard);
            Assert.True(Game.play.isSkillLaser);
        }

        [Fact]
        public void BombThatKillsNothingSaysSo()
        {
            Enter();
            Boot.Dispatch("{'msgId':3022,'result':{'seatId':0,'skillId':5110}}");
            // A zero gain for the local seat shows the string_meidazhao box once about two seconds
            // have passed.
            Boot.Dispatch("{'msgId':3024,'result':{'seatId':0,'skillId':5110,'gain':0}}");
            PlayerLoop.Run(2.1f);
            Assert.Equal(Config.Str("string_meidazhao"), Boot.LastBox().content.text);
        }

        [Fact]
        public void BuddhaPalmStrikesKillsTheBurstAndEndsTheBossEvent()
        {
            var held = new List<object[]>();
            EventCenter.Handler record = args => held.Add(args);
            EventCenter.Listen(PropertyEvents.event_add_property_lua, record);
            using (TestServer server = new TestServer())
            {
                Enter(Fish(7, 1409, 0, 0), Fish(1, 1101, 100, 0), Fish(2, 1101, -500, 200));
                // This message names fish 7 by fId; its 6000 gain is held rather than added at
                // once, as the final check shows.
                Boot.Dispatch("{'msgId':3005,'result':{'gameId':1,'seatId':0,'fId':7,'fFlg':3,'rounds':5,'awake_round':5,'max_rounds':5,'wpId':2101,'boxId':0,"
                    + "'is_carrier_ball':false,'gain':[{'name':'gold','count':6000,'itemId':1}]}}");
                GameEffectRuLaiShenZhang palm = UI.view.GetComponentInChildren<GameEffectRuLaiShenZhang>();
                // The palm effect takes the struck fish as its child.
                Assert.Same(palm.transform, palm.fishObj.transform.parent);
                PlayerLoop.Run(14f);
                JObject strike = Requests(server).Single(r => (string)r["params"]["action"] == "rulaishenzhang_fire");
                // The strike reports the other fish on screen, 1 and 2, in that order.
                Assert.Equal(new[] { 1, 2 }, strike["params"]["fishes"].Select(f => (int)f));
            }
            // With five rounds the nearer fish dies first.
            Boot.Dispatch("{'msgId':3025,'result':{'seatId':0,'weaponId':2101,'fishes':{'1':20,'2':30}}}");
            // Half a second after the kill message only fish 2, the farther one at (-500, 200), is
            // still on screen; 1.7 s later it is gone too.
            PlayerLoop.Run(0.5f);
            Assert.Equal(new[] { 2 }, GameView.inst.GetFishesInScreen().Select(f => f.fishId));
            PlayerLoop.Run(1.7f);
            Assert.Empty(GameView.inst.GetFishesInScreen());
            PlayerLoop.Run(10f);
            EventCenter.Ignore(PropertyEvents.event_add_property_lua, record);
            // The single release is item 101 with 6000 as a long, the count from the gain list
            // above.
            Assert.Equal(new object[] { 101, 6000L }, held.Single());
            Assert.Contains("boss_end", heard);
            Assert.False(Game.isBossEvent);
            Assert.Null(UI.view.GetComponentInChildren<GameEffectRuLaiShenZhang>());
        }

        [Fact]
        public void LinesAndRangesFindTheFishTheyReach()
        {
            // In view units: fish 1 at (0, 0), fish 2 at (0.3, 0), fish 3 at (5, 2.5).
            float unit = Position.uiHeight / Position.viewHeight;
            // unit converts view units to the UI units Fish takes, so the fishes land at the view
            // positions stated above.
            Enter(Fish(1, 1101, 0, 0), Fish(2, 1101, 0.3f * unit, 0), Fish(3, 1101, 5 * unit, 2.5f * unit));
            // Fish 2 at (0.3, 0) lies 0.3/√2 ≈ 0.21 view units off the diagonal yet is found with
            // width 0, so a fish's own extent counts, not only its centre.
            Assert.Equal(new[] { 1, 2 }, GameView.inst.GetFishAtLine(new Vector2(-1, -1), new Vector2(1, 1), 0));
            // A vertical line at x 5 with width 0.2 reaches fish 3 at (5, 2.5) and neither fish
            // near the origin.
            Assert.Equal(new[] { 3 }, GameView.inst.GetFishAtLine(new Vector2(5, -5), new Vector2(5, 5), 0.2f));
            // The segment from (2, 0) to (4, 0) starts 1.7 past fish 2, so nothing is found.
            Assert.Empty(GameView.inst.GetFishAtLine(new Vector2(2, 0), new Vector2(4, 0), 0));
            // Range 1 holds fish 1 and 2; range 10 holds all three, but picking 2 spread apart
            // gives 1 and 3, passing over fish 2 just 0.3 from fish 1.
            Assert.Equal(new[] { 1, 2 }, GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 1));
            Assert.Equal(new[] { 1, 3 }, GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10, 2));
            Vector2 point = new Vector2(2, 1);
            // Rotating (2, 1) about (1, 1) by a quarter turn moves the offset (1, 0) to (0, 1),
            // giving (1, 2): the turn is counterclockwise.
            Utils.Rotate(ref point, new Vector2(1, 1), Mathf.PI / 2);
            Assert.Equal(1, point.x, 4);
            Assert.Equal(2, point.y, 4);
        }
    }
}
