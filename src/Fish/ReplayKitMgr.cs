using System;
using System.Collections;
using System.Collections.Generic;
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

        /// <summary>
        /// Records a three-second test clip.
        /// </summary>
        public void InvokeTest()
        {
            StartRecording(new List<Config.RecordRound>() { new Config.RecordRound(0, 3, 1) });
        }

        /// <summary>
        /// Records each round from its begin to its end, in seconds from now.
        /// </summary>
        public void StartRecording(List<Config.RecordRound> rounds)
        {
            foreach (Config.RecordRound round in rounds)
            {
                StartCoroutine(Record(round));
            }
        }

        private IEnumerator Record(Config.RecordRound round)
        {
            yield return new WaitForSeconds(round.BeginTime);
            if (!ReplayKit.StartRecording())
            {
                Debug.LogWarning("Screen recording did not start: " + ReplayKit.lastError);
                yield break;
            }
            yield return new WaitForSeconds(round.EndTime - round.BeginTime);
            ReplayKit.StopRecording();
        }
    }
}
