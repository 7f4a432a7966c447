/*
 * Holds the shared state of the Ballinko game in one static instance, inst. The state covers
 * bucket lists and game types for the Normal and Pro variants, the C ball's paths, rewards and
 * start and end positions, purchase data, hit counts with their maximums, and the A and B rewards.
 * Other classes read and write these public fields directly. The ball views, for example, compare
 * a hit count with ballAMaxHit or ballBMaxHit to decide when their progress tips hide.
 */
using System.Collections.Generic;
using UnityEngine;



using UnityEngine.UI;

using Newtonsoft.Json;

using Newtonsoft.Json.Linq;


namespace Fish
{
    public class Ballinko
    {
        public enum BallinkoType
        {
            Normal,
            Pro
        }


        public List<long> buckets = new List<long>();
        /// <summary>
        /// -1 is the value set at construction and again by Release, for both gameType and
        /// gameTypePro.
        /// </summary>
        public int gameType = -1;
        public List<long> bucketsPro = new List<long>();
        public int gameTypePro = -1;

        public List<byte[]> ballCPath = new List<byte[]>();
        public List<long> ballCReward = new List<long>();
        public List<int> ballCStart = new List<int>();
        public List<int> ballCEnd = new List<int>();

        /// <summary>
        /// Release clears this instance in place, so every reader of inst keeps the same object.
        /// </summary>
        public static Ballinko inst = new Ballinko();

        //Ballinko
        public bool isSocketReconnect;
        public int remain_buy_count;
        public BallinkoType ballinkoType;
        public int buyCount;
        public int ballNum;
        public long chipNum;
        public long rewardChip;
        public int beginBucket;
        public int endBucket;

        public int ballNumPro;
        public long chipNumPro;
        public long rewardChipPro;
        public int beginBucketPro;
        public int endBucketPro;

        public int lastAHit;
        public int lastBHit;
        public int lastCHit;

        public List<MsgCommonItem> itemListA;
        public List<MsgCommonItem> itemListB;

        public int proPrice;
        public string proProductId;

        public int ballAHit;
        public int ballBHit;
        public int ballCHit;
        public int ballAMaxHit;
        public int ballBMaxHit;
        public int ballCMaxHit;
        public MsgCommonItem rewardA;
        public MsgCommonItem rewardB;
        public int rewardC;

        public bool isRewardA;
        public bool isRewardB;


        /// <summary>
        /// Clears the lists, resets both game types to -1, zeroes the hit counts and their
        /// maximums, and drops the A and B rewards. Fields such as chipNum, ballNum, the bucket
        /// indices, rewardC, proPrice and the last-hit values keep their values.
        /// </summary>
        public void Release()
        {
            gameType = -1;
            if (buckets != null)
                buckets.Clear();

            if (bucketsPro != null)
                bucketsPro.Clear();
            if (ballCPath != null)
                ballCPath.Clear();
            if (ballCReward != null)
                ballCReward.Clear();
            if (ballCStart != null)
                ballCStart.Clear();
            if (ballCEnd != null)
                ballCEnd.Clear();
            if (itemListA != null)
                itemListA.Clear();
            if (itemListB != null)
                itemListB.Clear();

            gameTypePro = -1;

            ballAHit = 0;
            ballBHit = 0;
            ballCHit = 0;
            ballAMaxHit = 0;
            ballBMaxHit = 0;
            ballCMaxHit = 0;
            rewardA = null;
            rewardB = null;
            isRewardA = false;
            isRewardB = false;
        }
    }
}
