using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Loads assets from the asset bundles shipped under the streaming assets folder, one bundle a
    /// folder, each opened once.
    /// </summary>
    public static class Asset
    {
        private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        public static string LoadText(string name, string bundle)
        {
            TextAsset text = GetBundle(bundle).LoadAsset<TextAsset>(name);
            return text == null ? null : text.text;
        }

        private static AssetBundle GetBundle(string name)
        {
            AssetBundle bundle;
            if (!bundles.TryGetValue(name, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, name));
                bundles[name] = bundle;
            }
            return bundle;
        }
    }
}
