// Stand-in for the Unity engine (UnityEngine): asset bundles (plain folders) and the asset types.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private string m_Text;
        private byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        // The content as UTF-8 text (without a byte order mark).
        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    m_Text = Encoding.UTF8.GetString(m_Bytes);
                    if (m_Text.Length > 0 && m_Text[0] == '\uFEFF')
                    {
                        m_Text = m_Text.Substring(1);
                    }
                }
                return m_Text;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (m_Bytes == null)
                {
                    m_Bytes = Encoding.UTF8.GetBytes(m_Text);
                }
                return m_Bytes;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    // Art is not shipped: textures are blank placeholders that only have a size.
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        protected Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
    }

    // Holds its pixels (row 0 at the bottom); the screen it reads from is blank (opaque black).
    public class Texture2D : Texture
    {
        private Color32[] m_Pixels;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color32[width * height];
        }

        /// <summary>
        /// textureFormat and mipChain are ignored in this stub. Unity stores the texture in the
        /// given format and builds mipmap levels when mipChain is true; here pixels are always
        /// Color32 and there is a single level.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : this(width, height)
        {
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != m_Pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels32: size of data to be filled was larger than the size of the texture.");
            }
            colors.CopyTo(m_Pixels, 0);
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])m_Pixels.Clone();
        }

        /// <summary>
        /// This body is empty in the stub. In Unity, Apply uploads changed pixels to the GPU; here
        /// pixels live only in the Color32 array that SetPixels32 and ReadPixels write directly, so
        /// there is nothing to upload.
        /// </summary>
        public void Apply()
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < m_Height; y++)
            {
                for (int x = 0; x < (int)source.width && destX + x < m_Width; x++)
                {
                    m_Pixels[(destY + y) * m_Width + destX + x] = new Color32(0, 0, 0, 255);
                }
            }
        }

        // A PNG file of the pixels: 8-bit RGBA, rows top first, each unfiltered.
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 c = m_Pixels[y * m_Width + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                }
            }
            var packed = new MemoryStream();
            using (var zlib = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Optimal, true))
            {
                raw.WriteTo(zlib);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, m_Width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), m_Height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] buffer = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(buffer, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buffer, 4);
            data.CopyTo(buffer, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= buffer[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            BinaryPrimitives.WriteUInt32BigEndian(buffer.AsSpan(data.Length + 8), ~crc);
            png.Write(buffer, 0, buffer.Length);
        }
    }

    public sealed class Sprite : Object
    {
        private readonly Texture2D m_Texture;

        internal Sprite(string name, Texture2D texture)
        {
            this.name = name;
            m_Texture = texture;
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public Rect rect
        {
            get { return new Rect(0f, 0f, m_Texture.width, m_Texture.height); }
        }
    }

    public class AssetBundle : Object
    {
        private AssetFolder m_Folder;
        private bool m_Unloaded;

        private AssetBundle()
        {
        }

        private static readonly Dictionary<string, AssetBundle> s_Open = new Dictionary<string, AssetBundle>();

        // The bundle is a folder; null (and an error) when it does not exist.
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            // A folder already open gives the same bundle (Unity refuses to load one twice).
            string full = Path.GetFullPath(path);
            AssetBundle bundle;
            if (s_Open.TryGetValue(full, out bundle) && !bundle.m_Unloaded)
            {
                return bundle;
            }
            bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path.TrimEnd('/', '\\'));
            bundle.m_Folder = new AssetFolder(path);
            s_Open[full] = bundle;
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name, Type type)
        {
            if (m_Unloaded)
            {
                Debug.LogError("AssetBundle '" + this.name + "' was unloaded: cannot load '" + name + "'.");
                return null;
            }
            return m_Folder.Load(name, type);
        }

        public bool Contains(string name)
        {
            return !m_Unloaded && m_Folder.FindFile(name) != null;
        }

        // Paths inside the bundle, lower case, with '/'.
        public string[] GetAllAssetNames()
        {
            return m_Unloaded ? new string[0] : m_Folder.AllNames();
        }

        // true: the objects loaded from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                m_Folder.DestroyLoaded();
            }
            m_Unloaded = true;
        }
    }

    // A folder of asset files, indexed once. A name matches a file by its name without extension
    // (case-insensitive), or by a path inside the folder, with or without the extension.
    internal sealed class AssetFolder
    {
        internal readonly string Root;
        private readonly List<string> m_Files = new List<string>();
        private readonly Dictionary<string, string> m_ByPath = new Dictionary<string, string>();
        private readonly Dictionary<string, List<string>> m_ByName = new Dictionary<string, List<string>>();
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        internal AssetFolder(string root)
        {
            Root = root;
            if (!Directory.Exists(root))
            {
                return;
            }
            foreach (string full in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                if (!full.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    m_Files.Add(Path.GetRelativePath(root, full).Replace('\\', '/'));
                }
            }
            m_Files.Sort(StringComparer.Ordinal);
            foreach (string rel in m_Files)
            {
                string lower = rel.ToLowerInvariant();
                m_ByPath.TryAdd(lower, rel);
                m_ByPath.TryAdd(WithoutExtension(lower), rel);
                string stem = Path.GetFileNameWithoutExtension(lower);
                List<string> list;
                if (!m_ByName.TryGetValue(stem, out list))
                {
                    list = new List<string>();
                    m_ByName[stem] = list;
                }
                list.Add(rel);
            }
        }

        private static string WithoutExtension(string path)
        {
            string ext = Path.GetExtension(path);
            return ext.Length > 0 ? path.Substring(0, path.Length - ext.Length) : path;
        }

        private static string Normalize(string name)
        {
            return name.Replace('\\', '/').Trim('/').ToLowerInvariant();
        }

        // The file's path inside the folder, or null.
        internal string FindFile(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string n = Normalize(name);
            string rel;
            if (m_ByPath.TryGetValue(n, out rel))
            {
                return rel;
            }
            string last = n.Substring(n.LastIndexOf('/') + 1);
            List<string> list;
            if (m_ByName.TryGetValue(last, out list))
            {
                return list[0];
            }
            // "name.ext": the file with exactly that name.
            string stem = Path.GetFileNameWithoutExtension(last);
            if (stem != last && m_ByName.TryGetValue(stem, out list))
            {
                foreach (string candidate in list)
                {
                    if (Path.GetFileName(candidate).ToLowerInvariant() == last)
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        // The description file "<name>.prefab" of a prefab, by its path or by its name alone.
        private string FindPrefabDescription(string name)
        {
            string n = Normalize(name);
            if (n.EndsWith(".prefab", StringComparison.Ordinal))
            {
                n = n.Substring(0, n.Length - ".prefab".Length);
            }
            string rel;
            if (m_ByPath.TryGetValue(n + ".prefab", out rel))
            {
                return rel;
            }
            List<string> list;
            if (m_ByName.TryGetValue(n.Substring(n.LastIndexOf('/') + 1), out list))
            {
                foreach (string candidate in list)
                {
                    if (Path.GetExtension(candidate).Equals(".prefab", StringComparison.OrdinalIgnoreCase))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        internal string[] AllNames()
        {
            var names = new string[m_Files.Count];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = m_Files[i].ToLowerInvariant();
            }
            return names;
        }

        // TextAsset: the file (or null); Sprite, Texture, GameObject: a placeholder even without a
        // file; any other type: null. The same name gives the same object each time.
        internal Object Load(string name, Type type)
        {
            if (string.IsNullOrEmpty(name) || type == null)
            {
                return null;
            }
            string file = FindFile(name);
            string kind;
            // A file asked for as Object comes back as a TextAsset of its bytes in this stub.
            // Unity instead returns the asset in its own type, such as a GameObject for a prefab.
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                kind = file != null ? "text" : null;
            }
            else if (type == typeof(Sprite))
            {
                kind = "sprite";
            }
            else if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                kind = "texture";
            }
            else if (type == typeof(GameObject))
            {
                kind = "prefab";
            }
            else if (type == typeof(Font))
            {
                kind = "font";
            }
            else
            {
                kind = null;
            }
            if (kind == null)
            {
                return null;
            }

            string key = kind + "|" + (file != null ? file : "?" + Normalize(name));
            Object cached;
            if (m_Loaded.TryGetValue(key, out cached) && !cached.m_Destroyed)
            {
                return cached;
            }

            string asked = name.Replace('\\', '/').TrimEnd('/');
            string assetName = file != null ? Path.GetFileNameWithoutExtension(file) : asked.Substring(asked.LastIndexOf('/') + 1);
            Object asset;
            if (kind == "text")
            {
                byte[] bytes;
                try
                {
                    bytes = File.ReadAllBytes(Path.Combine(Root, file));
                }
                catch (Exception e)
                {
                    Debug.LogError("Cannot read asset '" + file + "' in " + Root + ": " + e.Message);
                    return null;
                }
                asset = new TextAsset(bytes);
            }
            else if (kind == "sprite")
            {
                // Sprites and textures loaded here are 0 by 0 pixels, so their width and height
                // and Sprite.rect are all zero. In Unity, a texture loaded from a bundle has its
                // image's real size.
                var texture = new Texture2D(0, 0);
                texture.name = assetName;
                texture.m_IsAsset = true;
                asset = new Sprite(assetName, texture);
            }
            else if (kind == "texture")
            {
                asset = new Texture2D(0, 0);
            }
            else if (kind == "font")
            {
                asset = new Font(assetName);
            }
            else
            {
                // A prefab: outside the live scene, it gets no messages until it is instantiated.
                // A placeholder, given components by its description file if it has one.
                GameObject prefab = Placeholders.CreatePrefab(assetName);
                string description = FindPrefabDescription(name);
                if (description != null)
                {
                    try
                    {
                        Placeholders.ApplyDescription(prefab, File.ReadAllText(Path.Combine(Root, description)), description);
                    }
                    catch (IOException e)
                    {
                        Debug.LogError("Cannot read prefab description '" + description + "' in " + Root + ": " + e.Message);
                    }
                }
                asset = prefab;
            }
            asset.name = assetName;
            asset.m_IsAsset = true;
            m_Loaded[key] = asset;
            return asset;
        }

        internal void DestroyLoaded()
        {
            foreach (Object asset in m_Loaded.Values)
            {
                GameObject go = asset as GameObject;
                if (go != null)
                {
                    MarkDestroyed(go);
                }
                asset.m_Destroyed = true;
            }
            m_Loaded.Clear();
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                MarkDestroyed(child.m_GameObject);
            }
        }
    }
}
