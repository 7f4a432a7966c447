using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The room's view of the fish when the player plays alone: the fish views are its children.
    /// </summary>
    public class GameViewSingleMode : MonoBehaviour
    {
        public static GameViewSingleMode inst;

        void Awake()
        {
            inst = this;
        }

        public FishView GetFishByFishId(int fishId)
        {
            foreach (FishView fish in GetComponentsInChildren<FishView>())
            {
                if (fish.fishId == fishId)
                {
                    return fish;
                }
            }
            return null;
        }
    }
}
