// Stand-in for Unity UI (UnityEngine.UI): ScrollRect, which holds its content and scroll position; nothing scrolls by itself.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f); // at the top left

        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        // Raised when the scroll position changes.
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        // On a placeholder without one it is "Viewport/Content" (made blank if missing), as in
        // the scroll view that the editor makes.
        public RectTransform content
        {
            get
            {
                if (m_Content == null && gameObject.m_Placeholder)
                {
                    m_Content = transform.Find("Viewport/Content") as RectTransform;
                }
                return m_Content;
            }
            set { m_Content = value; }
        }

        // (0, 0) is the bottom left, (1, 1) the top right; kept as set.
        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                if (value != m_NormalizedPosition)
                {
                    m_NormalizedPosition = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }
    }
}
