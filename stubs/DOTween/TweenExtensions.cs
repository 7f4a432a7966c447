// Stand-in for DOTween (DG.Tweening): the chained settings of tweens, the building of sequences and the tween controls.
namespace DG.Tweening
{
    // Delay and loops are taken only before the tween starts and not once it is in a sequence.
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.m_OnComplete = action;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.m_Started && t.m_Parent == null)
            {
                t.m_Delay = System.Math.Max(0f, delay);
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.m_Ease = ease;
            }
            return t;
        }

        // The curve (time 0..1 to eased 0..1) eases instead.
        public static T SetEase<T>(this T t, UnityEngine.AnimationCurve curve) where T : Tween
        {
            if (t != null)
            {
                t.m_EaseCurve = curve;
            }
            return t;
        }

        // -1: forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.m_Started && t.m_Parent == null)
            {
                t.m_Loops = loops < 0 ? -1 : System.Math.Max(1, loops);
            }
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null)
            {
                t.m_Target = target;
            }
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null)
            {
                t.m_Id = id;
            }
            return t;
        }

        // Ignored: every tween runs on the game's scaled time.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            return t;
        }

        // At the end of the sequence.
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.AddTween(s.EndPosition, t);
            }
            return s;
        }

        // At the place of the element added last.
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.AddTween(s.LastInsertPosition, t);
            }
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null)
            {
                s.AddTween(atPosition, t);
            }
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
            {
                s.AddInterval(interval);
            }
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null)
            {
                s.AddCallback(s.EndPosition, callback);
            }
            return s;
        }
    }

    // Nested tweens are controlled through their sequence: these do nothing on them.
    public static class TweenExtensions
    {
        // complete = true: sends it to its end first (OnComplete is called; a sequence's own
        // callbacks are skipped; endless loops are just killed).
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.DoKill(complete);
            }
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.m_Active;
        }

        // A nested tween plays while its sequence does.
        public static bool IsPlaying(this Tween t)
        {
            if (t == null)
            {
                return false;
            }
            Tween root = t;
            while (root.m_Parent != null)
            {
                root = root.m_Parent;
            }
            return t.m_Active && root.m_Playing && !t.m_Completed;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.m_Parent == null)
            {
                t.m_Playing = false;
            }
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.m_Parent == null)
            {
                t.m_Playing = true;
            }
            return t;
        }
    }
}
