// Stand-in for DOTween (DG.Tweening): tweens, tweeners and sequences, moved forward over the game's time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // A tween plays at once when made. Its time counts from its first update: the delay first, then
    // the loops (each restarting from the start). A tween nested in a sequence is moved by it.
    public abstract class Tween
    {
        internal const double Epsilon = 1e-5; // tolerance when comparing times

        internal object m_Target;
        internal object m_Id;
        internal float m_Delay;
        internal int m_Loops = 1; // -1: forever (once when nested)
        internal Ease m_Ease;
        internal AnimationCurve m_EaseCurve; // when set, it eases instead of m_Ease
        internal TweenCallback m_OnComplete;
        internal Sequence m_Parent;
        internal bool m_Active = true; // false once killed
        internal bool m_Playing = true;
        internal bool m_Started; // the delay is over and the start values are taken
        internal bool m_Completed;
        internal bool m_Broken; // its target is gone: it stops silently
        internal double m_Elapsed; // time since the first update, delay included
        internal int m_Loop; // the loop under way, from 0
        private bool m_LoopEndShown; // the end of that loop was written

        internal Tween()
        {
        }

        // One loop's length.
        internal abstract float Duration { get; }

        internal int Loops
        {
            get { return m_Parent != null && m_Loops < 0 ? 1 : m_Loops; }
        }

        // Delay and all loops; infinite for endless loops.
        internal double FullDuration
        {
            get { return Loops < 0 ? double.PositiveInfinity : m_Delay + (double)Duration * Loops; }
        }

        // Takes the start values; false when the target is gone.
        internal abstract bool Startup();

        // Puts the tween at that place (0..1) of the current loop, 1 being exactly the end; false
        // when the target is gone. callbacks = false: a sequence skips its own callbacks (on complete).
        internal abstract bool Render(float position, bool callbacks);

        // Back to the start for a new loop.
        internal virtual void Rewind()
        {
        }

        // Back to the start for a new loop of the sequence holding it.
        internal virtual void Restart()
        {
            m_Completed = false;
            m_Elapsed = 0;
            m_Loop = 0;
            m_LoopEndShown = false;
        }

        // Moves the tween forward to that time since its first update (delay included); on
        // reaching its end it completes and calls OnComplete.
        internal void Goto(double elapsed, bool callbacks)
        {
            if (!m_Active || m_Completed || m_Broken)
            {
                return;
            }
            m_Elapsed = elapsed;
            double t = elapsed - m_Delay;
            if (t < -Epsilon)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                if (!Startup())
                {
                    m_Broken = true;
                    return;
                }
            }
            int loops = Loops;
            double d = Duration;
            while (m_Active)
            {
                if (d <= 0 && loops < 0)
                {
                    m_Broken = !Render(1f, callbacks); // endless and instant: stays at the end
                    return;
                }
                double loopEnd = (m_Loop + 1) * d;
                if (t < loopEnd - Epsilon)
                {
                    m_Broken = !Render((float)Math.Max(0, (t - m_Loop * d) / d), callbacks);
                    return;
                }
                if (!m_LoopEndShown)
                {
                    m_LoopEndShown = true;
                    if (!Render(1f, callbacks))
                    {
                        m_Broken = true;
                        return;
                    }
                    if (!m_Active)
                    {
                        return; // killed by a callback
                    }
                }
                if (loops >= 0 && m_Loop + 1 >= loops)
                {
                    m_Completed = true;
                    Call(m_OnComplete);
                    return;
                }
                if (d > 0 && t <= loopEnd + Epsilon)
                {
                    return; // just at the end of a loop: it shows; the next loop starts after it
                }
                m_Loop++;
                m_LoopEndShown = false;
                Rewind();
            }
        }

        internal void DoKill(bool complete)
        {
            if (!m_Active || m_Parent != null)
            {
                return; // a nested tween is killed with its sequence only
            }
            if (complete && !m_Completed && Loops >= 0)
            {
                Goto(FullDuration, false);
            }
            Deactivate();
        }

        internal virtual void Deactivate()
        {
            m_Active = false;
        }

        // A callback's exception is logged; the tweens go on.
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Destroyed Unity objects are gone; so is a target whose getter or setter throws.
        internal bool TargetGone()
        {
            UnityEngine.Object o = m_Target as UnityEngine.Object;
            return (object)o != null && !o;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            m_Ease = Ease.Unset;
        }
    }

    // Not a DOTween API: a tweener of one value through a getter and a setter. The value at each
    // place is made by `evaluate` (start, end, eased 0..1); at the end it is exactly `end`, or the
    // start again for tweens that come back (punch, shake).
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> m_Getter;
        private readonly Action<T> m_Setter;
        private readonly T m_End;
        private readonly float m_Duration;
        private readonly Func<T, T, float, T> m_Evaluate;
        private readonly bool m_ComesBack;
        private T m_Start;

        internal ValueTweener(object target, Func<T> getter, Action<T> setter, T end, float duration,
            Func<T, T, float, T> evaluate, bool comesBack)
        {
            m_Target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_End = end;
            m_Duration = Math.Max(0f, duration);
            m_Evaluate = evaluate;
            m_ComesBack = comesBack;
        }

        internal override float Duration
        {
            get { return m_Duration; }
        }

        internal override bool Startup()
        {
            if (TargetGone())
            {
                return false;
            }
            try
            {
                m_Start = m_Getter();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween's target could not be read; the tween is killed (" + e.Message + ").");
                return false;
            }
        }

        internal override bool Render(float position, bool callbacks)
        {
            if (TargetGone())
            {
                return false;
            }
            T value;
            if (position >= 1f)
            {
                value = m_ComesBack ? m_Start : m_End;
            }
            else
            {
                float k = m_EaseCurve != null ? m_EaseCurve.Evaluate(Mathf.Clamp01(position)) : EaseCurves.Evaluate(m_Ease, Mathf.Clamp01(position));
                value = m_Evaluate(m_Start, m_End, k);
            }
            try
            {
                m_Setter(value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween's target could not be written; the tween is killed (" + e.Message + ").");
                return false;
            }
        }

        internal override void Restart()
        {
            base.Restart();
            if (m_Started && !m_Broken)
            {
                m_Broken = !Render(0f, false);
            }
        }
    }

    // Its tweens and callbacks sit at places on its timeline; it plays them in the order of their
    // places (then of their adding). Elements can be added until its first update.
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public double Position;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Done; // in this loop
        }

        private readonly List<Item> m_Items = new List<Item>();
        private double m_Duration;
        private double m_LastInsert;
        private bool m_Locked;

        internal Sequence()
        {
            m_Ease = Ease.Linear;
        }

        internal override float Duration
        {
            get { return (float)m_Duration; }
        }

        internal bool CanAdd(string what)
        {
            if (m_Locked || !m_Active)
            {
                Debug.LogWarning("DOTween: " + what + " ignored: a Sequence takes elements only before it starts.");
                return false;
            }
            return true;
        }

        internal void AddTween(double position, Tween t)
        {
            if (!CanAdd("Append/Join/Insert") || t == null || ReferenceEquals(t, this))
            {
                return;
            }
            if (!t.m_Active || t.m_Parent != null)
            {
                Debug.LogWarning("DOTween: a killed or already nested tween can't be added to a Sequence.");
                return;
            }
            t.m_Parent = this;
            position = Math.Max(0, position);
            m_Items.Add(new Item { Position = position, Tween = t });
            m_LastInsert = position;
            m_Duration = Math.Max(m_Duration, position + t.FullDuration);
        }

        internal void AddCallback(double position, TweenCallback callback)
        {
            if (!CanAdd("AppendCallback") || callback == null)
            {
                return;
            }
            position = Math.Max(0, position);
            m_Items.Add(new Item { Position = position, Callback = callback });
            m_LastInsert = position;
            m_Duration = Math.Max(m_Duration, position);
        }

        internal void AddInterval(double interval)
        {
            if (!CanAdd("AppendInterval"))
            {
                return;
            }
            m_LastInsert = m_Duration;
            m_Duration += Math.Max(0, interval);
        }

        internal double EndPosition
        {
            get { return m_Duration; }
        }

        internal double LastInsertPosition
        {
            get { return m_LastInsert; }
        }

        internal override bool Startup()
        {
            m_Locked = true;
            var sorted = new List<Item>(m_Items);
            sorted.Sort((a, b) => a.Position != b.Position ? a.Position.CompareTo(b.Position) : m_Items.IndexOf(a).CompareTo(m_Items.IndexOf(b)));
            m_Items.Clear();
            m_Items.AddRange(sorted);
            return true;
        }

        internal override bool Render(float position, bool callbacks)
        {
            double place = position >= 1f ? m_Duration : EaseCurves.Evaluate(m_Ease == Ease.Unset ? Ease.Linear : m_Ease, position) * m_Duration;
            foreach (Item item in m_Items)
            {
                if (!m_Active)
                {
                    break;
                }
                if (item.Done || place + Epsilon < item.Position)
                {
                    continue;
                }
                if (item.Callback != null)
                {
                    item.Done = true;
                    if (callbacks)
                    {
                        Call(item.Callback);
                    }
                    continue;
                }
                Tween t = item.Tween;
                t.Goto(place - item.Position, callbacks);
                item.Done = t.m_Completed || t.m_Broken || !t.m_Active;
            }
            return true;
        }

        // A new loop: the tweens go back to their starts, the last first.
        internal override void Rewind()
        {
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                Item item = m_Items[i];
                item.Done = false;
                if (item.Tween != null)
                {
                    item.Tween.Restart();
                }
            }
        }

        internal override void Restart()
        {
            base.Restart();
            Rewind();
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (Item item in m_Items)
            {
                if (item.Tween != null)
                {
                    item.Tween.Deactivate();
                }
            }
        }
    }
}
