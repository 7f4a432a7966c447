// Stand-in for DOTween (DG.Tweening): the shortcuts of DOTween's UI module, for Unity UI and TextMeshPro components.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    // Each tween's target is the component it is called on; it starts from the value found at its start.
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Tweens.Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return Tweens.Tint(target, () => target.color, c => target.color = c, endValue, duration);
        }

        // The end is kept within 0..1.
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Tweens.Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        // The end text is typed in over the start one: its first characters, then the start
        // text's characters beyond them, until it is the end text alone.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            string end = endValue ?? "";
            return Tweens.To(target, () => target.text, v => target.text = v, end, duration, (start, e, k) =>
            {
                int shown = Math.Max(0, Math.Min(e.Length, (int)Math.Round(e.Length * k)));
                return e.Substring(0, shown) + (start.Length > shown ? start.Substring(shown) : "");
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.value, v => target.value = v, endValue, duration);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = v, endValue, duration);
        }

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return Tweens.Float(target, () => target.horizontalNormalizedPosition, v => target.horizontalNormalizedPosition = v, endValue, duration);
        }

        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            return Tweens.Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }
}
