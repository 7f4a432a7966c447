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

        /// <summary>
        /// An instance of the prefab under parent, or null when its bundle is missing. With
        /// resetTransform it sits exactly on the parent.
        /// </summary>
        public static GameObject LoadPrefab(Transform parent, string bundle, string name, bool resetTransform = false)
        {
            AssetBundle assets = GetBundle(bundle);
            GameObject prefab = assets == null ? null : assets.LoadAsset<GameObject>(name);
            if (prefab == null)
            {
                return null;
            }
            GameObject go = Object.Instantiate(prefab, parent);
            go.name = name;
            if (resetTransform)
            {
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            return go;
        }

        public static T LoadPrefab<T>(Transform parent, string bundle, string name, bool resetTransform = false) where T : Component
        {
            GameObject go = LoadPrefab(parent, bundle, name, resetTransform);
            return go == null ? null : go.GetComponent<T>();
        }

        /// <summary>
        /// A bitmap font of the fnt bundle.
        /// </summary>
        public static Font LoadFnt(string name)
        {
            AssetBundle assets = GetBundle("fnt");
            return assets == null ? null : assets.LoadAsset<Font>(name);
        }

        /// <summary>
        /// A sprite of the atlas, or null when the atlas is missing.
        /// </summary>
        public static Sprite LoadSprite(string atlas, string name)
        {
            AssetBundle assets = GetBundle(atlas);
            return assets == null ? null : assets.LoadAsset<Sprite>(name);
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
