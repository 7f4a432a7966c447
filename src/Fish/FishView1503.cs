/*
 * Adds nothing to FishView, so all of its behaviour is inherited.
 */
using UnityEngine;

namespace Fish {
    public class FishView1503 : FishView {
    }
}
