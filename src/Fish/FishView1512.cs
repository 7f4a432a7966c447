/*
 * Fish view whose look follows a level from 1 to 4 and a value, both read from Handler.inst in
 * Init. While enabled, it updates them from the "god_of_wealth_up" event. The level chooses the
 * stand clip, which props are shown, the panel sprite and the single active body effect. A
 * level-up also plays the smoke effect. Bullet hits sometimes switch to the "Binsi" clip, and a
 * delayed call then returns the view to the stand clip for the current level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish {
    public class FishView1512 : FishView {
        public GameObject yuanbaoGo;
        public GameObject yuruyiGo;
        public GameObject caishendaoGo;
        public GameObject somkeEffect;
        public GameObject[] bodyEffects;
        public GameObject hurtEffect;
        public GameObject dieRootGo;
        public Animator caishendaoAnimator;
        /// <summary>
        /// These starting values only apply until Init overwrites value and level from
        /// Handler.inst. Only the event updates maxValue.
        /// </summary>
        public int value = 300;
        public int maxValue = 5000;
        public int level = 0;
        public SpriteRenderer panelRenderer;
        public Sprite[] sprites;
        public TextMesh panelText;

        void Start() {
            // Start plays the smoke effect once, when the view first appears.
            PlaySmokeEffect();
        }

        #region 技能
        void OnEnable() {
            // The listener exists only while enabled. OnDisable removes it, so a disabled or
            // destroyed view does not receive upgrades.
            EventCenter.Listen("god_of_wealth_up", OnEvtFishUpgrade);
        }
        void OnDisable() {
            EventCenter.Ignore("god_of_wealth_up", OnEvtFishUpgrade);
        }
        #endregion

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId) {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            ShowStandAction(Handler.inst.goldOfWealthLevel);
            SetPanelText(Handler.inst.goldOfWealthValue);
            SetBodyEffect(Handler.inst.goldOfWealthLevel);
            // Sprites are indexed by level - 1, so the level must be at least 1 and no more than
            // the sprite count. Level 0 throws here.
            panelRenderer.sprite = sprites[Handler.inst.goldOfWealthLevel - 1];
            this.level = Handler.inst.goldOfWealthLevel;
            this.value = Handler.inst.goldOfWealthValue;
        }

        /// <summary>
        /// The event array holds boxed ints in a fixed order: new level, value, max value. The
        /// value and panel text always update. The level visuals change only when the new level is
        /// higher, so the level never goes down and repeats are ignored.
        /// </summary>
        void OnEvtFishUpgrade(params object[] arr) {
            int newLevel = (int)arr[0];
            int value = (int)arr[1];
            int maxValue = (int)arr[2];
            this.value = value;
            this.maxValue = maxValue;
            SetPanelText(value);
            if(newLevel > this.level) {
                this.level = newLevel;
                ShowStandAction(this.level);
                panelRenderer.sprite = sprites[this.level-1];
                PlaySmokeEffect();
                SetBodyEffect(this.level);
            }
        }
        /// <summary>
        /// Level 4 shows both yuanbaoGo and caishendaoGo and also crossfades caishendaoAnimator. A
        /// level outside 1 to 4 changes nothing.
        /// </summary>
        void ShowStandAction(int level) {
            if (level == 1) {
                Debug.LogWarning("level == 1");
                yuanbaoGo.SetActive(true);
                yuruyiGo.SetActive(false);
                caishendaoGo.SetActive(false);
                animatorBone.CrossFade("Stand",0.2f);
            }
            else if (level == 2) {
                Debug.LogWarning("level == 2");
                yuanbaoGo.SetActive(true);
                yuruyiGo.SetActive(false);
                caishendaoGo.SetActive(false);
                animatorBone.CrossFade("Stand2",0.2f);
            }
            else if (level == 3) {
                Debug.LogWarning("level == 3");
                yuanbaoGo.SetActive(false);
                yuruyiGo.SetActive(true);
                caishendaoGo.SetActive(false);
                animatorBone.CrossFade("Stand3",0.2f);
            }
            else if (level == 4) {
                Debug.LogWarning("level == 4");
                yuanbaoGo.SetActive(true);
                yuruyiGo.SetActive(false);
                caishendaoGo.SetActive(true);
                animatorBone.CrossFade("Stand4",0.2f);
                caishendaoAnimator.CrossFade("Stand4", 0.2f);
            }
        }

        void SetPanelText(int value) {
            panelText.text = value.ToString();
        }

        void PlaySmokeEffect() {
            var go = Asset.LoadPrefab(this.transform, "effect", "caishen_zhedang");
            // The smoke effect is scaled to 1.7 times its prefab size and removed after 2 s.
            go.transform.localScale *= 1.7f;
            Destroy(go, 2);
        }

        void SetBodyEffect(int level) {
            // Turns off the first four entries, so bodyEffects needs at least four. Then exactly
            // the one for the level is turned on; level 2 enables bodyEffects[1].
            for (int i = 0; i < 4; i++) {
                bodyEffects[i].SetActive(false);
            }
            bodyEffects[level - 1].SetActive(true);
        }

        void PlaySpecialAni() {

        }

        public override void OnBulletHit() {
            base.OnBulletHit();
            // About one hit in a hundred triggers the hurt reaction, on top of the base hit tint.
            var rd = UnityEngine.Random.Range(0f, 1f);
            if (rd < 0.01f) {
                // Skipped while "Binsi" is already playing, so repeated hits do not restart it or
                // stack more delayed calls.
                if (!animatorBone.GetCurrentAnimatorStateInfo(0).IsName("Binsi")) {
                    animatorBone.CrossFade("Binsi",0.2f);
                    Invoke("OnHitEffectEnd",1.05f);
                    hurtEffect.SetActive(true);
                }
            }
        }

        public void OnHitEffectEnd() {
            // Uses the current level, so an upgrade during the hurt clip still ends on the new
            // stand pose.
            ShowStandAction(level);
            hurtEffect.SetActive(false);
        }

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null) {
            switch (reason) {
                // OUTSIDE fades the object out and BULLET plays only the catch sound. Other
                // reasons do nothing.
                case FishDieBlendsReason.OUTSIDE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
                case FishDieBlendsReason.BULLET:
                    DieAudioEffect(seatId);
                    break;
            }
        }

        void Bigger(GameObject go, float size) {
        }
    }
}
