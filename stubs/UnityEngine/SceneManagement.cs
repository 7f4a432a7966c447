// Stand-in for the Unity engine (UnityEngine.SceneManagement): the active scene's name and scene loading.
namespace UnityEngine.SceneManagement
{
    // Scenes are not written: a scene is only its name.
    public struct Scene
    {
        private readonly string m_Name;
        private readonly int m_Handle;

        internal Scene(string name, int handle)
        {
            m_Name = name;
            m_Handle = handle;
        }

        public string name
        {
            get { return m_Name; }
        }

        public bool IsValid()
        {
            return m_Handle != 0;
        }

        public static bool operator ==(Scene lhs, Scene rhs)
        {
            return lhs.m_Handle == rhs.m_Handle;
        }

        public static bool operator !=(Scene lhs, Scene rhs)
        {
            return lhs.m_Handle != rhs.m_Handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && ((Scene)other).m_Handle == m_Handle;
        }

        public override int GetHashCode()
        {
            return m_Handle;
        }
    }

    public static class SceneManager
    {
        internal const string InitialSceneName = "main";

        private static int s_LastHandle = 1;
        private static Scene s_Active = new Scene(InitialSceneName, 1);
        private static string s_Pending;

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        // As in Unity the load completes at the end of the frame (at the end of the next frame
        // when the host calls it between frames): then every live root object not marked with
        // DontDestroyOnLoad is destroyed (OnDisable/OnDestroy run) and the scene of that name
        // becomes the active one. Until then GetActiveScene() gives the old scene. The new scene
        // brings no objects of its own.
        public static void LoadScene(string sceneName)
        {
            s_Pending = sceneName ?? "";
        }

        // Not a Unity API: the stand-in's host API. Names the active scene at once (a new scene
        // handle), destroying nothing: for a host that starts as if in that scene.
        public static void SetActiveSceneName(string name)
        {
            s_Pending = null;
            s_Active = new Scene(name ?? "", ++s_LastHandle);
        }

        // Called by PlayerLoop at the end of each frame.
        internal static void FinishLoad()
        {
            if (s_Pending == null)
            {
                return;
            }
            string name = s_Pending;
            s_Pending = null;
            foreach (GameObject root in PlayerLoop.RootsSnapshot())
            {
                if (!root.m_DontDestroyOnLoad && !root.m_Destroyed)
                {
                    PlayerLoop.DestroyGameObject(root);
                }
            }
            s_Active = new Scene(name, ++s_LastHandle);
        }

        internal static void Reset()
        {
            s_Pending = null;
            s_LastHandle = 1;
            s_Active = new Scene(InitialSceneName, 1);
        }
    }
}
