/*
 * Drives a ring of lamp images through one or more lottery draws. It lights lamps in turn, with
 * pauses shaped by an AnimationCurve. RunNormal, RunTrans or Run(int[]) start the first draw from
 * a list of targets and queue the rest. Each draw schedules its own steps with Invoke, blinks the
 * lamp it lands on, records it, and calls OnFinish; OnFinish starts the next queued draw from the
 * last target or, when none are left, calls the callback. Recorded lamps stay hidden in later
 * draws until Reset clears them. Normal mode moves one lamp at a time, and trans mode moves a band
 * of length lamps.
 */
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class LoopFlashPro : MonoBehaviour
    {
        /// <summary>
        /// The lamp ring. Positions are indices into this array, and every step wraps with modulo
        /// imgs.Length.
        /// </summary>
        public Image[] imgs;
        /// <summary>
        /// curve1 shapes the first draw and curve2 each chained draw. Each curve maps progress from
        /// 0 to 1 to a fraction of the draw's total seconds.
        /// </summary>
        public AnimationCurve curve1;
        public AnimationCurve curve2;
        /// <summary>
        /// loop and seconds set the full turns and total duration of the first draw only; chained
        /// draws compute their own.
        /// </summary>
        public int loop = 0;
        public float seconds;
        /// <summary>
        /// Delay before each step of the current draw, stored as differences of curve times. Their
        /// sum is the draw's total seconds times the curve's value at 1.
        /// </summary>
        private List<float> times = new List<float>();

        /// <summary>
        /// fromIndex is the lamp the current draw starts on, and index is the step reached. The
        /// lamp shown is (fromIndex + index) mod imgs.Length.
        /// </summary>
        private int fromIndex = 0;
        private int index = 0;
        /// <summary>
        /// Targets still waiting to be drawn, taken from the front by OnFinish.
        /// </summary>
        private List<int> stops = new List<int>();
        private string lotteryType = "primary";

        /// <summary>
        /// Lamps already landed on. Run and RunTransInner hide these, and FlashTrans does not
        /// relight them.
        /// </summary>
        List<int> records = new List<int>();

        System.Action cb;
        bool isDududu;
        bool isShowTransVoice;
        bool isTrans;

        /// <summary>
        /// Target of the previous draw, from which OnFinish measures the distance to the next one.
        /// </summary>
        int lastIndex;
        /// <summary>
        /// Counts chained draws and is 0 during the first. It decides whether the begin sound plays
        /// and whether Flash uses the repeated flash sound.
        /// </summary>
        int lotteryTimes;

        /// <summary>
        /// Band width used by FlashTrans, set from RunTrans's step.
        /// </summary>
        public int length;

        /// <summary>
        /// The first entry of order is run at once and the rest are queued for OnFinish. order must
        /// not be empty, or stops[0] throws.
        /// </summary>
        public void RunNormal(int[] order, System.Action cb, int last = 1, bool isDududu = false, bool isShowTransVoice = false)
        {
            // Appends to whatever is still in stops; Reset empties it.
            stops.AddRange(order);
            this.cb = cb;
            // last is the lamp the first draw starts from.
            lastIndex = last;

            int order0 = stops[0];
            stops.RemoveAt(0);
            lotteryTimes = 0;
            this.isDududu = isDududu;
            this.isShowTransVoice = isShowTransVoice;
            isTrans = false;

            Run(lastIndex, order0, loop, seconds, false);
            // From here on lastIndex holds the target, so OnFinish measures the next draw's
            // distance from it.
            lastIndex = order0;
        }

        /// <summary>
        /// Band version of RunNormal: step becomes the band width and last the starting lamp, and
        /// isTrans makes OnFinish chain through RunTransInner. It leaves isDududu and
        /// isShowTransVoice as they are.
        /// </summary>
        public void RunTrans(int[] order, System.Action cb, int step = 1, int last = 10)
        {
            stops.AddRange(order);
            this.cb = cb;
            this.length = step;
            lastIndex = last;
            isTrans = true;

            int order0 = stops[0];
            stops.RemoveAt(0);
            lotteryTimes = 0;

            RunTransInner(lastIndex, order0, loop, seconds, false);
            lastIndex = order0;
        }

        /// <summary>
        /// Unlike RunNormal, the targets are the stop lamps themselves (a run stops one lamp
        /// before its target), so each is shifted by +1.
        /// </summary>
        public void Run(int[] order, System.Action cb)
        {
            stops.AddRange(Array.ConvertAll(order, o => o + 1));
            this.cb = cb;
            lastIndex = 1;
            isTrans = false;

            int order0 = stops[0];
            stops.RemoveAt(0);
            Run(lastIndex, order0, loop, seconds, false);
            lastIndex = order0;
        }

        /**
         *  fromIndex: 上次index
         *  toIndex: 终点
         */
        public void Run(int fromIndex, int toIndex, int totalLoop, float totalSeconds, bool again = false)
        {
            // Lights every lamp not yet recorded and hides recorded ones, with the color reset to
            // opaque white to clear fades left by the last draw.
            for (int i = 0, imax = imgs.Length; i < imax; ++i)
            {
                if (!records.Contains(i))
                {
                    imgs[i].gameObject.SetActive(true);
                    imgs[i].color = Color.white;
                }
                else
                {
                    imgs[i].gameObject.SetActive(false);
                    imgs[i].color = Color.white;
                }
            }

            // The step count is the full turns plus the forward distance. For example, with 24
            // lamps, totalLoop 2, from 1 to 5, this gives 48 + 4 = 52 steps; the last step shows
            // lamp (1 + 51) mod 24 = 4, one before toIndex.
            var total = imgs.Length * totalLoop + (toIndex + imgs.Length - fromIndex) % imgs.Length;
            // Zero steps (no turns and toIndex equal to fromIndex) schedules nothing, so neither
            // OnFinish nor cb runs for this draw.
            if (total == 0)
            {
                return;
            }

            times.Clear();
            float lastTime = 0;
            // Step i waits totalSeconds times (curve(i/total) minus curve((i-1)/total)), with the
            // start taken as 0. For example, 4 steps over 2 s on a linear curve each wait 0.5 s.
            for (int i = 1; i <= total; ++i)
            {
                float progress = i / (float)total;
                float curveValue = again ? curve2.Evaluate(progress) : curve1.Evaluate(progress);

                var time = totalSeconds * curveValue;
                times.Add(time - lastTime);
                lastTime = time;
            }

            this.fromIndex = fromIndex;
            index = 0;

            // The begin sound plays on the first draw, and on chained draws too unless isDududu is
            // set.
            if (!isDududu || lotteryTimes <= 0)
            {
                Audio.PlayEffect("activity_lucky_lottery_begin", false);
            }

            // Invoke finds the method by its name string, so renaming Flash or FlashTrans breaks
            // the chain.
            Invoke("Flash", times[0]);
        }
        
        /// <summary>
        /// Same setup as Run, but it plays no begin sound and steps through FlashTrans instead of
        /// Flash.
        /// </summary>
        public void RunTransInner(int fromIndex, int toIndex, int totalLoop, float totalSeconds, bool again = false)
        {
            for (int i = 0, imax = imgs.Length; i < imax; ++i)
            {
                if (!records.Contains(i))
                {
                    imgs[i].gameObject.SetActive(true);
                    imgs[i].color = Color.white;
                }
                else
                {
                    imgs[i].gameObject.SetActive(false);
                    imgs[i].color = Color.white;
                }
            }

            var total = imgs.Length * totalLoop + (toIndex + imgs.Length - fromIndex) % imgs.Length;
            if (total == 0)
            {
                return;
            }

            times.Clear();
            float lastTime = 0;
            for (int i = 1; i <= total; ++i)
            {
                float progress = i / (float)total;
                float curveValue = again ? curve2.Evaluate(progress) : curve1.Evaluate(progress);

                var time = totalSeconds * curveValue;
                times.Add(time - lastTime);
                lastTime = time;
            }

            this.fromIndex = fromIndex;
            index = 0;

            Invoke("FlashTrans", times[0]);
        }

        void FlashTrans()
        {
            // lamp is the head of the band; the band covers lamp and the length-1 lamps behind it.
            var lamp = (fromIndex + index) % imgs.Length;

            var time = times[index];

            int imgIndex = 0;
            // Every step except the last moves the band one lamp forward.
            if (index < times.Count - 1)
            {
                for (int i = 0; i < length; i++)
                {
                    // The index >= i check keeps the band from reaching behind the starting lamp
                    // on the first steps. With length 3, it covers one lamp at step 0, two at step
                    // 1, and three from step 2 on.
                    if (index >= i)
                    {
                        imgIndex = (lamp + imgs.Length - i) % imgs.Length;
                        imgs[imgIndex].color = new Color(1, 1, 1, 0);
                    }
                }

                // The lamp just left behind the band returns to full alpha unless recorded. For
                // example, with length 3 and head 7, lamps 7, 6 and 5 go transparent and lamp 4 is
                // restored.
                imgIndex = (lamp - length + imgs.Length) % imgs.Length;
                if (!records.Contains(imgIndex))
                    imgs[imgIndex].color = new Color(1, 1, 1, 1);

                Audio.PlayEffect("activity_lucky_lottery_random_flash", false);

                Invoke("FlashTrans", times[++index]);
                return;
            }
            // Last step: the head is recorded as the landing lamp, the trailing lamp is restored
            // as usual, and the band blinks.
            records.Add(lamp);
            imgIndex = (lamp - length + imgs.Length) % imgs.Length;
            if (!records.Contains(imgIndex))
                imgs[imgIndex].color = new Color(1, 1, 1, 1);
            Audio.PlayEffect("activity_lucky_lottery_reward", false);
            // Trailing band lamps blink through seven 0.2 s fades, ending transparent. They are
            // not recorded, so the next draw relights them.
            for (int i = 1; i < length; i++)
            {
                var img = imgs[(lamp + imgs.Length - i) % imgs.Length];
                var seq = DOTween.Sequence();
                seq.Append(img.DOFade(0, 0.2f));
                seq.Append(img.DOFade(1, 0.2f));
                seq.Append(img.DOFade(0, 0.2f));
                seq.Append(img.DOFade(1, 0.2f));
                seq.Append(img.DOFade(0, 0.2f));
                seq.Append(img.DOFade(1, 0.2f));
                seq.Append(img.DOFade(0, 0.2f));
            }
            // The head blinks through the same 1.4 s sequence, and only its sequence calls
            // OnFinish.
            var img2 = imgs[lamp];
            img2.DOKill();
            var seq2 = DOTween.Sequence();
            seq2.Append(img2.DOFade(0, 0.2f));
            seq2.Append(img2.DOFade(1, 0.2f));
            seq2.Append(img2.DOFade(0, 0.2f));
            seq2.Append(img2.DOFade(1, 0.2f));
            seq2.Append(img2.DOFade(0, 0.2f));
            seq2.Append(img2.DOFade(1, 0.2f));
            seq2.Append(img2.DOFade(0, 0.2f));
            seq2.AppendCallback(OnFinish);
        }

        void Flash()
        {
            var lamp = (fromIndex + index) % imgs.Length;
            var image = imgs[lamp];
            // Each half of the fade takes 1.2 times the step's delay plus 0.1 s, so neighbouring
            // lamps are still fading while the next one starts.
            float time = times[index] * 1.2f;
            if (index < times.Count - 1)
            {
                // Stops tweens still running on this lamp from an earlier pass before starting the
                // new fade.
                image.DOKill();
                var seq = DOTween.Sequence();
                seq.Append(image.DOFade(0, time + 0.1f));
                seq.Append(image.DOFade(1, time + 0.1f));

                // On chained draws with isDududu, every step plays the same flash sound.
                if (isDududu && lotteryTimes >= 1)
                {
                    Audio.PlayEffect("activity_lucky_lottery_random_flash", false);
                }
                else
                {
                    // Otherwise the last steps count down: times.Count - index runs from 6 to 2
                    // here, picking speed_6 to speed_2. Steps after index 35 outside that window
                    // play the flash sound, and earlier steps are silent.
                    if (times.Count - index <= 6)
                    {
                        Audio.PlayEffect(string.Format("activity_lucky_lottery_speed_{0}", times.Count - index), false);
                    }
                    else if (index > 35)
                    {
                        Audio.PlayEffect("activity_lucky_lottery_flash", false);
                    }
                }

                Invoke("Flash", times[++index]);
            }
            else
            {
                // Final step: the lamp is recorded so later draws hide it.
                records.Add(lamp);

                // Lamps 9 and 21 get a longer blink. It starts with a 0.2 s fade-out and the
                // random sound, then twenty 1/18 s fades (about 1.1 s) ending transparent. The
                // train voice follows if isShowTransVoice is set, then OnFinish.
                if (lamp == 9 || lamp == 21)
                {
                    image.DOKill();
                    var seq = DOTween.Sequence();
                    seq.Append(image.DOFade(0, 0.2f));
                    seq.AppendCallback(() => { Audio.PlayEffect("activity_lucky_lottery_random", false); });
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.Append(image.DOFade(1, 1f / 18));
                    seq.Append(image.DOFade(0, 1f / 18));
                    seq.AppendCallback(() =>
                    {
                        if (isShowTransVoice)
                        {
                            Audio.PlayEffect("activity_lucky_lottery_train", false);
                        }
                    });
                    seq.AppendCallback(OnFinish);
                    return;
                }

                // Any other lamp plays the reward sound and blinks through thirteen 1/12 s fades
                // (about 1.08 s), ending transparent. It then waits 0.1 s before OnFinish.
                image.DOKill();
                Audio.PlayEffect("activity_lucky_lottery_reward", false);
                var seq2 = DOTween.Sequence();
                seq2.Append(image.DOFade(0, 1f / 12));
                seq2.Append(image.DOFade(1, 1f / 12));
                seq2.Append(image.DOFade(0, 1f / 12));
                seq2.Append(image.DOFade(1, 1f / 12));
                seq2.Append(image.DOFade(0, 1f / 12));
                seq2.Append(image.DOFade(1, 1f / 12));
                seq2.Append(image.DOFade(0, 1f / 12));
                seq2.Append(image.DOFade(1, 1f / 12));
                seq2.Append(image.DOFade(0, 1f / 12));
                seq2.Append(image.DOFade(1, 1f / 12));
                seq2.Append(image.DOFade(0, 1f / 12));
                seq2.Append(image.DOFade(1, 1f / 12));
                seq2.Append(image.DOFade(0, 1f / 12));
                seq2.AppendInterval(0.1f);
                seq2.AppendCallback(OnFinish);
            }
        }

        void OnFinish()
        {
            // stops is consumed from the front, so targets are drawn in the order given.
            if (stops.Count > 0)
            {
                var order = stops[0];
                stops.RemoveAt(0);
                lotteryTimes++;

                // Forward distance from the last target, or a full ring when the two are equal.
                // For example, with 24 lamps, last 20 and order 3, this gives 24 + 3 - 20 = 7
                // steps in 0 turns over 0.28 s.
                int count = order > lastIndex ? (order - lastIndex) : (imgs.Length + order - lastIndex);
                // Chained draws run at 0.04 s per lamp on curve2, a full ring as one loop, as a band
                // after RunTrans. A gap of 5 lamps takes 0.2 s.
                if (isTrans)
                    RunTransInner(lastIndex, order, count / imgs.Length, count * 0.04f, true);
                else
                    Run(lastIndex, order, count / imgs.Length, count * 0.04f, true);
                lastIndex = order;
            }
            else
            {
                // With no targets left the callback runs; cb stays set until Reset.
                if (cb != null)
                {
                    cb();
                }
            }
        }

        /// <summary>
        /// Only Reset reads lotteryType.
        /// </summary>
        public void SetLotteryType(string lotteryType)
        {
            this.lotteryType = lotteryType;
        }

        /// <summary>
        /// Hides every lamp at full color, except that with the "primary" type lamp 21 is left as
        /// it is. It then clears records, queued targets, the callback and the sound flags, and
        /// sets lastIndex to 0.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                if (lotteryType.Equals("primary"))
                {
                    if (i != 21)
                    {
                        imgs[i].gameObject.SetActive(false);
                        imgs[i].color = Color.white;
                    }
                }
                else
                {
                    imgs[i].gameObject.SetActive(false);
                    imgs[i].color = Color.white;
                }
            }
            records.Clear();
            lotteryTimes = 0;
            isShowTransVoice = false;
            isDududu = false;

            lastIndex = 0;
            stops.Clear();
            cb = null;
        }

        /// <summary>
        /// Appends count equal delays that together make up seconds; for example, 1 s over 4 gives
        /// four 0.25 s entries. A count of 0 or below adds nothing. A fractional count adds one
        /// more entry than its whole part, such as three 0.4 s entries for 2.5.
        /// </summary>
        void AddTime(List<float> list, float seconds, float count)
        {
            if (count <= 0) return;

            var time = seconds / count;
            for (int i = 0; i < count; ++i)
            {
                list.Add(time);
            }
        }
    }
}
