// Stand-in for the Unity engine (UnityEngine): GameObject, its components and activation.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InRoots; // listed in PlayerLoop's live roots
        internal bool m_Placeholder; // from a placeholder prefab: answers Find and GetComponent (see Placeholders)
        internal bool m_DontDestroyOnLoad; // a root that survives SceneManager.LoadScene
        private string m_Tag = "Untagged";
        private int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        // typeof(RectTransform) among the types gives the object a RectTransform in place of its
        // Transform; the other components are added in order.
        public GameObject(string name, params Type[] components)
            : this(name, false, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            if (components == null)
            {
                return;
            }
            foreach (Type t in components)
            {
                if (t != null && !typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        // asset = true: a prefab or a clone under construction, outside the live scene.
        internal GameObject(string name, bool asset) : this(name, asset, false)
        {
        }

        // rect = true: with a RectTransform.
        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            PlayerLoop.UpdateRootRegistration(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted and null becomes Untagged; Unity instead throws when the tag
            // is not defined in its tag manager.
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag)
        {
            // A plain string comparison: an undefined tag simply gives false here, while Unity
            // logs an error for it.
            return m_Tag == tag;
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is kept, while Unity accepts only layers 0 to 31 and logs an error
            // otherwise.
            set { m_Layer = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        // Prefabs (and objects under them) are never active in hierarchy: they are not in the scene.
        public bool activeInHierarchy
        {
            get { return !m_Destroyed && IsActiveChain() && !RootObject().m_IsAsset; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            m_ActiveSelf = value;
            PlayerLoop.RefreshTree(this);
        }

        // activeSelf of this object and all its parents, ignoring whether the tree is in the scene.
        internal bool IsActiveChain()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.m_ActiveSelf)
                {
                    return false;
                }
            }
            return true;
        }

        internal GameObject RootObject()
        {
            Transform t = m_Transform;
            while (t.m_Parent != null)
            {
                t = t.m_Parent;
            }
            return t.m_GameObject;
        }

        // Replaces the Transform with a RectTransform (same parent, children, sibling place and
        // local placement); the old Transform counts as destroyed, as in Unity.
        internal RectTransform EnsureRectTransform()
        {
            RectTransform rt = m_Transform as RectTransform;
            if (rt != null)
            {
                return rt;
            }
            Transform old = m_Transform;
            rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rt;
                rt.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Parent = null;
            m_Components[m_Components.IndexOf(old)] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType)
                || componentType.IsAbstract || componentType == typeof(Component))
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added (" + name + ").");
                return null;
            }
            if (m_Destroyed)
            {
                return null;
            }
            if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
            {
                return EnsureRectTransform();
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                Debug.LogError("Can't add component '" + componentType.Name + "' to " + name + " because such a component is already added to the game object!");
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t == typeof(RectTransform))
                    {
                        EnsureRectTransform();
                    }
                    else if (t != null && FindComponent(t) == null && !typeof(Transform).IsAssignableFrom(t))
                    {
                        AddComponent(t);
                    }
                }
            }

            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(componentType, true);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return null;
            }
            c.m_GameObject = this;
            m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                PlayerLoop.RefreshBehaviour(mb);
            }
            return c;
        }

        // On a placeholder, a missing concrete engine component is added blank (see Placeholders).
        public T GetComponent<T>()
        {
            // For a T that is neither a Component nor an interface this just finds nothing, while
            // Unity throws an ArgumentException.
            T found = FindComponent<T>();
            if ((object)found == null && m_Placeholder)
            {
                Component answer = Placeholders.Answer(this, typeof(T));
                if (answer is T)
                {
                    found = (T)(object)answer;
                }
            }
            return found;
        }

        public Component GetComponent(Type type)
        {
            Component found = FindComponent(type);
            if (found == null && m_Placeholder)
            {
                found = Placeholders.Answer(this, type);
            }
            return found;
        }

        // The plain lookup, without placeholder answers.
        internal T FindComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            CollectComponents(list);
            return list.ToArray();
        }

        private void CollectComponents<T>(List<T> list)
        {
            foreach (Component c in m_Components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !IsActiveChain())
            {
                return default(T);
            }
            T found = FindComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            if (!includeInactive && !IsActiveChain())
            {
                return null;
            }
            Component found = FindComponent(type);
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.m_GameObject.GetComponentInChildren(type, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !IsActiveChain())
            {
                return;
            }
            CollectComponents(list);
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectInChildren(list, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.IsActiveChain())
                {
                    continue;
                }
                T found = t.m_GameObject.FindComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // ---- lookup ----

        // Finds an active object by name, or by a path "a/b/c" ("/a/b" starts at a root object).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
            string path = name.Trim('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject root in PlayerLoop.RootsSnapshot())
            {
                GameObject found = FindActive(root, first, rest, fromRoot);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // The first active object with the tag, or null.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag simply yields null here, whereas Unity throws a UnityException for
            // it.
            foreach (GameObject root in PlayerLoop.RootsSnapshot())
            {
                GameObject found = FindTagged(root, tag);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindTagged(GameObject go, string tag)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.m_Tag == tag)
            {
                return go;
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                GameObject found = FindTagged(child.m_GameObject, tag);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindActive(GameObject go, string first, string rest, bool onlyThisLevel)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.name == first)
            {
                if (rest == null)
                {
                    return go;
                }
                Transform t = go.m_Transform.Find(rest, false);
                if (t != null && t.m_GameObject.activeInHierarchy)
                {
                    return t.m_GameObject;
                }
            }
            if (onlyThisLevel)
            {
                return null;
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                GameObject found = FindActive(child.m_GameObject, first, rest, false);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
