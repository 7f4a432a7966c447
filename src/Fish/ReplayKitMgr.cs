using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;

namespace Fish
{
    /// <summary>
    /// Records the screen during a boss fight for the share video, through the phone's screen
    /// recorder, in the time windows of the boss's recording rounds.
    /// </summary>
    public class ReplayKitMgr : MonoBehaviour
    {
        public enum EVideoShareType
        {
            /// <summary>
            /// Shares a video made from the player's own fight.
            /// </summary>
            ShareReplayVideo,
            /// <summary>
            /// Shares a filmed video instead; nothing is recorded.
            /// </summary>
            ShareHumanVideo,
        }

        /// <summary>
        /// Where the share video made from the last recording stands.
        /// </summary>
        public enum MakeStates
        {
            Idle,
            Progressing,
            Succeed,
            Failed,
        }

        private const string PlayerSettingKey = "replay_player_setting";

        private static ReplayKitMgr _instance;

        public static ReplayKitMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("ReplayKitMgr");
                    _instance = go.AddComponent<ReplayKitMgr>();
                    DontDestroyOnLoad(go);
                }
                return _instance;
            }
        }

        /// <summary>
        /// The server's switch for the feature.
        /// </summary>
        public bool ReplayServerStates = true;
        public EVideoShareType VideoShareType = EVideoShareType.ShareReplayVideo;

        /// <summary>
        /// The share video made from the last recording.
        /// </summary>
        public string ShareVideoPath;

        private MakeStates _makeState = MakeStates.Idle;
        private int _makeBossId;

        /// <summary>
        /// The player's choice to record, kept in PlayerPrefs.
        /// </summary>
        public bool ReplayPlayerSettingStates
        {
            get { return PlayerPrefs.GetInt(PlayerSettingKey, 0) > 0; }
            set { PlayerPrefs.SetInt(PlayerSettingKey, value ? 1 : 0); }
        }

        /// <summary>
        /// Answers whether the phone lets the game record its screen.
        /// </summary>
        public void RequestPermission(Action<bool> result)
        {
            result(ReplayKit.APIAvailable);
        }

        public bool CanRecordVideo()
        {
            return !ReplayKit.isRecording;
        }

        public bool IsRecording()
        {
            return ReplayKit.isRecording;
        }

        /// <summary>
        /// The make of the boss being shared (ShareMgr.inst.bossId); a video made for another boss
        /// is not offered for this one.
        /// </summary>
        public MakeStates GetMakeStates()
        {
            return _makeBossId == ShareMgr.inst.bossId ? _makeState : MakeStates.Idle;
        }

        public bool IsShareVideoAvailable()
        {
            return GetMakeStates() == MakeStates.Succeed && File.Exists(ShareVideoPath);
        }

        public void SaveVideoToGallery(string path)
        {
            Framework4Unity.Instance.sdkInterface.SaveVideoToGallery(path);
        }

        /// <summary>
        /// Saves the video to the album, then opens the app to share it from there.
        /// </summary>
        public void ShareVideoToAPP(string path, string appCode)
        {
            SaveVideoToGallery(path);
            Framework4Unity.Instance.sdkInterface.OpenApp(appCode);
        }

        /// <summary>
        /// Records a three-second test clip.
        /// </summary>
        public void InvokeTest()
        {
            StartRecording(new List<Config.RecordRound>() { new Config.RecordRound(0, 3, 1) });
        }

        /// <summary>
        /// Records each round from its begin to its end, in seconds from now; after the last one the
        /// share video is made from the recording.
        /// </summary>
        public void StartRecording(List<Config.RecordRound> rounds)
        {
            _makeState = MakeStates.Idle;
            StartCoroutine(Record(rounds));
        }

        private IEnumerator Record(List<Config.RecordRound> rounds)
        {
            float now = 0f;
            foreach (Config.RecordRound round in rounds)
            {
                yield return new WaitForSeconds(round.BeginTime - now);
                if (!ReplayKit.StartRecording())
                {
                    Debug.LogWarning("Screen recording did not start: " + ReplayKit.lastError);
                    yield break;
                }
                yield return new WaitForSeconds(round.EndTime - round.BeginTime);
                ReplayKit.StopRecording();
                now = round.EndTime;
            }
            MakeShareVideo(ShareMgr.inst.bossId);
        }

        private void MakeShareVideo(int bossId)
        {
            _makeState = MakeStates.Progressing;
            _makeBossId = bossId;
            string path = System.IO.Path.Combine(Application.persistentDataPath, "share_" + bossId + ".mp4");
            FFmpegMgr.Instance.MakeShareVideo(bossId, path, succeed =>
            {
                ShareVideoPath = path;
                _makeState = succeed ? MakeStates.Succeed : MakeStates.Failed;
            });
        }
    }
}
