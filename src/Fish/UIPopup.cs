using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Opens a window from a prefab under the canvas. The window's scripts have had Awake but not
    /// yet Start, so the caller can hand it its data first.
    /// </summary>
    public static class UIPopup
    {
        private const float PopTime = 0.2f;

        /// <summary>
        /// With popAnim the window grows from 0.8 to full size as it opens.
        /// </summary>
        public static GameObject Load(string bundle, string name, bool popAnim = true)
        {
            GameObject win = Asset.LoadPrefab(UI.canvas, bundle, name);
            if (win != null && popAnim)
            {
                win.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                win.RunAction(GAction.ScaleTo(PopTime, 1f, 1f).Ease(EaseType.QuadOut));
            }
            return win;
        }

        public static T Load<T>(string bundle, string name, bool popAnim = true) where T : Component
        {
            GameObject win = Load(bundle, name, popAnim);
            return win == null ? null : win.GetComponent<T>();
        }
    }
}
