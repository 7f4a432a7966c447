// Stand-in for the Unity engine (UnityEngine): QualitySettings, which holds the quality level chosen; nothing is drawn.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int s_Level;

        public static int GetQualityLevel()
        {
            return s_Level;
        }

        public static void SetQualityLevel(int index)
        {
            s_Level = index;
        }
    }
}
