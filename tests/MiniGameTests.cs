/*
 * Runs mini-game components end to end by booting the framework, loading their prefabs and driving
 * them from both C# and the Lua state while the player loop is stepped by hand. Each test calls
 * methods through Lua or directly, advances simulated time with PlayerLoop.Run, and asserts on
 * component fields, broadcast EventCenter events and the list of played sound names. The
 * constructor clears that sound list and every Record call adds a listener before the action, so
 * counts and order of events can be checked afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using FmodSound;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Fish.Tests
{
    public class MiniGameTests
    {
        private readonly LuaState lua;

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one; clearing the
        /// played list keeps sound assertions to the current test.
        /// </summary>
        public MiniGameTests()
        {
            Boot.Start();
            lua = Framework4Unity.Instance.luaState;
            FmodSoundStudioEmitter.played.Clear();
        }

        private object Lua(string function, params object[] args)
        {
            // Runs a chunk that returns the given function expression, calls it with args and
            // yields the first return value, or null when the call returns nothing.
            return lua.DoString<LuaFunction>("return " + function).Call(args).FirstOrDefault();
        }

        /// <summary>
        /// The returned list fills with one args array per broadcast, in order, so tests can count
        /// calls and read their arguments.
        /// </summary>
        private static List<object[]> Record(string evt)
        {
            var heard = new List<object[]>();
            EventCenter.Listen(evt, args => heard.Add(args));
            return heard;
        }

        [Fact]
        public void JumpChargesWhileHeldJumpsOnReleaseThenWaitsToBeEnabled()
        {
            var starts = Record("evt_jump_jump_start");
            var overs = Record("evt_jump_jump_over");
            JumpMain jump = Asset.LoadPrefab<JumpMain>(UI.view, "ui_jump_jump", "jump_main");
            jump.slider.maxValue = 1.2f;
            jump.curve = AnimationCurve.Linear(0, 0, 1, 1);
            GameObject box = new GameObject("box");
            // The box is handed to Lua and input and line input are enabled before any press,
            // otherwise OnPointDown would be ignored.
            Lua("function(j, box) Fish.JumpMain.BoxState(box); Fish.JumpMain.EnableInputState(true); Fish.JumpMain.LineInputState(true) end", jump, box);
            PlayerLoop.RunFrame();
            // While the jump view exists the touch effect is expected off; the end of the test
            // checks that it comes back after the view is destroyed.
            Assert.False(UITouchEffect.inst.gameObject.activeSelf);

            // Hidden first so the later assertion proves that pressing is what shows it.
            jump.xuli.SetActive(false);
            Lua("function(j) j:OnPointDown() end", jump);
            PlayerLoop.Run(0.5f);
            // Half a second of holding against a maximum of 1.2 is expected to give 0.6, compared
            // to one decimal place.
            Assert.Equal(0.6f, jump.slider.value, 1);
            Assert.True(box.transform.localScale.y < 0.6f);
            Assert.True(jump.xuli.activeSelf);
            Assert.Contains("activity_jump_jump_jump", FmodSoundStudioEmitter.played);
            float charge = jump.slider.value;
            Lua("function(j) j:OnPointUp() end", jump);
            Assert.Single(starts);
            // Waits slightly longer than the jump should take: with a charge of 0.6 this is 0.6 ×
            // 0.65 + 0.1 = 0.49 s.
            PlayerLoop.Run(charge * 0.65f + 0.1f);
            Assert.Single(overs);
            // Distance moved scales with charge: 0.6 × 0.3 = 0.18, checked to two decimals.
            Assert.Equal(charge * 0.3f, jump.xiaojiMove.transform.localPosition.z, 2);

            // Locked: a press and a release do nothing until Lua enables input again.
            jump.OnPointDown();
            // Called directly rather than through Lua, so the lock is checked on the C# entry
            // points too.
            jump.OnPointUp();
            Assert.Single(starts);
            Lua("function() Fish.JumpMain.EnableInputState(true) end");
            jump.OnPointDown();
            PlayerLoop.Run(0.2f);
            jump.OnPointUp();
            // After re-enabling, a 0.2 s hold gives the second start event.
            Assert.Equal(2, starts.Count);
            Object.Destroy(jump.gameObject);
            PlayerLoop.RunFrame();
            Assert.True(UITouchEffect.inst.gameObject.activeSelf);
        }

        private static PointerEventData Pointer(float y)
        {
            // Only the vertical position varies; x is fixed at 640 and no event system is
            // attached.
            return new PointerEventData(null) { position = new Vector2(640, y) };
        }

        [Fact]
        public void PushSlidesToTheStoneItPredictedAndBouncesOffTheMountain()
        {
            var results = Record("evt_push_push_move_result");
            var ends = Record("evt_push_push_move_end");
            var mountains = Record("evt_push_push_touch_mountain");
            PushPushMove push = Asset.LoadPrefab<PushPushMove>(UI.view, "ui_push_push", "push_push");
            PlayerLoop.RunFrame();
            // The game refuses drags until these flags are set this way.
            Lua("function(p) p.isEnding = false; p.allowGame = true end", push);

            // A release in the same frame as the press has no speed: nothing moves.
            push.OnBeginDrag(Pointer(100));
            push.OnEndPoint(Pointer(400));
            Assert.Empty(results);

            Lua("function(p, e) p:OnBeginDrag(e) end", push, Pointer(100));
            PlayerLoop.Run(0.2f);
            // 150 pixels over 0.2 s produces one result: a stone index and a 0 flag for a push
            // that stops short of the mountain.
            Lua("function(p, e) p:OnEndPoint(e) end", push, Pointer(250));
            int stone = (int)results.Single()[0];
            Assert.Equal(0, (int)results.Single()[1]);
            // Reported stones lie in 1 to 14 inclusive.
            Assert.Contains(stone, Enumerable.Range(1, 14));
            PlayerLoop.Run(10f);
            // The end event repeats the predicted stone and flag, so the slide finished where it
            // reported.
            Assert.Equal(new object[] { stone, 0 }, ends.Single());
            Assert.Equal("jump", push.roleAnimator.lastPlayed);
            Assert.Contains("activity_push_push_push_1", FmodSoundStudioEmitter.played);
            Assert.Empty(mountains);

            // A hard push reaches the mountain and comes back.
            push.InitGame();
            // InitGame alone is not relied on to return the role to the start or clear isEnding;
            // allowGame stays true from before.
            push.role.localPosition = Vector3.zero;
            Lua("function(p) p.isEnding = false end", push);
            push.OnBeginDrag(Pointer(0));
            PlayerLoop.Run(0.1f);
            push.OnEndPoint(Pointer(700));
            // 700 pixels in 0.1 s sets the second result's flag to 1, marking a push that hits the
            // mountain.
            Assert.Equal(1, (int)results[1][1]);
            PlayerLoop.Run(15f);
            Assert.Single(mountains);
            // The bounce still ends on the stone first reported for that push.
            Assert.Equal(results[1], ends[1]);
        }

        [Fact]
        public void PushesOfSeveralLengthsAndAFlickStopOnTheStoneTheyReported()
        {
            var results = Record("evt_push_push_move_result");
            var ends = Record("evt_push_push_move_end");
            int exceptions = 0;
            // Counts exceptions logged by the game during the swipes; it is unsubscribed before
            // the assertions so the count stops changing.
            Application.LogCallback count = (condition, stack, type) => exceptions += type == LogType.Exception ? 1 : 0;
            Application.logMessageReceived += count;
            PushPushMove push = Asset.LoadPrefab<PushPushMove>(UI.view, "ui_push_push", "push_push");
            PlayerLoop.RunFrame();
            var stops = new List<float>();
            // Pixels swiped, in frames: the flick overshoots the mountain in one step.
            foreach (int[] swipe in new[] { new[] { 300, 6 }, new[] { 600, 6 }, new[] { 1100, 1 } })
            {
                push.InitGame();
                push.role.localPosition = Vector3.zero;
                push.isEnding = false;
                push.allowGame = true;
                push.OnBeginDrag(Pointer(0));
                // Frames are converted at 30 per second: 6 frames is 0.2 s, 1 frame about 0.033 s.
                PlayerLoop.Run(swipe[1] / 30f);
                push.OnEndPoint(Pointer(swipe[0]));
                PlayerLoop.Run(15f);
                // The reward frame's depth is read as the position where that push stopped.
                stops.Add(push.rewardFrame.transform.localPosition.z);
            }
            Application.logMessageReceived -= count;
            // Every push's reported stone matches its end event, in the same order.
            Assert.Equal(results.Select(r => r[0]), ends.Select(e => e[0]));
            // Each stop sits at stone × 6.932 / 14; for stone 7 that is 3.466.
            Assert.Equal(results.Select(r => (int)r[0] * (6.932f / 14)), stops);
            Assert.Equal(0, exceptions);
        }

        [Theory]
        [InlineData("ballinkoball1", true)]
        [InlineData("ballinkoball1unclock", false)]
        public void HeatBarFillsItsColumnsAndLightsUpBelowTheMaximum(string name, bool hasEffect)
        {
            // The heat bar is measured against ballAMaxHit, so 2 of 4 means half filled.
            Ballinko.inst.ballAMaxHit = 4;
            GameObject bar = Asset.LoadPrefab(UI.view, "ui_ballinko", name);
            PlayerLoop.RunFrame();
            // dynamic lets one test body reach ShowPro, GetEndValue, material, proTips and eff on
            // whichever of the two component types the prefab carries.
            dynamic ball = bar.GetComponent(hasEffect ? typeof(BallinkoBall1) : typeof(BallinkoBall1Unclock));
            ball.ShowPro(2);
            PlayerLoop.Run(0.3f);
            // The mask offset x must equal the end value for 2 hits, with y fixed at 0.25.
            Assert.Equal(new Vector2((float)ball.GetEndValue(2), 0.25f), ((Material)ball.material).GetTextureOffset("_Mask"));
            Image[] columns = ball.proTips;
            // For 2 of 4 hits the first two columns use the white sprite and the last two the
            // plain one.
            Assert.Equal(new[] { "ballinko_heat_column_white", "ballinko_heat_column_white", "ballinko_heat_column", "ballinko_heat_column" },
                columns.Select(c => c.sprite.name));
            if (hasEffect)
            {
                Assert.True(((GameObject)ball.eff).activeSelf);
            }
            // Reaching the maximum hides all columns instead of filling them.
            ball.ShowPro(4);
            Assert.All(columns, c => Assert.False(c.gameObject.activeSelf));
        }

        [Fact]
        public void SecondBarGoesByItsOwnMaximum()
        {
            // ballAMaxHit is 1, so a count of 2 would already be at or past it; the first column
            // staying visible shows this bar reads ballBMaxHit.
            Ballinko.inst.ballAMaxHit = 1;
            Ballinko.inst.ballBMaxHit = 3;
            BallinkoBall2 bar = Asset.LoadPrefab<BallinkoBall2>(UI.view, "ui_ballinko", "ballinkoball2");
            PlayerLoop.RunFrame();
            bar.ShowPro(2);
            Assert.True(bar.proTips[0].gameObject.activeSelf);
            bar.ShowPro(3);
            // At 3, equal to ballBMaxHit, the column is hidden as with the first bar.
            Assert.False(bar.proTips[0].gameObject.activeSelf);
        }

        private static LoopFlashPro Lamps()
        {
            LoopFlashPro lamps = Asset.LoadPrefab<LoopFlashPro>(UI.view, "ui_lottery", "loop_flash_pro");
            // Linear curves, one loop and two seconds make the run length predictable for the
            // waits below.
            lamps.curve1 = AnimationCurve.Linear(0, 0, 1, 1);
            lamps.curve2 = AnimationCurve.Linear(0, 0, 1, 1);
            lamps.loop = 1;
            lamps.seconds = 2;
            return lamps;
        }

        private static List<int> Hidden(LoopFlashPro lamps)
        {
            // Run is called with zeros before the lamps are inspected, and the indices of inactive
            // lamps are then gathered in ascending order.
            lamps.Run(0, 0, 0, 0);
            return Enumerable.Range(0, lamps.imgs.Length).Where(i => !lamps.imgs[i].gameObject.activeSelf).ToList();
        }

        [Fact]
        public void LampRunsStopOnTheirTargetsAndCallBackOnce()
        {
            int called = 0;
            LoopFlashPro lamps = Lamps();
            // The callback counter accumulates across the three runs, so it should read 1, 2 and 3
            // after each.
            lamps.RunNormal(new[] { 5 }, () => called++);
            PlayerLoop.Run(5f);
            Assert.Equal(1, called);
            // RunNormal takes 1-based targets: target 5 leaves lamp index 4 hidden.
            Assert.Equal(new[] { 4 }, Hidden(lamps));
            Assert.Contains("activity_lucky_lottery_reward", FmodSoundStudioEmitter.played);

            // Queued stops (0-based), the last equal to the one before: a full ring.
            lamps.Reset();
            // A queued stop equal to the one before it makes a full ring before the run ends, yet
            // the callback still fires once.
            lamps.Run(new[] { 3, 7, 7 }, () => called++);
            PlayerLoop.Run(10f);
            Assert.Equal(2, called);
            Assert.Equal(new[] { 3, 7 }, Hidden(lamps));

            // A band of three lamps moves to its target, and on to the queued one as a band.
            lamps.Reset();
            // Targets 15 and 20 with a band of 3 and a last argument of 10.
            lamps.RunTrans(new[] { 15, 20 }, () => called++, 3, 10);
            PlayerLoop.Run(7f);
            Assert.Equal(3, called);
            // Lamps 17 and 18 inside the band end fully transparent, while its edge lamps 14 and
            // 19 end inactive.
            Assert.All(new[] { 17, 18 }, i => Assert.Equal(0f, lamps.imgs[i].color.a));
            Assert.Equal(new[] { 14, 19 }, Hidden(lamps));
        }

        [Fact]
        public void NumbersRollToTheirTargetFromCSharpAndLua()
        {
            GameObject go = new GameObject("numbers", typeof(RectTransform));
            Text plain = new GameObject("plain").AddComponent<Text>();
            Text timed = new GameObject("timed").AddComponent<Text>();
            Text rolled = new GameObject("rolled").AddComponent<Text>();
            Text percent = new GameObject("percent").AddComponent<Text>();
            GameEffectRollingNumber number = go.AddComponent<GameEffectRollingNumber>();
            number.text = plain;
            GameEffectRollingNumberChangeTime changeTime = go.AddComponent<GameEffectRollingNumberChangeTime>();
            changeTime.text = timed;
            RollText roll = go.AddComponent<RollText>();
            // A second RollText is added and never started, to check it does not disturb the
            // first.
            go.AddComponent<RollText>();

            // 1000 over 1 second, so 500 is expected at the halfway point.
            number.Init(1000, 1f, false);
            Lua("function(c) c:Init(250, 0, 1000, 1, 3, true) end", changeTime);
            // Both channels of one roll at once, beside an idle roll: each keeps its own range and time.
            roll.InitRollText(0, 40000, rolled, 0.5f);
            // The percentage channel runs 0 to 200 over 1 s on the same component, showing x100%
            // at 0.5 s while the other channel uses its own 0.5 s.
            roll.InitRollText2(0, 200, percent, 1f);
            PlayerLoop.Run(0.5f);
            Assert.Equal(Utils.GetGainNumberString(500), plain.text);
            Assert.Equal("x100%", percent.text);
            // At 1.1 s total every plain roll is expected to have reached its target.
            PlayerLoop.Run(0.6f);
            Assert.Equal(Utils.GetGainNumberString(1000), plain.text);
            Assert.Equal(Utils.GetGainNumberString(40000), rolled.text);
            Assert.Equal("x200%", percent.text);
            // The timed roll is still moving at 1.1 s and settles by 1.6 s, ending with its text
            // scaled above 1.
            Assert.NotEqual(Utils.GetGainNumberString(250), timed.text);
            PlayerLoop.Run(0.5f);
            Assert.Equal(Utils.GetGainNumberString(250), timed.text);
            Assert.True(timed.transform.localScale.x > 1f);

            // Re-initialising through Lua from 100 to 600 over 1 s; the gain field reads back from
            // Lua as a long.
            Lua("function(n) n:Init(100, 600, 1, false) end", number);
            PlayerLoop.Run(1.1f);
            Assert.Equal(Utils.GetGainNumberString(600), plain.text);
            Assert.Equal(600L, Lua("function(n) return n.gain end", number));
        }

        [Fact]
        public void RepeatClonesOnItsTimerAndDelayedEffectsStartLate()
        {
            GameObject parent = new GameObject("parent");
            GameObject limited = new GameObject("limited");
            limited.transform.SetParent(parent.transform);
            Repeat repeat = limited.AddComponent<Repeat>();
            // Limited to two clones; the other Repeat clones forever and destroys each clone after
            // 0.5 s.
            repeat.RepeatTime = 2;
            GameObject forever = new GameObject("forever");
            forever.transform.SetParent(parent.transform);
            Repeat always = forever.AddComponent<Repeat>();
            always.RepeatForever = true;
            always.DestoryTime = 0.5f;
            PlayerLoop.RunFrame();
            Assert.True(limited.activeSelf);
            // After one frame the forever repeater has exactly one active clone under the parent.
            Assert.Single(parent.GetComponentsInChildren<Transform>(), t => t.name == "forever(Clone)");
            // Past the limit of the limited one (2) and the default count (4), only the forever one
            // still clones.
            PlayerLoop.Run(5.2f);
            // Inactive objects are included here, so no limited clone survives in any state.
            Assert.DoesNotContain(parent.GetComponentsInChildren<Transform>(true), t => t.name == "limited(Clone)");
            Assert.Single(parent.GetComponentsInChildren<Transform>(), t => t.name == "forever(Clone)");

            GameObject effect = new GameObject("effect");
            GameObject child = new GameObject("child");
            child.transform.SetParent(effect.transform);
            // Components are added while the object is inactive so the delay applies from the
            // moment it is activated.
            effect.SetActive(false);
            effect.AddComponent<EffectDelay>().delayTime = 1f;
            Animator animator = effect.AddComponent<Animator>();
            EffectRotate rotate = effect.AddComponent<EffectRotate>();
            rotate.rotate = new Vector3(0, 0, 10);
            effect.SetActive(true);
            // Right after activation the child and the animator stay off for the 1 s delay.
            Assert.False(child.activeSelf);
            Assert.False(animator.enabled);
            PlayerLoop.Run(1.1f);
            Assert.True(child.activeSelf);
            Assert.True(animator.enabled);
            // Rotation only starts once the delay has passed, so the z angle is no longer 0 after
            // 1.1 s.
            Assert.NotEqual(0f, effect.transform.localEulerAngles.z);
        }
    }
}
