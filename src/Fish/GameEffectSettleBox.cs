/*
 * Keeps a static, process-wide set of pending settlement box ids and removes each id as its claim
 * request is sent. Boxes are queued with AddSettleBox; GetAllSettleBox claims the whole queue,
 * while an instance attached with Create claims its own box, and raises its property event, when
 * its GameObject is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectSettleBox : MonoBehaviour
    {
        //主键
        public int evtId;

        public int boxId;
        public static GameEffectSettleBox Create(GameObject obj, int boxId, int evtId)
        {
            GameEffectSettleBox effSettleBox = obj.AddComponent<GameEffectSettleBox>();
            effSettleBox.boxId = boxId;
            effSettleBox.evtId = evtId;
            return effSettleBox;
        }

        static HashSet<int> boxIdSet = new HashSet<int>();

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        //加入列表
        public static void AddSettleBox(int boxId)
        {
            // Ids of zero or below are ignored; the set drops duplicates.
            if (boxId > 0)
            {
                boxIdSet.Add(boxId);
            }
        }
        //统一领奖逻辑处理
        public static void GetAllSettleBox()
        {
            foreach (int boxId in boxIdSet)
            {
                NetSender.GetSettleBox(boxId);
            }
            boxIdSet.Clear();
        }

        //领取单个容器
        public static void GetSettleBox(int boxId, int evtId)
        {
            if (evtId > 0)
            {
                EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
            }
            // Claims only a box still queued, so one already sent by GetAllSettleBox is not
            // claimed again.
            if (boxId > 0 && boxIdSet.Contains(boxId))
            {
                boxIdSet.Remove(boxId);
                NetSender.GetSettleBox(boxId);
            }
        }
        //视图被删掉时，领奖
        private void OnDestroy()
        {
            GetSettleBox(boxId, evtId);
        }
    }
}
