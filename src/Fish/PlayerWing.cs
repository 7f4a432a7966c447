/*
 * Shows the wing prefab a player is wearing under this transform and swaps it when that player
 * changes wings. Init stores the player and loads the prefab for dressWing, skipping 0. wing_dress
 * events for the same user destroy the current wing and load a new one. Both routes end in
 * InitWingAnimation, which starts looping standby on every Spine graphic in the wing.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
	public class PlayerWing : MonoBehaviour {
		private PlayerInfo playerInfo;
		private int relativeSeat;
		private Vector2 wingPos ;
		/// <summary>
		/// The single wing instance currently shown, or null when none is worn or loading failed.
		/// </summary>
		private GameObject wingGo;
        void OnEnable()
        {
            EventCenter.Listen("wing_dress", OnEventWingDress);

        }
        void OnDisable()
        {
            EventCenter.Ignore("wing_dress", OnEventWingDress);

        }
        /// <summary>
        /// Must run before any wing_dress event arrives, because the handler reads
        /// playerInfo.userId.
        /// </summary>
        public void Init(PlayerInfo _playerInfo)
        {
            playerInfo = _playerInfo;
            int wingId = _playerInfo.dressWing;
            if (wingId == 0)
            {
                return;
            }
            wingGo = Asset.LoadPrefab(this.transform, "ui_wing", wingId.ToString());
            InitWingAnimation();
        }
        void OnEventWingDress(params object[] arr)
        {
            // Only events whose user id matches this player are handled.
            long uid = long.Parse(arr[0].ToString());
            if (playerInfo.userId != uid)
            {
                return;
            }
            int wingId = (int)arr[1];
            //切换
            if (wingGo != null)
            {
                // Destroying the old wing first keeps one wing at a time. If the new load fails,
                // no wing is left.
                Object.Destroy(wingGo);
            }
            // The event id is offset by 10000 while Init uses dressWing as-is, so wing 5 loads
            // prefab "10005".
            wingGo = Asset.LoadPrefab(this.transform, "ui_wing", (10000+wingId).ToString());
            if (wingGo==null)
            {
                return;
            }
            // relativeSeat is never assigned in this class and stays 0, so this flip does not run.
            if (relativeSeat >= 3) {
                wingGo.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
            InitWingAnimation();
        }

        void InitWingAnimation()
        {
            if (wingGo==null)
            {
                return;
            }
            // GetComponentsInChildren returns an empty array rather than null when nothing
            // matches, so the loop then simply does nothing.
            Spine.Unity.SkeletonGraphic[] spines = wingGo.GetComponentsInChildren<Spine.Unity.SkeletonGraphic>();
            if (spines == null)
            {
                return;
            }
            foreach (Spine.Unity.SkeletonGraphic spine in spines)
            {
                // Queues standby to loop on track 0 of each Spine graphic.
                spine.AnimationState.AddAnimation(0, "standby", true, 0.0f);
            }
        }
    }
}
