using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A cocos-style action that changes a GameObject over game time; RunAction starts it.
    /// </summary>
    public class GAction
    {
        protected float duration;
        private EaseType ease = EaseType.Linear;
        private float elapsed;

        public GAction Ease(EaseType type)
        {
            ease = type;
            return this;
        }

        public static GAction MoveTo(float duration, Vector2 pos)
        {
            return new MoveToAction() { duration = duration, to = pos };
        }

        public static GAction ScaleTo(float duration, float x, float y)
        {
            return new ScaleToAction() { duration = duration, to = new Vector3(x, y, 1f) };
        }

        /// <summary>
        /// Runs the actions together; it ends with the longest.
        /// </summary>
        public static GAction Spawn(params GAction[] actions)
        {
            float longest = 0;
            foreach (GAction action in actions)
            {
                longest = Mathf.Max(longest, action.duration);
            }
            return new SpawnAction() { duration = longest, actions = actions };
        }

        public virtual void Start(GameObject target)
        {
            elapsed = 0;
        }

        /// <summary>
        /// Advances the action by dt seconds; true once it has ended.
        /// </summary>
        public virtual bool Step(GameObject target, float dt)
        {
            elapsed += dt;
            float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
            Apply(target, ease == EaseType.QuadOut ? t * (2f - t) : t);
            return t >= 1f;
        }

        protected virtual void Apply(GameObject target, float t)
        {
        }

        private class MoveToAction : GAction
        {
            public Vector2 to;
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

        private class ScaleToAction : GAction
        {
            public Vector3 to;
            private Vector3 from;

            public override void Start(GameObject target)
            {
                base.Start(target);
                from = target.transform.localScale;
            }

            protected override void Apply(GameObject target, float t)
            {
                target.transform.localScale = Vector3.Lerp(from, to, t);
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
                    done &= action.Step(target, dt);
                }
                return done;
            }
        }
    }
}
