// Stand-in for Unity UI (UnityEngine.UI): Graphic and the graphics (Image, RawImage, Text), which hold their values and draw nothing.
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3,
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private bool m_PreserveAspect;
        [SerializeField] private float m_FillAmount = 1f;
        private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        // Shown in place of sprite when set; reads the sprite shown.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }

        // Kept within 0..1.
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // The rect takes the shown sprite's size (anchors brought together so that the size is the
        // rect's); nothing without a sprite. Sprites are blank here, of the size their texture has.
        public void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            RectTransform rt = rectTransform;
            if (shown == null || rt == null)
            {
                return;
            }
            Rect r = shown.rect;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(r.width, r.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;

        // null reads back as "".
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        // From the text: see TextMetrics.
        public virtual float preferredWidth
        {
            get { return TextMetrics.Width(m_Text, m_FontSize); }
        }

        public virtual float preferredHeight
        {
            get { return TextMetrics.Height(m_Text, m_FontSize); }
        }
    }

    // No font is rendered: a text's preferred size is measured from its characters, rich text tags
    // left out. A character is half an em wide, a wide (CJK, full-width, emoji) one a full em; a
    // line is one em high. Width is the longest line's, height the lines' (0 for no text).
    internal static class TextMetrics
    {
        private static readonly Regex s_Tags = new Regex("<[^<>]+>", RegexOptions.CultureInvariant);

        internal static float Width(string text, float fontSize)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0f;
            }
            float widest = 0f;
            foreach (string line in s_Tags.Replace(text, "").Split('\n'))
            {
                float ems = 0f;
                for (int i = 0; i < line.Length; i++)
                {
                    char c = line[i];
                    if (c == '\r')
                    {
                        continue;
                    }
                    if (char.IsHighSurrogate(c) && i + 1 < line.Length && char.IsLowSurrogate(line[i + 1]))
                    {
                        i++;
                        ems += 1f;
                        continue;
                    }
                    ems += IsWide(c) ? 1f : 0.5f;
                }
                widest = Mathf.Max(widest, ems);
            }
            return widest * fontSize;
        }

        internal static float Height(string text, float fontSize)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0f;
            }
            return text.Split('\n').Length * fontSize;
        }

        private static bool IsWide(char c)
        {
            return (c >= '\u1100' && c <= '\u115F') || (c >= '\u2E80' && c <= '\uA4CF') || (c >= '\uAC00' && c <= '\uD7A3')
                || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFE30' && c <= '\uFE4F') || (c >= '\uFF00' && c <= '\uFF60')
                || (c >= '\uFFE0' && c <= '\uFFE6');
        }
    }
}
