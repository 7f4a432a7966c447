/*
 * Builds small timed animations of a GameObject from factory methods, and composes them into
 * sequences, parallel groups and loops. The caller calls Start once with the target, then calls
 * Step each frame with the elapsed seconds until it returns true. The base Step turns elapsed time
 * into progress from 0 to 1 and passes it through the chosen ease. It then hands it to Apply,
 * which each leaf subclass overrides to set one property by interpolating from a value captured in
 * Start. Composite actions override Start and Step and drive their children's Start and Step
 * themselves.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A cocos-style action that changes a GameObject over game time; RunAction starts it.
    /// </summary>
    public class GAction
    {
        /// <summary>
        /// Seconds the action spans, set by the factory initializers; zero or less makes the action
        /// end on its first Step with full progress.
        /// </summary>
        protected float duration;
        private EaseType ease = EaseType.Linear;
        private float elapsed;

        /// <summary>
        /// Returns this so it chains onto a factory call, e.g. MoveTo(1, p).Ease(EaseType.QuadOut);
        /// only actions that keep the base Step are eased, since the composites hand dt to their
        /// children unchanged.
        /// </summary>
        public GAction Ease(EaseType type)
        {
            ease = type;
            return this;
        }

        public static GAction MoveTo(float duration, Vector2 pos)
        {
            // Works in world position; z stays at the value the target has when the action starts.
            return new MoveToAction() { duration = duration, to = pos };
        }

        public static GAction MoveBy(float duration, Vector2 delta)
        {
            return new MoveByAction() { duration = duration, delta = delta };
        }

        public static GAction ScaleTo(float duration, float x, float y)
        {
            return ScaleTo(duration, x, y, 1f);
        }

        public static GAction ScaleTo(float duration, float x, float y, float z)
        {
            return new ScaleToAction() { duration = duration, to = new Vector3(x, y, z) };
        }

        /// <summary>
        /// Turns the target by the angle in degrees, about its z axis.
        /// </summary>
        public static GAction RotateBy(float duration, float angle)
        {
            return new RotateByAction() { duration = duration, angle = angle };
        }

        /// <summary>
        /// Multiplies the target's scale by the factors.
        /// </summary>
        public static GAction ScaleBy(float duration, float x, float y)
        {
            return ScaleBy(duration, x, y, 1f);
        }

        public static GAction ScaleBy(float duration, float x, float y, float z)
        {
            return new ScaleToAction() { duration = duration, by = new Vector3(x, y, z) };
        }

        /// <summary>
        /// Fades the target's UI graphic (its colour's alpha) to the alpha.
        /// </summary>
        public static GAction FadeTo(float duration, float alpha)
        {
            return new FadeToAction() { duration = duration, to = alpha };
        }

        /// <summary>
        /// Runs the action the given number of times.
        /// </summary>
        public static GAction Repeat(GAction action, int times)
        {
            // The same instance fills every slot; the sequence calls Start before each run, which
            // resets its elapsed time and start values, so each run begins from the target's state
            // at that point. times 0 gives an empty sequence that ends on its first Step.
            GAction[] actions = new GAction[times];
            for (int i = 0; i < times; i++)
            {
                actions[i] = action;
            }
            return Sequence(actions);
        }

        public static GAction Show()
        {
            // CallAction keeps duration 0, so it applies once on its first Step and ends in that
            // same frame.
            return new CallAction() { func = target => target.SetActive(true) };
        }

        public static GAction Hide()
        {
            return new CallAction() { func = target => target.SetActive(false) };
        }

        public static GAction CallFunc(System.Action func)
        {
            return new CallAction() { func = target => func() };
        }

        /// <summary>
        /// Tints the target's sprite to the colour (alpha kept).
        /// </summary>
        public static GAction TintTo(float duration, float r, float g, float b)
        {
            return new TintToAction() { duration = duration, to = new Color(r, g, b) };
        }

        /// <summary>
        /// A hit flash: the target's renderer lights up and fades back in 0.1 s.
        /// </summary>
        public static GAction Flash()
        {
            // from is fixed at 1, so each flash starts at full brightness whatever the material
            // held.
            return new MaterialFloatAction() { duration = 0.1f, property = "_Flash", from = 1f, to = 0f };
        }

        /// <summary>
        /// Fades every renderer under the target to the alpha.
        /// </summary>
        public static GAction BlendTo(float duration, float alpha)
        {
            // No from is given, so each material fades from its current value.
            return new MaterialFloatAction() { duration = duration, property = "_Alpha", to = alpha, children = true };
        }

        public static GAction DelayTime(float duration)
        {
            // A plain GAction, whose Apply does nothing, so it only lets time pass.
            return new GAction() { duration = duration };
        }

        /// <summary>
        /// Runs the action again each time it ends, until stopped.
        /// </summary>
        public static GAction RepeatForever(GAction action)
        {
            return new RepeatForeverAction() { action = action };
        }

        /// <summary>
        /// Destroys the target.
        /// </summary>
        public static GAction RemoveSelf()
        {
            return new RemoveSelfAction();
        }

        /// <summary>
        /// Runs the actions one after another.
        /// </summary>
        public static GAction Sequence(params GAction[] actions)
        {
            return new SequenceAction() { actions = actions };
        }

        /// <summary>
        /// Runs the actions together; it ends with the longest.
        /// </summary>
        public static GAction Spawn(params GAction[] actions)
        {
            // The duration lets an enclosing Spawn count this group; SpawnAction itself ends when
            // its children report done, not by this value.
            float longest = 0;
            foreach (GAction action in actions)
            {
                longest = Mathf.Max(longest, action.duration);
            }
            return new SpawnAction() { duration = longest, actions = actions };
        }

        public virtual void Start(GameObject target)
        {
            // Resets progress so a reused action runs again from zero; subclasses call it before
            // capturing their start values.
            elapsed = 0;
        }

        /// <summary>
        /// Advances the action by dt seconds; true once it has ended.
        /// </summary>
        public virtual bool Step(GameObject target, float dt)
        {
            elapsed += dt;
            // Example: duration 0.5 stepped by 0.2 gives progress 0.4, then 0.8, then 1 on the
            // third Step, which ends it; the 0.1 of overshoot is dropped, not passed on.
            float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
            Apply(target, Eased(t));
            return t >= 1f;
        }

        /// <summary>
        /// Maps progress 0..1 onto the curve, and every case gives 0 at 0 and 1 at 1. At t 0.5:
        /// QuadOut gives 0.75, CubicIn 0.125 and CubicOut 0.875.
        /// </summary>
        private float Eased(float t)
        {
            switch (ease)
            {
                case EaseType.QuadOut:
                    return t * (2f - t);
                case EaseType.CubicIn:
                    return t * t * t;
                case EaseType.CubicOut:
                    t -= 1f;
                    return t * t * t + 1f;
                case EaseType.BackOut:
                    // Passes the end by a tenth, then settles back.
                    t -= 1f;
                    // At t 0.5 this gives about 1.088, already past the end.
                    return t * t * (2.70158f * t + 1.70158f) + 1f;
                default:
                    return t;
            }
        }

        protected virtual void Apply(GameObject target, float t)
        {
        }

        private class MoveToAction : GAction
        {
            public Vector2 to;
            /// <summary>
            /// Captured in Start, so the move begins from wherever the target is at that moment,
            /// not where it was when the action was built.
            /// </summary>
            private Vector3 from;

            public override void Start(GameObject target)
            {
                base.Start(target);
                from = target.transform.position;
            }

            protected override void Apply(GameObject target, float t)
            {
                target.transform.position = Vector3.Lerp(from, new Vector3(to.x, to.y, from.z), t);
            }
        }

        /// <summary>
        /// Moves the local position by delta.
        /// </summary>
        private class MoveByAction : GAction
        {
            public Vector2 delta;
            private Vector3 from;

            public override void Start(GameObject target)
            {
                base.Start(target);
                from = target.transform.localPosition;
            }

            protected override void Apply(GameObject target, float t)
            {
                // Example: from (1,0,0) with delta (2,2) at t 0.5 gives (2,1,0); z is untouched.
                target.transform.localPosition = from + (Vector3)(delta * t);
            }
        }

        private class CallAction : GAction
        {
            public System.Action<GameObject> func;

            protected override void Apply(GameObject target, float t)
            {
                func(target);
            }
        }

        private class TintToAction : GAction
        {
            public Color to;
            private SpriteRenderer sprite;
            private Color from;

            public override void Start(GameObject target)
            {
                base.Start(target);
                // The target needs a SpriteRenderer; the start colour is read here, and to takes
                // its alpha, so only r, g and b change.
                sprite = target.GetComponent<SpriteRenderer>();
                from = sprite.color;
                to.a = from.a;
            }

            protected override void Apply(GameObject target, float t)
            {
                sprite.color = Color.Lerp(from, to, t);
            }
        }

        /// <summary>
        /// Moves a float of the renderers' materials (the target's, or all under it) to a value,
        /// from the given one or from where it stands.
        /// </summary>
        private class MaterialFloatAction : GAction
        {
            public string property;
            public float? from;
            public float to;
            public bool children;
            private Material[] materials;
            private float[] starts;

            public override void Start(GameObject target)
            {
                base.Start(target);
                Renderer[] renderers = children ? target.GetComponentsInChildren<Renderer>() : new[] { target.GetComponent<Renderer>() };
                // Renderer.material gives each renderer its own material instance, so the change
                // does not reach other objects that share the asset.
                materials = System.Array.ConvertAll(renderers, r => r.material);
                // Each material starts from the fixed from value if one is given; otherwise from
                // its current value, or from 1 when it lacks the property.
                starts = System.Array.ConvertAll(materials, m => from ?? (m.HasProperty(property) ? m.GetFloat(property) : 1f));
            }

            protected override void Apply(GameObject target, float t)
            {
                for (int i = 0; i < materials.Length; i++)
                {
                    materials[i].SetFloat(property, Mathf.Lerp(starts[i], to, t));
                }
            }
        }

        private class RemoveSelfAction : GAction
        {
            protected override void Apply(GameObject target, float t)
            {
                // Duration is 0, so the target is destroyed on the first Step.
                Object.Destroy(target);
            }
        }

        private class RepeatForeverAction : GAction
        {
            public GAction action;

            public override void Start(GameObject target)
            {
                // The base Start is not called; the wrapper keeps no timing of its own.
                action.Start(target);
            }

            public override bool Step(GameObject target, float dt)
            {
                // When the child ends, it restarts at once and any time past its end is dropped.
                // This action never reports done, so the caller has to stop it.
                if (action.Step(target, dt))
                {
                    action.Start(target);
                }
                return false;
            }
        }

        private class SequenceAction : GAction
        {
            public GAction[] actions;
            private int current;

            public override void Start(GameObject target)
            {
                current = 0;
                if (actions.Length > 0)
                {
                    actions[0].Start(target);
                }
            }

            public override bool Step(GameObject target, float dt)
            {
                // After a child ends, the next one starts and is stepped with dt 0 in the same
                // call. A run of instant actions such as Show, CallFunc and RemoveSelf therefore
                // all happen in one frame, and a timed action applies its start value at once. The
                // ended child's leftover time is not carried over.
                while (current < actions.Length && actions[current].Step(target, dt))
                {
                    dt = 0;
                    current++;
                    if (current < actions.Length)
                    {
                        actions[current].Start(target);
                    }
                }
                // An empty sequence is done on its first Step.
                return current >= actions.Length;
            }
        }

        /// <summary>
        /// To a scale, or by factors of the scale it starts from.
        /// </summary>
        private class ScaleToAction : GAction
        {
            public Vector3 to;
            public Vector3? by;
            private Vector3 from;

            public override void Start(GameObject target)
            {
                base.Start(target);
                from = target.transform.localScale;
                // by is turned into an absolute target at each Start, so Repeat(ScaleBy(1, 0.5f,
                // 0.5f), 2) takes a scale of (2,2,1) to (1,1,1), then to (0.5,0.5,1).
                if (by.HasValue)
                {
                    to = Vector3.Scale(from, by.Value);
                }
            }

            protected override void Apply(GameObject target, float t)
            {
                target.transform.localScale = Vector3.Lerp(from, to, t);
            }
        }

        private class FadeToAction : GAction
        {
            public float to;
            private UnityEngine.UI.Graphic graphic;
            private float from;

            public override void Start(GameObject target)
            {
                base.Start(target);
                // The target needs a UI Graphic, such as an Image or Text; only the alpha moves
                // and the colour stays.
                graphic = target.GetComponent<UnityEngine.UI.Graphic>();
                from = graphic.color.a;
            }

            protected override void Apply(GameObject target, float t)
            {
                Color color = graphic.color;
                color.a = Mathf.Lerp(from, to, t);
                graphic.color = color;
            }
        }

        private class RotateByAction : GAction
        {
            public float angle;
            private Vector3 from;

            public override void Start(GameObject target)
            {
                base.Start(target);
                from = target.transform.localEulerAngles;
            }

            protected override void Apply(GameObject target, float t)
            {
                // Adds to the z Euler angle read at Start: from 350 with angle 20 ends at 370,
                // which Unity treats as 10.
                target.transform.localEulerAngles = from + new Vector3(0, 0, angle * t);
            }
        }

        private class SpawnAction : GAction
        {
            public GAction[] actions;

            public override void Start(GameObject target)
            {
                foreach (GAction action in actions)
                {
                    action.Start(target);
                }
            }

            public override bool Step(GameObject target, float dt)
            {
                bool done = true;
                foreach (GAction action in actions)
                {
                    // Each child gets the same dt on every call, including children already done.
                    // Because &= does not short-circuit, every child is stepped, and the group
                    // ends only when every child returns true in the same call.
                    done &= action.Step(target, dt);
                }
                return done;
            }
        }
    }
}
