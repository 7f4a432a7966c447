/*
 * A hold-and-release jump game. Holding down starts a charge that swings the slider up and back
 * every 2 s, while the box squashes and the aim line grows; releasing jumps the character forward
 * by the charge and locks input. The input lock, the aim line switch and the current box are
 * static and shared by all instances. Outside code sets them through BoxState, EnableInputState
 * and LineInputState, and a box must be set before charging starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class JumpMain : MonoBehaviour
    {
        public Slider slider;
        public AnimationCurve curve;
        static bool _enableInput = true;
        static bool _lineInput = true;
        static GameObject _currentBox;
        public GameObject xiaojiMove;
        public GameObject xiaojiRotation;
        public GameObject xuli;
        public GameObject jumpmain_tishi01;
        public GameObject line; 

        /// <summary>
        /// Jump height, duration and forward distance are the charge multiplied by these
        /// coefficients; Update retunes the last two according to the charge.
        /// </summary>
        private float highxishu = 0.32f;
        private float jumpxishu = 0.65f;
        private float forcexishu = 0.3f;
        private bool _sliderInput;
        private float _startTime;

        GameObject[] lineChild;
        private void Start()
        {
            // One slot for each of the line's children, which the scaling loop in Update sizes.
            lineChild = new GameObject[line.transform.childCount];
            for (int i = 0; i < line.transform.childCount; i++)
            {
                lineChild[i] = line.transform.GetChild(i).gameObject;
            }
            // The touch effect stays hidden for this screen's lifetime; OnDestroy shows it again.
            UITouchEffect.inst.gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            UITouchEffect.inst.gameObject.SetActive(true);
        }
        void Update()
        {
            if (_sliderInput)
            {
                // Charge time wraps every 2 s. In the first second the value rises as t × 1.2 (0.5
                // s gives 0.6); in the next it falls as 2.4 − t × 1.2 (1.5 s gives 0.6). The
                // slider clamps to its own range. From 0.7 up the jump goes farther in less time.
                if ((Time.time - _startTime) % 2f >= 0.001f && (Time.time - _startTime) % 2f <= 1f)
                {
                    slider.value = ((Time.time - _startTime) % 2f) * 1.2f;
                    if (slider.value >= 0.7f)
                    {
                        forcexishu = 0.34f;
                        jumpxishu = 0.63f;
                    }
                    else
                    {
                        forcexishu = 0.3f;
                        jumpxishu = 0.65f;
                    }
                    // While the value rises, the character sinks and the box squashes at 0.92
                    // units per second; the falling half undoes this.
                    xiaojiRotation.transform.localPosition += new Vector3(0, -0.92f, 0) * 0.04f * Time.deltaTime;
                    _currentBox.transform.localScale += new Vector3(0, -0.92f, 0) * Time.deltaTime;
                }
                else if ((Time.time - _startTime) % 2f > 1f && (Time.time - _startTime) % 2f <= 2f)
                {
                    slider.value = 2.4f - ((Time.time - _startTime) % 2f) * 1.2f;
                    if (slider.value >= 0.7f)
                    {
                        forcexishu = 0.34f;
                        jumpxishu = 0.63f;
                    }
                    else
                    {
                        forcexishu = 0.3f;
                        jumpxishu = 0.65f;
                    }
                    xiaojiRotation.transform.localPosition -= new Vector3(0, -0.92f, 0) * 0.04f * Time.deltaTime;
                    _currentBox.transform.localScale -= new Vector3(0, -0.92f, 0) * Time.deltaTime;
                }
                if (_lineInput)
                {
                    // The line grows with the charge fraction, 0 to 1, while its children are
                    // scaled by the inverse so they keep their size.
                    var scale = slider.value / 1.2f;
                    line.transform.localScale = new Vector3(scale, scale, scale); 
                    for (int i = 0; i < lineChild.Length; i++)
                    {
                        lineChild[i].transform.localScale = new Vector3(1, 1, 1) / scale;
                    }

                }
                xuli.SetActive(true);
            }
        }
        public void OnPointDown()
        {
            if (_enableInput)
            {
                _startTime = Time.time;
                _sliderInput = true;
                if (_lineInput)
                {
                    line.SetActive(true);
                }
                Audio.PlayEffect("activity_jump_jump_jump");
            }
        }
        public void OnPointUp()
        {
            // A release without a charge (input locked) jumps nothing.
            if (!_sliderInput)
            {
                return;
            }
            EventCenter.Trigger("evt_jump_jump_start");
            // The charge is read before the slider is reset below, and the short nudge then lets
            // Jump run with it.
            var charge = slider.value;
            xiaojiRotation.transform.DOLocalMoveY(0.019f, 0.01f).OnComplete(() => {
                Jump(charge);
            });
            _currentBox.transform.DOScaleY(1, 0.2f);

            // Input stays locked until EnableInputState(true) is called. The coefficients keep the
            // values Update last set, and Jump uses them.
            _enableInput = false;
            xuli.SetActive(false);
            _sliderInput = false;
            slider.value = 0.001f;
            line.SetActive(false);
            Audio.StopEffect("activity_jump_jump_jump");
        }


        void Jump(float distance)
        {

            jumpmain_tishi01.SetActive(false);

            // A charge of 1 moves 0.34 forward and 0.32 high over 0.63 s, while the body turns a
            // full 360 over 0.6 s. The over event fires when the jump ends.
            xiaojiMove.transform.DOLocalJump(
                xiaojiMove.transform.localPosition + xiaojiMove.transform.forward * distance * forcexishu,
                distance * highxishu, 1, distance * jumpxishu).SetEase(curve).OnComplete(() =>
                {
            EventCenter.Trigger("evt_jump_jump_over");
                });
            xiaojiRotation.transform.DOLocalRotate(new Vector3(360, 0, 0), distance * 0.6f, RotateMode.LocalAxisAdd);
        }

        public static void BoxState(GameObject _curBox)
        {
            _currentBox = _curBox;
        }
        public static void EnableInputState(bool state)
        {
            _enableInput = state;
        }
        public static void LineInputState(bool state)
        {
            _lineInput = state;
        }
    }
}
