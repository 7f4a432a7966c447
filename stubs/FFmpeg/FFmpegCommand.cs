// Stand-in for the ffmpeg video tool the game runs on the phone, a device here: it takes an ffmpeg
// argument list ("-i <input> ... <output>"), and after its work time (WorkSeconds of game time, in
// the frame loop) copies the first input's streams to the output, as "-c copy" does, and reports
// its return code: 0 when done, 1 when an input is missing or the output can't be written.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace FFmpeg
{
    public static class FFmpegCommand
    {
        public const float WorkSeconds = 2f;

        public static void ExecuteAsync(string[] arguments, Action<int> onComplete)
        {
            GameObject go = new GameObject("ffmpeg");
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.AddComponent<FFmpegSession>().Begin(arguments, onComplete);
        }

        internal static int Execute(string[] arguments)
        {
            var inputs = new List<string>();
            for (int i = 0; i + 1 < arguments.Length; i++)
            {
                if (arguments[i] == "-i")
                {
                    inputs.Add(arguments[++i]);
                }
            }
            if (inputs.Count == 0 || !inputs.TrueForAll(File.Exists))
            {
                return 1;
            }
            try
            {
                File.Copy(inputs[0], arguments[arguments.Length - 1], true);
                return 0;
            }
            catch (IOException)
            {
                return 1;
            }
        }
    }

    internal class FFmpegSession : MonoBehaviour
    {
        private string[] _arguments;
        private Action<int> _onComplete;
        private float _elapsed;

        internal void Begin(string[] arguments, Action<int> onComplete)
        {
            _arguments = arguments;
            _onComplete = onComplete;
        }

        private void Update()
        {
            _elapsed += Time.deltaTime;
            if (_elapsed < FFmpegCommand.WorkSeconds)
            {
                return;
            }
            Destroy(gameObject);
            _onComplete(FFmpegCommand.Execute(_arguments));
        }
    }
}
