using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// 按键监听类
    /// 进入游戏需调用：RegisterBackKey方法
    /// </summary>
    public class BackKey : MonoBehaviour
    {
        public delegate void Callback();

        /// <summary>
        /// Lazily created singleton that lives across scene loads, so the back-key stack persists.
        /// </summary>
        private static BackKey _inst;
        private static BackKey inst
        {
            get
            {
                if (_inst == null)
                {
                    GameObject go = new GameObject("BackKey");
                    _inst = go.AddComponent<BackKey>();
                    DontDestroyOnLoad(go);
                }
                return _inst;
            }
        }
        // 存储页面事件的栈
        private Stack<Callback> _callbacks = new Stack<Callback>();

        void Update()
        {
            // Escape calls only the most recently registered callback; the stack gives the newest
            // page priority.
            if (Input.GetKeyDown(KeyCode.Escape) && inst._callbacks.Count > 0)
            {
                System.Delegate top = inst._callbacks.Peek();
                // Drops a callback whose target has become a destroyed Unity object, since that
                // reads as "null", so the next press reaches the one below. A static method has no
                // target.
                if (top.Target == null || top.Target.ToString() != "null")
                {
                    inst._callbacks.Peek()();
                }
                else
                {
                    inst._callbacks.Pop();
                }
            }
        }

        //添加物理返回键监听
        public static void RegisterBackKey(Callback cback)
        {
            // A callback already on the stack is not pushed again.
            if (!inst._callbacks.Contains(cback))
            {
                inst._callbacks.Push(cback);
            }
        }
        //移除物理返回键监听
        public static void DelBackKey(BackKey.Callback cb)
        {
            // Pops the top entry, not necessarily cb. Callers must remove callbacks in reverse
            // order of registration.
            if (inst._callbacks.Contains(cb))
            {
                inst._callbacks.Pop();
            }
        }
    }
}
