// Stand-in for the Spine runtime (Spine.Unity): a skeleton drawn in the UI. It draws nothing.
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        // Readonly: each copy of a skeleton keeps its own state.
        private readonly AnimationState state = new AnimationState();

        public AnimationState AnimationState
        {
            get { return state; }
        }
    }
}
