// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy and placement).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // worldPositionStays keeps the world position, rotation and (approximately) scale.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == null)
            {
                p = null; // a destroyed parent counts as none
            }
            if (ReferenceEquals(p, m_Parent) || m_Destroyed)
            {
                return;
            }
            if (p != null && p.IsChildOf(this))
            {
                Debug.LogError("Cannot make '" + p.name + "' the parent of '" + name + "': it is this transform or one of its children.");
                return;
            }

            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasAsset = m_GameObject.RootObject().m_IsAsset;

            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(this);
            }
            else
            {
                m_GameObject.m_IsAsset = wasAsset; // stays in the world (scene or asset) it came from
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x, m_LocalScale.x),
                    Divide(worldScale.y, parentScale.y, m_LocalScale.y),
                    Divide(worldScale.z, parentScale.z, m_LocalScale.z));
            }
            PlayerLoop.UpdateRootRegistration(m_GameObject);
            PlayerLoop.RefreshTree(m_GameObject);
        }

        private static float Divide(float a, float b, float fallback)
        {
            return b == 0f ? fallback : a / b;
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException in this stub,
            // whereas Unity throws its own out-of-bounds exception.
            return m_Children[index];
        }

        // Path "a/b/c" through direct children by name (inactive ones too); null if absent.
        // On a placeholder a missing child is made blank instead (see Placeholders).
        public Transform Find(string path)
        {
            return Find(path, true);
        }

        // answer = false: the plain lookup, without placeholder answers (for GameObject.Find).
        internal Transform Find(string path, bool answer)
        {
            if (path == null)
            {
                return null;
            }
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    GameObject go = current.m_GameObject;
                    if (!answer || !go.m_Placeholder || go.m_Destroyed || go.m_Destroying)
                    {
                        return null;
                    }
                    next = Placeholders.CreateChild(current, part).m_Transform;
                }
                current = next;
            }
            return current;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        // True for the transform itself and for any of its descendants.
        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, parent))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                PlayerLoop.SetRootIndex(m_GameObject, index);
                return;
            }
            List<Transform> siblings = m_Parent.m_Children;
            siblings.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > siblings.Count)
            {
                index = siblings.Count;
            }
            siblings.Insert(index, this);
        }

        public int GetSiblingIndex()
        {
            if (m_Parent == null)
            {
                return PlayerLoop.GetRootIndex(m_GameObject);
            }
            return m_Parent.m_Children.IndexOf(this);
        }

        public void DetachChildren()
        {
            foreach (Transform child in m_Children.ToArray())
            {
                child.SetParent(null, true);
            }
        }

        // Walks the live child list by index (children removed meanwhile may be skipped, as in Unity).
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++)
            {
                yield return m_Children[i];
            }
        }

        // ---- placement ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // Approximate, as in Unity: the product of the scales up the chain.
        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        /// <summary>
        /// Only a getter here. In Unity, right can also be set, which turns the transform the
        /// shortest way from world right to the value.
        /// </summary>
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        // Setting up turns the transform the shortest way from world up to the value.
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set
            {
                Vector3 to = value.normalized;
                Vector3 axis = Vector3.Cross(Vector3.up, to);
                if (axis.sqrMagnitude < 1e-12f)
                {
                    rotation = Vector3.Dot(Vector3.up, to) >= 0 ? Quaternion.identity : Quaternion.AngleAxis(180f, Vector3.forward);
                }
                else
                {
                    rotation = Quaternion.AngleAxis(Vector3.Angle(Vector3.up, to), axis.normalized);
                }
            }
        }

        /// <summary>
        /// Only a getter here. In Unity, forward can also be set, which turns the transform to look
        /// along the value.
        /// </summary>
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        // Local point to world point (scale, then rotation, then position, up the chain).
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_LocalRotation * Vector3.Scale(m_LocalScale, point) + m_LocalPosition;
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Divide(p.x, m_LocalScale.x, 0f), Divide(p.y, m_LocalScale.y, 0f), Divide(p.z, m_LocalScale.z, 0f));
        }

        // Moves along the transform's own axes.
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        // Rotates about the transform's own axes.
        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }
    }
}
