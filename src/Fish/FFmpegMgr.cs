using System.IO;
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

        public void StartDownloadBossShareVideoFileToSandbox(int bossId)
        {
            string from = System.IO.Path.Combine(Application.streamingAssetsPath, "share_video", bossId + ".mp4");
            if (!File.Exists(from))
            {
                Debug.LogWarning("No share video for boss " + bossId);
                return;
            }
            File.Copy(from, System.IO.Path.Combine(Application.persistentDataPath, bossId + ".mp4"), true);
        }
    }
}
