// Stand-in for the Unity engine (UnityEngine): shaders, materials and renderers, which hold their state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    // Shaders are not shipped: Find answers a blank shader asset of that name (the same one each time).
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        /// <summary>
        /// Unlike Unity, which answers null for a shader name it cannot find, every non-null name
        /// gives a shader here, so a null check on the result only catches a null name.
        /// </summary>
        public static Shader Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                shader.m_IsAsset = true;
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    // Holds the values set on it; the shader declares nothing here, so a property exists once a
    // value was set for it. Unset values read 0 (floats, ints), (0, 0, 0, 0) (colors) and (0, 0) (offsets).
    public class Material : Object
    {
        private Material m_Self; // this; a MemberwiseClone (Instantiate) finds itself out and copies the values
        private Shader m_Shader;
        private int m_RenderQueue = -1;
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, string> m_Tags = new Dictionary<string, string>();
        private HashSet<string> m_Keywords = new HashSet<string>();
        internal Renderer m_InstanceOwner; // the renderer whose `material` made this copy

        public Material(Shader shader)
        {
            m_Self = this;
            m_Shader = shader;
        }

        public Material(Material source)
        {
            m_Self = this;
            name = source.name;
            CopyValues(source);
        }

        private void CopyValues(Material source)
        {
            m_Shader = source.m_Shader;
            m_RenderQueue = source.m_RenderQueue;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            m_Tags = new Dictionary<string, string>(source.m_Tags);
            m_Keywords = new HashSet<string>(source.m_Keywords);
        }

        // Instantiate names its shallow copy at once: the copy takes its own values here.
        internal override void SetName(string value)
        {
            if (m_Self != null && !ReferenceEquals(m_Self, this))
            {
                CopyValues(m_Self);
                m_Self = this;
                m_InstanceOwner = null;
            }
            base.SetName(value);
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        // -1: the shader's own queue.
        public int renderQueue
        {
            // Reads -1 until a queue is set; Unity's getter answers the queue in use instead,
            // which is the shader's own when -1 was set.
            get { return m_RenderQueue; }
            set { m_RenderQueue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public bool HasProperty(string name)
        {
            return name != null && (m_Floats.ContainsKey(name) || m_Colors.ContainsKey(name) || m_Offsets.ContainsKey(name));
        }

        public float GetFloat(string name)
        {
            float value;
            return name != null && m_Floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public int GetInt(string name)
        {
            return (int)GetFloat(name);
        }

        public void SetInt(string name, int value)
        {
            SetFloat(name, value);
        }

        public Color GetColor(string name)
        {
            Color value;
            return name != null && m_Colors.TryGetValue(name, out value) ? value : new Color(0f, 0f, 0f, 0f);
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return name != null && m_Offsets.TryGetValue(name, out value) ? value : Vector2.zero;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_Offsets[name] = value;
        }

        public void SetOverrideTag(string tag, string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                m_Tags.Remove(tag);
            }
            else
            {
                m_Tags[tag] = val;
            }
        }

        // The override tag, or "" (the shader has no tags here).
        public string GetTag(string tag, bool searchFallbacks)
        {
            string value;
            // searchFallbacks is ignored, as there are no shader tags or fallback shaders to
            // search.
            return tag != null && m_Tags.TryGetValue(tag, out value) ? value : "";
        }

        public void EnableKeyword(string keyword)
        {
            m_Keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            m_Keywords.Remove(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return keyword != null && m_Keywords.Contains(keyword);
        }
    }

    // Made with one default material of its own, so sharedMaterials is never empty unless set so.
    // `material` / `materials` give this renderer's own copies, made on first access from the shared
    // ones (named "<name> (Instance)") and used as its shared materials from then on.
    public class Renderer : Component
    {
        private Material[] m_Materials = { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
        private bool m_Enabled = true;
        private int m_SortingOrder;
        private string m_SortingLayerName = "Default";

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value ?? "Default"; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetFirst(value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        public Material material
        {
            get { return m_Materials.Length > 0 ? Instance(0) : null; }
            set { SetFirst(value); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    Instance(i);
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        private void SetFirst(Material value)
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
            }
            m_Materials[0] = value;
        }

        private Material Instance(int index)
        {
            Material shared = m_Materials[index];
            if (shared == null || ReferenceEquals(shared.m_InstanceOwner, this))
            {
                return shared;
            }
            var copy = new Material(shared);
            copy.name = shared.name + " (Instance)";
            copy.m_InstanceOwner = this;
            m_Materials[index] = copy;
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        private Sprite m_Sprite;
        private Color m_Color = Color.white;
        private bool m_FlipX;
        private bool m_FlipY;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool flipX
        {
            get { return m_FlipX; }
            set { m_FlipX = value; }
        }

        public bool flipY
        {
            get { return m_FlipY; }
            set { m_FlipY = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // A text drawn in the world: it holds its text.
    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        DstColor = 2,
        SrcColor = 3,
        OneMinusDstColor = 4,
        SrcAlpha = 5,
        OneMinusSrcColor = 6,
        DstAlpha = 7,
        OneMinusDstAlpha = 8,
        SrcAlphaSaturate = 9,
        OneMinusSrcAlpha = 10,
    }

    public enum RenderQueue
    {
        Background = 1000,
        Geometry = 2000,
        AlphaTest = 2450,
        GeometryLast = 2500,
        Transparent = 3000,
        Overlay = 4000,
    }
}
