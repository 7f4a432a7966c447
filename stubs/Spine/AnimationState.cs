// Stand-in for the Spine runtime (Spine): the animations of a skeleton on numbered tracks. A
// renderer here: it keeps what plays and what is queued on each track, and draws nothing.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        /// <summary>
        /// Not a Spine API: per track, the animation playing first, then those queued after it.
        /// </summary>
        public Dictionary<int, List<string>> tracks = new Dictionary<int, List<string>>();

        public void ClearTracks()
        {
            tracks.Clear();
        }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            tracks[trackIndex] = new List<string>() { animationName };
        }

        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            List<string> track;
            if (!tracks.TryGetValue(trackIndex, out track))
            {
                track = new List<string>();
                tracks[trackIndex] = track;
            }
            track.Add(animationName);
        }
    }
}
