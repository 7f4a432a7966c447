using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The versus bosses (1538, 1540): the model their effect takes into its fight.
    /// </summary>
    public class FishView1538 : FishView
    {
        public GameObject model;
    }
}
