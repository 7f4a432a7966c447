// Stand-in for the Unity engine (UnityEngine): the base Object, Unity's "fake null", Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Gives engine objects Unity's fake null: a destroyed object equals null, tests false and
    /// prints "null", and Destroy and DestroyImmediate hand the work to PlayerLoop. Instantiate
    /// rebuilds a GameObject tree in three steps. CopyTree makes the objects, transforms and blank
    /// components and records each original-to-copy pair. CopyFields then fills every non-Transform
    /// component from that map, so references into the tree point at the copy. Finally the root is
    /// placed and registered. Unlike Unity, which deserializes a fresh instance, a field holding a
    /// [Serializable] game class is shared by the original and the clone.
    /// </summary>
    public class Object
    {
        // Engine bookkeeping: never copied by Instantiate.
        private string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_Destroying;
        internal bool m_IsAsset; // loaded asset (or the root of a prefab / of a clone under construction)

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value ?? "";
        }

        // A destroyed object reads as "null", as in Unity.
        public override string ToString()
        {
            return IsNullOrDestroyed(this) ? "null" : name;
        }

        // ---- fake null ----

        private static bool IsNullOrDestroyed(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        private static bool CompareObjects(Object x, Object y)
        {
            bool xNull = IsNullOrDestroyed(x);
            bool yNull = IsNullOrDestroyed(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNullOrDestroyed(exists);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
            {
                return false;
            }
            return CompareObjects(this, o);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        // ---- destruction ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNullOrDestroyed(obj))
            {
                return;
            }
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNullOrDestroyed(obj))
            {
                return;
            }
            PlayerLoop.DestroyNow(obj);
        }

        // Marks a root object so that SceneManager.LoadScene keeps it (with everything under it).
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (component != null)
            {
                go = component.m_GameObject;
            }
            if (IsNullOrDestroyed(go))
            {
                return;
            }
            if (go.m_Transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        // ---- instantiation ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent);
        }

        public static Object Instantiate(Object original)
        {
            return CloneObject(original, null);
        }

        private static Object CloneObject(Object original, Transform parent)
        {
            if (IsNullOrDestroyed(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (parent != null && parent.m_GameObject.m_Destroying)
            {
                parent = null;
            }

            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceGo = sourceComponent.m_GameObject;
            }
            if (sourceGo == null)
            {
                // A plain asset (TextAsset, Sprite, ...): a shallow copy.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Destroyed = false;
                copy.m_Destroying = false;
                copy.m_IsAsset = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(sourceGo, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = sourceGo.name + "(Clone)";

            Transform rootTransform = root.m_Transform;
            Transform sourceTransform = sourceGo.m_Transform;
            root.m_IsAsset = false;
            if (parent != null)
            {
                // The clone keeps the original's local values under its new parent (for a
                // RectTransform: its anchoredPosition, which is relative to the parent's rect).
                RectTransform sourceRect = sourceTransform as RectTransform;
                Vector2 anchored = sourceRect != null ? sourceRect.anchoredPosition : Vector2.zero;
                rootTransform.m_Parent = parent;
                parent.m_Children.Add(rootTransform);
                if (sourceRect != null)
                {
                    ((RectTransform)rootTransform).anchoredPosition = anchored;
                }
            }
            else if (sourceTransform.m_Parent != null)
            {
                // A root clone of a child object gets the original's world placement.
                rootTransform.m_LocalPosition = sourceTransform.position;
                rootTransform.m_LocalRotation = sourceTransform.rotation;
                rootTransform.m_LocalScale = sourceTransform.lossyScale;
            }
            PlayerLoop.UpdateRootRegistration(root);
            PlayerLoop.RefreshTree(root);

            if (sourceComponent != null)
            {
                return map[sourceComponent];
            }
            return root;
        }

        // Builds the GameObjects, Transforms and blank components of the copy, outside the live scene.
        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            Transform sourceTransform = source.m_Transform;
            RectTransform sourceRect = sourceTransform as RectTransform;
            var copy = new GameObject(source.name, true, sourceRect != null);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.m_Placeholder = source.m_Placeholder;
            map[source] = copy;

            Transform copyTransform = copy.m_Transform;
            copyTransform.m_LocalPosition = sourceTransform.m_LocalPosition;
            copyTransform.m_LocalRotation = sourceTransform.m_LocalRotation;
            copyTransform.m_LocalScale = sourceTransform.m_LocalScale;
            if (sourceRect != null)
            {
                ((RectTransform)copyTransform).CopyRectFrom(sourceRect);
            }
            map[sourceTransform] = copyTransform;

            foreach (Component c in source.m_Components.ToArray())
            {
                if (c is Transform)
                {
                    continue;
                }
                Component componentCopy;
                try
                {
                    componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
                }
                catch (Exception e)
                {
                    Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                    continue;
                }
                componentCopy.m_GameObject = copy;
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)componentCopy).m_Enabled = b.m_Enabled;
                }
                copy.m_Components.Add(componentCopy);
                map[c] = componentCopy;
            }

            foreach (Transform child in sourceTransform.m_Children.ToArray())
            {
                GameObject childCopy = CopyTree(child.m_GameObject, map);
                childCopy.m_Transform.m_Parent = copyTransform;
                copyTransform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        private const BindingFlags InstanceFields =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Shallow copy of the component's own fields (incl. inherited ones from game classes). Of
        // the game's classes only what Unity serializes is copied; the other fields keep the new
        // object's own initial values. The engine's own components copy their whole state.
        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsInitOnly || f.IsLiteral || !Placeholders.IsStandInType(t) && !IsSerialized(f))
                    {
                        continue;
                    }
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        // Unity serializes a public or [SerializeField] field, not [NonSerialized], of a primitive,
        // enum, string, engine type or [Serializable] class of the game, or a one-dimensional array
        // or List<T> of those.
        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            Type type = f.FieldType;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                type = type.GetElementType();
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                type = type.GetGenericArguments()[0];
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || Placeholders.IsStandInType(type) || type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType && type.Assembly != typeof(object).Assembly;
        }

        // References into the original tree point to the copy. Arrays and List<T> get their own
        // copy (as Unity's serialized arrays/lists do), with their elements remapped the same way.
        // A UnityEvent gets a fresh one: runtime listeners are not serialized, so not copied.
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is UnityEventBase)
            {
                try
                {
                    return Activator.CreateInstance(value.GetType(), true);
                }
                catch (Exception)
                {
                    return value;
                }
            }
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (copy.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        object e = copy.GetValue(i);
                        if (e is Object)
                        {
                            copy.SetValue(Remap(e, map), i);
                        }
                    }
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type, source.Count);
                foreach (object e in source)
                {
                    copy.Add(e is Object ? Remap(e, map) : e);
                }
                return copy;
            }
            return value;
        }
    }
}
