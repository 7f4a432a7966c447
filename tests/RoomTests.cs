/*
 * Plays fishing-room scenes against the client without a network. Room, shot, fury, lock, wing and
 * tip replies go through Boot.Dispatch, PlayerLoop advances time, and the tests check cannons,
 * beams, fish animation, recorded FMOD sounds and raised events. Helpers build the 3011 enter
 * reply from player and fish JSON. The room time is 100, so a fish's enterTime says how long ago
 * it entered its path. Each test starts from a booted client with an empty bag and a cleared sound
 * list. Dispose resets the game, the seat and the Wing and Handler singletons so the next test
 * does not inherit them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using FmodSound;
using Newtonsoft.Json.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Fish.Tests
{
    public class RoomTests : System.IDisposable
    {
        public RoomTests()
        {
            Boot.Start();
            Boot.Dispatch("{'msgId':1001,'result':{'tabs':[{'items':[]}]}}");
            FmodSoundStudioEmitter.played.Clear();
        }

        public void Dispose()
        {
            Game.Release();
            Game.seatId = 0;
            Wing.inst = new Wing();
            Handler.inst = new Handler();
        }

        /// <summary>
        /// Every player has 1000 gold, weapon 2101 unlocked up to 2103 and wing 13901; more appends
        /// extra fields such as rareGuns.
        /// </summary>
        private static string Player(int seatId, long userId, int cannonId, string more = "")
        {
            return "{'userId':" + userId + ",'seatId':" + seatId + ",'gold':1000,'weaponId':2101,'maxWeaponId':2103,'cannonId':" + cannonId
                + ",'dressWing':13901" + more + "}";
        }

        /// <summary>
        /// A fish placed in the design space that entered its path some seconds ago.
        /// </summary>
        private static string Fish(int fishId, int resId, int pathId, double ago, float x = 0, float y = 0)
        {
            // The room time is 100, so ago 5 gives enterTime 95. InvariantCulture keeps a point as
            // the separator for fractional ages.
            double enter = 100 - ago;
            return "{'fishId':" + fishId + ",'fishResId':" + resId + ",'pathId':" + pathId + ",'enterTime':" + enter.ToString(CultureInfo.InvariantCulture)
                + ",'frozenTime':0,'x':" + x + ",'y':" + y + "}";
        }

        private static void Enter(int seatId, string fishes, params string[] players)
        {
            // Every room entered this way uses id 280100123, and one frame lets the view build.
            Boot.Dispatch(EnterReply(seatId, 280100123, fishes, players));
            PlayerLoop.RunFrame();
        }

        private static string EnterReply(int seatId, int roomId, string fishes, params string[] players)
        {
            return "{'msgId':3011,'result':{'roomId':" + roomId + ",'seatId':" + seatId + ",'time':100,'cannons':[108,109,111,113],'players':[" + string.Join(",", players)
                + "],'fishes':[" + fishes + "]}}";
        }

        /// <summary>
        /// Returns the first weapon of type T whose player sits in seatId; First throws if there is
        /// none.
        /// </summary>
        private static T Cannon<T>(int seatId) where T : Fish.PlayerWeapon
        {
            return UI.view.GetComponentsInChildren<T>().First(w => w.playerInfo.seatId == seatId);
        }

        [Fact]
        public void EnteringSeatsThePlayersAndEachShotPlaysItsCannon()
        {
            using (TestServer server = new TestServer())
            {
                // EnterRoom asks for room 0. The reply goes back through the socket, and frames
                // are pumped for up to about 3 s until GameView exists.
                Logic.EnterRoom();
                Assert.Equal(0, (int)server.Request("enter_room")["params"]["roomId"]);
                server.Send(EnterReply(0, 280100123, "", Player(0, 0, 111), Player(1, 200, 108), Player(3, 300, 109)));
                for (int i = 0; i < 300 && GameView.inst == null; i++)
                {
                    Thread.Sleep(10);
                    PlayerLoop.RunFrame();
                }
            }
            PlayerLoop.RunFrame();
            Assert.Equal(280100123, Game.roomId);

            // An own shot, 3001, costs 2 and leaves a total of 998.
            Boot.Dispatch("{'msgId':3001,'reason':0,'bulletId':1,'weaponId':2102,'gold':2,'totalGold':998}");
            Assert.Equal("cannon_111_body_fire", Cannon<PlayerWeaponCannon111>(0).ani.lastPlayed);
            // Exactly one sound is recorded, one of fire1 to fire6.
            Assert.Matches("^fire[1-6]$", FmodSoundStudioEmitter.played.Single());
            Assert.Equal(998, Game.players.me.gold);
            Assert.Equal(2, Game.players.me.curWeapon.costGold);

            // Other seats' shots play their clips without a sound.
            Boot.Dispatch("{'msgId':3002,'seatId':1,'bulletId':2,'weaponId':2101,'x':0,'y':0,'gold':500}");
            Boot.Dispatch("{'msgId':3002,'seatId':3,'bulletId':3,'weaponId':2101,'x':0,'y':0,'gold':500}");
            Boot.Dispatch("{'msgId':3002,'seatId':2,'bulletId':4,'weaponId':2101,'x':0,'y':0,'gold':500}");
            Assert.Equal("fire", Cannon<PlayerWeaponCannon108>(1).animator.lastPlayed);
            // The Spine cannon 109 queues fire and then standby on track 0.
            Assert.Equal(new[] { "fire", "standby" }, Cannon<PlayerWeaponCannon109>(3).skeleton.AnimationState.tracks[0]);
            Assert.Single(FmodSoundStudioEmitter.played);

            // In fury the own cannon plays its fury sound; a refused shot fires nothing.
            Boot.Dispatch("{'msgId':3014,'result':{'seatId':0,'isFury':true,'furyLevel':1}}");
            Boot.Dispatch("{'msgId':3001,'reason':0,'bulletId':5,'weaponId':2102,'gold':2,'totalGold':996}");
            // Reason 1 is a refused shot: no second fury sound is played, so the count stays at 2.
            Boot.Dispatch("{'msgId':3001,'reason':1,'bulletId':6,'weaponId':2102,'gold':0,'totalGold':996}");
            Assert.Equal("fury_111", FmodSoundStudioEmitter.played.Last());
            Assert.Equal(2, FmodSoundStudioEmitter.played.Count);
        }

        [Fact]
        public void ACannonOfLevelsSeatsThePlayerAndTheFishCome()
        {
            // Replace limits the room's cannons to 115, a cannon with levels, shown as
            // cannon_115_1.
            Boot.Dispatch(EnterReply(0, 280100123, Fish(1, 1101, 2, 0), Player(0, 0, 115)).Replace("[108,109,111,113]", "[115]"));
            PlayerLoop.RunFrame();
            Assert.Equal("cannon_115_1", Cannon<Fish.PlayerWeapon>(0).name);
            Assert.Equal(115, Game.players.me.cannonId);
            Assert.NotNull(GameView.inst.GetFishByFishId(1));
        }

        [Fact]
        public void SeatsAreTurnedSoThePlayerSitsAtTheBottom()
        {
            Enter(2, "", Player(2, 0, 108), Player(0, 200, 108));
            Transform mine = Cannon<PlayerWeaponCannon108>(2).transform;
            Transform across = Cannon<PlayerWeaponCannon108>(0).transform;
            // The own seat 2 is drawn at seat 0's UI position, the bottom.
            Assert.Equal(Position.GetCannonPositionUI(0), (Vector2)mine.localPosition);
            Assert.True(across.localPosition.y > 0);
            // The opposite seat is above and turned 180 degrees, checked to one decimal.
            Assert.Equal(180, across.localEulerAngles.z, 1);
        }

        [Fact]
        public void FuryBeamReachesTheLockedFishWhileTheGoldCoversAFuryShot()
        {
            // The fish sits 320 UI units above the muzzle of seat 0.
            Enter(0, Fish(1, 1101, 2, 0, -320, 90), Player(0, 0, 108), Player(1, 200, 113));
            Boot.Dispatch("{'msgId':3014,'result':{'seatId':0,'isFury':true,'furyLevel':2}}");
            Boot.Dispatch("{'msgId':3014,'result':{'seatId':1,'isFury':true,'furyLevel':2}}");
            Boot.Dispatch("{'msgId':3015,'result':{'seatId':0,'fishId':1}}");
            Boot.Dispatch("{'msgId':3015,'result':{'seatId':1,'fishId':1}}");
            PlayerLoop.RunFrame();
            PlayerWeaponCannon108 mine = Cannon<PlayerWeaponCannon108>(0);
            PlayerWeaponCannon113 other = Cannon<PlayerWeaponCannon113>(1);
            Assert.True(mine.bulletFury.activeSelf);
            Assert.Equal(0.5f, mine.bulletFury.transform.localScale.y, 3);

            // A fury shot of weapon 2101 (cost 1) at tier 2 needs 3 gold.
            Boot.Dispatch("{'msgId':3001,'reason':0,'bulletId':1,'weaponId':2101,'gold':1,'totalGold':2}");
            PlayerLoop.RunFrame();
            // A total of 2 is below the 3 needed, so the beam goes off.
            Assert.False(mine.bulletFury.activeSelf);
            // A total of 3 covers the shot, and the beam returns.
            Boot.Dispatch("{'msgId':3001,'reason':0,'bulletId':2,'weaponId':2101,'gold':1,'totalGold':3}");
            PlayerLoop.RunFrame();
            Assert.True(mine.bulletFury.activeSelf);

            // The own refused shot, or a weapon above the own unlocked one, gates only the own
            // beam; the catch ends both.
            Boot.Dispatch("{'msgId':3001,'reason':1,'bulletId':3,'weaponId':2101,'gold':0,'totalGold':3}");
            PlayerLoop.RunFrame();
            Assert.False(mine.bulletFury.activeSelf);
            Assert.True(other.bulletFury.activeSelf);
            // 2104 is above the max weapon 2103 set by Player, so only the own beam goes off.
            Boot.Dispatch("{'msgId':3001,'reason':0,'bulletId':4,'weaponId':2104,'gold':1,'totalGold':900}");
            PlayerLoop.RunFrame();
            Assert.False(mine.bulletFury.activeSelf);
            Assert.True(other.bulletFury.activeSelf);
            // Seat 1 catching fish 1 ends its beam and clears the own lock on that fish.
            Boot.Dispatch("{'msgId':3003,'seatId':1,'bulletId':9,'weaponId':2101,'fishId':1,'dirx':0,'diry':1,'items':[]}");
            PlayerLoop.RunFrame();
            Assert.False(other.bulletFury.activeSelf);
            Assert.Equal(0, Game.players.me.lockFishId);
        }

        [Fact]
        public void Rare109GrowsWingsInFuryAndKeepsThemHiddenAfter()
        {
            Enter(0, "", Player(0, 0, 109, ",'rareGuns':{'109':1}"));
            PlayerWeaponCannon109 cannon = Cannon<PlayerWeaponCannon109>(0);
            // Fury on plays changebefore, then standby2.
            Boot.Dispatch("{'msgId':3014,'result':{'seatId':0,'isFury':true,'furyLevel':0}}");
            Assert.Equal(new[] { "changebefore", "standby2" }, cannon.skeleton.AnimationState.tracks[0]);
            cannon.chibang.SetActive(false);
            // The wings are forced off, and 1.6 s into the fury they are shown again.
            PlayerLoop.Run(1.6f);
            Assert.True(cannon.chibang.activeSelf);

            Boot.Dispatch("{'msgId':3014,'result':{'seatId':0,'isFury':false,'furyLevel':0}}");
            Assert.Equal(new[] { "changeafter", "standby" }, cannon.skeleton.AnimationState.tracks[0]);
            Assert.False(cannon.chibang.activeSelf);

            // Fury that ends before the wings show leaves them hidden.
            Boot.Dispatch("{'msgId':3014,'result':{'seatId':0,'isFury':true,'furyLevel':0}}");
            PlayerLoop.Run(0.5f);
            // Fury ends 0.5 s in, and the pending wing show must not fire during the next 2 s.
            Boot.Dispatch("{'msgId':3014,'result':{'seatId':0,'isFury':false,'furyLevel':0}}");
            PlayerLoop.Run(2f);
            Assert.False(cannon.chibang.activeSelf);
        }

        [Fact]
        public void ASeatWearsItsWingAndSwapsItOnADress()
        {
            Enter(0, "", Player(0, 0, 108), Player(1, 200, 108));
            // Seat 0's wing is the own one; its child is named by the full wing id 13901.
            Transform wing = UI.view.Find("Seats/wing_0");
            Assert.Equal("13901", wing.GetChild(0).name);
            Assert.Equal("standby", wing.GetComponentInChildren<SkeletonGraphic>().AnimationState.tracks[0].Last());
            // userId 200 sits in seat 1, so the first dress leaves wing_0 alone.
            Boot.Dispatch("{'msgId':3019,'result':{'userId':200,'wingId':3902,'autoLock':false}}");
            Boot.Dispatch("{'msgId':3019,'result':{'userId':0,'wingId':3902,'autoLock':false}}");
            PlayerLoop.RunFrame();
            // wingId 3902 shows as child 13902, and the old child is gone.
            Assert.Equal("13902", wing.GetChild(0).name);
            Assert.Equal(1, wing.childCount);
            Assert.Equal(3902, Wing.inst.dressedWingId);
        }

        [Fact]
        public void AutoLockPicksTheBestFishOnScreenAndRetriesWhileNone()
        {
            var picks = new List<int>();
            EventCenter.Handler record = args => picks.Add((int)args[0]);
            EventCenter.Listen("auto_lock_fish", record);
            using (TestServer server = new TestServer())
            {
                // An empty room: each search finds nothing and reports 0.
                Enter(0, "", Player(0, 0, 108));
                // A second ask while the first retries keeps one search going.
                Boot.Dispatch("{'msgId':3019,'result':{'userId':0,'wingId':3901,'autoLock':true}}");
                PlayerLoop.Run(0.2f);
                Boot.Dispatch("{'msgId':3019,'result':{'userId':0,'wingId':3901,'autoLock':true}}");
                PlayerLoop.Run(0.2f);
                Assert.Equal(new[] { 0, 0 }, picks);

                // 1501 scores most but swims off the screen; 1206 beats 1101.
                Boot.Dispatch("{'msgId':3013,'result':{'fishes':[" + Fish(1, 1101, 2, 0) + "," + Fish(2, 1206, 2, 0, 100) + "," + Fish(3, 1501, 2, 0, 2000) + "]}}");
                PlayerLoop.Run(1f);
                Assert.Equal(new[] { 0, 0, 2 }, picks);
                // The pick sends lock_fish with fish 2 and the room id.
                JObject request = server.Request("lock_fish");
                Assert.Equal(2, (int)request["params"]["fishId"]);
                Assert.Equal(280100123, (int)request["params"]["roomId"]);
            }
            // Once the lock comes back, no further picks follow over 2 s.
            Boot.Dispatch("{'msgId':3015,'result':{'seatId':0,'fishId':2}}");
            PlayerLoop.Run(2f);
            EventCenter.Ignore("auto_lock_fish", record);
            Assert.Equal(new[] { 0, 0, 2 }, picks);
        }

        [Fact]
        public void TipsShowAfterSeventyShotsAndOnAWeaponUnlock()
        {
            // The bag holds items 13101 and 13106 before entering room 280000123, not the Enter
            // default.
            Boot.Dispatch("{'msgId':1001,'result':{'tabs':[{'items':[{'id':1,'kindId':13101,'count':1},{'id':2,'kindId':13106,'count':1}]}]}}");
            Boot.Dispatch(EnterReply(0, 280000123, "", Player(0, 0, 108)));
            PlayerTips tips = UI.view.GetComponentInChildren<PlayerTips>();
            Assert.Equal("tips_fire", tips.tips.sprite.name);
            // The fire tip hides within 4 s and sits at seat 0's UI position.
            PlayerLoop.Run(4f);
            Assert.False(tips.bg.activeSelf);
            Assert.Equal(Position.GetSeatPositionUI(0), (Vector2)tips.transform.localPosition);

            string shot = "{'msgId':3001,'reason':0,'bulletId':1,'weaponId':2101,'gold':1,'totalGold':900}";
            // 69 shots stay under the threshold; the 70th shows the lock tip.
            for (int i = 0; i < 69; i++)
            {
                Boot.Dispatch(shot);
            }
            Assert.False(tips.bg.activeSelf);
            Boot.Dispatch(shot);
            Assert.Equal("tips_lock", tips.tips.sprite.name);
            // 0.4 s slides bg in to x 0.
            PlayerLoop.Run(0.4f);
            Assert.Equal(0, tips.bg.transform.localPosition.x, 3);

            // An unlock during the lock hint restarts the slide, and the old one does not end it.
            PlayerLoop.Run(4f);
            // Unlocking 2103 with an award of 500 shows the unlock tip.
            Boot.Dispatch("{'msgId':3018,'result':{'seatId':0,'weaponId':2103,'award':500}}");
            Assert.True(tips.unlock.activeSelf);
            Assert.Equal("500", tips.reward.text);
            // 2 s after the unlock the tip still shows, though the old slide's time is up. It
            // hides by 3 s, with bg back at x 200.
            PlayerLoop.Run(2f);
            Assert.True(tips.bg.activeSelf);
            PlayerLoop.Run(1f);
            Assert.False(tips.bg.activeSelf);
            Assert.Equal(200, tips.bg.transform.localPosition.x, 3);

            // 70 more shots bring the next tip, tips_super.
            for (int i = 0; i < 70; i++)
            {
                Boot.Dispatch(shot);
            }
            Assert.Equal("tips_super", tips.tips.sprite.name);
        }

        [Fact]
        public void FishStartOnTheirPathFlashFreezeAndFadeOut()
        {
            // Lantern 1115 on path 2810 entered 5 s ago; clown 1101 on path 1 entered 7 s ago.
            Enter(0, Fish(1, 1115, 2810, 5) + "," + Fish(2, 1101, 1, 7), Player(0, 0, 108));
            FishView lantern = GameView.inst.GetFishByFishId(1);
            FishView clown = GameView.inst.GetFishByFishId(2);
            AnimatorStateInfo state = lantern.animatorBone.GetCurrentAnimatorStateInfo(0);
            Assert.True(state.IsName("move_1"));
            // The move clip starts a quarter of the way through, matching its place on the path
            // after 5 s.
            Assert.Equal(0.25f, state.normalizedTime, 2);

            // A 3004 hit on fish 2 flashes it, and the flash is gone within 0.2 s.
            Boot.Dispatch("{'msgId':3004,'reason':0,'bulletId':1,'fishId':2}");
            PlayerLoop.RunFrame();
            Material material = clown.renderers[0].material;
            Assert.True(material.GetFloat("_Flash") > 0);
            PlayerLoop.Run(0.2f);
            Assert.Equal(0f, material.GetFloat("_Flash"));

            // Frozen fish keep their place on the path; 1101 has a second left when thawed.
            Boot.Dispatch("{'msgId':3016,'result':{'frozen':true}}");
            // Freezing stops the animator, and 2 s frozen do not use up the path.
            Assert.Equal(0, clown.animatorBone.speed);
            PlayerLoop.Run(2f);
            Assert.Same(clown, GameView.inst.GetFishByFishId(2));
            var died = new List<object[]>();
            EventCenter.Handler record = args => died.Add(args);
            EventCenter.Listen("fish_die", record);
            Boot.Dispatch("{'msgId':3016,'result':{'frozen':false}}");
            Assert.Equal(1, clown.animatorBone.speed);
            // 1.1 s after the thaw the clown leaves the screen, raising fish_die with fish 2, 0
            // and OUTSIDE.
            PlayerLoop.Run(1.1f);
            EventCenter.Ignore("fish_die", record);
            Assert.Equal(new object[] { 2, 0, FishDieBlendsReason.OUTSIDE }, died.Single());
            PlayerLoop.Run(1f);
            // It then fades, with alpha below 0.6 a second later, and is removed 2 s after that.
            Assert.True(clown.renderers[0].material.GetFloat("_Alpha") < 0.6f);
            PlayerLoop.Run(2f);
            Assert.Null(GameView.inst.GetFishByFishId(2));
        }

        [Fact]
        public void ACatchPlaysTheDeathOfItsFish()
        {
            // Level 3 and value 800 arrive before the god fish exists and are applied when it
            // spawns.
            Boot.Dispatch("{'msgId':3017,'result':{'level':3,'value':800,'maxValue':5000}}");
            Enter(0, Fish(1, 1401, 2810, 0) + "," + Fish(2, 1115, 2810, 0) + "," + Fish(3, 1510, 2810, 10) + "," + Fish(4, 1512, 2810, 0),
                Player(0, 0, 108));
            FishView1401 crab = (FishView1401)GameView.inst.GetFishByFishId(1);
            // Catch 3003 on the crab sets state 1 on both animators and plays its death sound.
            Boot.Dispatch("{'msgId':3003,'seatId':0,'bulletId':1,'weaponId':2101,'fishId':1,'dirx':0,'diry':1,'items':[]}");
            Assert.Equal(1, crab.animatorBone.GetInteger("state"));
            Assert.Equal(1, crab.dirllAni.GetInteger("state"));
            Assert.Contains("boss_crab_death", FmodSoundStudioEmitter.played);

            FishView1115 lantern = (FishView1115)GameView.inst.GetFishByFishId(2);
            Boot.Dispatch("{'msgId':3003,'seatId':0,'bulletId':2,'weaponId':2101,'fishId':2,'dirx':0,'diry':1,'items':[]}");
            // 1.1 s after its catch the lantern model has shrunk to zero.
            PlayerLoop.Run(1.1f);
            Assert.Equal(Vector3.zero, lantern.model.transform.localScale);
            Assert.Contains("catch_1115", FmodSoundStudioEmitter.played);

            // 1510 entered 10 s into its 20 s path: the exit clip starts 4.33 s later.
            FishView1510 dragon = (FishView1510)GameView.inst.GetFishByFishId(3);
            PlayerLoop.Run(3f);
            Assert.NotEqual("exit", dragon.animatorBone.lastPlayed);
            PlayerLoop.Run(0.5f);
            Assert.Equal("exit", dragon.animatorBone.lastPlayed);

            FishView1512 god = (FishView1512)GameView.inst.GetFishByFishId(4);
            // Level 3 picks sprites[2] and the third body effect, so the index is level minus 1.
            Assert.True(god.yuruyiGo.activeSelf);
            Assert.Equal("800", god.panelText.text);
            Assert.Same(god.sprites[2], god.panelRenderer.sprite);
            Assert.Equal(new[] { false, false, true, false }, god.bodyEffects.Select(e => e.activeSelf));
            // Level 4 plays Stand4 and updates the value and the max.
            Boot.Dispatch("{'msgId':3017,'result':{'level':4,'value':1200,'maxValue':5000}}");
            Assert.Equal("Stand4", god.caishendaoAnimator.lastPlayed);
            Assert.Equal("1200", god.panelText.text);
            Assert.Equal(5000, god.maxValue);

            // 3 s after its catch the crab is gone from the view.
            PlayerLoop.Run(3f);
            Assert.Null(GameView.inst.GetFishByFishId(1));
            // A catch of the unknown fish 99 ends the test, which passes only if the dispatch does
            // not throw.
            Boot.Dispatch("{'msgId':3003,'seatId':0,'bulletId':3,'weaponId':2101,'fishId':99,'dirx':0,'diry':1,'items':[]}");
        }
    }
}
