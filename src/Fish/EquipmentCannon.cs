/*
 * Drives a display cannon that pops in and then fires on a fixed 1.8-second cycle. Awake strips
 * the PlayerWeapon component and converts the object to a UI node. Start caches either an Animator
 * or a Spine SkeletonGraphic under the root child, plus an optional violent child, then starts
 * FireLoop. Each cycle plays the fire animation and alternates a normal shot with a violent one.
 * Shots go through LoadFire, which spawns a bullet prefab and, 0.15 seconds later, a net prefab;
 * the noViolent flag it sets affects every later shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace Fish
{
	public class EquipmentCannon : MonoBehaviour
    {
        /// <summary>
        /// Selects the prefabs by name: LoadFire formats bullet_{id}{suffix} and net_{id}{suffix},
        /// so id 3 with the violent suffix asks for bullet_3_violent.
        /// </summary>
        public int cannonId;

        private Animator animator = null;
        private SkeletonGraphic skeleton = null;
        private GameObject violentNode = null;
        private bool showViolent = false;
        /// <summary>
        /// Set true once a bullet lookup by its suffixed name fails and never reset, so from then
        /// on every shot uses the plain bullet and net names.
        /// </summary>
        private bool noViolent = false;

        void Awake()
        {
            LuaUtils.RemoveComponent(this.gameObject, "PlayerWeapon");
            LuaUtils.Convert2UINode(this.gameObject, false, true, true, true);
        }

        // Use this for initialization
        void Start()
        {
            // A child named root is required: it is dereferenced here without a null check, and
            // again in FireLoop.
            Transform tranNode3D = transform.Find("root");
            tranNode3D.gameObject.AddComponent<SortingNode>();

            Transform tranViolent = transform.Find("violent");
            if (tranViolent != null)
            {
                // Flattens the violent child to 40% height; the same child is cached below as
                // violentNode.
                tranViolent.localScale = new Vector3(1, 0.4f, 1);
            }

            this.animator = tranNode3D.GetComponentInChildren<Animator>();
            // Only one animation path is kept: the skeleton is looked up just when no Animator
            // exists, and FireLoop tries the Animator first.
            if (this.animator == null)
            {
                this.skeleton = tranNode3D.GetComponentInChildren<SkeletonGraphic>();
            }

            Transform tranViolentRoot = transform.Find("violent");
            if (tranViolentRoot != null)
            {
                violentNode = tranViolentRoot.gameObject;
            }
            StartCoroutine(FireLoop());
        }

        IEnumerator FireLoop()
        {
            transform.localScale = new Vector3(1, 1, 1);
            // 显示动画
            Component node = transform.Find("root");
            // The pop-in target is the root's current x scale times the shared cannonScale,
            // applied to all three axes, so a root at x 2 with cannonScale 0.5 grows from zero to
            // 1.
            float scale = node.transform.localScale.x * EquipmentCombine.cannonScale;
            node.transform.localScale = new Vector3(0,0,0);
            node.gameObject.RunAction(GAction.ScaleTo(0.12f,scale,scale,scale));
            // Waits a little longer than the 0.12-second scale-up, so the first shot comes after
            // the cannon is fully shown.
            yield return new WaitForSeconds(0.2f);

            while (true)
            {
                if(animator != null)
                {
                    animator.Play("fire");
                }
                else if(skeleton != null)
                {
                    // Plays fire once on track 0 and queues a looping standby after it, so the
                    // skeleton returns to idle by itself.
                    skeleton.AnimationState.SetAnimation(0, "fire", false);
                    skeleton.AnimationState.AddAnimation(0, "standby", true, 0);
                }

                // showViolent starts false, so shots go normal, violent, normal and so on, one
                // every 1.8 seconds; a violent shot shows the violent child if it exists,
                // otherwise loads the _violent bullet.
                if (this.showViolent)
                {
                    if (violentNode != null)
                    {
                        StartCoroutine(ShowViolent());
                    }
                    else
                    {
                        // 加载大炮闪光效果背景
                        StartCoroutine(LoadFire("_violent"));
                    }
                }
                else
                {
                    StartCoroutine(LoadFire(""));
                }
                this.showViolent = !this.showViolent;
                yield return new WaitForSeconds(1.8f);
            }
        }

        IEnumerator ShowViolent()
        {
            violentNode.SetActive(true);
            // The flash lasts 1.4 seconds, less than one 1.8-second cycle, so it is hidden before
            // the next shot.
            yield return new WaitForSeconds(1.4f);
            violentNode.SetActive(false);            
        }

        IEnumerator LoadFire(string suffix)
        {
            Vector3 pt = Vector3.zero;
            // Once noViolent is set the suffix is ignored and only bullet_{cannonId} is tried.
            if (noViolent)
            {
                string BulletName = string.Format("bullet_{0}", cannonId);
                GameObject bullet = Asset.LoadPrefab(this.transform, "ui_fire", BulletName, true);
                if (bullet != null)
                {
                    pt = bullet.transform.localPosition;
                    // The bullet starts at y 100 in this cannon's space and moves up 100 over 0.15
                    // seconds before removing itself; pt keeps that start position for the net.
                    pt.y = 100;
                    bullet.transform.localPosition = pt;
                    bullet.RunAction(GAction.Sequence(GAction.MoveBy(0.15f, new Vector2(0, 100)), GAction.RemoveSelf()));
                    LuaUtils.RemoveComponent(bullet, "BulletNode");
                    LuaUtils.Convert2UINode(bullet, true, true, true, true);
                }
            }
            else
            {
                string BulletName = string.Format("bullet_{0}{1}", cannonId, suffix);
                GameObject bullet = Asset.LoadPrefab(this.transform, "ui_fire", BulletName, true);
                if (bullet == null)
                {
                    // A missing suffixed bullet switches this cannon to the plain names for good,
                    // and the plain bullet is tried straight away.
                    noViolent = true;
                    BulletName = string.Format("bullet_{0}", cannonId);
                    bullet = Asset.LoadPrefab(this.transform, "ui_fire", BulletName, true);
                }

                if (bullet != null)
                {
                    pt = bullet.transform.localPosition;
                    pt.y = 100;
                    bullet.transform.localPosition = pt;
                    bullet.RunAction(GAction.Sequence(GAction.MoveBy(0.15f, new Vector2(0, 100)), GAction.RemoveSelf()));
                    LuaUtils.RemoveComponent(bullet, "BulletNode");
                    LuaUtils.Convert2UINode(bullet, true, true, true, true);
                }
            }
            
                
            yield return new WaitForSeconds(0.15f);
            // Waits out the bullet's 0.15-second travel, then picks the net by the same suffix
            // rule as the bullet.
            string NetName = string.Format("net_{0}{1}", cannonId, this.noViolent ? "" : suffix);
            GameObject net = Asset.LoadPrefab(this.transform,"ui_fire", NetName, true);
            if (net != null)
            {
                // Puts the net 160 above the bullet's start: with the bullet at y 100 the net sits
                // at y 260, 60 beyond where the bullet stopped; if no bullet loaded, pt is still
                // zero and the net lands at (0, 160).
                pt.y += 60 + 100;
                net.transform.localPosition = pt;
                LuaUtils.Convert2UINode(net, true, true, true, true);
            }
        }
    }
}
