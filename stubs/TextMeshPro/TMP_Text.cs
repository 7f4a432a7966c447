// Stand-in for TextMeshPro (TMPro): TMP_Text and its UI form, TextMeshProUGUI, which hold their text and draw nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private float m_fontSize = 36f;

        // null reads back as "".
        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        // Measured from the text as Unity UI's Text is (no font is rendered here).
        public float preferredWidth
        {
            get { return TextMetrics.Width(m_text, m_fontSize); }
        }

        public float preferredHeight
        {
            get { return TextMetrics.Height(m_text, m_fontSize); }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
