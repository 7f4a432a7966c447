// Stand-in for TextMeshPro (TMPro): TMP_InputField, which holds its text and raises its events; typing is not simulated.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private TMP_Text m_TextComponent;
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private SubmitEvent m_OnSubmit = new SubmitEvent();

        // Cut to characterLimit; setting it raises onValueChanged when the value changes, and
        // shows it in textComponent.
        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        // 0 = no limit.
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Mathf.Max(0, value); }
        }

        // On a placeholder without one it is the TextMeshProUGUI of "Text Area/Text" (made blank
        // if missing), as in the input field that the editor makes.
        public TMP_Text textComponent
        {
            get
            {
                if (m_TextComponent == null && gameObject.m_Placeholder)
                {
                    m_TextComponent = transform.Find("Text Area/Text").GetComponent<TextMeshProUGUI>();
                }
                return m_TextComponent;
            }
            set { m_TextComponent = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Raised by the host (or the game) when editing ends: there is no keyboard here.
        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public SubmitEvent onSubmit
        {
            get { return m_OnSubmit; }
            set { m_OnSubmit = value; }
        }

        private void SetText(string value, bool notify)
        {
            string input = value ?? "";
            if (m_CharacterLimit > 0 && input.Length > m_CharacterLimit)
            {
                input = input.Substring(0, m_CharacterLimit);
            }
            if (m_Text == input)
            {
                return;
            }
            m_Text = input;
            if (m_TextComponent != null)
            {
                m_TextComponent.text = input;
            }
            if (notify)
            {
                m_OnValueChanged.Invoke(input);
            }
        }
    }
}
