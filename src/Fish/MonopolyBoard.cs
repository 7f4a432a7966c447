using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The chess on the dice board (under the Monopoly window): a move reply walks it cell by cell
    /// over the window's map to where it stops, and the rewards of the cells it stepped on are
    /// shown as it arrives.
    /// </summary>
    public class MonopolyBoard : MonoBehaviour
    {
        private const float StepTime = 0.3f;

        public Transform chess;

        void OnEnable()
        {
            EventCenter.Listen("MsgMonopolyMove", OnEventMove);
        }

        void OnDisable()
        {
            EventCenter.Ignore("MsgMonopolyMove", OnEventMove);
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
                steps.Add(GAction.MoveTo(StepTime, map.GetPt(index)));
            }
            steps.Add(GAction.CallFunc(() =>
            {
                foreach (List<MonoPolyRewardItem> rewards in msg.move_rewards)
                {
                    foreach (MonoPolyRewardItem reward in rewards)
                    {
                        EventCenter.Trigger(PropertyEvents.event_add_property, reward.evtId);
                    }
                }
            }));
            chess.gameObject.RunAction(GAction.Sequence(steps.ToArray()));
        }
    }
}
