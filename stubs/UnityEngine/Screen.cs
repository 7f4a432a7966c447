// Stand-in for the Unity engine (UnityEngine): the screen's size in pixels, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
