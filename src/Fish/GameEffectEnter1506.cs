/*
 * Entrance override that spawns a rotating model, then an explosion once 4.7 s of accumulated time
 * has passed, after which the object destroys itself 3 s later. Freeze events stop the model's
 * Animator and push the explosion back. The listeners exist only while the component is enabled.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectEnter1506 : GameEffectEnter
    {
        GameObject modelGo;
        Animator modelAnimator;
        Animator screenEffectAnimator;
        float timer = 0f;

        bool exploded = false;

        private void OnEnable()
        {
            EventCenter.Listen("evt_freeze", OnFreeze);
            EventCenter.Listen("evt_unfreeze", UnFreeze);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("evt_freeze", OnFreeze);
            EventCenter.Ignore("evt_unfreeze", UnFreeze);
        }

        protected override void _BossComingEffect()
        {

            modelGo = Asset.LoadPrefab(transform, "effect", "e_longguixuanzhuan_001");
            if (modelGo == null)
            {
                Debug.LogWarning("modelGo == null: 1506");
                return;
            }
            modelAnimator = modelGo.GetComponentInChildren<Animator>();
            if (Game.seatId > 2)
            {
                modelGo.transform.Rotate(new Vector3(0f, 0f, 180f));
            }
            Audio.PlayEffect("boss_1506_enter");
        }

        void OnFreeze(params object[] arr)
        {
            if (modelAnimator == null)
            {
                return;
            }
            modelAnimator.speed = 0f;
            // Subtracting from the timer delays the explosion. If the freeze comes at timer 2 with
            // prolong set, the timer drops to -11, so 15.7 s more must pass before Update
            // explodes. With no model loaded, the timer is left alone.
            timer -= Wing.inst.prolong ? 13 : 10;
        }
        void UnFreeze(params object[] arr)
        {
            if (modelAnimator == null)
            {
                return;
            }
            modelAnimator.speed = 1f;
        }

        void ExplodeEffect()
        {
            GameObject explodeGo = Asset.LoadPrefab(transform, "effect", "public_baozha01");
            if (explodeGo == null)
            {
                Debug.LogWarning("explodeGo == null: 1506");
                return;
            }
            explodeGo.transform.localPosition = Position.Percent2ValueUI(0.25f, 0f);
            Destroy(gameObject, 3f);
        }

        /// <summary>
        /// exploded makes the explosion play only once.
        /// </summary>
        void Update()
        {
            if (exploded)
            {
                return;
            }
            // Update runs whether or not _BossComingEffect ran, so even with a boss event active
            // or the model missing, the explosion still comes 4.7 s in.
            if ((timer += Time.deltaTime) < 4.7f)
            {
                return;
            }
            ExplodeEffect();
            exploded = true;
        }
    }
}
