using System;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Takes touches from TouchEngine, in UI units. onTouchBegin answers whether it takes the
    /// touch; one that takes it then gets its moves and its end, and with swallow the listeners
    /// added before it do not get the touch.
    /// </summary>
    public class TouchListener
    {
        public bool swallow;
        public event Func<Vector2, bool> onTouchBegin;
        public event Action<Vector2> onTouchMove;
        public event Action<Vector2> onTouchEnd;

        public bool Begin(Vector2 ptUI)
        {
            return onTouchBegin != null && onTouchBegin(ptUI);
        }

        public void Move(Vector2 ptUI)
        {
            if (onTouchMove != null)
            {
                onTouchMove(ptUI);
            }
        }

        public void End(Vector2 ptUI)
        {
            if (onTouchEnd != null)
            {
                onTouchEnd(ptUI);
            }
        }
    }
}
