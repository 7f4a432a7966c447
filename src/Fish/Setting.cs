/*
 * Applies and saves graphic quality, frame-rate level, music and effect volume, and the
 * screen-recording switch. Each value lives in PlayerPrefs under a key shared with the static
 * Init, which applies the saved values at startup without this window. In Start, each toggle in
 * the quality and fps groups gets a listener carrying its child index, and that index is the
 * level. Choosing level 2 first asks for confirmation through MessageBox, and cancelling reselects
 * the current toggle. Awake hides the recording row and rearranges the remaining controls when
 * recording is off on the server side or the share type is human video.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Fish
{
    public class Setting : WindowBase
    {
        /// <summary>
        /// Holds the level that was picked but not yet applied. OnSelectQuality sets it, and the OK
        /// callback reads it after any confirmation.
        /// </summary>
        private int nextQualityLevel = 2;
        private int nextFPSLevel = 2;

        public UIToggleGroup groupQuality;
        public UIToggleGroup groupFPS;
        public UIToggleGroup groupReplay;
        public Slider sliderMusic;
        public Slider sliderEffect;

        public GameObject protocolObject;
        public GameObject privacyObject;
        public GameObject frameObject;

        /// <summary>
        /// Holds the applied levels. A toggle event for the level already applied is ignored.
        /// </summary>
        private int currQualityLevel = 0;
        private int currFPSLevel = 0;

        /// <summary>
        /// The frames a second of each fps level (the toggles' order).
        /// </summary>
        private static readonly int[] FrameRates = { 20, 30, 60 };

        /// <summary>
        /// Applies saved volumes, quality and fps and reports the levels without any UI, so they are
        /// right before this window is ever opened. Missing keys default to volume 1 and level 1.
        /// </summary>
        public static void Init()
        {
            //声音
            var music = PlayerPrefs.GetFloat("music_volume", 1);
            var sound = PlayerPrefs.GetFloat("effect_volume", 1);
            Audio.SetMusicVolume(music);
            Audio.SetEffectVolume(sound);

            //画面质量
            var qualityLevel = PlayerPrefs.GetInt("quality_level", 1);
            var fpsLevel = PlayerPrefs.GetInt("fps_level", 1);
            QualitySettings.SetQualityLevel(qualityLevel);
            // The fps level indexes FrameRates, so the default level 1 gives 30 frames a second.
            Application.targetFrameRate = FrameRates[fpsLevel];
            BI.Inst.ReportBi(120220, "quality", qualityLevel, "fps", fpsLevel);
        }

        private void Awake()
        {
            // Removes the recording row, moves the volume sliders and link buttons to fixed
            // positions, and resizes the frame to the smaller layout.
            if (!ReplayKitMgr.Instance.ReplayServerStates || ReplayKitMgr.Instance.VideoShareType == ReplayKitMgr.EVideoShareType.ShareHumanVideo)
            {
                replayRoot.SetActive(false);
                (sliderEffect.transform as RectTransform).anchoredPosition = new Vector2(53, -19);
                (sliderMusic.transform as RectTransform).anchoredPosition = new Vector2(53, -65);
                (protocolObject.transform as RectTransform).anchoredPosition = new Vector2(-100f, -110f);
                (privacyObject.transform as RectTransform).anchoredPosition = new Vector2(100, -110);
                RectTransform frameRect = frameObject.transform as RectTransform;
                frameRect.anchoredPosition = new Vector2(0, 0);
                frameRect.sizeDelta = new Vector2(464, 308);
            }
        }
        void Start()
        {
            //Graphic quality
            {
                groupQuality.Refresh();

                for (int i = 0; i < groupQuality.transform.childCount; i++)
                {
                    // Copies the loop variable for each iteration, so each closure keeps its own
                    // child index instead of the final one.
                    int index = i;
                    groupQuality.transform.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
                    {
                        OnSelectQuality(index, value);
                    });
                }
                int qualityLevel = PlayerPrefs.GetInt("quality_level", 1);
                // The current level is set before its toggle is selected. The resulting event then
                // equals currQualityLevel and is ignored, so opening the window neither prompts
                // nor reports.
                currQualityLevel = qualityLevel;
                SelectQuality(qualityLevel);
            }

            //帧率
            {
                groupFPS.Refresh();

                for (int i = 0; i < groupFPS.transform.childCount; i++)
                {
                    int index = i;
                    groupFPS.transform.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
                    {
                        OnSelectFPS(index, value);
                    });
                }
                int fpsLevel = PlayerPrefs.GetInt("fps_level", 1);
                // This is set before SelectFPS for the same reason as quality: the initial
                // selection must not apply or prompt.
                currFPSLevel = fpsLevel;
                SelectFPS(fpsLevel);
            }

            // 录屏分享开关
            InitReplayContent();

            // 音乐音效
            {
                var music = PlayerPrefs.GetFloat("music_volume", 1);
                var sound = PlayerPrefs.GetFloat("effect_volume", 1);
                Audio.SetMusicVolume(music);
                Audio.SetEffectVolume(sound);
                // The sliders get their values before listeners are added, so these initial values
                // are not written back to PlayerPrefs.
                sliderMusic.value = music;
                sliderEffect.value = sound;
                sliderMusic.onValueChanged.AddListener(OnMusic);
                sliderEffect.onValueChanged.AddListener(OnEffect);
            }
        }

        private void OnMusic(float v)
        {
            Audio.SetMusicVolume(v);
            // Every slider movement writes PlayerPrefs, not only the final value.
            PlayerPrefs.SetFloat("music_volume", v);
        }

        private void OnEffect(float v)
        {
            Audio.SetEffectVolume(v);
            PlayerPrefs.SetFloat("effect_volume", v);
        }

        private void SelectQuality(int index)
        {
            // A saved level beyond the toggle count selects no toggle, and nothing is applied.
            if (index < groupQuality.transform.childCount)
            {
                groupQuality.transform.GetChild(index).GetComponent<Toggle>().isOn = true;
            }
        }

        private void SelectFPS(int index)
        {
            if (index < groupFPS.transform.childCount)
            {
                groupFPS.transform.GetChild(index).GetComponent<Toggle>().isOn = true;
            }
        }

        private void OnSelectQuality(int index, bool isOn)
        {
            // Switching toggles can raise false for the old one and true for the new one. Only the
            // true event acts.
            if (!isOn) return;
            if (index == currQualityLevel) return;

            nextQualityLevel = index;
            // Only level 2 asks first. Going from 2 to 0 applies at once, while going from 0 to 2
            // waits for OK.
            if (nextQualityLevel == 2)
            {
                MessageBox.Inst.Show(OnSetQualityOK, OnSetQualityCancel, Config.Str("string_shangtiaohuazhi"));
            }
            else
            {
                OnSetQualityOK();
            }
        }

        private void OnSelectFPS(int index, bool isOn)
        {
            if (!isOn) return;
            if (index == currFPSLevel) return;

            nextFPSLevel = index;
            if (nextFPSLevel == 2)
            {
                MessageBox.Inst.Show(OnSetFPSOK, OnSetFPSCancel, Config.Str("string_shangtiaozhenlv"));
            }
            else
            {
                OnSetFPSOK();
            }
        }

        private void OnSetQualityOK()
        {
            currQualityLevel = nextQualityLevel;
            PlayerPrefs.SetInt("quality_level", nextQualityLevel);
            // Saves, applies, raises the event, and reports both current levels, in that order.
            QualitySettings.SetQualityLevel(currQualityLevel);
            EventCenter.Trigger("set_graphic_quality", currQualityLevel);

            BI.Inst.ReportBi(120220, "quality", currQualityLevel, "fps", currFPSLevel);
        }

        private void OnSetQualityCancel()
        {
            // Restores the previous toggle. Its event matches currQualityLevel, so it does not
            // prompt again.
            SelectQuality(currQualityLevel);
        }

        private void OnSetFPSOK()
        {
            currFPSLevel = nextFPSLevel;
            PlayerPrefs.SetInt("fps_level", nextFPSLevel);
            // Level 2, for example, sets 60 frames a second.
            Application.targetFrameRate = FrameRates[currFPSLevel];
            // Frame-rate changes are raised on the same "set_graphic_quality" event as quality,
            // which carries the quality level.
            EventCenter.Trigger("set_graphic_quality", currQualityLevel);

            BI.Inst.ReportBi(120220, "quality", currQualityLevel, "fps", currFPSLevel);
        }

        private void OnSetFPSCancel()
        {
            SelectFPS(currFPSLevel);
        }

        public void OnBtnProtocol()
        {
            UIPopup.Load("ui_login", "user_protocol", false);
        }
        public void OnBtnPrivacy()
        {
            UIPopup.Load("ui_login", "privacy", false);
        }

        public void OnBtnDeleteAccount()
        {
            Framework4Unity.Instance.sdkInterface.DeleteAccount();
        }

 #region Replay Content

        /// <summary>
        /// 录屏
        /// </summary>
        public GameObject replayRoot;

        private void InitReplayContent()
        {
            groupReplay.Refresh();
            // Child 0 is the off toggle and child 1 is the on toggle. Both are set before
            // listeners are added, so opening the window requests no permission.
            Toggle offToggle = groupReplay.transform.GetChild(0).GetComponent<Toggle>();
            Toggle onToggle = groupReplay.transform.GetChild(1).GetComponent<Toggle>();
            if (ReplayKitMgr.Instance.ReplayPlayerSettingStates)
            {
                offToggle.isOn = false;
                onToggle.isOn = true;
            }
            else
            {
                offToggle.isOn = true;
                onToggle.isOn = false;
            }
            offToggle.onValueChanged.AddListener(OnSwitchReplayOff);
            onToggle.onValueChanged.AddListener(OnSwitchReplayOn);
        }

        private void OnSwitchReplayOff(bool value)
        {
        }

        /// <summary>
        /// Only the "on" toggle's events matter: true requests permission, false turns the setting
        /// off. The setting becomes true only after permission is granted. On denial the "off"
        /// toggle is turned back on, as the setting stays false.
        /// </summary>
        private void OnSwitchReplayOn(bool value)
        {
            if (value)
            {
                if (!ReplayKitMgr.Instance.ReplayPlayerSettingStates)
                {
                    // 申请权限
                    Debug.Log("开启录屏开关");
                    BIShareHelper.Report(120508);
                    // The permission answer arrives in a callback, and the setting changes only
                    // there.
                    ReplayKitMgr.Instance.RequestPermission(result =>
                    {
                        if (result)
                        {
                            MessageBox.Inst.Show("权限申请成功！");
                            ReplayKitMgr.Instance.ReplayPlayerSettingStates = true;
                        }
                        else
                        {
                            MessageBox.Inst.Show("权限申请失败！");
                            // Selecting "off" can switch the on toggle off. Its false event then
                            // finds the setting still false and does nothing.
                            groupReplay.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
                        }
                    }); 
                }
            }
            else
            {
                // Checks the setting so a false event while it is already off neither reports nor
                // changes anything.
                if (ReplayKitMgr.Instance.ReplayPlayerSettingStates)
                {
                    Debug.Log("关闭录屏开关");
                    BIShareHelper.Report(120509);
                    ReplayKitMgr.Instance.ReplayPlayerSettingStates = false;
                }
            }
        }

        #endregion
    }
}
