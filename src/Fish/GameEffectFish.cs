/*
 * Plays the capture celebrations of four boss fish, each as a component whose OnEventCatchBoss
 * override starts the show once the boss is caught. Each handler first fills reward values kept in
 * the base class (gain, evtId, laser item data), registering property events only when the
 * catching seat is the local seat, and the timed steps read those values later. The steps are laid
 * out as GAction sequences, plus MonoBehaviour.Invoke in one class, that load effect prefabs,
 * shake the screen, scatter display coins and swap the music. The 1510 and 1512 classes also raise
 * "boss_end" and clear Game.isBossEvent. Big-win panels, settle boxes and share prompts are gated
 * on seatId == Game.seatId.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
    // 1510
    public class GameEffectFish1510 : GameEffectBossBase
    {
        /// <summary>
        /// Replaced in InitEffect by the fish view's bone animator, so any value set in the
        /// Inspector is not the one used.
        /// </summary>
        public Animator animator;
        public UnityEngine.AnimationClip waitClip;

        private FishView1510 fishView1510;
        /// <summary>
        /// Child of the fish view that is switched off and on again to restart the fire visuals on
        /// each breath attack.
        /// </summary>
        private GameObject fireEffectBone;
        private GameObject maskGo;
        /// <summary>
        /// Property event id of the laser reward; registered only for the local seat and passed on
        /// to the laser big-win effect.
        /// </summary>
        private int laserEvtId;

        /// <summary>
        /// Fallback laser reward of item 3106, count 1, used when the caught item list holds no
        /// laser item; GetItemInfo overwrites both.
        /// </summary>
        private int laserId = 3106;
        private int laserCount = 1;   

        void Start()
        {
            Init();

        }

        /// <summary>
        /// GetItemInfo runs before InitEffect because the timeline started there reads gain, evtId,
        /// laserId and laserCount.
        /// </summary>
        protected override void OnEventCatchBoss(params object[] arr)
        {
            GetItemInfo(arr);
            InitEffect();
            EventCenter.Trigger("special_game_music_end", bgMusic, "");
            EventCenter.Trigger("special_game_music_begin", fightMusic); 
            Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, gameObject);
        }           

        private void InitEffect()
        {
            // A direct cast, so a fish view of another type throws InvalidCastException here
            // before any effect starts.
            fishView1510 = (FishView1510)GameView.inst.GetFishByFishId(fishId);
            fireEffectBone = fishView1510.fireEffectBone;
            animator = fishView1510.animatorBone;
            PlayDieClip();
            maskGo = Asset.LoadPrefab(transform, "effect", "boss_mask");
            // The boss view is reparented under this effect, so it moves with it and is removed
            // with it when the sequence ends.
            fishView.transform.SetParent(transform);
            // Timeline from catch: the hurt effect shows at 1s, small breaths fire at 3s and 7.5s,
            // the big breath at 12s, the music ends and the local big win starts at 20s, and the
            // effect removes itself at 25s.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
               GAction.CallFunc(delegate () { fishView1510.hurtEffectGo.SetActive(true); }),
               GAction.DelayTime(2f),
                GAction.CallFunc(delegate () { PlaySmallEffect(); }),
                GAction.DelayTime(4.5f),
                GAction.CallFunc(delegate () { PlaySmallEffect(); }),
                GAction.DelayTime(4.5f),
                GAction.CallFunc(delegate () { PlayBigEffect(); }),
                GAction.DelayTime(8f),
                GAction.CallFunc(delegate () { 
                    BGMusicEnd();                 
                    // Only the catching player gets the laser big-win panel; other seats see the
                    // laser drop alone.
                    if (seatId == Game.seatId) {
                        PlayBigwinEffect();
                    }
                }),
                GAction.DelayTime(5f),
                GAction.RemoveSelf()
            ));
        }
        private void PlayDieClip()
        {
            // Blends into the "die" state over 0.2s, and the speed is set back to 1 so the clip
            // plays at normal rate.
            animator.CrossFade("die", 0.2f);
            animator.speed = 1f;
        }
        /// <summary>
        /// One small breath attack: fire prefab, shout animation, display coins 1.7s later, the
        /// fire bone restarted, the shout effect cleared and the bonus sound played.
        /// </summary>
        private void PlaySmallEffect()
        {
            Asset.LoadPrefab(transform, "effect", "1510_lw_fire00");
            animator.CrossFade("shout", 0.2f);
            CalcCoinEffect(1.7f);
            // Turning the object off and on again re-enables it, so components that start on
            // enable play again even if the previous breath is still running.
            fireEffectBone.SetActive(false);
            fireEffectBone.SetActive(true);
            RemoveShoutEffect();
            Audio.PlayEffect("boss_1510_bonus_1",false,null);
        }
        private void PlayBigEffect()
        {
            // The big breath delays its coins by 2.5s, against 1.7s for a small one.
            CalcCoinEffect(2.5f);
            animator.CrossFade("shout", 0.2f);
            GameObject effectHuoGo = Asset.LoadPrefab(transform, "effect", "1510_lw_fire");
            fireEffectBone.SetActive(false);
            fireEffectBone.SetActive(true);
            // The timing runs on the fire prefab: 2s in, the boss view and the mask are destroyed,
            // and 4s in, at 16s from catch, the laser rain drops and the boss round is declared
            // over.
            effectHuoGo.RunAction(GAction.Sequence(
                 GAction.DelayTime(2f),
                 GAction.CallFunc(delegate ()
                 {
                     Destroy(fishView1510.gameObject);
                     Destroy(maskGo);
                 }),
                 GAction.DelayTime(2f),
                 GAction.CallFunc(delegate ()      //激光雨
                 {
                     PlayLaserDropEffect();
                     // "boss_end" is raised and Game.isBossEvent cleared here, about 4s before the
                     // local big win at 20s.
                     EventCenter.Trigger("boss_end", fishId, fishResId);
                     Game.isBossEvent = false;
                 })
                 ));
            RemoveShoutEffect();
            Audio.PlayEffect("boss_1510_bonus_3", false, null);
        }

        private void PlayBigwinEffect()
        {
            // The laser big-win effect takes the coin gain and event ids together with the laser
            // item and its event id, so both rewards settle through one panel.
            GameEffectLaserDrop laserDrop = Asset.LoadPrefab<GameEffectLaserDrop>(transform, "effect", "bigwin_laser");
            laserDrop.seatId = seatId;
            laserDrop.gain = gain;
            laserDrop.itemId = laserId;
            laserDrop.itemCount = laserCount;
            laserDrop.goldEvtId = evtId;
            laserDrop.laserEvtId = laserEvtId;
            Audio.PlayEffect("boss_1510_reward_wheel", false, null);
            BGMusicEnd();
            // The settle box is tied to the laser effect's object, using the boxId and evtId held
            // by the base class.
            GameEffectSettleBox.Create(laserDrop.gameObject, boxId, evtId);
        }

        //激光掉落特效
        private void PlayLaserDropEffect()
        {
            var effect = Asset.LoadPrefab<GameEffectDropLaser>(transform, "effect", "drop_laser");
            // The drop plays for every seat at Vector2.zero; only the settle box and the crystal
            // sound depend on the local seat.
            effect.Play(seatId, laserId, laserCount, Vector2.zero, false);

            if (seatId == Game.seatId)
            {
                GameEffectSettleBox.Create(effect.gameObject, boxId, evtId);
                Audio.PlayEffect("drop_crystal",false,null);
            }
        }
        private void CalcCoinEffect(float delayTime)
        {
            // The coin burst waits delayTime seconds on this object's action runner, so it stops
            // if the effect is removed first.
            gameObject.RunAction(GAction.Sequence(
              GAction.DelayTime(delayTime),
             GAction.CallFunc(delegate ()
             {
                 Debug.Log("seatId:" + seatId + "    " + "Game.seatId:" + Game.seatId);
                 // Display coins only; the real gain is settled through the property events
                 // registered in GetItemInfo.
                 GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 5, 3, 100f, true, true);
             })
             ));
        }

        private void RemoveShoutEffect()
        {
            // Transform.Find without a slash looks only at direct children of the "EffectRoot"
            // object, so a deeper "effect_longhou_y" is not removed.
            Transform longwuTrans = GameObject.FindGameObjectWithTag("EffectRoot").transform.Find("effect_longhou_y");
            if (longwuTrans)
            {
                Destroy(longwuTrans.gameObject);
            }
        }

        /// <summary>
        /// Reads the caught item list from arr[4] and sorts it into the coin gain and the laser
        /// reward.
        /// </summary>
        private void GetItemInfo(params object[] arr)
        {
            List<MsgCommonItem> list = (List<MsgCommonItem>)arr[4];
            for (int i = 0, count = list.Count; i < count; i++)
            {
                var item = list[i];
                switch (item.itemId)
                {
                    case 1:  //金币                        
                        gain = item.itemCount;
                        // Other seats keep the gain for display but get no property event, so
                        // evtId stays at its previous value.
                        if (seatId != Game.seatId) break;
                        evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30f, gain, 101);
                        break;
                    case 3106:  
                    case 3107:
                    case 3108:
                    case 3109:
                        //道具ID固定               
                        laserCount = (int)item.itemCount;
                        laserId = item.itemId;
                        if (seatId == Game.seatId)
                        {
                            laserEvtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(50f, laserCount, laserId);
                        }                     
                        break;
                    default:
                        break;
                }
            }
        }
    }
    
    // 1512
    public class GameEffectFish1512 : GameEffectBossBase
    {
        public Animator animator;

        /// <summary>
        /// Boss view found in InitEffect; ItemDropSingle does nothing while it is null.
        /// </summary>
        private FishView1512 fishViewGoldGod;
        /// <summary>
        /// isRolling, rollingTimer, timer and tailUnit drive the per-frame count-up of gainText in
        /// DealScoreText.
        /// </summary>
        private bool isRolling = false;
        private float rollingTimer = 3;        

        private Text gainText;
        private float timer = 0;
        private int tailUnit;
        /// <summary>
        /// Delay between SpecialDie starting and the big win and "boss_end".
        /// </summary>
        public float specialEffectTime = 16f; // 特效时长
        /// <summary>
        /// Count-up length on the special-death panel; the turntable path keeps rollingTimer at its
        /// starting value of 3.
        /// </summary>
        public float specialRollingTime = 5; // 滚动时长
        private GameObject panelGo;
        /// <summary>
        /// Number of "goldgod_sprinkle" events received; counted even before the panel exists.
        /// </summary>
        private int panelScaleCounter;

        protected override void OnEventCatchBoss(params object[] arr)
        {
            if (seatId == Game.seatId)
            {
                // The coin reward event is registered before the effects start, so the evtId later
                // passed to BigWin is already set.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30f, gain, 101);
            }          
            Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, gameObject);
            // InitEffect must run before ItemDrop, since each dropped item starts from
            // fishViewGoldGod's position.
            InitEffect();
            ItemDrop();
        }

        /// <summary>
        /// Flies one dropped item icon from the boss to the catching seat's battery.
        /// </summary>
        protected override void ItemDropSingle(int _id, int itemKindNum, int index)
        {
            Vector2 endPosUI = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
            if (fishViewGoldGod == null)
            {
                return;
            }
            Vector2 startPosUI = fishViewGoldGod.transform.localPosition;
            // Flight time scales with distance at 300 units per second; for example, 600 units
            // away gives 2s.
            var time = Vector2.Distance(startPosUI, endPosUI) / 300.0f;
            var effectGo = Asset.LoadPrefab(transform, "effect", "drop_cannon");
            effectGo.transform.localPosition = startPosUI;
            effectGo.transform.localScale = Vector3.zero;
            // The icon pops to 1.2 in 0.5s, settles to 1 in 0.1s and holds 1.75s, so the flight
            // starts 2.35s in, shrinking to 0.3 as it moves.
            effectGo.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.5f, 1.2f, 1.2f, 1), // 第一阶段（0.5秒内放大）
                GAction.ScaleTo(0.1f, 1, 1, 1),
                GAction.DelayTime(1.75f),
                GAction.Spawn(
                    GAction.MoveTo(time, endPosUI).Ease(EaseType.CubicOut),
                    GAction.ScaleTo(time, 0.3f, 0.3f, 1).Ease(EaseType.CubicOut)
                ),
                GAction.RemoveSelf()
            ));
            effectGo.GetComponentInChildren<Image>().sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(_id));
        }

        private void InitEffect()
        {
            fishViewGoldGod = (FishView1512)GameView.inst.GetFishByFishId(fishId);
            // worldPositionStays true keeps the boss where it is on screen while it becomes a
            // child of this effect.
            fishViewGoldGod.transform.SetParent(transform,true);
            animator = fishViewGoldGod.animatorBone;
            GameEffect.inst.GoldBigExplode(fishViewGoldGod);
            BossShake();
            // A boss whose value has reached maxValue takes the special death; otherwise the
            // turntable plays.
            if (fishViewGoldGod.value >= fishViewGoldGod.maxValue) // 特殊死亡
            {
                // Special timeline: SpecialDie at 3s, big win and "boss_end" at 19s with the
                // default 16s, share prompt at 25s, then removal.
                gameObject.RunAction(GAction.Sequence(
                   GAction.DelayTime(3f),
                    GAction.CallFunc(delegate () { SpecialDie(); }),
                    GAction.DelayTime(specialEffectTime),
                    GAction.CallFunc(delegate ()
                    {
                        if (seatId == Game.seatId) GameEffect.inst.BigWin(gain, evtId, boxId);
                        EventCenter.Trigger("boss_end", fishId, fishResId);
                        Game.isBossEvent = false;
                    }),
                    GAction.DelayTime(6f),
                     GAction.CallFunc(delegate ()
                     {
                         if (seatId == Game.seatId)
                         {
                             Debug.Log($"[Replay] 发送分享弹窗事件，实例ID={fishView.fishId} 资源ID={fishView.fishResId}");
                             EventCenter.Trigger("evt_try_share",fishView.fishId);
                         }
                     }),
                    GAction.RemoveSelf()
                ));
            }
            else
            {
                // Turntable timeline: turntable at 2.5s, big win and "boss_end" at 12.5s, share
                // prompt at 18.5s, then removal.
                gameObject.RunAction(GAction.Sequence(
                   GAction.DelayTime(2.5f),
                    GAction.CallFunc(delegate () { TurntableEffect(); }),
                    GAction.DelayTime(10f),
                    GAction.CallFunc(delegate ()
                    {
                        if (seatId == Game.seatId) GameEffect.inst.BigWin(gain, evtId, boxId);
                        EventCenter.Trigger("boss_end", fishId, fishResId);
                        Game.isBossEvent = false;
                    }),
                    GAction.DelayTime(6f),
                     GAction.CallFunc(delegate ()
                     {
                         if (seatId == Game.seatId)
                         {
                             Debug.Log($"[Replay] 发送分享弹窗事件，实例ID={fishView.fishId} 资源ID={fishView.fishResId}");
                             EventCenter.Trigger("evt_try_share", fishView.fishId);
                         }                         
                     }),
                    GAction.RemoveSelf()
                ));
            }
        }

        /// <summary>
        /// Loads the special-death panel, counts the gain up on it and later slides it toward the
        /// catching seat.
        /// </summary>
        private void SpecialDie()
        {
            GameObject go = Asset.LoadPrefab(transform, "effect", "caishen_special_die");
            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector2 endPosUI = Position.GetFirePositionUI(relativeSeat);
            // The target is moved off the fire position: 190 down for relative seats above 2, 150
            // up for the rest.
            if (relativeSeat > 2)
            {
                endPosUI.y -= 190;
            }
            else
            {
                endPosUI.y += 150;
            }
            gainText = go.GetComponentInChildren<Text>();
            panelGo = gainText.transform.parent.gameObject;
            // The panel starts hidden and appears 3.3s later, when the count-up begins.
            panelGo.SetActive(false);
            panelGo.RunAction(GAction.Sequence(
                GAction.DelayTime(3.3f),
                GAction.Show(),
                GAction.CallFunc(delegate ()
                {
                    // The count-up length is set only here, so the special path rolls for
                    // specialRollingTime.
                    rollingTimer = specialRollingTime;
                    isRolling = true;
                    int strLen = gain.ToString().Length;
                    if (strLen > 3)
                    {
                        // This keeps the top three digits moving. For example, gain 1234567 has 7
                        // digits, so tailUnit is 10^4 = 10000. Gains of three digits or fewer
                        // roll by 1.
                        tailUnit = (int)Mathf.Pow(10, strLen - 3);
                    }
                    else
                    {
                        tailUnit = 1;
                    }
                })
            ));
            // 12s after loading, the panel moves to the seat and scales by 0.6 over 1.5s, then is
            // removed 3s later.
            go.RunAction(GAction.Sequence(
                GAction.DelayTime(12f),
                GAction.Spawn(
                    GAction.MoveTo(1.5f, endPosUI).Ease(EaseType.CubicOut),
                    GAction.ScaleBy(1.5f, 0.6f, 0.6f, 0.6f).Ease(EaseType.CubicOut)
                ),
                GAction.DelayTime(3f),
                GAction.RemoveSelf()
            ));
            Audio.PlayEffect($"boss_{fishResId}_bonus_last");
        }

        /// <summary>
        /// Shows the turntable panel beside the catching seat and starts the gain count-up at once.
        /// </summary>
        private void TurntableEffect()
        {
            var go = Asset.LoadPrefab(transform, "effect", "turntable_goldgod");
            // Nothing rolls if the prefab fails to load.
            if (go == null) return;
            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector2 endPosUI = Position.GetFirePositionUI(relativeSeat);
            if (relativeSeat > 2)
            {
                endPosUI.y -= 190;
            }
            else
            {
                endPosUI.y += 110;
            }
            go.transform.localPosition = endPosUI;
            gainText = go.GetComponentInChildren<Text>();
            Animator anim = go.GetComponentInChildren<Animator>();
            anim.Play("skill_stand");
            // rollingTimer is not reset here, so this count-up lasts its current value, 3s unless
            // SpecialDie has run.
            isRolling = true;
            int strLen = gain.ToString().Length;
            // The turntable keeps four moving digits. For example, gain 1234567 gives tailUnit
            // 10^3 = 1000.
            if (strLen > 4)
            {
                tailUnit = (int)Mathf.Pow(10, strLen - 4);
            }
            else
            {
                tailUnit = 1;
            }
            // The turntable is destroyed 7s after it appears, before the big win at 12.5s.
            Destroy(go,7f);
            if (seatId == Game.seatId) Audio.PlayEffect($"boss_{fishResId}_bonus");
        }

        /// <summary>
        /// The count-up is advanced every frame while isRolling is set.
        /// </summary>
        void Update()
        {
            DealScoreText();            
        }

        /// <summary>
        /// Pops the final number: factors 2 and then 1/2 over 1s cancel, so the text ends at its
        /// former scale.
        /// </summary>
        public void _NumberTextRollingEnd()
        {
            gainText.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleBy(0, 2, 2, 1),
                GAction.ScaleBy(1, 1f/2f, 1f/2f, 1)
            ));
        }
        /// <summary>
        /// Counts gainText from 0 toward gain over rollingTimer seconds, then writes the exact gain
        /// and stops.
        /// </summary>
        void DealScoreText()
        {
            if(!isRolling)
            {
                return;
            }
            // The exact gain is written when the count-up ends, so the final figure is not rounded
            // down to tailUnit.
            if (timer >= rollingTimer)
            {

                gainText.text = Utils.GetGainNumberString(gain);
                _NumberTextRollingEnd();
                isRolling = false;
            }else{
                timer += Time.deltaTime;
                // percent runs from 0 to 1 as timer nears rollingTimer; for example, 1.5s into a
                // 3s roll gives 0.5.
                float percent = timer / rollingTimer;
                // The rolling value is truncated to a multiple of tailUnit so only the leading
                // digits tick. For example, with tailUnit 10000 and a lerped value of 523456, the
                // text shows 520000.
                int rollingGain = ((int)Mathf.Lerp(0, gain, percent)/ tailUnit) * tailUnit;
                gainText.text = Utils.GetGainNumberString(rollingGain);
            }

        }

        /// <summary>
        /// Death events for other fish are ignored; arr[0] carries the fish id and arr[2] the death
        /// reason.
        /// </summary>
        protected override void OnEventFishDie(params object[] arr)
        {
            int fishId = (int)arr[0];          
            int reason = (int)arr[2];
            if (fishId != this.fishId)
                return;          
            // A BULLET death keeps the celebration running. Any other death reason for this boss
            // removes it at once.
            if (reason != FishDieBlendsReason.BULLET)
            {
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Screen shake for 1.5s while the boss view pulses between scale 110 and 100, 20 times at
        /// 1/30s per step, about 1.33s in all.
        /// </summary>
        protected override void BossShake()
        {
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
            // RemoveSelf ends the sequence by removing the boss view object itself.
            fishView.gameObject.RunAction(GAction.Sequence(
                GAction.Repeat(GAction.Sequence(GAction.ScaleTo(1.0f / 30.0f, 110, 110, 110), GAction.ScaleTo(1.0f / 30.0f, 100, 100, 100)), 20),
                GAction.RemoveSelf()
            ));
            Audio.PlayEffect("explode");
        }

        /// <summary>
        /// Each coin sprinkle event bumps the special-death panel and shakes the screen.
        /// </summary>
        protected override void OnEventBOSSEvent(params object[] arr)
        {
            string type = (string)arr[0];
            if (type == "goldgod_sprinkle")
            {
                panelScaleCounter++;
                if (panelGo!=null)
                {
                    // From the fourth sprinkle on, the bump is stronger and faster: scale 2 in
                    // 0.05s against 1.5 in 0.08s.
                    if (panelScaleCounter >= 4)
                    {
                        panelGo.RunAction(GAction.Sequence(
                            GAction.ScaleTo(0.05f, 2f, 2f, 1),
                            GAction.ScaleTo(1f, 1f, 1f, 1)
                        ));
                        GameEffect.inst.ScreenShakeCustomize(1f, 0.03f);
                    }
                    else
                    {
                        panelGo.RunAction(GAction.Sequence(
                            GAction.ScaleTo(0.08f, 1.5f, 1.5f, 1),
                            GAction.ScaleTo(0.6f, 1f, 1f, 1)
                        ));
                        GameEffect.inst.ScreenShakeCustomize(1f, 0.03f);
                    }
                    // A coin burst is spawned for each sprinkle and destroyed after 2s.
                    Destroy(Asset.LoadPrefab(transform, "effect", "caishen_coin"),2);
                }
            }
        }
    }
    
    public class GameEffectFish1525 : GameEffectBossBase
    {
        float totalTime = 0;
        private float explodeTime1 = 4f;
        private float explodeTime2 = 5.5f;
        private float explodeTime3 = 11.2f;
        private float explodeTime4 = 12.1f;
        private float explodeTime5 = 13f;

        protected override void OnEventCatchBoss(params object[] arr)
        {
            if (seatId == Game.seatId)
            {
                // The reward event for this boss gets 60s, against 30s for the 1510 and 1512
                // bosses.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, gain, 101);
            }       
            BossShake();
            GameEffect.inst.GoldBigExplode(fishView);
            Audio.PlayEffect("boss_" + fishView.fishResId + "_shout");
            PlayEffect();
            DealMusic();
        }

        private void PlayEffect()
        {
            // With no boss view there is neither a path choice nor any of the timed effects.
            if (fishView == null)
            {
                return;
            }
            FishView1525 fishView1525 = fishView as FishView1525;
            // A full value bar picks the big show; otherwise the small one plays.
            if (fishView1525.value >= fishView1525.maxValue)
            {
                PlayEffectBig();
            }
            else
            {
                PlayEffectSmall();
            }
        }

        /// <summary>
        /// Small timeline: effect prefab and sound at 3s, exploding fish and the panel at 7.5s,
        /// panel recovery at 13.5s, end effect at 17.5s.
        /// </summary>
        private void PlayEffectSmall()
        {
            gameObject.RunAction(GAction.Sequence(
              GAction.DelayTime(3f),
              GAction.CallFunc(delegate ()
              {
                  Asset.LoadPrefab(transform, "effect", "effect_prefab_niu_02");
                  Audio.PlayEffect("boss_1525_bonus");
              }),

              GAction.DelayTime(4.5f),
              GAction.CallFunc(delegate ()
              {
                  _CaleExplodeFish();
                  _CarrierBallPanel();
              }),

              GAction.DelayTime(6f),
              GAction.CallFunc(delegate ()
              {
                  _PanelRecovery();
              }),

              GAction.DelayTime(4f),
              GAction.CallFunc(delegate ()
              {
                  PlayEndEffect();
              })
          ));
            // A separate 4.5s screen shake starts 4s in, during the prefab's build-up.
            gameObject.RunAction(GAction.Sequence(
               GAction.DelayTime(4f),
               GAction.CallFunc(delegate ()
               {
                   GameEffect.inst.ScreenShakeCustomize(4.5f, 0.07f);
               })
          ));
        }

        /// <summary>
        /// Big timeline: effect prefab at 3s, panel recovery at 18s, end effect at 22s.
        /// </summary>
        private void PlayEffectBig()
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3f),
                GAction.CallFunc(delegate ()
                {
                    Asset.LoadPrefab(transform, "effect", "effect_prefab_niu");                   
                    Audio.PlayEffect("boss_1525_bonus_last");
                }),
                GAction.DelayTime(15f),
                GAction.CallFunc(delegate ()
                {
                    _PanelRecovery();
                }),
                GAction.DelayTime(4f),
                GAction.CallFunc(delegate ()
                {
                    PlayEndEffect();
                })
            ));
            // Three coin bursts fall at 11s, 11.5s and 12s; the third also triggers the fish
            // explosion, the panel and a stronger screen shake.
            gameObject.RunAction(GAction.Sequence(
                 GAction.DelayTime(11f),
                 GAction.CallFunc(delegate ()
                 {
                     GameEffectFakeCoin.Inst().PlayFishPos(seatId, 4f, 2f);
                 }),
                 GAction.DelayTime(0.5f),
                 GAction.CallFunc(delegate ()
                 {
                     GameEffectFakeCoin.Inst().PlayFishPos(seatId, 3f, 3f);
                 }),
                 GAction.DelayTime(0.5f),
                 GAction.CallFunc(delegate ()
                 {
                     GameEffectFakeCoin.Inst().PlayFishPos(seatId, 4f, 3f);
                     _CaleExplodeFish();
                     _CarrierBallPanel();
                     GameEffect.inst.ScreenShakeCustomize(2.5f, 0.08f);
                 })
            ));
            gameObject.RunAction(GAction.Sequence(
                 GAction.DelayTime(9.5f),
                 GAction.CallFunc(delegate ()
                 {
                     // DOTween position shake for 3.5s from 9.5s: strength 125, vibrato 20,
                     // randomness 90, no snapping, fading out.
                     this.transform.DOShakePosition(3.5f, 125, 20, 90f, false, true);
                 })
             ));

            gameObject.RunAction(GAction.Sequence(
               GAction.DelayTime(4f),
               GAction.CallFunc(delegate ()
               {
                   GameEffect.inst.ScreenShakeCustomize(4.5f, 0.07f);
               })
          ));
        }

        private void PlayFakeCoinEffect()
        {
            GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 2f);
        }

        /// <summary>
        /// Round updates for other fish ids are ignored; arrs[2] holds the round gain and arrs[3]
        /// the small fish caught that round.
        /// </summary>
        protected override void OnEventBossRound(params object[] arrs)
        {
            if ((int)arrs[0] != fishId)
            {
                return;
            }

            roundGain = (long)arrs[2];

            // The panel and its rolling number are created on the first round, or again if the
            // number object is missing.
            if (roundCounter == 0 || roundRollingNumberGo == null)
            {
                if (carrierBallPanel == null)
                {
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);                  
                }
                // If a prefab fails to load, the round is skipped entirely, including its small
                // fish deaths.
                if (carrierBallPanel == null)
                {
                    return;
                }

                roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number");
                if (roundRollingNumberGo == null)
                {
                    return;
                }
                roundRollingNumberGo.bossId = fishId;
            }

            // Each round rolls the panel number to that round's gain over 3s.
            roundRollingNumberGo.StartRolling(roundGain, 3f);
            var fishDie = (Dictionary<int, List<MsgCommonItem>>)arrs[3];
            DealSmallFishDie(fishDie);
            if (Game.isLzlAudioOpen)
            {
                // The extra voice line plays only when the audio flag is on and the counter reads
                // 5.
                if (roundCounter == 5)
                {
                    Audio.PlayEffect("linzhiling_bosslast");
                }
            }
        }

        /// <summary>
        /// The music swap waits 2s after the catch.
        /// </summary>
        private void DealMusic()
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.CallFunc(delegate ()
                {
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                }) 
           ));
        }
    }

    // 1526
    public class GameEffectFish1526 : GameEffectBossBaseXiYou
    {
        float totalTime = 0;
        /// <summary>
        /// These times, each shifted 3s, schedule the coin bursts and the explosion through Invoke
        /// in PlayEffect.
        /// </summary>
        private float explodeTime1 = 4f;
        private float explodeTime2 = 4.5f;
        private float explodeTime3 = 9.2f;
        private float explodeTime4 = 9.8f;
        private float explodeTime5 = 11.5f;

        protected override void OnEventCatchBoss(params object[] arr)
        {
            if (seatId == Game.seatId)
            {
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60f, gain, 101);
            }
            BossShake();
            GameEffect.inst.GoldBigExplode(fishView);
            Audio.PlayEffect("boss_" + fishView.fishResId + "_shout");
            PlayEffect();
            DealMusic();
        }

        private void PlayEffect()
        {
            // Timeline: skill prefab at 3s, panel at 15s, panel recovery at 20s, end effect at
            // 21s.
            gameObject.RunAction(GAction.Sequence(
              GAction.DelayTime(3f),
              GAction.CallFunc(delegate ()
              {
                  Asset.LoadPrefab(transform, "effect", "ali_jineng");
                  Audio.PlayEffect("boss_1526_bonus");
              }),

              GAction.DelayTime(12f),
              GAction.CallFunc(delegate ()
              {
                  _CarrierBallPanel();
              }),

              GAction.DelayTime(5f),
              GAction.CallFunc(delegate ()
              {
                  _PanelRecovery();
              }),

              GAction.DelayTime(1f),
              GAction.CallFunc(delegate ()
              {
                  PlayEndEffect();
              })
          ));
            // The group explosion prefab loads at 12.25s, between the panel's appearance and the
            // last coin bursts.
            gameObject.RunAction(GAction.Sequence(
               GAction.DelayTime(12.25f),
               GAction.CallFunc(delegate ()
               {
                   Asset.LoadPrefab(transform, "effect", "ali_quntibaozha");
               })
          ));
            // Invoke looks methods up by name, so renaming PlayFakeCoinEffect or _CaleExplodeFish
            // breaks these calls at runtime. Coins fall at 7s, 7.5s, 12.2s and 12.8s, and fish
            // explode at 14.5s.
            Invoke("PlayFakeCoinEffect", explodeTime1 + 3f);
            Invoke("PlayFakeCoinEffect", explodeTime2 + 3f);
            Invoke("PlayFakeCoinEffect", explodeTime3 + 3f);
            Invoke("PlayFakeCoinEffect", explodeTime4 + 3f);
            Invoke("_CaleExplodeFish", explodeTime5 + 3f);
        }

        private void DealMusic()
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.CallFunc(delegate ()
                {
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                })
           ));
        }               

        private void PlayFakeCoinEffect()
        {
            GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 2f);
        }

        /// <summary>
        /// Same round handling as the 1525 boss: ignore other fish ids, create the panel and
        /// rolling number when missing, roll to the round gain over 3s, then process that round's
        /// small fish.
        /// </summary>
        protected override void OnEventBossRound(params object[] arrs)
        {
            if ((int)arrs[0] != fishId)
            {
                return;
            }

            roundGain = (long)arrs[2];

            if (roundCounter == 0 || roundRollingNumberGo == null)
            {
                if (carrierBallPanel == null)
                {
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
                }
                // A failed panel or number load skips the whole round, including DealSmallFishDie.
                if (carrierBallPanel == null)
                {
                    return;
                }

                roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number");
                if (roundRollingNumberGo == null)
                {
                    return;
                }
                roundRollingNumberGo.bossId = fishId;
            }

            roundRollingNumberGo.StartRolling(roundGain, 3f);
            var fishDie = (Dictionary<int, List<MsgCommonItem>>)arrs[3];
            DealSmallFishDie(fishDie);
            if (Game.isLzlAudioOpen)
            {
                if (roundCounter == 5)
                {
                    Audio.PlayEffect("linzhiling_bosslast");
                }
            }
        }
    }

}
