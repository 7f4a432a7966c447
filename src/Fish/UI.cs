using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The roots of the interface: windows open under the canvas, views under the view root.
    /// </summary>
    public static class UI
    {
        private static Transform _canvas;
        private static Transform _view;

        public static Transform canvas
        {
            get
            {
                if (_canvas == null)
                {
                    _canvas = CreateRoot("Canvas");
                }
                return _canvas;
            }
        }

        /// <summary>
        /// Full-screen views open under the view root.
        /// </summary>
        public static Transform view
        {
            get
            {
                if (_view == null)
                {
                    _view = CreateRoot("View");
                }
                return _view;
            }
        }

        private static Transform CreateRoot(string name)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            Object.DontDestroyOnLoad(go);
            return go.transform;
        }
    }
}
