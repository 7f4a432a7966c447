/*
 * Base view for one fish. It holds the animators, renderers and nodes set in the inspector. It
 * provides the hit flash, freeze and unfreeze, pop-in and fade actions, death effects chosen by
 * reason and resource id, and a material fade coroutine. Freeze saves the bone animator speed and
 * Unfreeze restores it, so the two are meant to be called as a pair. Many effects branch on
 * fishResId ranges. Subclasses override Init, Die, OnBulletHit, Freeze and Unfreeze to add
 * per-fish behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Fish {
    public class FishView : MonoBehaviour {
        public int fishResId;
        public int fishId;
        public int pathId;
        public Animator animatorDie;
        public Animator animatorBone;
        public Animator animatorShadow;
        public GameObject bone;
        public Renderer[] renderers;
        public FishGoldExplodeNode[] nodes;
        GameObject lockImage;
        GameObject matchMark;
        GameObject cannonEffect;
        /// <summary>
        /// Last nonzero bone animator speed, saved by Freeze and restored by Unfreeze. It starts at
        /// 1.
        /// </summary>
        float animatorSpeed = 1;
        public float fishSize = 1;

        /// <summary>
        /// Stores the ids. A frozenTime above 0 means the fish starts out frozen.
        /// </summary>
        public virtual void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            this.fishResId = fishResId;
            this.fishId = fishId;
            this.pathId = pathId;
            if (frozenTime > 0) {
                Freeze();
            }
        }

        /// <summary>
        /// A null renderer array or null entries are skipped. SpriteRenderers on an object named
        /// "Bone" tint to (1, 0.45, 0.45) over 0.2 s and back to white over 0.2 s. Every other
        /// renderer type gets GAction.Flash.
        /// </summary>
        public virtual void OnBulletHit() {
            if (renderers == null) {
                return;
            }
            foreach (var renderer in renderers) {
                if (renderer == null) {
                    continue;
                }
                if (renderer.GetType() == typeof(SpriteRenderer))
                {
                    if (renderer.gameObject.name == "Bone")
                    {
                        renderer.gameObject.RunAction(GAction.Sequence(GAction.TintTo(0.2f, 1f, 0.45f, 0.45f), GAction.TintTo(0.2f, 1f, 1f, 1f)));

                    }
                        // The continue covers every SpriteRenderer, so no sprite renderer ever
                        // gets the Flash, whatever its name.
                        continue;
                }
                renderer.gameObject.RunAction(GAction.Flash());
            }
        }

        public virtual void Freeze() {
            // Saves the speed only when it is nonzero, so a second Freeze does not overwrite the
            // saved value with 0. With speed 1.5, the first Freeze saves 1.5, a second one leaves
            // it, and Unfreeze restores 1.5.
            if (animatorBone.speed != 0) {
                this.animatorSpeed = animatorBone.speed;
            }
            animatorBone.speed = 0;
            if (animatorShadow) {
                animatorShadow.speed = 0;
            }
        }

        public virtual void Unfreeze() {
            // The shadow animator is also given the bone's saved speed, not a speed of its own.
            animatorBone.speed = this.animatorSpeed;
            if (animatorShadow) {
                animatorShadow.speed = animatorSpeed;
            }
        }

        public void SummonAppare() {
            // Pops in from zero scale, overshooting to 1.1 in 0.2 s and settling at 1 in 0.1 s.
            transform.localScale = Vector3.zero;
            gameObject.RunAction(GAction.Sequence(GAction.ScaleTo(0.2f, 1.1f, 1.1f, 1.1f), GAction.ScaleTo(0.1f, 1, 1, 1)));
        }

        public void RunAway() {
            // Runs the same BlendTo(2, 0) action that Die uses for OUTSIDE.
            gameObject.RunAction(GAction.BlendTo(2, 0));
        }

        public virtual void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            // BULLET adds the cannon kill effect on top of the normal death. GRENADE and LOCK get
            // only the normal death, OUTSIDE blends out, and any other reason does nothing.
            switch (reason) {
                case FishDieBlendsReason.BULLET:
                    NormalDieEffect(seatId);
                    CannonKillEffect(seatId);
                    break;
                case FishDieBlendsReason.GRENADE:
                case FishDieBlendsReason.LOCK:
                    NormalDieEffect(seatId);
                    break;
                case FishDieBlendsReason.OUTSIDE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
            }
        }

        void NormalDieEffect(int seatId) {
            // Resource ids above 1500 stop the bone and shadow animators where they are. Lower ids
            // instead enable them. Both paths then play the catch sound.
            if (fishResId > 1500) {
                animatorBone.speed = 0;
                if(animatorShadow){animatorShadow.speed = 0;}
            }
            else {
                animatorBone.enabled = true;
                if (animatorShadow) { animatorShadow.enabled = true; }

            }
            DieAudioEffect(seatId);
        }

        private void CannonKillEffect(int seatId) {
            // Applies only to resource ids 1301 to 1399. It returns early when the seat has no
            // player or the player's cannon has no config. Cannons 135 and 125 at level 5 or above
            // spawn their effect on UI.view and destroy it after 2 s.
            if(fishResId > 1300 && fishResId < 1400) {
                PlayerInfo info = Game.players.Get(seatId);
                if (info == null) {
                    return;
                }
                var cannon = Config.GetCannon(info.cannonId);
                if(cannon == null) {
                    return;
                }
                if (info.cannonId == 135 && info.cannonLevel >= 5) {
                    var go = Asset.LoadPrefab(UI.view,"effect", "zhansha_xk");
                    // Converts the fish's world position to UI coordinates so the effect appears
                    // over the fish.
                    go.transform.localPosition = Position.View2UI(this.transform.position);
                    Destroy(go, 2);
                } else if(info.cannonId == 125 && info.cannonLevel >= 5) {
                    var go = Asset.LoadPrefab(UI.view, "effect", "zhansha_mrjg");
                    go.transform.localPosition = Position.View2UI(this.transform.position);
                    Destroy(go, 2);
                }
            }
        }



        protected void DieAudioEffect(int seatId) {
            var index = Random.Range(0, 9);

            // Below 1200 the sound plays only when the kill belongs to the local seat,
            // Game.seatId. From 1200 up it plays for any seat. Every branch plays "catch_" plus
            // the id, so 1103 plays "catch_1103".
            if (fishResId < 1105) {
                if(seatId != Game.seatId) {
                    return;
                }
                Audio.PlayEffect("catch_" + fishResId);
            }
            else if (fishResId < 1200) {
                if (seatId != Game.seatId) {
                    return;
                }
                Audio.PlayEffect("catch_" + fishResId);
            }
            else if (fishResId < 1500) {
                Audio.PlayEffect("catch_" + fishResId);
            }
            else if (fishResId < 1600) {
                Audio.PlayEffect("catch_" + fishResId);
            }
            else {
                Audio.PlayEffect("catch_" + fishResId);
            }
        }

        public void PlayCannonEffect() {
            // Applies only to ids 1301 to 1499. The effect is parented to the fish and kept so
            // DestroyCannonEffect can remove it.
            if(fishResId > 1300 && fishResId < 1500) {
                cannonEffect = Asset.LoadPrefab(transform, "ui_fire", "net_135_violent");
            }
        }

        public void DestroyCannonEffect() {
            // Does nothing when PlayCannonEffect never loaded an effect.
            if(cannonEffect != null) {
                Destroy(cannonEffect);
            }
        }

        /// <summary>
        /// Fades the fish out over the given time, then restores it. It works on sharedMaterials,
        /// so every object using these materials fades too. The dictionary is keyed by material, so
        /// a material shared by several renderers is handled once. After the wait it resets the
        /// bone animator to speed 1 and the shadow animator to 1.5.
        /// </summary>
        IEnumerator AlphaDisappare(float disappareDuringTime) {
            Dictionary<Material, float> materials = new Dictionary<Material, float>();
            foreach (var renderer in renderers) {
                if (renderer != null) {
                    var mats = renderer.sharedMaterials;
                    for (int i = 0; i < mats.Length; i++) {
                        // Materials without an _Alpha property are logged with the resource id and
                        // left out of the fade.
                        if (!mats[i].HasProperty("_Alpha")){
                            Debug.LogWarning("!mats[i].HasProperty_Alpha:" + mats[i].name+ "   ResId:"+fishResId);
                            continue;
                        }
                        // Records the starting alpha. Only the 3DShadow branch reads it back when
                        // restoring.
                        materials[mats[i]] = mats[i].GetFloat("_Alpha");
                    }
                }

            }
            foreach (var item in materials) {
                Material material = item.Key;
                // CustomStandardV2 is switched to alpha-blended transparent rendering before its
                // tween so the fading alpha is visible. The other listed shaders only tween
                // _Alpha, and unlisted shaders are collected but not faded.
                if (material.shader.name == "CustomStandardV2") {
                    material.SetOverrideTag("RenderType", "Transparent");
                    material.SetFloat("_Mode", 3);
                    material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                    material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    material.SetInt("_ZWrite", 0);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.DisableKeyword("_ALPHABLEND_ON");
                    material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.renderQueue = (int)UnityEngine.Rendering.RenderQueue.Transparent;
                    material.DOFloat(0, "_Alpha", disappareDuringTime);
                }
                else if (material.shader.name == "Custom/liuguang") {
                    material.DOFloat(0, "_Alpha", disappareDuringTime);
                }
                else if (material.shader.name == "3DShadow") {
                    material.DOFloat( 0, "_Alpha", disappareDuringTime);
                }
                else if (material.shader.name == "Fish2DShader")
                {
                    material.DOFloat(0, "_Alpha", disappareDuringTime);
                }
            }
            // Waits exactly as long as the tweens so the restore runs after they finish.
            yield return new WaitForSeconds(disappareDuringTime);
            animatorBone.speed = 1;
            if (animatorShadow) {
                animatorShadow.speed = 1.5f;
            }

            foreach (var item in materials) {
                Material material = item.Key;
                if (material.shader.name == "CustomStandardV2") {
                    material.SetOverrideTag("RenderType", "Opaque");
                    material.SetFloat("_Mode", 0);
                    material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                    material.SetInt("_ZWrite", 1);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.DisableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    // A render queue of -1 makes the material use its shader's default queue
                    // again.
                    material.renderQueue = -1;
                    material.SetFloat("_Alpha", 1f);
                }
                else if (material.shader.name == "Custom/liuguang") {
                    material.SetFloat("_Alpha", 1f);
                }
                else if (material.shader.name == "3DShadow") {
                    // 3DShadow gets back its recorded starting alpha. The other shaders are reset
                    // to 1.
                    material.SetFloat("_Alpha", item.Value);
                }
                else if (material.shader.name == "Fish2DShader") {
                    material.SetFloat("_Alpha", 1);
                }
            }
        }
    }
}
