/*
 * Shows a short sliding tip banner at the local player's seat. Start reads the bag to decide which
 * one-time tips are pending and places the panel at the local seat, while the event handlers,
 * registered in OnEnable, react only to the local user or seat. Each handler ends in ShowTips (a
 * sprite tip) or fills the unlock banner itself, and both routes go through Play, which runs one
 * DOTween slide-in, wait and slide-out on bg. The pending flags and fireCount are shared state: a
 * shot counter drives the lock and super-weapon tips, and each flag is cleared once its tip has
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class PlayerTips : MonoBehaviour
    {
        /// <summary>
        /// Counts the local player's shots while the lock or super-weapon tip is pending, and is
        /// reset to 0 whenever either tip shows.
        /// </summary>
        private int fireCount = 0;

        /// <summary>
        /// bg is the panel that Play slides and then deactivates. tips shows a sprite for tip
        /// messages, while unlock and reward together form the weapon-upgrade banner.
        /// </summary>
        public GameObject bg;
        public Image tips;
        public GameObject unlock;
        public Text reward;

        //新手锁定提示
        private bool willTipsLock = false;
        //开炮提示
        private bool willTipsFire = true;
        //超级武器提示
        private bool willTipsSuperWeapon = false;


        /// <summary>
        /// On the first activation Unity runs Start after OnEnable, so the listeners exist before
        /// the flags are computed. The absolute seat is mapped to a relative seat so the panel sits
        /// at the local player's screen position.
        /// </summary>
        private void Start()
        {
            CheckBaggageItems();
            int relativeSeat = Position.GetRelativeSeat(Game.seatId);
            transform.localPosition = Position.GetSeatPositionUI(relativeSeat);
        }

        void OnEnable()
        {

            // laser_begin and nbomb_begin share one handler. Each Listen here has a matching
            // Ignore in OnDisable with the same name and handler.
            EventCenter.Listen("player_fire", OnEventPlayerFire);
            EventCenter.Listen("weapon_upgrade", OnEventWeaponUpgrade);
            EventCenter.Listen("set_lock_mark", OnEventSetMark);
            EventCenter.Listen("laser_begin", OnEventSuperWeapon);
            EventCenter.Listen("nbomb_begin", OnEventSuperWeapon);
        }
        void OnDisable()
        {

            EventCenter.Ignore("player_fire", OnEventPlayerFire);
            EventCenter.Ignore("weapon_upgrade", OnEventWeaponUpgrade);
            EventCenter.Ignore("set_lock_mark", OnEventSetMark);
            EventCenter.Ignore("laser_begin", OnEventSuperWeapon);
            EventCenter.Ignore("nbomb_begin", OnEventSuperWeapon);
        }

        void OnEventPlayerFire(params object[] arr)
        {
            // The id goes through ToString and long.Parse, so boxed int and long ids compare the
            // same way. Shots from other players are ignored.
            if (long.Parse(arr[0].ToString()) != Me.userId)
            {
                return;
            }
            // Counting happens only while a tip is pending, and the lock tip wins when both are
            // pending. Example: with both flags set, shot 70 shows tips_lock and resets the count,
            // and the super tip then shows on shot 140.
            if (willTipsLock || willTipsSuperWeapon)
            {
                fireCount++;
                if (fireCount >= 70)
                {
                    if (willTipsLock)
                    {
                        willTipsLock = false;
                        fireCount = 0;
                        ShowTips("tips_lock", 5.0f);
                    }
                    else
                    {
                        ShowTips("tips_super", 3.0f);
                        willTipsSuperWeapon = false;
                        fireCount = 0;
                    }
                }
            }

        }

        void OnEventWeaponUpgrade(params object[] arr)
        {
            // arr[0] is the seat and arr[2] becomes the reward text; arr[1] is not read.
            if ((int)arr[0] == Game.seatId)
            {
                // Puts the panel in unlock mode by hiding the sprite tip and showing the unlock
                // group, the reverse of what ShowTips does.
                bg.SetActive(true);
                tips.gameObject.SetActive(false);
                unlock.SetActive(true);
                reward.text = arr[2].ToString();
                Play(2.0f);
            }
        }

        void OnEventSuperWeapon(params object[] arr)
        {
            if ((int)arr[0] == Game.seatId)
            {
                ShowTips("tips_bomb", 2.0f);
            }
        }

        void OnEventSetMark(params object[] arr)
        {
            // While auto lock is on, willTipsFire stays true, so the fire tip can still show on a
            // later event once auto lock is off.
            if (Wing.inst.autoLock)
            {
                return;
            }
            // Shows at most once per component, on the first set_lock_mark whose first argument is
            // 0.
            if (willTipsFire && (int)arr[0] == 0)
            {
                willTipsFire = false;
                ShowTips("tips_fire", 3.0f);
            }
        }

        void CheckBaggageItems()
        {
            //新用户提示
            BagItemInfo info = Bag.inst.GetItemInfoById(3101);
            // A missing item counts as zero, so the lock tip is pending only if the item exists
            // with a positive count.
            willTipsLock = info == null ? false : info.count > 0;
            // The super-weapon tip is considered only in rooms whose id is below this threshold;
            // elsewhere willTipsSuperWeapon stays false.
            if (Game.roomId < 280100000)
            {
                //超级武器提示
                BagItemInfo nbomb1 = Bag.inst.GetItemInfoById(3106);
                BagItemInfo nbomb2 = Bag.inst.GetItemInfoById(3107);
                BagItemInfo nbomb3 = Bag.inst.GetItemInfoById(3108);
                BagItemInfo nbomb4 = Bag.inst.GetItemInfoById(3109);
                BagItemInfo nbomb5 = Bag.inst.GetItemInfoById(3553);
                BagItemInfo nbomb6 = Bag.inst.GetItemInfoById(3110);
                BagItemInfo bomb = Bag.inst.GetItemInfoById(3126);
                // A positive count of any one of the seven items is enough.
                if ((nbomb1 != null && nbomb1.count > 0) || (nbomb2 != null && nbomb2.count > 0) || (nbomb3 != null && nbomb3.count > 0) || (nbomb4 != null && nbomb4.count > 0) || (nbomb5 != null && nbomb5.count > 0) || (nbomb6 != null && nbomb6.count > 0) || (bomb != null && bomb.count > 0))
                {
                    willTipsSuperWeapon = true;
                }
            }
        }

        void ShowTips(string spriteName, float delay)
        {
            // Hides unlock so a previous upgrade banner is not left showing under the tip.
            // SetNativeSize then resizes the image to the newly loaded sprite.
            bg.SetActive(true);
            unlock.SetActive(false);
            tips.gameObject.SetActive(true);
            tips.sprite = Asset.LoadSprite("atlas_game", spriteName);
            tips.SetNativeSize();
            Play(delay);
        }

        void Play(float delay)
        {
            Transform trans = bg.transform;
            // DOKill(false) stops any sequence still targeting bg without completing it, so its
            // hide callback never runs and a new tip restarts the slide instead of overlapping it.
            trans.DOKill(false);
            // SetTarget ties the sequence to trans, which is what lets the next Play's DOKill find
            // and stop it.
            var seq = DOTween.Sequence().SetTarget(trans);
            // The timeline jumps to x=-200, slides to 0 in 0.3s, waits for delay, slides to 200 in
            // 0.3s, then hides bg. With a delay of 3 the panel is active for about 3.6s.
            seq.Append(trans.DOLocalMoveX(-200.0f, 0.0f));
            seq.Append(trans.DOLocalMoveX(0.0f, 0.3f));
            seq.AppendInterval(delay);
            seq.Append(trans.DOLocalMoveX(200.0f, 0.3f));
            seq.AppendCallback(() =>
            {
                bg.SetActive(false);
            });
        }
    }
}
