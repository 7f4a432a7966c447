/*
 * Defines a base cannon behaviour with virtual hooks and a shared fire-sound helper, plus one
 * subclass per cannon type. The 108, 109, 113 and laser cannons each track a locked fish id per
 * seat, which is set, cleared and gated by event callbacks. Their Update then stretches a fury
 * beam every frame from the seat's fire point to that fish, but only while fury is on and all
 * gating checks pass. Fire calls drive the firing animation and play sound only for the local
 * user. The mesh laser variant hooks SetEffect to place an effect at the beam's end, and the drill
 * and laser classes do nothing when they fire.
 */
using UnityEngine;

namespace Fish
{
    public class PlayerWeapon : MonoBehaviour
    {
        /// <summary>
        /// Has to be assigned before Start, since the subclasses' Start methods read lockFishId,
        /// seatId and isFury from it.
        /// </summary>
        public PlayerInfo playerInfo;

        /// <summary>
        /// Empty hook; none of the classes shown override it.
        /// </summary>
        public virtual void Idle()
        {

        }

        /// <summary>
        /// Every override returns 0.
        /// </summary>
        public virtual float Fire()
        {
            return 0;
        }

        /// <summary>
        /// Plays sound only for the local user. In fury it uses the cannon's configured fury_audio.
        /// Otherwise it uses fire_audio, and when that is exactly "fire" it appends a random
        /// suffix, so r=4 gives "fire4".
        /// </summary>
        protected void PlayFireMusic()
        {
            if (playerInfo.userId == Me.userId)
            {
                string sound;
                // Random.Range with int arguments excludes the upper bound, so r is 1 to 6.
                int r = Random.Range(1, 7);
                if (Game.play.isSkillFury)
                {
                    sound = Config.GetPaotai(playerInfo.cannonId).fury_audio;
                }
                else
                {
                    sound = Config.GetPaotai(playerInfo.cannonId).fire_audio;
                    if (string.Equals("fire", sound))
                    {
                        sound = sound + r;
                    }
                }
                Audio.PlayEffect(sound);
            }
        }

        /// <summary>
        /// Empty hooks; only PlayerWeaponCannon109 overrides this pair.
        /// </summary>
        public virtual void PlayRareGunEffect()
        {

        }

        public virtual void StopRareGunEffect()
        {

        }
    }

    /// <summary>
    /// 诸葛连弩
    /// </summary>
    public class PlayerWeaponCannon108 : PlayerWeapon
    {
        public Animator animator;
        public GameObject aniObj;
        public GameObject bulletFury;
        public int cannonId;
        /// <summary>
        /// 0 means no target. It is set from battery_lock_fish and cleared by unlock, death or the
        /// fish leaving the screen.
        /// </summary>
        private int lockedFishId = 0;
        private bool canFire = true; //是否可以开炮

        /// <summary>
        /// Copying lockFishId lets a cannon created during an active lock resume its beam on the
        /// first Update.
        /// </summary>
        void Start()
        {
            lockedFishId = playerInfo.lockFishId;
            if (playerInfo != null && playerInfo.isFury)
            {
                PlayRareGunEffect();
            }
            else
            {
                aniObj.SetActive(false);
            }
        }

        /// <summary>
        /// In fury there is no firing animation here, because the beam is drawn by Update; the
        /// laser sound plays only for the local user with a fish locked. Outside fury the fire
        /// state restarts at normalized time 0, so rapid shots each replay it.
        /// </summary>
        public override float Fire()
        {
            if (animator == null)
            {
                return 0;
            }
            if (playerInfo.isFury)
            {
                if (playerInfo.userId == Me.userId && lockedFishId != 0)
                {
                    Audio.PlayEffect("fury_laser");
                }
            }
            else
            {
                animator.Play("fire", -1, 0.0f);
                if (playerInfo.userId == Me.userId)
                {
                    int r = Random.Range(1, 7);
                    Audio.PlayEffect("fire" + r);
                }
            }
            return 0;
        }

