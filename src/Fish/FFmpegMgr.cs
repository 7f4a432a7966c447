using System;
using System.IO;
using FFmpeg;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Makes the boss share videos with ffmpeg from the boss's video shipped with the game, which
    /// must first be copied out of the package into the sandbox (persistent data) folder.
    /// </summary>
    public class FFmpegMgr
    {
        public static FFmpegMgr Instance = new FFmpegMgr();

        /// <summary>
        /// How long a make is expected to take, in seconds.
        /// </summary>
        private const float ExpectMakeTime = 2f;

        private float _expectFinishRealTime;

        public void StartDownloadBossShareVideoFileToSandbox(int bossId)
        {
            string from = System.IO.Path.Combine(Application.streamingAssetsPath, "share_video", bossId + ".mp4");
            if (!File.Exists(from))
            {
                Debug.LogWarning("No share video for boss " + bossId);
                return;
            }
            File.Copy(from, GetDefaultShareVideoFilePath(bossId), true);
        }

        /// <summary>
        /// The boss's own video in the sandbox, shared when nothing was recorded.
        /// </summary>
        public string GetDefaultShareVideoFilePath(int bossId)
        {
            return System.IO.Path.Combine(Application.persistentDataPath, bossId + ".mp4");
        }

        /// <summary>
        /// When the make in progress should end, on the Time.realtimeSinceStartup clock.
        /// </summary>
        public float GetExpectFinishRealTime()
        {
            return _expectFinishRealTime;
        }

        /// <summary>
        /// Makes the share video at the output path from the boss's video, then reports the result
        /// and raises evt_ffmpeg_make_video_succeed or _failed.
        /// </summary>
        public void MakeShareVideo(int bossId, string output, Action<bool> onFinish)
        {
            _expectFinishRealTime = Time.realtimeSinceStartup + ExpectMakeTime;
            string[] arguments = { "-y", "-i", GetDefaultShareVideoFilePath(bossId), "-c", "copy", output };
            FFmpegCommand.ExecuteAsync(arguments, code =>
            {
                onFinish(code == 0);
                EventCenter.Trigger(code == 0 ? "evt_ffmpeg_make_video_succeed" : "evt_ffmpeg_make_video_failed");
            });
        }
    }
}
