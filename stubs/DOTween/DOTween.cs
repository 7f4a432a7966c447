// Stand-in for DOTween (DG.Tweening): the DOTween entry point, callbacks, eases and the update of the tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Unset is the default: OutQuad for tweeners, Linear for sequences (as DOTween's defaults).
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        OutBack,
        InBack,
        OutBounce,
    }

    // DOTween's value of the one mode the game asks for.
    public enum RotateMode
    {
        LocalAxisAdd = 3,
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var s = new DG.Tweening.Sequence();
            TweenManager.Add(s);
            return s;
        }

        // Kills the running tweens (not those nested in sequences) with this target or id;
        // complete = true sends them to their end first. Returns how many were killed.
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int killed = 0;
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (ReferenceEquals(t.m_Target, targetOrId) || (t.m_Id != null && t.m_Id.Equals(targetOrId)))
                {
                    t.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = TweenManager.Snapshot();
            foreach (Tween t in all)
            {
                t.Kill(complete);
            }
            return all.Length;
        }
    }

    // Not a DOTween API: the running (not nested) tweens, updated by a hidden component on a
    // "[DOTween]" object (kept across scene loads, made again when it was destroyed) in its Update,
    // in the order they were made. A tween made during that update starts on the next one.
    internal static class TweenManager
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Runner;

        internal static void Add(Tween t)
        {
            if (s_Runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(t);
        }

        // The live running tweens.
        internal static Tween[] Snapshot()
        {
            return s_Tweens.FindAll(t => t.m_Active && t.m_Parent == null).ToArray();
        }

        internal static void Update()
        {
            double dt = Time.deltaTime;
            foreach (Tween t in Snapshot())
            {
                if (!t.m_Active || t.m_Parent != null || !t.m_Playing)
                {
                    continue;
                }
                t.Goto(t.m_Elapsed + dt, true);
                if (t.m_Broken || t.m_Completed)
                {
                    t.Deactivate(); // a finished tween is killed (DOTween's autoKill)
                }
            }
            s_Tweens.RemoveAll(t => !t.m_Active || t.m_Parent != null);
        }

        // The tweens go with their runner (PlayerLoop.Reset destroys it), without callbacks.
        internal static void RunnerDestroyed(DOTweenComponent runner)
        {
            if (!ReferenceEquals(runner, s_Runner))
            {
                return;
            }
            foreach (Tween t in s_Tweens.ToArray())
            {
                t.Deactivate();
            }
            s_Tweens.Clear();
            s_Runner = null;
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update();
        }

        private void OnDestroy()
        {
            TweenManager.RunnerDestroyed(this);
        }
    }

    // The usual easing equations, from 0 at t = 0 to 1 at t = 1.
    internal static class EaseCurves
    {
        private const float Overshoot = 1.70158f; // Back eases: about 10% beyond the end

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine:
                    return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    float u = t - 1f;
                    return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f;
                case Ease.OutBounce:
                    return Bounce(t);
                default: // OutQuad, Unset
                    return t * (2f - t);
            }
        }

        // Four falling arcs, each lower than the one before.
        private static float Bounce(float t)
        {
            const float k = 7.5625f, d = 2.75f;
            if (t < 1f / d)
            {
                return k * t * t;
            }
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return k * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return k * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return k * t * t + 0.984375f;
        }
    }
}
