/*
 * Runs a battle-style death sequence for boss 1538. After death, the fish view is frozen, then
 * reparented and scaled up, and two panels plus a black mask appear. A two-Animator model and a VS
 * banner follow, then rounds of attack animations. Each round runs _ModelEffect, whose call to
 * OnModelEffectFinish schedules, 6 s later, another round, the extended awake round or the ending
 * round. Round results arrive through OnEventBossRound, which starts a rolling number on the
 * round-gain panel and on the score panel. Update then animates the score text from preGain toward
 * gain over floatNumberTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1538 : GameEffectBossBase
    {
        /// <summary>
        /// Set by InitEffect to the first and second Animator under the loaded model; each round
        /// plays the same state on both.
        /// </summary>
        Animator effectAnimator_jianmo;
        Animator effectAnimator_denglongyu;
        GameObject modelPrefab;
        GameObject effectGoPrefab;
        GameObject blackMaskGo;
        //最后的结算载体Panel
        GameObject carrierBallPanel2;
        /// <summary>
        /// Score text inside carrierBallPanel2; it shows gain divided by catchWeaponMultiple using
        /// integer division.
        /// </summary>
        TextMesh gainText;
        /// <summary>
        /// Duration in seconds of each score roll; _ModelEffectExtend raises it to 7.
        /// </summary>
        float floatNumberTime = 2f;
         
        /// <summary>
        /// Divisor for displayed gains, replaced in _DieEventRound by the catch weapon's multiple.
        /// For example, a gain of 25000 with a multiple of 100 displays 250.
        /// </summary>
        int catchWeaponMultiple = 100;

        protected override void Init()
        {
            base.Init();

            bigWinDelayTime = 2f;
        } 

        protected override void _DieEventRound()
        {
            catchWeaponMultiple = Config.GetWeapon(catchWeaponId).multiple;
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);

            // Timeline: at 1.5 s both panels and the mask appear. At 3.5 s the model loads and the
            // VS banner shows, destroyed 5 s later. At 6 s the first round, the screen effect and
            // the fight music start.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    _CarrierBallPanel();
                    _CarrierBallPanel2();
                    PlayBlackMask();
                }),
                GAction.DelayTime(2.0f),
                GAction.CallFunc(() =>
                {
                    InitEffect();
                }),
                GAction.CallFunc(() =>
                {
                    GameObject vsEffect = Asset.LoadPrefab(transform, "effect", "ui_my_vs_ey");
                    Object.Destroy(vsEffect, 5f);
                    Audio.PlayEffect("boss_1540_bonus_ui_vs");
                }),
                GAction.DelayTime(2.5f),
                GAction.CallFunc(() =>
                {
                    _ModelEffect();
                    PlayScreenEffect();
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                })));
            FishViewFlash();

            // If the increment leaves awakeRound at 1, it becomes round + 2; for example, round 4
            // gives 6. Any other value is kept as incremented.
            awakeRound++;
            if (awakeRound == 1)
                awakeRound = (int)round + 2;
        }



        /// <summary>
        /// Indexes the first two Animators under the model, so the prefab needs at least two
        /// Animators in its children.
        /// </summary>
        void InitEffect()
        {
            modelPrefab = Asset.LoadPrefab(transform, "effect", "1538_prefab");
            effectAnimator_jianmo = modelPrefab.GetComponentsInChildren<Animator>()[0];
            effectAnimator_denglongyu = modelPrefab.GetComponentsInChildren<Animator>()[1];
        }

        /// <summary>
        /// Treats fishView as a FishView1538. After 0.1 s it freezes the bone animator. At 1.3 s it
        /// resumes the animator at speed 1.5, reparents the view under this object, and multiplies
        /// the model's scale and local position by 100.
        /// </summary>
        void FishViewFlash()
        {
            if (this.fishView != null)
            {
                FishView1538 fishView1538 = this.fishView as FishView1538;
                gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(.1f),
                    GAction.CallFunc(() =>
                    {
                        fishView1538.animatorBone.speed = 0;
                    }),
                    GAction.DelayTime(1.2f),
                    GAction.CallFunc(() =>
                    {
                        fishView1538.animatorBone.speed = 1.5f;
                        fishView1538.transform.SetParent(transform);
                        fishView1538.model.transform.localScale = Vector3.one * 100;
                        fishView1538.model.transform.localPosition = fishView1538.model.transform.localPosition * 100;
                    })
                    ));
            }
        }

        /// <summary>
        /// Called right after roundCounter is incremented, and schedules the next step by name 6 s
        /// ahead. The extended round runs when roundCounter equals both round - 1 and awakeRound -
        /// 1; otherwise another normal round runs while roundCounter &lt; round - 1, else the end
        /// round. For round 3: counter 1 schedules _ModelEffect; counter 2 schedules
        /// _ModelEffectExtend if awakeRound is 3, otherwise _ModelEffectEnd. Neither of those two
        /// calls back here, so the chain stops there.
        /// </summary>
        protected override void OnModelEffectFinish()
        {
            if (roundCounter == (int)round - 1 && roundCounter == awakeRound - 1)
            {
                Invoke("_ModelEffectExtend", 6);
                return;
            }

            if (roundCounter < (int)round - 1)
            {
                Invoke("_ModelEffect", 6);
                return;
            }

            Invoke("_ModelEffectEnd", 6);

        }
        /// <summary>
        /// Plays against_1, waits a random 2–3 s and plays against_1 again. 0.6 s later it plays
        /// attack and destroys any leftover effect. A second sequence shakes the screen and reports
        /// the explosion at waitTime + 1.3 s, which is 0.7 s after the attack begins.
        /// </summary>
        protected override void _ModelEffect()
        {
            roundCounter++;

            float waitTime = UnityEngine.Random.Range(2f, 3f);

            effectAnimator_jianmo.Play("against_1");
            effectAnimator_denglongyu.Play("against_1");

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(waitTime),
                GAction.CallFunc(() =>
                {
                    effectAnimator_jianmo.Play("against_1");
                    effectAnimator_denglongyu.Play("against_1");
                }),
                GAction.DelayTime(0.6f),
                GAction.CallFunc(() =>
                {
                    effectAnimator_jianmo.Play("attack");
                    effectAnimator_denglongyu.Play("attack");

                    if (effectGoPrefab)
                        Destroy(effectGoPrefab);
                })
                ));
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(waitTime + 1.3f),
                GAction.CallFunc(() =>
                {
                    GameEffect.inst.ScreenShakeCustomize(2f, 0.1f);
                    _CaleExplodeFish();
                })
                ));
            OnModelEffectFinish();
            Audio.PlayEffect("boss_1540_bonus_start");
        }

        /// <summary>
        /// Awake round, timed from a random 2–3 s wait. At the wait it replays against_1 with the
        /// camera shake-over clip; 0.8 s later the violent VS banner shows for 3 s. 1.3 s after
        /// that come the skill animations and effect_1540_02, and 14 s later the end effect, mask
        /// and screen-effect exit, then this object fades. The explosion is reported separately at
        /// waitTime + 4.1 s.
        /// </summary>
        void _ModelEffectExtend()
        {
            roundCounter++;

            effectAnimator_jianmo.Play("against_1");
            effectAnimator_denglongyu.Play("against_1");
            Audio.PlayEffect("boss_1540_bonus_start");

            float waitTime = UnityEngine.Random.Range(2f, 3f);
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(waitTime),
                GAction.CallFunc(() =>
                {
                    effectAnimator_jianmo.Play("against_1");
                    effectAnimator_denglongyu.Play("against_1");
                    cameraEffectAnimator.Play("1540_shake_over");
                }),
                GAction.DelayTime(0.8f),
                GAction.CallFunc(() =>
                {
                    Audio.PlayEffect("boss_1540_bonus_ui_cruel");
                    GameObject vsEffect = Asset.LoadPrefab(transform, "effect", "ui_my_vs_ey_violent");
                    Object.Destroy(vsEffect, 3f);
                }),
                GAction.DelayTime(1.3f),
                GAction.CallFunc(() =>
                {
                    effectAnimator_jianmo.Play("skill");
                    effectAnimator_denglongyu.Play("skill");
                    cameraEffectAnimator.Play("1540_skill");
                    if (effectGoPrefab)
                        Destroy(effectGoPrefab);
                    effectGoPrefab = Asset.LoadPrefab(transform, "effect", "effect_1540_02");
                    Audio.PlayEffect("boss_1540_bonus_cruel");
                }),
                GAction.DelayTime(14f),
                GAction.CallFunc(() =>
                {
                    PlayEndEffect();
                    DisPlayBlackMask();
                    DisPlayScreenEffect();
                }),
                GAction.BlendTo(1,0)
                )); 

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(waitTime + 4.1f),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                    // Rolls started after this point, including the one for this report's result,
                    // last 7 s instead of 2.
                    floatNumberTime = 7f;
                })
                ));
        }

        /// <summary>
        /// Ending round, with no explosion report: shake_1, then after 2–3 s shake_3, after 1 s
        /// attack_miss with a fresh effect, after 2 s the mask and screen effect exit, and after
        /// 1.5 s the end effect. The sequence runs on modelPrefab and finally fades and removes the
        /// model.
        /// </summary>
        void _ModelEffectEnd()
        {
            roundCounter++;

            effectAnimator_jianmo.Play("shake_1");
            effectAnimator_denglongyu.Play("shake_1");

            float waitTime = UnityEngine.Random.Range(2f, 3f);
            modelPrefab.RunAction(GAction.Sequence(
                GAction.DelayTime(waitTime),
                GAction.CallFunc(() =>
                {
                    effectAnimator_jianmo.Play("shake_3");
                    effectAnimator_denglongyu.Play("shake_3");
                }),
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    effectAnimator_jianmo.Play("attack_miss");
                    effectAnimator_denglongyu.Play("attack_miss");
                    cameraEffectAnimator.Play("1540_attack_miss");
                    if (effectGoPrefab)
                        Destroy(effectGoPrefab);
                    effectGoPrefab = Asset.LoadPrefab(transform, "effect", "effect_1540_01_1");
                }),
                GAction.DelayTime(2f),
                GAction.CallFunc(() =>
                {
                    DisPlayBlackMask();
                    DisPlayScreenEffect();
                }),
                GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    PlayEndEffect();
                })
                ,
                GAction.BlendTo(1, 0),
                GAction.RemoveSelf()));
        }

        /// <summary>
        /// Expects arrs[0] to be the boss fish id, arrs[2] a boxed long round gain and arrs[3] a
        /// dictionary of small fish deaths. Events for other bosses are ignored.
        /// </summary>
        protected override void OnEventBossRound(params object[] arrs)
        {
            if ((int)arrs[0] != fishId) return;

            roundGain = (long)arrs[2];
            // On the first round, or whenever the rolling number is missing, the round-gain panel
            // is loaded if needed and a descending rolling number is created in it.
            if (roundCounter == 0 || roundRollingNumberGo == null)
            {
                if (carrierBallPanel == null)
                {
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_1540_2");
                }
                if (carrierBallPanel != null)
                {
                    roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number");
                    roundRollingNumberGo.bossId = fishId;
                    roundRollingNumberGo.isAscend = false;
                }
            }
            // The round-gain panel and the score panel both roll to the same roundGain over
            // floatNumberTime.
            roundRollingNumberGo.StartRolling(roundGain, floatNumberTime);
            StartRolling(roundGain);

            Dictionary<int, List<MsgCommonItem>> fishDie = (Dictionary<int, List<MsgCommonItem>>)arrs[3];
            DealSmallFishDie(fishDie);

            // The client that reported the round played it when it sent the report.
            if (Game.isLzlAudioOpen && roundCounter == 5 && Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
            {
                Audio.PlayEffect("celebrity_bosslast");
            }
        }

        bool isRolling;//是否正在滚动

        /// <summary>
        /// Time elapsed in the current roll; reset to 0 when a roll finishes.
        /// </summary>
        float scoreTimer = 0;
        /// <summary>
        /// Start value of the next roll. It is set to the target when a roll ends, so each roll
        /// continues from the last displayed total.
        /// </summary>
        long preGain = 0;
        /// <summary>
        /// Sets the target gain, marks rolling and makes the score panel visible while fading it to
        /// full opacity over 1 s; Update drives the text from here.
        /// </summary>
        public void StartRolling(long gain)
        {
            this.gain = gain;
            isRolling = true;

            carrierBallPanel2.RunAction(GAction.BlendTo(1, 1));
            carrierBallPanel2.SetActive(true);
        }

        /// <summary>
        /// Counts finished rolls; when it reaches awakeRound, the panel gets the larger pop and is
        /// destroyed.
        /// </summary>
        int scoreTextCounter = 0;
        /// <summary>
        /// Each frame, interpolates linearly from preGain to gain by elapsed fraction. For example,
        /// with preGain 0, gain 30000, multiple 100 and a 2 s duration, the text shows 150 at 1 s.
        /// Once the timer reaches the duration, the exact final value is shown and rolling stops.
        /// </summary>
        void DealScoreText()
        {
            if (!isRolling)
                return;
            if (scoreTimer >= floatNumberTime)
            {
                gainText.text = (gain / catchWeaponMultiple).ToString();
                isRolling = false;
                preGain = gain;
                scoreTimer = 0;
                scoreTextCounter++;
                // On the awake round's count the panel gets a larger pop and is destroyed when its
                // 6.1 s action sequence finishes.
                if (scoreTextCounter == awakeRound)
                {
                    carrierBallPanel2.RunAction(GAction.Sequence(
                        GAction.ScaleTo(0.1f, 3f, 3f, 3f),
                        GAction.ScaleTo(1.5f, 1f, 1f, 1f),
                        GAction.DelayTime(4.0f),
                        GAction.BlendTo(0.5f, 0)
                        ));
                    Destroy(carrierBallPanel2, 6.1f);
                }
                else
                {
                    // Normal pop: 2x in 0.1 s, back to 1 over 0.3 s, then a 0.5 s fade; the panel
                    // is kept for the next StartRolling.
                    carrierBallPanel2.RunAction(GAction.Sequence(
                        GAction.ScaleTo(0.1f, 2f, 2f, 2f),
                        GAction.ScaleTo(0.3f, 1f, 1f, 1f),
                        GAction.BlendTo(0.5f, 0)
                        ));
                }
                return;
            }
            scoreTimer += Time.deltaTime;
            float percent = scoreTimer / floatNumberTime;
            long rollingGain = (long)Mathf.Lerp(preGain, gain, percent);
            gainText.text = (rollingGain / catchWeaponMultiple).ToString();
        }

        private void Update()
        {
            DealScoreText();
        }



        /// <summary>
        /// Loads the score panel, named after the fish resource id, only once. It moves the panel
        /// and all its children to the UI layer, places it at the local origin, hides it at zero
        /// opacity and sends it to the first sibling slot.
        /// </summary>
        protected override void _CarrierBallPanel()
        {
            if (carrierBallPanel2 == null)
            {
                carrierBallPanel2 = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
            }
            if (carrierBallPanel2 == null)
                return;
            Vector3 panelPos = Vector3.zero;
            Transform[] transforms = carrierBallPanel2.GetComponentsInChildren<Transform>();

            foreach (Transform tran in transforms)
            {
                tran.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            carrierBallPanel2.transform.localPosition = panelPos;
            carrierBallPanel2.SetActive(false);

            carrierBallPanel2.RunAction(GAction.Sequence(
                GAction.BlendTo(0, 0)
                ));
            carrierBallPanel2.transform.SetAsFirstSibling();
            // The true argument includes inactive children, which is needed because the panel was
            // just deactivated.
            gainText = carrierBallPanel2.GetComponentInChildren<TextMesh>(true);
        }


        /// <summary>
        /// Round-gain panel, which OnEventBossRound can also load; whichever runs first creates it.
        /// It ends up at Position.GetBossScorePanelPositionUI on the UI layer, then is shown and
        /// faded in over 1 s.
        /// </summary>
        private void _CarrierBallPanel2()
        {
            if (carrierBallPanel == null)
            {
                carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_1540_2");
            }
            if (carrierBallPanel == null)
                return;

            int relativeseat = Position.GetRelativeSeat(seatId);
            Vector3 panelPos = Position.GetSeatPositionUI(relativeseat);
            panelPos.y += relativeseat > 2 ? -180 : 180;
            panelPos.z += -300f;
            panelPos = Position.GetBossScorePanelPositionUI();

            Transform[] transforms = carrierBallPanel.GetComponentsInChildren<Transform>();

            foreach (Transform tran in transforms)
            {
                tran.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            carrierBallPanel.transform.localPosition = panelPos;
            carrierBallPanel.SetActive(false);

            carrierBallPanel.RunAction(GAction.Sequence(
                GAction.BlendTo(0, 0),
                GAction.Show(),
                GAction.BlendTo(1, 1)
                ));
            carrierBallPanel.transform.SetAsFirstSibling();
        }


        /// <summary>
        /// The camera effect runs only if the explosion prefab loaded. The carrier gets an instant
        /// 1.5x scale on x and y, easing back to 1 over 1 s, and carrierAni plays explodeClip.
        /// </summary>
        protected override void _ExplodeEffect()
        {
            GameObject explodeGo = Asset.LoadPrefab(transform, "effect", explodePrefab);

            if (explodeGo != null)
            {
                CameraEffect();
            }

            if (carrierGo != null)
            {
                carrierGo.RunAction(GAction.Sequence(
                    GAction.ScaleBy(0f, 1.5f, 1.5f, 1f),
                    GAction.ScaleTo(1f, 1f, 1f, 1f)
                    ));
            }
            if (carrierAni != null)
            {
                carrierAni.Play("explodeClip");
            }
        }

        protected override void _CaleExplodeFish()
        {
            // Only the client seated here, or controlling this seat's robot, picks fish and sends
            // BossExplode; every other client returns here.
            if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
                return;
            // Picks fish around the origin through GetFishesInRangeEvenly with the arguments 10
            // and 3.
            List<int> fishIdList = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 3f);
            NetSender.BossExplode(fishId, fishIdList, roundTime, seatId);


            // Plays the celebrity cue on the fifth round for the reporting client; other clients
            // play it in OnEventBossRound.
            if (Game.isLzlAudioOpen && roundCounter == 5)
            {
                Audio.PlayEffect("celebrity_bosslast");
            }

        }

        protected void PlayBlackMask()
        {
            // The mask sits at z -100 under this object.
            blackMaskGo = Asset.LoadPrefab(transform, "effect", "boss_mask_alpha");
            blackMaskGo.transform.localPosition = new Vector3(0, 0, -100);
        }

        protected void DisPlayBlackMask()
        {
            if (blackMaskGo == null)
                return;

            // Needs an Animator on the mask root; the disappear clip plays and the mask is
            // destroyed 1 s later.
            blackMaskGo.GetComponent<Animator>().Play("boss_awake_mask_alpha_disappare");
            Destroy(blackMaskGo, 1f);
        }

        private void DisPlayScreenEffect()
        {
            // screenEffectAwake is inherited; when present it plays exit and is destroyed after 2
            // s.
            if (screenEffectAwake == null)
                return;

            screenEffectAwake.GetComponent<Animator>().Play("exit");

            Destroy(screenEffectAwake, 2f);
        }

    }
}
