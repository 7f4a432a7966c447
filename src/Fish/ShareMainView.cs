/*
 * Drives the share popup. SetData fills in the boss image and QR code, and the popup also shows
 * gained chips, a replay video preview and buttons to save a screenshot or share the video. While
 * enabled it mutes music and effects, restoring the stored volumes on disable. Open and close
 * events announce it to other listeners. The video area follows ReplayKitMgr's make state: idle
 * plays the boss's default video, in-progress shows a timed progress bar, success plays the made
 * video and failure hides the area. The make succeed and fail events rebuild the area.
 */
using System.Collections;
using System.IO;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ShareMainView : WindowBase
    {
        public GameObject btnSave;
        public Transform pLeftBottom;
        public Transform pRightTop;
        public Text fntChip;
        public Image detail;
        public Image QRCode;
        /// <summary>
        /// Set by SetData; passed to sharePic and copied to ShareMgr before a screenshot is shared.
        /// </summary>
        public int shareType;
        public int bossID;
        public string url;
        public string contents;
        public string title;

        public RawImage QRCodeImg;
        public Button ShareVideoButton;
        public Button RequestPermissionButton;
        public GameObject ReplayContents;
        public GameObject DialogRoot1;
        public GameObject DialogRoot2;
        public MediaPlayer MyMediaPlayer;
        public MediaViewControl FullViewControl;
        public MediaViewControl MiniViewControl;
        public GameObject MakeTipsRoot;
        public Image MakeProgressImg;

        public GameObject PlatformRoot;
        public Button PlatformMaskButton;
        public Button WXButton;
        public Button QQButton;
        public Button DouyinButton;

        /// <summary>
        /// Elapsed and expected make time for the progress bar; both are reset in InitVideoView
        /// while a video is being made.
        /// </summary>
        private float _makeProgressTimer;
        private float _makeTotalTime;
        /// <summary>
        /// Volumes read from PlayerPrefs on enable, so the mute applied here can be undone on
        /// disable.
        /// </summary>
        private float _musicDefaultVolume;
        private float _soundDefaultVolume;
        
        private enum EMakeVideoStates
        {
            None,
            Making,
            Succeed,
            Failed
        }
        
        void Awake()
        {
            ShareVideoButton.onClick.AddListener(OnClickShareVideo);
            RequestPermissionButton.onClick.AddListener(OnClickRequestPermission);
            
            // 平台
            PlatformMaskButton.onClick.AddListener(OnClickPlatformMask);
            WXButton.onClick.AddListener(OnClickWX);
            QQButton.onClick.AddListener(OnClickQQ);
            DouyinButton.onClick.AddListener(OnClickDouyin);
            
            // Each view's callback switches to the other view; both views start hidden until a
            // video opens successfully.
            FullViewControl.InitViewControl(80, OnFullViewSwitch);
            MiniViewControl.InitViewControl(50, OnMiniViewSwitch);

            FullViewControl.gameObject.SetActive(false);
            MiniViewControl.gameObject.SetActive(false);
        }

        void Start()
        {
            // InitVideoView reads bossID, so SetData must have been called before Start runs.
            fntChip.text = Utils.GetGainNumberString(ShareMgr.inst.gainChip);
            
            InitVideoView();
            BIShareHelper.Report(120501);
            
            EventCenter.Trigger("evt_share_window_open");
            
            if (ReplayKitMgr.Instance.IsRecording())
            {
                ShowLog("正在录制视频，弹出的分享界面也会被录制进去。");
            }
        }

        void OnDestroy()
        {
            BIShareHelper.Report(120506);
            EventCenter.Trigger("evt_share_window_close");
            
            if (UITouchEffect.inst != null)
            {
                UITouchEffect.inst.gameObject.SetActive(true);
            }
        }

        private void OnEnable()
        {
            EventCenter.Listen("evt_ffmpeg_make_video_succeed", OnHandleMakeVideoSucceedEvent);
            EventCenter.Listen("evt_ffmpeg_make_video_failed", OnHandleMakeVideoFailedEvent);
            // Falls back to 1 when no volume has been stored.
            _musicDefaultVolume = PlayerPrefs.GetFloat("music_volume", 1);
            _soundDefaultVolume = PlayerPrefs.GetFloat("effect_volume", 1);
            Audio.SetMusicVolume(0);
            Audio.SetEffectVolume(0);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_ffmpeg_make_video_succeed", OnHandleMakeVideoSucceedEvent);
            EventCenter.Ignore("evt_ffmpeg_make_video_failed", OnHandleMakeVideoFailedEvent);
            Audio.SetMusicVolume(_musicDefaultVolume);
            Audio.SetEffectVolume(_soundDefaultVolume);
        }

        private void Update()
        {
            UpdateMakingProgress();
        }
        
        private void UpdateMakingProgress()
        {
            if (MakeTipsRoot.activeSelf)
            {
                // 更新进度条
                _makeProgressTimer += Time.deltaTime;
                // _makeTotalTime is clamped at 0, so an expected finish already in the past shows
                // a full bar instead of dividing by zero. For example, 3 s elapsed of 6 s gives
                // 0.5.
                if (_makeTotalTime > 0)
                {
                    float progress = _makeProgressTimer / _makeTotalTime;
                    MakeProgressImg.fillAmount = progress;
                }
                else
                {
                    MakeProgressImg.fillAmount = 1.0f;
                }
            }
        }

        /// <summary>
        /// Both outcomes rebuild the video area from the current make state rather than from event
        /// data.
        /// </summary>
        private void OnHandleMakeVideoSucceedEvent(params object[] arr)
        {
            InitVideoView();
        }
        
        private void OnHandleMakeVideoFailedEvent(params object[] arr)
        {
            InitVideoView();
        }


        public void OnBtnSave()
        {
            StartCoroutine(DoShotScreen());
        }

        public void OnBtnClose()
        {
            // The media is closed before the window closes so that playback stops with it.
            DestroyMediaPlayer();
            CloseWindow();
        }

        private void OnFullViewSwitch()
        {
            FullViewControl.gameObject.SetActive(false);
            MiniViewControl.gameObject.SetActive(true);
            MiniViewControl.ResetViewControlAndPlay();
        }

        private void OnMiniViewSwitch()
        {
            FullViewControl.gameObject.SetActive(true);
            FullViewControl.ResetViewControlAndPlay();
            MiniViewControl.gameObject.SetActive(false);
        }

        private void OnClickRequestPermission()
        {
            HideDialog1();
            BI.Inst.ReportBi(120511);
            // On success the permission button is hidden so it cannot be pressed again.
            ReplayKitMgr.Instance.RequestPermission((result) =>
            {
                if (result)
                {
                    MessageBox.Inst.Show("权限申请成功！");
                    RequestPermissionButton.gameObject.SetActive(false);
                }
                else
                {
                    MessageBox.Inst.Show("权限申请失败！");
                }
            });
        }

        private void OnClickSaveVideo()
        {
            BIShareHelper.Report(120503);
            string path = GetShareVideoPath();
            ReplayKitMgr.Instance.SaveVideoToGallery(path);
        }

        private void OnClickShareVideo()
        {
            HideDialog1();
            HideDialog2();
            PlatformRoot.SetActive(true);
        }

        private void OnClickPlatformMask()
        {
            PlatformRoot.SetActive(false);
        }

        private void OnClickQQ()
        {
            ShareVideo("qq");
        }

        private void OnClickWX()
        {
            ShareVideo("weixin");
        }

        private void OnClickDouyin()
        {
            ShareVideo("douyin");
        }

        IEnumerator DoShotScreen()
        {
            // 截图前隐藏保存按钮、视频内容和小窗口
            bool isHideMiniView = false;
            // These flags remember which parts were visible, so only those are shown again after
            // the capture.
            bool isHideReplayContents = false;
            btnSave.SetActive(false);
            if (ReplayContents.activeSelf)
            {
                isHideReplayContents = true;
                ReplayContents.SetActive(false);
            }
            if (MiniViewControl.gameObject.activeSelf)
            {
                isHideMiniView = true;
                MiniViewControl.gameObject.SetActive(false);
            }
            
            if (UITouchEffect.inst != null)
            {
                UITouchEffect.inst.gameObject.SetActive(false);
            }
           
            // 等待帧渲染完成后截屏
            yield return new WaitForEndOfFrame();
            // The two marker transforms bound the capture in screen pixels. For example, left
            // (100,200) and right (500,800) give a 400×600 read.
            Vector2 left = Position.UI2Screen(pLeftBottom.localPosition);
            Vector2 right = Position.UI2Screen(pRightTop.localPosition);


            int width = (int) (right.x - left.x);
            int height = (int) (right.y - left.y);
            Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGBA32, false);
            screenShot.ReadPixels(new Rect(left.x, left.y, width, height), 0, 0);
            screenShot.Apply();
            byte[] bytes = screenShot.EncodeToPNG();
            // The texture is freed right after encoding; only the PNG bytes are kept.
            Object.Destroy(screenShot);
            // The fixed file name means each save overwrites the previous screenshot, which is the
            // path handed to sharePic below.
            File.WriteAllBytes(Application.persistentDataPath + "/kill_boss.png", bytes);
            
            
            // 还原节点状态
            btnSave.SetActive(true);
            if (isHideReplayContents)
            {
                ReplayContents.SetActive(true);
            }

            if (isHideMiniView)
            {
                MiniViewControl.gameObject.SetActive(true);
            }
            
            if (UITouchEffect.inst != null)
            {
                UITouchEffect.inst.gameObject.SetActive(true);
            }
            
            // One more frame passes so the restored UI is rendered before the share call.
            yield return new WaitForEndOfFrame();
            BI.Inst.ReportBi(120203);
            ShareMgr.inst.currentShareType = shareType;
            Framework4Unity.Instance.sdkInterface.sharePic(shareType, title, contents
                , Application.persistentDataPath + "/kill_boss.png");
            BIShareHelper.Report(120504);
        }

        public void SetData(int shareType, int bossId, string title, string contents, string url = "")
        {
            this.shareType = shareType;
            this.bossID = bossId;
            this.title = title;
            this.contents = contents;
            this.url = url;

            // 大拇指设置
            Sprite sprite = Asset.LoadSprite("atlas_share", $"share_{bossId}");
            if (sprite != null)
            {
                this.detail.sprite = sprite;
            }

            // Expects a ShareQRCode component on the same object; the url, even when empty, is
            // encoded into the QR image.
            GetComponent<ShareQRCode>().OnCreateQRCode(url);
        }

        private void InitVideoView()
        {
            // With the replay service off, the whole video area is hidden and no dialog or player
            // setup runs.
            if (!ReplayKitMgr.Instance.ReplayServerStates)
            {
                ReplayContents.SetActive(false);
                return;
            }

            // Tips and dialogs are hidden first, so a rebuild triggered by a make event doesn't
            // leave an earlier branch's panels showing.
            MakeTipsRoot.SetActive(false);
            DialogRoot1.SetActive(false);
            DialogRoot2.SetActive(false);
            
            ReplayKitMgr.MakeStates state = ReplayKitMgr.Instance.GetMakeStates();
            ShowLog($"Init view with make states = {state}");
            if (state == ReplayKitMgr.MakeStates.Idle)
            {
                // 如果是空闲状态，则播放默认视频
                string videoPath = FFmpegMgr.Instance.GetDefaultShareVideoFilePath(bossID);
                PlayShareVideo(videoPath);
            }
            else if (state == ReplayKitMgr.MakeStates.Progressing)
            {
                ShowDialog2();
                
                // 如果是制作状态，显示进度条
                MakeTipsRoot.SetActive(true);
                MakeProgressImg.fillAmount = 0.0f;
                _makeProgressTimer = 0f;
                // Converts the expected finish into seconds left. For example, expected 130.0 at
                // realtime 120.0 gives 10 s; a time already past clamps to 0.
                _makeTotalTime = FFmpegMgr.Instance.GetExpectFinishRealTime() - Time.realtimeSinceStartup;
                _makeTotalTime = Mathf.Clamp(_makeTotalTime, 0f, float.MaxValue);
                UpdateMakingProgress();
            }
            else if(state == ReplayKitMgr.MakeStates.Succeed)
            {
                // 如果制作成功，则播放最新制作的视频
                ShowDialog2();
                string videoPath = ReplayKitMgr.Instance.ShareVideoPath;
                PlayShareVideo(videoPath);
            }
            else if(state == ReplayKitMgr.MakeStates.Failed)
            {
                ReplayContents.SetActive(false);
            }
        }
        
        // 获取分享视频的路径
        private string GetShareVideoPath()
        {
            // Prefers the made video when it is available and otherwise falls back to the boss's
            // default video.
            if(ReplayKitMgr.Instance.IsShareVideoAvailable())
                return ReplayKitMgr.Instance.ShareVideoPath;
            else
                return FFmpegMgr.Instance.GetDefaultShareVideoFilePath(bossID);
        }
        
        private void ShowDialog1()
        {
            DialogRoot1.SetActive(true);
            DialogRoot1.transform.localScale = Vector3.zero;
            DialogRoot1.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.ScaleTo(0.25f, 1f, 1f, 1f).Ease(EaseType.BackOut)));
        }

        /// <summary>
        /// Starts at zero scale, stays invisible for 2 s, then grows to full size over 0.25 s with
        /// a back-out ease.
        /// </summary>
        private void ShowDialog2()
        {
            DialogRoot2.SetActive(true);
            DialogRoot2.transform.localScale = Vector3.zero;
            DialogRoot2.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.ScaleTo(0.25f, 1f, 1f, 1f).Ease(EaseType.BackOut)));
        }

        private void HideDialog1()
        {
            DialogRoot1.SetActive(false);
        }
        
        private void HideDialog2()
        {
            DialogRoot2.SetActive(false);
        }
        
        private void PlayShareVideo(string videoPath)
        {
            // A missing file shows a message and leaves the mini view hidden.
            if (!File.Exists(videoPath))
            {
                MessageBox.Inst.Show("视频走丢了！");
                return;
            }
            ShowLog("准备播放视频：" + videoPath);
            // Only when the media opens is it rewound, set to loop and shown in the mini view.
            if (MyMediaPlayer.OpenMedia(MediaPathType.AbsolutePathOrURL, videoPath, true))
            {
                MyMediaPlayer.Control.Seek(0); //跳转到初始位置
                MyMediaPlayer.Control.SetLooping(true);
                MiniViewControl.gameObject.SetActive(true);
            }
            else
            {
                MessageBox.Inst.Show("视频播放失败了！");
            }
        }
        
        private void DestroyMediaPlayer()
        {
            if (MyMediaPlayer != null)
            {
                MyMediaPlayer.CloseMedia();
            }
        }

        private void ShareVideo(string appCode)
        {
            BIShareHelper.Report(120505);
            // Permission is requested first only when replay videos are the share type and the
            // player setting state is false. Either result still goes on to share. The app share
            // itself runs only from the message box's confirm callback.
            if(!ReplayKitMgr.Instance.ReplayPlayerSettingStates 
               && (ReplayKitMgr.Instance.VideoShareType == ReplayKitMgr.EVideoShareType.ShareReplayVideo))
            {
                ReplayKitMgr.Instance.RequestPermission((result) =>
                {
                    if (result)
                    {
                        ShowLog("权限申请成功！");
                    }
                    else
                    {
                        ShowLog("权限申请失败！");
                    }

                    string path = GetShareVideoPath();
                    MessageBox.Inst.Show(() =>
                    {
                        ReplayKitMgr.Instance.ShareVideoToAPP(path, appCode);
                    }, "将会为您保存视频到相册，赶快分享给好友吧！");
                });
            }
            else
            {
                string path = GetShareVideoPath();
                MessageBox.Inst.Show(() =>
                {
                    ReplayKitMgr.Instance.ShareVideoToAPP(path, appCode);
                }, "将会为您保存视频到相册，赶快分享给好友吧！");
            }
        }
        
        /// <summary>
        /// Every log line gets a "[Replay]" prefix so these messages can be filtered.
        /// </summary>
        private void ShowLog(string log)
        {
            Debug.Log("[Replay] " + log);
        }
    }
}
