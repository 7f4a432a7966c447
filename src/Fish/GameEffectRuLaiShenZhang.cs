/*
 * Runs one seat's multi-round palm attack. Init takes the fish's view, reparents it and starts a
 * chain of GAction sequences whose length depends on round. Each step loads hand effects, scatters
 * fake coins and finally sends a fire request. rulaishenzhang_burst events for the matching seat
 * kill the listed fish. Alongside the attack, a score panel rolls the total gain up in round
 * steps, driven from Update through DealScoreText and _NumberTextRollingEnd. EndEffect waits 9 s,
 * reports the end for the local seat, clears Game.isBossEvent and runs RemoveSelf.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectRuLaiShenZhang : MonoBehaviour
    {
        /// <summary>
        /// Seat that owns this attack. Events for other seats are ignored, and only the local seat
        /// or its robot sends the fire request.
        /// </summary>
        private int seatId;

        private int fishId;
        private int relativeSeat;

        /// <summary>
        /// Total chip won, fixed at Init; the rolling score always ends on exactly this value.
        /// </summary>
        private int gain = 0;
        /// <summary>
        /// Handed back with event_add_property when the local seat's effect ends.
        /// </summary>
        private int evtId = 0;
        private int fishResId = 0;

        /// <summary>
        /// Number of palm steps. It picks the branch of the effect chain and sets how many rolling
        /// steps the score takes. It indexes six-slot arrays and divides gain, so it must lie in 1
        /// to 5.
        /// </summary>
        int round;

        public GameObject fishObj;
        FishView1409 fishView;
        GameObject titlePanel;
        GameEffectBossPanelRoundGain RollingNumberGo;

        public Animator fishAnimator;
        /// <summary>
        /// Animator inside the hand prefab. It is set in PlayEffect0102 or PlayEffect0102End and
        /// reused by every later step, so one of those must run first.
        /// </summary>
        public Animator effectAnimator;
        Vector2 firePos;

        //BOSS觉醒遮罩
        protected GameObject awakeMaskGo;

        protected GameObject saoguang;

        protected GameObject handPrefab;
        bool isRobot;
        /// <summary>
        /// True while a score step is animating; DealScoreText does nothing while it is false.
        /// </summary>
        bool isRolling;

        TextMesh gainText;
        /// <summary>
        /// Child named mask under the title panel. It is hidden at load and shown when rolling
        /// starts.
        /// </summary>
        GameObject gainTextMask;

        /// <summary>
        /// Fixed 3 s divisor for the lerp. Steps with a shorter rolling time snap to their target
        /// when they end; a 0.6 s step, for example, gets only 20% of the way before the snap.
        /// </summary>
        float rollingTimer = 3f;
        /// <summary>
        /// Seconds spent in the current rolling step, reset to 0 at the end of each step.
        /// </summary>
        float timer = 0f;

        /// <summary>
        /// Running score targets: slot 0 is 0, and slot i is the total after i steps.
        /// </summary>
        int[] gains = new int[6];
        int tailUnit;                                                   //获取尾巴后的位数

        float[] textScaleTime = new float[6];                           //得到某个值的时候文本需要播放的缩放时间
        float[] textRollingTime = new float[6];                         //得到某个值的时候持续滚动值时间
        /// <summary>
        /// Index of the rolling step in progress. It starts at 0 and is raised before each step, so
        /// the first step lerps from gains[0] to gains[1].
        /// </summary>
        int rollingStep = 0;
        /// <summary>
        /// The listeners exist only while the object is enabled, so disabling it stops burst
        /// handling.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("rulaishenzhang_burst", OnEventRuLaiShenZhangFire);

            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("rulaishenzhang_burst", OnEventRuLaiShenZhangFire);

            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }
        /// <summary>
        /// Must be called once after creation, because it fills the state that every other method
        /// reads. If the fish view is missing, nothing else starts and no ending branch ever runs.
        /// </summary>
        public void Init(int seatId, int fishId, int rounds, int chip, int evtId)
        {
            this.seatId = seatId;
            this.fishId = fishId;
            this.evtId = evtId;
            gain = chip;

            isRobot = RobotModel.isMyRobot(seatId);

            relativeSeat = Position.GetRelativeSeat(seatId);
            firePos = Position.GetFirePositionUI(relativeSeat);
            firePos.y += relativeSeat > 2 ? -200 : 200;
            round = rounds;

            // The fish with this id must be a FishView1409, as the cast requires.
            fishView = (FishView1409)GameView.inst.GetFishByFishId(fishId);
            if (fishView == null)
            {
                return;
            }
            fishObj = fishView.gameObject;
            fishResId = fishView.fishResId;

            if (fishObj == null)
            {
                return;
            }
            InitEffect();
            InitTitlePanel();

            fishAnimator = fishView.animatorBone;
            fishObj.transform.SetParent(transform, true);
            fishView.animatorBone.enabled = true;

            InitGainNumber();

            Audio.PlayEffect("boss_1409_attack_normal");
        }
        void InitGainNumber()
        {
            // With gain 1234567 (7 digits), tailUnit is 10^3 = 1000, and the rolled values show
            // as 1234000 and so on. Values of 4 digits or fewer roll in steps of 1.
            int digits = gain.ToString().Length;
            if (digits > 4)
            {
                tailUnit = (int)Mathf.Pow(10, digits - 4);
            }
            else
            {
                tailUnit = 1;
            }
            gains[0] = 0;
            for (int i = 1; i < 6; i++)
            {
                // Integer shares: gain 1000 over 3 rounds gives 0, 333, 666, 999 and so on, then
                // gains[3] is overwritten with 1000 so the last step lands on the exact total.
                // Slots past round are never read.
                gains[i] = gain / round * i;
            }
            gains[round] = gain;

            for (int i = 0; i < 6; i++)
            {
                textScaleTime[i] = 0.5f;
            }
            // The final step gets a longer 1.5 s shrink after its pop. textRollingTime[round]
            // likewise becomes 3 s, so the last count runs the full lerp.
            textScaleTime[round] = 1.5f;


            textRollingTime[0] = 0.6f;
            textRollingTime[1] = 0.6f;
            textRollingTime[2] = 1.56f;
            textRollingTime[3] = 1.36f;
            textRollingTime[4] = 1.5f;
            textRollingTime[5] = 3.0f;
            textRollingTime[round] = 3.0f;
        }

        void InitEffect()
        {

            // Scales the fish to 140 in 0.1 s and eases it to the centre over 2 s. It then turns
            // on saoguang and switches the fish's animations, and 2.8 s later starts the hand:
            // round 2 goes straight to its ending variant, every other round to PlayEffect0102.
            fishObj.RunAction(GAction.Sequence(
                    GAction.CallFunc(delegate
                    {
                    }),
                    GAction.ScaleTo(0.1f, 140, 140, 140),
                    GAction.Spawn(GAction.MoveTo(2.0f, Vector2.zero).Ease(EaseType.CubicOut)),
                    GAction.CallFunc(delegate
                    {
                        fishView.saoguang.SetActive(true);
                        fishView.animatorBone.CrossFade("fankai", 0.3f);
                        fishView.animatorBone.Play("1409_suofang", 1);
                    }),
                    GAction.DelayTime(2.8f),  //开场动画第3s放大之后就播特效1
                    GAction.CallFunc(delegate
                    {
                        if (round == 2)
                        {
                            PlayEffect0102End();
                        }
                        else
                        {
                            PlayEffect0102();
                        }
                    })
                ));
        }
        private void OnEventRuLaiShenZhangFire(params object[] arr)
        {
            // Payload layout: arr[0] maps fish id to gold, arr[1] is the seat and arr[3] is the
            // weapon id.
            int seatId = (int)arr[1];
            if (seatId != this.seatId)
            {
                return;
            }
            Dictionary<int, long> attackTargetData = (Dictionary<int, long>)arr[0];
            int weaponId = (int)arr[3];
            foreach (var item in attackTargetData)
            {
                int fId = item.Key;
                long fGold = item.Value;

                // In round 5, each kill waits in proportion to the fish's distance from the
                // centre, 2 s per 568 units, so a fish 284 units away dies after 1 s. Other rounds
                // kill at once.
                if (round == 5)
                {
                    Vector2 killedFishPos = GameView.inst.GetFishPosUI(fId);
                    float timeForKilledFishOnPath = 2.0f / 568f * Vector2.Distance(killedFishPos, Vector2.zero);

                    gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(timeForKilledFishOnPath),
                    GAction.CallFunc(delegate
                    {
                        EventCenter.Trigger("inner_skill_explode_fish", new object[] { 5, seatId, 0, fId, fGold, 1.6f, weaponId, false, this.fishId });  //爆炸技能杀死鱼
                        GameView.inst.FishDie(fId, FishDieBlendsReason.KILL, seatId);
                    })));
                }
                else
                {
                    EventCenter.Trigger("inner_skill_explode_fish", new object[] { 5, seatId, 0, fId, fGold, 1.6f, weaponId, false, this.fishId });  //爆炸技能杀死鱼
                    GameView.inst.FishDie(fId, FishDieBlendsReason.KILL, seatId);
                }
            }
        }

        /// <summary>
        /// Hand branch for every round except 2. It loads the hand and first effect, destroys the
        /// boss fish, sprays two coin bursts, then charges. After another 1.1 s, rounds up to 3
        /// finish with PlayEffect03End and higher rounds continue to PlayEffect03.
        /// </summary>
        void PlayEffect0102()
        {
            gameObject.RunAction(GAction.Sequence(
                       GAction.CallFunc(delegate
                       {
                           handPrefab = Asset.LoadPrefab(transform, "effect", "rlsz_new_moxingdh");
                           effectAnimator = handPrefab.GetComponentInChildren<Animator>();
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_12");
                           effectAnimator.Play("12xiaoshi");

                           Destroy(fishObj);
                       }),
                       GAction.DelayTime(0.3f),
                       GAction.CallFunc(delegate
                       {
                           GameEffectFakeCoin.Inst().PlayFishPos(seatId, 5, 2.5f);
                       }),
                       GAction.DelayTime(1.1f),
                       GAction.CallFunc(delegate
                       {
                           GameEffectFakeCoin.Inst().PlayFishPos(seatId, 8, 2.5f);
                       }),

                       GAction.DelayTime(0.96f),    //手印型成后进入蓄力等待状态
                       GAction.CallFunc(delegate
                       {
                           effectAnimator.Play("rlsz_xuli");
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");

                           Audio.PlayEffect("boss_1409_attack_sp");
                       })
                       ,

                       GAction.DelayTime(1.1f),
                       GAction.CallFunc(delegate
                       {
                           if (round <= 3)
                           {
                               PlayEffect03End();
                           }
                           else
                           {
                               PlayEffect03();
                           }

                       })
                   )
            );

            // This separate sequence starts the first score step and shows the mask 0.7 s in,
            // independent of the hand timing.
            gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(0.7f),
                    GAction.CallFunc(delegate
                    {
                        StartNumberRolling();
                        if (gainTextMask != null)
                        {
                            gainTextMask.SetActive(true);
                        }
                    })
                )
            );
        }
        /// <summary>
        /// Ending used when round is 2: one coin burst, the fire request 1.4 s in, and EndEffect 2
        /// s after that.
        /// </summary>
        void PlayEffect0102End()
        {
            gameObject.RunAction(GAction.Sequence(
                       GAction.CallFunc(delegate
                       {
                           handPrefab = Asset.LoadPrefab(transform, "effect", "rlsz_new_moxingdh");
                           effectAnimator = handPrefab.GetComponentInChildren<Animator>();
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_12");
                           effectAnimator.Play("12buxiaoshi");

                           Destroy(fishObj);
                       }),
                       GAction.DelayTime(0.3f),
                       GAction.CallFunc(delegate
                       {
                           GameEffectFakeCoin.Inst().PlayFishPos(seatId, 8, 2.5f);
                       }),
                       GAction.DelayTime(1.1f),    //手印型成后进入蓄力等待状态
                       GAction.CallFunc(delegate { _SendRuLaiShenZhangFire(); }),

                       GAction.DelayTime(2f),

                        GAction.CallFunc(delegate
                        {
                            EndEffect();
                        })
                   )
            );

            gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(0.7f),
                    GAction.CallFunc(delegate
                    {
                        StartNumberRolling();
                        if (gainTextMask != null)
                        {
                            gainTextMask.SetActive(true);
                        }
                    })
                )
            );
        }
        /// <summary>
        /// Third hit for rounds 4 and 5. It plays coins and the hit effect and charges at 0.76 s;
        /// 1.1 s later it goes to PlayEffect04End for round 4 or PlayEffect04 for round 5.
        /// </summary>
        void PlayEffect03()
        {
            gameObject.RunAction(GAction.Sequence(
                      GAction.CallFunc(delegate
                      {
                           effectAnimator.Play("345buxiaoshi");
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_3hit");
                           GameEffectFakeCoin.Inst().PlayFishPos(seatId, 10, 2f);
                      }),
                      GAction.DelayTime(0.1f),
                      GAction.CallFunc(delegate
                      {
                      }),
                      GAction.DelayTime(0.66f),    //手印型成后进入蓄力等待状态
                       GAction.CallFunc(delegate
                       {
                           effectAnimator.Play("rlsz_xuli");
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");

                           Audio.PlayEffect("boss_1409_attack_sp");
                       }),

                      GAction.DelayTime(1.1f),

                      GAction.CallFunc(delegate
                      {
                          if (round == 4)
                          {
                              PlayEffect04End();
                          }
                          else
                          {
                              PlayEffect04();
                          }
                      }))
            );
        }
        /// <summary>
        /// Ending for rounds 1 and 3: the fire request goes out 0.1 s after the hit, and EndEffect
        /// follows 2 s later.
        /// </summary>
        void PlayEffect03End()
        {
            gameObject.RunAction(GAction.Sequence(
                       GAction.CallFunc(delegate
                       {
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_3hit");
                           effectAnimator.Play("345xiaoshi");
                       }),

                     GAction.DelayTime(0.1f),

                     GAction.CallFunc(delegate{ _SendRuLaiShenZhangFire();}),

                       GAction.DelayTime(2f),

                        GAction.CallFunc(delegate
                        {
                            EndEffect();
                        })
                   )
            );
        }
        /// <summary>
        /// Fourth hit, reached only in round 5. It plays hit effects and coins and charges at 0.9
        /// s, then PlayEffect05 follows after another 1.1 s.
        /// </summary>
        void PlayEffect04()
        {
            gameObject.RunAction(GAction.Sequence(
                       GAction.CallFunc(delegate
                     {
                         effectAnimator.Play("345buxiaoshi");

                         Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");

                         Asset.LoadPrefab(transform, "effect", "rlsz_new_4xiaoshouzhang");

                         GameEffectFakeCoin.Inst().PlayFishPos(seatId, 10, 2f);
                     }),
                      GAction.DelayTime(0.1f),
                      GAction.CallFunc(delegate
                      {
                      }),

                       GAction.DelayTime(0.8f),    //手印型成后进入蓄力等待状态
                       GAction.CallFunc(delegate
                       {
                           effectAnimator.Play("rlsz_xuli");
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_xuli");

                           Audio.PlayEffect("boss_1409_attack_sp");
                       }),

                       GAction.DelayTime(1.1f),

                       GAction.CallFunc(delegate
                       {
                           PlayEffect05();
                       })
               ));
        }
        /// <summary>
        /// Ending for round 4, with the same 0.1 s fire and 2 s wait before EndEffect.
        /// </summary>
        void PlayEffect04End()
        {
            gameObject.RunAction(GAction.Sequence(
                        GAction.CallFunc(delegate
                        {
                            Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");

                            Asset.LoadPrefab(transform, "effect", "rlsz_new_4xiaoshouzhang");

                            effectAnimator.Play("345xiaoshi");
                        }),
                     GAction.DelayTime(0.1f),
                      GAction.CallFunc(delegate{ _SendRuLaiShenZhangFire();}),

                       GAction.DelayTime(2f),

                        GAction.CallFunc(delegate
                        {
                            EndEffect();
                        })
                   )
            );
        }
        /// <summary>
        /// Last hit of round 5. It ends with the fire request and EndEffect, like the other
        /// endings.
        /// </summary>
        void PlayEffect05()
        {
            gameObject.RunAction(GAction.Sequence(//手印聚集成型
                       GAction.CallFunc(delegate
                       {
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_45hit");
                           Asset.LoadPrefab(transform, "effect", "rlsz_new_10xiaoshouzhang");

                           effectAnimator.Play("345xiaoshi");
                       }),

                     GAction.DelayTime(0.1f),

                      GAction.CallFunc(delegate{ _SendRuLaiShenZhangFire();}),

                           GAction.DelayTime(2f),

                        GAction.CallFunc(delegate
                        {
                            EndEffect();
                        })
               ));
        }


        /// <summary>
        /// Each call starts the next score step, and DealScoreText picks it up on the following
        /// Update.
        /// </summary>
        void StartNumberRolling()
        {
            isRolling = true;
            rollingStep++;
        }
        /// <summary>
        /// Every ending branch calls this once. After 9 s, only the owning client reports the
        /// property gain and boss_end, while each instance clears Game.isBossEvent before
        /// RemoveSelf runs.
        /// </summary>
        void EndEffect()
        {
            gainText.gameObject.SetActive(true);
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(9),
                GAction.CallFunc(delegate
                {
                    if (seatId == Game.seatId)
                    {
                        EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                        EventCenter.Trigger("boss_end", fishId, fishResId); //结束
                    }
                    Game.isBossEvent = false;
                }),
                GAction.RemoveSelf()
                )
            );
        }
        void _SendRuLaiShenZhangFire()
        {
            // For other players' attacks this client only plays the visuals. The request comes
            // only from the owner's client or from that client's own robot.
            if (seatId != Game.seatId && !RobotModel.isMyRobot(seatId))
            {
                return;
            }
            // Collects fish around the screen centre and sends their ids, with the seat, to the
            // server.
            List<int> fishIdList = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10);
            NetSender.RuLaiShenZhangFire(fishIdList, seatId);
        }
        private void OnEventPlayerLeave(params object[] arr)
        {
            int leavingSeatId = (int)arr[1];
            if (leavingSeatId != seatId)
            {
                return;
            }
        }

        /// <summary>
        /// Loads panel_&lt;fishResId&gt;, moves it to the boss score position on the UI layer and
        /// fades it in from hidden. If the panel is missing, gainText stays unset.
        /// </summary>
        void InitTitlePanel()
        {
            titlePanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishResId);
            if (titlePanel == null)
            {
                return;
            }
            titlePanel.transform.localPosition = Position.GetBossScorePanelPositionUI();
            foreach (Transform item in titlePanel.GetComponentsInChildren<Transform>())
            {
                item.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            titlePanel.SetActive(false);

            titlePanel.RunAction(GAction.Sequence(GAction.BlendTo(0, 0),
            GAction.Show(),
            GAction.BlendTo(1, 1)));

            titlePanel.transform.SetAsFirstSibling();
            // Passing true lets an inactive TextMesh be found; EndEffect activates it later.
            gainText = titlePanel.GetComponentInChildren<TextMesh>(true);
            gainTextMask = titlePanel.transform.Find("mask").gameObject;
            if (gainTextMask == null)
            {
                return;
            }
            gainTextMask.SetActive(false);
        }
        protected void _PanelRecovery()
        {
            // Sends the panel back toward the owner's seat, 180 units above or below it depending
            // on the seat side and 300 lower on z. It moves over 2 s after a 1 s wait.
            int seat = Position.GetRelativeSeat(seatId);
            Vector3 titlePanelOriPosition = Position.GetSeatPositionUI(seat);
            titlePanelOriPosition.y += seat > 2 ? (-180) : 180;
            titlePanelOriPosition.z = titlePanelOriPosition.z + (-300);

            titlePanel.RunAction(GAction.Sequence(GAction.DelayTime(1), GAction.MoveTo(2.0f, titlePanelOriPosition).Ease(EaseType.CubicOut)));
        }
        void Update()
        {
            DealScoreText();
        }

        public void _NumberTextRollingEnd()
        {
            // While steps remain, the text pops and the next step starts after textScaleTime. On
            // the last step there is a bigger pop and a 1.5 s hold, then the panel returns to the
            // seat.
            if (rollingStep < round)
            {
                gainText.gameObject.RunAction
                (GAction.Sequence
                (
                GAction.ScaleBy(0f, 1.5f, 1.5f),
                GAction.ScaleBy(textScaleTime[rollingStep], 0.66f, 0.66f),
                GAction.CallFunc(delegate
                {
                    StartNumberRolling();
                })                               //继续播动数
                )
                );
            }
            else
            {
                gainText.gameObject.RunAction
                (GAction.Sequence
                (

                GAction.ScaleBy(0f, 2f, 2f),
                GAction.ScaleBy(textScaleTime[rollingStep], 0.5f, 0.5f),
                GAction.DelayTime(1.5f),
                GAction.CallFunc(delegate
                {
                    _PanelRecovery();
                })
                )
                );
            }
        }
        void DealScoreText()
        {
            if (!isRolling)
            {
                return;
            }
            // At the end of each step the exact target replaces the lerped value, so truncation
            // and the short timings never leave the shown total off.
            if (timer >= textRollingTime[rollingStep])                          //一段滚动结束后修正数值，置滚动与时间
            {
                gainText.text = Utils.GetGainNumberString(gains[rollingStep]);
                isRolling = false;
                timer = 0f;
                _NumberTextRollingEnd();
                //文本的滚动和面板的放大缩小滚动都放在这里执行
                return;
            }
            timer += Time.deltaTime;

            float percent = timer / rollingTimer;
            // Mathf.Lerp clamps percent at 1, then the value is truncated down to a multiple of
            // tailUnit.
            int shownGain = (int)Mathf.Lerp(gains[rollingStep - 1], gains[rollingStep], percent) / tailUnit * tailUnit;
            gainText.text = Utils.GetGainNumberString(shownGain);
        }
        /// <summary>
        /// 播放BOSS觉醒消失特效
        /// </summary>
        protected void DisPlayAwakeEffect()
        {
            //BOSS觉醒遮罩消失
            if (awakeMaskGo == null)
            {
                return;
            }
            // Plays the mask's disappear state and destroys the mask 1 s later, so the state has
            // time to show.
            awakeMaskGo.GetComponent<Animator>().Play("boss_awake_mask_disappare");
            Destroy(awakeMaskGo, 1f);
        }
    }

}
