// Stand-in for the Unity engine (UnityEngine): RectTransform, the Transform of UI objects.
using System.Collections.Generic;

namespace UnityEngine
{
    // Anchors, pivot and sizeDelta are held; anchoredPosition is read and written through
    // localPosition: it is the pivot's place relative to the anchor reference point in the
    // parent's rect (a parent that is not a RectTransform counts as a zero rect at its origin).
    // Changing a rect (size, anchors, pivot) keeps the anchoredPosition of the RectTransforms
    // under it, as in Unity. There is no layout pass: nothing else moves by itself.
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { ChangeRect(() => m_AnchorMin = value); }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { ChangeRect(() => m_AnchorMax = value); }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { ChangeRect(() => m_Pivot = value); }
        }

        // The size relative to the distance between the anchors.
        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { ChangeRect(() => m_SizeDelta = value); }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                return new Vector2(m_LocalPosition.x - reference.x, m_LocalPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                m_LocalPosition = new Vector3(reference.x + value.x, reference.y + value.y, m_LocalPosition.z);
            }
        }

        // The lower left corner relative to the lower left anchor.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                Vector2 position = anchoredPosition;
                ChangeRect(() => m_SizeDelta -= offset);
                anchoredPosition = position + Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        // The upper right corner relative to the upper right anchor.
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                Vector2 position = anchoredPosition;
                ChangeRect(() => m_SizeDelta += offset);
                anchoredPosition = position + Vector2.Scale(offset, m_Pivot);
            }
        }

        // In local space: the pivot is at the origin.
        public Rect rect
        {
            get
            {
                Vector2 parentSize = ParentSize();
                float width = parentSize.x * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
                float height = parentSize.y * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
                return new Rect(-m_Pivot.x * width, -m_Pivot.y * height, width, height);
            }
        }

        private Vector2 ParentSize()
        {
            RectTransform parent = m_Parent as RectTransform;
            if (parent == null)
            {
                return Vector2.zero;
            }
            Rect r = parent.rect;
            return new Vector2(r.width, r.height);
        }

        // Where the anchors are in the parent's space; anchors apart are blended by the pivot.
        private Vector2 AnchorReference()
        {
            RectTransform parent = m_Parent as RectTransform;
            if (parent == null)
            {
                return Vector2.zero;
            }
            Rect r = parent.rect;
            return new Vector2(r.x + r.width * Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x),
                r.y + r.height * Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
        }

        // Applies a change of this rect, keeping the anchoredPosition of this and of every
        // RectTransform below it.
        private void ChangeRect(System.Action change)
        {
            var kept = new List<KeyValuePair<RectTransform, Vector2>>();
            Keep(this, kept);
            change();
            foreach (KeyValuePair<RectTransform, Vector2> pair in kept)
            {
                pair.Key.anchoredPosition = pair.Value;
            }
        }

        private static void Keep(Transform t, List<KeyValuePair<RectTransform, Vector2>> kept)
        {
            RectTransform rt = t as RectTransform;
            if (rt != null)
            {
                kept.Add(new KeyValuePair<RectTransform, Vector2>(rt, rt.anchoredPosition));
            }
            foreach (Transform child in t.m_Children)
            {
                Keep(child, kept);
            }
        }

        internal void CopyRectFrom(RectTransform source)
        {
            m_AnchorMin = source.m_AnchorMin;
            m_AnchorMax = source.m_AnchorMax;
            m_Pivot = source.m_Pivot;
            m_SizeDelta = source.m_SizeDelta;
        }
    }
}
