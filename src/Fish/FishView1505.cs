/*
 * Adds two inspector Transform fields to FishView and has no behaviour of its own.
 */
using UnityEngine;


namespace Fish {
    public class FishView1505 : FishView {
        public Transform lightTran;
        public Transform rootTran;
    }
}
