// Stand-in for the Unity engine (UnityEngine): the frame loop, message calls, invokes, coroutines and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Not a Unity API: the stand-in's host API. The host (a console program or a test) drives the
    // frames. Single-threaded: call it from one thread only (other threads marshal to it themselves).
    public static class PlayerLoop
    {
        private const double Epsilon = 1e-6; // tolerance when comparing game times

        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
        private static bool s_QuitSent;

        public static bool QuitRequested { get; private set; }

        // ---- host API ----

        // One frame: Time advances by one step and the keys pressed for it go down, then Start,
        // FixedUpdate, Update, invokes and coroutines, LateUpdate, a scene load asked for (see
        // SceneManager.LoadScene), and last the destructions that are due.
        public static void RunFrame()
        {
            Time.Advance();
            Input.BeginFrame();
            AndroidJavaClass.DeliverMessages(); // what the native side sent since the last frame
            List<MonoBehaviour> behaviours = CollectBehaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    IEnumerator routine = Call(mb, Messages.Of(mb).Start, null) as IEnumerator;
                    if (routine != null && mb.gameObject.activeInHierarchy && !mb.m_Destroyed)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
            while (Time.NextFixedStep()) // as many fixed steps as the frame's time holds
            {
                CallEach(behaviours, m => m.FixedUpdate);
            }
            CallEach(behaviours, m => m.Update);
            RunInvokes();
            RunCoroutines();
            CallEach(behaviours, m => m.LateUpdate);
            UnityEngine.SceneManagement.SceneManager.FinishLoad();
            RunPendingDestroys();
        }

        // The key is down (Input.GetKeyDown) and held (Input.GetKey) during the next frame only,
        // and up (Input.GetKeyUp) during the frame after.
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // Runs frames until that many seconds have passed on the unscaled clock (= game time at timeScale 1).
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.Step - 1e-4); // at the target frame rate
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        public static void Pause(bool paused)
        {
            object[] args = { paused };
            foreach (MonoBehaviour mb in CollectBehaviours())
            {
                if (mb.m_Awoken && mb.isActiveAndEnabled)
                {
                    Call(mb, Messages.Of(mb).OnApplicationPause, args);
                }
            }
        }

        // Calls OnApplicationQuit (once) and sets QuitRequested.
        public static void Quit()
        {
            // Only OnApplicationQuit is sent here, and no object is destroyed. Unity differs on
            // quitting: after OnApplicationQuit it unloads the scene and destroys every object, so
            // OnDisable and OnDestroy also run.
            QuitRequested = true;
            if (s_QuitSent)
            {
                return;
            }
            s_QuitSent = true;
            foreach (MonoBehaviour mb in CollectBehaviours())
            {
                if (mb.m_Awoken && mb.isActiveAndEnabled)
                {
                    Call(mb, Messages.Of(mb).OnApplicationQuit, null);
                }
            }
        }

        // Destroys every live object at once, clears invokes, coroutines and pending destroys,
        // resets Time (and Random's seed), Input and the active scene ("main") for the next test.
        public static void Reset()
        {
            for (int pass = 0; pass < 10 && s_Roots.Count > 0; pass++)
            {
                foreach (GameObject go in s_Roots.ToArray())
                {
                    DestroyGameObject(go);
                }
            }
            foreach (GameObject go in s_Roots)
            {
                go.m_InRoots = false;
            }
            s_Roots.Clear();
            foreach (Coroutine c in s_Coroutines)
            {
                c.m_Finished = true;
            }
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroys.Clear();
            QuitRequested = false;
            s_QuitSent = false;
            Time.Reset();
            Random.InitState(Random.DefaultSeed);
            Input.Reset();
            AndroidJavaClass.s_Messages.Clear();
            UnityEngine.SceneManagement.SceneManager.Reset();
        }

        // ---- live roots ----

        internal static void UpdateRootRegistration(GameObject go)
        {
            bool live = go.m_Transform.m_Parent == null && !go.m_IsAsset && !go.m_Destroyed;
            if (live && !go.m_InRoots)
            {
                s_Roots.Add(go);
                go.m_InRoots = true;
            }
            else if (!live && go.m_InRoots)
            {
                s_Roots.Remove(go);
                go.m_InRoots = false;
            }
        }

        internal static GameObject[] RootsSnapshot()
        {
            return s_Roots.ToArray();
        }

        internal static int GetRootIndex(GameObject go)
        {
            return s_Roots.IndexOf(go);
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (!s_Roots.Remove(go))
            {
                return;
            }
            s_Roots.Insert(Math.Max(0, Math.Min(index, s_Roots.Count)), go);
        }

        private static List<MonoBehaviour> CollectBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in s_Roots)
            {
                CollectBehaviours(root, list);
            }
            return list;
        }

        private static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.m_Components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    list.Add(mb);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectBehaviours(child.m_GameObject, list);
            }
        }

        // ---- messages ----

        private sealed class Messages
        {
            private static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();

            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate,
                OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit;

            public static Messages Of(MonoBehaviour mb)
            {
                Type type = mb.GetType();
                Messages m;
                if (!s_Cache.TryGetValue(type, out m))
                {
                    m = new Messages();
                    m.Awake = Find(type, "Awake", Type.EmptyTypes);
                    m.OnEnable = Find(type, "OnEnable", Type.EmptyTypes);
                    m.Start = Find(type, "Start", Type.EmptyTypes);
                    m.Update = Find(type, "Update", Type.EmptyTypes);
                    m.LateUpdate = Find(type, "LateUpdate", Type.EmptyTypes);
                    m.FixedUpdate = Find(type, "FixedUpdate", Type.EmptyTypes);
                    m.OnDisable = Find(type, "OnDisable", Type.EmptyTypes);
                    m.OnDestroy = Find(type, "OnDestroy", Type.EmptyTypes);
                    m.OnApplicationPause = Find(type, "OnApplicationPause", new[] { typeof(bool) });
                    m.OnApplicationQuit = Find(type, "OnApplicationQuit", Type.EmptyTypes);
                    s_Cache[type] = m;
                }
                return m;
            }
        }

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_InvokeMethods =
            new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // Public or private, declared in the type or a base class below MonoBehaviour.
        private static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, flags, null, parameters, null);
                if (m != null && !m.IsAbstract && !m.ContainsGenericParameters)
                {
                    return m;
                }
            }
            return null;
        }

        // Calls a message; an exception is logged and the loop goes on.
        private static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        private static void CallEach(List<MonoBehaviour> behaviours, Func<Messages, MethodInfo> pick)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                MethodInfo method = pick(Messages.Of(mb));
                if (method != null && mb.m_Started && mb.isActiveAndEnabled)
                {
                    Call(mb, method, null);
                }
            }
        }

        // ---- activation ----

        // Brings every behaviour of the tree in line with its state: Awake the first time the
        // object is active in hierarchy, then OnEnable / OnDisable as enabled+active changes.
        internal static void RefreshTree(GameObject go)
        {
            if (go.m_Destroyed || go.m_Destroying)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    RefreshBehaviour(mb);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                RefreshTree(child.m_GameObject);
            }
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            if (mb.m_Destroyed || mb.m_Destroying || go == null || go.m_Destroying)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, Messages.Of(mb).Awake, null);
                if (mb.m_Destroyed || mb.m_Destroying || go.m_Destroying)
                {
                    return;
                }
                active = go.activeInHierarchy;
            }
            bool wanted = active && mb.m_Enabled;
            if (wanted && !mb.m_EnableSent)
            {
                mb.m_EnableSent = true;
                Call(mb, Messages.Of(mb).OnEnable, null);
            }
            else if (!wanted && mb.m_EnableSent)
            {
                mb.m_EnableSent = false;
                Call(mb, Messages.Of(mb).OnDisable, null);
            }
            if (!go.activeInHierarchy)
            {
                StopCoroutines(mb); // Unity stops coroutines when the object is deactivated
            }
        }

        // ---- destruction ----

        private sealed class PendingDestroy
        {
            public Object Target;
            public double Due;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (IsProtectedAsset(obj))
            {
                return;
            }
            double due = Time.s_Time + Math.Max(0f, delay);
            foreach (PendingDestroy p in s_PendingDestroys)
            {
                if (ReferenceEquals(p.Target, obj))
                {
                    p.Due = Math.Min(p.Due, due);
                    return;
                }
            }
            s_PendingDestroys.Add(new PendingDestroy { Target = obj, Due = due });
        }

        private static void RunPendingDestroys()
        {
            // Destroys asked for by OnDestroy handlers still happen this frame.
            for (int pass = 0; pass < 100; pass++)
            {
                List<PendingDestroy> due = s_PendingDestroys.FindAll(p => p.Due <= Time.s_Time + Epsilon);
                if (due.Count == 0)
                {
                    return;
                }
                s_PendingDestroys.RemoveAll(p => due.Contains(p));
                foreach (PendingDestroy p in due)
                {
                    if (!p.Target.m_Destroyed)
                    {
                        DestroyNow(p.Target);
                    }
                }
            }
        }

        private static bool IsProtectedAsset(Object obj)
        {
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (c != null)
            {
                go = c.m_GameObject;
            }
            bool asset = go != null ? go.RootObject().m_IsAsset : obj.m_IsAsset;
            if (asset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss (" + obj.name + ").");
            }
            return asset;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed || obj.m_Destroying || IsProtectedAsset(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        // OnDisable for the whole tree, then OnDestroy (for those that were awake), then it is gone.
        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed || go.m_Destroying)
            {
                return;
            }
            List<GameObject> tree = CollectTree(go);
            foreach (GameObject g in tree)
            {
                g.m_Destroying = true; // a second Destroy during the callbacks is ignored
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroying = true;
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_EnableSent)
                    {
                        mb.m_EnableSent = false;
                        Call(mb, Messages.Of(mb).OnDisable, null);
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        StopCoroutines(mb);
                        CancelInvokes(mb, null);
                        if (mb.m_Awoken && !mb.m_Destroyed)
                        {
                            Call(mb, Messages.Of(mb).OnDestroy, null);
                        }
                    }
                }
            }

            Transform t = go.m_Transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            foreach (GameObject g in CollectTree(go))
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        StopCoroutines(mb);
                        CancelInvokes(mb, null);
                    }
                }
            }
            UpdateRootRegistration(go);
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            c.m_Destroying = true;
            if (mb != null)
            {
                if (mb.m_EnableSent)
                {
                    mb.m_EnableSent = false;
                    Call(mb, Messages.Of(mb).OnDisable, null);
                }
                StopCoroutines(mb);
                CancelInvokes(mb, null);
                if (mb.m_Awoken)
                {
                    Call(mb, Messages.Of(mb).OnDestroy, null);
                }
                StopCoroutines(mb);
                CancelInvokes(mb, null);
            }
            if (c.m_GameObject != null)
            {
                c.m_GameObject.m_Components.Remove(c);
            }
            c.m_Destroyed = true;
        }

        private static List<GameObject> CollectTree(GameObject go)
        {
            var list = new List<GameObject>();
            var stack = new Stack<GameObject>();
            stack.Push(go);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                list.Add(g);
                List<Transform> children = g.m_Transform.m_Children;
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    stack.Push(children[i].m_GameObject);
                }
            }
            return list;
        }

        // ---- invokes ----

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public double Rate; // < 0: once
            public bool Cancelled;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (owner.m_Destroyed || owner.m_Destroying || method == null)
            {
                return;
            }
            s_Invokes.Add(new InvokeEntry
            {
                Owner = owner,
                Method = method,
                Due = Time.s_Time + Math.Max(0f, time),
                Rate = rate,
            });
        }

        // method == null: all of the owner's invokes.
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (e.Owner == (object)owner && (method == null || e.Method == method))
                {
                    e.Cancelled = true;
                }
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (!e.Cancelled && e.Owner == (object)owner && (method == null || e.Method == method))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RunInvokes()
        {
            double now = Time.s_Time;
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                // As in Unity, an invoke also runs while its object is inactive or its script
                // disabled; only cancelling or destroying stops it.
                if (e.Cancelled || e.Due > now + Epsilon || e.Owner.m_Destroyed)
                {
                    continue;
                }
                if (e.Rate < 0)
                {
                    e.Cancelled = true;
                }
                else
                {
                    // At most one call per frame; the schedule keeps its phase.
                    e.Due += e.Rate;
                    while (e.Due <= now + Epsilon)
                    {
                        e.Due += e.Rate;
                    }
                }
                MethodInfo method = FindInvokeMethod(e.Owner.GetType(), e.Method);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Call(e.Owner, method, null);
            }
            s_Invokes.RemoveAll(x => x.Cancelled);
        }

        private static MethodInfo FindInvokeMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            if (!s_InvokeMethods.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                s_InvokeMethods[type] = methods;
            }
            MethodInfo m;
            if (!methods.TryGetValue(name, out m))
            {
                m = Find(type, name, Type.EmptyTypes);
                methods[name] = m;
            }
            return m;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null (" + owner.name + ").");
                return null;
            }
            if (owner.m_Destroyed || owner.m_Destroying || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            owner.m_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.m_Finished = true;
            co.m_Owner.m_Coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner.m_Coroutines.Count == 0)
            {
                return;
            }
            foreach (Coroutine co in owner.m_Coroutines)
            {
                co.m_Finished = true;
            }
            owner.m_Coroutines.Clear();
        }

        // Runs the coroutine up to its next wait. A nested IEnumerator runs at once on the stack;
        // when it ends, its parent goes on in the same step.
        private static void Step(Coroutine co)
        {
            co.m_LastStepFrame = Time.frameCount;
            while (!co.m_Finished)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co, false);
                    return;
                }
                if (co.m_Finished)
                {
                    return; // stopped from inside
                }
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co, true);
                        return;
                    }
                    continue;
                }

                object yielded = top.Current;
                co.m_Wait = null;
                if (yielded is WaitForSeconds)
                {
                    co.m_Wait = yielded;
                    co.m_ResumeAt = Time.s_Time + ((WaitForSeconds)yielded).m_Seconds;
                    return;
                }
                Coroutine other = yielded as Coroutine;
                if (other != null)
                {
                    if (other.m_Finished)
                    {
                        continue;
                    }
                    co.m_Wait = other;
                    other.m_Waiters.Add(co);
                    return;
                }
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                // Yielding WaitForEndOfFrame or WaitForFixedUpdate also resumes only on the next
                // frame in this stub. Unity behaves differently: it resumes WaitForEndOfFrame at
                // the end of the same frame, after rendering, and WaitForFixedUpdate right after
                // the next FixedUpdate step.
                return; // null, WaitForEndOfFrame, anything else: next frame
            }
        }

        // A coroutine that ran to its end resumes the ones waiting on it at once; one that was
        // stopped lets them go on at their next check.
        private static void Finish(Coroutine co, bool completed)
        {
            co.m_Finished = true;
            co.m_Owner.m_Coroutines.Remove(co);
            if (!completed)
            {
                return;
            }
            foreach (Coroutine waiter in co.m_Waiters.ToArray())
            {
                if (!waiter.m_Finished && waiter.m_Wait == co)
                {
                    waiter.m_Wait = null;
                    Step(waiter);
                }
            }
            co.m_Waiters.Clear();
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Finished || co.m_LastStepFrame == Time.frameCount)
                {
                    continue;
                }
                bool ready;
                object wait = co.m_Wait;
                if (wait is WaitForSeconds)
                {
                    ready = Time.s_Time + Epsilon >= co.m_ResumeAt;
                }
                else if (wait is Coroutine)
                {
                    ready = ((Coroutine)wait).m_Finished;
                }
                else
                {
                    ready = true;
                }
                if (ready)
                {
                    Step(co);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Finished);
        }
    }
}
