using UnityEngine.SceneManagement;

namespace Fish
{
    /// <summary>
    /// Switches scenes; the open windows belong to the scene left and close. A scene's assets come
    /// in its bundle, which a build that ships scenes opens first; here the scenes are empty, so
    /// only the switch is made.
    /// </summary>
    public static class SceneLoading
    {
        public static void LoadScene(string scene, string bundle)
        {
            Utils.ClearChildren(UI.canvas);
            SceneManager.LoadScene(scene);
        }
    }
}
