/*
 * Runs an overlay on a video player. ChangeButton pauses or resumes playback and starts a short
 * animation, SeekSlider seeks, and SwitchButton calls back to the owner. The animation is a
 * two-step state machine in Update, driven by _changeStep and _mediaTimer: step 1 fades and scales
 * the canvas group in and slides the bottom bar, then step 2 fades the group out and flips
 * _isPlaying. Clicks are ignored while a step runs, so _isPlaying keeps the pre-click state for
 * the whole animation. InitViewControl supplies the bar height that ResetControl and the animation
 * use to hide the bar below its anchor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

namespace Fish
{
    public class MediaViewControl : MonoBehaviour
    {
        public MediaPlayer      MyMediaPlayer;

        public RectTransform    BottomBar;

        public CanvasGroup      MediaCanvasGroup;

        public Image            PlayImage;

        public Image            PauseImage;

        /// <summary>
        /// 切换当前状态的按钮
        /// </summary>
        public Button           ChangeButton;

        /// <summary>
        /// 切换显示模式的按钮
        /// </summary>
        public Button           SwitchButton;

        /// <summary>
        /// 进度条
        /// </summary>
        public Slider           SeekSlider;

        /// <summary>
        /// 播放时长文本
        /// </summary>
        public Text             TimeText;

        /// <summary>
        /// Holds the animation step: 0 is idle, 1 fades in with scale and bar slide, and 2 fades
        /// out. Each step lasts 0.3 s.
        /// </summary>
        private int         _changeStep = 0;

        /// <summary>
        /// Seconds spent in the current step. It is reset to 0 on every step change and on each new
        /// click.
        /// </summary>
        private float       _mediaTimer = 0;

        private Action      _onSwitchChangeCallback = null;

        /// <summary>
        /// Flipped only when step 2 ends. While animating, it still says whether the video was
        /// playing before the click.
        /// </summary>
        private bool        _isPlaying = true;

        /// <summary>
        /// How far below its anchor the bar sits when hidden. It stays 0 until InitViewControl
        /// runs, so a reset before that leaves the bar at y 0.
        /// </summary>
        private float       _bottomBarHeight = 0;

        private void Start()
        {
            ChangeButton.onClick.AddListener(OnClickChangeState);
            SwitchButton.onClick.AddListener(OnClickSwitchMode);
            SeekSlider.onValueChanged.AddListener(OnSeekSliderValueChange);
            ResetControl();
        }

        private void Update()
        {
            if (_changeStep > 0)
            {
                if (_changeStep == 1)
                {
                    _mediaTimer += Time.deltaTime;
                    float mediaMaxTime = 0.3f;
                    float progress = _mediaTimer / mediaMaxTime;
                    // Lerp clamps its factor, so an overshoot past 0.3 s on the last frame still
                    // gives alpha 1 and scale 1.5. At 0.15 s, progress is 0.5, alpha 0.5 and scale
                    // 1.25.
                    MediaCanvasGroup.alpha = Mathf.Lerp(0, 1, progress);
                    MediaCanvasGroup.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 1.5f, progress);
                    // After a pause click _isPlaying is still true, so the bar rises from -height
                    // to 0 into view. After a play click it slides back down out of view.
                    if (_isPlaying)
                    {
                        BottomBar.anchoredPosition = Vector2.Lerp(new Vector2(0, -_bottomBarHeight), new Vector2(0, 0), progress);
                    }
                    else
                    {
                        BottomBar.anchoredPosition = Vector2.Lerp(new Vector2(0, 0), new Vector2(0, -_bottomBarHeight), progress);
                    }
                    if (_mediaTimer >= mediaMaxTime)
                    {
                        _changeStep = 2;
                        _mediaTimer = 0;
                    }
                }
                // This is not an else-if, so the frame that ends step 1 also starts step 2 and
                // adds its deltaTime to the freshly reset timer.
                if (_changeStep == 2)
                {
                    _mediaTimer += Time.deltaTime;
                    float mediaMaxTime = 0.3f;
                    float progress = _mediaTimer / mediaMaxTime;
                    MediaCanvasGroup.alpha = Mathf.Lerp(1, 0, progress);
                    if (_mediaTimer >= mediaMaxTime)
                    {
                        _changeStep = 0;
                        _mediaTimer = 0;
                        _isPlaying = !_isPlaying;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the bar height and switch callback, and places the bar in its hidden position at
        /// once.
        /// </summary>
        public void InitViewControl(float bottomBarHeight, Action onSwitchChangeCallback)
        {
            _bottomBarHeight = bottomBarHeight;
            _onSwitchChangeCallback = onSwitchChangeCallback;
            BottomBar.anchoredPosition = new Vector2(0, -bottomBarHeight);
        }

        public void ResetViewControlAndPlay()
        {
            ResetControl();
            MyMediaPlayer.Play();
        }

        private void OnClickChangeState()
        {
            // Ignores clicks during an animation, so pause and play cannot interleave.
            if (_changeStep != 0) return;
            _changeStep = 1;
            _mediaTimer = 0;
            if (_isPlaying)
            {
                MyMediaPlayer.Control.Pause();
                PlayImage.gameObject.SetActive(false) ;
                PauseImage.gameObject.SetActive(true) ;
                // Only the pause path refreshes the time text and slider, so they show the paused
                // position; nothing here refreshes them during playback.
                UpdateBottomBar();
            }
            else
            {
                MyMediaPlayer.Control.Play();
                PlayImage.gameObject.SetActive(true);
                PauseImage.gameObject.SetActive(false);
            }
        }

        private void OnClickSwitchMode()
        {
            _onSwitchChangeCallback?.Invoke();
        }

        private void OnSeekSliderValueChange(float value)
        {
            // The slider runs 0..1, so 0.5 on a 60 s clip seeks to 30 s, in the duration's units.
            // UpdateBottomBar sets the slider value too, without firing this handler again.
            MyMediaPlayer.Control.Seek(value * MyMediaPlayer.Info.GetDuration());
            UpdateBottomBar();
        }

        private void ResetControl()
        {
            _isPlaying = true;
            _changeStep = 0;
            _mediaTimer = 0;
            // Both icons are hidden and the bar is hidden, which matches the _isPlaying true state
            // set above.
            PlayImage.gameObject.SetActive(false);
            PauseImage.gameObject.SetActive(false);
            BottomBar.anchoredPosition = new Vector2(0, -_bottomBarHeight);
        }

        private void UpdateBottomBar()
        {
            if (MyMediaPlayer != null && MyMediaPlayer.Info != null)
            {
                // The displayed timeline is the range built from the duration and seekable times.
                // The text shows time elapsed since the range start over the range length.
                TimeRange timelineRange = Helper.GetTimelineRange(MyMediaPlayer.Info.GetDuration(), MyMediaPlayer.Control.GetSeekableTimes());
                string cur = Helper.GetTimeString(MyMediaPlayer.Control.GetCurrentTime() - timelineRange.startTime, false);
                string end = Helper.GetTimeString(timelineRange.duration, false);
                TimeText.text = string.Format("{0} / {1}", cur, end);

                double progress = 0;
                // A zero duration leaves progress at 0 and avoids dividing by zero. With start 0,
                // duration 120 and current 30, progress is 0.25.
                if (timelineRange.duration > 0d)
                {
                    progress = (MyMediaPlayer.Control.GetCurrentTime() - timelineRange.startTime) / timelineRange.duration;
                }
                SeekSlider.SetValueWithoutNotify(Mathf.Clamp01((float)progress));
            }
        }
    }
}
