// 核弹发射，爆炸特效
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Each seat's bomb has its own instance: the local seat arms a one-tap touch listener,
    /// nbomb_fire plays the flight and explosion, and only the shooter's client or its robot owner
    /// reports the fish hit.
    /// </summary>
    public class GameEffectNbomb : MonoBehaviour
    {
        private int seatId;

        public int skillId;

        private TouchListener listener;

        private int evtId;

        void OnEnable()
        {
            EventCenter.Listen("nbomb_fire", this.OnEventBombFire);
            EventCenter.Listen("nbomb_explode", this.OnEventBombExplode);
        }

        void OnDisable()
        {
            EventCenter.Ignore("nbomb_fire", this.OnEventBombFire);
            EventCenter.Ignore("nbomb_explode", this.OnEventBombExplode);

            TouchEngine.Remove(listener);
        }

        public void Init(int seatId, int skillId)
        {
            this.seatId = seatId;
            this.skillId = skillId;
            //只监听自己
            if (seatId == Game.seatId)
            {
                this.InitTouchListener();
            }
        }

        public void InitTouchListener()
        {
            listener = new TouchListener();
            listener.swallow = true;
            listener.onTouchBegin += this.OnTouchBegin;
            listener.onTouchEnd += this.OnTouchEnd;
            TouchEngine.Add(listener);
        }

        public bool OnTouchBegin(Vector2 ptUI)
        {
            //这里没有特别的判断条件
            return true;
        }

        /// <summary>
        /// Sends the target as a screen percentage and removes the listener, so one tap fires one
        /// bomb.
        /// </summary>
        public void OnTouchEnd(Vector2 ptUI)
        {
            Vector2 dstPos = Position.Value2PercentUI(ptUI);
            NetSender.NbombFire(skillId, dstPos);
            TouchEngine.Remove(listener);
        }

        /// <summary>
        /// arr[0] is a boxed int seat and arr[1] the target in UI percentages, converted back to
        /// this screen's UI coordinates.
        /// </summary>
        void OnEventBombFire(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != this.seatId)
                return;
            Vector2 ptUIPercent = (Vector2)arr[1];

            Vector2 ptUI = Position.Percent2ValueUI(ptUIPercent.x, ptUIPercent.y);

            // The effect plays for every seat, before the ownership checks below.
            this._FireNbombEffect(ptUI);

            if (Game.players.Get(seatId) == null)
                return;

            // Only the shooter's own client, or the client that RobotModel says owns the robot in
            // that seat, computes and sends the hits.
            if (!(seatId == Game.seatId || RobotModel.isMyRobot(seatId)))
                return;
            
            Vector2 dstPt = Position.UI2View(ptUI);
            // Uses the same 2.7-second delay as the screen shake in _FireNbombEffect, so hits are
            // gathered in view space when the screen shakes.
            this.gameObject
                .RunAction(GAction.Sequence(
                GAction.DelayTime(2.7f),
                GAction.CallFunc(() =>
                {
                    List<int> fishes = GameView.inst.GetFishesInRangeEvenly(dstPt, 3.5f, 0.3f); //算法部分
                    NetSender.NbombExplode(skillId, fishes, seatId);
                })
            ));
        }

        private void _FireNbombEffect(Vector2 dstPt)
        {
            GameObject node = Asset.LoadPrefab(transform, "effect", "e_hedan_super_fly", true);
            // If the flight prefab fails to load, the explosion, shake and sound are skipped as
            // well.
            if (node == null)
                return;

            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector2 batteryPosition = Position.GetBatteryPositionUI(relativeSeat);
            node.transform.localPosition = batteryPosition;
            // Seats above 2 get the flight effect turned 180 degrees.
            if (relativeSeat > 2)
                node.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

            GameObject nodeExplode = Asset.LoadPrefab(transform, "effect", "e_hedan_super_explode", true);
            if (nodeExplode == null)
                return;

            nodeExplode.transform.localPosition = dstPt;

            gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(2.7f),
                    GAction.CallFunc(() =>
                {
                    GameEffect.inst.ScreenShakeCustomize(1.5f, 0.1f);
                })));

            // 声音
            Audio.PlayEffect("effect_nbomb");
        }

        void OnEventBombExplode(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != this.seatId)
                return;
            // Parsing through ToString accepts a boxed int, a long or a numeric string alike.
            long gain = long.Parse(arr[1].ToString());

            // 没有炸死鱼的情况
            if (gain == 0)
            {
                // With no gain, only the local seat sees a message after 2 seconds, and no
                // property event is registered.
                gameObject.RunAction(GAction.Sequence(
                            GAction.DelayTime(2.0f),
                            GAction.CallFunc(() =>
                            {
                                if (seatId == Game.seatId)
                                {
                                    MessageBox.Inst.Show(Config.Str("string_meidazhao"));
                                }
                            }),
                            GAction.RemoveSelf())
                        );

                return;
            }

            if (seatId == Game.seatId)
            {
                // The event id is kept on the instance and read by the delayed BigWin call 3
                // seconds later.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10, gain, (int)EventConsume.SkillNbomb);
            }

            gameObject.RunAction(GAction.Sequence(
                            GAction.DelayTime(3.0f),
                            GAction.CallFunc(() =>
                            {
                                if (seatId == Game.seatId)
                                {
                                    GameEffect.inst.BigWin(gain,evtId);
                                }
                            }),
                            GAction.RemoveSelf())
                        );
        }
    }
}
