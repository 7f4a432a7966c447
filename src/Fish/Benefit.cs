/*
 * Tracks the bankruptcy subsidy (alms) for the local player. Server messages set isBankrupt and
 * bankRuptType, which tell whether the player has used up all claims, can claim now or must wait.
 * A wait starts a countdown timer that works out the remaining seconds from an end tick and
 * switches to claimable when it runs out. "show_alms" and "get_alms_success" tell the UI when to
 * react.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json.Linq;
using Random = UnityEngine.Random;
namespace  Fish
{
    public class Benefit
    {
        public static Benefit inst = new Benefit();
        public static bool isBankrupt = false;
        public static bool isShowFireTip = false;
        public static BankRuptType bankRuptType;

        public int startTime = 0;
        public int getAlmsLeftTime = 0;
        public long endTick = 0;
        public bool isCanGetSubsidyNow = false;
        public int leftTimes = 0;
        public int sendChips = 0;

        public enum BankRuptType
        {
            USEUP, //用光了
            RECEIVED, //可以领
            WAITING //等待
        }

        /// <summary>
        /// Clears bankruptcy and stops any running countdown when gold changes.
        /// </summary>
        public void SetGoldInfoChange()
        {
            isBankrupt = false;
            Timers.inst.Remove(CountDownTime);
        }

        //用光补助金次数
        public void HandleBenefitUseUpMsg(MsgBenefitsUseUp msg)
        {
            isBankrupt = true;
            bankRuptType = BankRuptType.USEUP;
            isShowFireTip = false;
            EventCenter.Trigger("show_alms");
        }

        public void HandleBenefitCountDownMsg(MsgBenefitsCountDown msg)
        {
            if (msg.userId == Me.userId)
            {
                isBankrupt = true;
                isShowFireTip = false;
                this.getAlmsLeftTime = msg.cdLeftTime;
                // Ticks are treated as milliseconds, so a 30-second wait gives an end tick 30000
                // after now. Later ticks compute the remaining time from this value, not by
                // subtracting one each second.
                endTick = Utils.Tick + getAlmsLeftTime * 1000;
                if (getAlmsLeftTime > 0)
                {
                    // The countdown is registered only for a positive wait. A wait of zero or less
                    // goes straight to RECEIVED below.
                    Timers.inst.Add(1, 0, CountDownTime);
                }

                sendChips = msg.gainChips;
                leftTimes = msg.leftTimes;
                isCanGetSubsidyNow = getAlmsLeftTime <= 0;
                if (isCanGetSubsidyNow)
                {
                    bankRuptType = BankRuptType.RECEIVED;
                }
                else
                {
                    bankRuptType = BankRuptType.WAITING;
                }
                EventCenter.Trigger("show_alms");
            }
        }

        public void HandleBenefitYestodayMsg(MsgBenefitsYesterday msg)
        {
            if (msg.userId == Me.userId)
            {
                HandlerPlayerProperty.inst.AddGold(msg.chip);
                MessageBox.Inst.Show(Config.Str("string_zuoribuchangjinyilingqu"));
            }
        }

        public void HandleBenefitGetMsg(MsgBenefitsGet msg)
        {
            if (msg.reason == 0)
            {
                if (msg.userId == Me.userId)
                {
                    isBankrupt = false;
                    isCanGetSubsidyNow = false;
                    startTime = 0;
                    getAlmsLeftTime = -1;
                    // Gold is added and the quick-start box is shown only outside a room. Inside a
                    // room only the event is raised.
                    if (Game.roomId <= 0)
                    {
                        MessageBox.Inst.Show(QuickStart, string.Format(Config.Str("string_gongxi"), msg.chip));
                        HandlerPlayerProperty.inst.AddGold(msg.chip);
                    }

                    // 补助金领取成功
                    EventCenter.Trigger("get_alms_success", msg.userId, msg.chip);
                }
            }
        }

        /// <summary>
        /// No user check is made here. Zero or fewer remaining claims marks the player as bankrupt
        /// with none left.
        /// </summary>
        public void HandleBenefitTimesLeftMsg(MsgBenefitsLeftTime msg)
        {
            leftTimes = msg.left;
            if (leftTimes <= 0)
            {
                isBankrupt = true;
                isShowFireTip = false;
                bankRuptType = BankRuptType.USEUP;
            }
        }

        private void QuickStart()
        {
            Logic.EnterRoom(0, false);
        }

        private void CountDownTime(object param)
        {
            if (getAlmsLeftTime > 0)
            {
                // The cast applies before the division, so 500 ms left gives 0. The next tick then
                // takes the else branch, marks the subsidy claimable and removes the timer.
                getAlmsLeftTime = (int) (endTick - Utils.Tick) / 1000;
            }
            else
            {
                bankRuptType = BankRuptType.RECEIVED;
                isCanGetSubsidyNow = true;
                Timers.inst.Remove(CountDownTime);
            }
        }
    }
}
