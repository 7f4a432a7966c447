/*
 * One on/off row in the push notification settings. Its state is read from and saved to player
 * prefs per notification type, and clicking animates the knob between two positions. InitElement
 * must come after Awake, because placing the knob uses the RectTransform cached there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class PushSettingElement : MonoBehaviour
    {
        private const float MoveTime = 0.15f;
        /// <summary>
        /// True means on, with the knob resting at x = -61; false means off, with the knob at x =
        /// 61.
        /// </summary>
        public bool ToggleState => _toggleState;
        private bool _toggleState = true;

        public Text Desc;
        public Button ToggleBtn;
        public Text ToggleTxt;
        private RectTransform _toggleRect;
        private bool _isMoving = false;
        private float _moveTimer = 0f;
        private EPushNotificationType NoticeType;
        
        
        void Awake()
        {
            _toggleRect = ToggleBtn.transform as RectTransform;
            ToggleBtn.onClick.AddListener(OnClickToggle);
        }

        void Update()
        {
            if (_isMoving)
            {
                _moveTimer += Time.deltaTime;
                if (_toggleState)
                {
                    // The knob slides over MoveTime seconds. Lerp clamps its factor at 1, so a
                    // frame that overshoots 0.15 s still ends exactly on the target.
                    _toggleRect.anchoredPosition = Vector2.Lerp(new Vector2(61, 0), new Vector2(-61, 0), _moveTimer / MoveTime);
                }
                else
                {
                    _toggleRect.anchoredPosition = Vector2.Lerp(new Vector2(-61, 0), new Vector2(61, 0), _moveTimer / MoveTime);
                }

                if (_moveTimer > MoveTime)
                {
                    _isMoving = false;
                }
            }
        }

        void OnClickToggle()
        {
            // Clicks during the slide are ignored, so the state can't flip twice mid-animation.
            if (_isMoving) 
                return;
            _isMoving = true;
            _moveTimer = 0f;
            _toggleState = !_toggleState;
            ToggleTxt.text = _toggleState ? "开" : "关";
            // The new state is saved straight away, and the animation only catches up visually.
            ActivityPushGiftModel.SetPlayerPrefsToggleState(NoticeType, _toggleState);
        }

        /// <summary>
        /// Sets the state and knob position without animating. This is used for the initial value.
        /// </summary>
        void SetToggleStateImmediate(bool state)
        {
            _toggleState = state;
            ToggleTxt.text = _toggleState ? "开" : "关";
            if (_toggleState)
            {
                _toggleRect.anchoredPosition = new Vector2(-61, 0);
            }
            else
            {
                _toggleRect.anchoredPosition = new Vector2(61, 0);
            }
        }

        public void InitElement(EPushNotificationType noticeType, string desc)
        {
            NoticeType = noticeType;
            Desc.text = desc;
            bool state = ActivityPushGiftModel.GetPlayerPrefsToggleState(noticeType);
            SetToggleStateImmediate(state);
        }
    }
}
