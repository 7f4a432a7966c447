/*
 * Shows a floating share entry that flies in from the screen centre, counts down from 120 seconds
 * and opens the share window when clicked. Start wires the button, resets the countdown and plays
 * the fly-in. The countdown label and the button stay disabled until the fly-in's last step.
 * Global events pause the countdown while the share window is open, restart it when the dock is
 * shown again, and switch the animation when a video is ready. The entry destroys itself when the
 * countdown drops below zero, or when no boss share info exists at click time.
 */
using MotionFramework.Utility;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace Fish
{
    public class ShareEntry : MonoBehaviour
    {
        public GameObject EntryGo;
        public Button ClickButton;
        public Text Countdown;
        
        private readonly float _totalTime = 120f;
        /// <summary>
        /// Its Update result only decides when the label is refreshed; _timer itself is decreased
        /// every frame in Update.
        /// </summary>
        private readonly Timer _cdTimer = Timer.CreatePepeatTimer(0, 1);
        
        private SkeletonGraphic _spine;
        /// <summary>
        /// Set and cleared by the share window open and close events; while true, Update returns
        /// early, so the countdown pauses.
        /// </summary>
        private bool _shareWindowDisplayState = false;
        private float _timer;
        
        private void Start()
        {
            _spine = EntryGo.GetComponent<SkeletonGraphic>();
            ClickButton.onClick.AddListener(OnClickButton);
            ResetEntry();
            PlayFlyEffect();
        }

        private void Update()
        {
            if(_shareWindowDisplayState)
                return;

            // The label is hidden during the fly-in, so time does not start running until
            // PlayFlyEffect's final callback shows it.
            if(!Countdown.gameObject.activeSelf)
                return;

            // 倒计时
            _timer -= Time.deltaTime;
            if (_cdTimer.Update(Time.deltaTime))
            {
                // Once _timer has gone below zero, RefreshCountdown destroys this entry instead of
                // updating the text.
                RefreshCountdown(_timer);
            }
        }

        private void OnEnable()
        {
            // Listeners are added on enable and removed on disable in matching pairs, so a
            // disabled entry receives none of these events.
            EventCenter.Listen("evt_share_window_open", OnShareWindowOpen);
            EventCenter.Listen("evt_share_window_close", OnShareWindowClose);
            EventCenter.Listen("evt_show_share_dock", OnShowShareEntryAgain);
            EventCenter.Listen("evt_ffmpeg_make_video_succeed", OnPrepareShareVideo);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_share_window_open", OnShareWindowOpen);
            EventCenter.Ignore("evt_share_window_close", OnShareWindowClose);
            EventCenter.Ignore("evt_show_share_dock", OnShowShareEntryAgain);
            EventCenter.Ignore("evt_ffmpeg_make_video_succeed", OnPrepareShareVideo);
        }

        private void ResetEntry()
        {
            _timer = _totalTime;
            RefreshCountdown(_timer);
        }

        private void DestroySelf()
        {
            Destroy(gameObject);
        }
        
        private void OnClickButton()
        {
            // With no share info there is nothing to show, so the entry removes itself instead of
            // opening an empty window.
            if (ShareMgr.inst.LatestBossShareInfo == null)
            {
                DestroySelf();
                return;
            }

            _spine.AnimationState.SetAnimation(0, "wait", true);
            var view = UIPopup.Load<ShareMainView>("ui_share", "share_main", false);
            if (view != null)
            {
                view.SetData(
                    ShareMgr.inst.LatestBossShareInfo.ShareType,
                    ShareMgr.inst.LatestBossShareInfo.BossID,
                    ShareMgr.inst.LatestBossShareInfo.Title,
                    ShareMgr.inst.LatestBossShareInfo.Contents,
                    ShareMgr.inst.LatestBossShareInfo.URL
                );
            }
        }

        private void OnShowShareEntryAgain(params object[] arr)
        {
            ResetEntry();
        }

        private void OnShareWindowOpen(params object[] arr)
        {
            _shareWindowDisplayState = true;
        }

        private void OnShareWindowClose(params object[] arr)
        {
            _shareWindowDisplayState = false;
        }

        private void OnPrepareShareVideo(params object[] arr)
        {
            _spine.AnimationState.SetAnimation(0, "remind", true);
        }

        private void RefreshCountdown(float second)
        {
            if (second < 0)
            {
                DestroySelf();
                return;
            }

            // The cast truncates toward zero: 119.7 becomes 119, which is shown as "01:59".
            Countdown.text = FormatCountdown((int) second);
        }
        
        private string FormatCountdown(long seconds)
        {
            if (seconds < 0)
            {
                return "00:00";
            }

            // For example, 75 gives min 1 and seconds 15, formatted as "01:15".
            long min = seconds / 60;
            seconds = seconds - min * 60;

            // 格式化
            return string.Format("{0:D2}:{1:D2}", min, seconds);
        }

        /// <summary>
        /// Moves the entry to the screen centre, scales it up over 0.5 s and waits 1 s. It then
        /// moves back to its placed position over 1.5 s while shrinking. The last step picks
        /// "remind" if a video has already been made and "wait" otherwise, then shows the countdown
        /// and enables the button.
        /// </summary>
        private void PlayFlyEffect()
        {
            _spine.AnimationState.SetAnimation(0, "show", false);
            Vector3 startPos = GetBeginPosition();
            // Captured before the entry is moved, so the flight ends where the entry was
            // originally placed.
            Vector2 targetPos = EntryGo.transform.position;
            
            Countdown.gameObject.SetActive(false);
            ClickButton.interactable = false;
            EntryGo.transform.position = startPos;
            EntryGo.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.5f, 1.5f,1.5f,1.5f),
                GAction.DelayTime(1f),
                GAction.Spawn(
                    GAction.MoveTo(1.5f, targetPos).Ease(EaseType.CubicIn),
                    GAction.ScaleTo(1.5f,0.6f,0.6f,0.6f)
                ),
                GAction.CallFunc(() =>
                {
                    if (ReplayKitMgr.Instance.GetMakeStates() == ReplayKitMgr.MakeStates.Succeed)
                    {
                        _spine.AnimationState.SetAnimation(0, "remind", true);
                    }
                    else
                    {
                        _spine.AnimationState.SetAnimation(0, "wait", true);
                    }
                    Countdown.gameObject.SetActive(true);
                    ClickButton.interactable = true;
                })
            ));
        }
        
        private Vector3 GetBeginPosition()
        {
            float xPos = Screen.width / 2f;
            float yPos = Screen.height / 2f ;
            // The screen centre is converted through the UI canvas camera. The z value keeps this
            // object's own depth, so the entry stays in its plane.
            Vector3 worldPos = UI.canvas.GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(new Vector3(xPos, yPos, 0.0f));
            return new Vector3(worldPos.x, worldPos.y, transform.position.z);
        }
    }

}
