using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The chess on the dice board (under the Monopoly window): it stands on its cell when the map
    /// comes, the throw asks the server to move it, and a move reply walks it cell by cell over the
    /// window's map to where it stops; the rewards of the cells it stepped on, then the mission
    /// prize, are shown as it arrives.
    /// </summary>
    public class MonopolyBoard : MonoBehaviour
    {
        private const float StepTime = 0.3f;
        //骰子道具
        private const int DiceItemId = 3564;

        public Transform chess;

        void OnEnable()
        {
            EventCenter.Listen("evt_monopoly_map", OnEventMap);
            EventCenter.Listen("MsgMonopolyMove", OnEventMove);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_monopoly_map", OnEventMap);
            EventCenter.Ignore("MsgMonopolyMove", OnEventMove);
        }

        //掷骰子
        public void OnBtnThrow()
        {
            if (HandlerPlayerProperty.inst.GetItemCount(DiceItemId) <= 0)
            {
                MessageTip.Inst.Show("骰子不足");
                return;
            }
            NetSender.SendFishMsg("game", "monopoly_move");
        }

        void OnEventMap(params object[] arr)
        {
            if (((MsgMonopolyMap)arr[0]).code == 0)
            {
                MonopolyMap map = GetComponentInParent<Monopoly>().map;
                chess.position = map.itemRoot.TransformPoint(map.GetPt(MonopolyData.chessIndex));
            }
        }

        void OnEventMove(params object[] arr)
        {
            MsgMonopolyMove msg = (MsgMonopolyMove)arr[0];
            if (msg.code != 0)
            {
                return;
            }
            MonopolyMap map = GetComponentInParent<Monopoly>().map;
            List<GAction> steps = new List<GAction>();
            foreach (int index in msg.move_list)
            {
                steps.Add(GAction.MoveTo(StepTime, map.itemRoot.TransformPoint(map.GetPt(index))));
            }
            steps.Add(GAction.CallFunc(() =>
            {
                foreach (List<MonoPolyRewardItem> rewards in msg.move_rewards)
                {
                    foreach (MonoPolyRewardItem reward in rewards)
                    {
                        EventCenter.Trigger(PropertyEvents.event_add_property, reward.evtId);
                    }
                    Monopoly.CheckRewardGangZhu(rewards);
                }
                foreach (MonoPolyRewardItem reward in msg.cur_mission_prize)
                {
                    EventCenter.Trigger(PropertyEvents.event_add_property, reward.evtId);
                }
            }));
            chess.gameObject.RunAction(GAction.Sequence(steps.ToArray()));
        }
    }
}
