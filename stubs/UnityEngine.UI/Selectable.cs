// Stand-in for Unity UI (UnityEngine.UI): Selectable and the controls (Button, Toggle, ToggleGroup, Slider, InputField), which hold their values and raise their events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // The target graphic as an Image. On a placeholder without one it is the object's own
        // Image (made blank if missing), as a control made in the editor has.
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null && gameObject.m_Placeholder)
                {
                    m_TargetGraphic = GetComponent<Image>();
                }
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }

        // The pointer's release on the control, which the host hands on as the event system does.
        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    // Clicks are not simulated: the host invokes onClick.
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    // In a group (while the group and the toggle are active and enabled), turning one on turns the
    // others off, and the last one on stays on unless the group allows switching off.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting it raises onValueChanged when the value changes.
        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.Unregister(this);
                }
                m_Group = value;
                if (value != null)
                {
                    value.Register(this);
                    if (m_IsOn && InActiveGroup())
                    {
                        value.TurnOthersOff(this, true);
                    }
                }
            }
        }

        protected virtual void OnEnable()
        {
            if (m_Group != null)
            {
                m_Group.Register(this);
                if (m_IsOn && InActiveGroup())
                {
                    m_Group.TurnOthersOff(this, true);
                }
            }
        }

        internal bool InActiveGroup()
        {
            return m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled;
        }

        private void Set(bool value, bool notify)
        {
            if (m_IsOn == value)
            {
                return;
            }
            bool grouped = InActiveGroup();
            if (!value && grouped && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this))
            {
                return; // the group keeps one toggle on
            }
            m_IsOn = value;
            if (value && grouped)
            {
                m_Group.TurnOthersOff(this, notify);
            }
            if (notify)
            {
                onValueChanged.Invoke(value);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ToggleGroup : MonoBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;
        private List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        internal void Register(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        internal void Unregister(Toggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        // Members: toggles registered here, still naming this group, active and enabled.
        private bool IsMember(Toggle t)
        {
            return t != null && ReferenceEquals(t.group, this) && t.InActiveGroup();
        }

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle t in m_Toggles)
            {
                if (!ReferenceEquals(t, toggle) && IsMember(t) && t.isOn)
                {
                    return true;
                }
            }
            return false;
        }

        internal void TurnOthersOff(Toggle toggle, bool notify)
        {
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (ReferenceEquals(t, toggle) || !IsMember(t) || !t.isOn)
                {
                    continue;
                }
                if (notify)
                {
                    t.isOn = false;
                }
                else
                {
                    t.SetIsOnWithoutNotify(false);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Kept within minValue..maxValue (rounded with wholeNumbers); setting it raises
        // onValueChanged when the value changes.
        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        // A change of the range or of wholeNumbers brings the value within it (with the event).
        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value, true);
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                m_WholeNumbers = value;
                Set(m_Value, true);
            }
        }

        // The value as 0..1 over the range (0 for an empty range).
        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        private float Clamp(float input)
        {
            float result = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            return m_WholeNumbers ? Mathf.Round(result) : result;
        }

        private void Set(float input, bool notify)
        {
            float newValue = Clamp(input);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            if (notify)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }

    // Typing is not simulated: the host sets text.
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        // Cut to characterLimit; setting it raises onValueChanged when the value changes.
        public string text
        {
            get { return m_Text; }
            set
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
                m_OnValueChanged.Invoke(input);
            }
        }

        // 0 = no limit.
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Mathf.Max(0, value); }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }
}
