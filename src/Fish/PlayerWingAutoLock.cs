/*
 * Picks a fish for this seat's auto-lock and announces it. While the component is enabled it
 * listens for "set_lock_mark"; an event whose first argument is 0 schedules a pick 0.1 s later.
 * Any pick already pending is dropped, so a burst of events leads to one pick. The pick does
 * nothing unless Wing.inst.autoLock is set. It looks first for a fish on screen whose resource id
 * is in treasureTarget, then in matchTarget, and otherwise takes the highest-scoring fish. It then
 * triggers "auto_lock_fish" with the fish id and seatId, and tries again after 1 s when no fish
 * was found.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Fish{
    public class PlayerWingAutoLock : MonoBehaviour{
        int seatId;
        void Start()
        {
            seatId = Game.seatId;
        }

        void OnEnable()
        {
            EventCenter.Listen("set_lock_mark", OnEventAutoLock);
        }

        void OnDisable()
        {
            EventCenter.Ignore("set_lock_mark", OnEventAutoLock);
        }

        void OnEventAutoLock(params object[] arr)
        {
            // Only a first argument equal to 0 starts a pick; arr[0] must be a boxed int or the
            // cast throws.
            if ((int)arr[0] == 0)
            {
                // Cancelling by method name also drops the 1 s retry queued at the end of
                // _OnEventAutoLock, so only one pick is ever pending.
                CancelInvoke("_OnEventAutoLock");
                Invoke("_OnEventAutoLock", 0.1f);
            }
        }

        void _OnEventAutoLock()
        {
            if (!Wing.inst.autoLock)
            {
                return;
            }
            List<FishNode> fishes = GameView.inst.GetFishesInScreen();
            List<int> fishIds = new List<int>();
            List<int> fishResIds = new List<int>();
            List<int> fishScores = new List<int>();
            foreach (var fish in fishes)
            {
                fishIds.Add(fish.fishId);
                fishResIds.Add(fish.fishResId);
                fishScores.Add(Config.GetFish(fish.fishResId).score);
            }

            int targetFishId = 0;
            List<int> fishTargets = null;
            // The treasure list has priority; matchTarget is consulted only when treasureTarget is
            // empty, never both.
            if (treasureTarget.Count > 0)
            {
                fishTargets = treasureTarget;
            }
            else if(matchTarget.Count > 0)
            {
                fishTargets = matchTarget;
            }
            //先锁定藏宝图和比赛鱼
            if (fishTargets != null)
            {
                // List order sets priority: the first listed resource id found on screen wins, and
                // among fish sharing it the earliest in the screen list is used.
                for (int i = 0; i < fishTargets.Count; i++)
                {
                    var index = fishResIds.IndexOf(fishTargets[i]);
                    if (index != -1)
                    {
                        targetFishId = fishIds[index];
                        break;
                    }
                }
            }
           

            //没有找到就锁定最贵的鱼
            if (targetFishId == 0)
            {
                int maxScore = -1;
                // Strict > keeps the earlier fish on ties: scores 50, 80, 80 lock the second fish.
                for (int i = 0, ii = fishResIds.Count; i < ii; ++i)
                {
                    var fishScore = fishScores[i];
                    if (fishScore > maxScore)
                    {
                        maxScore = fishScore;
                        targetFishId = fishIds[i];
                    }
                }
            }

            // Also fires with id 0 when the screen has no fish.
            EventCenter.Trigger("auto_lock_fish", targetFishId, seatId);

            //没找到,1秒后重试
            if (targetFishId == 0)
            {
                Invoke("_OnEventAutoLock", 1f);
            }
        }
        List<int> treasureTarget = new List<int>();
        List<int> matchTarget = new List<int>();
    }
}
