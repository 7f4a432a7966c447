// Stand-in for the Unity engine (UnityEngine): layer names, with Unity's built-in layers only.
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// The layer's index, or -1 for an unknown name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int index = System.Array.IndexOf(builtIn, layerName);
            return string.IsNullOrEmpty(layerName) ? -1 : index;
        }
    }
}
