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
                    // The canvas is drawn by a UI camera that sees the UI space, in canvas units.
                    Camera camera = CreateRoot("UICamera").gameObject.AddComponent<Camera>();
                    camera.orthographic = true;
                    camera.orthographicSize = Position.halfUIHeight;
                    _canvas.gameObject.AddComponent<Canvas>().worldCamera = camera;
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
