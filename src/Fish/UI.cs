using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The roots of the interface: windows open under the canvas.
    /// </summary>
    public static class UI
    {
        private static Transform _canvas;

        public static Transform canvas
        {
            get
            {
                if (_canvas == null)
                {
                    GameObject go = new GameObject("Canvas", typeof(RectTransform));
                    Object.DontDestroyOnLoad(go);
                    _canvas = go.transform;
                }
                return _canvas;
            }
        }
    }
}