        void OnEnable()
        {
            EventCenter.Listen("fire_allow", OnEventAllowFire);
            EventCenter.Listen("battery_lock_fish", OnEventLockFish);
            EventCenter.Listen("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }
        void OnDisable()
        {
            EventCenter.Ignore("fire_allow", OnEventAllowFire);
            EventCenter.Ignore("battery_lock_fish", OnEventLockFish);
            EventCenter.Ignore("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        /// <summary>
        /// fire_allow is keyed by this cannon's seat, so it gates only this cannon's fury beam.
        /// </summary>
        void OnEventAllowFire(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                canFire = (bool)arr[1];
            }
        }

        void OnEventLockFish(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                lockedFishId = (int)arr[1];
            }
        }
        void OnEventUnlockFish(object[] arr)
        {
            // Unlock is ignored during fury, so the beam keeps its target until the fish dies or
            // leaves the screen.
            if ((int)arr[0] == playerInfo.seatId && !playerInfo.isFury)
            {
                lockedFishId = 0;
            }
        }
        void OnEventFishDie(object[] arr)
        {
            // Matches on fish id, not seat, so a fish's death clears this cannon's lock whichever
            // seat reported it.
            if ((int)arr[0] == lockedFishId)
            {
                lockedFishId = 0;
            }
        }
        /// <summary>
        /// Runs its checks in order, and each failing check hides the beam and returns: no target
        /// or firing not allowed, current weapon above the max weapon, or fury with too little
        /// gold. The fury cost is costGold times (furyLevel + 1), so costGold 100 at furyLevel 2
        /// needs 300 gold.
        /// </summary>
        void Update()
        {
            if (Game.players == null)
            {
                return;
            }
            if (lockedFishId == 0 || !canFire)
            {
                bulletFury.SetActive(false);
                aniObj.SetActive(false);
                return;
            }
            if (playerInfo.curWeapon.weaponId > playerInfo.maxWeapon.weaponId)
            {
                bulletFury.SetActive(false);
                aniObj.SetActive(false);
                return;
            }
            if (playerInfo.isFury)
            {
                if (this.playerInfo.gold < playerInfo.curWeapon.costGold * (Me.furyLevel + 1))
                {
                    bulletFury.SetActive(false);
                    if (aniObj != null)
                    {
                        aniObj.SetActive(false);
                    }
                    return;
                }
            }
            if (playerInfo.isFury && lockedFishId != 0)
            {
                bulletFury.SetActive(true);
                aniObj.SetActive(true);
                Vector2 posFish = GameView.inst.GetFishPosUI(lockedFishId);
                Vector2 posCannon = Position.GetFirePositionUI(Position.GetRelativeSeat(playerInfo.seatId));
                // The beam's Y scale is recomputed every frame so it follows a moving fish. A
                // distance of 320 gives scaleY 0.5 and 1280 gives 2.
                float dist = Vector2.Distance(posCannon, posFish);
                float scaleY = dist / 640.0f;
                bulletFury.transform.localScale = new Vector3(1, scaleY, 1);
            }
        }
    }

    /// <summary>
    /// 2D 激光炮
    /// </summary>
    public class PlayerWeaponCannon109 : PlayerWeapon
    {
        public GameObject cannonFuryEffect;
        public GameObject bulletFuryEffect;
        public int cannonId;
        private int lockedFishId = 0;
        private bool canFire = true; //是否可以开炮
        public GameObject batteryEff;

        //彩虹炮
        public GameObject chibang;
        /// <summary>
        /// Spine skeleton for the cannon body; Fire, unlock, death and the rare-gun effect all
        /// reset its track 0.
        /// </summary>
        public Spine.Unity.SkeletonGraphic skeleton;

        void Start()
        {
            lockedFishId = playerInfo.lockFishId;
            if (bulletFuryEffect != null)
            {
                bulletFuryEffect.SetActive(false);
            }
            if (batteryEff != null)
            {
                batteryEff.SetActive(false);
            }
            if (playerInfo != null && playerInfo.isFury)
            {
                PlayRareGunEffect();
            }
        }

        public override float Fire()
        {
            if (playerInfo.isFury)
            {
                // The fury laser sound needs the local user and rare-gun level exactly 1. Every
                // other fury shot, including other players' shots, plays the fire animation with
                // the configured fury_audio.
                if (playerInfo.userId == Me.userId && playerInfo.rareGunDict.ContainsKey("109") && playerInfo.rareGunDict["109"] == 1)
                {
                    Audio.PlayEffect("fury_laser");
                }
                else
                {
                    if (skeleton != null)
                    {
                        // ClearTracks lets fire start at once instead of queuing behind the
                        // current loop. standby is then queued to loop 0.27s after fire.
                        skeleton.AnimationState.ClearTracks();
                        skeleton.AnimationState.SetAnimation(0, "fire", false);
                        skeleton.AnimationState.AddAnimation(0, "standby", true, 0.27f);
                    }
                    Audio.PlayEffect(Config.GetPaotai(playerInfo.cannonId).fury_audio);
                }

            }
            else
            {
                if (playerInfo.userId == Me.userId)
                {
                    int r = Random.Range(1, 7);
                    Audio.PlayEffect("fire" + r);
                }
                if (skeleton != null)
                {
                    skeleton.AnimationState.ClearTracks();
                    skeleton.AnimationState.SetAnimation(0, "fire", false);
                    skeleton.AnimationState.AddAnimation(0, "standby", true, 0.27f);
                }
            }
            return 0;
        }
        void OnEnable()
        {
            EventCenter.Listen("fire_allow", OnEventAllowFire);
            EventCenter.Listen("battery_lock_fish", OnEventLockFish);
            EventCenter.Listen("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }
        void OnDisable()
        {
            EventCenter.Ignore("fire_allow", OnEventAllowFire);
            EventCenter.Ignore("battery_lock_fish", OnEventLockFish);
            EventCenter.Ignore("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        void OnEventAllowFire(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                canFire = (bool)arr[1];
            }
        }

        void OnEventLockFish(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                lockedFishId = (int)arr[1];
            }
        }
        void OnEventUnlockFish(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId && !playerInfo.isFury)
            {
                lockedFishId = 0;
                // Returns the body to looping standby when the target is dropped.
                skeleton.AnimationState.SetAnimation(0, "standby", true);
            }
        }
        void OnEventFishDie(object[] arr)
        {
            if ((int)arr[0] == lockedFishId)
            {
                lockedFishId = 0;
                skeleton.AnimationState.SetAnimation(0, "standby", true);
            }
        }
        void Update()
        {
            if (Game.players == null)
            {
                return;
            }
            if (lockedFishId == 0 || !canFire)
            {
                if (bulletFuryEffect != null)
                {
                    bulletFuryEffect.SetActive(false);
                }
                if (cannonFuryEffect != null)
                {
                    cannonFuryEffect.SetActive(false);
                }
                if (batteryEff != null)
                {
                    batteryEff.SetActive(false);
                }
                return;
            }
            if (playerInfo.curWeapon.weaponId > playerInfo.maxWeapon.weaponId)
            {
                if (bulletFuryEffect != null)
                {
                    bulletFuryEffect.SetActive(false);
                }
                if (cannonFuryEffect != null)
                {
                    cannonFuryEffect.SetActive(false);
                }
                if (batteryEff != null)
                {
                    batteryEff.SetActive(false);
                }
                return;
            }
            if (playerInfo.isFury)
            {
                if (this.playerInfo.gold < playerInfo.curWeapon.costGold * (Me.furyLevel + 1))
                {
                    if (bulletFuryEffect != null)
                    {
                        bulletFuryEffect.SetActive(false);
                    }
                    if (batteryEff != null)
                    {
                        batteryEff.SetActive(false);
                    }
                    if (cannonFuryEffect != null)
                    {
                        cannonFuryEffect.SetActive(false);
                    }
                    return;
                }
            }
            // Unlike the other fury cannons, the beam is drawn only when rare-gun level 109 is
            // above 0, on top of the earlier checks.
            if (playerInfo.isFury && playerInfo.rareGunDict.ContainsKey("109") && playerInfo.rareGunDict["109"] > 0)
            {
                if (bulletFuryEffect != null)
                {
                    bulletFuryEffect.SetActive(true);
                }
                if (cannonFuryEffect != null)
                {
                    cannonFuryEffect.SetActive(true);
                }
                if (batteryEff != null)
                {
                    batteryEff.SetActive(true);
                }
                Vector2 posFish = GameView.inst.GetFishPosUI(lockedFishId);
                Vector2 posCannon = Position.GetFirePositionUI(Position.GetRelativeSeat(playerInfo.seatId));
                float dist = Vector2.Distance(posCannon, posFish);
                float scaleY = dist / 640.0f;
                bulletFuryEffect.transform.localScale = new Vector3(1, scaleY, 1);
                // Hands the beam length to SetEffect, which does nothing here.
                SetEffect(dist);
            }
        }

        protected virtual void SetEffect(float dist)
        {

        }

        public override void PlayRareGunEffect()
        {
            // Runs only in fury with rare-gun level exactly 1. It plays changebefore, queues
            // standby2 to loop after 3s, and shows the wings 1.5s later.
            if (playerInfo.rareGunDict.ContainsKey("109") && playerInfo.rareGunDict["109"] == 1 && playerInfo.isFury)
            {
                if (this.skeleton != null)
                {
                    this.skeleton.AnimationState.ClearTracks();
                    this.skeleton.AnimationState.SetAnimation(0, "changebefore", false);
                    this.skeleton.AnimationState.AddAnimation(0, "standby2", true, 3);
                    // Invoke finds ShowCannonEffect by its name string, so renaming that method
                    // silently breaks this call.
                    Invoke("ShowCannonEffect", 1.5f);
                }
            }
        }
        /// <summary>
        /// Hides the wings at once and again after 0.2s, and cancels a pending ShowCannonEffect so
        /// it cannot leave them visible.
        /// </summary>
        public override void StopRareGunEffect()
        {
            if (playerInfo.rareGunDict.ContainsKey("109") && playerInfo.rareGunDict["109"] == 1)
            {
                if (this.skeleton != null)
                {
                    // Unlike PlayRareGunEffect, this does not check isFury. It plays changeafter
                    // and then queues standby to loop after 3s.
                    this.skeleton.AnimationState.SetAnimation(0, "changeafter", false);
                    this.skeleton.AnimationState.AddAnimation(0, "standby", true, 3);
                    chibang.SetActive(false);
                    CancelInvoke("ShowCannonEffect");
                    Invoke("HideCannonEffect", 0.2f);
                }
            }
        }
        void ShowCannonEffect()
        {
            if (chibang != null)
            {
                chibang.SetActive(true);
            }
        }
        void HideCannonEffect()
        {
            if (chibang != null)
            {
                chibang.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 劈天炮
    /// </summary>
    public class PlayerWeaponCannon111 : PlayerWeapon
    {
        /// <summary>
        /// Legacy Animation component; Fire does nothing when it is unassigned.
        /// </summary>
        public Animation ani;

        void Start()
        {

        }

        public override float Fire()
        {
            if (ani == null)
            {
                return 0;
            }
            // Stopping first makes Play restart the clip from its start even if it is mid-play.
            ani.Stop();
            ani.Play("cannon_111_body_fire");
            // The shared helper takes care of the local-user check and the choice between fury and
            // normal sound.
            PlayFireMusic();
            return 0;
        }
    }

    /// <summary>
    /// 金蟾炮
    /// </summary>
    public class PlayerWeaponCannon113 : PlayerWeapon
    {
        /// <summary>
        /// Found among the children in Start, so Fire called before Start returns 0 without
        /// animating.
        /// </summary>
        private Animator animator;
        public GameObject aniObj;
        public GameObject bulletFury;
        public int cannonId;
        private int lockedFishId = 0;
        private bool canFire = true;//是否可以开炮

        void OnEnable()
        {
            EventCenter.Listen("fire_allow", OnEventAllowFire);
            EventCenter.Listen("battery_lock_fish", OnEventLockFish);
            EventCenter.Listen("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }
        void OnDisable()
        {
            EventCenter.Ignore("fire_allow", OnEventAllowFire);
            EventCenter.Ignore("battery_lock_fish", OnEventLockFish);
            EventCenter.Ignore("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }
        void Start()
        {
            lockedFishId = playerInfo.lockFishId;
            animator = GetComponentInChildren<Animator>();
            if (playerInfo != null && playerInfo.isFury)
            {
                PlayRareGunEffect();
            }
            else
            {
                aniObj.SetActive(false);
            }
        }

        public override float Fire()
        {
            if (animator == null)
            {
                return 0;
            }
            if (playerInfo.isFury)
            {
                if (playerInfo.userId == Me.userId && lockedFishId != 0)
                {
                    Audio.PlayEffect("fury_laser");
                }
            }
            else
            {
                animator.Play("fire", -1, 0.0f);
                if (playerInfo.userId == Me.userId)
                {
                    int r = Random.Range(1, 7);
                    Audio.PlayEffect("fire" + r);
                }
            }
            return 0;
        }

        void OnEventLockFish(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                lockedFishId = (int)arr[1];
            }
        }
        void OnEventUnlockFish(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId && !playerInfo.isFury)
            {
                lockedFishId = 0;
            }
        }
        void OnEventFishDie(object[] arr)
        {
            if ((int)arr[0] == lockedFishId)
            {
                lockedFishId = 0;
            }
        }
        void OnEventAllowFire(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                canFire = (bool)arr[1];
            }
        }
        void Update()
        {
            if (Game.players == null)
            {
                return;
            }
            if (lockedFishId == 0 || !canFire)
            {
                bulletFury.SetActive(false);
                aniObj.SetActive(false);
                return;
            }
            if (playerInfo.curWeapon.weaponId > playerInfo.maxWeapon.weaponId)
            {
                bulletFury.SetActive(false);
                if (aniObj != null)
                {
                    aniObj.SetActive(false);
                }
                return;
            }
            if (playerInfo.isFury)
            {
                // Applies the same fury cost rule as the other cannons: costGold times (furyLevel
                // + 1).
                if (this.playerInfo.gold < playerInfo.curWeapon.costGold * (Me.furyLevel + 1))
                {
                    bulletFury.SetActive(false);
                    if (aniObj != null)
                    {
                        aniObj.SetActive(false);
                    }
                    return;
                }
            }
            // lockedFishId is known to be nonzero here, because the earlier check returned when it
            // was 0.
            if (playerInfo.isFury)
            {
                bulletFury.SetActive(true);
                aniObj.SetActive(true);
                Vector2 posFish = GameView.inst.GetFishPosUI(lockedFishId);
                Vector2 posCannon = Position.GetFirePositionUI(Position.GetRelativeSeat(playerInfo.seatId));
                float dist = Vector2.Distance(posCannon, posFish);
                float scaleY = dist / 640.0f;
                bulletFury.transform.localScale = new Vector3(1, scaleY, 1);
            }
        }
    }

    /// <summary>
    /// 激光炮
    /// </summary>
    public class PlayerWeaponLaserCannon : PlayerWeapon
    {
        public Animator animator;
        public GameObject cannonFuryEffect;
        public GameObject bulletFuryEffect;
        public int cannonId;
        private int lockedFishId = 0;
        private bool canFire = true; //是否可以开炮
        public GameObject batteryEff;

        void Start()
        {
            // Replaces whatever Animator was assigned in the inspector with the first one found on
            // this object or its children.
            animator = GetComponentInChildren<Animator>();
            lockedFishId = playerInfo.lockFishId;
            if (bulletFuryEffect != null)
            {
                bulletFuryEffect.SetActive(false);
            }
            if (batteryEff != null)
            {
                batteryEff.SetActive(false);
            }
            if (playerInfo != null && playerInfo.isFury)
            {
                PlayRareGunEffect();
            }
        }

        public override float Fire()
        {
            if (animator == null)
            {
                return 0;
            }
            if (playerInfo.isFury)
            {
                // Unlike cannons 108 and 113, fury shots here still play an animation (fire_fury)
                // on every shot.
                animator.Play("fire_fury");
                if (playerInfo.userId == Me.userId && lockedFishId != 0)
                {
                    Audio.PlayEffect("fury_laser");
                }
            }
            else
            {
                animator.Play("fire", -1, 0.0f);
                if (playerInfo.userId == Me.userId)
                {
                    int r = Random.Range(1, 7);
                    Audio.PlayEffect("fire" + r);
                }
            }
            return 0;
        }

        void OnEnable()
        {
            EventCenter.Listen("fire_allow", OnEventAllowFire);
            EventCenter.Listen("battery_lock_fish", OnEventLockFish);
            EventCenter.Listen("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }
        void OnDisable()
        {
            EventCenter.Ignore("fire_allow", OnEventAllowFire);
            EventCenter.Ignore("battery_lock_fish", OnEventLockFish);
            EventCenter.Ignore("battery_unlock_fish", OnEventUnlockFish);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        void OnEventAllowFire(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                canFire = (bool)arr[1];
            }
        }

        void OnEventLockFish(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId)
            {
                lockedFishId = (int)arr[1];
            }
        }
        void OnEventUnlockFish(object[] arr)
        {
            if ((int)arr[0] == playerInfo.seatId && !playerInfo.isFury)
            {
                lockedFishId = 0;
                // Returns the animator to idle when the lock is dropped; death of the locked fish
                // does the same.
                animator.Play("idle");
            }
        }
        void OnEventFishDie(object[] arr)
        {
            if ((int)arr[0] == lockedFishId)
            {
                lockedFishId = 0;
                animator.Play("idle");
            }
        }
        void Update()
        {
            if (Game.players == null)
            {
                return;
            }
            if (lockedFishId == 0 || !canFire)
            {
                if (bulletFuryEffect != null)
                {
                    bulletFuryEffect.SetActive(false);
                }
                if (cannonFuryEffect != null)
                {
                    cannonFuryEffect.SetActive(false);
                }
                if (batteryEff != null)
                {
                    batteryEff.SetActive(false);
                }
                return;
            }
            if (playerInfo.curWeapon.weaponId > playerInfo.maxWeapon.weaponId)
            {
                if (bulletFuryEffect != null)
                {
                    bulletFuryEffect.SetActive(false);
                }
                if (cannonFuryEffect != null)
                {
                    cannonFuryEffect.SetActive(false);
                }
                if (batteryEff != null)
                {
                    batteryEff.SetActive(false);
                }
                return;
            }
            if (playerInfo.isFury)
            {
                if (this.playerInfo.gold < playerInfo.curWeapon.costGold * (Me.furyLevel + 1))
                {
                    if (bulletFuryEffect != null)
                    {
                        bulletFuryEffect.SetActive(false);
                    }
                    if (batteryEff != null)
                    {
                        batteryEff.SetActive(false);
                    }
                    if (cannonFuryEffect != null)
                    {
                        cannonFuryEffect.SetActive(false);
                    }
                    return;
                }
            }
            if (playerInfo.isFury)
            {
                if (bulletFuryEffect != null)
                {
                    bulletFuryEffect.SetActive(true);
                }
                if (cannonFuryEffect != null)
                {
                    cannonFuryEffect.SetActive(true);
                }
                if (batteryEff != null)
                {
                    batteryEff.SetActive(true);
                }
                Vector2 posFish = GameView.inst.GetFishPosUI(lockedFishId);
                Vector2 posCannon = Position.GetFirePositionUI(Position.GetRelativeSeat(playerInfo.seatId));
                float dist = Vector2.Distance(posCannon, posFish);
                float scaleY = dist / 640.0f;
                bulletFuryEffect.transform.localScale = new Vector3(1, scaleY, 1);
                // Called every frame while the beam shows, with the same fire-point-to-fish
                // distance used for the scale.
                SetEffect(dist);
            }
        }

        protected virtual void SetEffect(float dist)
        {

        }
    }

    /// <summary>
    /// 激光炮（只针对mesh显示效果）
    /// </summary>
    public class PlayerWeaponLaserCannonMesh : PlayerWeaponLaserCannon
    {
        public Transform effect;

        /// <summary>
        /// Puts the effect at local y equal to the beam length, so dist 400 gives (0, 400, 0), and
        /// resets its world rotation each frame.
        /// </summary>
        protected override void SetEffect(float dist)
        {
            effect.localPosition = new Vector3(0, dist, 0);
            effect.rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// 无尽回廊钻头
    /// </summary>
    public class PlayerWeaponDrill : PlayerWeapon
    {

        /// <summary>
        /// Plays no animation or sound.
        /// </summary>
        public override float Fire()
        {
            return 0;
        }
    }
    /// <summary>
    /// 无尽回廊激光
    /// </summary>
    public class PlayerWeaponLaser : PlayerWeapon
    {

        public override float Fire()
        {
            return 0;
        }
    }
}
