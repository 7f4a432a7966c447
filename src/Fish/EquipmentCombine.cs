/*
 * Shows a wing and a cannon under two child transforms. The wing appears at once and the cannon
 * follows after a delay. Start finds the "wingParent" and "cannonParent" children and calls Init.
 * Init clears both parents, stores the scales, cancels any pending cannon load and then calls
 * StartLoad. StartLoad loads the wing and schedules BreakLoad through Invoke, using the wing's
 * WingProperty.showTime as the delay. BreakLoad reads the cannonId field, so that field must hold
 * the requested id before the delayed call fires.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
    public class EquipmentCombine : MonoBehaviour {
        public int wingId;
        public int cannonId;

        Transform wingParent;
        Transform cannonParent;

        void Start() {
            wingParent = transform.Find("wingParent");
            cannonParent = transform.Find("cannonParent");
            Init(wingId, cannonId, 1f, 1f);
        }
        private float wingScale = 1;
        /// <summary>
        /// Static, so every instance shares it. The most recent Init or LoadCannon on any instance
        /// sets the scale that the next delayed cannon load uses.
        /// </summary>
        public static float cannonScale = 1f;

        private void StartLoad(int wingId, int cannonId)
        {
            var wing = LoadWing(wingId, wingScale);
            var wingProperty = wing != null ? wing.GetComponent<WingProperty>() : null;
            // Stored here because BreakLoad takes no arguments and reads the id from this field
            // when the delayed call fires.
            this.cannonId = cannonId;
            // Cancels an earlier pending load first so only one cannon load is ever queued. The
            // delay is 0 when no wing loaded or the wing has no WingProperty; a wing with showTime
            // 0.8 delays the cannon by 0.8 s.
            BreakCannonLoading();
            Invoke("BreakLoad", wingProperty != null ? wingProperty.showTime : 0f);
        }


        public void BreakCannonLoading() {
            if (IsInvoking("BreakLoad")) {
                CancelInvoke("BreakLoad");
            }
        }

        void BreakLoad() {
            // For ids of 0 or below nothing is loaded, and the cannon parent stays empty because
            // Init already cleared it.
            if (cannonId > 0) {
                LoadCannon(cannonId, cannonScale);
            }
        }

        public void Init(int wingId, int cannonId, float wingScale = 1, float cannonScale = 1) {
            Utils.ClearChildren(wingParent);
            Utils.ClearChildren(cannonParent);
            this.wingScale = wingScale;
            EquipmentCombine.cannonScale = cannonScale;
            BreakCannonLoading();
            // When both ids are 0 or below, both parents are left empty, an earlier delayed load is
            // cancelled and none is scheduled.
            if (wingId > 0 || cannonId > 0) {
                StartLoad(wingId, cannonId);
            }
        }

        /// <summary>
        /// Clears the wing parent even when the id is 0 or below; in that case it returns null.
        /// Spine SkeletonGraphic children each get "standby" queued on track 0, looping. Without
        /// any, the first child Animator plays "Show", or "Stand" when anim is false, so such a
        /// prefab needs an Animator.
        /// </summary>
        public GameObject LoadWing(int wingId, float scale = 1, bool anim = true) {
            Utils.ClearChildren(wingParent);

            if (wingId > 0) {
                wingScale = scale;
                var go = Asset.LoadPrefab(wingParent, "ui_wing", wingId.ToString());
                go.transform.localScale = new Vector3(wingScale, wingScale, wingScale);
                LuaUtils.Convert2UINode(go);
                var skels = go.GetComponentsInChildren<Spine.Unity.SkeletonGraphic>();
                if (skels.Length > 0) {
                    foreach (var skel in skels) {
                        skel.AnimationState.AddAnimation(0, "standby", true, 0);
                    }
                }
                else {
                    var animator = go.GetComponentInChildren<Animator>();
                    animator.Play(anim ? "Show" : "Stand");
                }
                return go;
            }
            return null;
        }

        public GameObject LoadCannon(int cannonId, float scale = 1) {
            Utils.ClearChildren(cannonParent);
            if (cannonId > 0) {
                // The prefab name is "cannon_" followed by the resource string the config returns
                // for this id.
                var resName = "cannon_" + Config.GetCannonResStr(cannonId) ;
                var cannon = Asset.LoadPrefab(cannonParent, "ui_cannon",resName);
                cannonScale = scale;
                Debug.Log("EquipmentCombine     LoadCannon   cannonScale:" + cannonScale);
                cannon.transform.localScale = new Vector3(cannonScale, cannonScale, cannonScale);
                // Swaps the prefab's PlayerWeapon component for an EquipmentCannon carrying the
                // id, so the loaded cannon acts as a display piece.
                LuaUtils.RemoveComponent(cannon, "PlayerWeapon");
                var eq = cannon.AddComponent<EquipmentCannon>();
                eq.cannonId = cannonId;
                return cannon;
            }
            return null;
        }
    }
}
