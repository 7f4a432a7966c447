// Stand-in for DOTween (DG.Tweening): the shortcuts that tween materials, transforms and sprite renderers.
using System;
using UnityEngine;

namespace DG.Tweening
{
    // Each tween's target is the object it is called on; it starts from the value found at its start.
    public static class ShortcutExtensions
    {
        // Kills the running tweens with this target (see DOTween.Kill).
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        // ---- Material ----

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return Tweens.Float(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration);
        }

        // The alpha of "_Color".
        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Tweens.Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return Tweens.Tint(target, () => target.color, c => target.color = c, endValue, duration);
        }

        // The texture offset of that property.
        public static Tweener DOOffset(this Material target, Vector2 endValue, string property, float duration)
        {
            return Tweens.To(target, () => target.GetTextureOffset(property), v => target.SetTextureOffset(property, v),
                endValue, duration, Vector2.LerpUnclamped);
        }

        // ---- Transform ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.position, v => target.position = v, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Vector3.LerpUnclamped);
        }

        // Only x moves; y and z stay as they are at each step.
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.localPosition.x, v =>
            {
                Vector3 p = target.localPosition;
                p.x = v;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = v;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.localScale.y, v =>
            {
                Vector3 s = target.localScale;
                s.y = v;
                target.localScale = s;
            }, endValue, duration);
        }

        // Moves to the end in numJumps hops of jumpPower height (along local y).
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int hops = Math.Max(1, numJumps);
            return Tweens.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, (start, end, k) =>
                Vector3.LerpUnclamped(start, end, k) + new Vector3(0f, jumpPower * Math.Abs((float)Math.Sin(Math.PI * hops * k)), 0f));
        }

        // Turns by the angles from where it stands, the whole way round when asked: the
        // LocalAxisAdd the game asks for (the other modes are not told apart here).
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero;
            return Tweens.To(target, () => { from = target.localEulerAngles; return Vector3.zero; },
                v => target.localEulerAngles = from + v, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.LerpUnclamped);
        }

        // Euler angles, each axis the short way (never beyond 360 degrees).
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, Tweens.Angles);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Tweens.Angles);
        }

        // localScale swings towards start + punch and back, vibrato half-swings shrinking to
        // nothing; the backward swings reach elasticity (0..1) as far. It ends at the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            int swings = Math.Max(1, vibrato);
            float back = Mathf.Clamp01(elasticity);
            Tweener t = Tweens.To(target, () => target.localScale, v => target.localScale = v, punch, duration, (start, p, k) =>
            {
                float wave = (float)Math.Sin(Math.PI * swings * k);
                return start + p * ((1f - k) * (wave < 0f ? wave * back : wave));
            }, true);
            return t.SetEase(Ease.Linear);
        }

        // localPosition jumps between random points in the xy plane (about vibrato a second, each
        // roughly opposite the last, strength far and shrinking to nothing), from Random. It ends
        // at the start position.
        // randomness, snapping and fadeOut change nothing here: the swings always shrink to nothing.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness,
            bool snapping, bool fadeOut)
        {
            return target.DOShakePosition(duration, strength, vibrato);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10)
        {
            int segments = Math.Max(2, (int)Math.Round(Math.Max(0f, duration) * Math.Max(1, vibrato)));
            var points = new Vector3[segments + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < segments; i++)
            {
                float reach = strength * (1f - (float)i / segments);
                points[i] = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad) * reach, Mathf.Sin(angle * Mathf.Deg2Rad) * reach, 0f);
                angle += 180f + UnityEngine.Random.Range(-90f, 90f);
            }
            Tweener t = Tweens.To(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration, (start, unused, k) =>
            {
                float place = Mathf.Clamp01(k) * segments;
                int i = Math.Min(segments - 1, (int)place);
                return start + Vector3.LerpUnclamped(points[i], points[i + 1], place - i);
            }, true);
            return t.SetEase(Ease.Linear);
        }

        // ---- RectTransform ----

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Tweens.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Vector2.LerpUnclamped);
        }

        // ---- SpriteRenderer ----

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Tweens.Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Tweens.Tint(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }

    // Not a DOTween API: makes the tweeners of the shortcuts.
    internal static class Tweens
    {
        internal static Tweener To<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> evaluate, bool comesBack = false)
        {
            var t = new ValueTweener<T>(target, getter, setter, endValue, duration, evaluate, comesBack);
            TweenManager.Add(t);
            return t;
        }

        internal static Tweener Float(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return To(target, getter, setter, endValue, duration, Mathf.LerpUnclamped);
        }

        // The alpha alone; the other channels stay as they are at each step.
        internal static Tweener Fade(object target, Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return Float(target, () => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration);
        }

        internal static Tweener Tint(object target, Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            return To(target, getter, setter, endValue, duration, (a, b, k) =>
                new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k));
        }

        internal static Vector3 Angles(Vector3 start, Vector3 end, float k)
        {
            return new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x) * k, start.y + Mathf.DeltaAngle(start.y, end.y) * k,
                start.z + Mathf.DeltaAngle(start.z, end.z) * k);
        }
    }
}
